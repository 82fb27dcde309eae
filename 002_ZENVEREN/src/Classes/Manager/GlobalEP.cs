/*
 * Static hub for an attendance terminal. It holds state shared across the app: the function and
 * extension button collections, the repair flag, the last card read, the transfer manager and
 * login state. It also exposes static events that the UI subscribes to and raises through
 * null-checked On* wrappers. OnInitilizeGlobalEP first requires a visible Reading toolbar. It then
 * calls Initialize, which builds the extension buttons and starts import and export work once
 * SqlCe is initialized. OnCodeSubscribe handles each read code: it either forwards it as a web
 * login or validates the card and then inserts or repairs an attendance record. In both paths it
 * reports results through ShowText, PlaySound and the message collection.
 */
using DataTransfer.Classes.Data;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE.Readers;
using ZENVEREN.Classes.Data;
using ZENVEREN.TerminalEPTE;
using Microsoft.NetEnterpriseServers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Messages = ZENVEREN.ConfigEPTE.Messages;
using Record = ZENVEREN.Classes.Data.Record;

namespace ZENVEREN.Classes.Manager
{
    public class GlobalEP
    {
        /// <summary>
        /// The selected button here supplies the reason, text and direction for readers that have
        /// no fixed reason or direction; GetFunction and GetDirection read it.
        /// </summary>
        static private TerminalEPTE.CollectionFunctionB functionButtons = new TerminalEPTE.CollectionFunctionB();
        public static TerminalEPTE.CollectionFunctionB FunctionButtons
        {
            get { return functionButtons; }
            set { functionButtons = value; }
        }

        /// <summary>
        /// Cleared and rebuilt by Initialize only when the chosen toolbar is of type Reading; other
        /// toolbar types leave it as it was.
        /// </summary>
        static private TerminalEPTE.CollectionExtenededB extensionButtons = new CollectionExtenededB();
        public static TerminalEPTE.CollectionExtenededB ExtensionButtons
        {
            get { return extensionButtons; }
            set { extensionButtons = value; }
        }

        /// <summary>
        /// When true, OnCodeSubscribe updates the latest record for the code instead of inserting
        /// one, skips the repeat-read guard, and afterwards raises DeselectRepairBtn rather than
        /// updating LastCardCode.
        /// </summary>
        static bool isRepair = false;
        public static bool IsRepair
        {
            get { return isRepair; }
            set { isRepair = value; }
        }

        /// <summary>
        /// Together with LastCardCodeTime, this drives the repeat-read guard; an empty value
        /// disables the guard regardless of the stored time.
        /// </summary>
        static string lastCardCode = "";
        public static string LastCardCode
        {
            get { return lastCardCode; }
            set { lastCardCode = value; }
        }

        static DateTime lastCardCodeTime = DateTime.MinValue;
        public static DateTime LastCardCodeTime
        {
            get { return lastCardCodeTime; }
            set { lastCardCodeTime = value; }
        }

        /// <summary>
        /// Created by Initialize only once SqlCe is initialized and then reused on later calls;
        /// until then it stays null, and every caller in this class checks for that.
        /// </summary>
        static TransferManager tMan = null;
        public static TransferManager TMan
        {
            get { return tMan; }
            set { tMan = value; }
        }

        static WebState webState = WebState.Elementary;
        public static WebState WebState
        {
            get { return GlobalEP.webState; }
            set { GlobalEP.webState = value; }
        }

        static string logedCode = "";
        public static string LogedCode
        {
            get { return logedCode; }
            set { logedCode = value; }
        }

        static bool identifiedToInformator = false;
        public static bool IdentifiedToInformator
        {
            get { return identifiedToInformator; }
            set { identifiedToInformator = value; }
        }

        // Události
        public delegate void GlobalEPInitializedEventHandler();
        /// <summary>
        /// Raised only from OnInitilizeGlobalEP, and only after Initialize has returned true.
        /// </summary>
        public static event GlobalEPInitializedEventHandler GlobalEPInitialized;

        public delegate void PlaySoundEventHandler(SoundType soundType);
        public static event PlaySoundEventHandler PlaySound;

        public delegate void ShowTextEventHandler(Midelin.ShowTextEventArgs e);
        public static event ShowTextEventHandler ShowText;

        public delegate void DeselectRepairBtnEventHandler();
        public static event DeselectRepairBtnEventHandler DeselectRepairBtn;

        public delegate void ShowWindowEventHandler(ToolbarButtonUp toolbarButtonUp);
        public static event ShowWindowEventHandler ShowWindow;

