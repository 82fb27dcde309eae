/*
 * Renders one food category for one day and lets the user cancel the whole category or undo its
 * pending changes. JedJedla and JedDruhy must be set before Loaded fires, because the Loaded
 * handler reads both to build the header text, price, lock state and button visibility. Both
 * buttons work through the static GlobalMidelin state: the EatChanges list, the shown panel mode
 * and the logged user. The constructor subscribes to GlobalMidelin's static events, and the
 * DisposeMenuItem event removes those subscriptions again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEat
{
    public partial class KindItem : UserControl, IDisposable
    {
        public KindItem()
        {
            InitializeComponent();

            // GlobalMidelin's static events keep this control reachable until
            // GlobalMidelin_DisposeMenuItem detaches both handlers.
            GlobalMidelin.FoodChanged += new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
            GlobalMidelin.DisposeMenuItem += new GlobalMidelin.DisposeMenuItemEventHandler(GlobalMidelin_DisposeMenuItem);

            this.Loaded += new RoutedEventHandler(KindItem_Loaded);
        }

        #region Dependency property
        /// <summary>
        /// Holds the foods of this category for one day. The code takes their first element as the
        /// source of the day, price and lock flag.
        /// </summary>
        public static readonly DependencyProperty JedJedlaProperty = DependencyProperty.Register("JedJedla", typeof(IOrderedEnumerable<Jed_jedla>), typeof(KindItem), new UIPropertyMetadata(null));
        public IOrderedEnumerable<Jed_jedla> JedJedla
        {
            get { return (IOrderedEnumerable<Jed_jedla>)GetValue(JedJedlaProperty); }
            set { SetValue(JedJedlaProperty, value); }
        }

        public static readonly DependencyProperty JedDruhyProperty = DependencyProperty.Register("JedDruhy", typeof(Jed_druhy), typeof(KindItem), new UIPropertyMetadata(null));
        public Jed_druhy JedDruhy
        {
            get { return (Jed_druhy)GetValue(JedDruhyProperty); }
            set { SetValue(JedDruhyProperty, value); }
        }

        /// <summary>
        /// The setter keeps the lock icon in step with the flag, so assign through Locked rather
        /// than through the field.
        /// </summary>
        private bool locked;
        public bool Locked
        {
            get { return locked; }
            set
            {
                locked = value;
                imgLock.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        /* ----Event -> */
        private void KindItem_Loaded(object sender, RoutedEventArgs e)
        {
            //Vypis nazov kategorie na faveo jedla
            txtKindPrice.Text = ((JedJedla != null && JedJedla.Count() > 0 && JedJedla.FirstOrDefault().FoodPrice > 0 && !Manager.Config.EatConfig.ShowOnlyHowManyFoodCanOrder) ? "Cena: " + Math.Round(JedJedla.FirstOrDefault().FoodPrice, 2, MidpointRounding.AwayFromZero).ToString() + " €" : "");

            // DayNames is indexed by DayOfWeek, where Sunday is 0. A day of 3 February prints its
            // date part as "3.2.". This line dereferences JedDruhy whenever foods exist, so
            // JedDruhy must not be null then.
            KindName.Text = JedJedla != null && JedJedla.Count() > 0 ? JedDruhy.nazov.Trim() + ": " + GlobalMidelin.CultureInfo.DateTimeFormat.DayNames[(int)JedJedla.FirstOrDefault().den.DayOfWeek] + " " + JedJedla.FirstOrDefault().den.ToString("d.M.") : "";

            #region Nastavenie zamknutia jedla podla toho ci mame nejake jedlo v kolekcii
            // With an empty or null collection, Locked keeps its earlier value, which is false on
            // a new control.
            if (JedJedla != null && JedJedla.Count() > 0)
            {
                Locked = JedJedla.FirstOrDefault().Locked;
            }
            #endregion

            #region Kontrola ci zobrazit tlacidlo na zrusenie celej kategorie -> a nastavovanie vidITeL-nosti podľa toho či sme prihlásený a nastavení v configu
            // Hidden rather than Collapsed keeps the button's layout space. The button shows only
            // when the category is unlocked and either the config allows cancelling empty days or
            // the first food has a jedlist_id.
            btnCancelFood.Visibility = (!Locked && (Manager.Config.EatConfig.AllowDeorderingEmptyDays || (JedJedla != null && JedJedla.FirstOrDefault() != null && JedJedla.FirstOrDefault().jedlist_id.HasValue))) ? Visibility.Visible : Visibility.Hidden;

            // Without a logged user, this check replaces the result of the line above entirely.
            if (GlobalMidelin.LogedUser == null)
                btnCancelFood.Visibility = (!Locked && Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser) ? Visibility.Visible : Visibility.Hidden;
            #endregion

            CheckAndShowBtnCancelChange();
        }

        public void CheckAndShowBtnCancelChange()
        {
            // Outside basket mode, or with no user logged in, the button's visibility is left
            // unchanged.
            if (GlobalMidelin.LogedUser != null && GlobalMidelin.ShowedEatControlPanel == EatControlPanelMode.Basket)
            {
                // The button is shown when a non-orderable change matches any food here by both
                // day and kind id.
                btnCancelChange.Visibility = JedJedla != null && GlobalMidelin.EatChanges.Any(x => x.CanOrderThis == false && JedJedla.Any(y => x.Day == y.den && x.KindId == y.druh_id)) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        private void btnCancelChange_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);

            // The ToList is only used to count matches before RemoveAll. Both lines read the day
            // from the first food, so JedJedla must not be empty here.
            List<EatChange> eatChangesToRemove = GlobalMidelin.EatChanges.Where(x => x.CanOrderThis == false && JedDruhy.druh_id == x.KindId && x.Day == JedJedla.FirstOrDefault().den).ToList();
            if (eatChangesToRemove.Count > 0)
            {
                GlobalMidelin.EatChanges.RemoveAll(x => x.CanOrderThis == false && JedDruhy.druh_id == x.KindId && x.Day == JedJedla.FirstOrDefault().den);

                // Removing the last change leaves the basket empty, so the view switches back to
                // the order panel; otherwise the shown foods are refreshed.
                if (GlobalMidelin.ShowedEatControlPanel == EatControlPanelMode.Basket && GlobalMidelin.EatChanges.Count == 0)
                {
                    GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
                }
                else
                {
                    GlobalMidelin.RefreshShowedFoods(sender);
                }

                // Resets the status text to an empty default message.
                GlobalMidelin.DefaultMessage = new ShowTextEventArgs { Message = "", IsDefault = true };
                GlobalMidelin.OnShowText(GlobalMidelin.DefaultMessage);
            }
        }

        private void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e)
        {
            // FoodChanged reaches every KindItem, and only the one whose button raised the change
            // marks its button as selected.
            btnCancelFood.Selected = btnCancelFood == sender;
            CheckAndShowBtnCancelChange();

            if (GlobalMidelin.ShowedEatControlPanel == EatControlPanelMode.Basket && GlobalMidelin.EatChanges.Count == 0)
            {
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
            }

            // Records a labelled timing entry for this handler.
            GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 2");
        }

        private void btnCancelFood_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);

            // Users flagged with neprihlas may not order or cancel on their own, so the method
            // stops here after a warning.
            if (GlobalMidelin.LogedUser != null && GlobalMidelin.LogedUser.neprihlas)
            {
                GlobalMidelin.OnShowText(new ShowTextEventArgs() { Message = "Nemáte oprávnenie samostatne prihlasovať a odhlasovať jedlá!", TextType = System.Diagnostics.TraceEventType.Warning });
                return;
            }

            btnCancelFood.Selected = !btnCancelFood.Selected;

            GlobalMidelin.SetQuantityWholeKind(btnCancelFood, JedJedla.ToList(), 0, GlobalMidelin.ShowedDay);
        }

        private void GlobalMidelin_DisposeMenuItem()
        {
            // Removing a newly created delegate works because delegates compare equal when their
            // target and method match.
            GlobalMidelin.FoodChanged -= new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
            GlobalMidelin.DisposeMenuItem -= new GlobalMidelin.DisposeMenuItemEventHandler(GlobalMidelin_DisposeMenuItem);
        }

        /* <- Event ----*/
        public void Dispose()
        {
        }
    }
}
