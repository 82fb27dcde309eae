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
        /// Runs Main in an application domain of its own, on its own STA thread as the program's
        /// main thread: its closing Application.Exit() posts a quit message that would otherwise end
        /// the next modal loop of this process's WinForms. The watcher answers its boxes; with
        /// <paramref name="cancelPassword"/> the settings' password prompt is cancelled and the last
        /// modal form's type is returned in <paramref name="lastForm"/>.
        /// </summary>
        static List<string> Main(bool cancelPassword, out string lastForm, params string[] args)
        {
            AppDomain domain = AppDomain.CreateDomain("EPTEApp", null, AppDomain.CurrentDomain.SetupInformation);
            Runner runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            return new List<string>(runner.Run(cancelPassword, out lastForm, args));
        }

        sealed class Runner : MarshalByRefObject
        {
            public string[] Run(bool cancelPassword, out string lastForm, string[] args)
            {
                List<string> messages = null;
                string last = null;
                Exception error = null;
                Thread main = new Thread(() =>
                {
                    try
                    {
                        using (TempConfig config = cancelPassword ? new TempConfig() : null)
                        using (ModalWatcher w = new ModalWatcher())
                        {
                            Action<Form> answer = null;
                            answer = f =>
                            {
                                last = f.GetType().FullName;
                                if (f is PasswordWin)
                                    f.DialogResult = DialogResult.Cancel;
                                else
                                    w.OnForm = answer;
                            };
                            if (cancelPassword) w.OnForm = answer;
                            typeof(global::EPTEApp.BasicInstaller).Assembly.GetType("EPTEApp.Program")
                                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
                            messages = w.Messages;
                        }
                    }
                    catch (Exception ex) { error = ex; }
                });
                main.SetApartmentState(ApartmentState.STA);
                main.Start();
                if (!main.Join(60000)) throw new TimeoutException("Main did not end.");
                if (error != null) throw new Exception(error.ToString());
                lastForm = last;
                return messages.ToArray();
            }
        }

        [Theory]
        [InlineData("-?", "Parametre: (aj s pomlčkou)\n\n-setup\t")]
        [InlineData("setup", "Neznámy parameter")]
        public void HelpOrUnknownArgumentShowsItsBoxAndEnds(string arg, string text)
        {
            string lastForm;
            Assert.StartsWith(text, Assert.Single(Main(false, out lastForm, arg, "-min")));
        }

        [Fact]
        public void SetupOpensTheSettingsWhichAskTheirPassword()
        {
            // The settings window is modal too; it is left open until its password prompt, which is
            // cancelled, so the window closes itself.
            string lastForm;
            Assert.Empty(Main(true, out lastForm, "-SETUP"));
            Assert.Equal(typeof(PasswordWin).FullName, lastForm);
        }
    }
}
