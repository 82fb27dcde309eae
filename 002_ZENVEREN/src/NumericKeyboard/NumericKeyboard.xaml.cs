/*
 * A touch numeric keypad control whose constructor gives each key its character, collects the keys
 * in BtnKeys and attaches one shared MouseUp handler to each of them. On each press the handler
 * plays a sound and either adds the key's character to txtDisplay, up to 10 characters, or deletes
 * the last character for the "<" key. GetInsertedValue returns the typed text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;
using ZENVEREN.TerminalEPTE;
using ZENVEREN.ConfigEPTE;


namespace ZENVEREN.NumericKeyboard
{
    public partial class NumericKeyboard : UserControl
    {
        /// <summary>
        /// Keys are added and subscribed in the constructor; assigning a new list through BtnKeys
        /// later does not add or remove any MouseUp subscriptions.
        /// </summary>
        private List<BtnKey> btnKeys = new List<BtnKey>();

        #region Constructors (1) 

        public NumericKeyboard()
        {
            InitializeComponent();

            btnKey0.KeyValue = "0";
            btnKey1.KeyValue = "1";
            btnKey2.KeyValue = "2";
            btnKey3.KeyValue = "3";
            btnKey4.KeyValue = "4";
            btnKey5.KeyValue = "5";
            btnKey6.KeyValue = "6";
            btnKey7.KeyValue = "7";
            btnKey8.KeyValue = "8";
            btnKey9.KeyValue = "9";

            btnKeyAsterisk.KeyValue = "*";
            btnKeySharp.KeyValue = "#";

            // "<" marks the delete key, and item_MouseUp checks for this exact string, so changing
            // it here would make the key type "<" instead of deleting.
            btnKeyDelete.KeyValue = "<";
            btnKeyDelete.imgBackgroundRed.Visibility = Visibility.Visible;

            BtnKeys.Add(btnKey1);
            BtnKeys.Add(btnKey2);
            BtnKeys.Add(btnKey3);
            BtnKeys.Add(btnKey4);
            BtnKeys.Add(btnKey5);
            BtnKeys.Add(btnKey6);
            BtnKeys.Add(btnKey7);
            BtnKeys.Add(btnKey8);
            BtnKeys.Add(btnKey9);
            BtnKeys.Add(btnKey0);
            BtnKeys.Add(btnKeyAsterisk);
            BtnKeys.Add(btnKeyDelete);
            BtnKeys.Add(btnKeySharp);


            // Each key is subscribed once, so one press runs item_MouseUp once.
            foreach (BtnKey item in BtnKeys)
            {
                item.MouseUp += new System.Windows.Input.MouseButtonEventHandler(item_MouseUp);
            }

        }

        #endregion Constructors 

        #region Properties (1) 

        public List<BtnKey> BtnKeys
        {
            get { return btnKeys; }
            set { btnKeys = value; }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Trata o toque numa tecla: acrescenta o valor da tecla ao visor ou apaga o último carácter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is BtnKey)
            {
                GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
                BtnKey btn = (BtnKey)sender;
                if (btn.KeyValue == "<")
                {

                    if (txtDisplay.Text.Length > 0)
                    {
                        // When AllowEnterUserNo is false, the first character can never be
                        // deleted: "123" becomes "12", then "1", and then stays "1".
                        if (Manager.Config.EatReleasingConfig.AllowEnterUserNo)
                        {
                            txtDisplay.Text = txtDisplay.Text.Remove(txtDisplay.Text.Length - 1);
                        }
                        else
                        {
                            if (txtDisplay.Text.Length > 1)
                                txtDisplay.Text = txtDisplay.Text.Remove(txtDisplay.Text.Length - 1);
                        } 
                    }
                }
                else if (txtDisplay.Text.Length < 10)
                    txtDisplay.Text += btn.KeyValue;

            }

        }

        /// <summary>
        /// Returns the display text, so an empty display gives "".
        /// </summary>
        public String GetInsertedValue()
        {
            String value = "";
            if (txtDisplay.Text.Length > 0)
                value = txtDisplay.Text;

            return value;
        }


        #endregion Methods 
    }
}
