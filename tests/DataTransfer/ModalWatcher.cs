using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EPTE.Tests.DataTransfer
{
    /// <summary>
    /// Closes modal windows opened by the code under test, so a test never waits for a user:
    /// message boxes are answered with <see cref="Answer"/> (their text is kept in
    /// <see cref="Messages"/>); any other modal form goes to <see cref="OnForm"/>, or is cancelled.
    /// Works while the test thread runs a modal loop (MessageBox.Show / ShowDialog).
    /// </summary>
    sealed class ModalWatcher : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnForm;

        public ModalWatcher()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.DialogResult = Answer;
                }
                else if (f.Modal)
                {
                    Action<Form> handler = OnForm;
                    OnForm = null;
                    if (handler != null)
                        handler(f);
                    else
                        f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
