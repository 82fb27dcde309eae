/*
 * Runs the terminal's main panel: it fills eight function buttons from the configuration of the
 * selected toolbar button, keeps the clock and date labels current, shows status and error text,
 * and hosts a WinForms web browser for the informator and attendance pages. Static GlobalEP events
 * and the browser's DocumentCompleted and NavigateError events drive it. GlobalEP.WebState,
 * GlobalEP.LogedCode and GlobalEP.IdentifiedToInformator are the shared state that decides which
 * page is requested next. A login navigates with the card code, DocumentCompleted advances through
 * the connecting and showing states, and WebLogout requests logout pages and resets the local
 * login. Handlers that can be raised off the UI thread re-invoke themselves on the dispatcher, and
 * most handlers record failures in the message collection and then display them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Collections.Generic;

using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using Manager = ZENVEREN.Classes.Manager;
using Message = ZENVEREN.ConfigEPTE.Messages.Message;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;

namespace ZENVEREN.TerminalEPTE
{
    public partial class EPPanel : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Ticks once a second, with the interval set in EPPanel_Loaded, to refresh the clock and
        /// date labels. Being a WinForms timer, Tick runs on the thread that created it, here the
        /// UI thread, so timer_Tick sets labels without going through the dispatcher.
        /// </summary>
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Session timer for a non-default toolbar button with ControlSession.
        /// ExtensionButtons_Click starts it with SessionTime seconds, ToolBarTimerReset restarts it
        /// on each press, and on expiry toolBarTimer_Tick goes back to the default toolbar.
        /// </summary>
        System.Windows.Forms.Timer toolBarTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// One browser instance is shared by every page request. WebShowCalendar and
        /// WebShowInformator place it in a new WindowsFormsHost each time, and ClearWebGrid takes
        /// the host out of the grid again.
        /// </summary>
        WebBrowser2 webBrowser = new WebBrowser2();
        /// <summary>
        /// Logout page requested once the current logout page has completed. A second Navigate
        /// right after the first would abort the first request.
        /// </summary>
        string pendingLogoutUrl = "";

        /// <summary>
        /// Matches GlobalEP_ShowText so that handler can pass itself to Dispatcher.Invoke when it
        /// is raised off the UI thread.
        /// </summary>
        delegate void ShowTextHandler(global::ZENVEREN.Classes.Midelin.ShowTextEventArgs e);

        public EPPanel()
        {
            this.InitializeComponent();

            this.lblDate.Content = "";
            this.lblDayName.Content = "";
            this.lblError.Content = "";
            this.lblFunctionName.Content = "";
            this.lblInfo.Content = "";
            this.lblPremises.Content = "";
            this.lblTime.Content = "";
            this.lblVersion.Content = "";

            // Registers the XAML buttons in the order btn1 to btn8, so list indexes 0 to 7 are the
            // positions used by SetFunctionButton when copying configuration and by the arrow-key
            // navigation in GlobalEP_KeyUp.
            GlobalEP.FunctionButtons.Add(this.btn1);
            GlobalEP.FunctionButtons.Add(this.btn2);
            GlobalEP.FunctionButtons.Add(this.btn3);
            GlobalEP.FunctionButtons.Add(this.btn4);
            GlobalEP.FunctionButtons.Add(this.btn5);
            GlobalEP.FunctionButtons.Add(this.btn6);
            GlobalEP.FunctionButtons.Add(this.btn7);
            GlobalEP.FunctionButtons.Add(this.btn8);

            // Clears the configured state of every button, so nothing is shown until a toolbar
            // button's configuration is copied in.
            foreach (FunctionButton fb in GlobalEP.FunctionButtons)
            {
                fb.Reset();
            }

            // Most wiring that needs the loaded visual tree (button collection clicks, browser
            // events, the clock) waits for Loaded; the repair button and the GlobalEP events are
            // hooked here in the constructor.
            this.Loaded += new System.Windows.RoutedEventHandler(EPPanel_Loaded);
            this.btnRepair.MouseLeftButtonUp += new MouseButtonEventHandler(btnRepair_MouseLeftButtonUp);
            this.btnRepair.RepairIsDeselected += new RepairButton.RepairIsDeselectedHandler(btnRepair_RepairIsDeselected);

            //Udalosti GlobalEP triedy
            GlobalEP.GlobalEPInitialized += new GlobalEP.GlobalEPInitializedEventHandler(GlobalEP_GlobalEPInitialized);
            // These are static GlobalEP events, so they fire for notifications raised anywhere in
            // the program, possibly off the UI thread. That is why ShowText, WebLogin and
            // WebLogout check dispatcher access before touching controls.
            GlobalEP.ShowText += new GlobalEP.ShowTextEventHandler(GlobalEP_ShowText);
            GlobalEP.ShowWindow += new GlobalEP.ShowWindowEventHandler(GlobalEP_ShowWindow);
            GlobalEP.WebLogin += new GlobalEP.WebLoginEventHandler(GlobalEP_WebLogin);
            GlobalEP.WebLogout += new GlobalEP.WebLogoutEventHandler(GlobalEP_WebLogout);
            GlobalEP.ShowDefaultToolBar += new GlobalEP.ShowDefaultToolBarEventHandler(GlobalEP_ShowDefaultToolBar);
            GlobalEP.ShowShortcuts += new GlobalEP.ShowShortcutsEventHandler(GlobalEP_ShowShortcuts);
            GlobalEP.KeyUp += new GlobalEP.KeyUpEventHandler(GlobalEP_KeyUp);
        }

        void EPPanel_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            lblVersion.Content = "www.vendor.example    ver.: " + 
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." +
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." +
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();


            //Udalosti tlacidiel
            GlobalEP.ExtensionButtons.Click += new CollectionExtenededB.ClickHandler(ExtensionButtons_Click);
            // Clicks from the toolbar strip and from the function buttons both end up in the
            // handlers below, which the keyboard handler also calls directly.
            GlobalEP.FunctionButtons.Click += new CollectionFunctionB.ClickHandler(FunctionButtons_Click);

            //Udalosti objektu
            webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            // DocumentCompleted and NavigateError together move GlobalEP.WebState forward or back.
            // NewWindow is cancelled, so a page cannot open a separate browser window outside the
            // panel.
            webBrowser.NavigateError += new WebBrowserNavigateErrorEventHandler(webBrowser_NavigateError);
            webBrowser.NewWindow += new System.ComponentModel.CancelEventHandler(webBrowser_NewWindow);
            toolBarTimer.Tick += new EventHandler(toolBarTimer_Tick);

            // The timer is stopped before its interval is changed and its handler added. The
            // labels stay empty until the first tick one second later, and that tick fills the
            // date because the label is still empty.
            timer.Stop();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();

            // Called after every subscription above, so any notification raised during
            // initialization reaches this panel's handlers.
            GlobalEP.OnInitilizeGlobalEP();
        }

        void GlobalEP_GlobalEPInitialized()
        {
            try
            {
                // The time label colour marks test mode: opaque red when TestMode is on, otherwise
                // the light blue (128, 194, 255) that GlobalEP_ShowText also uses for normal info
                // text.
                if (Manager.Manager.Config.AttendanceConfig.TestMode)
                {
                    lblTime.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, 0));
                }
                else
                {
                    lblTime.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 128, 194, 255));
                }

                // An empty premises name clears the label instead of keeping an older value.
                if (Manager.Manager.Config.AttendanceConfig.PremisesName.Length > 0)
                {
                    lblPremises.Content = Manager.Manager.Config.AttendanceConfig.PremisesName;
                }
                else
                {
                    lblPremises.Content = "";
                }

                // The status image comes back and the error label is cleared only when no Critical
                // message is pending. GlobalEP_ShowText hides the image again when a Critical text
                // arrives.
                if (!(Manager.Manager.MManS.messageCollection.Any(x => x.MessageType == TraceEventType.Critical)))
                {
                    img_lorviTo_dochadzka.Visibility = Visibility.Visible;
                    lblError.Content = "";
                }

                // Rebuilds the strip from scratch, so a repeated initialization does not add the
                // same buttons twice. Buttons whose BtnToolBar.Visible is false stay out of the
                // strip but remain in ExtensionButtons, where GlobalEP_KeyUp can still reach them
                // by shortcut.
                this.stckPanelToolbarBtns.Children.Clear();
                foreach (ToolbarButton tb in GlobalEP.ExtensionButtons.Where(x => x.BtnToolBar.Visible))
                {
                    this.stckPanelToolbarBtns.Children.Add(tb);
                }

                // Shortcut label visibility is applied before the default toolbar is chosen, so
                // the first button set is shown already styled.
                GlobalEP_ShowShortcuts();

                this.ShowDefaultToolBarButton();
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Po inicializácii globálneho komponentu pre dochádzkový terminál nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.InitializeGlobalEP, er));
            }

            // Placed outside the try, so messages queued by the catch, or earlier by other code,
            // are shown on every run. Most handlers below end the same way.
            Manager.Manager.MManS.ShowErrorMessages();
        }

        void GlobalEP_ShowShortcuts()
        {
            try
            {
                // Applies Style.ShowShorCuts to every function button and every toolbar button.
                // Hidden keeps the label's layout space, so buttons do not change size when
                // shortcuts are toggled.
                foreach (FunctionButton fb in GlobalEP.FunctionButtons)
                {
                    if (Manager.Manager.Config.Style.ShowShorCuts)
                    {
                        fb.lblShortCut.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        fb.lblShortCut.Visibility = Visibility.Hidden;
                    }
                }

                foreach (ToolbarButton tb in GlobalEP.ExtensionButtons)
                {
                    if (Manager.Manager.Config.Style.ShowShorCuts)
                    {
                        tb.lblShortCut.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        tb.lblShortCut.Visibility = Visibility.Hidden;
                    }
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri odchytení udalosti na zobrazenie / skrytie klávesových skratiek nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        void GlobalEP_KeyUp(System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // When Alt is involved, WPF reports Key.System and puts the real key in SystemKey,
                // which the first branch below reads instead.
                Key NotSystemKey = e.Key;
                Keys newKey = Keys.None;

                // Converts the WPF key to a WinForms Keys value so it can be OR-ed with
                // Control.ModifierKeys and compared with the Keys shortcuts stored in
                // configuration. Left and right modifier keys both collapse into the single Alt,
                // Shift or Control flag.
                if (e.Key == Key.System)
                {
                    if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                    {
                        newKey = Keys.Alt;
                    }
                    else if (e.SystemKey == Key.LeftShift || e.SystemKey == Key.RightShift)
                    {
                        newKey = Keys.Shift;
                    }
                    else if (e.SystemKey == Key.LeftCtrl || e.SystemKey == Key.RightCtrl)
                    {
                        newKey = Keys.Control;
                    }
                    else
                    {
                        // Other keys are converted by name through KeysConverter. This works when
                        // the WPF Key name is also a Keys name, such as F5 or A; a name the
                        // converter cannot parse makes it throw, and the catch below records the
                        // error.
                        System.Windows.Forms.KeysConverter converter = new System.Windows.Forms.KeysConverter();
                        newKey = (System.Windows.Forms.Keys)converter.ConvertFromString(e.SystemKey.ToString());
                    }
                }
                else if (NotSystemKey == Key.LeftShift || NotSystemKey == Key.RightShift)
                {
                    newKey = Keys.Shift;
                }
                else if (NotSystemKey == Key.LeftCtrl || NotSystemKey == Key.RightCtrl)
                {
                    newKey = Keys.Control;
                }
                else
                {
                    System.Windows.Forms.KeysConverter converter = new System.Windows.Forms.KeysConverter();
                    newKey = (System.Windows.Forms.Keys)converter.ConvertFromString(NotSystemKey.ToString());
                }

                // The shortcut is the set of modifiers held now plus the released key. Example:
                // with Ctrl held and F3 released, Keys.Control | Keys.F3 equals a toolbar button
                // configured with that shortcut. Toolbar buttons are checked first, so a shortcut
                // shared with a function button triggers only the toolbar button.
                foreach (ToolbarButton tb in GlobalEP.ExtensionButtons)
                {
                    if ((System.Windows.Forms.Control.ModifierKeys | newKey) == tb.BtnToolBar.ShortCut)
                    {
                        // A matching toolbar button is clicked even when it is not shown in the
                        // strip; only visible buttons are also marked selected. Either way the
                        // method returns, so function shortcuts and arrow keys are not handled for
                        // the same key.
                        GlobalEP.ExtensionButtons.DeselectAll();
                        if (tb.BtnToolBar.Visible)
                        {
                            tb.Selected = true;
                        }

                        ExtensionButtons_Click(tb);
                        return;
                    }
                }

                foreach (FunctionButton fb in GlobalEP.FunctionButtons)
                {
                    // A shortcut that matches a disabled function button ends the method with no
                    // click and without arrow-key handling.
                    if ((System.Windows.Forms.Control.ModifierKeys | newKey) == fb.ShortCut)
                    {
                        if (fb.Enabled)
                        {
                            GlobalEP.FunctionButtons.DeselectAll();
                            fb.Selected = true;
                            FunctionButtons_Click(fb);
                        }
                        return;
                    }
                }

                // Arrow keys move the selection among function buttons. maxIndexFB becomes the
                // exclusive upper bound of the reachable indexes.
                int selectedIndexFB = 0;
                int maxIndexFB = 0;

                if (NotSystemKey == Key.Right || NotSystemKey == Key.Left || NotSystemKey == Key.Up || NotSystemKey == Key.Down)
                {
                    // The range ends at the first disabled button. selectedIndexFB stays 0 if no
                    // button before it is selected.
                    for (int i = 0; i < GlobalEP.FunctionButtons.Count; i++)
                    {
                        if (GlobalEP.FunctionButtons[i].Selected) selectedIndexFB = i;
                        if (!GlobalEP.FunctionButtons[i].Enabled)
                        {
                            maxIndexFB = i;
                            break;
                        }
                        else maxIndexFB = i;
                    }

                    // Nothing moves when the range is empty. With eight buttons that happens when
                    // the first button is disabled, because the loop then breaks at index 0.
                    if (selectedIndexFB == 0 && maxIndexFB == 0) return;
                    // If the loop reaches the last button without meeting a disabled one,
                    // maxIndexFB holds 7, the last index. Raising it to 8 turns it into the
                    // exclusive bound, so all eight buttons are reachable.
                    if (maxIndexFB == 7) maxIndexFB = 8;

                    // Right and Left wrap around inside the range. Example: buttons 0 to 4 enabled
                    // and 5 disabled give maxIndexFB 5; Right from 4 gives 5, which wraps to 0,
                    // and Left from 0 gives -1, which wraps to 4.
                    if (NotSystemKey == Key.Right)
                    {
                        selectedIndexFB++;
                        if (selectedIndexFB == maxIndexFB) selectedIndexFB = 0;
                    }
                    else if (NotSystemKey == Key.Left)
                    {
                        selectedIndexFB--;
                        if (selectedIndexFB == -1) selectedIndexFB = maxIndexFB - 1;
                    }
                    else if (NotSystemKey == Key.Up)
                    {
                        // Up and Down move four positions, between index i and i + 4, and fall
                        // back to the other direction at an edge. With maxIndexFB 5, Up from 2 can
                        // reach neither -2 nor 6, so it stays at 2; Up from 0 goes to 4.
                        if (selectedIndexFB - 4 >= 0)
                        {
                            selectedIndexFB = selectedIndexFB - 4;
                        }
                        else if (selectedIndexFB + 4 < maxIndexFB)
                        {
                            selectedIndexFB = selectedIndexFB + 4;
                        }
                    }
                    else if (NotSystemKey == Key.Down)
                    {
                        // Down prefers +4 and falls back to -4. With all eight enabled, Down from
                        // 6 would give 10, which is out of range, so it goes to 2 instead.
                        if (selectedIndexFB + 4 < maxIndexFB)
                        {
                            selectedIndexFB = selectedIndexFB + 4;
                        }
                        else if (selectedIndexFB - 4 >= 0)
                        {
                            selectedIndexFB = selectedIndexFB - 4;
                        }
                    }

                    // The new position is clicked only if its button is enabled. Otherwise the
                    // current selection stays unchanged.
                    if (GlobalEP.FunctionButtons[selectedIndexFB].Enabled)
                    {
                        GlobalEP.FunctionButtons.DeselectAll();
                        GlobalEP.FunctionButtons[selectedIndexFB].Selected = true;
                        FunctionButtons_Click(GlobalEP.FunctionButtons[selectedIndexFB]);
                    }
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri odchytení klávesovej skratky nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        void GlobalEP_ShowText(global::ZENVEREN.Classes.Midelin.ShowTextEventArgs e)
        {
            try
            {
                // On the UI thread the labels are updated directly. From any other thread the
                // method re-enters itself through Dispatcher.Invoke, which blocks the caller until
                // the update has run.
                if (lblInfo.Dispatcher.CheckAccess())
                {
                    // Critical text goes to the error label and hides the status image. The image
                    // stays hidden until GlobalEPInitialized finds no Critical message.
                    if (e.TextType == TraceEventType.Critical)
                    {
                        lblError.Content = e.Message;
                        img_lorviTo_dochadzka.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        // The colour is first reset to light blue, so red from an earlier warning
                        // does not carry over. Red is then set for Warning text and for any text
                        // in test mode, which also gets a suffix appended.
                        lblInfo.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 128, 194, 255));
                        lblInfo.Content = (Manager.Manager.Config.AttendanceConfig.TestMode) ? (e.Message + " (Testovací režim)") : e.Message;
                        if (e.TextType == TraceEventType.Warning ||  Manager.Manager.Config.AttendanceConfig.TestMode)
                        {
                            lblInfo.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 0, 0));
                        }

                        // Starts the lblInfoClear storyboard from the control's resources for
                        // every non-critical text. FindResource throws if the key is missing, and
                        // the catch records that.
                        Storyboard storyboard = (Storyboard)this.FindResource("lblInfoClear");
                        this.BeginStoryboard(storyboard);
                    }
                }
                else
                {
                    lblInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new ShowTextHandler(GlobalEP_ShowText), e);
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní textu na displeji nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                Manager.Manager.MManS.ShowErrorMessages();
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Shows the time in 24-hour form, for example 14:05:09.
                lblTime.Content = System.DateTime.Now.ToString("HH:mm:ss");
                // Date and day name are written on the first tick, while the label is still empty,
                // and during the first minute after midnight only if the shown text differs from
                // today's dd.MM.yyyy. All other ticks leave them alone.
                if (lblDate.Content == null || lblDate.Content == "" || (System.DateTime.Now.ToString("HH:mm") == "00:00" && lblDate.Content != null && lblDate.Content.ToString() != System.DateTime.Now.ToString("dd.MM.yyyy")))
                {
                    lblDate.Content = System.DateTime.Now.ToString("dd.MM.yyyy");
                    // DayNames is indexed by DayOfWeek, where Sunday is 0. The current culture's
                    // name then gets its first letter upper-cased, because some cultures give day
                    // names in lower case.
                    string day = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)System.DateTime.Now.DayOfWeek];
                    day = day.Substring(0, 1).ToUpper() + day.Substring(1);
                    lblDayName.Content = day;
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri ticku časovača zobrazujúceho čas nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                Manager.Manager.MManS.ShowErrorMessages();
            }
        }

        void GlobalEP_ShowDefaultToolBar()
        {
            // Lets any part of the program return the panel to its default toolbar through the
            // GlobalEP event.
            this.ShowDefaultToolBarButton();
        }

        public void ShowDefaultToolBarButton()
        {
            try
            {
                // Leaving repair mode here keeps a return to the default toolbar from carrying the
                // repair prefix into lblFunctionName.
                if (this.btnRepair.Selected == true)
                {
                    this.btnRepair.Selected = false;
                }

                // Clears every toolbar selection first, so exactly one button ends up selected
                // below.
                GlobalEP.ExtensionButtons.DeselectAll();
                if (GlobalEP.ExtensionButtons.Count > 0)
                {
                    foreach (ToolbarButton toolbarButton in GlobalEP.ExtensionButtons)
                    {
                        // The first button marked IsDefault is used. A lone toolbar button counts
                        // as default even without the flag.
                        if (toolbarButton.BtnToolBar.IsDefault || GlobalEP.ExtensionButtons.Count == 1)
                        {
                            toolbarButton.Selected = true;
                            SetFunctionButton(toolbarButton.BtnToolBar);
                            return;
                        }
                    }

                    // With several buttons and none marked default, the first one in the
                    // collection is used, because the loop returns on its first pass.
                    foreach (ToolbarButton toolbarButton in GlobalEP.ExtensionButtons)
                    {
                        toolbarButton.Selected = true;
                        SetFunctionButton(toolbarButton.BtnToolBar);
                        return;
                    }
                }
                else
                {
                    // With no toolbar buttons at all, every function button is reset and the
                    // function name is cleared.
                    this.ResetAllFunctionsButtons();
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazení defaultného spodného toolbaru nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public void SetFunctionButton(ZENVEREN.ConfigEPTE.ToolBarButton toolBarButton)
        {
            try
            {
                // Resetting first leaves the buttons past the configured count empty. Example: a
                // configuration of three buttons fills btn1 to btn3 and leaves btn4 to btn8 reset.
                ResetAllFunctionsButtons();
                // Setting is cast to a ButtonCollection and sorted in place. The i-th configured
                // button then goes into the i-th function button, and configured entries past the
                // eighth are skipped.
                ButtonCollection buttCol = (ButtonCollection)toolBarButton.Setting;
                buttCol.Sort();
                for (int i = 0; i < buttCol.Count; i++)
                {
                    if (i < GlobalEP.FunctionButtons.Count)
                    {
                        this.CopyConfigBToFunctionB(GlobalEP.FunctionButtons[i], buttCol[i]);
                    }
                }

                // Restores the function button last pressed under the selected toolbar button.
                // FunctionButtons_Click records it when UseLastPushed is set, so coming back to
                // that toolbar keeps the earlier choice.
                foreach (ToolbarButton toolbarButton in GlobalEP.ExtensionButtons)
                {
                    if (toolbarButton.LastPressedButton != null)
                    {
                        if (toolbarButton.Selected)
                        {
                            FunctionButtons_Click(toolbarButton.LastPressedButton);
                            return;
                        }
                    }
                }

                // Otherwise the first enabled function button is clicked, which also sets
                // lblFunctionName and plays the press sound. If none is enabled, nothing is
                // clicked and the function name stays empty from the reset.
                foreach (FunctionButton fb in GlobalEP.FunctionButtons)
                {
                    if (fb.Enabled)
                    {
                        FunctionButtons_Click(fb);
                        break;
                    }
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri nastavení funkčných tlačidiel z nastavení nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public void ResetAllFunctionsButtons()
        {
            // Clears every function button together with the function name label.
            foreach (FunctionButton fb in GlobalEP.FunctionButtons)
            {
                fb.Reset();
                this.lblFunctionName.Content = "";
            }
        }

        public void CopyConfigBToFunctionB(FunctionButton fb, ZENVEREN.ConfigEPTE.Button cb)
        {
            try
            {
                // A null button on either side is skipped silently.
                if (fb == null || cb == null) return;

                //Global settings
                fb.MyColor = cb.Color;
                fb.Type = cb.Type;
                // An image button needs a file path. An empty path throws into the catch, which
                // resets the button, so it is left empty rather than half configured.
                if (fb.Type == ButtonType.Image)
                {
                    if (cb.ImageFile == "") throw new System.Exception("Obrázok nemá nastavenú cestu.");
                    fb.ImageFile = cb.ImageFile;
                }
                fb.Function = cb.Identifier;
                fb.Text = cb.Text;
                fb.Enabled = cb.Enabled;
                fb.ShortCut = cb.ShortCut;
                // The shortcut label text is set only when a shortcut is configured.
                if (cb.ShortCut != Keys.None) fb.lblShortCut.Content = cb.ShortCut.ToString();

                // Keeps the configuration button itself, so later code can reach settings that are
                // not copied into separate properties.
                fb.Button = cb;
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                // This catch does not show messages itself. SetFunctionButton, the caller in this
                // class, shows them when it finishes.
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Nepodarilo za aktivovať tlačidlo " + cb.Text + " s číslom " + cb.Identifier, TraceEventType.Error, ErrorType.LoadButton, er));
                fb.Reset();
            }
        }

        void ExtensionButtons_Click(ToolbarButton toolbarButton)
        {
            try
            {
                // Stops the session timer of the previous toolbar button, so switching toolbars
                // does not carry an old expiry over.
                toolBarTimer.Stop();

                SetFunctionButton(toolbarButton.BtnToolBar);

                // Only non-default buttons with ControlSession get a session timer, so the default
                // toolbar never times out back to itself. SessionTime is in seconds; for example
                // 30 gives an interval of 30000 ms.
                if (toolbarButton.BtnToolBar.ControlSession && !toolbarButton.BtnToolBar.IsDefault)
                {
                    toolBarTimer.Interval = toolbarButton.BtnToolBar.SessionTime * 1000;
                    toolBarTimer.Start();
                }

                // Any toolbar press also restarts the main window's timer for the upper toolbar.
                Manager.Manager.MainWindow.ToolBarUpTimerReset();
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri kliknutí na rozširujúce tlačidla (Základné, Rozšírené, ...) nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        void FunctionButtons_Click(FunctionButton functionButton)
        {
            try
            {
                // Other buttons are not deselected here. GlobalEP_KeyUp deselects them before
                // calling, and SetFunctionButton resets all buttons beforehand.
                functionButton.Selected = true;

                // Records the press on each selected toolbar button that uses UseLastPushed, which
                // SetFunctionButton reads when the toolbar is shown again.
                foreach (ToolbarButton toolbarButton in GlobalEP.ExtensionButtons)
                {
                    if (toolbarButton.Selected && toolbarButton.BtnToolBar.UseLastPushed)
                    {
                        toolbarButton.LastPressedButton = functionButton;
                    }
                }

                // Every press keeps a running session timer alive and restarts the main window's
                // upper toolbar timer.
                this.ToolBarTimerReset();
                // In repair mode the function name gets a fixed repair prefix before the button
                // text.
                if (this.btnRepair.Selected)
                {
                    this.lblFunctionName.Content = "Opraviť na " + functionButton.Text;
                }
                else
                {
                    this.lblFunctionName.Content = functionButton.Text;
                }

                this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.PressButton);
                GlobalEP.OnEPTouched();
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri kliknutí na funkčné tlačidlá nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        void toolBarTimer_Tick(object sender, EventArgs e)
        {
            // The session timer expired, so control returns to the default toolbar.
            ToolBarTimerEnd();
        }

        public void ToolBarTimerEnd()
        {
            // A WinForms timer keeps ticking until it is stopped, so it is stopped before going
            // back to the default toolbar.
            toolBarTimer.Stop();
            ShowDefaultToolBarButton();
        }

        public void ToolBarTimerReset()
        {
            // Stop followed by Start restarts the countdown from the full interval. It is done
            // only while the timer runs, so a press never starts a session on the default toolbar.
            if (toolBarTimer.Enabled)
            {
                toolBarTimer.Stop();
                toolBarTimer.Start();
            }

            Manager.Manager.MainWindow.ToolBarUpTimerReset();
        }

        void btnRepair_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A repair press counts as activity and restarts both toolbar timers.
            this.ToolBarTimerReset();

            // The repair prefix is applied only while the repair button is selected after the
            // click. Deselection is handled by btnRepair_RepairIsDeselected.
            if (GlobalEP.FunctionButtons.GetSelectedButton() != null)
            {
                if (btnRepair.Selected) lblFunctionName.Content = "Opraviť na " + GlobalEP.FunctionButtons.GetSelectedButton().Text;                
            }

            this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.PressButton);
            GlobalEP.OnEPTouched();
        }

        void btnRepair_RepairIsDeselected()
        {
            // The RepairIsDeselected event can arrive from another thread, so the method
            // re-invokes itself on the dispatcher before touching the label.
            if (this.Dispatcher.CheckAccess())
            {
                try
                {
                    FunctionButton fb = GlobalEP.FunctionButtons.GetSelectedButton();
                    if (fb != null)
                    {
                        // Restores the plain button text without the repair prefix.
                        this.lblFunctionName.Content = fb.Text;
                    }
                }
                catch (Exception er)
                {
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                    Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri deaktivácii tlačidla Oprava nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                    Manager.Manager.MManS.ShowErrorMessages();
                }
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(btnRepair_RepairIsDeselected));
            }
        }

        void PlaySound(ZENVEREN.ConfigEPTE.SoundType soundType)
        {
            // Sound playback is forwarded to GlobalEP for whatever listens to its play event.
            GlobalEP.OnPlaySound(soundType);
        }

        void GlobalEP_ShowWindow(ToolbarButtonUp toolbarButtonUp)
        {
            try
            {
                // The hosted page is removed before switching, so an old page is not left visible
                // under the new view. Toolbar types other than the three below only clear the
                // grid.
                this.ClearWebGrid();
                if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Informator)
                {
                    this.ShowInformator(toolbarButtonUp);
                }
                else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Attendance)
                {
                    this.ShowAttendance(toolbarButtonUp);
                }
                else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Reading)
                {
                    this.ShowReadingScreen(toolbarButtonUp);
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní okna dochádzkového terminálu (Snímania, Informátor, Dochádzka) nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public void ShowReadingScreen(ToolbarButtonUp toolbarButtonUp)
        {
            // A logout is requested only when a web code is logged in and the window shows an
            // attendance, informator or eat ordering view.
            if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Attendance || Manager.Manager.MainWindow.WindowStatus == WindowStatus.Informator || Manager.Manager.MainWindow.WindowStatus == WindowStatus.EatOrdering)
            {
                if (GlobalEP.LogedCode != "")
                {
                    this.WebLogout();
                }
            }

            Manager.Manager.MainWindow.WindowStatus = WindowStatus.Reading;
            // Setting this to false lets the next WebConnectingToInformator navigate straight to
            // the informator instead of showing the identification prompt.
            GlobalEP.IdentifiedToInformator = false;
            this.WebGrid.Visibility = Visibility.Hidden;
        }

        public void ShowInformator(ToolbarButtonUp toolbarButtonUp)
        {
            // From a logining, error or informator state the session is logged out first.
            // WebLogout sets IdentifiedToInformator to true and, with a web toolbar visible, sets
            // the state to Logouting, so WebConnectingToInformator then only shows the
            // identification prompt and does not navigate; the user has to identify again.
            if (GlobalEP.WebState == WebState.Logining || GlobalEP.WebState == WebState.LoginingToInformator || GlobalEP.WebState == WebState.LoginingToAttendance || GlobalEP.WebState == WebState.ShowingError || GlobalEP.WebState == WebState.ShowingInformator || GlobalEP.WebState == WebState.LogedToInformator)
            {
                this.WebLogout();
                this.WebConnectingToInformator();

                // A ControlSession button also has the main window restore its default upper
                // toolbar button.
                if (toolbarButtonUp.BtnToolBar.ControlSession)
                {
                    Manager.Manager.MainWindow.ShowDefaultToolBarButtonUp();
                }
            }
            else if (GlobalEP.WebState == WebState.LogedToAttendance)
            {
                // From a logged attendance session, the informator page is requested directly
                // without a logout.
                this.WebConnectingToInformator();
            }
            else if (GlobalEP.WebState == WebState.LogedToEatTerminal)
            {
                // From the eat terminal with no web code but a Midelin user who has a code, the
                // informator login uses that code with a "00" prefix. WebLoginToWebBrowser strips
                // the prefix again when the result is 12 characters long.
                if (GlobalEP.LogedCode == "")
                {
                    if (global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser != null && global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser.Code != "")
                    {
                        // WindowStatus is set first because WebLoginToWebBrowser picks the URL
                        // from it. The state is set before the call because the eat terminal state
                        // is not one of the states that method accepts.
                        global::ZENVEREN.Classes.Manager.Manager.MainWindow.WindowStatus = WindowStatus.Informator;
                        GlobalEP.WebState = WebState.LoginingToInformator;
                        WebLoginToWebBrowser("00" + global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser.Code);
                    }
                    else
                    {
                        this.WebConnectingToInformator();
                    }
                }
                else
                {
                    this.WebConnectingToInformator();
                }
            }
            else
            {
                this.WebConnectingToInformator();
            }
        }

        public void ShowAttendance(ToolbarButtonUp toolbarButtonUp)
        {
            if (GlobalEP.WebState == WebState.Logining || GlobalEP.WebState == WebState.LoginingToInformator || GlobalEP.WebState == WebState.LoginingToAttendance || GlobalEP.WebState == WebState.ShowingError || GlobalEP.WebState == WebState.ShowingInformator || GlobalEP.WebState == WebState.LogedToAttendance)
            {
                // Same as in ShowInformator: after the logout only the identification prompt is
                // shown, and nothing is requested until a card login arrives through WebLogin.
                this.WebLogout();
                this.IdentifiedToWebBrowser();

                if (toolbarButtonUp.BtnToolBar.ControlSession)
                {
                    Manager.Manager.MainWindow.ShowDefaultToolBarButtonUp();
                }
            }
            else if (GlobalEP.WebState == WebState.LogedToInformator)
            {
                // From a logged informator session, the attendance calendar is requested directly
                // without logging out.
                this.WebLoadShowCalendar();
            }
            else if (GlobalEP.WebState == WebState.LogedToEatTerminal)
            {
                if (GlobalEP.LogedCode == "")
                {
                    // Same login path as in ShowInformator, but aimed at attendance: WindowStatus
                    // selects the attendance URL, and the state is set to one that
                    // WebLoginToWebBrowser accepts.
                    if (global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser != null && global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser.Code != "")
                    {
                        global::ZENVEREN.Classes.Manager.Manager.MainWindow.WindowStatus = WindowStatus.Attendance;
                        GlobalEP.WebState = WebState.LoginingToAttendance;
                        WebLoginToWebBrowser("00" + global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogedUser.Code);
                    }
                    else
                    {
                        this.IdentifiedToWebBrowser();
                    }
                }
                else
                {
                    this.WebLoadShowCalendar();
                }
            }
            else
            {
                this.IdentifiedToWebBrowser();
            }
        }

        void GlobalEP_WebLogout()
        {
            this.WebLogout();
        }

        public void WebLogout()
        {
            if (this.Dispatcher.CheckAccess())
            {
                try
                {
                    // A logout page is requested from the server only when a visible toolbar
                    // button of the attendance or informator type exists. Without one, only the
                    // local reset below runs.
                    if (Manager.Manager.MainWindow.Config.AttendanceConfig.ToolBarCollection.Any(x => x.Visible && (x.ToolBarType == ToolBarButton.Type.Attendance || x.ToolBarType == ToolBarButton.Type.Informator)))
                    {
                        string strUrl = "";
                        // The logout URL follows the current window. Example: with WindowStatus
                        // Attendance, the attendance UrlAdress plus Default.aspx?device=1&action=2
                        // is requested.
                        if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Informator)
                        {
                            strUrl = ((InformatorObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator).Setting).UrlAdress;
                        }
                        else if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Attendance)
                        {
                            strUrl = ((AttendanceObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Setting).UrlAdress;
                        }
                        else if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.EatOrdering)
                        {
                            // From eat ordering, the logout URL is requested on the informator
                            // address first, then, when that page has completed, on the attendance
                            // address.
                            strUrl = ((InformatorObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator).Setting).UrlAdress;
                            pendingLogoutUrl = ((AttendanceObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Setting).UrlAdress + "Default.aspx?device=1&action=2";
                        }
                        else
                        {
                            // In any other window state the method returns before the local
                            // logout. LogedCode, the Midelin user and IdentifiedToInformator stay
                            // as they were.
                            return;
                        }

                        webBrowser.Navigate(strUrl + "Default.aspx?device=1&action=2");
                        // Logouting makes DocumentCompleted request a pending logout page, then
                        // return to Elementary. It also keeps NavigateError from playing the error
                        // sound for a failed logout page.
                        GlobalEP.WebState = WebState.Logouting;
                    }

                    // Local reset: the Midelin user is logged out and the web code is cleared.
                    // IdentifiedToInformator becomes true, which makes the next
                    // WebConnectingToInformator show the identification prompt instead of
                    // navigating, unless the state is Elementary.
                    global::ZENVEREN.Classes.Midelin.GlobalMidelin.LogoutUser(false, false, false);
                    GlobalEP.LogedCode = "";
                    GlobalEP.IdentifiedToInformator = true;
                }
                catch (Exception er)
                {
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                    Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri odhlasovaní zo servera nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                    Manager.Manager.MManS.ShowErrorMessages();
                }
            }
            else
            {
                // On another thread the whole logout is re-run on the dispatcher, and Invoke
                // blocks until it has finished.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(WebLogout));
            }
        }

        void GlobalEP_WebLogin(string code)
        {
            this.WebLoginToWebBrowser(code);
        }

        public void WebLoginToWebBrowser(string code)
        {
            // A login is accepted only in idle, error, identify or logining states. In any other
            // state, such as a logged session or Logouting, the code is ignored.
            if (GlobalEP.WebState == WebState.Elementary || GlobalEP.WebState == WebState.LoginigError || GlobalEP.WebState == WebState.ShowingError || GlobalEP.WebState == WebState.IdentifyToInformator || GlobalEP.WebState == WebState.LoginingToInformator || GlobalEP.WebState == WebState.LoginingToAttendance)
            {
                if (this.Dispatcher.CheckAccess())
                {
                    try
                    {
                        // Shows the web area with a busy text while the login page loads.
                        this.WebGrid.Visibility = Visibility.Visible;
                        this.boxIdentified.lbl1.Content = "Prihlasujem...";
                        this.boxIdentified.lbl2.Content = "";

                        string strUrl = "";
                        // The login URL follows the current window; the state set after the
                        // request tells DocumentCompleted which page comes next.
                        if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Informator)
                        {
                            strUrl = ((InformatorObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator).Setting).UrlAdress;
                        }
                        else if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Attendance)
                        {
                            strUrl = ((AttendanceObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Setting).UrlAdress;
                        }

                        // The card code is passed in the query string together with action=1, the
                        // value this class uses for login.
                        webBrowser.Navigate(strUrl + "Default.aspx?device=1&action=1&code=" + code);

                        if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Informator)
                        {
                            GlobalEP.WebState = WebState.LoginingToInformator;
                        }
                        else if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Attendance)
                        {
                            GlobalEP.WebState = WebState.LoginingToAttendance;
                        }

                        // A 12-character code that starts with "00" is stored without the prefix.
                        // Example: "001234567890" is stored as "1234567890". Any other code is
                        // stored as given.
                        GlobalEP.LogedCode = (code.Substring(0, 2) == "00" && code.Length == 12) ? code.Substring(2, 10) : code;
                    }
                    catch (Exception er)
                    {
                        Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                        Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri prihlasovaní na server nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                        Manager.Manager.MManS.ShowErrorMessages();
                    }
                }
                else
                {
                    // The anonymous delegate captures code, so the re-invoked call on the UI
                    // thread logs in with the same value.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                    {
                        WebLoginToWebBrowser(code);
                    }));
                }
            }
        }

        public void WebConnectingToInformator()
        {
            this.WebGrid.Visibility = Visibility.Visible;

            // When identification is required and the state is neither a running informator login
            // nor Elementary, only the identification prompt is shown and no page is requested.
            // After a login, DocumentCompleted calls this in LoginingToInformator, so it passes
            // straight through to the request.
            if (GlobalEP.IdentifiedToInformator)
            {
                if (GlobalEP.WebState != WebState.LoginingToInformator || GlobalEP.WebState == WebState.Logouting)
                {
                    if (GlobalEP.WebState != WebState.Elementary)
                    {
                        this.boxIdentified.lbl1.Content = "Identifikujte sa, prosím.";
                        this.boxIdentified.lbl2.Content = "";
                        Manager.Manager.MainWindow.WindowStatus = WindowStatus.Informator;
                        return;
                    }
                }
            }

            Manager.Manager.MainWindow.WindowStatus = WindowStatus.Informator;
            this.boxIdentified.lbl1.Content = "Pripájam sa do Informátora";
            this.boxIdentified.lbl2.Content = "";

            if (this.Dispatcher.CheckAccess())
            {
                try
                {
                    // The page gets the panel's current ActualWidth. Example: a 1024-pixel panel
                    // sends displayWidth=1024.
                    string strUrl = ((InformatorObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator).Setting).UrlAdress + "Default.aspx?device=1&action=120&displayWidth=" + this.ActualWidth.ToString();

                    webBrowser.Navigate(strUrl);
                    // Setting ConnectingToInformator after the request makes DocumentCompleted
                    // call WebShowInformator when the page has loaded.
                    GlobalEP.WebState = WebState.ConnectingToInformator;
                }
                catch (Exception er)
                {
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "Pri prihlasovaní na server nastala neočakávaná chyba.", er);
                    Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri prihlasovaní na server nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                    Manager.Manager.MManS.ShowErrorMessages();
                }
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(WebConnectingToInformator));
            }
        }

        public void IdentifiedToWebBrowser()
        {
            // No page is requested here. The panel waits for a card login through WebLogin, which
            // picks the attendance URL because WindowStatus is set to Attendance.
            this.boxIdentified.lbl1.Content = "Identifikujte sa, prosím.";
            this.boxIdentified.lbl2.Content = "";
            this.WebGrid.Visibility = Visibility.Visible;
            Manager.Manager.MainWindow.WindowStatus = WindowStatus.Attendance;
        }

        public void WebLoadShowCalendar()
        {
            if (this.Dispatcher.CheckAccess())
            {
                try
                {
                    this.boxIdentified.lbl1.Content = "Pripájam sa do Dochádzky";
                    this.boxIdentified.lbl2.Content = "";

                    // Requests the attendance page with action=100 and the panel width, in the
                    // same form as the informator request.
                    string strUrl = ((AttendanceObject)Manager.Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Setting).UrlAdress
                        + "Default.aspx?device=1&action=100&displayWidth=" + this.ActualWidth.ToString();
                    webBrowser.Navigate(strUrl);
                    Manager.Manager.MainWindow.WindowStatus = WindowStatus.Attendance;
                    // ShowingCalendar makes DocumentCompleted call WebShowCalendar once the page
                    // has loaded.
                    GlobalEP.WebState = WebState.ShowingCalendar;
                }
                catch (Exception er)
                {
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                    Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri prihlasovaní na server nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                    Manager.Manager.MManS.ShowErrorMessages();
                }
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(WebLoadShowCalendar));
            }
        }

        public void WebShowCalendar()
        {
            // Acts only in ShowingCalendar, the state WebLoadShowCalendar sets. DocumentCompleted
            // changes the state only after this call returns.
            if (GlobalEP.WebState == WebState.ShowingCalendar)
            {
                if (this.Dispatcher.CheckAccess())
                {
                    try
                    {
                        // The old host is removed before a new one is added, so the grid never
                        // holds two browser hosts.
                        this.ClearWebGrid();

                        // A new host wraps the shared browser and spans three rows and three
                        // columns of WebGrid. The browser context menu is turned off so the page
                        // cannot open it.
                        System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
                        webBrowser.IsWebBrowserContextMenuEnabled = false;
                        host.Child = webBrowser;
                        Grid.SetColumnSpan(host, 3);
                        Grid.SetRowSpan(host, 3);

                        this.WebGrid.Children.Add(host);
                        Manager.Manager.MainWindow.WindowStatus = WindowStatus.Attendance;
                    }
                    catch (Exception er)
                    {
                        Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                        Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní webovej stránky nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                        Manager.Manager.MManS.ShowErrorMessages();
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(WebShowCalendar));
                }
            }
        }

        public void WebShowInformator()
        {
            // Acts only in ConnectingToInformator; DocumentCompleted moves on to LogedToInformator
            // right after this call.
            if (GlobalEP.WebState == WebState.ConnectingToInformator)
            {
                if (this.Dispatcher.CheckAccess())
                {
                    try
                    {
                        this.ClearWebGrid();

                        System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
                        webBrowser.IsWebBrowserContextMenuEnabled = false;
                        host.Child = webBrowser;
                        Grid.SetColumnSpan(host, 3);
                        Grid.SetRowSpan(host, 3);

                        this.WebGrid.Children.Add(host);
                    }
                    catch (Exception er)
                    {
                        Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                        Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní webovej stránky nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
                        Manager.Manager.MManS.ShowErrorMessages();
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(WebShowInformator));
                }
            }
        }

        void webBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps every page inside the hosted browser.
            e.Cancel = true;
        }

        public void ClearWebGrid()
        {
            // Hosts are collected first and removed afterwards, because removing children while
            // enumerating the collection would break the enumeration.
            List<System.Windows.Forms.Integration.WindowsFormsHost> lstHosts = new List<System.Windows.Forms.Integration.WindowsFormsHost>();
            foreach (object obj in this.WebGrid.Children)
            {
                if (obj is System.Windows.Forms.Integration.WindowsFormsHost)
                {
                    lstHosts.Add(obj as System.Windows.Forms.Integration.WindowsFormsHost);
                }
            }

            foreach (System.Windows.Forms.Integration.WindowsFormsHost host in lstHosts)
            {
                this.WebGrid.Children.Remove(host);
            }
        }

        void webBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            try
            {
                // Any navigation error removes the shown page and clears the web code.
                this.ClearWebGrid();

                GlobalEP.LogedCode = "";
                this.boxIdentified.lbl2.Content = "";

                // A redirect status only sets the text here. The final block below replaces it
                // unless the state is a logining state.
                if (e.StatusCode >= 300 && e.StatusCode < 400)
                {
                    this.boxIdentified.lbl1.Content = "Presmerovanie.";
                }
                else if (e.StatusCode == 403)
                {
                    // A 403 while connecting to the informator means identification is needed: the
                    // prompt is shown, the state becomes IdentifyToInformator, which
                    // WebLoginToWebBrowser accepts, and no error sound is played.
                    if (GlobalEP.WebState == WebState.ConnectingToInformator)
                    {
                        this.boxIdentified.lbl1.Content = "Identifikujte sa, prosím.";
                        this.boxIdentified.lbl2.Content = "";
                        GlobalEP.IdentifiedToInformator = true;
                        GlobalEP.WebState = WebState.IdentifyToInformator;
                        return;
                    }
                    else if (Manager.Manager.MainWindow.WindowStatus == WindowStatus.Attendance && GlobalEP.WebState != WebState.LoginingToAttendance)
                    {
                        // In the attendance window outside a running login, a 403 also just asks
                        // for identification and returns to Elementary.
                        this.boxIdentified.lbl1.Content = "Identifikujte sa, prosím.";
                        this.boxIdentified.lbl2.Content = "";
                        GlobalEP.IdentifiedToInformator = true;
                        GlobalEP.WebState = WebState.Elementary;
                        return;
                    }
                    else
                    {
                        // A 403 during a login is reported as an unknown card with the error
                        // sound, and the state then becomes LoginigError below.
                        this.boxIdentified.lbl1.Content = "Neznáma karta.";
                        this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.ReadingError);
                    }
                }
                else if (e.StatusCode == 405)
                {
                    // A 405 shows its own text and returns to Elementary without a sound.
                    this.boxIdentified.lbl1.Content = "Informátor nie je povolený.";
                    GlobalEP.WebState = WebState.Elementary;
                    return;
                }
                else if (e.StatusCode >= 500 && e.StatusCode < 600)
                {
                    // A server error sets its text and falls through to the final block. Example:
                    // a 500 during LoginingToAttendance keeps this text and sets LoginigError.
                    this.boxIdentified.lbl1.Content = "Chyba servera.";
                }
                else
                {
                    // Any other status shows the numeric code on the second line and is traced at
                    // Transfer level.
                    this.boxIdentified.lbl1.Content = "Nepodarilo sa pripojiť na server.";
                    this.boxIdentified.lbl2.Content = "Chyba " + e.StatusCode.ToString();
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Transfer, 0, "Nepodarilo sa pripojit na server. Chyba " + e.StatusCode.ToString());

                    // No error sound is played for a failed logout page.
                    if (GlobalEP.WebState != WebState.Logouting)
                    {
                        this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.ReadingError);
                    }

                    // LoginigError lets the next card login through WebLoginToWebBrowser.
                    GlobalEP.WebState = WebState.LoginigError;
                    return;
                }

                // A failed login ends in LoginigError, so another card can be tried. In other
                // states the first line is replaced by a communication error with the status code
                // and the error sound; for example a 500 in ShowingCalendar ends there.
                if (GlobalEP.WebState == WebState.LoginingToAttendance)
                {
                    GlobalEP.WebState = WebState.LoginigError;
                }
                else if (GlobalEP.WebState == WebState.LoginingToInformator)
                {
                    GlobalEP.WebState = WebState.LoginigError;
                }
                else
                {
                    this.boxIdentified.lbl1.Content = "Chyba pri komunikácii.";
                    this.boxIdentified.lbl2.Content = "Chyba " + e.StatusCode.ToString();
                    this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.ReadingError);
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri webBrowser_NavigateError nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Drives the web state machine. Each finished page moves the state one step:
        /// LoginingToInformator goes to ConnectingToInformator, then LogedToInformator.
        /// LoginingToAttendance goes to ShowingCalendar, then LogedToAttendance. Logouting goes
        /// back to Elementary once no logout page is pending.
        /// </summary>
        void webBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // The login page is done: the success sound plays and the informator page is
                // requested. WebConnectingToInformator does not stop at the prompt here, because
                // the state is still LoginingToInformator.
                if (GlobalEP.WebState == WebState.LoginingToInformator)
                {
                    this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.ReadingOk);
                    this.WebConnectingToInformator();
                }
                else if (GlobalEP.WebState == WebState.ConnectingToInformator)
                {
                    // Order matters: WebShowInformator acts only in ConnectingToInformator, so the
                    // state may change only after it has run.
                    this.WebShowInformator();
                    GlobalEP.WebState = WebState.LogedToInformator;
                    // Sets the informator button text in the upper toolbar for the logged session
                    // and restarts that toolbar's timer.
                    Manager.Manager.MainWindow.SetToolbarUpText(ToolBarButton.Type.Informator, "Odhlasiť");
                    Manager.Manager.MainWindow.ToolBarUpTimerReset();
                }
                else if (GlobalEP.WebState == WebState.LogedToInformator)
                {
                    // Further pages loaded inside a logged session only restart the upper toolbar
                    // timer.
                    Manager.Manager.MainWindow.ToolBarUpTimerReset();
                }
                else if (GlobalEP.WebState == WebState.LoginingToAttendance)
                {
                    // The attendance login page is done: the success sound plays and the calendar
                    // page is requested, which sets ShowingCalendar.
                    this.PlaySound(ZENVEREN.ConfigEPTE.SoundType.ReadingOk);
                    this.WebLoadShowCalendar();
                }
                else if (GlobalEP.WebState == WebState.ShowingCalendar)
                {
                    // Same order rule as for the informator: WebShowCalendar checks
                    // ShowingCalendar, so the state moves on only after it.
                    this.WebShowCalendar();
                    GlobalEP.WebState = WebState.LogedToAttendance;
                    Manager.Manager.MainWindow.SetToolbarUpText(ToolBarButton.Type.Attendance, "Odhlasiť");
                    Manager.Manager.MainWindow.ToolBarUpTimerReset();
                }
                else if (GlobalEP.WebState == WebState.LogedToAttendance)
                {
                    Manager.Manager.MainWindow.ToolBarUpTimerReset();
                }
                else if (GlobalEP.WebState == WebState.LoginigError)
                {
                    Manager.Manager.MainWindow.ToolBarUpTimerReset();
                }
                else if (GlobalEP.WebState == WebState.ShowingError)
                {
                    // An error page completing removes the hosted page and has the main window
                    // rebuild its upper toolbar buttons.
                    this.ClearWebGrid();
                    Manager.Manager.MainWindow.InitializeToolBarButtonsUp();
                }
                else if (GlobalEP.WebState == WebState.Logouting)
                {
                    // Example from eat ordering: the informator logout page completes, the
                    // attendance logout page is requested and the field is cleared while the state
                    // stays Logouting; when that page completes, the field is empty and the state
                    // becomes Elementary.
                    if (pendingLogoutUrl != "")
                    {
                        webBrowser.Navigate(pendingLogoutUrl);
                        pendingLogoutUrl = "";
                    }
                    else
                        GlobalEP.WebState = WebState.Elementary;
                }
            }
            catch (Exception er)
            {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, er);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri webBrowser_DocumentCompleted nastala neočakávaná chyba.", TraceEventType.Error, ErrorType.IllegitimacyError, er));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }
    }
}
