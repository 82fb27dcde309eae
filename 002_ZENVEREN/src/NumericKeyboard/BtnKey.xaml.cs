using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ZENVEREN.NumericKeyboard
{
    /// <summary>
    /// Tlačidlo s jedným znakom pre panel.
    /// </summary>
    public partial class BtnKey : UserControl
    {
        /// <summary>
        /// hodnota
        /// </summary>
        private string keyValue = "";

        /// <summary>
        /// Ctor
        /// </summary>
        public BtnKey()
        {            
            InitializeComponent();
            // The label is filled on Loaded, so KeyValue set after construction but before loading
            // is shown.
            this.Loaded += new RoutedEventHandler(BtnKey_Loaded);
        }

        /// <summary>
        /// Załažene komponentu
        /// </summary>
        /// 
        /// <param name="sender">odosielatel udalosti</param>
        /// <param name="e">udalosti</param>
        void BtnKey_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting KeyValue after load does not update the label, because the setter only
            // stores the field. The label changes only if Loaded fires again.
            txtKeyText.Text = KeyValue;            
        }

        /// <summary>
        /// Znak tlačidla
        /// </summary>
        public string KeyValue
        {
            get
            {
                return this.keyValue;
            }
            set
            {
                this.keyValue = value;
            }
        }
    }
}
