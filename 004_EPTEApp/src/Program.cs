/*
 * Entry point of the terminal application. It reads the command-line switches, refuses to start a
 * second instance, shows a splash screen with the assembly version while the Manager starts, and
 * stops the TMan object held by GlobalEP once Start returns. A startup failure is traced as
 * Critical and rethrown.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Channels.Ipc;
using ZENVEREN.Classes.Manager;
using System.ServiceProcess;
using System.Diagnostics;
using Microsoft.NetEnterpriseServers;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Channels;

namespace EPTEApp
{
    static class Program
    {
        /// <summary>
        /// Listeners for this source come from the application configuration under the name
        /// MySource. The catch in Main uses it to record a startup failure.
        /// </summary>
        static System.Diagnostics.TraceSource traceSource = new System.Diagnostics.TraceSource("MySource");

        public static System.Diagnostics.TraceSource TraceSource
        {
            get { return Program.traceSource; }
            set { Program.traceSource = value; }
        }
        /// <summary>
        /// Hlavný bod pre aplikáciu.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                bool showMinimalized = false;
                // Switches are matched case-insensitively. Any argument containing '?' shows help,
                // -setup opens the settings and exits, and an unknown argument stops the program.
                // The loop stops at -min, so arguments after it are not checked.
                foreach (string str in args)
                {
                    if (str.ToLower().IndexOf('?') > -1)
                    {
                        MessageBox.Show("Parametre: (aj s pomlčkou)\n\n-setup\tSpustí nastavenie terminálu\n-min\tTerminál sa pustí minimalizovaný\n-?\tZobrazí nápovedu k parametrom", "Terminál", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    else if (str.ToLower() == "-setup")
                    {
                        Manager.ShowSettings();
                        return;
                    }
                    else if (str.ToLower() == "-min")
                    {
                        showMinimalized = true;
                        break;
                    }
                    else
                    {
                        MessageBox.Show("Neznámy parameter", "Terminál", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }
                // Points the working directory at the executable's folder, so relative paths
                // resolve there even when the program is started from elsewhere.
                Environment.CurrentDirectory = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;

                // When the process helpers report that a matching process is already running and
                // focused, this instance exits without starting.
                if (Tools.Sys.ProsessService.FocusRunningProcess(Tools.Sys.ProsessService.GetEqualProcess(Process.GetCurrentProcess())))
                {
                    MessageBox.Show("Terminál je už spustený. Kliknite dva krát na jeho ikonku pri čase.", "Terminál", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    // Builds the version as Major.Minor.Build.Revision, for example 1.2.3.4.
                    Tools.Windows.Forms.SplashScreen.Start("Spúšťam aplikáciu...", "Verzia: " + Assembly.GetExecutingAssembly().GetName().Version.Major + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor + "." + Assembly.GetExecutingAssembly().GetName().Version.Build + "." + Assembly.GetExecutingAssembly().GetName().Version.Revision, ZENVEREN.Properties.Resources.SplashScreenTerminal);

                    Manager m = new Manager();
                    m.ShowTerminalMinimalized = showMinimalized;
                    m.Start();

                    if (GlobalEP.TMan != null)
                    {
                        GlobalEP.TMan.Stop();
                    }
                }
                finally
                {
                    // Closes the splash screen even when startup throws, so it cannot be left on
                    // screen.
                    if (Tools.Windows.Forms.SplashScreen.SplashScreenForm.Visible)
                        Tools.Windows.Forms.SplashScreen.Stop();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    traceSource.TraceData(TraceEventType.Critical, 0, ex);
                }
                catch (Exception ex2)
                {
                    // If the trace write itself fails, both messages are combined into one dialog,
                    // so the original error is still shown.
                    new ExceptionMessageBox(new Exception(string.Format("{0}.\n\nChybové hlásenie sa nepodarilo zapísať , pretože: {1}", ex.Message, ex2.Message), ex)).Show(null);
                }
                throw ex;
            }
            finally
            {
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
