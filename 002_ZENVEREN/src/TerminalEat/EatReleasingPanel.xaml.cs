/*
 * Runs the food-release terminal screen: a clock, the version, an info line, food-count buttons
 * grouped by kind, and a scrollable release history. Most of its content is rebuilt from
 * GlobalReleaser events: a kinds change rebuilds the selector caption and the count panels, a
 * history change rebuilds the history rows, and a text event updates the info line. A click on a
 * food button either opens the code-entry panel for a paid food or starts or stops repeated
 * release of a free food through GlobalReleaser. GlobalReleaser.CodeSubscribeBlocked is set while
 * the kind selector or the code-entry panel is open and cleared when either closes. The
 * kinds-change handler and ShowText re-run themselves on the UI thread when called from another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.Classes.Manager;
using System.Windows.Threading;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEat
{
    public partial class EatReleasingPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created in the Loaded handler and ticks once a second to refresh the clock text.
        /// </summary>
        private System.Windows.Forms.Timer dateTimeTimer;

        /// <summary>
        /// One FoodCounts group per checked kind that has food details, kept in the same order as
        /// the children of FoodCountsPanel. Rebuilt on every kinds change, and searched to find the
        /// kind of a clicked button and to reset free-food highlights.
        /// </summary>
        private List<FoodCounts> _KindsFoodCounts = new List<FoodCounts>();
        public List<FoodCounts> KindsFoodCounts
        {
            get { return _KindsFoodCounts; }
            set { _KindsFoodCounts = value; }
        }
        
         /// <summary>
        /// Časovač pre zobrazovanie textov s informáciami
        /// </summary>
        System.Windows.Forms.Timer timerShowText = new System.Windows.Forms.Timer();
        /// <summary>
        /// Default interval zobrazovania textov s informáciami
        /// </summary>
        internal int timerIntervalDefault = 4000;

        /// <summary>
        /// Hooks every handler here, so the handlers are already attached when GlobalReleaser is
        /// initialized in the Loaded handler. This control never unsubscribes from the
        /// GlobalReleaser or GlobalMidelin events.
        /// </summary>
        public EatReleasingPanel()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(EatReleasingPanel_Loaded);

            // The two child panels report their own closing, and the handlers reset the button
            // state and the code-subscription block.
            ReleasableKindsSelector.ReleasableKindsPanelClosed += new ReleasableKindsPanel.ReleasableKindsPanelClosedEventHandler(ReleasableKindsSelector_ReleasableKindsPanelClosed);
            EnterCodeSelector.HideEnterCodePanel += new EnterCodePanel.HideEnterCodePanelEventHandler(EnterCodeSelector_HideEnterCodePanel);

            // Kinds changes and text messages may arrive from another thread, so their handlers
            // check the dispatcher before touching controls.
            GlobalReleaser.ReleasableKindsChanged += new GlobalReleaser.ReleasableKindsChangedEventHandler(GlobalReleaser_ReleasableKindsChanged);
            GlobalReleaser.TimerReleaseFreeFoodFinished += new GlobalReleaser.TimerReleaseFreeFoodFinishedEventHandler(GlobalReleaser_TimerReleaseFreeFoodFinished);
            GlobalReleaser.ShowText += new GlobalReleaser.ShowTextEventHandler(GlobalReleaser_ShowText);
            GlobalReleaser.ShowedHistoryChanged += new GlobalReleaser.ShowedHistoryChangedEventHandler(GlobalReleaser_ShowedHistoryChanged);

            btnScrollDown.MouseUp += new MouseButtonEventHandler(btnScrollDown_MouseUp);
            btnScrollUp.MouseUp += new MouseButtonEventHandler(btnScrollUp_MouseUp);
            btnScrollTop.MouseUp += new MouseButtonEventHandler(btnScrollTop_MouseUp);

            timerShowText.Tick += new EventHandler(timerShowText_Tick);

            btnCmbSelectReleasableKinds.MouseUp += new MouseButtonEventHandler(btnCmbSelectReleasableKinds_MouseUp);

            // A day change goes through the same refresh as the refresh image: it raises
            // ReleasableKindsChanged again.
            GlobalMidelin.ActualDayChanged += new GlobalMidelin.ActualDayChangedEventHandler(GlobalMidelin_ActualDayChanged);
            imgRefresh.MouseUp += new MouseButtonEventHandler(imgRefresh_MouseUp);

            // Visibility comes from configuration and is set only once, when the control is
            // constructed.
            btnCmbSelectReleasableKinds.Visibility = !Manager.Config.EatReleasingConfig.HideSelectKindButton ? Visibility.Visible : Visibility.Collapsed;
        }

        private void EatReleasingPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the clock immediately instead of leaving it empty until the first one-second
            // tick.
            SetVersionAndTime();

            // A Windows Forms timer raises Tick on the thread that created it, here the UI thread,
            // so the tick handler can write txtTime directly.
            dateTimeTimer = new System.Windows.Forms.Timer();
            dateTimeTimer.Interval = 1000;
            dateTimeTimer.Enabled = true;
            dateTimeTimer.Tick += new EventHandler(dateTimeTimer_Tick);

            txtVersion.Text = "ver.: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
                                         System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." +
                                         System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." +
                                         System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();
            txtWWW.Text = "www.vendor.example";

            // Called last, after every event handler is attached in the constructor, so anything
            // it raises already reaches this panel.
            GlobalReleaser.OnInitilizeGlobalReleaser();
        }

        private void dateTimeTimer_Tick(object sender, EventArgs e)
        {
            SetVersionAndTime();
        }

        public void SetVersionAndTime()
        {
            // Day.month.year, three spaces, then 24-hour time with seconds and a trailing space.
            txtTime.Text = DateTime.Now.ToString("dd.MM.yyyy   HH:mm:ss ");
        }

        /// <summary>
        /// Metóda vyvolaná pri zmene aktuálneho dňa - aktualizuje sa panel s výberom vydávanách druhov stravy
        /// </summary>
        public void GlobalMidelin_ActualDayChanged()
        {
            // Reloads the selector caption and the food counts for the new day.
            GlobalReleaser.OnReleasableKindsChanged();
        }

        void btnCmbSelectReleasableKinds_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the selector only when it is Hidden. Any other visibility, Collapsed included,
            // is treated as open and closes it.
            ShowReleasebleKindsSelector(ReleasableKindsSelector.Visibility == Visibility.Hidden);
        }

        /// <summary>
        /// Metóda vyvolaná pri skrytí panela pre výber vydávaných druhov stravy
        /// </summary>
        void ReleasableKindsSelector_ReleasableKindsPanelClosed()
        {
            // The selector closes itself through this event, and closing also releases the code
            // block and refreshes the kinds.
            ShowReleasebleKindsSelector(false);
        }

        void imgRefresh_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Reloads the counts, then shows a non-default message that the text timer later
            // replaces with the default message.
            GlobalReleaser.OnReleasableKindsChanged();
            ShowText(new ShowTextEventArgs() { IsDefault = false, Message = "Aktualizácia počtov jedál ukončená", TextType = TraceEventType.Information });
        }


        /// <summary>
        /// Metóda pre zobrazovnie/skrývanie panela pre výber vydávaných druhov stravy
        /// </summary>
        /// <param name="show"></param>
        public void ShowReleasebleKindsSelector(bool show)
        {
            try
            {
                // The click sound also plays when this is reached through the selector's close
                // event or through the kinds handler, not only on a button press.
                GlobalMidelin.OnPlaySound(SoundType.PressButton);
                if (show)
                {                    
                    // Opening the selector first hides the code-entry panel. That also clears
                    // CodeSubscribeBlocked, which is then set again below.
                    EnterCodeSelector_HideEnterCodePanel();
                    this.btnCmbSelectReleasableKinds.arrowDown.Visibility = Visibility.Hidden;
                    this.btnCmbSelectReleasableKinds.arrowDownFliped.Visibility = Visibility.Visible;
                    // The selector is initialized before it is shown, so it lists the current
                    // kinds.
                    ReleasableKindsSelector.Initialize();
                    ReleasableKindsSelector.Visibility = Visibility.Visible;

                    // Code subscription stays blocked while the kind selector is open.
                    GlobalReleaser.CodeSubscribeBlocked = true;
                }
                else
                {
                    this.btnCmbSelectReleasableKinds.arrowDown.Visibility = Visibility.Visible;
                    this.btnCmbSelectReleasableKinds.arrowDownFliped.Visibility = Visibility.Hidden;
                    ReleasableKindsSelector.Visibility = Visibility.Hidden;

                    // Closing unblocks codes and raises ReleasableKindsChanged, so the caption and
                    // count panels pick up the new selection.
                    GlobalReleaser.CodeSubscribeBlocked = false;

                    GlobalReleaser.OnReleasableKindsChanged();
                }
            }
            catch (ConnectionLostException)
            {
                //Nič sa nerobí akurát udalosť nepokračuje
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri zobrazovaní/skrývaní panela pre výber vydávaných druhov nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.LoadAllowedKinds, ex));
            }

            // Runs on every path, including after a lost connection, and shows any error messages
            // collected so far.
            Manager.MManS.ShowErrorMessages();
        }
        /// <summary>
        /// Metóda vyvolaná pri zmene druhov stravy - aktualizuje sa panel s výberom vydávanách druhov stravy
        /// </summary>
        void GlobalReleaser_ReleasableKindsChanged()
        {
            try
            {
                // On another thread the same method is invoked synchronously on the UI thread
                // through txtInfo's dispatcher, and the caller waits for the whole rebuild.
                if (this.Dispatcher.CheckAccess())
                {
                    // Builds a caption of checked kind names separated by ", " and stops once it
                    // would reach 15 characters. With Lunch, Dinner and Snack the result is
                    // "Lunch, " (5), then "Lunch, Dinner, " (13), and then "Lunch, Dinner, Snack"
                    // measures 20, so "..." is appended: "Lunch, Dinner, ...".
                    this.btnCmbSelectReleasableKinds.txtFoodNames.Text = "";


                    //Načítavanie druhov do tlačidla
                    foreach (ReleasableKind releaseKind in GlobalReleaser.ReleasableKinds.Where(x => x.Checked))
                    {
                        if (releaseKind.Checked)
                        {
                            // The length test counts the existing text plus the new name, but not
                            // the separator that follows it.
                            if ((this.btnCmbSelectReleasableKinds.txtFoodNames.Text + releaseKind.Name).Length < 15)
                            {
                                this.btnCmbSelectReleasableKinds.txtFoodNames.Text += releaseKind.Name + ", ";
                            }
                            else
                            {
                                this.btnCmbSelectReleasableKinds.txtFoodNames.Text += "...";
                                break;
                            }
                        }
                    }
                    // Drops the trailing ", " left by the last name that fit. A caption ending in
                    // "..." is left as it is.
                    if (this.btnCmbSelectReleasableKinds.txtFoodNames.Text.Length > 2 && this.btnCmbSelectReleasableKinds.txtFoodNames.Text.Substring(this.btnCmbSelectReleasableKinds.txtFoodNames.Text.Length - 2) == ", ")
                    {
                        this.btnCmbSelectReleasableKinds.txtFoodNames.Text = this.btnCmbSelectReleasableKinds.txtFoodNames.Text.Remove(this.btnCmbSelectReleasableKinds.txtFoodNames.Text.Length - 2);
                    }
                    // An empty caption means the loop added nothing.
                    if (this.btnCmbSelectReleasableKinds.txtFoodNames.Text == "")
                    {
                        if (GlobalReleaser.ReleasableKinds.Any(x => x.Checked))
                        {
                            this.btnCmbSelectReleasableKinds.txtFoodNames.Text = GlobalReleaser.ReleasableKinds.Where(x => x.Checked).Select(x => (x.Name.Substring(0, 15))).FirstOrDefault();
                        }
                        else
                        {
                            // With no kind checked, the button shows a prompt, and an open
                            // selector is closed.
                            this.btnCmbSelectReleasableKinds.txtFoodNames.Text = "Vyberte druh";
                            if (this.ReleasableKindsSelector.Visibility == Visibility.Visible)
                            {
                                // Closing raises ReleasableKindsChanged again and re-enters this
                                // method. On that second pass the selector is already hidden, so
                                // this branch does not repeat.
                                ReleasableKindsSelector_ReleasableKindsPanelClosed();
                            }
                        }
                    }
                    
                    //Odpojím udalosti prv než zmažem objekty (potom už nie je možné odpojiť udalosti)
                    foreach (FoodCounts foodCount in KindsFoodCounts)
                    {
                        // KindsFoodCounts still holds the previous buttons at this point, so this
                        // has to run before the list is cleared below.
                        foreach (btnFoodCount btn in foodCount.Foods)
                        {
                            btn.DeconnectGlobalReleaser_FoodReleased();
                        }
                    }
                    // The panel and the list are emptied together, so both are rebuilt from the
                    // same data.
                    this.FoodCountsPanel.Children.Clear();
                    KindsFoodCounts.Clear();

                    // Kinds with null details, or with an empty detail list, get no group.
                    foreach (ReleasableKind releaseKind in GlobalReleaser.ReleasableKinds.Where(x => (x.Checked && x.FoodReleasableDetails != null)))
                    {
                        if (releaseKind.FoodReleasableDetails.Count > 0)
                        {
                            FoodCounts foodCounts = new FoodCounts();
                            foodCounts.KindName = releaseKind.Name;
                            foodCounts.Foods = new List<btnFoodCount>();

                            // Within a kind, buttons are ordered by FoodType. Groups follow the
                            // order of GlobalReleaser.ReleasableKinds.
                            foreach (FoodReleasableDetail foodDetail in releaseKind.FoodReleasableDetails.OrderBy(x => x.FoodType))
                            {
                                btnFoodCount btn = new btnFoodCount();
                                btn.KindId = releaseKind.KindId;
                                btn.SetDetail(foodDetail);
                                // Every button shares one click handler, which works out the food
                                // from the button itself.
                                btn.MouseUp += new MouseButtonEventHandler(btn_MouseUp);

                                
                                
                                foodCounts.Foods.Add(btn);
                            }
                            // Called once all buttons of the group are added.
                            foodCounts.ShowBtnsFood();
                            KindsFoodCounts.Add(foodCounts);
                        }
                    }

                    //Pridám už objekty v správnom poradí
                    foreach (FoodCounts foodCount in KindsFoodCounts)
                    {
                        this.FoodCountsPanel.Children.Add(foodCount);
                    }
                }
                else
                {
                    // The marshalled call runs its own try block and shows its own errors. The
                    // outer call then runs ShowErrorMessages a second time.
                    this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalReleaser.ReleasableKindsChangedEventHandler(GlobalReleaser_ReleasableKindsChanged));
                }
            }
            catch (ConnectionLostException)
            {
                //Nič sa nerobí akurát udalosť nepokračuje
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri zobrazovaní/skrývaní panela pre výber vydávaných druhov a zmene názvu výberového tlačidla nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.LoadAllowedKinds, ex));
            }

            Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Acts only on a btnFoodCount with a nonzero FoodId. A paid food needs AllowedEnterToken
        /// and a free food needs AllowedFreeFoods. Any other click is ignored without a sound.
        /// </summary>
        void btn_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                btnFoodCount btn = null;
                
                if (sender is btnFoodCount)
                {
                    btn = (btnFoodCount)sender;
                }

                if (btn != null && btn.FoodType == ReleasableFoodType.Payment && GlobalReleaser.AllowedEnterToken && btn.FoodId != 0)
                {
                    GlobalMidelin.OnPlaySound(SoundType.PressButton);

                    string kindName = "";
                    int? kindId = null;
                    // Finds the group that contains the clicked food detail to get the kind name.
                    // KindId is read from the group's first button, because every button of a
                    // group gets the same KindId when it is created.
                    foreach (FoodCounts foodCount in KindsFoodCounts)
                    {
                        if (foodCount.Foods.Any(x => x.FoodDetail == btn.FoodDetail))
                        {
                            kindName = foodCount.KindName;
                            
                            if (foodCount.Foods.FirstOrDefault() != null)
                            {
                                kindId = foodCount.Foods.FirstOrDefault().KindId;
                            }
                            break;
                        }
                    }
                    // If no group matched, the kind name is "" and kindId is null.
                    ShowEnterCodePanel(kindId, kindName, btn.FoodDetail);
                }
                else if (btn != null && btn.FoodType == ReleasableFoodType.Free && GlobalReleaser.AllowedFreeFoods && btn.FoodId != 0)
                {
                    GlobalMidelin.OnPlaySound(SoundType.PressButton);
                    
                    SelectFreeFood(btn);
                }
            }
            catch (ConnectionLostException)
            {
                //Nič sa nerobí akurát udalosť nepokračuje
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri stlačení tlačidla pre výber čísla jedla nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.FoodKindBtn, ex));
            }

            Manager.MManS.ShowErrorMessages();
        }
        /// <summary>
        /// Metóda pre zobrazovanie vstupného panela pre zadanie kódu pre vydanie platiaceho jedla
        /// </summary>
        /// <param name="kindId"></param>
        /// <param name="kindName"></param>
        /// <param name="btnDetail"></param>
        public void ShowEnterCodePanel(int? kindId, string kindName, FoodReleasableDetail btnDetail)
        {
            // Blocks code subscription and stops any free-food release before the code-entry panel
            // is shown.
            GlobalReleaser.CodeSubscribeBlocked = true;
            GlobalReleaser.StopReleaseFreeFood();
            // A null argument leaves the panel's previous value in place. An empty kind name still
            // overwrites it.
            if (btnDetail != null)
            {
                EnterCodeSelector.BtnDetail = btnDetail;
            }
            if (kindName != null)
            {
                EnterCodeSelector.KindName = kindName;
            }
            if (kindId != null)
            {
                EnterCodeSelector.KindId = kindId;
            }
            
            EnterCodeSelector.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Metóda pre aktiváciu kódu pre vydanie voleného jedla po zavretí vstupného panela pre zadanie kódu
        /// </summary>
        private void EnterCodeSelector_HideEnterCodePanel()
        {
            // Also called when the kind selector opens, so the block is cleared there too before
            // the selector sets it again.
            GlobalReleaser.CodeSubscribeBlocked = false;
            HideEnterCodePanel();
        }
        /// <summary>
        /// Metóda pre skrytie vstupného panela pre zadanie kódu pre vydanie platiaceho jedla
        /// </summary>
        public void HideEnterCodePanel()
        {
            // Hides the panel only and leaves CodeSubscribeBlocked untouched.
            EnterCodeSelector.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Metóda pre stlačeného tlačidla pre výber viacerých vydaní jedla naraz
        /// </summary>
        public void SelectFreeFood(btnFoodCount btn)
        {
            // Walks the free-food buttons of all kinds. The clicked one toggles, and every other
            // one loses its highlight, so at most one free food is highlighted.
            foreach (FoodCounts foodCount in KindsFoodCounts)
            {
                foreach(btnFoodCount button in foodCount.Foods.Where(x => x.FoodType == ReleasableFoodType.Free))
                {
                    if(btn == button)
                    {
                        // Clicking the food that is already selected stops its release and removes
                        // its highlight.
                        if (GlobalReleaser.SelectedFreeFood == btn)
                        {
                            GlobalReleaser.StopReleaseFreeFood();
                            button.imgFoodFreeSelectedBackground.Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            // When negative counts are not allowed, a free food with count 0 is
                            // refused with a warning. Time 0 means the warning stays for the
                            // default interval.
                            if (!GlobalReleaser.AllowNegativeCountFreeFood && button.FoodCount == 0)
                            {
                                GlobalReleaser.OnShowText(new ShowTextEventArgs() { Message = "Nie je možné vydávať toto voľné jedlo. Množstvo je 0.", TextType = TraceEventType.Warning, Time = 0 });
                            }
                            else
                            {
                                // Any running release is stopped before the new one starts, so
                                // only one runs at a time.
                                GlobalReleaser.StopReleaseFreeFood();
                                GlobalReleaser.StartReleaseFreeFood(btn);
                                button.imgFoodFreeSelectedBackground.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        button.imgFoodFreeSelectedBackground.Visibility = Visibility.Hidden;
                    }
                }
            }
            
        }
        /// <summary>
        /// Event handler pre ukončenie hromadného výdavania voleného jedla
        /// </summary>
        void GlobalReleaser_TimerReleaseFreeFoodFinished()
        {
            // Clears the selection once GlobalReleaser reports that the timed free-food release
            // has ended.
            DeselectFreeFood();
        }
        /// <summary>
        /// Metóda pre ukončenie hromadného výdavania voleného jedla
        /// </summary>
        public void DeselectFreeFood()
        {
            try
            {
                // Resets only the selected food and the highlights. It does not call
                // StopReleaseFreeFood.
                GlobalReleaser.SelectedFreeFood = null;
                foreach (FoodCounts foodCount in KindsFoodCounts)
                {
                    foreach (btnFoodCount button in foodCount.Foods.Where(x => x.FoodType == ReleasableFoodType.Free))
                    {
                        button.imgFoodFreeSelectedBackground.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (ConnectionLostException)
            {
                //Nič sa nerobí akurát udalosť nepokračuje
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri stlačení tlačidla pre výber čísla jedla nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.FoodKindBtn, ex));
            }

            Manager.MManS.ShowErrorMessages();
        }
        /// <summary>
        /// Metóda pre zobrazovanie textu v informačnom riadku
        /// </summary>
        public void ShowText(ShowTextEventArgs e)
        {
            try
            {
                if (this.txtInfo.Dispatcher.CheckAccess())
                {
                    // Every new text also scrolls the history back to the top.
                    ReleasedFoodsScrollViewer.ScrollToTop();
                    
                    // Clears earlier ShowText errors before this attempt, so only a failure in
                    // this call is reported.
                    Manager.MManS.messageCollection.DeleteMessages(ZENVEREN.ConfigEPTE.Messages.ErrorType.ShowText);
                    // Stopping the timer gives the new text a full interval instead of the rest of
                    // the previous one.
                    this.timerShowText.Stop();

                    // Default messages become the fallback that the text timer restores.
                    if (e.IsDefault)
                    {
                        GlobalReleaser.DefaultMessage = e;
                    }

                    // Red for warnings or test mode, light blue otherwise. The colour values are
                    // ARGB.
                    if (e.TextType == System.Diagnostics.TraceEventType.Warning || Manager.Config.EatConfig.TestMode)
                    {
                        this.txtInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    }
                    else
                    {
                        this.txtInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 128, 194, 255));
                    }

                    this.txtInfo.Text = Manager.Config.EatReleasingConfig.TestMode ? e.Message + " (testovací režim)" : e.Message;

                    // An empty message in test mode leaves only the suffix with a leading space.
                    // It is trimmed and forced to red.
                    if(Manager.Config.EatReleasingConfig.TestMode && this.txtInfo.Text.Trim() == "(testovací režim)")
                    {
                        this.txtInfo.Text = "(testovací režim)";
                        this.txtInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                    }

                    // An empty text collapses the info line.
                    this.txtInfo.Visibility = this.txtInfo.Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;

                    // Only non-default messages expire. Time 0 uses timerIntervalDefault (4000
                    // ms), a positive Time is taken in milliseconds, and -1 keeps the text until
                    // the next one. Time 2500, for example, shows the text for 2.5 s, after which
                    // the default message returns.
                    if (!e.IsDefault)
                    {
                        if (e.Time == 0)
                        {
                            this.timerShowText.Interval = timerIntervalDefault;
                        }
                        else if (e.Time > 0)
                        {
                            this.timerShowText.Interval = e.Time;
                        }
                        if (e.Time != -1)
                        {
                            this.timerShowText.Start();
                        }
                    }
                }
                else
                {
                    // Re-enters ShowText on the UI thread with the same arguments.
                    this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalReleaser.ShowTextEventHandler(ShowText), e);
                }
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri zobrazovaní textu v informačnom riadku objednávacieho terminálu nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.ShowText, ex));
            }

            Manager.MManS.ShowErrorMessages();
        }

        void GlobalReleaser_ShowText(ShowTextEventArgs e)
        {
            ShowText(e);
        }
        /// <summary>
        /// Event handler pre vypršanie intervalu zobrazovania textu v informačnom riadku
        /// </summary>
        private void timerShowText_Tick(object sender, EventArgs e)
        {
            this.timerShowText.Stop();
            // Restores the stored default message. Being a default message, it does not restart
            // the timer.
            ShowText(GlobalReleaser.DefaultMessage);
        }

        /// <summary>
        /// Event handler pre zmenu zobrazovanej histórie výdaja jedla
        /// </summary>
        void GlobalReleaser_ShowedHistoryChanged(List<Classes.Midelin.ReleasedFood> releasedFoods)
        {
            try
           {
                // The stopwatch markers only record timing points between the steps of this
                // handler.
                GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 1");
                
                ReleasedFoodsScrollViewer.ScrollToTop();


                // The scroll bar is shown only when this page is non-empty and smaller than the
                // whole release history.
                ScrollBarHistory.Visibility = releasedFoods.Count != 0 && releasedFoods.Count < GlobalReleaser.ReleasedFoods.Count ? Visibility.Visible : Visibility.Hidden;
                // IndexReleasedFoods starts at 1. The top and up buttons and the "(n)" label
                // appear only past the first position, so index 3 shows "(3)".
                this.btnScrollTop.Visibility = GlobalReleaser.IndexReleasedFoods > 1 ? Visibility.Visible : Visibility.Hidden;
                this.btnScrollUp.Visibility = GlobalReleaser.IndexReleasedFoods > 1 ? Visibility.Visible : Visibility.Hidden;
                txtScrollIndex.Text = GlobalReleaser.IndexReleasedFoods > 1 ? "(" + Convert.ToString(GlobalReleaser.IndexReleasedFoods) + ")" : "";

                GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2");
                HistoryOfReleasing.Children.Clear();
                GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2.1");

                // With no kind checked, the warning uses Time -1, so it stays until another text
                // replaces it.
                if (!GlobalReleaser.ReleasableKinds.Any(x => x.Checked))
                {
                    ShowText(new ShowTextEventArgs() { Message = "Nie je vybraný žiadny druh stravy.", TextType = TraceEventType.Warning, Time = -1 });
                }
                else
                {                
                    int showedReleasedHistory = Manager.Config.EatReleasingConfig.ShowedReleasedHistory;
                    if (releasedFoods.Count == 0)
                    {
                        ShowText(new ShowTextEventArgs() { Message = "Nie sú k dispozícii záznamy histórie.", TextType = TraceEventType.Warning, Time = -1 });
                    }
                    else
                    {
                        GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2.2");
                        this.ShowText(GlobalReleaser.DefaultMessage);//vyvolá sa z dôvodu zobrazovania textu "Vyčkajte prebieha výdaj jedla"
                        GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2.3");
                        // Shows at most ShowedReleasedHistory rows. With a setting of 5, twelve
                        // records give 5 rows and three records give 3.
                        for (int i = 0; i < (releasedFoods.Count >= showedReleasedHistory ? showedReleasedHistory : releasedFoods.Count); i++)
                        {
                            GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2.4");
                            ReleasedFood ucReleasedFood = new ReleasedFood();
                            GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 2.5");
                            // The record is assigned before SetReleasedFood, which fills the row
                            // from it.
                            ucReleasedFood.ReleasedF = releasedFoods[i];
                            ucReleasedFood.SetReleasedFood();
                            GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged 3");
                            HistoryOfReleasing.Children.Add(ucReleasedFood);
                        }
                    }
                }
                GlobalMidelin.EventStopwatch.AddEvent("ShowedHistoryChanged end");
            }
            catch (ConnectionLostException)
            {
                //Nič sa nerobí akurát udalosť nepokračuje
            }
            catch (Exception ex)
            {
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri zobrazovaní histórie výdaja nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.ReleasingFood, ex));
            }

            Manager.MManS.ShowErrorMessages();
        }

        private void btnScrollUp_MouseUp(object sender, MouseButtonEventArgs e)
        {            
            // Stops at the first position, 1.
            if (GlobalReleaser.IndexReleasedFoods > 1)
            {
                GlobalMidelin.OnPlaySound(SoundType.PressButton);
                GlobalReleaser.IndexReleasedFoods--;
                GlobalReleaser.ShowReleasedFoods(GlobalReleaser.IndexReleasedFoods);
            }
        }

        private void btnScrollDown_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Stops when the index reaches the number of released foods.
            if (GlobalReleaser.IndexReleasedFoods < GlobalReleaser.ReleasedFoods.Count)
            {
                GlobalMidelin.OnPlaySound(SoundType.PressButton);
                GlobalReleaser.IndexReleasedFoods++;
                GlobalReleaser.ShowReleasedFoods(GlobalReleaser.IndexReleasedFoods);
            }
        }
        private void btnScrollTop_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Plays the sound and reloads even when the index is already 1.
            GlobalMidelin.OnPlaySound(SoundType.PressButton);
            GlobalReleaser.IndexReleasedFoods = 1;
            GlobalReleaser.ShowReleasedFoods(GlobalReleaser.IndexReleasedFoods);                
        }
    }
}
