/*
 * Shows a progress window whose controls are updated from worker threads. Most setters check
 * InvokeRequired and send themselves to the UI thread, then return early once the form is
 * disposed. Closing is gated by requestCloseByLoad: FormClosing cancels every close until Close()
 * sets that flag, so the user cannot dismiss the window and only Close() ends it. When the form
 * does close, FormClosed resets the state flags and disposes the form, after which IsAlive is
 * false and late updates are dropped. The Stop button only raises ProgressRequestToClose on
 * InnerProgress2.Progress after a Yes answer, and the form does not close by itself in response.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Tools;

namespace Tools.Windows.Forms
{
	public class InnerProgressForm2 : System.Windows.Forms.Form
	{
        public const string ProgressTraceSourceName = "ToolsInnerProgress";

        /// <summary>
        /// Static, so all instances share one trace source, and the setter replaces it for every
        /// form at once.
        /// </summary>
        private static TraceS traceS = Tools.TraceS.GetTrace(ProgressTraceSourceName);

        public static TraceS TraceS
        {
            get { return InnerProgressForm2.traceS; }
            set { InnerProgressForm2.traceS = value; }
        }

        /// <summary>
        /// Set to true at the end of Load and cleared again in FormClosed.
        /// </summary>
        private bool isShowed = false;
        public bool IsShowed
        {
            get { return this.isShowed; }
        }

        /// <summary>
        /// Cleared when Load runs and set in FormClosed, so internal callers can tell a closed form
        /// from one that was never shown.
        /// </summary>
        private bool isClosed = false;
        internal bool IsClosed
        {
            get { return isClosed; }
        }

        /// <summary>
        /// Gate for closing: FormClosing cancels any close while this is false. Close() sets it,
        /// and setting it before the form is shown makes Load close the form at once.
        /// </summary>
        private bool requestCloseByLoad = false;
        public bool RequestCloseByLoad
        {
            get { return requestCloseByLoad; }
            set { requestCloseByLoad = value; }
        }

        /// <summary>
        /// When true, Load brings the window to the foreground, except when the form is closing
        /// during Load.
        /// </summary>
        private bool activateForm = true;
        public bool ActivateForm
        {
            get { return activateForm; }
            set { activateForm = value; }
        }

        public InnerProgressForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The close branch still writes the start entry and sets isShowed, which FormClosed then
        /// clears again.
        /// </summary>
        private void Progress_Load(object sender, System.EventArgs e)
        {
            try
            {
                this.isClosed = false;
                if (this.requestCloseByLoad)
                {
                    base.Close();
                }
                else if (this.activateForm)
                {
                    this.Activate();
                }

                this.ProgressAddLog("Spustenie");

                this.isShowed = true;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Progress_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // A close from the title bar or from the system arrives with the flag false and is
                // cancelled, which keeps the window open until Close() is called.
                if (!this.requestCloseByLoad)
                {
                    e.Cancel = true;

                }
                else
                {
                    this.Visible = false;
                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        void ProgressForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                // Resetting requestCloseByLoad re-arms the close gate. After Dispose, IsAlive
                // returns false, so updates that were already posted return without touching
                // controls.
                this.isClosed = true;
                this.requestCloseByLoad = false;
                this.isShowed = false;
                this.Dispose();
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        delegate void CloseHandler();
        /// <summary>
        /// Can be called from any thread; off the UI thread it posts itself and returns without
        /// waiting for the form to close.
        /// </summary>
        internal void Close()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new CloseHandler(this.Close));
                }
                else
                {

                    // Order matters: hide first, then set the flag so FormClosing lets the close
                    // through. IsAlive skips base.Close on a form that is already disposed.
                    this.Visible = false;
                    this.requestCloseByLoad = true;
                    if (this.IsAlive)
                    {
                        base.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        delegate void SetVisible(bool val);
        /// <summary>
        /// Target of the Visible setter's cross-thread post; on the UI thread that setter assigns
        /// base.Visible directly.
        /// </summary>
        void SetVisibleForm(bool val)
        {
            try
            {
                this.Visible = val;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }

        }
        private void ThisText(string text)
        {
            this.Text = text;
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            this.Stop();
        }
        /// <summary>
        /// Proceeds only on a Yes answer, and the default button is No, so pressing Enter cancels.
        /// On Yes it only sets the shared request flag and leaves the form open.
        /// </summary>
        private void Stop()
        {
            try
            {
                if (System.Windows.Forms.MessageBox.Show(
                    "Naozaj si prajete prerušiť operáciu?", "Prerušenie operácie",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    != DialogResult.Yes)
                {
                    return;
                }

                InnerProgress2.Progress.ProgressRequestToClose = true;
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        private void btnLog_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Toggles between two heights around the 155 threshold: 272 collapses to 122 and
                // 122 expands to 272. The caption is chosen from the new height, so after
                // expanding to 272 it reads "Viac <<".
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height > 155 ? 122 : 272);
                this.btnLog.Text = this.Size.Height > 155 ? "Viac <<" : "Viac >>";
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        internal delegate void ProgressIntHandler(int i);
        /// <summary>
        /// Uses a synchronous Invoke, so the caller waits until the new maximum is set. Values
        /// posted afterwards with BeginInvoke are handled after it.
        /// </summary>
        void InvokeProgressMaximum(int max)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ProgressIntHandler(this.InvokeProgressMaximum), new object[] { max });
                }
                else
                {
                    if (!this.IsAlive)
                    {
                        return;
                    }

                    this.prgPrograss.Maximum = max;
                    // The counter is shown only when the range is nonzero and the bar is not
                    // hidden by infinite mode.
                    this.lblCounter.Visible = max != 0 && this.prgPrograss.Visible;
                    this.Refresh();
                }

            }

            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        internal int ProgressMaximum
        {
            set
            {
                this.InvokeProgressMaximum(value);
            }
        }

        internal delegate void ProgressInt2Handler(int i, InnerProgressValueCollection innerProgresses);
        /// <summary>
        /// Posts asynchronously when called off the UI thread. newVal is a position on the bar; a
        /// null collection resets the bar, the counter and the caption to zero.
        /// </summary>
        internal void SetProgressValue(int newVal, InnerProgressValueCollection innerProgresses)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new ProgressInt2Handler(this.SetProgressValue), newVal, innerProgresses);
                }
                else
                {
                    if (!this.IsAlive)
                    {
                        return;
                    }

                    if (innerProgresses != null)
                    {
                        int val = newVal;

                        // A value outside the bar's Minimum..Maximum makes the ProgressBar throw;
                        // the catch below traces it and the labels keep their old text.
                        this.prgPrograss.Value = val;

                        // Rescales the bar position to the collection's range as MaxValue * val /
                        // MaximumProgressValue. For example, val at half of MaximumProgressValue
                        // with MaxValue 40 gives 20, shown as "20 / 40". A val of 0 yields 0
                        // directly.
                        double realVal = val == 0 ? 0 : innerProgresses.MaxValue / ((double)InnerProgressValueCollection.MaximumProgressValue / val);
                        TraceS.TraceInformation("Before2ProgressValue: IPVC:{0},val:{1},IPVCMax:{2}", innerProgresses.Count, val, innerProgresses.MaxValue);

                        string lblText = (int)realVal + " / " + innerProgresses.MaxValue;
                        string text = "";

                        if (this.prgPrograss.Maximum != 0)
                        {
                            // Decimal division keeps the fraction before the multiplication: val
                            // 50 with Maximum 200 gives 25, where integer division would give 0.
                            // The check above skips this step when Maximum is 0.
                            int realPercValue = (int)(((decimal)val / (decimal)(this.prgPrograss.Maximum)) * 100);
                            text = realPercValue + "% Priebehu";
                            this.Text = text;
                        }

                        this.lblCounter.Text = lblText;

                        TraceS.TraceInformation("AfterProgressValue: IPVC:{0},val:{1},text:{2},IPVCMax:{3}", innerProgresses.Count, val, lblText, innerProgresses.MaxValue);
                    }
                    else
                    {
                        this.prgPrograss.Value = 0;
                        this.lblCounter.Text = "0 / 0";
                        this.Text = "0% Priebehu";
                    }
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        internal delegate void ProgressStringHandler(string text);
        /// <summary>
        /// Same pattern as the other setters: it posts asynchronously and drops the update once the
        /// form is disposed.
        /// </summary>
        private void InvokeProgressText(string text)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    this.BeginInvoke(new ProgressStringHandler(this.InvokeProgressText), new object[] { text });
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
                }
            }
            else
            {
                try
                {
                    if (!this.IsAlive)
                    {
                        return;
                    }

                    this.lblText.Text = text;
                    this.Refresh();
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
                }
            }
        }

        internal string ProgressText
        {
            set
            {
                this.InvokeProgressText(value);
            }
        }

        private delegate void ProgressSetInfiniteHandler(bool infinite);
        /// <summary>
        /// Synchronous like the maximum setter. In infinite mode the bar and counter are hidden and
        /// the picture box at the same location shows the progress resource image; leaving infinite
        /// mode clears that image.
        /// </summary>
        internal void ProgressSetInfinite(bool infinite)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ProgressSetInfiniteHandler(ProgressSetInfinite), new object[] { infinite });
                }
                else
                {
                    InnerProgressForm2.traceS.TraceInformation("SetInfinite: {0}", infinite);

                    this.prgPrograss.Visible = !infinite;
                    this.lblCounter.Visible = !infinite;

                    this.picInfinite.Image = infinite ? Tools.Properties.Resources.progress : null;
                    this.picInfinite.Visible = infinite;

                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        /// <summary>
        /// The newest entry is prepended, so it appears at the top, and each line is timestamped to
        /// milliseconds. This method does not check IsAlive before writing.
        /// </summary>
        internal void ProgressAddLog(string log)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new InnerProgressForm2.ProgressStringHandler(ProgressAddLog), new object[] { log });
                }
                else
                {
                    this.txtLog.Text = DateTime.Now.ToString("dd.MM.yy HH:mm:ss.fff: ") + log + "\r\n" + this.txtLog.Text;
                    this.txtLog.Refresh();
                }
            }
            catch (Exception ex)
            {
                InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
            }
        }

        #region window title get/set

        /// <summary>
        /// Off the UI thread the setter posts ThisText, which re-enters this setter on the UI
        /// thread. The getter reads without marshalling.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new InnerProgressForm2.ProgressStringHandler(ThisText), new object[] { value });
                }
                else
                {
                    base.Text = value;
                }

            }
        }
        #endregion

        #region visible

        /// <summary>
        /// Off the UI thread the setter posts SetVisibleForm, which assigns this property again on
        /// the UI thread.
        /// </summary>
        internal bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new SetVisible(this.SetVisibleForm), new object[] { value });
                }
                else
                {
                    base.Visible = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// True until Dispose runs, which FormClosed triggers; the UI-update methods check it
        /// before touching controls.
        /// </summary>
        internal bool IsAlive
        {
            get
            {
                try
                {
                    return !this.IsDisposed;
                }
                catch (Exception ex)
                {
                    InnerProgressForm2.traceS.TraceError("{0}: {1}", DateTime.Now, ex);
                    return false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region " Windows Form Designer generated code "

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
		///
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InnerProgressForm2));
            this.prgPrograss = new System.Windows.Forms.ProgressBar();
            this.lblText = new System.Windows.Forms.Label();
            this.lblCounter = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnLog = new System.Windows.Forms.Button();
            this.picInfinite = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picInfinite)).BeginInit();
            this.SuspendLayout();
            // 
            // prgPrograss
            // 
            this.prgPrograss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.prgPrograss.BackColor = System.Drawing.SystemColors.Control;
            this.prgPrograss.ForeColor = System.Drawing.Color.Black;
            this.prgPrograss.Location = new System.Drawing.Point(3, 46);
            this.prgPrograss.Name = "prgPrograss";
            this.prgPrograss.Size = new System.Drawing.Size(345, 23);
            this.prgPrograss.Step = 1;
            this.prgPrograss.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgPrograss.TabIndex = 2;
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblText.Location = new System.Drawing.Point(5, 7);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(343, 34);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Inicializácia...";
            // 
            // lblCounter
            // 
            this.lblCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCounter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounter.Location = new System.Drawing.Point(254, 29);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(97, 17);
            this.lblCounter.TabIndex = 1;
            this.lblCounter.Text = "0 / 0";
            this.lblCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCounter.Visible = false;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnStop.Location = new System.Drawing.Point(176, 71);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(66, 23);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "Prerušiť";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Location = new System.Drawing.Point(3, 96);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(345, 0);
            this.txtLog.TabIndex = 5;
            this.txtLog.WordWrap = false;
            // 
            // btnLog
            // 
            this.btnLog.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnLog.Location = new System.Drawing.Point(104, 71);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(66, 23);
            this.btnLog.TabIndex = 3;
            this.btnLog.Text = "Viac >>";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // picInfinite
            // 
            this.picInfinite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.picInfinite.Location = new System.Drawing.Point(3, 46);
            this.picInfinite.Name = "picInfinite";
            this.picInfinite.Size = new System.Drawing.Size(345, 23);
            this.picInfinite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picInfinite.TabIndex = 6;
            this.picInfinite.TabStop = false;
            this.picInfinite.Visible = false;
            // 
            // InnerProgressForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 95);
            this.Controls.Add(this.picInfinite);
            this.Controls.Add(this.btnLog);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.prgPrograss);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "InnerProgressForm2";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Priebeh...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Progress_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressForm_FormClosed);
            this.Load += new System.EventHandler(this.Progress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picInfinite)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Label lblCounter;
        private System.Windows.Forms.ProgressBar prgPrograss;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnLog;
        private System.Windows.Forms.PictureBox picInfinite;


    }
}
