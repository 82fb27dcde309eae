/*
 * Drives one terminal function key by pushing property values into its XAML elements: the
 * background image, the selection highlight, the image/label pair inside FunctionButton1, and the
 * shortcut label. Type switches between showing the image and showing the label, Text turns ';'
 * into line breaks for display and back into spaces when read, and MyColor picks a background
 * file. Enabled shows or collapses the whole control and clears the selection. Selected enlarges
 * the visuals with negative margins, but only while enabled. Reset puts the key back into a blank,
 * hidden state. Every setter touches UI elements, so setters must run on the UI thread; only the
 * Text getter marshals itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Markup;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Predstavuje komponent funkčného tlačidla pre grafický terminál.
    /// </summary>
    public partial class FunctionButton
    {

        /// <summary>
        /// Starts at the enum's default value; the background does not change until MyColor is
        /// assigned.
        /// </summary>
        private ButtonColor color;
        /// <summary>
        /// This initial path is only stored; it reaches the background image only when the
        /// BackgroungImage setter runs.
        /// </summary>
        private string backgroungImage = "Images/functionBtn_Gray.png";
        /// <summary>
        /// Keeps the last non-empty path given to ImageFile.
        /// </summary>
        private string imageFile = "";
        /// <summary>
        /// Mirrors the last value given to Type; the constructor does not apply it to the image and
        /// label.
        /// </summary>
        private ButtonType type = ButtonType.Text;
        /// <summary>
        /// The function ID is stored only; nothing in this class reads it.
        /// </summary>
        private int function = 0;
        /// <summary>
        /// Compared in the Selected setter, so visuals update only when this value actually
        /// changes.
        /// </summary>
        private bool selected = false;
        /// <summary>
        /// Combined with selected to decide whether the highlight is shown.
        /// </summary>
        private bool enabled = false;
        /// <summary>
        /// Stored only; the visible shortcut text lives separately in lblShortCut.
        /// </summary>
        private System.Windows.Forms.Keys shortCut = System.Windows.Forms.Keys.None;
        /// <summary>
        /// Plain stored reference to the configuration button behind this key.
        /// </summary>
        private ZENVEREN.ConfigEPTE.Button button = null;

        /// <summary>
        /// Vytvorí objekt komponentu tlačidla pre funkčné klávesy terminála.
        /// </summary>
        public FunctionButton()
        {
            // Builds the XAML elements that all the property setters write into.
            this.InitializeComponent();
        }

        /// <summary>
        /// Vymaže všetky dáta v komponente.
        /// </summary>
        public void Reset()
        {
            // Text is set after Type so that the label ends up empty whatever Type leaves in it.
            this.Type = ButtonType.Text;
            // Setting Text after Type leaves an empty label; the Text setter turns "" into an
            // empty label content.
            this.Text = "";
            // Assigning "" does not clear the shown image or the stored path, because the
            // ImageFile setter ignores empty strings.
            this.ImageFile = "";
            // Selected is cleared before Enabled so the highlight margins drop back to zero while
            // the control is still enabled.
            this.Selected = false;/// pridane 24.6.2011 -  tlacitko je podsvietene a teda vybrate, ked bol vymazany
            // Collapses the whole control and clears Selected.
            this.Enabled = false;

            // vymazať aj skratku
            lblShortCut.Content = "";
            // The ShortCut setter does not touch lblShortCut, which is why that label is cleared
            // on its own just above.
            this.ShortCut = System.Windows.Forms.Keys.None;
        }

        /// <summary>
        /// Sets or gets path to backgrount image.
        /// </summary>
        public string BackgroungImage
        {
            // Returns the stored path, even if the image loaded from it failed.
            get { return backgroungImage; }
            set {
                // The path is stored before loading, so it changes even if loading the image
                // throws.
                backgroungImage = value;
                BitmapImage myBackImage = new BitmapImage();
                myBackImage.BeginInit();
                // The path is kept as a relative Uri, so the "Images/..." paths below are used as
                // written.
                myBackImage.UriSource = new Uri(backgroungImage, UriKind.Relative);
                myBackImage.EndInit();
                // Only the base background is replaced; the selection overlay is left as it is.
                this.background.Source = myBackImage;
            }
        }

        /// <summary>
        /// Sets or gets ButtonColor.
        /// </summary>
        public ButtonColor MyColor
        {
            // Returns the stored enum value.
            get { return color; }
            set {
                // The value is stored first, so a color with no matching branch below is kept but
                // leaves the current background unchanged.
                color = value;
                if (value == ButtonColor.Black)
                {
                    // Each branch maps one enum value to one file under Images/functionBtns.
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlack.png";
                }
                else if (value == ButtonColor.Blue1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue1.png";
                }
                else if (value == ButtonColor.Blue2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue2.png";
                }
                else if (value == ButtonColor.LightBlue)
                {
                    // The names do not always match the file numbers: LightBlue uses Blue3 and
                    // DarkBlue uses Blue7.
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue3.png";
                }
                else if (value == ButtonColor.Blue4)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue4.png";
                }
                else if (value == ButtonColor.Blue5)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue5.png";
                }
                else if (value == ButtonColor.Blue6)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue6.png";
                }
                else if (value == ButtonColor.DarkBlue)
                {
                    // DarkBlue loads the seventh blue file.
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue7.png";
                }
                else if (value == ButtonColor.Blue8)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBlue8.png";
                }
                else if (value == ButtonColor.Brown)
                {
                    // Brown uses the first brown file, while Brown2 and Brown3 use the matching
                    // numbers.
                    this.BackgroungImage = "Images/functionBtns/functionBtnBrown1.png";
                }
                else if (value == ButtonColor.Brown2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBrown2.png";
                }
                else if (value == ButtonColor.Brown3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnBrown3.png";
                }
                else if (value == ButtonColor.Green1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen1.png";
                }
                else if (value == ButtonColor.Green2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen2.png";
                }
                else if (value == ButtonColor.Green3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen3.png";
                }
                else if (value == ButtonColor.Green4)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen4.png";
                }
                else if (value == ButtonColor.Green5)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen5.png";
                }
                else if (value == ButtonColor.Green6)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen6.png";
                }
                else if (value == ButtonColor.Green7)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen7.png";
                }
                else if (value == ButtonColor.Green8)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen8.png";
                }
                else if (value == ButtonColor.Green)
                {
                    // Plain Green loads file 9, after Green1 to Green8.
                    this.BackgroungImage = "Images/functionBtns/functionBtnGreen9.png";
                }
                else if (value == ButtonColor.Grey1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGrey1.png";
                }
                else if (value == ButtonColor.Grey2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGrey2.png";
                }
                else if (value == ButtonColor.Grey3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnGrey3.png";
                }
                else if (value == ButtonColor.Orange1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnOrange1.png";
                }
                else if (value == ButtonColor.Orange2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnOrange2.png";
                }
                else if (value == ButtonColor.Pink1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPink1.png";
                }
                else if (value == ButtonColor.Pink2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPink2.png";
                }
                else if (value == ButtonColor.Pink3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPink3.png";
                }
                else if (value == ButtonColor.Pink4)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPink4.png";
                }
                else if (value == ButtonColor.Purple1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPurple1.png";
                }
                else if (value == ButtonColor.Purple)
                {
                    // Plain Purple loads the second purple file, between Purple1 and Purple3.
                    this.BackgroungImage = "Images/functionBtns/functionBtnPurple2.png";
                }
                else if (value == ButtonColor.Purple3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnPurple3.png";
                }
                else if (value == ButtonColor.Red)
                {
                    // Plain Red loads file 1 of the red series.
                    this.BackgroungImage = "Images/functionBtns/functionBtnRed1.png";
                }
                else if (value == ButtonColor.Red2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnRed2.png";
                }
                else if (value == ButtonColor.Red3)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnRed3.png";
                }
                else if (value == ButtonColor.Red4)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnRed4.png";
                }
                else if (value == ButtonColor.Red5)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnRed5.png";
                }
                else if (value == ButtonColor.Yellow1)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnYellow1.png";
                }
                else if (value == ButtonColor.Yellow2)
                {
                    this.BackgroungImage = "Images/functionBtns/functionBtnYellow2.png";
                }
                else if (value == ButtonColor.Yellow)
                {
                    // Plain Yellow loads file 3, after Yellow1 and Yellow2.
                    this.BackgroungImage = "Images/functionBtns/functionBtnYellow3.png";
                }
            }
        }

        /// <summary>
        /// Sets or gets type of button.
        /// </summary>
        public ButtonType Type
        {
            // Returns the stored type.
            get { return type; }
            set {
                // Stored before the visuals change; a type other than Image or Text changes no
                // visibility.
                type = value;
                if (value == ButtonType.Image)
                {
                    // Image mode hides the label completely, so Text still holds a value but is
                    // not shown.
                    FunctionButton1.Image.Visibility = Visibility.Visible;
                    FunctionButton1.Label.Visibility = Visibility.Collapsed;
                } if (value == ButtonType.Text)
                {
                    // Text mode hides the image element but keeps its Source, so switching back to
                    // Image shows the same picture.
                    FunctionButton1.Image.Visibility = Visibility.Collapsed;
                    FunctionButton1.Label.Visibility = Visibility.Visible;
                    // Keeps the label's current content, with its line breaks and without any
                    // test-mode suffix.
                    FunctionButton1.Label.Content = FunctionButton1.Label.Content ?? "";
                }
            }
        }

        /// <summary>
        /// Lets the Text getter run on the UI thread when it is called from another thread.
        /// </summary>
        public delegate string ReturnTextHandler();

        /// <summary>
        /// Sets or gets text of button.
        /// </summary>
        public string Text
        {
            get
            {
                // The label can only be read on its owning thread, so other threads go through
                // Dispatcher.Invoke below.
                if (this.Dispatcher.CheckAccess())
                {
                    if (!ZENVEREN.Classes.Manager.Manager.Config.AttendanceConfig.TestMode)
                    {
                        // Line breaks stored by the setter come back as spaces, so "A;B" as set is
                        // read as "A B".
                        return (FunctionButton1.Label.Content.ToString().Replace("\n", " "));
                    }
                    else
                    {
                        // In test mode the suffix is added to the returned text only, never to the
                        // label itself.
                        return (FunctionButton1.Label.Content.ToString().Replace("\n", " ") + " (Testovací režim)");
                    }
                }
                else
                {
                    // Blocks the calling thread until the UI thread has run the getter; the result
                    // includes the test-mode suffix when that mode is on.
                    return this.Dispatcher.Invoke(DispatcherPriority.Normal, new ReturnTextHandler(delegate()
                    {
                        // Calls the getter again on the UI thread; the extra Replace changes
                        // nothing, since line breaks are already spaces.
                        return this.Text.Replace("\n", " ");
                    })).ToString();
                }
                
                

            }
            // A null value throws at Contains, because the string is used without a check.
            set
            {


                // ";;" is the escape for a literal semicolon, protected with a placeholder before
                // single semicolons become line breaks.
                if (value.Contains(";;"))
                {
                    // Example: "In;;Out;Exit" becomes "In~~~Out;Exit".
                    value = value.Replace(";;", "~~~");
                }

                // The example becomes "In~~~Out\nExit".
                value = value.Replace(";", "\n");
                // The example ends as "In;Out\nExit"; any "~~~" already in the input also ends up
                // as ";".
                value = value.Replace("~~~",";");
                
                // The label holds the line-broken text; the getter turns the breaks back into
                // spaces.
                FunctionButton1.Label.Content = value;

                
            }
        }

        /// <summary>
        /// Sets or gets button's ImageFile.
        /// </summary>
        public string ImageFile
        {
            // Returns the last non-empty path set.
            get { return imageFile; }
            set
            {
                // An empty string is ignored, keeping the previous path and picture; null is not
                // empty and goes on to throw in FileInfo.
                string url = value;
                if (url != "")
                {
                    imageFile = url;
                    BitmapImage BMP = new BitmapImage();
                    BMP.BeginInit();
                    // FileInfo resolves a relative path against the process's current directory,
                    // giving the absolute path that Uri needs.
                    FileInfo file = new FileInfo(url);
                    url = file.FullName;
                    BMP.UriSource = new Uri(url);
                    BMP.EndInit();
                    // The image is assigned even in Text mode; whether it shows depends on Type.
                    FunctionButton1.Image.Source = BMP;
                }
            }
        }

        /// <summary>
        /// Sets or gets ID of system's function.
        /// </summary>
        public int Function
        {
            // Returns the stored ID.
            get { return function; }
            set {
                // Stored only; setting it has no effect on the visuals.
                function = value;
            }
        }

        /// <summary>
        /// Sets or gets if is button selected.
        /// </summary>
        public bool Selected
        {
            // Returns the stored flag, which can be true even when the highlight is not shown.
            get { return selected; }
            set
            {
                // Visuals update only when the flag changes, so Enabled must be true before
                // Selected is set for the highlight to appear.
                if(selected != value)
                {
                    selected = value;
                    // Hidden keeps the overlay's layout space, unlike the Collapsed used for the
                    // whole control.
                    this.background_selected.Visibility = ((enabled && selected) ? Visibility.Visible : Visibility.Hidden);
                    // A -10 margin pulls the overlay 10 units outward on every side, making the
                    // selected key look larger.
                    this.background_selected.Margin = ((enabled && selected) ? new Thickness(-10) : new Thickness(0));
                    // The background grows by the same 10 units, so it lines up with the overlay.
                    this.background.Margin = ((enabled && selected) ? new Thickness(-10) : new Thickness(0));
                    // The image grows with the background and overlay; the label keeps its size.
                    this.Image.Margin = ((enabled && selected) ? new Thickness(-10) : new Thickness(0));
                }
            }
        }

        /// <summary>
        /// Sets or gets if is button enabled.
        /// </summary>
        public bool Enabled
        {
            // Returns the stored flag.
            get { return enabled; }
            set
            {
                // Changes to true do not redraw the selection highlight; only a change of Selected
                // does.
                enabled = value;
                // Collapsed removes the control from layout, so nearby keys can shift into its
                // space.
                this.Visibility = (value ? Visibility.Visible : Visibility.Collapsed);
                if (!enabled)
                {
                    // Disabling always clears the selection, which also resets the margins if the
                    // key was highlighted.
                    this.Selected = false;
                }
            }
        }

        /// <summary>
        /// Sets or gets little short cut.
        /// </summary>
        public System.Windows.Forms.Keys ShortCut
        {
            // Returns the stored key.
            get { return shortCut; }
            // Stored only; the visible shortcut label is not updated here.
            set { shortCut = value; }
        }

        /// <summary>
        /// Sets or gets internal button.
        /// </summary>
        public ZENVEREN.ConfigEPTE.Button Button
        {
            // Returns the stored configuration button, which is null until it is assigned.
            get { return button; }
            // Stores the reference only; nothing on the control changes.
            set { button = value; }
        }
        
    }
}