        public delegate void WebLogoutEventHandler();
        public static event WebLogoutEventHandler WebLogout;

        public delegate void WebLoginEventHandler(string code);
        public static event WebLoginEventHandler WebLogin;

        public delegate void ShowDefaultToolBarEventHandler();
        public static event ShowDefaultToolBarEventHandler ShowDefaultToolBar;

        public delegate void ShowShortcutsEventHandler();
        public static event ShowShortcutsEventHandler ShowShortcuts;

        public delegate void KeyUpEventHandler(KeyEventArgs e);
        public static event KeyUpEventHandler KeyUp;

        public delegate void EPTouchedEventHandler();
        public static event EPTouchedEventHandler EPTouched;

        /// <summary>
        /// Runs the startup checks before Initialize; every exit, including early returns, still
        /// records the end event in the finally block.
        /// </summary>
        public static void OnInitilizeGlobalEP()
        {
            try
            {
                Midelin.GlobalMidelin.EventStopwatch.AddEvent("GlobalEP - initialize");

                // Clears earlier initialization and illegitimacy messages so that only problems
                // from this attempt remain queued.
                Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.InitializeGlobalEP);
                Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.IllegitimacyError);

                // Without a visible Reading toolbar, nothing is initialized; the currently queued
                // messages are shown and the method returns.
                if (!Manager.Config.AttendanceConfig.ToolBarCollection.Any(
                    x => x.ToolBarType== ToolBarButton.Type.Reading && x.Visible))
                {
                    Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.InitializeGlobalEP);
                    Manager.MManS.ShowErrorMessages();
                    return;
                }

