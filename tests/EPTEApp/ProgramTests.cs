using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EPTE.Tests.DataTransfer;
using Xunit;
using ZENVEREN.Forms;

namespace EPTE.Tests.EPTEApp
{
    /// <summary>The arguments of EPTEApp's Main, called in this process as the program starts.</summary>
    [Collection("WinForms")]
    public class ProgramTests
    {
        /// <summary>
        /// Runs Main on its own STA thread, as the program's main thread, so that its closing
        /// Application.Exit() ends only that thread's message loops; the watcher answers its boxes.
        /// </summary>
        static List<string> Main(Action<ModalWatcher> arrange, params string[] args)
        {
            List<string> messages = null;
            Exception error = null;
            Thread main = new Thread(() =>
            {
                try
                {
                    using (ModalWatcher w = new ModalWatcher())
                    {
                        if (arrange != null) arrange(w);
                        typeof(global::EPTEApp.BasicInstaller).Assembly.GetType("EPTEApp.Program")
                            .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
                        messages = w.Messages;
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            Assert.True(main.Join(60000));
            if (error != null) throw error;
            return messages;
        }

        [Theory]
        [InlineData("-?", "Parametre: (aj s pomlčkou)\n\n-setup\t")]
        [InlineData("/?", "Parametre: (aj s pomlčkou)\n\n-setup\t")]
        [InlineData("setup", "Neznámy parameter")]
        public void HelpOrUnknownArgumentShowsItsBoxAndEnds(string arg, string text)
        {
            Assert.StartsWith(text, Assert.Single(Main(null, arg, "-min")));
        }

        [Fact]
        public void SetupOpensTheSettingsWhichAskTheirPassword()
        {
            using (new TempConfig())
            {
                // The settings window is modal too; it is left open until its password prompt,
                // which is cancelled, so the window closes itself.
                List<Type> seen = new List<Type>();
                List<string> messages = Main(w =>
                {
                    Action<Form> answer = null;
                    answer = f =>
                    {
                        seen.Add(f.GetType());
                        if (f is PasswordWin)
                            f.DialogResult = DialogResult.Cancel;
                        else
                            w.OnForm = answer;
                    };
                    w.OnForm = answer;
                }, "-SETUP");
                Assert.Empty(messages);
                Assert.Equal(typeof(PasswordWin), seen[seen.Count - 1]);
            }
        }
    }
}
