/*
 * Shows a ProgressForm as a modal dialog on its own thread so the calling code can keep working,
 * and lets that code poll for a user cancel. StartProgress starts the thread, which subscribes to
 * the static RequestClose event and calls ShowDialog, then waits briefly for the form's handle.
 * The form's stop button raises RequestClose, whose handler sets the static ProgressRequestToClose
 * flag, which the working code checks through CheckReguestToCloseAndThrowException. StopProgress
 * closes the form and clears the flag. The form and the flag are static, so every Progress
 * instance shares them.
 */
using System;
using System.Threading;
using Tools.Windows.Forms;

namespace Tools.Windows.Forms
{
    public class Progress
    {
        Thread thr;

        internal Thread ProgressThread
        {
            get { return thr; }
            set { thr = value; }
        }

        public static ProgressForm ProgressForm
        {
            get { return frmProgress; }
            set { frmProgress = value; }
        }

        /// <summary>
        /// Replaced in ShowProgressForm once a closed form has disposed itself.
        /// </summary>
        internal static ProgressForm frmProgress = new ProgressForm();

        private static bool progressRequestToClose = false;
        public static bool ProgressRequestToClose
        {
            get { return progressRequestToClose; }
            set { progressRequestToClose = value; }
        }

        public void StartProgress()
        {
            StartProgress(true);
        }

        public void StartProgress(bool activateForm)
        {
            ProgressForm.ActivateForm = activateForm;
            thr = new Thread(new ThreadStart(ShowProgressForm));
            thr.Start();

            int i = 0;
            // Polls every 100 ms; after the seventh sleep i is 7, which is above 6, so it logs a
            // warning and returns after about 0.7 s even though the dialog thread keeps running.
            while (!frmProgress.IsHandleCreated)
            {
                i++;
                Thread.Sleep(100);
                if (i > 6)
                {
                    System.Diagnostics.Trace.TraceWarning(DateTime.Now.ToShortTimeString() + " " + "Cakanie na vytvorenie formulara progressbar-u neuspesne.");
                    return;
                }
            }
        }

        public void StopProgress()
        {
            StopProgress(false);
        }

        public void StopProgress(bool abortThread)
        {
            // ProgressForm.Close marshals itself to the dialog thread, so this can be called from
            // the working thread.
            frmProgress.Close();
            if (abortThread)
                thr.Abort();
            // Cleared so the next run does not start already cancelled.
            ProgressRequestToClose = false;
        }

        private void ShowProgressForm()
        {
            try
            {
                RequestClose += new EventHandler(Progress_RequestClose);
                // FormClosed disposes the form, so a form left from an earlier run is replaced
                // here.
                if (frmProgress.IsDisposed)
                    frmProgress = new ProgressForm();
                // Blocks this thread until the form closes; any exception is swallowed so the
                // thread just ends.
                frmProgress.ShowDialog();
            }
            catch (Exception)
            {
            }
        }

        private void Progress_RequestClose(object sender, EventArgs e)
        {
            ProgressRequestToClose = true;
        }

        #region Statickke handling z progresverku (hlavne formu)

        public static event EventHandler RequestClose;
        internal static void RaiseRequestClose()
        {
            RequestClose(null, null);
        }

        /// <summary>
        /// Meant to be called periodically by the working code; the thrown ProgressCloseException
        /// unwinds it once the user confirmed the stop.
        /// </summary>
        public static void CheckReguestToCloseAndThrowException()
        {
            if (ProgressRequestToClose)
                throw new ProgressCloseException("Prerušenie užívateľom.");
        }
        #endregion
    }

    public class ProgressCloseException : Exception
    {
        public ProgressCloseException()
        {
        }

        public ProgressCloseException(string message)
            : base(message)
        {
        }

        public ProgressCloseException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
