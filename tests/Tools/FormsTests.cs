/*
 * Drives WinForms windows of the Tools library through a live message loop. A timer script fills
 * and submits the password editor's modal dialog and closes the message boxes it raises. The
 * progress windows and the splash screen are started, fed and stopped, and WaitUntil pumps
 * messages until their visible state changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tools.ComponentModel.Design;
using Tools.Security.Cryptography;
using Tools.Windows.Forms;
using Xunit;

namespace EPTE.Tests.Tools
{
    /// <summary>WinForms windows of 003 under Xvfb; in the "WinForms" collection, so no other UI test runs beside them.</summary>
    [Collection("WinForms")]
    public class FormsTests
    {
        /// <summary>Pumps this thread's messages until the condition holds or the time is up.</summary>
        private static bool WaitUntil(Func<bool> condition, int ms = 5000)
        {
            // Each pass pumps this thread's queue, then tests the condition, then sleeps 20 ms,
            // until the wall-clock deadline passes.
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; Thread.Sleep(20))
            {
                Application.DoEvents();
                if (condition()) return true;
            }
            // One last check after the deadline, so a condition met during the final sleep still
            // counts.
            return condition();
        }

        [Fact]
        public void PasswordEditor_RefusesWrongOldOrRepeat_AcceptsValid()
        {
            PasswordValue password = new PasswordValue(CheckPointSecurity.CryptCode, CheckPointSecurity.CryptCode("stare"), true);
            // Three attempts: a wrong old password, a repeat that does not match, then a valid
            // change. The first two raise one box each, so step == boxes.Count holds off each next
            // attempt until the previous box was read: step 1 is typed only once boxes.Count is 1.
            string[][] inputs = { new[] { "zlé", "1234", "1234" }, new[] { "stare", "1234", "1235" }, new[] { "stare", "1234", "1234" } };
            List<string> boxes = new List<string>();
            int step = 0, ticks = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // drives the modal dialogs: fills the form, clicks OK, and closes each message box it raises
                timer.Tick += delegate
                {
                    Form[] open = Application.OpenForms.Cast<Form>().ToArray();
                    Form box = open.FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    UIPasswordEditor.PasswordForm form = open.OfType<UIPasswordEditor.PasswordForm>().FirstOrDefault();
                    // At 50 ms a tick, 200 ticks is about 10 s; closing every form then lets
                    // EditValue return so the asserts fail instead of the test hanging.
                    if (++ticks > 200)
                        foreach (Form f in open) f.Close();  // safety: never hang
                    else if (box != null)
                    {
                        // The box is handled before the form, and its text is read through a
                        // private field.
                        boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));  // Mono's MessageBoxForm
                        box.Close();
                    }
                    else if (form != null && form.Visible && step == boxes.Count && step < inputs.Length)
                    {
                        form.TxtOldPassword.Text = inputs[step][0];
                        form.TxtNewPassword.Text = inputs[step][1];
                        form.TxtRepeatPassword.Text = inputs[step++][2];
                        // The click is posted, so this tick handler returns before OK validates
                        // and possibly opens its own modal box.
                        form.BeginInvoke((MethodInvoker)form.BtnOk.PerformClick);
                    }
                };
                timer.Start();
                // EditValue blocks in the dialog's modal loop, which keeps the timer ticking; the
                // same PasswordValue comes back, and the asserts below show it was changed in
                // place.
                Assert.Same(password, new UIPasswordEditor().EditValue(null, null, password));
            }
            Assert.Equal(new[] { "Staré heslo nie je správne.", "Nové heslo a jeho potvrdenie sa nezhodujú." }, boxes);
            Assert.Equal(3, step);
            Assert.True(password.VerifiPassword("1234"));
            Assert.Equal(CheckPointSecurity.CryptCode("1234"), password.Password);
        }

        [Fact]
        public void Progress_OpensAndCloses()
        {
            Progress progress = new Progress();
            progress.StartProgress(false);
            ProgressForm form = Progress.ProgressForm;
            Assert.True(WaitUntil(() => form.IsShowed), "shown");
            form.ProgressSet(10, "Export");
            progress.StopProgress();
            Assert.True(WaitUntil(() => form.IsDisposed), "closed");
        }

        [Fact]
        public void InnerProgress2_MapsInnerStepsAndCloses()
        {
            InnerProgress2 progress = InnerProgress2.Progress.GetNewProgress();
            progress.StartProgress();
            InnerProgressForm2 form = progress.ProgressForm;
            Assert.True(WaitUntil(() => form.IsShowed), "shown");

            progress.ProgressSet(10, "Import");
            progress.ProgressValue = 5;
            Assert.Equal(50, progress.ProgressValuePercent);
            // Trace: the inner steps cover outer steps 5 to 10, so inner value 2 of maximum 4 is
            // halfway, outer 7.5 of 10, which is 75 percent.
            progress.InnerProgressStart(5, 10, "Zamestnanci");  // steps 5..10 of the outer 10
            progress.ProgressMaximum = 4;
            progress.ProgressValue = 2;
            Assert.Equal(75, progress.ProgressValuePercent);
            progress.InnerProgressStop();
            // After InnerProgressStop the value counts outer steps again: 10 of 10 is 100 percent.
            progress.ProgressValue = 10;
            Assert.Equal(100, progress.ProgressValuePercent);

            // log lines added from two threads at once all reach the subscriber on the event worker
            int delivered = 0;
            // The counter is raised with Interlocked because the handler may run off this thread;
            // waiting for exactly 10000 shows no event from either thread was lost.
            progress.LogAdded += (sender, e) => Interlocked.Increment(ref delivered);
            ThreadStart addLogs = () => { for (int i = 0; i < 5000; i++) progress.OnLogAdded(new InnerProgress2.LogAddedEventArgs() { InnerProgress = progress }); };
            Thread other = new Thread(addLogs);
            other.Start();
            addLogs();
            other.Join();
            Assert.True(WaitUntil(() => delivered == 10000), "delivered " + delivered);

            // a subscriber asked in the caller's thread can cancel
            progress.RunReadRequestToCloseEventInSameThread = true;
            progress.ReadRequestToClose += (sender, e) => true;
            // The subscriber answers true, so the check throws rather than returning.
            Assert.Throws<ProgressCloseException>(() => progress.CheckReguestToCloseAndThrowException());

            progress.StopProgress();
            Assert.True(WaitUntil(() => form.IsDisposed), "closed");
        }

        [Fact]
        public void SplashScreen_StartStop()
        {
            SplashScreen.Start("Spúšťam aplikáciu...", "Verzia: 1.0.0.0", new Bitmap(40, 20));
            SplashScreen splash = SplashScreen.SplashScreenForm;
            Assert.True(WaitUntil(() => splash.IsHandleCreated && splash.Visible));
            SplashScreen.Stop();
            // Stop is observed as the splash turning invisible, not as disposal.
            Assert.True(WaitUntil(() => !splash.Visible));
        }
    }
}
