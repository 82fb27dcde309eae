/*
 * Shows a borderless splash form with two text labels and a moving row of dots while the caller
 * keeps working. The static Start builds the single instance and runs ShowDialog on a new thread,
 * so the form has its own message loop. Its setters and Close check InvokeRequired and marshal to
 * that thread. On Load, a 40 ms System.Timers.Timer starts shifting the dots, and FormClosing
 * stops it. Close can be called before the form's handle exists: it sets a flag that Load then
 * acts on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#nullable enable

namespace Tools.Windows.Forms
{
    /// <summary>
    /// To stop SplashScreen explicit => SplashScreen.Stop();
    /// </summary>
    public class SplashScreen : Form
    {
        private System.ComponentModel.IContainer? components = null;
        private Label lblTextRightDown;
        private Label lblTextLeftUp;
        private Label lblDots;
        private Label label1;
        private System.Timers.Timer dotsTimer;
        /// <summary>
        /// Read on every tick; when false, the dots label is cleared instead of moved.
        /// </summary>
        private bool runDots = true;
        /// <summary>
        /// Volatile because Close may write it on the caller's thread while Load reads it on the
        /// splash thread.
        /// </summary>
        private volatile bool closeRequested;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTextRightDown = new System.Windows.Forms.Label();
            this.lblTextLeftUp = new System.Windows.Forms.Label();
            this.lblDots = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTextRightDown
            // 
            this.lblTextRightDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTextRightDown.BackColor = System.Drawing.Color.Transparent;
            this.lblTextRightDown.Location = new System.Drawing.Point(181, 170);
            this.lblTextRightDown.Name = "lblTextRightDown";
            this.lblTextRightDown.Size = new System.Drawing.Size(217, 22);
            this.lblTextRightDown.TabIndex = 1;
            this.lblTextRightDown.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lblTextLeftUp
            // 
            this.lblTextLeftUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTextLeftUp.BackColor = System.Drawing.Color.Transparent;
            this.lblTextLeftUp.Location = new System.Drawing.Point(6, 136);
            this.lblTextLeftUp.Name = "lblTextLeftUp";
            this.lblTextLeftUp.Size = new System.Drawing.Size(392, 61);
            this.lblTextLeftUp.TabIndex = 2;
            // 
            // lblDots
            // 
            this.lblDots.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDots.AutoSize = true;
            this.lblDots.BackColor = System.Drawing.Color.Transparent;
            this.lblDots.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.74545F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblDots.Location = new System.Drawing.Point(3, 176);
            this.lblDots.Name = "lblDots";
            this.lblDots.Size = new System.Drawing.Size(30, 25);
            this.lblDots.TabIndex = 3;
            this.lblDots.Text = "...";
            this.lblDots.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(-4, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(417, 81);
            this.label1.TabIndex = 4;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.lblTextRightDown);
            this.Controls.Add(this.lblDots);
            this.Controls.Add(this.lblTextLeftUp);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.Text = "SplashScreen";
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashScreen_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Off the form's thread, the setter calls itself again through Invoke, which blocks until
        /// the form thread has run it. A null value is dropped on that path.
        /// </summary>
        public Label LblTextLeftUp
        {
            get { return lblTextLeftUp; }
            set
            {
                if (InvokeRequired == false)
                {
                    lblTextLeftUp = value;
                    lblTextLeftUp.Refresh();
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { if (value != null) LblTextLeftUp = value; }));
                }
            }
        }

        public string LblTextLeftUpText
        {
            get { return lblTextLeftUp.Text; }
            set
            {
                if (InvokeRequired == false)
                {
                    lblTextLeftUp.Text = value;
                    Refresh();
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { if (value != null) LblTextLeftUpText = value; }));
                }
            }
        }

        public Label LblTextRightDown
        {
            get { return lblTextRightDown; }
            set
            {
                if (InvokeRequired == false)
                {
                    lblTextRightDown = value;
                    lblTextRightDown.Refresh();
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { if (value != null) LblTextRightDown = value; }));
                }
            }
        }

        public System.Timers.Timer DotsTimer
        {
            get { return dotsTimer; }
            set
            {
                if (InvokeRequired == false)
                {
                    dotsTimer = value;
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { if (value != null) DotsTimer = value; }));
                }
            }
        }
        public string LblTextRightDownText
        {
            get { return lblTextRightDown.Text; }
            set
            {
                if (InvokeRequired == false)
                {
                    lblTextRightDown.Text = value;
                    Refresh();
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { if (value != null) LblTextRightDownText = value; }));
                }
            }
        }

        /// <summary>
        /// No handle exists yet during Start's initializer, so InvokeRequired is false and the
        /// value is stored directly.
        /// </summary>
        public bool Dots
        {
            get { return runDots; }
            set
            {
                if (InvokeRequired == false)
                {
                    runDots = value;
                }
                else
                {
                    Invoke(new System.Threading.ThreadStart(delegate { Dots = value; }));
                }
            }
        }

        static SplashScreen? splashScreen;
        public static SplashScreen? SplashScreenForm
		{
            get { return splashScreen; }
            set { splashScreen = value; }
        }

        public static void Start(string initializeLblLeftUp, string initializeLblRightDown, string imagePath)
        {
            Start(initializeLblLeftUp, initializeLblRightDown, Image.FromFile(imagePath));
        }

        public static void Start(string initializeLblLeftUp, string initializeLblRightDown, string imagePath, bool runDots)
        {
            Start(initializeLblLeftUp, initializeLblRightDown, Image.FromFile(imagePath),runDots);
        }

        public static void Start(string initializeLblLeftUp, string initializeLblRightDown, Image image)
        {
            Start(initializeLblLeftUp, initializeLblRightDown, image, true);
        }

        public static void Start(string initializeLblLeftUp, string initializeLblRightDown, Image image,bool runDots)
        {
            // The nested initializers set Text on the labels that InitializeComponent created
            // rather than assigning new labels.
            SplashScreenForm = new SplashScreen() { LblTextLeftUp = {Text = initializeLblLeftUp},LblTextRightDown = {Text=initializeLblRightDown}, BackgroundImage=image, Dots=runDots };
            SplashScreenForm.StartPosition = FormStartPosition.CenterScreen;
            SplashScreenForm.ShowInTaskbar = false;
            // Start returns at once while the new thread stays inside ShowDialog until the form
            // closes.
            System.Threading.Thread thread = new System.Threading.Thread(ShowSplash);
            thread.Start();
        }
        private static void ShowSplash()
        {
            SplashScreenForm?.ShowDialog();
        }

        public void StartDotsProgress()
        {
            lblDots.Text = " . . .";
            // This timer raises Elapsed on a thread-pool thread, which is why Elapsed marshals to
            // the form thread.
            dotsTimer = new System.Timers.Timer();
            dotsTimer.Elapsed += dotsTimer_Elapsed;
            dotsTimer.Interval = 40;
            dotsTimer.AutoReset = true;
            dotsTimer.Start();
        }

        private void SplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // dotsTimer is assigned only by StartDotsProgress, which runs from Load.
            dotsTimer.Stop();
        }

        // in thread
        private void dotsTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Elapsed(sender);
        }

        /// <summary>
        /// Sends a Windows Forms timer tick into the same handler as the thread-pool timer.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Elapsed(sender);
        }
        // ok in both, thread or timer
        private void Elapsed(object? o)
        {
            // BeginInvoke posts the call without waiting, so a timer thread is never blocked on
            // the form's message loop.
            if (InvokeRequired==false)
            {
                if (runDots == false)
                {
                    lblDots.Text = "";
                    lblDots.Refresh();
                    return;
                }
                // Each tick adds two leading spaces, which widens the auto-sized label and moves
                // the dots right. With the 400 px form, the text resets to " . . ." once the label
                // is wider than 428 px.
                if(lblDots.Size.Width-28>Size.Width)
                {
                    lblDots.Text = " . . .";
                }
                if (lblDots.Text == " . . .")
                {
                    lblDots.Text = "  " + lblDots.Text;
                }
                else
                {
                    lblDots.Text = "  " + lblDots.Text;
                }
                lblDots.Refresh();
            }
            else
            {
                BeginInvoke(new System.Threading.TimerCallback(Elapsed), new object?[] { o });
            }
        }

        /// <summary>
        /// If the form of SplashScreen does not close correctly. On the main form in the event OnFormClosing place this method to close correctly.
        /// </summary>
        public static void Stop()
        {
            // SplashScreenForm is typed SplashScreen, so this call reaches the hiding Close below
            // and not Form.Close.
            if(SplashScreenForm!=null)
                SplashScreenForm.Close();
        }
        /// <summary>
        /// Hides Form.Close, so only calls made through a SplashScreen reference set
        /// closeRequested. Without a handle there is nothing to close yet, and Load later honors
        /// the flag.
        /// </summary>
        new public void Close()
		{
            closeRequested = true;
            if (!IsHandleCreated)
                return;
            if(InvokeRequired==false)
			{
                base.Close();
			}else
			{
                Invoke(new System.Threading.ThreadStart(base.Close));
			}
		}
        private void SplashScreen_Load(object sender, EventArgs e)
        {
            StartDotsProgress();
            // Posts Close to run after Load returns, so a close requested before the handle
            // existed still takes effect.
            if (closeRequested)
                BeginInvoke(new MethodInvoker(Close));
        }
    }
}
