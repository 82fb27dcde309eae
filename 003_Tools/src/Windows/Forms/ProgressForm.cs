/*
 * A progress dialog whose public members can be called from any thread: each checks InvokeRequired
 * and either updates the controls directly or re-dispatches itself to the form's thread. Invoke,
 * which waits, is used for the maximum, for reading the value and for ProgressSet; BeginInvoke,
 * which does not wait, is used for the value, text, title, visibility and log. Closing is gated by
 * the static requestClose flag: FormClosing cancels any close the flag does not allow, only Close
 * sets it, and FormClosed resets the state and disposes the form. The stop button asks for
 * confirmation and then calls Progress.RaiseRequestClose. Static settings carry over to the next
 * form instance.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Tools.Windows.Forms
{
    public partial class ProgressForm : Form
    {
        /// <summary>
        /// Set only by Close; it lets FormClosing allow the close.
        /// </summary>
        private static bool requestClose = false;
        private static bool activateForm = true;
        private bool isShowed = false;
        private bool isClosed = false;
        /// <summary>
        /// Static, together with startPosition and activateForm, so values set before a form is
        /// recreated still apply on its Load.
        /// </summary>
        private static Point location = new Point(359, 122);
        private static FormStartPosition startPosition = FormStartPosition.CenterScreen;

        private delegate void CloseHandler();
        internal delegate void ProgressStringHandler(string text);
        internal delegate void ProgressIntHandler(int i);
        internal delegate int ProgressIntRHandler();
        private delegate void ProgressSetHandler(int max, string text);
        private delegate void ProgressSetInfiniteHandler(bool infinite);

        public ProgressForm()
        {
            InitializeComponent();
        }

        public bool IsShowed { get { return isShowed; } }
        internal bool IsClosed { get { return isClosed; } }

        public static bool ActivateForm
        {
            get { return activateForm; }
            set { activateForm = value; }
        }

        /// <summary>
        /// Hides Form.Location: setting it only stores the static value, which is applied to the
        /// real form on Load.
        /// </summary>
        public Point Location
        {
            set { location = value; }
            get { return ProgressForm.location; }
        }

        public FormStartPosition StartPosition { set { startPosition = value; } get { return ProgressForm.startPosition; } }

        private void Progress_Load(object sender, EventArgs e)
        {
            isClosed = false;
            // Close called before the handle existed set the flag but skipped base.Close, so the
            // form closes as soon as it loads.
            if (requestClose)
                base.Close();
            else
            {
                base.Location = location;
                base.StartPosition = startPosition;
                if(activateForm)
                    Activate();
            }
            ProgressAddLog("Spustenie");
            isShowed = true;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Progress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!requestClose)
            {
                // The window's own close button ends up here and is refused; only Close lets the
                // form close.
                e.Cancel = true;
                return;
            }
            this.Visible = false;
        }

        private void ProgressForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            isClosed = true;
            requestClose = false;
            isShowed = false;

            // Disposing here is why Progress.ShowProgressForm checks IsDisposed and creates a new
            // form.
            this.Dispose();
        }

        public new void Close()
        {
            if (this.InvokeRequired)
                this.BeginInvoke(new CloseHandler(Close));
            else
            {
                this.Visible = false;
                requestClose = true;
                // Without a handle, base.Close is skipped and Progress_Load closes the form
                // instead.
                if (this.IsHandleCreated)
                    base.Close();
            }
        }

        private void ThisText(string text)
        {
            base.Text = text;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void Stop()
        {
            if (MessageBox.Show("Naozaj si prajete prerušiť operáciu?", "Prerušenie operácie", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            // Progress.RaiseRequestClose only sets the cancel flag; the form stays open until the
            // working code reacts and calls StopProgress.
            Progress.RaiseRequestClose();
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            // Toggles the log area: a height of 122 becomes 272, and then the label reads "Viac
            // <<" because 272 is above 155; a height of 272 goes back to 122.
            this.Size = new Size(Size.Width, (Size.Height > 155 ? 122 : 272));
            btnLog.Text = Size.Height > 155 ? "Viac <<" : "Viac >>";
        }

        private void InvokeProgressMaximum(int max)
        {
            if (!InvokeRequired)
            {
                this.prgPrograss.Maximum = max;
                // The counter shows only with a nonzero maximum and a visible bar, so in infinite
                // mode it stays hidden.
                this.lblCounter.Visible = max != 0 && prgPrograss.Visible;
                this.Refresh();
            }
            else
                this.Invoke(new ProgressIntHandler(InvokeProgressMaximum), new object[] { max });
        }

        public int ProgressMaximum
        {
            set
            {
                this.InvokeProgressMaximum(value);
            }
        }

        private void InvokeProgressValue(int i)
        {
            if (!InvokeRequired)
            {
                // Values above the maximum are capped for the bar only: with a maximum of 10 and i
                // of 12 the bar shows 10 while the label reads "12 / 10".
                this.prgPrograss.Value = i <= prgPrograss.Maximum ? i : prgPrograss.Maximum;
                this.lblCounter.Text = i.ToString() + " / " + prgPrograss.Maximum.ToString();
                this.Refresh();
            }
            else
                this.BeginInvoke(new ProgressIntHandler(InvokeProgressValue), new object[] { i });
        }

        private int InvokeProgressRValue()
        {
            if (!InvokeRequired)
                return prgPrograss.Value;
            else
                return (int)this.Invoke(new ProgressIntRHandler(InvokeProgressRValue));
        }

        public int ProgressValue
        {
            get { return InvokeProgressRValue(); }
            set { this.InvokeProgressValue(value); }
        }

        private void InvokeProgressText(string text)
        {
            if (!InvokeRequired)
            {
                this.lblText.Text = text;
                this.Refresh();
            }
            else
                this.BeginInvoke(new ProgressStringHandler(InvokeProgressText), new object[] { text });
        }

        public string ProgressText
        {
            set { this.InvokeProgressText(value); }
        }

        public void ProgressReset()
        {
            // A maximum of 0 also hides the counter label.
            this.ProgressMaximum = 0;
            this.ProgressValue = 0;
            this.ProgressText = "";
        }

        public void ProgressSet(int maximum, string text)
        {
            // Runs all three updates on the form's thread in one Invoke, so they are applied
            // together and in order.
            if (!InvokeRequired)
            {
                this.ProgressMaximum = maximum;
                this.ProgressValue = 0;
                this.ProgressText = text;
            }
            else
                this.Invoke(new ProgressSetHandler(ProgressSet), new object[] { maximum, text });
        }

        /// <summary>
        /// Animacia. Progesbar je neurczite dlhy, neda sa seledovat, iba znazornene
        /// </summary>
        /// <param name="infinite">Ak je true, tak jude nekonecny, ak nie, tak bude normalny</param>
        public void ProgressSetInfinite(bool infinite)
        {
            // Any exception, including one from Invoke, is ignored.
            try
            {
            if (!InvokeRequired)
            {
                this.prgPrograss.Visible = !infinite;
                this.lblCounter.Visible = !infinite;
                this.picInfinite.Image = infinite ? Tools.Properties.Resources.progress : null;
                this.picInfinite.Visible = infinite;
            }
            else
                this.Invoke(new ProgressSetInfiniteHandler(ProgressSetInfinite), new object[] { infinite });
            }
            catch (Exception)
            {
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (!InvokeRequired)
                    base.Text = value;
                else
                    this.BeginInvoke(new ProgressStringHandler(ThisText), new object[] { value });
            }
        }

        private delegate void SetVisible(bool val);
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                if (!InvokeRequired)
                    base.Visible = value;
                else
                    this.BeginInvoke(new SetVisible(SetVisibleForm), new object[] { value });
            }
        }

        private void SetVisibleForm(bool val)
        {
            base.Visible = val;
        }

        public void ProgressAddLog(string log)
        {
            if (!InvokeRequired)
            {
                // Prepends, so the newest entry is always on top, each stamped to milliseconds.
                txtLog.Text = DateTime.Now.ToString("dd.MM.yy HH:mm:ss.fff: ") + log + "\r\n" + txtLog.Text;
                txtLog.Refresh();
            }
            else
                this.BeginInvoke(new ProgressStringHandler(ProgressAddLog), new object[] { log });
        }
    }
}
