/*
 * Renders one menu entry (a Jed_jedla) of the ordering terminal, with its title, old and newly
 * ordered quantities, lock state, detail icons and plus/minus buttons. All content is drawn in the
 * Loaded handler, so JedJedla must already be set when the control loads. The plus/minus buttons
 * pass this item and a signed delta to GlobalMidelin.AddFood. The static FoodChanged event then
 * tells every subscribed item which food is selected and what its new quantity is. Matching
 * between an item and GlobalMidelin.EatChanges or an event uses day date, druh_id and poradie. The
 * control stays subscribed until GlobalMidelin raises DisposeMenuItem.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZENVEREN.Classes.Midelin;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Resources;
using System.Linq;
using System.Windows.Markup;

namespace ZENVEREN.TerminalEat
{
    public partial class MenuItem : UserControl
    {
        private bool showPlus=true;
        /// <summary>
        /// Defaults to null, and every Loaded-time method dereferences it, so a MenuItem loaded
        /// without JedJedla throws.
        /// </summary>
        public static readonly DependencyProperty JedJedlaProperty =
            DependencyProperty.Register("JedJedla",
            typeof(Jed_jedla),
            typeof(MenuItem),
            new UIPropertyMetadata(null));
        private bool selected = false;
        /// <summary>
        /// Sign of the last plus or minus press (+1 or -1). Selected reads it to decide which side
        /// is highlighted.
        /// </summary>
        private int addFoodValue;
        private bool hasDetails = false;

        public MenuItem()
        {
            this.InitializeComponent();
            // Both handlers are static events, so they keep this control alive and receiving
            // updates until DisposeMenuItem is raised and GlobalMidelin_DisposeMenuItem removes
            // them.
            GlobalMidelin.FoodChanged += new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
            GlobalMidelin.DisposeMenuItem += new GlobalMidelin.DisposeMenuItemEventHandler(GlobalMidelin_DisposeMenuItem);

            this.Loaded += new RoutedEventHandler(MenuItem_Loaded);
        }

        void MenuItem_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowChangesAndOrders();

            //setDetail icons after load so we know the jedlo_id + menu_no
            this.SetDetailIcons();
            // SetLocked runs after SetDetailIcons and ShowChangesAndOrders. For a locked item it
            // hides the gray overlay and both buttons, whatever state was set before.
            this.SetLocked();
        }

        public Jed_jedla JedJedla
        {
            get { return (Jed_jedla)GetValue(JedJedlaProperty); }
            set { SetValue(JedJedlaProperty, value); }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                if (selected)
                {
                    this.rectangleGray.Visibility = Visibility.Hidden;
                    // For zero or a plus press, both sides end up visible.
                    if (this.addFoodValue >= 0)
                    {
                        this.ShowMinusBackground();
                        this.ShowPlusBackground();
                    }
                    else
                    {

                        // Net effect after a minus press: the minus side is fully shown.
                        // plusBackground and plusHalfBackground are hidden, but plusBtnBackground
                        // stays visible because HidePlusBackGround does not touch it.
                        this.ShowPlusBackground();
                        this.ShowMinusBackground();
                        this.HidePlusBackGround();
                    }
                }
                else
                {
                    this.HidePlusBackGround();
                    this.HideMinusBackGround();
                    // Needed because HidePlusBackGround leaves plusBtnBackground visible, unlike
                    // HideMinusBackGround, which hides minusBtnBackground.
                    this.plusBtnBackground.Visibility = Visibility.Hidden;
                    this.rectangleGray.Visibility = Visibility.Visible;
                }
            }
        }

        public bool ShowPlus
        {
            set
            {
                this.showPlus = value;
            }
            get
            {
                return this.showPlus;
            }
        }

          public int AddFoodValue
        {
            get { return this.addFoodValue; }
            set { this.addFoodValue = value; }
        }

        public bool HasDetails
        {
            get { return this.hasDetails; }
            set 
            { 
                this.hasDetails = value;
                if (this.hasDetails==true)
                {
                    this.itemDetail.Visibility = Visibility.Visible;
                }
                else
                {
                    this.itemDetail.Visibility = Visibility.Hidden;
                }
            }
        }
          
        /// <summary>
        /// Each call appends new children to itemDetail and subscribes another MouseUp handler.
        /// Nothing is cleared first.
        /// </summary>
        public void SetDetailIcons()
        {
            // add the error icon when this food can't be ordered
            var change = GlobalMidelin.EatChanges.Where(a => a.Day.Date == this.JedJedla.den.Date && a.KindId == this.JedJedla.druh_id && a.MenuNo == this.JedJedla.poradie && a.CanOrderThis == false).FirstOrDefault();
            if (change != null)
            {
                Image i = new Image();
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Images/food_error.png", UriKind.Relative);
                img.EndInit();

                i.Stretch = System.Windows.Media.Stretch.Fill;
                i.Source = img;
                i.Margin = new Thickness(10, 0, 0, 0);
                 this.itemDetail.Children.Add(i);

            }

            // nadpis must be non-null here. An empty title adds neither the detail icon nor the
            // ellipse.
            if (this.JedJedla.nadpis.Length >0 )
            {
                Image i = new Image();
                BitmapImage img = new BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("../Images/showDetail.png", UriKind.Relative);
                img.EndInit();

                i.Stretch = System.Windows.Media.Stretch.Fill;
                i.Source = img;
                i.Margin = new Thickness(10, 0, 0, 0);
                this.itemDetail.Children.Add(i);
                // Writes the field, not the HasDetails property, so itemDetail's visibility is not
                // changed by this line.
                hasDetails = true;
               
                Ellipse myEllipse = new Ellipse();
                myEllipse.Stroke = System.Windows.Media.Brushes.Black;
                System.Windows.Media.LinearGradientBrush myBrush = new System.Windows.Media.LinearGradientBrush();
                myBrush.StartPoint = new Point(0.7, 0);
                myBrush.EndPoint = new Point(0.5, 1);
                myBrush.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(((byte)(255)), ((byte)(128)), ((byte)(194)), ((byte)(255))), 0.1));
                myBrush.GradientStops.Add(new GradientStop(Colors.White, 1.0));
                // Overrides the Black stroke assigned a few lines above, so the ellipse is drawn
                // with Aqua.
                myEllipse.Stroke = System.Windows.Media.Brushes.Aqua;
                myEllipse.Fill = myBrush;
                myEllipse.Width = 20;
                myEllipse.Height = 20;
                myEllipse.VerticalAlignment = VerticalAlignment.Center;
                this.itemDetail.Children.Add(myEllipse);
            }

            // show details of food - perex/popis
            this.itemDetail.MouseUp += new MouseButtonEventHandler(this.itemDetail_MouseUp);
        }

        public void SetLocked()
        {
            if (this.JedJedla.Locked == true)
            {
                this.rectangleRed.Visibility = Visibility.Visible;
                this.imgLockFood.Visibility = Visibility.Visible;
                this.rectangleGray.Visibility = Visibility.Hidden;
                this.plusBtn.Visibility = Visibility.Hidden;
                this.minusBtn.Visibility = Visibility.Hidden;
            }
            else
            {
                this.rectangleRed.Visibility = Visibility.Hidden;
                this.imgLockFood.Visibility = Visibility.Hidden;
                this.rectangleGray.Visibility = Visibility.Visible;
                this.plusBtn.Visibility = Visibility.Visible;
                this.minusBtn.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows title and description separated by a blank line, in a WinForms message box rather
        /// than a WPF one.
        /// </summary>
        private void itemDetail_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string txtMenu = this.JedJedla.nadpis + "\n\n" + this.JedJedla.popis;
            System.Windows.Forms.MessageBox.Show(txtMenu);
        }

        // orders and changes
        public void ShowChangesAndOrders()
        {
            // Takes the first change for this day, kind and menu order that carries a quantity.
            // Changes with a null Quantity are ignored.
            var change = GlobalMidelin.EatChanges.Where(
                a => a.Day.Date == this.JedJedla.den.Date && 
                    a.KindId == this.JedJedla.druh_id && 
                    a.MenuNo == this.JedJedla.poradie &&
                    a.Quantity !=null).FirstOrDefault();
          
            if (change != null)
            {
                // When no change matches, txtNewOrdered keeps whatever text it already had.
                this.txtNewOrdered.Text = change.Quantity.Value.ToString();
            }

            this.txtOrdered.Visibility = (this.JedJedla.OldQuantity != null ? Visibility.Visible : Visibility.Hidden);
            this.txtOrdered.Text = this.JedJedla.OldQuantity != null ? this.JedJedla.OldQuantity.Value.ToString() : "";
            // Worked example: poradie 2 and nadpis "Soup" give "2. Soup".
            this.menu.Text = this.JedJedla.poradie + ". " + this.JedJedla.nadpis;
        }

        void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e)
        {
            // set selected food
            if (sender == null || e == null)
            {
                this.Selected = false;
            }
            else
            {
                // When e is non-null, e.Jedlo must be non-null, because its fields are read
                // without a check.
                this.Selected = (e.Jedlo.den == this.JedJedla.den && e.Jedlo.druh_id == this.JedJedla.druh_id && e.Jedlo.poradie == this.JedJedla.poradie);
            }

           
            if (e != null && e.Jedlo.den == this.JedJedla.den && e.Jedlo.druh_id == this.JedJedla.druh_id && e.Jedlo.poradie == this.JedJedla.poradie)
            {
                // Besides matching fields, e.Jedlo must also compare equal to this item's own
                // JedJedla before the new quantity is shown.
                if (e.EatChange.Quantity != null && e.Jedlo == this.JedJedla )
                {
                    this.txtNewOrdered.Text = e.EatChange.Quantity.Value.ToString();
                }
            }
            // Null args with an empty EatChanges clears old and new quantities on every subscribed
            // item, which resets the display to its initial state.
            if (e == null) // refresh menu
            {
                if (GlobalMidelin.EatChanges.Count == 0) // emulate new invokation
                {
                    this.JedJedla.OldQuantity = null;
                    this.txtNewOrdered.Text = "";
                    this.txtOrdered.Text = "";
                }
            }

            GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 3");
        }

        private void plusBtn_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // This is an assignment, not an increment. It records the direction of the press, and
            // GlobalMidelin.AddFood receives this item together with the delta.
            this.addFoodValue = +1;
            GlobalMidelin.AddFood(this, this.JedJedla,this.addFoodValue);
        }

        private void minusBtn_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The negative value also makes a later Selected=true show only the minus highlight.
            this.addFoodValue = -1;
            GlobalMidelin.AddFood(this, this.JedJedla,this.addFoodValue);
        }

        public void ShowPlusBackground()
        {
            this.plusBackground.Visibility =  Visibility.Visible;
            this.plusHalfBackground.Visibility =  Visibility.Visible;
            this.plusBtnBackground.Visibility = Visibility.Visible;
        }

        public void HidePlusBackGround()
        {
            this.plusBackground.Visibility = Visibility.Hidden;
            this.plusHalfBackground.Visibility = Visibility.Hidden;
        }

        public void ShowMinusBackground()
        {
            this.minusBackground.Visibility = Visibility.Visible;
            this.minusHalfBackground.Visibility = Visibility.Visible;
            this.minusBtnBackground.Visibility = Visibility.Visible;
        }

        public void HideMinusBackGround()
        {
            this.minusBackground.Visibility = Visibility.Hidden;
            this.minusHalfBackground.Visibility = Visibility.Hidden;
            this.minusBtnBackground.Visibility = Visibility.Hidden;
        }

        private void Rectangle_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // Passes this item to GlobalMidelin.RefreshKinds.
            GlobalMidelin.RefreshKinds(this);
        }

        /// <summary>
        /// Removing with a fresh delegate works because delegates compare equal by target and
        /// method. Once this runs, the item no longer receives FoodChanged or DisposeMenuItem.
        /// </summary>
        private void GlobalMidelin_DisposeMenuItem()
        {
            GlobalMidelin.FoodChanged -= new GlobalMidelin.FoodChangedEventHandler(this.GlobalMidelin_FoodChanged);
            GlobalMidelin.DisposeMenuItem -= new GlobalMidelin.DisposeMenuItemEventHandler(this.GlobalMidelin_DisposeMenuItem);
        }
    }
}
