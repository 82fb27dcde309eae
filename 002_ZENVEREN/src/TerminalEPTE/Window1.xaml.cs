/*
 * Hosts the terminal's main window, which stacks an entry-point panel, an eat-ordering panel and
 * an eat-releasing panel in overlapping grids and shows one at a time under a top row of toolbar
 * buttons built from the visible entries of Config.AttendanceConfig.ToolBarCollection. The
 * constructor wires the window to Manager, Windows session events and a tray icon, and the Loaded
 * handler then loads sounds, creates the panels, builds the buttons and clicks the default one.
 * Every mode change, whether it starts from a mouse click, a keyboard shortcut or a session
 * timeout, passes through controlButtons_Click. That method reconciles GlobalEP.WebState with
 * GlobalMidelin's logged user before it makes a panel visible and records the mode in
 * windowStatus. Problems collect in messageCollection and appear through the warning triangle,
 * sounds play as storyboards on mElement or as Console.Beep sequences, and closing is refused
 * until TurnOff has saved the style and set canClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Tools.ComponentModel.Design;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE.Readers;
using System.Reflection;
using System.IO;
using System.Transactions;
using System.Threading;
using Microsoft.NetEnterpriseServers;
using System.Diagnostics;
using System.Data.OleDb;
using System.Windows.Forms;
using Tools.Sys;
using System.Drawing;
using Point = System.Windows.Point;
using Timer = System.Windows.Forms.Timer;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using KeyEventHandler = System.Windows.Input.KeyEventHandler;
using Message = ZENVEREN.ConfigEPTE.Messages.Message;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;
using System.Data;
using ZENVEREN.TerminalEat;

namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window, IComponentConnector
    {
        ///<summary>
        /// Nazov Eventu, ktory sa zavole ked je Window1 zatvarany
        ///</summary>
        public event ConfigEPTE.ClosedWindowHandler ClosedWindow;
        ///<summary>
        /// Nazov Eventu, ktory sa zavola po kliknuti na tlacidlo nastaveniu v Userkontrole ToolBarButtons
        ///</summary>
        public event ConfigEPTE.ShowSettingsHandler ShowSettings;

        /// <summary>
        /// Pomocna premenna pre ScrollingText aby mohol prestat pracovat
        /// </summary>
        public bool canClose = false;
        /// <summary>
        /// Set to true by TurnOff before it closes the window. The two session handlers check it so
        /// that TurnOff runs only once, and both close handlers write it into their trace entries.
        /// </summary>
        public bool turningOff = false;
        #region sounds

        /// <summary>
        /// Objekt sb pre prave prave kliknuty button
        /// </summary>
        private Storyboard sbPressButton = null;
        /// <summary>
        /// Objekt sb pre vysledok snimania Error
        /// </summary>
        private Storyboard sbReadingError = null;
        /// <summary>
        /// Objekt sb pre vysledok snimania Warning
        /// </summary>
        private Storyboard sbReadingWarning = null;
        /// <summary>
        /// Objekt sb pre vysledok snimania Ok
        /// </summary>
        private Storyboard sbReadingOk = null;
        #endregion

        /// <summary>
        /// Manager.MainWindow is assigned first, so code that reaches the window through Manager
        /// can find it during construction. The event handlers are attached before
        /// InitializeComponent, but anything that touches named XAML elements, such as imgKeyboard,
        /// has to come after it. The splash-screen label is updated at each stage so progress shows
        /// while the window is built.
        /// </summary>
        public Window1()
        {
            // terminal <-> manager
            Manager.MainWindow = this;

            // Splashscreen vytvaram terminal
            Tools.Windows.Forms.SplashScreen.SplashScreenForm.LblTextLeftUpText = "Vytváram terminál...";

            // event z Loaded
            Loaded += Window1_Loaded;
            
            // Splashscreen vytvaram tlacidla
            Tools.Windows.Forms.SplashScreen.SplashScreenForm.LblTextLeftUpText = "Vytváram tlačidlá...";

            // Closing refuses the close unless canClose is set. Closed runs the cleanup and
            // notifies the owner through ClosedWindow.
            Closed += Window1_Closed;
            Closing += Window1_Closing;

            // kvoli sessiam, teda ci sa nema terminal reinicializovat
            Microsoft.Win32.SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
            // SessionSwitch reacts only to logoff and disconnect reasons. SessionEnding reacts to
            // every reason. Both call TurnOff, so the terminal saves its style and closes when the
            // Windows session ends.
            Microsoft.Win32.SystemEvents.SessionEnding += SystemEvents_SessionEnding;

            // Minimizing removes the taskbar button. A minimized terminal can then be brought back
            // through the tray icon or the global hotkey.
            StateChanged += Window1_StateChanged;

            // inicializacia komponentov a prizpusobenie sa
            InitializeComponent();
            // This must follow InitializeComponent, because imgKeyboard is created by it. A click
            // starts the on-screen keyboard program.
            imgKeyboard.MouseLeftButtonUp += new MouseButtonEventHandler(imgKeyboard_MouseLeftButtonUp);

            // The tray icon's context menu. Its items are added after the menu is assigned to
            // notifyIcon, which is fine because they are added to the same menu object.
            System.Windows.Forms.ContextMenuStrip cm = new System.Windows.Forms.ContextMenuStrip();

            // notifyicona
            notifyIcon.ContextMenuStrip = cm;
            // The tray icon is made visible for the whole life of the window, and Window1_Closed
            // hides it again. A left click restores the window state saved in Config.Style.
            notifyIcon.Icon = Resource.terminal;
            notifyIcon.Visible = true;
            notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(notifyIcon_MouseUp);

            // Each tray menu item only sets WindowState. Window1_StateChanged then adjusts the
            // taskbar button to match.
            cm.Items.Add("Minimalizovať", null, minToolStripMenuItem_Click);
            cm.Items.Add("Maximalozovať", null, maxToolStripMenuItem_Click);
            cm.Items.Add("-");
            cm.Items.Add("Zobraziť", null, showToolStripMenuItem_Click);

            Tools.Windows.Forms.SplashScreen.SplashScreenForm.LblTextLeftUpText = "Spúšťam terminál...";
                        
            // Sound requests from the eating terminal and from the entry-point logic both go to
            // PlaySound, which moves the call onto the window's dispatcher when needed.
            // UserLogouted resets the toolbar after an eating-terminal logout.
            GlobalMidelin.PlaySound += GlobalMidelin_PlaySound;
            GlobalMidelin.UserLogouted += GlobalMidelin_UserLogouted;

            GlobalEP.PlaySound += GlobalEP_PlaySound;
        }

        /// <summary>
        /// A thin adapter so that GlobalMidelin's sound event can reach the shared PlaySound.
        /// </summary>
        void GlobalMidelin_PlaySound(SoundType soundType)
        {
            PlaySound(soundType);
        }

        /// <summary>
        /// A thin adapter so that GlobalEP's sound event can reach the shared PlaySound.
        /// </summary>
        void GlobalEP_PlaySound(SoundType soundType)
        {
            PlaySound(soundType);
        }

        #region User controls
        /// <summary>
        /// Nazov triedy pre ukladanie konfiguracie
        /// </summary>
        public Config Config
        {
            // The window keeps no copy of the configuration. Reads and writes go straight to
            // Manager.Config, so replacing Manager.Config is seen here at once.
            get { return Manager.Config; }
            set { Manager.Config = value;  }
        }
      
        /// <summary>
        /// Privatna premenna pre StartMinimalized
        /// </summary>
        private bool startMinimalized = false;
        /// <summary>
        /// Nastavuje alebo vracia ci sa ma zacat minimalizovane
        /// </summary>
        public bool StartMinimalized
        {
            // Read only in Window1_Loaded. It must therefore be set before the window loads for
            // the terminal to start minimized and hidden from the taskbar.
            get { return startMinimalized; }
            set { startMinimalized = value; }
        }

        /// <summary>
        /// Privatna premenna pre WindowStatus
        /// </summary>
        private WindowStatus windowStatus = WindowStatus.EntryPoint;
        /// <summary>
        /// Vracia rezim v akom sa terminal nachadza
        /// </summary>
        public WindowStatus WindowStatus
        {
            // Set by ShowPasswordWin, ShowEatOrdering and ShowEatReleasing. It decides which panel
            // ShowText sends text to, whether Window1_KeyUp forwards keys to GlobalEP, whether the
            // shortcut toggle is allowed, and whether the warning overlay may appear.
            get { return windowStatus; }
            set { windowStatus = value; }
        }

        /// <summary>
        /// Privatna premenna pre showRibbonLastState
        /// </summary>
        private bool? showRibbonLastState = null;

        /// <summary>
        /// Privatna premenna pre controlButtons
        /// </summary>
        private CollectionControlB controlButtons = new CollectionControlB();

        /// <summary>
        /// Staticka privatna premenna pre traceSource
        /// </summary>
        private static TraceSource traceSource = new TraceSource("MySource");

        /// <summary>
        /// Implementacia staticke premennej v ramci triedyy
        /// </summary>
        public static TraceSource TraceSource
        {
            // The trace source is static, so the static RunBeep can use it too. Replacing it
            // through this property changes it for every Window1 instance.
            get
            {
                return traceSource;
            }
            set
            {
                traceSource = value;
            }
        }

        /// <summary>
        /// The session timer for the top toolbar. controlButtons_Click sets its interval from the
        /// clicked button's SessionTime and starts it for session-controlled buttons that are not
        /// the default. When it fires, toolBarUpTimer_Tick logs out the eating-terminal user.
        /// </summary>
        Timer toolBarUpTimer = new Timer();
        /// <summary>
        /// Timer pre porovnavanie poctu uloh a spustenie prebiehajucich timerov v jedalnyTerminal.cs
        /// </summary>
        Timer checkWebSyncTaskTimer = new Timer();

        /// <summary>
        /// Holds the global hotkey registration. RegisterGlobalShortCut and
        /// UnregisterGlobalShortCut use it, and InitializeToolBarButtonsUp calls them in pairs.
        /// </summary>
        HotKey hotKey = new HotKey();

        public HotKey HotKey
        {
            get { return hotKey; }
            set { hotKey = value; }
        }
        
        /// <summary>
        /// The tray icon. Its text, icon, menu and mouse handler are set up in the constructor and
        /// in Window1_Loaded.
        /// </summary>
        NotifyIcon notifyIcon = new NotifyIcon();
        
        /// <summary>
        /// The getter and setter both go through Config.Style.ShowShorCuts, so the value outlives
        /// the window once the style is saved. The setter also raises GlobalEP.OnShowShortcuts and
        /// shows or hides the shortcut label on every top button.
        /// </summary>
        public bool ShowShortCuts
        {
            get
            {
                return Config.Style.ShowShorCuts;
            }
            set
            {
                Config.Style.ShowShorCuts = value;
                GlobalEP.OnShowShortcuts();

                // Hidden, unlike Collapsed, keeps the label's space in the layout, so the buttons
                // keep the same size when shortcuts are toggled.
                foreach (ToolbarButtonUp t in controlButtons)
                {
                    if (Config.Style.ShowShorCuts)
                    {
                        t.lblShortCut.Visibility = Visibility.Visible;
                    }
                    else
                        t.lblShortCut.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// The window's list of errors and warnings. ShowErrorTriangel shows it and may replace it
        /// with the collection passed in. Entries are grouped by ErrorType, so a caller can remove
        /// one group with DeleteMessages before adding new entries of that type.
        /// </summary>
        MessageCollection messageCollection = new MessageCollection();

        /// <summary>
        /// Privatna premenna pre warningWindowShowed
        /// </summary>
        private bool warningWindowShowed = false;
        /// <summary>
        /// Vrati ci je zobrazene varovne okno
        /// </summary>
        public bool WarningWindowShowed
        {
            // Set by warningWin_ShowMessageWindow whenever the eating terminal's warning window
            // shows or hides. The Show* methods read it to hide the gray overlay or bring it back
            // when the panel changes.
            get { return warningWindowShowed; }
            set { warningWindowShowed = value; }
        }

        #endregion

        #region events

        private void minToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }

        private void maxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = System.Windows.WindowState.Maximized;
        }

        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = System.Windows.WindowState.Normal;
        }

        private void notifyIcon_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A left click applies the window state saved in Config.Style as an int. Casting it to
            // the WPF enum relies on the stored values 0, 1 and 2 meaning Normal, Minimized and
            // Maximized.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                //toggleWindow

                WindowState = (System.Windows.WindowState)Config.Style.WindowState;
            }

        }
        void Window1_StateChanged(object sender, EventArgs e)
        {
            // Keeps the taskbar button in step with the window state, so a minimized terminal
            // lives only in the tray.
            if (WindowState == System.Windows.WindowState.Minimized)
            {
                ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }
        }

        #region udalosti okna terminalu

        /// <summary>
        /// Udalost pre zatvaranie okna terminalu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window1_Closing(object sender, CancelEventArgs e)
        {
            // The flags are traced first, so the log shows whether a close came through TurnOff.
            // In this class, TurnOff is what sets canClose. Any other close attempt, for example
            // Alt+F4, is cancelled and the user is told through ShowText to shut down from the
            // settings. ShowText sends nothing while the window is in Settings status.
            traceSource.TraceData(TraceEventType.Information, 0, 
                "Nastala udalost: 'Window1_Closing'. Uz bolo volane vypnutie terminalu: " + turningOff.ToString() + 
                ". Moze sa zatvorit okno: " + canClose.ToString());

            if (!canClose)
            {
                e.Cancel = true;
                ShowText("Terminál je možné vypnúť iba v nastaveniach!", TraceEventType.Warning);
            }
        }

        private void Window1_Closed(object sender, EventArgs e)
        {
            // Disposes the eating terminal's panel and hides the tray icon before telling the
            // owner. ClosedWindow is called without a null check, so a subscriber has to be
            // attached before the window closes.
            traceSource.TraceData(TraceEventType.Information, 0,
                "Nastala udalost: 'Window1_Closed'. Uz bolo volane vypnutie terminalu: " + turningOff.ToString() +
                ". Moze sa zatvorit okno: " + canClose.ToString());

            GlobalMidelin.DisposeEatPanel();
            notifyIcon.Visible = false;
            ClosedWindow();
        }

        /// <summary>
        /// Runs the start-up steps in a fixed order. Sounds come first because the default-button
        /// click plays PressButton. The panels come next because clicking a button shows its panel.
        /// The buttons then have to exist before ShowDefaultToolBarButtonUp can select one. Timer
        /// and password handlers are attached here, once; SetDisplay repeats the initialization
        /// calls without attaching them again.
        /// </summary>
        private void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            KeyUp += Window1_KeyUp;
            #region inicializacia globalnych premennych
            // inicializacia globalnych premennych v tejto Window1

            // uzivatelove tlacidla

            controlButtons.Click += controlButtons_Click;
            
            // Both storyboards and beeps depend on the storyboard fields, so these must be set
            // before the first PlaySound.
            SetSounds();
            InitializeWindowChildren();
            InitializeToolBarButtonsUp();
            // Selects and clicks the default top button. This sets windowStatus and shows the
            // first panel.
            ShowDefaultToolBarButtonUp();

            // The Tick handlers are attached once per window. ShowDefaultToolBarButtonUp may
            // already have started toolBarUpTimer, but a WinForms timer raises Tick through the
            // message loop, after Loaded has finished.
            toolBarUpTimer.Tick += new EventHandler(toolBarUpTimer_Tick);
            checkWebSyncTaskTimer.Tick += new EventHandler(checkWebSyncTaskTimer_Tick);

            // button hesla
            passwordWin.btnLogin.btnLbl.Content = "Prihlásiť";
            // The login button and the Enter key in the password box both lead to
            // RunConfiguration.
            passwordWin.btnLogin.MouseLeftButtonUp += btnLogin_MouseLeftButtonUp;
            passwordWin.txtPassword.KeyUp += new KeyEventHandler(txtPassword_KeyUp);

            // Clicking the triangle opens the message dialog. A media failure on mElement is
            // turned into a PlaySound message.
            WarningTriangel.MouseLeftButtonUp += new MouseButtonEventHandler(WarningTriangel_MouseLeftButtonUp);
            mElement.MediaFailed += mElement_MediaFailed;
            #endregion

            // Applied after the panels exist, so a terminal started minimized is still fully set
            // up when restored.
            if (StartMinimalized)
            {
                WindowState = System.Windows.WindowState.Minimized;
                ShowInTaskbar = false;
            }

            // The splash screen closes only after the window content is built, so it covers the
            // whole start-up.
            Tools.Windows.Forms.SplashScreen.Stop();

            // A touch on the eating terminal or on the entry-point panel restarts the session
            // countdown.
            GlobalMidelin.EatTerminalTouched += GlobalMidelin_EatTerminalTouched;
            GlobalEP.EPTouched += GlobalEP_EPTouched;

            notifyIcon.Text = Config.AttendanceConfig.TerminalName + " " +
                Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." +
                Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." +
                Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." +
                Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString() + " (" + Config.GlobalShortCut.ToString() + ")";
            
            // Brings the window to the front after the splash screen has closed.
            this.Activate();
        }

        /// <summary>
        /// Po zatvoreni varovneho okna je volana funkcia na vykonanie prislusneho kroku
        /// </summary>
        public void WarningWindowCallAnswer(bool defaultAnswer)
        {
            // Does nothing unless the eating terminal's warning window is reported as shown. A
            // default answer is given only when defaultAnswer is true and the message is not
            // modal. In every other case the non-default answer method runs, so a modal warning
            // cannot be dismissed with its default result. An exception is recorded as an
            // IllegitimacyError message and shown on the triangle.
            try
            {
                if (WarningWindowShowed)
                {

                    PlaySound(SoundType.PressButton);

                    // The warning window is the first child of WarningWindowGrid, created once by
                    // InitializeWindowChildren. An empty grid or a child of another type gives
                    // null, and nothing is answered.
                    TerminalEat.WarningWindow warningWin = WarningWindowGrid.Children.Count > 0 ? WarningWindowGrid.Children[0] as TerminalEat.WarningWindow : null;

                    if (warningWin != null && warningWin.Visibility == Visibility.Visible)
                    {
                        if (defaultAnswer && !warningWin.MessageEventArgs.ModalWindow)
                        {
                            warningWin.CallAnswerMethod(warningWin.MessageEventArgs.DefaultDialogResult);
                        }
                        else
                        {
                            warningWin.CallNotDefaultAnswerMethod();
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                messageCollection.AddMessage(new Message("Pri kliknuti na šedé pozadie okna s chybou nastala neočakávaná chyba.",
                    TraceEventType.Error, ErrorType.IllegitimacyError, ex));
                ShowErrorTriangel(messageCollection);
            }
        }

        /// <summary>
        /// Funkcia obsluhuje prekliknutie na EatOrderingTerminal kedy sa uzivatel nasnimal
        /// </summary>
        private void GlobalMidelin_EatTerminalTouched()
        {
            // Restarts the session countdown only when it is already running. See
            // ToolBarUpTimerReset.
            ToolBarUpTimerReset();
        }

        /// <summary>
        /// Funkcia obsluhujuca klikanie pri proceduralnej zlozke
        /// Ak terminal stopne po nasnimani alebo vyplne ulohy, tak po niekolkych sekundach sa ma 
        /// vratit na zlozku zo znakmi, teda na proceduralny terminal
        /// </summary>
        private void GlobalEP_EPTouched()
        {
            // Keeps the entry-point session alive while the user works in it, so the timeout
            // counts from the last touch and not from the button click.
            ToolBarUpTimerReset();
        }

        /// <summary>
        /// Zachytenie stlaceni klaves ked je terminal na obrazovke(hlavne pri jedlenskom terminali)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window1_KeyUp(object sender, KeyEventArgs e)
        {
            // Handles a key release in four steps. It turns the WPF key into a WinForms Keys value
            // and ORs in Control.ModifierKeys, the modifiers still held. It then compares the
            // result with the show-shortcuts toggle, then with the top buttons' shortcuts, then
            // with every configured toolbar entry. Only if nothing matches and the window is in
            // EntryPoint status does it forward the key to GlobalEP. If any step throws, for
            // example when KeysConverter cannot parse a key name, the key is ignored.
            try
            {
                ToolBarUpTimerReset();
                Key keyTemp = e.Key;
                System.Windows.Forms.Keys keys = System.Windows.Forms.Keys.None;

                /// nezachitena systemova klavesa napr LeftAlt
                if (e.Key == Key.System)
                {
                    // WPF reports Alt combinations and Alt itself as Key.System, with the real key
                    // in SystemKey. A left or right modifier is folded into the generic Alt, Shift
                    // or Control flag, so both sides match the same shortcut. Other system keys,
                    // such as a letter pressed with Alt, are converted by name.
                    if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
                    {
                        keys = System.Windows.Forms.Keys.Alt;
                    }
                    else if (e.SystemKey == Key.LeftShift || e.SystemKey == Key.RightShift)
                    {
                        keys = System.Windows.Forms.Keys.Shift;
                    }
                    else if (e.SystemKey == Key.LeftCtrl || e.SystemKey == Key.RightCtrl)
                    {
                        keys = System.Windows.Forms.Keys.Control;
                    }
                    else
                    {
                        keys = (System.Windows.Forms.Keys)new System.Windows.Forms.KeysConverter().ConvertFromString(e.SystemKey.ToString());
                    }
                }
                else
                {
                    // The conversion goes through the key's name. For example, Key.F5 gives "F5"
                    // and then Keys.F5. With Ctrl held, the value compared below is Keys.Control |
                    // Keys.F5.
                    keys = (System.Windows.Forms.Keys)new System.Windows.Forms.KeysConverter().ConvertFromString(keyTemp.ToString());
                }

                if ((System.Windows.Forms.Control.ModifierKeys | keys) == Config.ShowShortcutsShortcut)
                {
                    // In Settings status the toggle is ignored, but the key is still used up and
                    // not passed to the later checks.
                    if (WindowStatus == WindowStatus.Settings)
                    {
                        return;
                    }
                    if (ShowShortCuts)
                        ShowShortCuts = false;
                    else
                        ShowShortCuts = true;
                    return;
                }

                // Top buttons are checked before the full configuration. A match deselects all
                // buttons, selects this one if its entry is visible, and runs the same click path
                // as the mouse.
                foreach (ToolbarButtonUp t in controlButtons)
                {
                    if ((System.Windows.Forms.Control.ModifierKeys | keys) == t.BtnToolBar.ShortCut)
                    {
                        controlButtons.DeselectAll();
                        if (t.BtnToolBar.Visible)
                            t.Selected = true;
                        controlButtons_Click(t);
                        return;
                    }
                    

                }

                // This covers configured entries too, including ones that are not visible and so
                // have no top button. A temporary ToolbarButtonUp wraps the entry so
                // controlButtons_Click can run; nothing is selected. The Keys.None check stops
                // entries without a shortcut from matching a key that converted to None.
                foreach (ToolBarButton t in Config.AttendanceConfig.ToolBarCollection)
                {
                    if (t.ShortCut != Keys.None)
                        if ((System.Windows.Forms.Control.ModifierKeys | keys) == t.ShortCut)
                        {
                            controlButtons.DeselectAll();
                            controlButtons_Click(new ToolbarButtonUp() { BtnToolBar = t});
                            return;
                        }
                }
                
                // ak je stlaceny nejaky button, tak nezachytavat inu klavesu
                if (windowStatus != WindowStatus.EntryPoint) return;

                // Reached only in EntryPoint status, because keys pressed while another mode is
                // active must not reach the entry-point logic.
                GlobalEP.OnKeyUp(e);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Kontrola hodnoty count v WebSyncTask. 
        /// Ak je väčšia ako 0, tak sa na jedálenskom termináli 
        /// spustí metóda GlobalMidelin.OnInitilizeGlobalMidelin().
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkWebSyncTaskTimer_Tick(object sender, EventArgs e)
        {
            // Polls the database for pending web-sync tasks for this terminal. If there are any,
            // it reinitializes the eating-terminal panels that have a visible toolbar entry and
            // then deletes the tasks. The terminal id is GlobalMidelin.TerminalId unless that is
            // 0, in which case GlobalReleaser.TerminalId is used. For example, 0 and 7 give 7, and
            // 0 and 0 give 0.
            try
            {
                // zcitavanie noveho count hodnoty v WebSyncTask
                MidelinDataContext midelinDataContext = new MidelinDataContext();
                // The inner conditional returns GlobalReleaser.TerminalId in both of its branches,
                // so the whole expression picks the ordering id when it is non-zero and otherwise
                // the releasing id.
                int count = midelinDataContext.SqlGetWebSyncTaskCount(
                                GlobalMidelin.TerminalId == 0 ? (GlobalReleaser.TerminalId == 0 ? 0
                                : GlobalReleaser.TerminalId) : GlobalMidelin.TerminalId);
                
                if (count > 0)
                {
                    // iba ak existuje dalekopis pre jedalny terminal Objednávanie, tak sa spusti metoda GlobalMidelin.OnInitilizeGlobalMidelin
                    if (Config.AttendanceConfig.ToolBarCollection.Any(x => x.Visible && x.ToolBarType == ToolBarButton.Type.EatOrdering))
                    {
                        GlobalMidelin.OnInitilizeGlobalMidelin();
                    }
                    if (Config.AttendanceConfig.ToolBarCollection.Any(x => x.Visible && x.ToolBarType == ToolBarButton.Type.EatReleasing))
                    {
                        GlobalReleaser.OnInitilizeGlobalReleaser();
                    }
                    // The tasks are deleted after reinitializing. If a reinitialization throws,
                    // the delete is skipped, and the same tasks are found again on the next tick.
                    midelinDataContext.SqlDeleteTask(GlobalMidelin.TerminalId == 0 ? 
                        (GlobalReleaser.TerminalId == 0 ? 0 : GlobalReleaser.TerminalId) : GlobalMidelin.TerminalId);
                }
            }
            catch (ConnectionLostException)
            { }
            catch (Exception ex)
            {
                // A ConnectionLostException is ignored without any message, because the next tick
                // simply tries again. Other errors are traced and reported through Manager's
                // message collection with ErrorType.TimerRestartEatTerminal.
                Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new Message(
                      "Pri kontrole, či sa má terminál reštartovať nastala neočakávaná udalosť (" + ex.Message + ").",
                      TraceEventType.Error, ErrorType.TimerRestartEatTerminal, ex));
            }
        }

        /// <summary>
        /// Udalost preklikava na default tlacidlo v hornom toolbare
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolBarUpTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the timeout fires once per session. It is started
            // again by the next qualifying button click.
            toolBarUpTimer.Stop();
            GlobalMidelin.LogoutUser(true, true, false);
        }

        /// <summary>
        /// Resetovanie toolBarUpTimer
        /// </summary>
        public void ToolBarUpTimerReset()
        {
            // Stop and then Start makes the countdown begin again from the full interval. For
            // example, with SessionTime 30, a touch 25 seconds in gives another 30 seconds. A
            // stopped timer is left stopped, so touches never start a session by themselves.
            if (toolBarUpTimer.Enabled)
            {
                toolBarUpTimer.Stop();
                toolBarUpTimer.Start();
            }
        }

        private void mElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // Earlier PlaySound messages are removed before the new one is added, so repeated
            // media failures leave a single entry on the triangle.
            traceSource.TraceData(TraceEventType.Error, 0, "Chyba pri prehravani zvuku. Skontrolujte zvukové zariadenie. " + e.ErrorException);

            messageCollection.DeleteMessages(ErrorType.PlaySound);
            messageCollection.AddMessage(new Message("Chyba pri prehrávaní zvuku. Skontrolujte zvukové zariadenie.",
                TraceEventType.Error, ErrorType.PlaySound, e.ErrorException));


            ShowErrorTriangel(messageCollection);
        }

        /// <summary>
        /// Udalost zachytava zavolanie odhlasenia uzivatela, teda koniec jspnm.cs a vykonanie prislusneho kroku
        /// </summary>
        /// <param name="showDefaultToolbarUp"></param>
        void GlobalMidelin_UserLogouted(bool showDefaultToolbarUp)
        {
            // Ends the web session, optionally goes back to the default button, and restores every
            // button label. It then dismisses any warning with its default answer and closes the
            // food detail, so the next user sees a clean screen.
            GlobalEP.OnWebLogout();
            if (showDefaultToolbarUp)
                ShowDefaultToolBarButtonUp();

            ShowDefaultToolBarButtonUpTexts();

            WarningWindowCallAnswer(true);
            HideFoodDetailWin();
        }
        #endregion


        /// <summary>
        /// Click na Tlacidlo hornu lista buttonov
        /// </summary>
        /// <param name="toolbarButtonUp"></param>
        private void controlButtons_Click(ToolbarButtonUp toolbarButtonUp)
        {
            // This is the single click path for top buttons, keyboard shortcuts and default
            // selection. It plays the click sound and clears the informator identification for
            // non-informator buttons. It sets up the session timer and resets the labels, then
            // branches on the button type. Each branch settles GlobalEP.WebState and the
            // eating-terminal login before it shows a panel.
            PlaySound(SoundType.PressButton);

            if (toolbarButtonUp.BtnToolBar.ToolBarType != ToolBarButton.Type.Informator)
            {
                GlobalEP.IdentifiedToInformator = false;
            }

            GlobalEP.OnShowDefaultToolBar();
            toolBarUpTimer.Stop();
            // SessionTime is given in seconds, so 60 gives 60000 ms. A WinForms timer does not
            // accept an interval below 1, so SessionTime has to be at least 1 for the click to get
            // past this line.
            toolBarUpTimer.Interval = toolbarButtonUp.BtnToolBar.SessionTime * 1000;
            // The default button never starts the countdown. Only session-controlled, non-default
            // buttons time out.
            if (toolbarButtonUp.BtnToolBar.ControlSession && !toolbarButtonUp.BtnToolBar.IsDefault)
                toolBarUpTimer.Start();

            ShowDefaultToolBarButtonUpTexts();
            // Reading returns the terminal to its neutral state. Any warning is answered, the food
            // detail is closed, any user logged into attendance, informator or the eating terminal
            // is logged out, and WebState becomes Elementary before the entry-point panel is
            // shown.
            if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Reading)
            {
                // klikol som na zobrazenie aktualnych uloh, 
                // tak tlacidla sa nastavia na default
                WarningWindowCallAnswer(true);
                HideFoodDetailWin();

                if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToAttendance ||
                    GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToInformator ||
                    GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal
                    )
                {
                    GlobalMidelin.LogoutUser(true, false, true);
                }

                GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.Elementary;

                ShowReadingInformAttendScreen(toolbarButtonUp);

            }
            else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Informator)
            {
                // Informator and Attendance keep the current WebState and only switch to the
                // entry-point panel.
                ShowReadingInformAttendScreen(toolbarButtonUp);
            }
            else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Attendance)
            {
                ShowReadingInformAttendScreen(toolbarButtonUp);
            }
            else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.Settings)
            {
                // Before the password screen, a web login made in attendance, informator or
                // ordering mode is ended. If nobody is logged in, the ordering panel is refreshed
                // so it is idle behind the settings.
                if (WindowStatus == WindowStatus.Attendance || WindowStatus == WindowStatus.Informator || WindowStatus == WindowStatus.EatOrdering)
                {
                    if (GlobalEP.LogedCode != "")
                    {
                        GlobalEP.OnWebLogout();
                    }
                }
                if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.Elementary && GlobalMidelin.LogedUser == null)
                {
                    if (controlButtons.Any(x => x.BtnToolBar.Visible && x.BtnToolBar.ToolBarType == ToolBarButton.Type.EatOrdering))
                    {
                        GlobalMidelin.RefreshEatPanel(false, true, false);
                    }
                }
                GlobalEP.IdentifiedToInformator = false;

                ShowPasswordWin();
            }
            else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.EatOrdering)
            {
                // The first condition already requires Elementary, so the inequality tests after
                // it always hold. In effect, an Elementary state that still has a LogedCode is
                // logged out before ordering.
                if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.Elementary && GlobalEP.WebState != ZENVEREN.Classes.Manager.WebState.IdentifyToInformator 
                    && GlobalEP.WebState != ZENVEREN.Classes.Manager.WebState.LogedToInformator && GlobalEP.WebState != ZENVEREN.Classes.Manager.WebState.LogedToAttendance 
                    && GlobalEP.WebState != ZENVEREN.Classes.Manager.WebState.LoginigError && GlobalEP.LogedCode != ""
                    )
                {
                    GlobalEP.OnWebLogout();
                }

                // po preklikoni na jedalny terminal mozem vyuzit stary kod na identifikaciu
                GlobalEP.IdentifiedToInformator = false;

                // ak som prihlaseny do informatora a dochadzky, tak sa hned prihlasim aj do jedalenskeho bez sniamania karty
                if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToAttendance || GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToInformator || GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LoginigError)
                {
                    // zrefreshovanie jedalenskeho panelu podla UID prihláseným užívateľa pre liniovu dochadzku v informatore a dochadzke
                    if (GlobalEP.LogedCode != "")
                    {
                        // zrefreshovanie jedalenskeho panelu podla UID prihláseným užívateľa pre liniovu dochadzku v informatore a dochadzke
                        if (GlobalMidelin.LogedUser == null ||
                            (GlobalMidelin.LogedUser != null && GlobalMidelin.LogedUser.Code != GlobalEP.LogedCode))
                        {
                            // When a user is logged into attendance or informator with a code that
                            // differs from the eating terminal's user, the panel is refreshed and
                            // the same code is fed in as if it had been read. A successful lookup
                            // logs the user into ordering without a card, sets LogedToEatTerminal
                            // and changes the button label to the logout text. A failed lookup
                            // falls back to Elementary.
                            GlobalMidelin.RefreshEatPanel(true, true, false);

                            GlobalMidelin.OnCodeSubscribe(this, new ReadCodeEventArgs() { Code = GlobalEP.LogedCode });
                            if (GlobalMidelin.LogedUser != null)
                            {
                                GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal;
                                SetToolbarUpText(ToolBarButton.Type.EatOrdering, "Odhlasiť");
                            }
                            else
                            {
                                GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.Elementary;
                            }
                        }
                        else
                        {
                            // The eating terminal already has this same user, so only the state
                            // and the button label are updated.
                            GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal;
                            SetToolbarUpText(ToolBarButton.Type.EatOrdering, "Odhlasiť");
                        }
                    }
                    else
                    {
                        // zrefreshovanie jedalenskeho panelu podla UID prihláseným užívateľa pre liniovu dochadzku v informatore a dochadzke
                        GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.Elementary;
                        // With no code to reuse, the state is Elementary unless the eating
                        // terminal still has a logged user, in which case ordering stays logged
                        // in.
                        if (GlobalMidelin.LogedUser != null)
                        {
                            GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal;

                            SetToolbarUpText(ToolBarButton.Type.EatOrdering, "Odhlasiť");
                        }
                    }
                }
                else
                {
                    // Any informator identification is dropped before ordering, so the old code is
                    // not reused.
                    if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.IdentifyToInformator)
                    {
                        GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.Elementary;
                    }
                    if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal)
                    {
                        // A click on the ordering button while a user is logged into ordering acts
                        // as logout. The warning and food detail are cleared, and the method
                        // returns before ShowEatOrdering.
                        GlobalMidelin.LogoutUser(true, toolbarButtonUp.BtnToolBar.ControlSession, true);
                        WarningWindowCallAnswer(true);
                        HideFoodDetailWin();
                        return;
                    }
                }
                
                ShowEatOrdering();
            }
            else if (toolbarButtonUp.BtnToolBar.ToolBarType == ToolBarButton.Type.EatReleasing)
            {
                // Releasing never keeps a login. Any web mode is logged out, the idle ordering
                // panel is refreshed if an ordering button exists, and the state is forced to
                // Elementary before the releasing panel is shown.
                if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToAttendance || GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToInformator || GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.LogedToEatTerminal)
                {
                    // odhlasenie z rezimu (dochadzka/informator/jedalen)
                    GlobalEP.OnWebLogout();

                    if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.Elementary && GlobalMidelin.LogedUser == null)
                    {
                        if (controlButtons.Any(x => x.BtnToolBar.Visible && x.BtnToolBar.ToolBarType == ToolBarButton.Type.EatOrdering))
                        {
                            GlobalMidelin.RefreshEatPanel(true, true, false);
                        }
                    }
                }
                else
                    if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.Elementary && GlobalMidelin.LogedUser == null)
                    {
                        if (controlButtons.Any(x => x.BtnToolBar.Visible && x.BtnToolBar.ToolBarType == ToolBarButton.Type.EatOrdering))
                        {
                            GlobalMidelin.RefreshEatPanel(false, true, false);
                        }
                    }           

                GlobalEP.IdentifiedToInformator = false;
                GlobalEP.WebState = ZENVEREN.Classes.Manager.WebState.Elementary;
                ShowEatReleasing();
            }
        }

        /// <summary>
        /// The matching type's button gets the given text, and every other button is reset to its
        /// configured name. For example, SetToolbarUpText(EatOrdering, "Odhlasiť") relabels the
        /// ordering button and restores the rest.
        /// </summary>
        public void SetToolbarUpText(ToolBarButton.Type type, string text)
        {
            foreach (ToolbarButtonUp t in controlButtons)
            {
                if (t.BtnToolBar.ToolBarType == type)
                    t.Label.Content = text;
                else
                    t.Label.Content = t.BtnToolBar.Name;
            }
        }

        #region UdalostiSystemu
        /// <summary>
        /// Ak sa zatvara okno windows, tak sa terminal musi najst, inak nic
        /// </summary>
        private void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            
            // The reason is traced on every switch. Logoff, console disconnect and remote
            // disconnect shut the terminal down. Other reasons, such as a lock, leave it running.
            traceSource.TraceData(TraceEventType.Information, 0,
                "Nastala udalost: 'SystemEvents_SessionSwitch' s dovodom " + e.Reason.ToString() +
                ". Uz bolo volane vypnutie terminalu: " + turningOff.ToString());

            if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLogoff ||
                e.Reason == Microsoft.Win32.SessionSwitchReason.ConsoleDisconnect ||
                e.Reason == Microsoft.Win32.SessionSwitchReason.RemoteDisconnect)
            {
                if (!turningOff)
                {
                    TurnOff();
                }
            }
        }

        /// <summary>
        /// Ak sa zatvara okno windows, tak sa terminal musi najst, inak nic
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {

            // Every SessionEnding reason triggers TurnOff, unless a shutdown is already under way.
            traceSource.TraceData(TraceEventType.Information, 0,
                "Nastala udalost: 'SystemEvents_SessionEnding' s dovodom " + e.Reason.ToString() +
                ". Uz bolo volane vypnutie terminalu: " + turningOff.ToString());

            if (!turningOff)
            {
                TurnOff();
            }
        }
        #endregion
        #endregion

        #region funkcie
        /// <summary>
        /// Funkcia pre vypnutie terminalu v niektorom pripade(reinicializacia pc, odhlasenie, reinicializacia terminalu)
        /// </summary>
        public void TurnOff()
        {
            // The order matters. turningOff is set first so that session events arriving during
            // shutdown do not call TurnOff again. The style is saved while the window geometry is
            // still valid. canClose is set just before Close, so Window1_Closing does not cancel
            // the close.
            turningOff = true;
            SaveStyle();
            canClose = true;
            Close();
        }

        /// <summary>
        /// Funckia pre zapisanie stylu(start, zobrazenie)
        /// </summary>
        public void SaveStyle()
        {
            // In full screen only the existing style is saved, so the windowed geometry from an
            // earlier run is kept. The size is stored only in Normal state, because a maximized or
            // minimized size is not a useful restore size. The location is skipped when maximized.
            if (!Config.ShowFullScreen)
            {
                Config.Style.WindowState = (int)WindowState;
                if (WindowState == System.Windows.WindowState.Normal)
                {
                    Config.Style.Window1Size = new System.Drawing.Size((int)this.Width, (int)this.Height);
                }
                if (WindowState != System.Windows.WindowState.Maximized)
                {
                    Config.Style.Window1Location = new System.Drawing.Point((int)this.Left, (int)this.Top);
                }
            }
            Config.Style.Save();
        }

        /// <summary>
        /// Funkcia pre nastavenie okna terminalu
        /// </summary>
        public void SetWindowStyle()
        {
            // Full screen gives a borderless, maximized window. Otherwise the saved geometry is
            // fitted to the primary screen before it is applied. ShowDisplay calls this before
            // ShowDialog, so the start-up location takes effect when the window first opens.
            if (Config.ShowFullScreen)
            {
                this.WindowStyle = WindowStyle.None;
                this.WindowState = System.Windows.WindowState.Maximized;
            }
            else
            {
                int maxHeight, maxWidth;

                maxHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                maxWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

                // A saved size larger than the screen in either dimension is replaced by half the
                // screen. For example, 2000×900 on a 1920×1080 screen becomes 960×540.
                if (Config.Style.Window1Size.Height > maxHeight ||
                    Config.Style.Window1Size.Width > maxWidth)
                {
                    Config.Style.Window1Size =
                        new System.Drawing.Size(maxWidth / 2, maxHeight / 2);
                }

                // A saved location outside the screen bounds, or negative, makes WPF center the
                // window at start-up. This is skipped when the saved state is 2, Maximized,
                // because a maximized window is not positioned.
                if (!(Config.Style.Window1Location.X <= maxWidth &&
                    Config.Style.Window1Location.Y <= maxHeight &&
                    Config.Style.Window1Location.X >= 0 &&
                    Config.Style.Window1Location.Y >= 0))
                {
                    if (Config.Style.WindowState != 2)
                        this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }

                // A saved Minimized state is turned into Normal, so the terminal never opens
                // invisible from its saved style. StartMinimalized is the separate switch for
                // starting minimized.
                if (Config.Style.WindowState == 1 /*System.Windows.WindowState.Minimized*/)
                {
                    Config.Style.WindowState = 0;// System.Windows.WindowState.Normal;
                }

                this.Height = Config.Style.Window1Size.Height;
                this.Width = Config.Style.Window1Size.Width;
                this.Left = Config.Style.Window1Location.X;
                this.Top = Config.Style.Window1Location.Y;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                WindowState = (System.Windows.WindowState)Config.Style.WindowState;
            }
        }

        /// <summary>
        /// Zobrazi okno WarningWindow.xaml po kliknuti na triangel v hornej casti
        /// Je zobrazeny aj pri startu noveho procesu terminalu ak existuje varovna hlaska pre linuz\eboliblu dochadzku
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void WarningTriangel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens a modal dialog that lists messageCollection. A failure is traced only, because
            // the triangle is already the place where errors are shown.
            try
            {
                WarningWindow ww = new WarningWindow(messageCollection);
                ww.ShowDialog();
            }
            catch (Exception ex)
            {
                ex = new Exception("Chyba pri zobrazovaní obsahu výstražného trojuholníka.", ex);
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                return;
            }
        }

        public void CheckRestartCommand()
        {
        }

        #region inicializacia oznamovania

        #endregion

        /// <summary>
        /// Lets PlaySound re-invoke itself through Dispatcher.Invoke from a non-UI thread.
        /// </summary>
        private delegate void PlaySoundHandler(SoundType soundType);

        /// <summary>
        /// Nastaví buttonom ktore zobrazi na paneli
        /// </summary>
        public void InitializeWindowChildren()
        {
            // Builds or refreshes the panels for the visible toolbar entries, taken in their
            // configured Order. The first call adds each panel to its grid. Later calls find the
            // panel already there and reinitialize its global state. The ep flag makes sure the
            // entry-point panel is created or reinitialized once, even when Attendance, Informator
            // and Reading buttons are all present. Panels are never removed here; a hidden mode's
            // panel just stays out of sight.
            try
            {
                // ak neexistuje ziadny ToolBarButton s eat, tak nemôže bežať 
                // checkWebSyncTaskTimer, ktorý ovláda restart jedálenského terminálu 
                // po nejakej udalosti (kliknutie, snímanie),
                // tato chyba sa tym eliminuje
                // ak existuje 3 sekundy by mal znova bezat
                checkWebSyncTaskTimer.Stop();

                // Clearing the cached ribbon state makes the next ManageToolbarUpRibbon call apply
                // the row layout even if the decision has not changed.
                showRibbonLastState = null;

                bool ep = false, eat = false;

                List<ToolBarButton> toolBarButtons = Config.AttendanceConfig.ToolBarCollection.Where(x => x.Visible).OrderBy(x => x.Order).ToList();

                foreach (ToolBarButton tb in toolBarButtons)
                {
                    if (tb.ToolBarType == ToolBarButton.Type.Attendance || tb.ToolBarType == ToolBarButton.Type.Informator ||
                        tb.ToolBarType == ToolBarButton.Type.Reading)
                    {
                        if (EntryPointGrid.Children.Count == 0)
                        {
                            EntryPointGrid.Children.Add(new EPPanel());
                            ep = true;
                        }
                        else if (!ep)
                        {
                            GlobalEP.OnInitilizeGlobalEP();
                            ep = true;
                        }                            
                    }
                    else if (tb.ToolBarType == ToolBarButton.Type.EatOrdering)
                     {
                         if (EatOrderingGrid.Children.Count == 0)
                         {
                             EatOrderingGrid.Children.Add(new EatPanel());
                         }
                         else
                         {
                             GlobalMidelin.OnInitilizeGlobalMidelin();
                         }
                         eat = true;
                    }
                    else if (tb.ToolBarType == ToolBarButton.Type.EatReleasing)
                    {
                        if (EatReleasingGrid.Children.Count == 0)
                        {
                            EatReleasingGrid.Children.Add(new EatReleasingPanel());
                        }
                        else
                        {
                            GlobalReleaser.OnInitilizeGlobalReleaser();
                        }
                        eat = true;
                    }
                }

                // The sync poll runs only when an eating panel exists and ControlSettingsTime is
                // positive. The value is in seconds, so 3 gives 3000 ms.
                if (eat && Config.EatConfig.ControlSettingsTime > 0)
                {
                    checkWebSyncTaskTimer.Interval = Config.EatConfig.ControlSettingsTime * 1000;
                    checkWebSyncTaskTimer.Start();
                }

                // The warning window and its handlers are created once. Later calls skip this
                // block, so ShowMessageWindow and the gray background's MouseUp are never
                // subscribed twice.
                if (WarningWindowGrid.Children.Count == 0)
                {
                    WarningWindowGrid.Children.Add(new TerminalEat.WarningWindow());
                    TerminalEat.WarningWindow warningWin = WarningWindowGrid.Children.Count > 0 ? WarningWindowGrid.Children[0] as TerminalEat.WarningWindow : null;
                    if (warningWin != null)
                        warningWin.ShowMessageWindow += warningWin_ShowMessageWindow;

                    BackgroundGray.MouseUp += new MouseButtonEventHandler(BackgroundGray_MouseUp);
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                messageCollection.AddMessage(new Message("Pri inicializácii jednotlivých komponentov (dochádzkový terminál, jedálenské terminály, ...) nastala neočakávaná chyba.",
                    TraceEventType.Error, ErrorType.IllegitimacyError, ex));
                ShowErrorTriangel(messageCollection);
            }
        }

        /// <summary>
        /// A click on the gray background gives the non-default answer. WarningWindowCallAnswer
        /// treats this the same as any modal answer.
        /// </summary>
        void BackgroundGray_MouseUp(object sender, MouseButtonEventArgs e)
        {
            WarningWindowCallAnswer(false);
        }

        /// <summary>
        /// Records the new state and closes an open food detail so it cannot sit on top of the
        /// warning. The warning grid and its gray background appear only when show is true and the
        /// window is in an eating mode, because the entry-point and settings screens do not host
        /// this overlay.
        /// </summary>
        private void warningWin_ShowMessageWindow(bool show)
        {
            try
            {
                WarningWindowShowed = show;
                EatPanel eat = EatOrderingGrid.Children.Count > 0 ? EatOrderingGrid.Children[0] as EatPanel : null;
                TerminalEat.WarningWindow warningWin = WarningWindowGrid.Children.Count > 0 ? WarningWindowGrid.Children[0] as TerminalEat.WarningWindow : null;

                if (eat != null && warningWin != null && eat.foodDetail.Visibility == Visibility.Visible)
                {
                    eat.foodDetail.Visibility = Visibility.Hidden;
                    eat.warningBackground.Visibility = Visibility.Hidden;
                }

                WarningWindowGrid.Visibility = show && (WindowStatus == WindowStatus.EatOrdering || WindowStatus == WindowStatus.EatReleasing) ?
                    Visibility.Visible : Visibility.Hidden;
                BackgroundGray.Visibility = show && (WindowStatus == WindowStatus.EatOrdering || WindowStatus == WindowStatus.EatReleasing) ?
                    Visibility.Visible : Visibility.Hidden;
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                messageCollection.AddMessage(new Message("Pri zobrazení / skrytí okna s chybou nastala neočakávaná chyba.",
                    TraceEventType.Error, ErrorType.IllegitimacyError, ex));
                ShowErrorTriangel(messageCollection);
            }
        }

        /// <summary>
        /// Closes the food detail and its dimming background on the ordering panel, if the panel
        /// exists and the detail is showing.
        /// </summary>
        public void HideFoodDetailWin()
        {
            EatPanel eat = EatOrderingGrid.Children.Count > 0 ? EatOrderingGrid.Children[0] as EatPanel : null;
            if (eat != null && eat.foodDetail.Visibility == Visibility.Visible)
            {
                eat.foodDetail.Visibility = Visibility.Hidden;
                eat.warningBackground.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// A Win32 import used by the on-screen keyboard handler to bring the started process
        /// forward.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        /// <summary>
        /// Starts the program at Config.KeyboardOnScreenPath. Any failure is wrapped with the path
        /// it tried, and the outer handler shows it in an ExceptionMessageBox instead of the
        /// warning triangle.
        /// </summary>
        private void imgKeyboard_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                try
                {
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start(Config.KeyboardOnScreenPath);
                    SetForegroundWindow(proc.Handle);
                }
                catch (Exception ex)
                {
                    throw new Exception("Nepodarilo sa spustiť klávesnicu On Screen Keyboard pomocou súboru " + Config.KeyboardOnScreenPath, ex);
                }
            }
            catch (Exception ex)
            {
                ExceptionMessageBox emb = new ExceptionMessageBox(ex);
                emb.Show(null);
            }
        }

        /// <summary>
        /// Inicializuje ToolBarButtonsUp a nastavi ich viditelnost na ibrazovke
        /// </summary>
        public void InitializeToolBarButtonsUp()
        {
            // Rebuilds the top row from scratch, creating one button per visible configured entry
            // in Order, and keeps controlButtons in step with the panel's children. It then sets
            // the keyboard icon, recomputes the ribbon and registers the hotkey again. With no
            // buttons it opens the password screen, because settings are then the only screen left
            // to reach.
            try
            {
                controlButtons.Clear();
                stckPanelToolbarBtnsUp.Children.Clear();

                List<ToolBarButton> toolBarButtons = Config.AttendanceConfig.ToolBarCollection.Where(x => x.Visible).OrderBy(x => x.Order).ToList();

                foreach (ToolBarButton tb in toolBarButtons)
                {
                    ToolbarButtonUp buttonUp = new ToolbarButtonUp();
                    buttonUp.BtnToolBar = tb;
                    // A NaN width and height make the button size itself to its content.
                    buttonUp.Width = double.NaN;
                    buttonUp.Height = double.NaN;
                    // Entries without a shortcut keep the label's default content. ShowShortCuts
                    // then decides whether labels are visible at all.
                    if (buttonUp.BtnToolBar.ShortCut != Keys.None)
                    {
                        buttonUp.lblShortCut.Content = buttonUp.BtnToolBar.ShortCut.ToString();
                    }
                    stckPanelToolbarBtnsUp.Children.Add(buttonUp);
                    controlButtons.Add(buttonUp);
                }

                if (!Config.ShowKeyboard)
                {
                    imgKeyboard.Visibility = Visibility.Collapsed;
                }
                else
                {
                    imgKeyboard.Visibility = Visibility.Visible;
                }

                //Determines if the TopRibbon Should be shown

                ManageToolbarUpRibbon();
                // Unregistering first means the static HotKeyPressed event never gets this handler
                // twice, and the previous key is released before the new one is registered.
                UnregisterGlobalShortCut();
                RegisterGlobalShortCut();

                if (controlButtons.Count == 0)
                {
                    ShowPasswordWin();
                }

                // Goes through the property setter, so the label visibility of the new buttons and
                // GlobalEP's shortcut display match the saved setting.
                ShowShortCuts = Config.Style.ShowShorCuts;

            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                messageCollection.AddMessage(new Message("Pri inicializácii horného toolbaru nastala neočakávaná chyba.",
                    TraceEventType.Error, ErrorType.IllegitimacyError, ex));
                ShowErrorTriangel(messageCollection);
            }
        }

        /// <summary>
        /// Rozhodne o zobrazeni tlacidiel vo vrchnom role
        /// </summary>
        public void ManageToolbarUpRibbon()
        {
            // The ribbon is hidden only when all of these hold: there are no displayed messages
            // (or the triangle is turned off), there is at most one button and it is not
            // Attendance or Informator, the keyboard icon is off, and auto-hide is on. For
            // example, a single EatOrdering button with no errors, no keyboard and auto-hide on
            // lets the panel take the full height.
            bool showRibbon = true;

            if (messageCollection.Count > 0 && Config.ShowWarningTriangel)
            {
                showRibbon = true;
            }
            else
                if (controlButtons.Count > 1)
                {
                    showRibbon = true;
                }
                else
                    if (controlButtons.Any(x => x.BtnToolBar.ToolBarType == ToolBarButton.Type.Attendance ||
                        x.BtnToolBar.ToolBarType == ToolBarButton.Type.Informator))
                    {
                        showRibbon = true;
                    }
                    else
                    { 
                        showRibbon = false; 
                    }

            if (Config.ShowKeyboard)
                showRibbon = true;
            
            if (!Config.AutoHideToolbarUpRibbon)
                showRibbon = true;

            // The layout is changed only when the decision differs from the last one. A null
            // state, set by InitializeWindowChildren, always counts as a change.
            if (showRibbonLastState != null && showRibbonLastState == showRibbon)
                return;

            showRibbonLastState = showRibbon;

            // With the ribbon shown, the panels and the gray background sit in row 1 under the
            // toolbar. Hidden, they start at row 0 and span two rows, covering the toolbar's
            // space.
            if (showRibbon)
            {
                Grid.SetRowSpan(EntryPointGrid, 1);
                Grid.SetRow(EntryPointGrid, 1);
                Grid.SetRowSpan(EatOrderingGrid, 1);
                Grid.SetRow(EatOrderingGrid, 1);
                Grid.SetRowSpan(EatReleasingGrid, 1);
                Grid.SetRow(EatReleasingGrid, 1);
                Grid.SetRowSpan(BackgroundGray, 1);
                Grid.SetRow(BackgroundGray, 1);

            }
            else
            {
                Grid.SetRowSpan(EntryPointGrid, 2);
                Grid.SetRow(EntryPointGrid, 0);
                Grid.SetRowSpan(EatOrderingGrid, 2);
                Grid.SetRow(EatOrderingGrid, 0);
                Grid.SetRowSpan(EatReleasingGrid, 2);
                Grid.SetRow(EatReleasingGrid, 0);
                Grid.SetRowSpan(BackgroundGray, 2);
                Grid.SetRow(BackgroundGray, 0);
            }
        }

        /// <summary>
        /// Event ktory zachyti Enter pri stlaceni v txtPasword
        /// </summary>
        private void txtPassword_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the password box submits it, just like the login button.
            if (e.Key == Key.Return)
            {
                RunConfiguration();
            }
        }

        /// <summary>
        /// pri kliknuti na btnLogin sa otvori okno nastavenia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The mouse path to RunConfiguration, the same as pressing Enter in the password box.
            RunConfiguration();
        }

        /// <summary>
        /// Funkcia pre refresh okna terminalu
        /// </summary>
        public void RestartDisplay()
        {
            #region inicializacia globalnych premennych

            // The public name used for a refresh. All the work is in SetDisplay.
            SetDisplay();
            #endregion
        }

        /// <summary>
        /// Repeats the Loaded sequence without attaching handlers again, then reapplies the window
        /// style. LoadButton messages are cleared before the rebuild. LoadSound messages are
        /// cleared at the end, which also removes any that SetSounds added during this call.
        /// </summary>
        public void SetDisplay()
        {
            ///Chyby pri inicializácii tlačidiel vrchného toolbaru.
            messageCollection.DeleteMessages(ErrorType.LoadButton);

            SetSounds();
            InitializeWindowChildren();
            InitializeToolBarButtonsUp();
            ShowDefaultToolBarButtonUp();

            // nastavenie okna terminalu
            SetWindowStyle();

            messageCollection.DeleteMessages(ErrorType.LoadSound);
        }

        /// <summary>
        /// Funkcia, ktora overi heslo a nasledne okryje okno na nastavenie
        /// </summary>
        public void RunConfiguration()
        {
            // A correct password first returns the toolbar to its default button, so leaving
            // settings lands on the default screen. It then raises ShowSettings, which needs a
            // subscriber. A wrong password selects the typed text for retyping and plays the
            // password control's "ShowInfoMessage" storyboard. FindResource throws if that
            // resource is missing.
            if (Config.Password.VerifiPassword(passwordWin.txtPassword.Password))
            {
                ShowDefaultToolBarButtonUp();
                ShowSettings();
                this.Focus();
            }
            else
            {
                passwordWin.txtPassword.SelectAll();
                passwordWin.lblInfo.Content = "Nesprávne heslo.";
                //Informácia nesprávne heslo
                Storyboard infoStb = (Storyboard)passwordWin.FindResource("ShowInfoMessage");
                passwordWin.BeginStoryboard(infoStb);
            }
        }

        /// <summary>
        /// Nastavi texty horne ToolBarButtonsUp, tzn vrati pôvodny text
        /// </summary>
        public void ShowDefaultToolBarButtonUpTexts()
        {
            // Restores every button label to its configured name, undoing labels such as the
            // logout text set by SetToolbarUpText.
            foreach (ToolbarButtonUp t in controlButtons)
            {
                t.Label.Content = t.BtnToolBar.Name;
            }
        }

        /// <summary>
        /// Nastavi je privodny stav horne ToolBarButtonsUp
        /// </summary>
        public void ShowDefaultToolBarButtonUp()
        {
            // Chooses the default button: the first one marked IsDefault, or the only button when
            // there is just one, or else the first button. If that button is already selected,
            // nothing happens, so its click side effects are not repeated. Otherwise it is
            // selected and clicked. With no buttons the method ends with only the labels reset.
            ToolbarButtonUp buttonSelected = controlButtons.Where(x => x.Selected).FirstOrDefault();

            ShowDefaultToolBarButtonUpTexts();

            foreach (ToolbarButtonUp t in controlButtons)
            {
                if (t.BtnToolBar.IsDefault || controlButtons.Count == 1)
                {
                    if (buttonSelected != null && buttonSelected == t)
                        return;
                    controlButtons.DeselectAll();
                    t.Selected = true;
                    controlButtons_Click(t);
                    return;
                }
            }

            // ak nema default nastaveny, tak prvy bude default
            foreach (ToolbarButtonUp t in controlButtons)
            {
                if (buttonSelected != null && buttonSelected == t)
                    return;
                controlButtons.DeselectAll();
                t.Selected = true;
                controlButtons_Click(t);
                return;
            }
        }
        #region nastavenie spolocnych udalosti pri tlaceni, scanovani na oknach
        public void ShowPasswordWin()
        {
            // Answers any warning and hides the overlay, because the settings screen does not host
            // it. It then enters Settings status, hides all three panels and clears and focuses
            // the password box.
            GlobalMidelin.EventStopwatch.AddEvent("Show password win");

            WarningWindowCallAnswer(true);
            HideFoodDetailWin();

            if (WarningWindowShowed)
            {
                BackgroundGray.Visibility = Visibility.Hidden;
                WarningWindowGrid.Visibility = Visibility.Hidden;
            }

            windowStatus = WindowStatus.Settings;
            EntryPointGrid.Visibility = Visibility.Hidden;
            EatOrderingGrid.Visibility = Visibility.Hidden;
            EatReleasingGrid.Visibility = Visibility.Hidden;
            passwordWin.txtPassword.Password = "";
            passwordWin.Focus();
            passwordWin.txtPassword.Focus();
            passwordWin.txtPassword.SelectAll();
        }

        public void ShowEatReleasing()
        {
            // Any warning is answered first. If one is still reported as shown, its overlay is
            // kept visible over the releasing panel.
            WarningWindowCallAnswer(true);
            HideFoodDetailWin();

            if (WarningWindowShowed)
            {
                BackgroundGray.Visibility = Visibility.Visible;
                WarningWindowGrid.Visibility = Visibility.Visible;
            }

            EntryPointGrid.Visibility = Visibility.Hidden;
            EatOrderingGrid.Visibility = Visibility.Hidden;
            windowStatus = WindowStatus.EatReleasing;
            EatReleasingGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unlike releasing, an open warning is not answered here; it is only re-shown over the
        /// ordering panel. The idleness timer is restarted so the ordering session starts from
        /// zero.
        /// </summary>
        public void ShowEatOrdering()
        {
            if (WarningWindowShowed)
            {
                BackgroundGray.Visibility = Visibility.Visible;
                WarningWindowGrid.Visibility = Visibility.Visible;
            }

            EntryPointGrid.Visibility = Visibility.Hidden;
            EatReleasingGrid.Visibility = Visibility.Hidden;
            windowStatus = WindowStatus.EatOrdering;
            EatOrderingGrid.Visibility = Visibility.Visible;
            GlobalMidelin.ReStartTimerIdleness();
        }

        public void ShowReadingInformAttendScreen(ToolbarButtonUp toolbarButtonUp)
        {
            // When nobody is logged in, the ordering panel is refreshed so it is idle if the user
            // switches to it later. The eating overlay is hidden, because the entry-point panel
            // does not host it. GlobalEP then decides what the panel shows for the clicked button.
            if (GlobalEP.WebState == ZENVEREN.Classes.Manager.WebState.Elementary && GlobalMidelin.LogedUser == null)
            {
                if (controlButtons.Any(x => x.BtnToolBar.Visible && x.BtnToolBar.ToolBarType == ToolBarButton.Type.EatOrdering))
                {
                    GlobalMidelin.RefreshEatPanel(false, true, false);
                }
            }

            if (WarningWindowShowed)
            {
                BackgroundGray.Visibility = Visibility.Hidden;
                WarningWindowGrid.Visibility = Visibility.Hidden;
            }

            EntryPointGrid.Visibility = Visibility.Visible;
            EatOrderingGrid.Visibility = Visibility.Hidden;
            EatReleasingGrid.Visibility = Visibility.Hidden;

            GlobalEP.OnShowWindow(toolbarButtonUp);
        }

        #region zvuky
        public void SetSounds()
        {
            // Each field becomes null when no sound path is configured or loading fails. PlaySound
            // skips null storyboards in both sound modes.
            sbPressButton = GetMediaTimeLine(SoundType.PressButton);
            sbReadingError = GetMediaTimeLine(SoundType.ReadingError);
            sbReadingOk = GetMediaTimeLine(SoundType.ReadingOk);
            sbReadingWarning = GetMediaTimeLine(SoundType.ReadingWarning);
        }

        public Storyboard GetMediaTimeLine(SoundType soundType)
        {
            try
            {
                // An empty path means the sound is off and gives null with no message. FileInfo
                // turns a relative path into a full path against the current directory, which the
                // Uri constructor needs to build an absolute file URI.
                string soundPath = Config.GetSoundPath(soundType);

                if (soundPath == "") return null;

                Storyboard sbRet = null;

                FileInfo fi = new FileInfo(soundPath);
                soundPath = fi.FullName;
                MediaTimeline mediaTime = new MediaTimeline(new Uri(soundPath));
                // The timeline targets the element by name. Storyboard.Begin(this) in PlaySound
                // looks mElement up in the window's name scope.
                Storyboard.SetTargetName(mediaTime, "mElement");
                sbRet = new Storyboard();
                sbRet.Children.Add(mediaTime);
                return sbRet;
            }
            catch (Exception ex)
            {
                // A load failure becomes a Warning with ErrorType.LoadSound. The caller gets null,
                // and the other sounds still load.
                traceSource.TraceData(TraceEventType.Warning, 0, ex);

                messageCollection.AddMessage(new Message(ex.Message,
                    TraceEventType.Warning, ErrorType.LoadSound, ex));
                return null;
            }
        }

        public void ShowText(string text, TraceEventType textType)
        {
            try
            {
                // The text goes to the panel of the current mode. In Settings status nothing is
                // shown. A failure is traced and rethrown with a wrapping message, so callers see
                // an exception.
                if (WindowStatus == ZENVEREN.ConfigEPTE.WindowStatus.EntryPoint)
                    GlobalEP.OnShowText(new ShowTextEventArgs() { Message = text, TextType = textType });
                else if (WindowStatus == WindowStatus.EatOrdering)
                    GlobalMidelin.OnShowText(new ShowTextEventArgs() { Message = text, TextType = textType });
                else if (WindowStatus == WindowStatus.EatReleasing)
                    GlobalReleaser.OnShowText(new ShowTextEventArgs() { Message = text, TextType = textType });
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                throw new Exception("Nepodarilo sa zobraziť správu pri snímaní.", ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Funkcia pre refreshovanie/zobrazenie okna terminalu
        /// </summary>
        public void ShowDisplay()
        {
            // Does nothing if the window is already loaded. Otherwise it applies the saved style
            // and opens the window modally, so the caller waits here until the window closes.
            if (!this.IsLoaded)
            {
                SetWindowStyle();
                ShowDialog();
            }
        }
        #region pracu s klavesovymni skratkami

        public void RegisterGlobalShortCut()
        {
            // With Shortcut.None there is nothing to register and the triangle is not refreshed.
            // The WinForms Shortcut values are Keys combinations, which is why the cast to Keys
            // works. Success subscribes the static HotKeyPressed event and clears earlier ShortCut
            // messages. Failure adds a warning, and the triangle is refreshed either way.
            if (Config.GlobalShortCut != Shortcut.None)
            {
                ///zaregistrovanie klavesovej skratky
                bool registered = hotKey.RegisterHotkey((Keys)Config.GlobalShortCut);

                if (!registered)
                {
                    messageCollection.AddMessage(new Message("Klavesovú skratku sa nepodarilo registrovať.",
                        TraceEventType.Warning, ErrorType.ShortCut, new Exception()));
                }
                else
                {
                    Tools.Sys.HotKey.HotKeyPressed += HotKey_HotKeyPressed;
                    messageCollection.DeleteMessages(ErrorType.ShortCut);
                }
                ShowErrorTriangel(messageCollection);
            }
        }

        public void UnregisterGlobalShortCut()
        {
            // Removing the handler from the static event before unregistering keeps it at a single
            // subscription across rebuilds.
            Tools.Sys.HotKey.HotKeyPressed -= HotKey_HotKeyPressed;
            hotKey.UnregisterHotKey();
        }
        /// <summary>
        /// Udalost co sa spusti, ked je stlacena klavesova skratka
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HotKey_HotKeyPressed(object sender, HotKey.HotKeyPressedEventArgs e)
        {
            // The hotkey toggles visibility. Normal or Maximized becomes Minimized, and Minimized
            // becomes Normal, not the earlier maximized state.
            if (e.Shortcut == (Keys)Config.GlobalShortCut)
            {
                if (WindowState == System.Windows.WindowState.Normal || WindowState == System.Windows.WindowState.Maximized)
                {
                    WindowState = System.Windows.WindowState.Minimized;
                }
                else
                {
                    if (WindowState == System.Windows.WindowState.Minimized)
                    {
                        WindowState = System.Windows.WindowState.Normal;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// metoda obsluzi warningTriangel
        /// nepotrebne sledovat nic okrem warningTriangel
        /// </summary>
        /// <param name="mCollection"></param>
        public void ShowErrorTriangel(MessageCollection mCollection)
        {
            // Can be called from any thread. Off the UI thread it calls itself again synchronously
            // through the triangle's dispatcher. An empty collection hides the triangle but keeps
            // the current messageCollection reference. A non-empty one replaces messageCollection
            // and shows the triangle when ShowWarningTriangel is on. The first Critical message is
            // sent to GlobalEP as text with Time -1. Exceptions are traced and not passed to the
            // caller.
            try
            {
                if (WarningTriangel.Dispatcher.CheckAccess())
                {
                    try
                    {
                        
                        if (mCollection.Count == 0)
                        {
                            WarningTriangel.Visibility = Visibility.Hidden;
                            // The ribbon decision depends on the message count, so it is
                            // recomputed every time the triangle changes.
                            ManageToolbarUpRibbon();
                            return;
                        }
                        messageCollection = mCollection;

                        WarningTriangel.Visibility = Visibility.Hidden;
                        if (
                            messageCollection.Count > 0
                            && Config != null && Config.ShowWarningTriangel
                        )
                        {
                            WarningTriangel.Visibility = Visibility.Visible;

                            //Chyby mozeme posielat aj na jedalnom terminali
                            foreach (Message m in messageCollection)
                            {
                                if (m.MessageType == TraceEventType.Critical)
                                {
                                    GlobalEP.OnShowText(new ShowTextEventArgs() { Message = m.ErrorType.GetDescription(), TextType = TraceEventType.Critical, Time = -1 });
                                    break;
                                }
                            }
                        }

                        ManageToolbarUpRibbon();
                        return;
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceData(
                            TraceEventType.Error, 0,
                            ex, new StackTrace().ToString());
                        throw ex;
                    }
                }

                WarningTriangel.Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                    new ShowErrorHandler(ShowErrorTriangel),
                    mCollection);

                return;
            }
            catch (Exception ex)
            {
                traceSource.TraceData(
                    TraceEventType.Error, 0,
                    ex, new StackTrace().ToString());

                return;
            }
        }

        /// <summary>
        /// Lets ShowErrorTriangel re-invoke itself through Dispatcher.Invoke with the collection as
        /// its argument.
        /// </summary>
        private delegate void ShowErrorHandler(MessageCollection mCollection);

        /// <summary>
        /// metoda obsluzi zvuk
        /// </summary>
        /// <param name="soundType">zvuk ktory sa ma prehrat</param>
        public void PlaySound(SoundType soundType)
        {
            // Can be called from any thread. Off the UI thread it is moved to the window's
            // dispatcher with a synchronous Invoke. In beep mode the storyboard still acts as the
            // switch, so a sound type with no configured file stays silent. The configured beep
            // string is played instead of the media. Playback errors become LoadSound warnings
            // without refreshing the triangle.
            try
            {
                if (this.Dispatcher.CheckAccess())
                {
                    try
                    {
                        if (Config.SoundBeep)
                        {
                            if (soundType == SoundType.PressButton && sbPressButton != null)
                            {
                                Beep(Config.SoundPressButtonStr);
                            }
                            else
                                if (soundType == SoundType.ReadingError && sbReadingError != null)
                                {
                                    Beep(Config.SoundReadingErrorStr);
                                }
                                else
                                    if (soundType == SoundType.ReadingWarning && sbReadingWarning != null)
                                    {
                                        Beep(Config.SoundWarningStr);
                                    }
                                    else
                                        if (soundType == SoundType.ReadingOk && sbReadingOk != null)
                                        {
                                            Beep(Config.SoundReadingOkStr);
                                        }
                        }
                        else
                        {
                            if (soundType == SoundType.PressButton && sbPressButton != null)
                            {
                                // Begin(this) resolves the "mElement" target in the window's name
                                // scope and plays the file through that element.
                                sbPressButton.Begin(this);
                            }
                            else
                                if (soundType == SoundType.ReadingError && sbReadingError != null)
                                {
                                    sbReadingError.Begin(this);
                                }
                                else
                                    if (soundType == SoundType.ReadingWarning && sbReadingWarning != null)
                                    {
                                        sbReadingWarning.Begin(this);
                                    }
                                    else
                                        if (soundType == SoundType.ReadingOk && sbReadingOk != null)
                                        {
                                            sbReadingOk.Begin(this);
                                        }
                        }
                    }
                    catch (Exception ex)
                    {
                        traceSource.TraceData(TraceEventType.Warning, 0, ex);

                        messageCollection.AddMessage(new Message(ex.Message,
                            TraceEventType.Warning, ErrorType.LoadSound, ex));
                    }
                    return;
                }

                this.Dispatcher.Invoke(DispatcherPriority.Normal, new PlaySoundHandler(
                    PlaySound), soundType);
                return;
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                return;
            }
        }
        #region zvuky v aplikacii

        public void Beep(string beep)
        {
            // Each beep sequence runs on its own thread, because Console.Beep and the pauses block
            // and would otherwise freeze the UI. A new Thread is a foreground thread by default,
            // so the process waits for a running sequence to finish.
            Thread soundThread = new Thread(RunBeep);
            soundThread.Start(beep);
        }

        /// <summary>
        /// Splits the beep string on any of the listed separators and keeps the parts that parse as
        /// integers. The result is read as frequency and duration pairs, and a trailing unpaired
        /// value is dropped. For example, "800,200;0,100;1000,300" beeps at 800 Hz for 200 ms,
        /// pauses 100 ms, then beeps at 1000 Hz for 300 ms. The first exception ends the sequence
        /// and is traced as a warning.
        /// </summary>
        public static void RunBeep(object beepObj)
        {
            try
            {
                if (beepObj == null) return;

                string beep = beepObj.ToString();

                if (string.IsNullOrEmpty(beep)) return;

                // Parts that fail to parse are dropped before pairing, which shifts the later
                // values. For example, "800,abc,200,100" becomes [800, 200, 100] and, after the
                // odd value is trimmed, a single 800 Hz, 200 ms beep.
                List<int> beeps = beep.Split(new char[] { ',', '-', ';', '.', ':', '/', '_' },
                   StringSplitOptions.RemoveEmptyEntries).Select(x => GlobalMidelin.ToInt(x.TrimOrEmpty())).Where(x => x != null).Select(x => x.Value).ToList();

                if (beeps.Count % 2 != 0)
                {
                    beeps.RemoveAt(beeps.Count - 1);
                }

                for (int i = 0; i < beeps.Count; i += 2)
                {
                    int myFrequency = beeps[i];
                    int myDuration = beeps[i + 1];

                    // A frequency from 2 to 39 or above 37000 is replaced by 2000. For example,
                    // 50000 becomes 2000.
                    if (myFrequency > 1)
                    {
                        if (myFrequency < 40 || myFrequency > 37000)
                            myFrequency = 2000;
                    }

                    if (myDuration < 0)
                        myDuration = 0;

                    // A frequency of zero or less means silence. The pair becomes a pause of its
                    // duration, and a zero duration does nothing.
                    if (myFrequency <= 0)
                    {
                        if (myDuration > 0)
                        {
                            Thread.Sleep(myDuration);
                        }
                    }
                    else
                    {
                        Console.Beep(myFrequency, myDuration);
                    }
                }
            }
            catch (Exception ex)
            {
                traceSource.TraceData(TraceEventType.Warning, 0, ex);
            }
        }
        #endregion
        #endregion
    }
}
