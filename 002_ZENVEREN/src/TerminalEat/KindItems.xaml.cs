/*
 * Builds and shows a terminal food menu as a list of groups, one per day and kind, and manages a
 * side scroll bar for that list. Each time the shared showed-foods event fires, GetMenu loads
 * foods either for the shown day and kind or, in basket mode, from the pending eat changes. It
 * fills gaps with numbered placeholder foods, sets prices and lock flags, and binds the groups to
 * lstKindItems. The scroll viewer is not held in a field; it is looked up in
 * GlobalMidelin.ItemsScrollViewers by its Ident each time. Its ScrollChanged handler narrows the
 * list and shows ScrollBar when the content overflows, and programicChange lets the next
 * SizeChanged pass once without undoing that.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using System.Diagnostics;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE;

namespace ZENVEREN.TerminalEat
{
    public partial class KindItems : UserControl
    {
        #region Konstruktor + podrutiny

        public KindItems()
        {
            InitializeComponent();

            GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
            Loaded += new RoutedEventHandler(KindItems_Loaded);
            btnScrollDown.MouseUp += new MouseButtonEventHandler(btnScrollDown_MouseUp);
            btnScrollUp.MouseUp += new MouseButtonEventHandler(btnScrollUp_MouseUp);
            SizeChanged += new SizeChangedEventHandler(KindItems_SizeChanged);
        }

        private void btnScrollUp_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The viewer is matched by Ident; if none is registered, nothing scrolls, but the
            // press sound still plays.
            ItemsScrollViewer ctlItemsScroll = GlobalMidelin.ItemsScrollViewers.Where(x => x.Ident == "KindItemsScrollViewer").FirstOrDefault();
            if (ctlItemsScroll != null)
            {
                ctlItemsScroll.ScrollToVerticalOffset(ctlItemsScroll.VerticalOffset - Manager.Config.EatConfig.ScrollKindItemsOffset);
            }
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
        }

        private void btnScrollDown_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ItemsScrollViewer ctlItemsScroll = GlobalMidelin.ItemsScrollViewers.Where(x => x.Ident == "KindItemsScrollViewer").FirstOrDefault();
            if (ctlItemsScroll != null)
            {
                ctlItemsScroll.ScrollToVerticalOffset(ctlItemsScroll.VerticalOffset + Manager.Config.EatConfig.ScrollKindItemsOffset);
            }
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
        }

        private void KindItems_Loaded(object sender, RoutedEventArgs e)
        {
            ItemsScrollViewer ctlItemsScroll = GlobalMidelin.ItemsScrollViewers.Where(x => x.Ident == "KindItemsScrollViewer").FirstOrDefault();
            if (ctlItemsScroll != null)
            {
                // The scroll bar logic depends on the viewer already being registered when Loaded
                // fires; if it is missing, the scroll bar is never shown.
                ctlItemsScroll.ScrollChanged += new ScrollChangedEventHandler(KindItemsScrollViewer_ScrollChanged);
            }
            // Drops any skip of SizeChanged that is still pending, so the first resize after
            // loading is handled normally.
            programicChange = false;
        }

        /// <summary>
        /// Set only by KindItemsScrollViewer_ScrollChanged when it narrows the list. The next
        /// SizeChanged then clears it instead of collapsing the scroll bar again.
        /// </summary>
        private bool programicChange;

        private void KindItems_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Consumes the flag, so exactly one SizeChanged is ignored after each programmatic
            // narrowing.
            if (programicChange)
            {
                programicChange = false;
                return;
            }
            // Any other resize hides the bar and restores auto width. A later ScrollChanged then
            // measures from the full width again and shows the bar only if the content still
            // overflows.
            if (ScrollBar.Visibility == Visibility.Visible)
            {
                ScrollBar.Visibility = Visibility.Collapsed;
                lstKindItems.Width = double.NaN;
                lstKindItems.HorizontalAlignment = HorizontalAlignment.Stretch;
            }
        }

        private void KindItemsScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ItemsScrollViewer ctlKindItemsViewer = sender as ItemsScrollViewer;
            if (ctlKindItemsViewer != null)
            {
                // A nonzero ScrollableHeight means the items are taller than the viewport.
                if (ctlKindItemsViewer.ScrollableHeight != 0)
                {
                    if (ScrollBar.Visibility == Visibility.Collapsed)
                    {
                        // Below 50 the width subtracted below would go negative, so the bar is not
                        // shown at all.
                        if (lstKindItems.ActualWidth < 50) { return; }
                        lstKindItems.HorizontalAlignment = HorizontalAlignment.Left;
                        ScrollBar.Visibility = Visibility.Visible;
                        programicChange = true;
                        // Frees a fixed 50 units for ScrollBar, e.g. an ActualWidth of 600 becomes
                        // a fixed Width of 550, which stays until the bar is hidden and Width is
                        // reset to NaN.
                        lstKindItems.Width = lstKindItems.ActualWidth - 50;
                        ctlKindItemsViewer.ScrollToTop();
                    }
                }
                else
                {
                    // The content fits, so the layout returns to a stretched list without a bar.
                    if (ScrollBar.Visibility == Visibility.Visible)
                    {
                        lstKindItems.HorizontalAlignment = HorizontalAlignment.Stretch;
                        ScrollBar.Visibility = Visibility.Collapsed;
                        lstKindItems.Width = double.NaN;
                    }
                }
            }
        }

        #endregion

        #region Menu

        void GlobalMidelin_ShowedFoodsChanged(object sender)
        {
            try
            {
                // In basket mode only the pending eat changes are rebuilt, not the shown day and
                // kind.
                GetMenu(GlobalMidelin.ShowedEatControlPanel == EatControlPanelMode.Basket);
            }
            catch (ConnectionLostException) { }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(
                    new Message("Pri zisťovaní menu jedál nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ErrorType.GetMenu, ex));
            }
            // Runs after success as well, so messages queued elsewhere are also shown here.
            Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// With onlyChanges false, the list covers GlobalMidelin.ShowedDay and the shown kind (or
        /// all releasable kinds). With true, it covers the entries of GlobalMidelin.EatChanges.
        /// When the gate below fails, menu and kinds stay empty and only the info text is set.
        /// </summary>
        private void GetMenu(bool onlyChanges)
        {
            List<Jed_jedla> menu = new List<Jed_jedla>();
            List<Jed_druhy> kinds = new List<Jed_druhy>();
            if (Manager.Config.EatConfig.ShowMenuWithoutLogedUser || GlobalMidelin.LogedUser != null || onlyChanges)
            {
                MidelinDataContext db = new MidelinDataContext();

                DataLoadOptions opt = new DataLoadOptions();

                IEnumerable<Jed_druhy> q = GlobalMidelin.ReleasableKinds.Select(x => x.JedDruh);
                // A ShowedKindId of zero or less means all releasable kinds are shown.
                if (GlobalMidelin.ShowedKindId > 0 && !onlyChanges)
                {
                    q = q.Where(y => y.druh_id == GlobalMidelin.ShowedKindId);
                }
                kinds = q.ToList<Jed_druhy>();

                if (!onlyChanges)
                {
                    // Only foods with a jedlist_id are taken here, which are the foods that belong
                    // to a published list.
                    menu = db.Jed_jedlas.Where(x => x.jedlist_id != null &&
                        x.den.Date == GlobalMidelin.ShowedDay.Date &&
                        kinds.Select(y => y.druh_id).Contains(x.druh_id)
                        ).ToList<Jed_jedla>();
                    if (menu.Count > 0 && GlobalMidelin.LogedUser != null)
                    {
                        // Adds foods the logged user has records for on that day and those kinds
                        // whose food has no jedlist_id. These cannot already be in menu from the
                        // query above.
                        IQueryable<Jed_jedvyd> qq = db.Jed_jedvyds.Where(x => x.strav_id == GlobalMidelin.LogedUser.strav_id &&
                            x.den == GlobalMidelin.ShowedDay.Date &&
                            kinds.Select(y => y.druh_id).Contains(x.druh_id)
                            && x.Jed_jedla.jedlist_id == null
                            );
                        List<Jed_jedla> changedFoods = qq.Select(x => x.Jed_jedla).ToList<Jed_jedla>();
                        foreach (Jed_jedla item in changedFoods)
                        {
                            menu.Add(item);
                        }
                    }
                }
                else
                {
                    menu = GlobalMidelin.EatChanges.Select(x => x.JedJedlo).ToList<Jed_jedla>();
                    if (GlobalMidelin.LogedUser != null)
                    {
                        if (GlobalMidelin.EatChanges.Any(x => !x.CanOrderThis))
                        {
                            // Day and kind are matched separately. Changes (Mon, A) and (Tue, B)
                            // therefore also match a record for (Mon, B), and the loop below
                            // filters such pairs out.
                            IQueryable<Jed_jedvyd> qq = db.Jed_jedvyds.Where(x => x.strav_id == GlobalMidelin.LogedUser.strav_id &&
                                GlobalMidelin.EatChanges.Where(y => !y.CanOrderThis).Select(y => y.Day).Contains(x.den) &&
                                GlobalMidelin.EatChanges.Where(y => !y.CanOrderThis).Select(y => y.KindId).Contains(x.druh_id)
                                );
                            List<Jed_jedla> forDeletion = qq.Select(x => x.Jed_jedla).ToList<Jed_jedla>();
                            List<Jed_jedla> forDelete = new List<Jed_jedla>();
                            foreach (var item in forDeletion)
                            {
                                // Keeps only records whose exact day and kind pair belongs to some
                                // change.
                                if (!GlobalMidelin.EatChanges.Any(x => x.Day.Date == item.den.Date && x.KindId == item.druh_id))
                                {
                                    forDelete.Add(item);
                                }
                            }

                            foreach (var item in forDeletion)
                            {
                                // Also drops records whose poradie equals the MenuNo of any
                                // change, whatever that change's day or kind.
                                if (GlobalMidelin.EatChanges.Any(x => x.MenuNo == item.poradie))
                                {
                                    forDelete.Add(item);
                                }
                            }

                            // Removal happens in a separate pass because changing forDeletion
                            // inside its own foreach would throw. An item queued twice is removed
                            // once, and the second Remove does nothing.
                            foreach (Jed_jedla d in forDelete)
                            {
                                forDeletion.Remove(d);
                            }

                            foreach (Jed_jedla item in forDeletion)
                            {
                                menu.Add(item);
                            }
                        }
                    }

                    // Narrows the kinds to those that have a change, and the later lookups by
                    // KindId rely on this.
                    kinds = kinds.Where(x => GlobalMidelin.EatChanges.Any(y => x.druh_id == y.KindId)).ToList<Jed_druhy>();


                }

                List<EatChange> changes = new List<EatChange>();

                if (!onlyChanges)
                {
                    // One synthetic change per kind for the shown day, so the placeholder step
                    // below works the same way in both modes.
                    changes = kinds.Select(x => new EatChange() { Day = GlobalMidelin.ShowedDay, KindId = x.druh_id }).ToList<EatChange>();

                }
                else
                {
                    // This is the shared list itself, not a copy.
                    changes = GlobalMidelin.EatChanges;
                }
                // For every day and kind pair with no food at all, placeholders are added numbered
                // 1 to the kind's FoodCounts. For example, FoodCounts 3 gives poradie 1, 2 and 3
                // with the default heading set below.
                foreach (EatChange item in changes.Where(x => !menu.Any(y => y.den == x.Day && y.druh_id == x.KindId)))
                {
                    int i = 1;
                    while (i <= kinds.Where(x => x.druh_id == item.KindId).FirstOrDefault().FoodCounts)
                    {
                        menu.Add(new Jed_jedla()
                        {
                            Jed_druhy = kinds.Where(x => x.druh_id == item.KindId).FirstOrDefault(),
                            den = item.Day,
                            poradie = i
                        });
                        i++;
                    }
                }
                if (GlobalMidelin.LogedUser != null)
                {
                    // Prices are fetched only for a logged user. The second argument is true only
                    // in normal mode.
                    GlobalMidelin.GetPrices(menu, !onlyChanges);
                }

                GlobalMidelin.EventStopwatch.AddEvent("IsDayLocked from 4");
                foreach (Jed_jedla item in menu.OrderBy(x => x.den))
                {
                    if (string.IsNullOrEmpty(item.nadpis))
                    {
                        item.nadpis = "Na toto jedlo zatiaľ nie je vytvorený jedálny lístok.";
                    }
                    // Lock state is evaluated per item with the same data context that loaded the
                    // foods.
                    item.Locked = GlobalMidelin.IsDayLocked(item.den, db);
                }
            }



            // This condition is the exact negation of the gate above, so the login hint appears
            // only when nothing was loaded.
            if (!Manager.Config.EatConfig.ShowMenuWithoutLogedUser && GlobalMidelin.LogedUser == null && !onlyChanges)
            {
                txtInfo.Text = "Jedálny lístok je možné vidieť až po prihlásení do terminálu.";
            }
            else
            {
                if (menu.Count == 0 && !onlyChanges)
                {
                    // If either empty-day option is off, the missing list is reported. Only when
                    // both are on does the permission message appear.
                    if (!Manager.Config.EatConfig.AllowOrderingEmptyDays ||
                            !Manager.Config.EatConfig.AllowDeorderingEmptyDays)
                    {
                        txtInfo.Text = "Nie je možné objednávať jedlá bez jedálného lístka.";
                    }
                    else
                    {
                        txtInfo.Text = "Nemáte oprávnenie objednávať toto jedlo.";
                    }
                }
                else
                {
                    txtInfo.Text = "";
                }
            }



            // One group per day and kind, ordered by day and then by kind id, which gives the
            // order of rows in lstKindItems.
            var g = menu.GroupBy(x => new { x.den, x.druh_id }).OrderBy(gg => gg.Key.den).ThenBy(gg => gg.Key.druh_id);

            if (lstKindItems.Items != null && lstKindItems.Items.Count > 0)
            {
                // Existing menu items are notified before ItemsSource is replaced.
                GlobalMidelin.OnDisposeMenuItem();
            }
            // Each row carries its kind and the group's foods ordered by poradie. Menu and
            // PanelItems are the same ordered sequence exposed under two names.
            lstKindItems.ItemsSource = g.Select((x => new
            { 
                Druh = kinds.FirstOrDefault(y=>y.druh_id == x.Key.druh_id),
                Menu = x.OrderBy(y => y.poradie),
                PanelItems = x.OrderBy(y => y.poradie)
            }));
        }

        #endregion
    }
}
