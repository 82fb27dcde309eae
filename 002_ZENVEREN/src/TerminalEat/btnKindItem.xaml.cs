/*
 * Shows one selectable kind button with a text label, an image and a selection overlay. Setting
 * Active shows or collapses the whole control. Setting Selected to true publishes the druh_id of
 * its JedDruh to GlobalMidelin.ShowedKindId and asks GlobalMidelin to refresh the shown foods,
 * passing this control. JedDruh should therefore be assigned before Selected is set to true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ZENVEREN.Classes.Midelin;


namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Interaction logic for btnKindItem.xaml
    /// </summary>
    public partial class btnKindItem : UserControl
    {
        private string kindName = "";
        private bool active;
        private bool selected;
        /// <summary>
        /// The initializer does not run the ImageSource setter, so btnKindItemImage shows whatever
        /// the XAML gives it until ImageSource is assigned.
        /// </summary>
        private string imageSource = "../Images/btn_kind_item_green.png";

        /// <summary>
        /// Starts as a fresh instance, so selecting before JedDruh is assigned publishes that
        /// default druh_id.
        /// </summary>
        private Jed_druhy jedDruh = new Jed_druhy();

        public btnKindItem()
        {
            this.InitializeComponent();
        }
        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // Collapsed rather than Hidden, so an inactive button gives up its layout space.
                if (active)
                {
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Visibility = Visibility.Collapsed;
                }
            }
        }
        public bool Selected
        {
            get { return selected; }
            set 
            {
                selected = value;
                if (selected)
                {
                    
                    btnKindItemImageSelected.Visibility = Visibility.Visible;
                    // The id is stored before RefreshShowedFoods runs, so the refresh sees this
                    // kind. Setting true again repeats both steps.
                    GlobalMidelin.ShowedKindId = this.JedDruh.druh_id;
                    GlobalMidelin.RefreshShowedFoods(this);
                }
                else
                {
                    // Deselecting only hides the overlay and keeps its space. ShowedKindId is left
                    // as it was.
                    btnKindItemImageSelected.Visibility = Visibility.Hidden;
                }

            }
        }
        public string KindName
        {
            get
            {
                return kindName;
            }
            set
            {
                kindName = value;
                txtKindItem.Text = kindName;
            }
        }
        public string ImageSource
        {
            get { return imageSource; }
            set
            {
                imageSource = value;
                
                // BeginInit/EndInit bracket the UriSource assignment, so the bitmap loads from the
                // relative path only once the source is set.
                BitmapImage src = new BitmapImage();
                src.BeginInit();
                src.UriSource = new Uri(imageSource, UriKind.Relative);
                src.EndInit();
                btnKindItemImage.Source = src;
            }
        }
        public Jed_druhy JedDruh
        {
            get { return jedDruh; }
            set { jedDruh = value; }
        }
    }
}