                if (!GlobalEP.Initialize())
                {
                    // ShowText is raised directly here, so a Critical message reaches the UI in
                    // addition to whatever Initialize queued.
                    ShowText(new Midelin.ShowTextEventArgs{
                        Message = "Nepodarilo sa inicializovať globálny komponent pre dochádzkový terminál.",
                        TextType = System.Diagnostics.TraceEventType.Critical,
                        Time = -1});
                    return;
                }               
                if (GlobalEPInitialized != null)
                    GlobalEPInitialized();
            }
            catch (Exception e)
            {
                // Unexpected failures are traced and queued as InitializeGlobalEP messages, then
                // displayed by ShowErrorMessages after the finally block.
                Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, e);
                Manager.MManS.messageCollection.AddMessage(new Message("Pri inicializacií globálneho komponentu dochádzkového terminálu nastala neočakávaná chyba (" + e.Message + ").",
                    System.Diagnostics.TraceEventType.Error, Messages.ErrorType.InitializeGlobalEP, e));
            }
            finally
            {
                Midelin.GlobalMidelin.EventStopwatch.AddEvent("GlobalEP - initialize end");
            }

            Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// This and the following On* methods raise their event only when it has at least one
        /// subscriber, so calls before the UI subscribes do nothing.
        /// </summary>
        public static void OnPlaySound(SoundType soundType)
        {
            if (PlaySound != null)
                PlaySound(soundType);
        }

        public static void OnShowText(Midelin.ShowTextEventArgs e)
        {
            if (ShowText != null)
                ShowText(e);
        }

        public static void OnShowWindow(ToolbarButtonUp toolbarButtonUp)
        {
            if (ShowWindow != null)
                ShowWindow(toolbarButtonUp);
        }

        public static void OnWebLogout()
        {
            if (WebLogout != null)
                WebLogout();
        }
        
        public static void OnShowDefaultToolBar()
        {
            if (ShowDefaultToolBar != null)
                ShowDefaultToolBar();
        }

        public static void OnShowShortcuts()
        {
            if (ShowShortcuts != null)
                ShowShortcuts();
        }

        public static void OnKeyUp(KeyEventArgs e)
        {
            if (KeyUp != null)
                KeyUp(e);
        }

        public static void OnEPTouched()
        {
            if (EPTouched != null)
                EPTouched();
        }

        /// <summary>
        /// Returns false when no suitable toolbar exists or an exception occurs; in the exception
        /// case the error is queued and shown first.
        /// </summary>
        public static bool Initialize()
        {
            try
            {
                Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.InitializeGlobalEP);

                // Takes the first visible toolbar, in collection order, of type Reading,
                // Informator or Attendance; only a Reading toolbar triggers the button rebuild
                // below.
                ToolBarButton toolbar = Manager.Config.AttendanceConfig.ToolBarCollection.Where(
                    x => (x.ToolBarType == ToolBarButton.Type.Reading
                        || x.ToolBarType == ToolBarButton.Type.Informator
                        || x.ToolBarType== ToolBarButton.Type.Attendance) && x.Visible).FirstOrDefault();
                if (toolbar == null)
                {
                    return false;
                }

                if (toolbar.ToolBarType == ToolBarButton.Type.Reading)
                {                    
                    ExtensionButtons.Clear();
                    // The toolbar's Setting is treated as a collection of child buttons; visible
                    // ones are ordered by Order, highest first, so orders 1, 3, 2 become 3, 2, 1.
                    List<ToolBarButton> extButtons = ((ToolBarButtonCollection)toolbar.Setting).Where(x => x.Visible).OrderByDescending(x => x.Order).ToList();
                    foreach (ToolBarButton buttonTB in extButtons)
                    {                        
                        ToolbarButton tb = new ToolbarButton();
                        tb.BtnToolBar = buttonTB;
                        if (tb.BtnToolBar.ShortCut != System.Windows.Forms.Keys.None)
                            tb.lblShortCut.Content = tb.BtnToolBar.ShortCut.ToString();
                        tb.Visibility = System.Windows.Visibility.Visible;
                        // NaN height and width leave each button sized by layout instead of fixed
                        // values.
                        tb.Height = double.NaN;
                        tb.Width = double.NaN;
                        ExtensionButtons.Add(tb);
                    }
                    // With one or no extension button, every button in the collection is
                    // collapsed.
                    if (ExtensionButtons.Count <= 1)
                    {
                        foreach (ToolbarButton tb in extensionButtons)
                            tb.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }

                if (Manager.SqlCe.Initialized)
                {
                    if (TMan == null)
                        TMan = new TransferManager();
                }
                if (Manager.SqlCe.Initialized && TMan != null)
                {
                    Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.StartImportExport);                  
                    // Exceptions from StartTimers are swallowed, so the export and import checks
                    // below still run.
                    try
                    {
                        if (TMan != null)
                            TMan.StartTimers(Manager.MManS);
                    }
                    catch (Exception)
                    {
                    }
                    // Export starts when auto or early export is enabled and either time is
                    // positive; the positive time need not belong to the enabled option.
                    if (Manager.Config.AttendanceConfig.SetAutoExport || Manager.Config.AttendanceConfig.SetEarlyExport)
                    {
                        if (Manager.Config.AttendanceConfig.TimeAutoExport > 0 || Manager.Config.AttendanceConfig.TimeEarlyExport > 0)
                            TransferManager.StartThrExport(new object());
                    }
                    int cardsCnt = 0;
                    // The card count arrives as a string; an unparsable value counts as zero,
                    // which forces an import when auto import is on.
                    if (!int.TryParse(Manager.SqlCe.GetCardsCount(), out cardsCnt))
                        cardsCnt = 0;
                    // Import also runs when the last import is older than TimeAutoImport seconds;
                    // with a last import at 10:00 and 3600 seconds, it runs on any initialization
                    // after 11:00.
                    if (Manager.Config.AttendanceConfig.SetAutoImport)
                        if (cardsCnt == 0 || Manager.Config.Style.LastCardsImport.AddSeconds(Manager.Config.AttendanceConfig.TimeAutoImport) < DateTime.Now)
                            TransferManager.StartThrImport(new object());
                }
                // Reached even when SqlCe is not initialized or the toolbar is not of type
                // Reading; in those cases no transfer work is started.
                return true;
            }
            catch (Exception e)
            {
                Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, e);
                Manager.MManS.messageCollection.AddMessage(new Message("Pri inicializacií globálneho komponentu dochádzkového terminálu nastala neočakávaná chyba (" + e.Message + ").",
                    System.Diagnostics.TraceEventType.Error, Messages.ErrorType.InitializeGlobalEP, e));
            }

            // Only reached after an exception; the successful path returns above.
            Manager.MManS.ShowErrorMessages();
            return false;
        }

        /// <summary>
        /// The exception message becomes the on-screen warning through OnCodeSubscribe's outer
        /// catch when no function button is selected.
        /// </summary>
        public static Button GetFunction()
        {
            if (FunctionButtons.GetSelectedButton() == null)
                throw new Exception("Zvolte funkciu!");

            return functionButtons.GetSelectedButton().Button;
        }

        public static Direction GetDirection()
        {
            if (FunctionButtons.GetSelectedButton() == null)
                throw new Exception("Zvolte smer!");

            return functionButtons.GetSelectedButton().Button.Direction;
        }

        /// <summary>
        /// Handles one read code end to end; the outer catch turns validation exceptions into a
        /// warning text plus an error sound.
        /// </summary>
        public static void OnCodeSubscribe(object sender, ReadCodeEventArgs e)
        {
            try
            {
                Midelin.GlobalMidelin.EventStopwatch.AddEvent("GlobalEP - subscribe code");
                // EPTouched is raised for every read, before the window check and all validation.
                OnEPTouched();

                // In the Attendance and Informator windows, the code acts as a web login and no
                // record is written.
                if (Manager.MainWindow.WindowStatus == ConfigEPTE.WindowStatus.Attendance
                    || Manager.MainWindow.WindowStatus == ConfigEPTE.WindowStatus.Informator)
                {
                    if (WebLogin != null)
                        WebLogin(e.Code);
                    return;
                }

                Record rc = new Record();
                rc.Code = e.Code;
                // Repeat-read guard example: with InsensitiveTime 10 and the same card read 4.7 s
                // after the last record, 5.3 s remain, so the message shows (int)5.3 + 1 = 6 s.
                if (!GlobalEP.IsRepair && Manager.Config.AttendanceConfig.InsensitiveTime > 0 
                    && !string.IsNullOrEmpty(GlobalEP.LastCardCode) 
                    && GlobalEP.LastCardCode == e.Code
                    && DateTime.Now - GlobalEP.LastCardCodeTime 
                        <= TimeSpan.FromSeconds(Manager.Config.AttendanceConfig.InsensitiveTime))
                {
                    GlobalEP.OnPlaySound(SoundType.ReadingError);
                    GlobalEP.OnShowText(new Midelin.ShowTextEventArgs{
                        Message = "Rovnaká karta, záznam možno pridať až o "
                            + ((int)(GlobalEP.LastCardCodeTime 
                                + TimeSpan.FromSeconds(Manager.Config.AttendanceConfig.InsensitiveTime)
                                - DateTime.Now).TotalSeconds + 1) +"s.", 
                        TextType = System.Diagnostics.TraceEventType.Warning});
                    return;
                }

                GlobalEP.OnShowText(new Midelin.ShowTextEventArgs {Message = "Hľadám kartu..."});
                // The result stays SubscribeUnknownCard if an exception is thrown before the card
                // checks complete.
                e.SubscribeResult = SubscribeCodeOperationResultType.SubscribeUnknownCard;

                string name = "";
                ConfigEPTE.Button btn;
                
                Card card = Manager.SqlCe.GetCardByCode(e.Code);
                string readName = "";
                // An unknown card is rejected with an access message unless CheckingCard is true;
                // when accepted, it is labelled as unknown below.
                if (card == null && !Manager.Config.AttendanceConfig.CheckingCard)
                    throw new Exception("Nemáte prístup");
                if (card == null)
                    name = "Neznáma karta";
                // With ShowUserName off, TextInsteadName replaces any name; otherwise the card's
                // name is used when present, else the unknown-card label, or empty for a known
                // card without a name.
                if (!Manager.Config.AttendanceConfig.ShowUserName)
                    name = Manager.Config.AttendanceConfig.TextInsteadName;
                else if (card != null && !string.IsNullOrEmpty(card.Name))
                    name = card.Name;
                // The zone check is a bit test: AllowedZone 0b0101 with ZoneNo 0b0010 gives 0, so
                // the read is refused; it applies only to found cards when DefineZone is on.
                if (card != null && Manager.Config.AttendanceConfig.DefineZone
                    && (card.AllowedZone & Manager.Config.AttendanceConfig.ZoneNo) < 1)
                        throw new Exception("Nepovolená zóna");
                // For an accepted unknown card, e.Card is null while the result is still set to
                // SubscribeKnownCard.
                e.Card = card;
                e.SubscribeResult = SubscribeCodeOperationResultType.SubscribeKnownCard;

                // A reader without a fixed reason takes the reason and display text from the
                // selected function button, which throws if none is selected.
                if (e.Reader.Reason == DataTransfer.Classes.Global.DefaultReader.None)
                {
                    btn = GetFunction();
                    rc.Reason = btn.Reason;
                    readName = btn.Text;
                    // In the button text, ";;" marks a literal semicolon and a single ";" becomes
                    // a space: "A;B;;C" becomes "A;B~~~C", then "A B~~~C", then "A B;C".
                    if (readName.Contains(";;"))
                        readName = readName.Replace(";;", "~~~");
                    readName = readName.Replace(";", " ");
                    readName = readName.Replace("~~~", ";");
                }
                else
                {
                    rc.Reason = e.Reader.Reason;
                    readName = e.Reader.Name;
                }

                // UserSelect readers take their direction from the selected function button; any
                // other reader supplies its own direction.
                if (e.Reader.Direction == Direction.UserSelect)
                    rc.Direction = GetDirection();
                else
                    rc.Direction = e.Reader.Direction;

                // The record time is taken after the card lookup and validation, not at the moment
                // the code arrived.
                rc.Time = DateTime.Now;               

                try
                {
                    if (GlobalEP.IsRepair)
                    {
                        // A positive id updates that record and -1 reports that none was found;
                        // any other value shows no text and plays no sound.
                        int repairId = Manager.SqlCe.GetRecordId(e.Code);
                        if (repairId > 0)
                        {
                            // TestMode skips database writes but still triggers early export and
                            // gives the normal text and sound feedback.
                            if (!Manager.Config.AttendanceConfig.TestMode)
                                Manager.SqlCe.UpdateRecord(repairId, rc.Direction, rc.Reason);
                            if (GlobalEP.TMan != null)
                                GlobalEP.TMan.StartEarlyExport();

                            GlobalEP.OnShowText(new Midelin.ShowTextEventArgs {Message = name + ", opravený na " + readName});
                            GlobalEP.OnPlaySound(SoundType.ReadingOk);
                        }
                        else if (repairId == -1)
                        {
                            GlobalEP.OnShowText(new Midelin.ShowTextEventArgs {Message = name + ", záznam nenájdený", TextType = System.Diagnostics.TraceEventType.Warning});
                            GlobalEP.OnPlaySound(SoundType.ReadingError);
                        }
                    }
                    else
                    {
                        // Same TestMode rule as the repair branch: the record is built and
                        // announced but not inserted.
                        if (!Manager.Config.AttendanceConfig.TestMode)
                            Manager.SqlCe.Insert(rc);
                        if (GlobalEP.TMan != null)
                            GlobalEP.TMan.StartEarlyExport();
                        GlobalEP.OnShowText(new Midelin.ShowTextEventArgs { Message = name + ", " + readName});
                        GlobalEP.OnPlaySound(SoundType.ReadingOk);
                    }

                    // In repair mode with a DeselectRepairBtn subscriber, the last-card data is
                    // left untouched; in every other case it is refreshed, which restarts the
                    // repeat-read window.
                    if (GlobalEP.IsRepair && GlobalEP.DeselectRepairBtn != null)
                        GlobalEP.DeselectRepairBtn();
                    else
                    {
                        GlobalEP.LastCardCode = e.Code;
                        GlobalEP.LastCardCodeTime = DateTime.Now;
                    }


                    // A successful write clears earlier reading errors so the message display
                    // reflects only this read.
                    Manager.MManS.messageCollection.DeleteMessages(Messages.ErrorType.ShowReadingInfo);
                }
                catch (Exception exc)
                {
                    // Write failures are queued as ShowReadingInfo errors with an error sound, and
                    // ShowErrorMessages below displays them.
                    Manager.MManS.messageCollection.AddMessage(new Message(exc.Message, 
                        System.Diagnostics.TraceEventType.Error, Messages.ErrorType.ShowReadingInfo, exc));
                    GlobalEP.OnPlaySound(SoundType.ReadingError);
                }
                Manager.MManS.ShowErrorMessages();
            }
            catch (Exception ex)
            {
                try
                {
                    // Validation failures such as access, zone or missing function selection are
                    // shown as warning text only when the main window exists; ShowErrorMessages
                    // runs here only if that display itself fails.
                    if (Manager.MainWindow != null)
                    {
                        GlobalEP.OnShowText(new Midelin.ShowTextEventArgs { Message = ex.Message, TextType = System.Diagnostics.TraceEventType.Warning });
                        GlobalEP.OnPlaySound(SoundType.ReadingError);
                    }
                }
                catch(Exception exc)
                { 
                    Manager.MManS.messageCollection.AddMessage(new Message(exc.Message, 
                        System.Diagnostics.TraceEventType.Error, Messages.ErrorType.ShowReadingInfo, exc));
                    Manager.MManS.ShowErrorMessages();
                }
            }
            finally
            {
                // Logged in finally, so every path, including the early login and repeat-read
                // returns, records the end event.
                Midelin.GlobalMidelin.EventStopwatch.AddEvent("GlobalEP - subscribe code end");
            }
        }
    }
}
