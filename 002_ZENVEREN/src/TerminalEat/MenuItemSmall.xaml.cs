/*
 * Shows one menu dish as a WPF tile with its number and title, its ordered quantities, its lock
 * state and a detail or warning icon, and sends +1 or -1 orders for it. On Loaded the tile
 * rebuilds its display from JedJedla and the pending changes in GlobalMidelin.EatChanges. After
 * that it follows the static GlobalMidelin.FoodChanged event, which reaches every tile, so each
 * tile filters events by day, kind id and menu number. The plus and minus clicks call
 * GlobalMidelin.AddFood, and the detail button raises GlobalMidelin.OnShowFoodDetail. Each refresh
 * method catches its own exceptions, records them as MenuItem messages and then shows the message
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using Manager = ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Interaction logic for MenuItemSmall.xaml
    /// </summary>
    public partial class MenuItemSmall : IDisposable
    {
        /// <summary>
        /// Registered with a null default, so a tile has no dish until JedJedla is set. It must be
        /// set before Loaded, because every refresh reads its den, druh_id, poradie and nadpis.
        /// </summary>
        public static readonly DependencyProperty JedJedlaProperty =
            DependencyProperty.Register("JedJedla", typeof(Classes.Midelin.Jed_jedla), typeof(MenuItemSmall),
                                        new UIPropertyMetadata(null));


        public Classes.Midelin.Jed_jedla JedJedla
        {
            get
            {
                return ((Classes.Midelin.Jed_jedla)(GetValue(JedJedlaProperty)));
            }
            set
            {
                SetValue(JedJedlaProperty, value);
            }

        }

        /// <summary>
        /// Set by GlobalMidelin_FoodChanged. It is true only when the last event concerned this
        /// dish, and false when the event concerned another dish or came with a null sender or null
        /// args.
        /// </summary>
        private bool selected;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        private int addFoodValue;
        /// <summary>
        /// This holds the last step sent to GlobalMidelin.AddFood: +1 from plus and -1 from minus.
        /// </summary>
        public int AddFoodValue
        {
            get
            {
                return addFoodValue;
            }
            set
            {
                addFoodValue = value;
            }
        }

        private bool hasDetails;
        public bool HasDetails
        {
            get { return hasDetails; }
            // Setting the property also switches itemDetail between Visible and Hidden.
            // SetDetailIcons writes the backing field directly, so the flag changes there without
            // touching visibility.
            set
            {
                hasDetails = value;
                if (hasDetails)
                {
                    itemDetail.Visibility = Visibility.Visible;
                }
                else
                {
                    itemDetail.Visibility = Visibility.Hidden;
                }

            }
        }
        public MenuItemSmall()
        {
            InitializeComponent();

            //zachytavanie zmeny jedla
            GlobalMidelin.FoodChanged += GlobalMidelin_FoodChanged;
            // These are static events, so the subscriptions keep this tile reachable until
            // GlobalMidelin_DisposeMenuItem detaches them.
            GlobalMidelin.DisposeMenuItem += GlobalMidelin_DisposeMenuItem;
            //zachytenie clicku na detail jedla
            btnItemDetail.MouseUp += itemDetail_MouseUp;
            //zachytenie nacitania zavoku
            Loaded += MenuItem_Loaded;
        }

        /// <summary>
        /// Messages filed under ErrorType.MenuItem are deleted first, because the three refresh
        /// steps that follow file their own errors under that type and then show them.
        /// </summary>
        void MenuItem_Loaded(object sender, RoutedEventArgs e)
        {
            Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.MenuItem);
            ShowChangesAndOrders();
            SetDetailIcons();
            SetLocked();
        }

        public void SetDetailIcons()
        {
            try
            {
                // Cleared first so repeated calls replace the icon instead of stacking a second
                // image.
                itemDetail.Children.Clear();
                // Matches on the calendar date only, so a time part on either side does not
                // prevent a match. Only changes that forbid ordering count here.
                EatChange eatChange = GlobalMidelin.EatChanges.Where(
                    change => change.Day.Date == JedJedla.den.Date &&
                              change.KindId == JedJedla.druh_id &&
                              change.MenuNo == JedJedla.poradie &&
                              !change.CanOrderThis).
                             FirstOrDefault();
                // A blocking change outranks the detail icon. The warning image is shown and
                // hasDetails is left as it was, so the two icons never appear together.
                if (eatChange != null)
                {
                    Image imgInfo = new Image();
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("../Images/food_error.png", UriKind.Relative);
                    bitmapImage.EndInit();
                    imgInfo.Stretch = Stretch.Fill;
                    imgInfo.Source = bitmapImage;
                    itemDetail.Children.Add(imgInfo);
                }
                else if (JedJedla.popis != null || JedJedla.Jed_jedskups.Any(x => x.Jed_skupiny.skup_typ == 6))//typ = 6 typ skupinaje detailom jedla
                {
                    // Shown when the dish has a description or belongs to any group of skup_typ 6.
                    // These are the same groups that the detail view lists as allergens.
                    Image imgDetail = new Image();
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new Uri("../Images/showDetail.png", UriKind.Relative);
                    bitmapImage.EndInit();
                    imgDetail.Stretch = Stretch.Fill;
                    imgDetail.Source = bitmapImage;
                    itemDetail.Children.Add(imgDetail);
                    hasDetails = true;
                }
            }
            catch (Exception exc)
            {
                Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, exc);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní ikonky detajlu jedla nastala neočakávaná chyba (" + exc.Message + ").", System.Diagnostics.TraceEventType.Error, ErrorType.MenuItem, exc));
            }
            // Runs after success as well as after a caught failure, so any message added in the
            // catch is displayed at once.
            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Sets the properties when the food can no longer be changed
        /// </summary>
        public void SetLocked()
        {
            try
            {
                // A locked dish shows the lock rectangle and lock image and hides the gray
                // rectangle. An unlocked dish shows the reverse.
                rectangleLocked.Visibility = JedJedla.Locked ? Visibility.Visible : Visibility.Hidden;
                imgLockFood.Visibility = JedJedla.Locked ? Visibility.Visible : Visibility.Hidden;
                rectangleGray.Visibility = JedJedla.Locked ? Visibility.Hidden : Visibility.Visible;
            }
            catch (Exception exc)
            {
                Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, exc);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri nastavovaní zamknutia jedla nastala neočakávaná chyba (" + exc.Message + ").", System.Diagnostics.TraceEventType.Error, ErrorType.MenuItem, exc));
            }
            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// zobrazenie detajlu jedla
        /// </summary>
        private void itemDetail_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                GlobalMidelin.OnPlaySound(SoundType.PressButton);
                // Unlike SetDetailIcons, this compares the full den values through each change's
                // JedJedlo rather than only the date. The first blocking match supplies its
                // ErrorMsg as WarningText, and no match gives an empty warning.
                EatChange eatChange = GlobalMidelin.EatChanges.Where(x => x.JedJedlo.den == JedJedla.den && x.JedJedlo.druh_id == JedJedla.druh_id && x.JedJedlo.poradie == JedJedla.poradie && !x.CanOrderThis).FirstOrDefault();
                //list alergenov
                List<Jed_skupiny> alergenyList = JedJedla.Jed_jedskups.Where(x => x.Jed_skupiny.skup_typ == 6).Select(x => x.Jed_skupiny).ToList();
                // Entries are joined with ", " and no trailing separator. For example, groups with
                // kod "1" and nazov "A", then kod "7" and nazov "B", give "1 - A, 7 - B". With no
                // such groups the string stays empty. A null popis becomes an empty Detail, and
                // the date prints without leading zeros on day and month.
                string alergeny = "";
                for (int i = 0; i < alergenyList.Count; i++)
                {
                    alergeny += (alergenyList[i].kod.Trim() + " - " + alergenyList[i].nazov.Trim());
                    if (i != (alergenyList.Count - 1))
                        alergeny += ", ";
                }

                // Day names are indexed by DayOfWeek (Sunday is 0) from GlobalMidelin.CultureInfo.
                // The price rounds midpoints away from zero, so 1.125 shows as 1.13.
                GlobalMidelin.OnShowFoodDetail(new ShowFoodDetailEventArgs()
                {
                    Title = JedJedla.Jed_druhy.nazov.Trim() + ": " + GlobalMidelin.CultureInfo.DateTimeFormat.DayNames[(int)JedJedla.den.DayOfWeek] + " " + JedJedla.den.ToString("d.M.yyyy"),
                    Price = Math.Round(JedJedla.FoodPrice, 2, MidpointRounding.AwayFromZero),
                    Name = JedJedla.poradie + ". " + JedJedla.nadpis.Trim(),
                    Detail = JedJedla.popis != null ? JedJedla.popis.Trim() : "",
                    WarningText = eatChange != null ? eatChange.ErrorMsg : "",
                    Alergeny = alergeny
                });
            }
            catch (Exception exc)
            {
                Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, exc);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní detajlu jedla nastala neočakávaná chyba (" + exc.Message + ").", System.Diagnostics.TraceEventType.Error, ErrorType.MenuItem, exc));
            }
            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// prepinanie the textov (neobjednane jedla na objednane jedlo)
        /// </summary>
        public void ShowChangesAndOrders()
        {
            try
            {
                //Ovladacie prvky kolonky + a - objavia len pre pridanie jedla bez prihlasenia uzivatela ak to treba
                if (GlobalMidelin.LogedUser == null)
                {
                    // With no logged user, all four plus and minus elements follow
                    // AllowMakeOrdersWithoutLogedUser. With a user logged in, their visibility is
                    // not changed here.
                    plusBtnBackgroundInFront.Visibility =
                        Manager.Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser
                            ? Visibility.Visible
                            : Visibility.Hidden;
                    imgPlus.Visibility =
                        Manager.Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser
                            ? Visibility.Visible
                            : Visibility.Hidden;

                    minusBtnBackgroundInFornt.Visibility =
                        Manager.Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser
                            ? Visibility.Visible
                            : Visibility.Hidden;
                    imgMinus.Visibility =
                        Manager.Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser
                            ? Visibility.Visible
                            : Visibility.Hidden;
                }
                //Vnutro kolonky + a - bez prihlaseneho
                txtNewOrdered.Text = "";
                // Only changes that carry a Quantity are shown, and the first one matching this
                // dish's date, kind and menu number wins.
                EatChange eatChange = GlobalMidelin.EatChanges.Where(
                    change => change.Day.Date == JedJedla.den.Date &&
                              change.KindId == JedJedla.druh_id &&
                              change.MenuNo == JedJedla.poradie &&
                              change.Quantity != null
                              ).
                             FirstOrDefault();
                if (eatChange != null)
                {
                    // Only a strict increase is green. Quantity 3 against OldQuantity 2 prints a
                    // green "3". Quantity 2 against 2, or 1 against 2, prints red.
                    if (eatChange.Quantity.Value > eatChange.OldQuantity)
                    {
                        txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 16, 189, 16));
                    }
                    else
                    {
                        txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 189, 16, 16));
                    }
                    txtNewOrdered.Text = eatChange.Quantity.Value.ToString();
                }
                else
                {
                    // With no pending change and ShowOldQuantityAllTime off, the previous order
                    // moves into txtNewOrdered in gray. If there was no previous order, the text
                    // stays empty from the reset above.
                    if (!Manager.Manager.Config.EatConfig.ShowOldQuantityAllTime)
                    {
                        if (JedJedla.OldQuantity != null)
                        {
                            txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 67, 67, 67));
                            txtNewOrdered.Text = JedJedla.OldQuantity.Value.ToString();
                        }
                    }
                }


                //ak sa maju zobrazovat pro-terajsie pocty aj medzi objednavkami tak aj toto
                if (Manager.Manager.Config.EatConfig.ShowOldQuantityAllTime)
                {
                    // With ShowOldQuantityAllTime on, the previous order goes to txtOrdered
                    // instead, which is hidden when there is none. txtNewOrdered then holds only
                    // pending changes.
                    txtOrdered.Visibility = JedJedla.OldQuantity != null ? Visibility.Visible : Visibility.Hidden;
                    txtOrdered.Text = JedJedla.OldQuantity != null ? JedJedla.OldQuantity.Value.ToString() : "";

                }

                // Built from the untrimmed nadpis, unlike the Name sent to the detail view.
                menu.Text = JedJedla.poradie + ". " + JedJedla.nadpis;


            }
            catch (Exception exc)
            {
                Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, exc);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní jedla a jeho množstiev nastala neočakávaná chyba (" + exc.Message + ").", System.Diagnostics.TraceEventType.Error, ErrorType.MenuItem, exc));
            }
            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// zachytava zmenu jedla a nastavy isSelected na true, ak zmena sa tyka tohto jedla
        /// </summary>
        private void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e)
        {
            //isSelected je true ak sender a event je rovny null(inicializacia controlu) alebo ajk sa zmenilo toto jedlo
            if (sender == null || e == null)
                Selected = false;
            else
                Selected = (e.Jedlo.den == JedJedla.den && e.Jedlo.druh_id == JedJedla.druh_id && e.Jedlo.poradie == JedJedla.poradie);

            // ak sa jedlo zmenilo, aktualizuju sa texty
            if (e != null && e.Jedlo.den == JedJedla.den && e.Jedlo.druh_id == JedJedla.druh_id && e.Jedlo.poradie == JedJedla.poradie && e.EatChange.Quantity != null)
            {
                // This checks whether this exact change is still held in GlobalMidelin.EatChanges.
                // If it is not, the tile falls back to the old quantity.
                bool jedloIsChanged = GlobalMidelin.EatChanges.Any(x => x == e.EatChange);
                // Written before the membership check so a change that is still held shows its
                // count. The fallback branch below overwrites it.
                txtNewOrdered.Text = e.EatChange.Quantity.Value.ToString();

                //ak sa jedlo nezmenilo nastavi sa povodny text
                if (!jedloIsChanged)
                {
                    // Follows the same rule as ShowChangesAndOrders. With ShowOldQuantityAllTime
                    // on, txtOrdered already carries the old count, so txtNewOrdered is simply
                    // cleared.
                    if (!Manager.Manager.Config.EatConfig.ShowOldQuantityAllTime)
                    {
                        if (JedJedla.OldQuantity != null)
                        {
                            txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 67, 67, 67));
                            txtNewOrdered.Text = JedJedla.OldQuantity.Value.ToString();
                        }
                        else
                            txtNewOrdered.Text = "";
                    }
                    else
                        txtNewOrdered.Text = "";

                    //zobrazenie detajlu jedla
                    SetDetailIcons();
                }
                else
                {
                    //ak sa jedlo zmenilo nastavi sa novy text
                    //skotroluj ci sa ma zobrazit ikonka upozornenia
                    if (e.EatChange.CanOrderThis && GlobalMidelin.LogedUser != null)
                    {
                        // The icons are rebuilt only when the change allows ordering and a user is
                        // logged in. That rebuild drops a warning image left by an earlier
                        // blocking change. A change that forbids ordering leaves the current icon
                        // in place.
                        SetDetailIcons();
                    }
                }

                // Uses the same colour rule as ShowChangesAndOrders: green only when the new
                // quantity is strictly above OldQuantity, otherwise red.
                if (jedloIsChanged)
                {
                    //ak sa zmenila objednavka nastav text na zeleny ak je to viac ako doteraz objednane, aleboi na cerveny ak je to menej ako bolo objednane
                    if (e.EatChange.Quantity.Value > e.EatChange.OldQuantity)
                    {
                        txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 16, 189, 16));
                    }
                    else
                    {
                        txtNewOrdered.Foreground = new SolidColorBrush(Color.FromArgb(255, 189, 16, 16));
                    }
                }

            }
            //ak sa vymazalo klonovanie, aktualizuje sa menu
            if (e == null && GlobalMidelin.EatChanges.Count == 0)
            {
                // Null args with no pending changes left mean the pending changes were cleared.
                // Without a user, the tile blanks both counts and sets OldQuantity to null on the
                // dish object itself, so later redraws of this JedJedla also show no old count.
                // With a user, the tile redraws through ShowChangesAndOrders.
                if (GlobalMidelin.LogedUser == null)
                {
                    JedJedla.OldQuantity = null;
                    txtNewOrdered.Text = "";
                    txtOrdered.Text = "";
                }
                else
                    ShowChangesAndOrders();
            }

            // Recorded on every call, whether or not the event concerned this dish.
            GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 4");
        }

        /// <summary>
        /// Pridavanie jedla
        /// </summary>

        private void plusBtn_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
            // The field is set before the call, so AddFoodValue already reads +1 while AddFood
            // runs and after it returns. The tile passes itself along with its dish.
            addFoodValue = 1;
            GlobalMidelin.AddFood(this, JedJedla, addFoodValue);
        }

        private void minusBtn_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
            // Mirrors the plus handler with -1, so the last button pressed decides AddFoodValue.
            addFoodValue = -1;
            GlobalMidelin.AddFood(this, JedJedla, addFoodValue);
        }

        private void GlobalMidelin_DisposeMenuItem()
        {
            // This is the only place the static event handlers are removed. Until DisposeMenuItem
            // is raised, GlobalMidelin keeps the tile alive and keeps calling it.
            GlobalMidelin.DisposeMenuItem -= GlobalMidelin_DisposeMenuItem;
            // After this handler runs the tile no longer reacts to food changes or detail clicks,
            // but it can still call AddFood through its plus and minus buttons.
            GlobalMidelin.FoodChanged -= GlobalMidelin_FoodChanged;
            //odregistrovanie clicku na detail jedla
            btnItemDetail.MouseUp -= itemDetail_MouseUp;
        }

        public void Dispose()
        {
        }
    }
}
