/*
 * Code-behind for a WPF user control drawn as a button. Its properties store a value and
 * immediately push it into named XAML elements: overlay image visibility, a text block and an
 * internal image. Because the setters touch those elements, they work only after
 * InitializeComponent has created them in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace ZENVEREN.TerminalEat
{
    public partial class btnControl : UserControl
    {
        /// <summary>
        /// The initial false does not change visibility. The deactivated overlay shows whatever the
        /// XAML sets until Active is first assigned.
        /// </summary>
        private Boolean active = false; 

        private ZENVEREN.Classes.Midelin.ControlButtonType type;
	    private Boolean selected = false;
	    private String text1 = "";

        /// <summary>
        /// This default path is stored but is not loaded into btnControlInternalImage until the
        /// ImageSource setter runs.
        /// </summary>
        private string imageSource = "../Images/btn_control_review.png";

        public btnControl()
        {
            InitializeComponent();
        }

        public Boolean Active
        {
            get { return this.active; }
            set
            {
                active = value;
                // True hides the deactivated overlay, and false shows it over the button.
                if (this.active == true)
                {
                    this.btnControlImageDeactived.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.btnControlImageDeactived.Visibility = Visibility.Visible;
                }
            }
        }

	    public ZENVEREN.Classes.Midelin.ControlButtonType Type
	    {
		    get { return type;}
		    set { type = value;}
	    }

	    public Boolean Selected
	    {
		    get { return selected;}
		    set {
                selected = value;
                // The selected and normal images are swapped, so exactly one of them is visible
                // after each assignment.
                if (this.selected == true)
                {
                    this.btnControlImageSelected.Visibility = Visibility.Visible;
                    this.btnControlImage.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.btnControlImageSelected.Visibility = Visibility.Hidden;
                    this.btnControlImage.Visibility = Visibility.Visible;
                }
            }
	    }

	    public String Text1
	    {
		    get { return text1;}
		    set 
            { 
                text1 = value;
                this.txtControl1.Text = this.text1;
            }
	    }

        public String ImageSource
        {
            get { return imageSource;}
            set
            {
                imageSource = value;

                BitmapImage image = new BitmapImage();
                // Properties set between BeginInit and EndInit are applied together at EndInit, so
                // the image is loaded from the relative path at that point.
                image.BeginInit();
                image.UriSource = new Uri(this.imageSource, UriKind.Relative);
                image.EndInit();
                this.btnControlInternalImage.Source = image;
            }
        }
    }
}
