/*
 * Shows one releasable food's number and remaining count together with a numeric keypad, and
 * passes the typed entry to GlobalReleaser when OK is pressed. The owner sets KindName, KindId and
 * then BtnDetail, and the BtnDetail setter renders the food and primes the keypad with "#". OK and
 * Cancel both raise HideEnterCodePanel first. OK then reads the keypad text: a leading '#' sends
 * the rest to CheckEnteredToken, and any other non-empty text goes to CheckEnteredUserNo.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEat
{
    public partial class EnterCodePanel : UserControl
    {
        String kindName = "";
        int? kindId = null;
        /// <summary>
        /// Food being served, set through BtnDetail and passed unchanged to both GlobalReleaser
        /// checks.
        /// </summary>
        FoodReleasableDetail btnDetail;
        public delegate void HideEnterCodePanelEventHandler();//going to inform terminaleat
        public event HideEnterCodePanelEventHandler HideEnterCodePanel;

        public EnterCodePanel()
        {
            this.InitializeComponent();
            this.btnOk.MouseUp += new MouseButtonEventHandler(this.btnOk_MouseUp);
            this.btnCancel.MouseUp += new MouseButtonEventHandler(this.btnCancel_MouseUp);
        }

        public FoodReleasableDetail BtnDetail
        {
            get { return this.btnDetail; }
            set
            {
                this.btnDetail = value;
                // KindId is read at this moment, so it must be assigned before BtnDetail or the
                // colour is looked up with the old kind. value must be non-null.
                txtfoodNo.Foreground = GlobalReleaser.GetFoodColor(this.KindId, value.FoodNo);
                txtfoodNo.Text = value.FoodNo.ToString() + (value.FoodType == ReleasableFoodType.Free ? "v" : "");
                txtfoodCount.Text = value.FoodCount.ToString();
                // Pre-fills '#' so the default entry is treated as a token. Clearing it switches
                // btnOk_MouseUp to the user-number branch.
                NumKeyboard.txtDisplay.Text = "#";
            }
        }

        public string KindName
        {
            get
            {
                return this.kindName;
            }
            set
            {
                this.kindName = value;
                // Appends a trailing space to the label text only. The stored kindName keeps the
                // value as given.
                txtKindName.Text = value + " ";
            }
        }

        public int? KindId
        {
            get
            {
                return this.kindId;
            }
            set
            {
                this.kindId = value;
            }
        }

        private void btnCancel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);

            if (HideEnterCodePanel != null)
            {
                HideEnterCodePanel();
            }
        }

        private void btnOk_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);

            // The panel is hidden before the entry is checked. The keypad text is still read
            // afterwards.
            if (HideEnterCodePanel != null)
            {
                HideEnterCodePanel();
            }

            if (this.NumKeyboard.txtDisplay.Text.Length > 0)
            {
                // Worked example: "#1234" calls CheckEnteredToken with "1234", while "1234" calls
                // CheckEnteredUserNo with "1234". An empty display calls neither.
                if (this.NumKeyboard.txtDisplay.Text[0] == '#')  // token for boxes
                {
                    GlobalReleaser.CheckEnteredToken(this.NumKeyboard.txtDisplay.Text.Substring(1), this.BtnDetail);
                }
                else
                {
                    // Platny pre vydajnu
                    GlobalReleaser.CheckEnteredUserNo(this.NumKeyboard.txtDisplay.Text, this.BtnDetail);
                }
            }
        }
    }
}
