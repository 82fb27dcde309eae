/*
 * Shows a message overlay when GlobalMidelin raises ShowMessage, and reports the user's answer
 * back through the message's AnswerMethod. A message that arrives off the UI thread is sent
 * synchronously back onto it. The handler then picks an icon, fills in the texts and colours,
 * shows or hides the two buttons and may start a one-second countdown. The buttons, the
 * countdown's expiry and the public CallDefaultAnswerMethod/CallNotDefaultAnswerMethod all end in
 * CallAnswerMethod, which stops the timer, hides the control and invokes the answer.
 * ShowMessageWindow is raised with true on each show and false on each answer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ZENVEREN.Classes.Midelin;
using System.Windows.Forms;
using ZENVEREN.ConfigEPTE;

namespace ZENVEREN.TerminalEat
{
    public partial class WarningWindow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// A Forms timer raises Tick on the thread that created it, so the countdown can update
        /// controls directly; its interval is reset to one second on each show.
        /// </summary>
        private System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();
        public System.Windows.Forms.Timer MyTimer
        {
            get { return myTimer; }
            set { myTimer = value; }
        }
        
        /// <summary>
        /// Holds the message on screen. The countdown decrements its Timeout in place, and the
        /// answer methods read its DefaultDialogResult, ModalWindow and AnswerMethod.
        /// </summary>
        private ShowMessageEventArgs messageEventArgs = null;
        public ShowMessageEventArgs MessageEventArgs
        {
            get { return messageEventArgs; }
            set { messageEventArgs = value; }
        }
        
        private string imageSource = "../Images/warningWindowIcon_info.png";
        public string ImageSource
        {
            get { return imageSource; }
            // The image loads as soon as the path is assigned, resolved as a relative URI, and
            // replaces imgWarning's current source.
            set 
            { 
                imageSource = value; 
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                logo.UriSource = new Uri(imageSource, UriKind.Relative);
                logo.EndInit();
                imgWarning.Source = logo;
            }
        }

        /// <summary>
        /// Backing delegate for the ShowMessageWindow event, invoked directly on show and on
        /// answer.
        /// </summary>
        private ShowMessageWindowEventHandler showMessageWindow;

        public WarningWindow()
        {
            InitializeComponent();
            // Subscribed in the constructor with no matching unsubscription here.
            GlobalMidelin.ShowMessage += new GlobalMidelin.ShowMessageEventHandler(GlobalMidelin_ShowMessage);
            btnCancel.MouseUp += new MouseButtonEventHandler(btnCancel_MouseUp);
            btnContinue.MouseUp += new MouseButtonEventHandler(btnContinue_MouseUp);
            MyTimer.Tick += new EventHandler(MyTimer_Tick);
        }        

        private void GlobalMidelin_ShowMessage(ShowMessageEventArgs e)
        {
            // ShowMessage may be raised from any thread; the else branch re-enters this method
            // through Dispatcher.Invoke, which blocks the caller until the message is set up.
            if (this.Dispatcher.CheckAccess())
            {
                if (showMessageWindow != null)
                    showMessageWindow(true);

                // Icon types not matched here, such as Error, keep whichever icon was shown last.
                if (e.MsgType == MessageBoxIcon.Exclamation)
                    ImageSource = "../Images/warningWindowIcon_warning.png";
                else if (e.MsgType == MessageBoxIcon.Information || e.MsgType == MessageBoxIcon.Asterisk)
                    ImageSource = "../Images/warningWindowIcon_info.png";
                else if (e.MsgType == MessageBoxIcon.Question)
                    ImageSource = "../Images/warningWindowIcon_question.png";

                this.MessageEventArgs = e;
                this.Visibility = Visibility.Visible;

                // Stopping before reconfiguring cancels any countdown left from a previous
                // message, so the new one starts fresh.
                MyTimer.Interval = 1000;
                MyTimer.Stop();

                #region Ustawienie Parametrw wywietlenia napisu

                txtInfoWarning1.Text = e.TextTitle;
                txtInfoWarning2.Text = e.TextDetail;

                // Alpha is forced to 255, so only the RGB of the supplied colour is used; when the
                // colour is null, the previous foreground stays.
                if (e.TextTitleColor != null)
                    txtInfoWarning1.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, e.TextTitleColor.Value.R, e.TextTitleColor.Value.G, e.TextTitleColor.Value.B));

                if (e.TextDetailColor != null)
                    txtInfoWarning2.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, e.TextDetailColor.Value.R, e.TextDetailColor.Value.G, e.TextDetailColor.Value.B));

                #region Sprawdzanie czy mamy ustawi przyciski
                // Hidden rather than Collapsed keeps each button's layout space, so the remaining
                // button does not shift.
                if (e.TextBtnOk.Length > 0)
                {
                    btnWarningContinue.Visibility = Visibility.Visible;
                    btnContinue.Visibility = Visibility.Visible;
                    btnContinueBackground.Visibility = Visibility.Visible;

                    btnWarningContinue.Text = e.TextBtnOk;
                }
                else
                {
                    btnContinueBackground.Visibility = Visibility.Hidden;
                    btnWarningContinue.Visibility = Visibility.Hidden;
                    btnContinue.Visibility = Visibility.Hidden;
                }

                if (e.TextBtnCancel.Length > 0)
                {
                    btnCancelBackground.Visibility = Visibility.Visible;
                    btnWarningCancel.Visibility = Visibility.Visible;
                    btnCancel.Visibility = Visibility.Visible;                    
                }
                else
                {
                    btnCancelBackground.Visibility = Visibility.Hidden;
                    btnWarningCancel.Visibility = Visibility.Hidden;
                    btnCancel.Visibility = Visibility.Hidden;
                }

                #endregion
                
                // -1 means no countdown. Example: Timeout 3000 shows "Cancel 3". The first three
                // ticks show 3, 2 and 1 while Timeout drops to 0, and the fourth answers with the
                // default about four seconds after the show.
                if (e.Timeout == -1)
                {
                    btnWarningCancel.Text = e.TextBtnCancel;
                }
                else
                {
                    btnWarningCancel.Text = e.TextBtnCancel + " " + (e.Timeout / 1000).ToString();
                    MyTimer.Start();
                }

                #endregion
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalMidelin.ShowMessageEventHandler(GlobalMidelin_ShowMessage), e);
            }
        }

        private void MyTimer_Tick(object sender, EventArgs e)
        {
            if (MessageEventArgs != null)
            {
                // Timeout is decremented on the shared args object itself, not on a local counter.
                if (MessageEventArgs.Timeout <= 0)
                    CallAnswerMethod(MessageEventArgs.DefaultDialogResult);
                else
                {
                    btnWarningCancel.Text = MessageEventArgs.TextBtnCancel + " " + (MessageEventArgs.Timeout / 1000).ToString();
                    MessageEventArgs.Timeout = MessageEventArgs.Timeout - 1000;
                }
            }
        }

        public void CallAnswerMethod(DialogResult dr)
        {
            // Stopping first keeps a later tick from answering a second time.
            MyTimer.Stop();
            this.Visibility = Visibility.Hidden;

           if (showMessageWindow != null)
               showMessageWindow(false);

            // The callback runs after the control is hidden and listeners are told, so a new
            // message raised inside it stays visible.
            if (MessageEventArgs != null && MessageEventArgs.AnswerMethod != null)
                MessageEventArgs.AnswerMethod.Invoke(dr);
        }

        public void CallNotDefaultAnswerMethod()
        {
            // Modal messages ignore these external answers and close only through the buttons or
            // the countdown.
            if (MessageEventArgs.ModalWindow == true) return;
            
            // Any default other than Yes, including No or OK, maps to Yes.
            if (MessageEventArgs.DefaultDialogResult == DialogResult.Yes)
                CallAnswerMethod(DialogResult.No);
            else
                CallAnswerMethod(DialogResult.Yes);
        }

        public void CallDefaultAnswerMethod()
        {
            if (MessageEventArgs.ModalWindow == true) return;
            CallAnswerMethod(MessageEventArgs.DefaultDialogResult);
        }
               
        /// <summary>
        /// Continue always answers Yes and Cancel always answers No, whatever DefaultDialogResult
        /// is.
        /// </summary>
        private void btnContinue_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
            CallAnswerMethod(DialogResult.Yes);
        }

        private void btnCancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
            CallAnswerMethod(DialogResult.No);
        }

        public delegate void ShowMessageWindowEventHandler(bool show);
        /// <summary>
        /// Custom accessors route subscriptions to the private delegate field.
        /// </summary>
        public event ShowMessageWindowEventHandler ShowMessageWindow
        {
            add { showMessageWindow += value; }
            remove { showMessageWindow -= value; }
        }
    }
}
