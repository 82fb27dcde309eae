using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Media;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE.Readers;
using Timer = System.Windows.Forms.Timer;
using Message = ZENVEREN.ConfigEPTE.Messages.Message;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Výdaj jedál na výdajnom termináli jedálne. Stravník sa identifikuje kartou, osobným číslom
    /// alebo kódom objednávky (žetónom) a vydajú sa mu objednané jedlá dňa výdaja zo zvolených
    /// druhov: v Jed_jedvyd sa nastaví mn_vyd a do Jed_jedvydhis sa zapíše história výdaja. Voľné
    /// jedlo (nevyzdvihnuté objednávky daného jedla) sa vydáva počas časového okna po stlačení
    /// jeho tlačidla.
    /// </summary>
    public static class GlobalReleaser
    {
        #region premenne

        /// <summary>
        /// Id výdajného terminálu (Jed_druhy.druh_id), 0 kým nie je inicializovaný.
        /// </summary>
        public static int TerminalId { get; set; }

        /// <summary>
        /// Druhy jedál, ktoré terminál vydáva.
        /// </summary>
        public static List<ReleasableKind> ReleasableKinds { get; set; } = new List<ReleasableKind>();

        /// <summary>
        /// História výdaja, najnovší výdaj je prvý.
        /// </summary>
        public static List<ReleasedFood> ReleasedFoods { get; set; } = new List<ReleasedFood>();

        /// <summary>
        /// Poradie (od 1) záznamu histórie, od ktorého sa história zobrazuje.
        /// </summary>
        public static int IndexReleasedFoods { get; set; } = 1;

        public static ShowTextEventArgs DefaultMessage { get; set; } = new ShowTextEventArgs() { IsDefault = true, Message = "Identifikujte sa pre výdaj jedla.", TextType = TraceEventType.Information };

        /// <summary>
        /// Kým je nastavené, snímanie karty sa nespracuje (napr. otvorený výber druhov).
        /// </summary>
        public static bool CodeSubscribeBlocked { get; set; }

        /// <summary>
        /// Či je možné vydať jedlo po zadaní kódu objednávky (#kód) alebo osobného čísla.
        /// Nastavenie Terminal.&lt;id&gt;.Vydaj.Kod (predvolene áno).
        /// </summary>
        public static bool AllowedEnterToken { get; set; }

        /// <summary>
        /// Či terminál vydáva voľné jedlá (v nastavení Terminal.&lt;id&gt;.Druh.&lt;d&gt;.Jedla je
        /// jedlo s 'v', napr. "1, 2, 2v").
        /// </summary>
        public static bool AllowedFreeFoods { get; set; }

        /// <summary>
        /// Či sa voľné jedlo môže vydávať aj keď ich počet klesne pod nulu.
        /// Nastavenie Terminal.&lt;id&gt;.Vydaj.VolneDoMinusu (predvolene nie).
        /// </summary>
        public static bool AllowNegativeCountFreeFood { get; set; }

        /// <summary>
        /// Práve vydávané voľné jedlo (tlačidlo), alebo null.
        /// </summary>
        public static object SelectedFreeFood { get; set; }

        /// <summary>
        /// Podrobnosti vydávaného voľného jedla a koniec času jeho výdaja.
        /// </summary>
        private static FoodReleasableDetail freeFoodDetail = null;
        private static DateTime freeFoodEnd = DateTime.MinValue;

        private static Timer timerReleaseFreeFood = new Timer();
        private static Timer timerAutoCheckFoodsCount = new Timer();

        private static String lastCardCode;
        private static DateTime lastCardCodeTime;

        /// <summary>
        /// Farby skupín stravníkov (Jed_skupiny.kod → farba).
        /// </summary>
        private static Dictionary<String, Int32> userGroupColors = new Dictionary<String, Int32>();

        /// <summary>
        /// Farby čísel jedál (1. zelená, 2. hnedá, 3. fialová, 4. tmavomodrá, 5. svetlomodrá, 6. žltá).
        /// </summary>
        private static readonly Int32[][] foodColors = new Int32[][] {
            new Int32[] { 16, 189, 16 }, new Int32[] { 150, 90, 40 }, new Int32[] { 150, 60, 190 },
            new Int32[] { 30, 70, 190 }, new Int32[] { 90, 170, 240 }, new Int32[] { 230, 200, 0 } };

        private static EatReleasingConfig Config {
            get { return Manager.Manager.Config.EatReleasingConfig; }
        }

        /// <summary>
        /// Deň, ktorého objednávky sa vydávajú. Časový posun výdaja ho cez polnoc drží na
        /// predchádzajúcom dni.
        /// </summary>
        private static DateTime ReleaseDay {
            get { return DateTime.Now.AddMinutes(-Config.OffsetReleasing).Date; }
        }

        #endregion

        #region udalosti

        public delegate void ShowTextEventHandler(ShowTextEventArgs e);
        public delegate void ReleasableKindsChangedEventHandler();
        public delegate void TimerReleaseFreeFoodFinishedEventHandler();
        public delegate void ShowedHistoryChangedEventHandler(List<ReleasedFood> releasedFoods);
        /// <summary>
        /// Vydalo sa jedlo foodId (setOrChangeQuantity = false: počet sa zníži o quantity), alebo sa
        /// načítal jeho počet nevydaných (true: počet je quantity).
        /// </summary>
        public delegate void FoodReleasedEventHandler(int foodId, ReleasableFoodType foodType, int quantity, bool setOrChangeQuantity);

        public static event ShowTextEventHandler ShowText;
        public static event ReleasableKindsChangedEventHandler ReleasableKindsChanged;
        public static event TimerReleaseFreeFoodFinishedEventHandler TimerReleaseFreeFoodFinished;
        public static event ShowedHistoryChangedEventHandler ShowedHistoryChanged;
        public static event FoodReleasedEventHandler FoodReleased;

        /// <summary>
        /// Vyvola udalosť ShowText.
        /// </summary>
        public static void OnShowText(ShowTextEventArgs e) {
            if (ShowText != null) {
                ShowText(e);
            }
        }

        /// <summary>
        /// Znovu načíta jedlá a počty nevydaných jedál zvolených druhov a históriu výdaja a vyvolá
        /// udalosť ReleasableKindsChanged (panel si podľa nich prekreslí tlačidlá).
        /// </summary>
        public static void OnReleasableKindsChanged() {
            try {
                if (TerminalId != 0) {
                    LoadFoodDetails();
                    LoadReleasedFoods();
                }
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri načítaní vydávaných jedál nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.LoadAllowedKinds, ex)); }

            if (ReleasableKindsChanged != null) {
                ReleasableKindsChanged();
            }
            IndexReleasedFoods = 1;
            ShowReleasedFoods(IndexReleasedFoods);
        }

        #endregion

        #region ON INITIALIZE

        /// <summary>
        /// Inicializuje výdajný terminál: nájde terminál v databáze, načíta vydávané druhy, ich
        /// jedlá a históriu výdaja.
        /// </summary>
        public static void OnInitilizeGlobalReleaser() {
            if ( !Manager.Manager.Config.AttendanceConfig.ToolBarCollection.Any(x => x.ToolBarType == ToolBarButton.Type.EatReleasing && x.Visible)) {
            return; }

            try {
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ReleasingFood);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.LoadAllowedKinds);

                StopReleaseFreeFood();
                TerminalId = 0;

                GlobalMidelin.RefreshGlobalSettings();

                MidelinDataContext ndc = new MidelinDataContext();
                List<Jed_druhy> terminals = ndc.Jed_druhies.Where(x => x.akt == true && x.typ == 52 && x.maska.Trim() ==
                    Manager.Manager.Config.EatConfig.TerminalIdentifier).ToList();
                if (terminals.Count != 1) {
                    OnShowText(new ShowTextEventArgs() { Message = "Nenašiel sa identifikátor terminálu.", TextType = TraceEventType.Warning, Time = -1 });
                    throw new Exception("Nenašiel sa identifikátor. Identifikátor terminálu sa nenachádza v databáze jedálne, prípadne je" +
                    " definovaných viacero terminálov s rovnakým identifikátorom. Skontrolujte ho v nastaveniach aplikácie."); }
                TerminalId = terminals[0].druh_id;

                AllowedEnterToken = GlobalMidelin.GlobalSettings.GetValueBoolean("Terminal." + TerminalId + ".Vydaj.Kod", true);
                AllowNegativeCountFreeFood = GlobalMidelin.GlobalSettings.GetValueBoolean("Terminal." + TerminalId + ".Vydaj.VolneDoMinusu", false);

                userGroupColors = ndc.Jed_skupinies.Select(x => new { x.kod, x.farba }).ToList()
                    .GroupBy(x => x.kod.Trim()).ToDictionary(x => x.Key, x => x.First().farba);

                LoadReleasableKinds(ndc);
                AllowedFreeFoods = ReleasableKinds.Any(x => x.FoodReleasableDetails.Any(y => y.FoodType == ReleasableFoodType.Free));

                timerReleaseFreeFood.Tick -= new EventHandler(timerReleaseFreeFood_Tick);
                timerReleaseFreeFood.Tick += new EventHandler(timerReleaseFreeFood_Tick);
                timerAutoCheckFoodsCount.Stop();
                timerAutoCheckFoodsCount.Tick -= new EventHandler(timerAutoCheckFoodsCount_Tick);
                timerAutoCheckFoodsCount.Tick += new EventHandler(timerAutoCheckFoodsCount_Tick);
                if (Config.TimeForAutoCheckFoodsCount > 0) {
                    timerAutoCheckFoodsCount.Interval = Config.TimeForAutoCheckFoodsCount * 1000;
                    timerAutoCheckFoodsCount.Start();
                }

                DefaultMessage = new ShowTextEventArgs() { IsDefault = true, Message = "Identifikujte sa pre výdaj jedla.", TextType = TraceEventType.Information };
                OnShowText(DefaultMessage);
                OnReleasableKindsChanged();
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri inicializacií výdajného jedálenského terminálu nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.ReleasingFood, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Naplní ReleasableKinds aktívnymi druhmi (typ 1) povolenými pre terminál
        /// (Terminal.&lt;id&gt;.Druh.&lt;d&gt;.Poslat). Jedlá druhu sú v Terminal.&lt;id&gt;.Druh.&lt;d&gt;.Jedla
        /// ("1, 2, 2v": 2v je voľné jedlo č. 2), inak 1 až Druh.&lt;d&gt;.PocJedla. Zvolenie druhu sa
        /// pri opätovnom načítaní zachová, nový druh je zvolený.
        /// </summary>
        private static void LoadReleasableKinds(MidelinDataContext ndc) {
            List<ReleasableKind> kinds = new List<ReleasableKind>();
            foreach (Jed_druhy k in ndc.Jed_druhies.Where(x => x.akt == true && x.typ == 1).OrderBy(x => x.poradie).ToList()) {
                if ( !GlobalMidelin.GlobalSettings.GetValueBoolean("Terminal." + TerminalId + ".Druh." + k.druh_id + ".Poslat", true)) {
                continue; }

                String val = GlobalMidelin.GlobalSettings.GetValue("Terminal." + TerminalId + ".Druh." + k.druh_id + ".Jedla");
                List<FoodReleasableDetail> frd = new List<FoodReleasableDetail>();
                if (val != null && val.Trim().Length > 0) {
                    foreach (String v in val.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.ToLower().Trim())) {
                        Int32 no = 0;
                        if (Int32.TryParse(v.TrimEnd('v'), out no) && no > 0) {
                        frd.Add(new FoodReleasableDetail() { FoodNo = no, FoodType = v.EndsWith("v") ? ReleasableFoodType.Free : ReleasableFoodType.Normal }); }
                    }
                } else {
                    for (Int32 i = 1; i <= GlobalMidelin.GlobalSettings.GetValueInt("Druh." + k.druh_id + ".PocJedla", 1).Value; i++) {
                    frd.Add(new FoodReleasableDetail() { FoodNo = i, FoodType = ReleasableFoodType.Normal }); }
                }

                ReleasableKind old = ReleasableKinds.FirstOrDefault(x => x.KindId == k.druh_id);
                kinds.Add(new ReleasableKind() {
                    KindId = k.druh_id, Order = k.poradie, Name = k.nazov.Trim(), JedDruh = k,
                    FoodReleasableDetails = frd, AllowedAllFoodsNo = (val == null || val.Trim().Length == 0),
                    Checked = old != null ? old.Checked : true, ActivateTime = old != null ? old.ActivateTime : DateTime.MinValue });
            }
            ReleasableKinds = kinds;
        }

        /// <summary>
        /// Ku každému jedlu vydávaných druhov nájde jedlo dňa výdaja (FoodId = Jed_jedla.jedlo_id,
        /// 0 ak nie je) a počet jeho objednaných a nevydaných porcií (FoodCount).
        /// </summary>
        private static void LoadFoodDetails() {
            MidelinDataContext ndc = new MidelinDataContext();
            DateTime day = ReleaseDay;
            List<Int32> kindIds = ReleasableKinds.Select(x => x.KindId).ToList();
            var foods = ndc.Jed_jedlas.Where(x => x.den == day && kindIds.Contains(x.druh_id)).Select(x => new { x.jedlo_id, x.druh_id, x.poradie }).ToList();
            Dictionary<Int32, Int32> counts = GetNotReleasedCounts(ndc, day, kindIds);

            foreach (ReleasableKind kind in ReleasableKinds) {
                foreach (FoodReleasableDetail detail in kind.FoodReleasableDetails) {
                    detail.FoodId = foods.Where(x => x.druh_id == kind.KindId && x.poradie == detail.FoodNo).Select(x => x.jedlo_id).FirstOrDefault();
                    detail.FoodCount = counts.ContainsKey(detail.FoodId) ? counts[detail.FoodId] : 0;
                }
            }
        }

        /// <summary>
        /// Počet objednaných a nevydaných porcií podľa jedlo_id.
        /// </summary>
        private static Dictionary<Int32, Int32> GetNotReleasedCounts(MidelinDataContext ndc, DateTime day, List<Int32> kindIds) {
            return ndc.Jed_jedvyds.Where(x => x.den == day && kindIds.Contains(x.druh_id) && x.mn_obj > x.mn_vyd)
                .Select(x => new { x.jedlo_id, x.mn_obj, x.mn_vyd }).ToList()
                .GroupBy(x => x.jedlo_id).ToDictionary(x => x.Key, x => x.Sum(y => y.mn_obj - y.mn_vyd));
        }

        /// <summary>
        /// Pravidelne načíta počty nevydaných jedál (jedlo sa môže vydávať aj na iných termináloch).
        /// </summary>
        private static void timerAutoCheckFoodsCount_Tick(object sender, EventArgs e) {
            try {
                LoadFoodDetails();
                foreach (FoodReleasableDetail detail in ReleasableKinds.SelectMany(x => x.FoodReleasableDetails).Where(x => x.FoodId != 0)) {
                    if (FoodReleased != null) {
                        FoodReleased(detail.FoodId, detail.FoodType, detail.FoodCount, true);
                    }
                }
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri načítaní počtu nevydaných jedál nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.ReleasingFood, ex));
            Manager.Manager.MManS.ShowErrorMessages(); }
        }

        #endregion

        #region ON SUBSCRIBE

        /// <summary>
        /// Spracuje odsnímanie karty stravníka: vydá mu objednané jedlá zvolených druhov, alebo
        /// počas výdaja voľného jedla voľné jedlo.
        /// </summary>
        public static void OnCodeSubscribe(Object sender, ReadCodeEventArgs e) {
            try {
            if (TerminalId == 0) {
                OnShowText(new ShowTextEventArgs() { Message = "Výdaj jedla nie je možný. Terminál nie je inicializovaný.", TextType = TraceEventType.Warning });
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                return; }

            if (CodeSubscribeBlocked) { return; }

            // Rovnaká karta sa spracuje znovu až po čase necitlivosti.
            if (Config.InsensitiveTime > 0 && !String.IsNullOrEmpty(lastCardCode) && lastCardCode == e.Code &&
                (DateTime.Now - lastCardCodeTime) <= TimeSpan.FromSeconds(Config.InsensitiveTime)) {
                return; }
            lastCardCode = e.Code;
            lastCardCodeTime = DateTime.Now;

            Jed_stravnici user = Jed_stravnici.LoginUser(e.Code);
            if (user == null) {
                OnShowText(new ShowTextEventArgs() { Message = "Neznáma, alebo zle načítaná karta.", TextType = TraceEventType.Warning });
                e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeUnknownCard;
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                return; }
            if ( !CheckUser(user)) {
                e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeUnknownCard;
                return; }

            e.Card = new Data.Card() { Id = user.strav_id };
            e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeKnownCard;

            if (freeFoodDetail != null && DateTime.Now > freeFoodEnd) {
                timerReleaseFreeFood_Tick(null, null); }

            if (freeFoodDetail != null) {
                ReleaseFreeFood(user, e.Code, freeFoodDetail);
            } else {
                ReleaseOrders(user, e.Code, ReleasableFoodType.Card, null, null); }
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri výdaji jedla nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.ReleasingFood, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Vydá jedlo tlačidla detail podľa kódu objednávky (Jed_jedvyd.jedvyd_id) zadaného za '#'.
        /// </summary>
        public static void CheckEnteredToken(string token, FoodReleasableDetail detail) {
            try {
                Int32 id = 0;
                Jed_jedvyd order = null;
                DateTime day = ReleaseDay;
                if (TerminalId != 0 && detail != null && Int32.TryParse(token, out id)) {
                    MidelinDataContext ndc = new MidelinDataContext();
                    order = ndc.Jed_jedvyds.Where(x => x.jedvyd_id == id && x.den == day && x.jedlo_id == detail.FoodId).FirstOrDefault();
                }
                if (order == null) {
                    OnShowText(new ShowTextEventArgs() { Message = "Neplatný kód objednávky.", TextType = TraceEventType.Warning });
                    GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                    return; }

                ReleaseOrders(order.Jed_stravnici, "#" + token, ReleasableFoodType.Normal, detail, id);
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri výdaji jedla podľa kódu objednávky nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.ReleasingFood, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Vydá jedlo tlačidla detail stravníkovi so zadaným osobným číslom (Jed_stravnici.cislo),
        /// ak to nastavenie AllowEnterUserNo dovoľuje.
        /// </summary>
        public static void CheckEnteredUserNo(string userNo, FoodReleasableDetail detail) {
            try {
                if ( !Config.AllowEnterUserNo) {
                    OnShowText(new ShowTextEventArgs() { Message = "Výdaj jedla podľa osobného čísla nie je povolený.", TextType = TraceEventType.Warning });
                    GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                    return; }

                Jed_stravnici user = null;
                if (TerminalId != 0 && detail != null && userNo.Trim().Length > 0) {
                    MidelinDataContext ndc = new MidelinDataContext();
                    String no = userNo.Trim();
                    user = ndc.Jed_stravnicis.Where(x => x.cislo.Trim() == no).FirstOrDefault();
                }
                if (user == null) {
                    OnShowText(new ShowTextEventArgs() { Message = "Neznáme osobné číslo stravníka.", TextType = TraceEventType.Warning });
                    GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                    return; }
                if ( !CheckUser(user)) { return; }

                ReleaseOrders(user, userNo.Trim(), ReleasableFoodType.Normal, detail, null);
            } catch (ConnectionLostException ex) {
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri výdaji jedla podľa osobného čísla nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.ReleasingFood, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Stravník je platný od dat_nast do dat_ukonc, inak sa ohlási ako vyradený.
        /// </summary>
        private static Boolean CheckUser(Jed_stravnici user) {
            if (DateTime.Now.Date < user.dat_nast || DateTime.Now.Date > user.dat_ukonc) {
                OnShowText(new ShowTextEventArgs() { Message = "Vyradený užívateľ.", TextType = TraceEventType.Warning });
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                return false; }
            return true;
        }

        #endregion

        #region RELEASE

        /// <summary>
        /// Vydá stravníkovi jeho objednané a nevydané jedlá dňa výdaja zo zvolených druhov (alebo
        /// len jedlo tlačidla detail, prípadne len objednávku orderId). Už vydané jedlo sa ohlási
        /// ako AgainRelease, žiadna objednávka ako DontOrdered. releaseType sa zapíše do histórie
        /// (vyd_typ): Card pri karte, Normal pri kóde alebo osobnom čísle.
        /// </summary>
        private static void ReleaseOrders(Jed_stravnici user, String code, ReleasableFoodType releaseType, FoodReleasableDetail detail, Int32? orderId) {
            MidelinDataContext ndc = new MidelinDataContext();
            DateTime day = ReleaseDay;
            DateTime now = DateTime.Now;
            List<ReleasableKind> kinds = detail != null ? ReleasableKinds.Where(x => x.FoodReleasableDetails.Contains(detail)).ToList()
                : ReleasableKinds.Where(x => x.Checked).ToList();
            List<Int32> kindIds = kinds.Select(x => x.KindId).ToList();
            Int32 foodId = detail != null ? detail.FoodId : 0;
            String userGroup = GetUserGroup(ndc, user.strav_id, day);

            List<Jed_jedvyd> orders = ndc.Jed_jedvyds.Where(x => x.strav_id == user.strav_id && x.den == day && x.mn_obj > 0 &&
                kindIds.Contains(x.druh_id) && (foodId == 0 || x.jedlo_id == foodId) && (orderId == null || x.jedvyd_id == orderId)).ToList();
            // Pri druhu s vymenovanými jedlami sa vydávajú len tie jedlá.
            orders = orders.Where(x => kinds.Any(k => k.KindId == x.druh_id && (k.AllowedAllFoodsNo ||
                k.FoodReleasableDetails.Any(d => d.FoodType != ReleasableFoodType.Free && d.FoodNo == x.Jed_jedla.poradie))))
                .OrderBy(x => kinds.FindIndex(k => k.KindId == x.druh_id)).ThenBy(x => x.Jed_jedla.poradie).ToList();

            List<ReleasedFood> released = new List<ReleasedFood>();
            List<KeyValuePair<Int32, Int32>> releasedCounts = new List<KeyValuePair<Int32, Int32>>();
            foreach (Jed_jedvyd order in orders) {
                ReleasedFood rf = NewReleasedFood(user, userGroup, order.druh_id, order.Jed_jedla);
                if (order.mn_vyd >= order.mn_obj) {
                    rf.WarningType = ReleasedFoodWarningType.AgainRelease;
                    rf.FoodName = Config.TextAgainRelease + rf.FoodName;
                    rf.ReleaseTime = order.cas_zn;
                } else {
                    Int32 quantity = order.mn_obj - order.mn_vyd;
                    order.mn_vyd = order.mn_obj;
                    order.cas_zn = now;
                    order.term_id = TerminalId;
                    ndc.Jed_jedvydhis.InsertOnSubmit(NewHistory(user.strav_id, code, releaseType, order.druh_id, order.Jed_jedla, quantity, now, null));
                    releasedCounts.Add(new KeyValuePair<Int32, Int32>(order.jedlo_id, quantity));
                    rf.ReleaseTime = now;
                }
                released.Add(rf);
            }

            if (released.Count == 0) {
                ReleasedFood rf = NewReleasedFood(user, userGroup, kindIds.Count == 1 ? kindIds[0] : (Int32?)null, null);
                rf.WarningType = ReleasedFoodWarningType.DontOrdered;
                rf.FoodName = Config.TextDontOrdered + String.Join(", ", kinds.Select(x => x.Name).ToArray());
                released.Add(rf);
            }

            if ( !Config.TestMode) {
            ndc.SubmitChanges(); }

            foreach (KeyValuePair<Int32, Int32> item in releasedCounts) {
            OnFoodReleased(item.Key, item.Value); }
            AddReleasedFoods(released);

            if (releasedCounts.Count > 0) {
                OnShowText(new ShowTextEventArgs() { Message = "Jedlo vydané: " + user.FullName, TextType = TraceEventType.Information });
                GlobalMidelin.OnPlaySound(SoundType.ReadingOk);
            } else if (released.Any(x => x.WarningType == ReleasedFoodWarningType.AgainRelease)) {
                OnShowText(new ShowTextEventArgs() { Message = "Jedlo už bolo vydané: " + user.FullName, TextType = TraceEventType.Warning });
                GlobalMidelin.OnPlaySound(SoundType.ReadingWarning);
            } else {
                OnShowText(new ShowTextEventArgs() { Message = "Stravník nemá objednané jedlo: " + user.FullName, TextType = TraceEventType.Warning });
                GlobalMidelin.OnPlaySound(SoundType.ReadingWarning);
            }
        }

        /// <summary>
        /// Vydá stravníkovi jednu porciu voľného jedla: porciu objednávky tohto jedla, ktorá ešte
        /// nebola vydaná (jej mn_vyd sa zvýši, v histórii je vol_jvd_id). Bez takej objednávky sa
        /// vydá len ak je dovolený záporný počet voľných jedál.
        /// </summary>
        private static void ReleaseFreeFood(Jed_stravnici user, String code, FoodReleasableDetail detail) {
            MidelinDataContext ndc = new MidelinDataContext();
            DateTime day = ReleaseDay;
            DateTime now = DateTime.Now;
            Int32 foodId = detail.FoodId;
            Jed_jedvyd free = ndc.Jed_jedvyds.Where(x => x.jedlo_id == foodId && x.den == day && x.mn_obj > x.mn_vyd)
                .OrderBy(x => x.jedvyd_id).FirstOrDefault();

            if ( !AllowNegativeCountFreeFood && (free == null || detail.FoodCount <= 0)) {
                OnShowText(new ShowTextEventArgs() { Message = "Nie je možné vydávať toto voľné jedlo. Množstvo je 0.", TextType = TraceEventType.Warning });
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                return; }

            Jed_jedla food = ndc.Jed_jedlas.Where(x => x.jedlo_id == foodId).FirstOrDefault();
            if (free != null) {
                free.mn_vyd = free.mn_vyd + 1;
                free.cas_zn = now;
                free.term_id = TerminalId;
            }
            ndc.Jed_jedvydhis.InsertOnSubmit(NewHistory(user.strav_id, code, ReleasableFoodType.Free, food.druh_id, food, 1, now, free != null ? free.jedvyd_id : (Int32?)null));
            if ( !Config.TestMode) {
            ndc.SubmitChanges(); }

            OnFoodReleased(foodId, 1);
            ReleasedFood rf = NewReleasedFood(user, GetUserGroup(ndc, user.strav_id, day), food.druh_id, food);
            rf.WarningType = ReleasedFoodWarningType.FreeFoodRelease;
            rf.ReleaseTime = now;
            AddReleasedFoods(new List<ReleasedFood>() { rf });

            OnShowText(new ShowTextEventArgs() { Message = "Voľné jedlo vydané: " + user.FullName, TextType = TraceEventType.Information });
            GlobalMidelin.OnPlaySound(SoundType.ReadingOk);
        }

        /// <summary>
        /// Zníži počet nevydaných porcií jedla foodId (bežné aj voľné jedlo) a oznámi to tlačidlám.
        /// </summary>
        private static void OnFoodReleased(Int32 foodId, Int32 quantity) {
            List<FoodReleasableDetail> details = ReleasableKinds.SelectMany(x => x.FoodReleasableDetails).Where(x => x.FoodId == foodId).ToList();
            foreach (FoodReleasableDetail detail in details) {
            detail.FoodCount = detail.FoodCount - quantity; }
            foreach (ReleasableFoodType type in details.Select(x => x.FoodType).Distinct().ToList()) {
                if (FoodReleased != null) {
                    FoodReleased(foodId, type, quantity, false);
                }
            }
        }

        private static Jed_jedvydhi NewHistory(Int32 userId, String code, ReleasableFoodType releaseType, Int32 kindId, Jed_jedla food, Int32 quantity, DateTime now, Int32? freeOrderId) {
            return new Jed_jedvydhi() { vyd_typ = (Int32)releaseType, strav_id = userId, karta = code, druh_id = kindId,
                jedlo_id = food.jedlo_id, jedlo_no = food.poradie, mn_vyd = quantity, cas_zn = now, spracovane = 0, vymazane = false,
                term_id = TerminalId, vol_jvd_id = freeOrderId };
        }

        private static ReleasedFood NewReleasedFood(Jed_stravnici user, String userGroup, Int32? kindId, Jed_jedla food) {
            ReleasableKind kind = ReleasableKinds.FirstOrDefault(x => x.KindId == kindId);
            String foodName = food != null && !String.IsNullOrEmpty(food.nadpis) ? food.nadpis.Trim() : (kind != null ? kind.Name : "");
            return new ReleasedFood() { UserId = user.strav_id, UserName = user.FullName, UserGroup = userGroup, KindId = kindId,
                FoodNo = food != null ? food.poradie : 0, FoodName = foodName, HistoricalType = ReleasedFoodHistoryType.Current };
        }

        /// <summary>
        /// Skupina stravníka platná v daný deň (Jed_skupiny.kod), napr. veková skupina A, B, C, D.
        /// </summary>
        private static String GetUserGroup(MidelinDataContext ndc, Int32 userId, DateTime day) {
            String kod = (from s in ndc.Jed_stravskups
                          join g in ndc.Jed_skupinies on s.skup_id equals g.skup_id
                          where s.strav_id == userId && (s.dat_od == null || s.dat_od <= day) && (s.dat_do == null || s.dat_do >= day)
                          orderby g.poradie
                          select g.kod).FirstOrDefault();
            return kod != null ? kod.Trim() : "";
        }

        #endregion

        #region FREE FOOD

        /// <summary>
        /// Začne výdaj voľného jedla tlačidla freeFood (btnFoodCount, alebo jeho
        /// FoodReleasableDetail) na čas TimeForReleaseFreeFood sekúnd.
        /// </summary>
        public static void StartReleaseFreeFood(object freeFood) {
            FoodReleasableDetail detail = freeFood is TerminalEat.btnFoodCount ? ((TerminalEat.btnFoodCount)freeFood).FoodDetail : freeFood as FoodReleasableDetail;
            if (detail == null || detail.FoodType != ReleasableFoodType.Free) { return; }

            SelectedFreeFood = freeFood;
            freeFoodDetail = detail;
            freeFoodEnd = DateTime.Now.AddSeconds(Config.TimeForReleaseFreeFood);
            timerReleaseFreeFood.Stop();
            timerReleaseFreeFood.Interval = Config.TimeForReleaseFreeFood * 1000;
            timerReleaseFreeFood.Start();
        }

        /// <summary>
        /// Ukončí výdaj voľného jedla.
        /// </summary>
        public static void StopReleaseFreeFood() {
            timerReleaseFreeFood.Stop();
            SelectedFreeFood = null;
            freeFoodDetail = null;
        }

        /// <summary>
        /// Uplynul čas výdaja voľného jedla: výdaj sa ukončí a oznámi panelu.
        /// </summary>
        private static void timerReleaseFreeFood_Tick(object sender, EventArgs e) {
            StopReleaseFreeFood();
            if (TimerReleaseFreeFoodFinished != null) {
                TimerReleaseFreeFoodFinished();
            }
        }

        #endregion

        #region HISTORY

        /// <summary>
        /// Načíta históriu výdaja terminálu zo zvolených druhov: najviac ReleasedHistoryCount
        /// záznamov nie starších ako ReleasedHistoryTime sekúnd.
        /// </summary>
        private static void LoadReleasedFoods() {
            MidelinDataContext ndc = new MidelinDataContext();
            DateTime from = DateTime.Now.AddSeconds(-Config.ReleasedHistoryTime);
            Int32 count = Config.ReleasedHistoryCount;
            List<Int32?> kindIds = ReleasableKinds.Where(x => x.Checked).Select(x => (Int32?)x.KindId).ToList();
            List<Jed_jedvydhi> history = ndc.Jed_jedvydhis.Where(x => x.term_id == TerminalId && x.vymazane == false && x.cas_zn >= from &&
                kindIds.Contains(x.druh_id)).OrderByDescending(x => x.cas_zn).ThenByDescending(x => x.jedhis_id).Take(count).ToList();

            ReleasedFoods = history.Select(x => new ReleasedFood() {
                UserId = x.strav_id ?? 0, UserName = x.Jed_stravnici != null ? x.Jed_stravnici.FullName : "",
                UserGroup = x.strav_id.HasValue ? GetUserGroup(ndc, x.strav_id.Value, x.cas_zn.Date) : "",
                KindId = x.druh_id, FoodNo = x.jedlo_no ?? 0,
                FoodName = x.Jed_jedla != null && !String.IsNullOrEmpty(x.Jed_jedla.nadpis) ? x.Jed_jedla.nadpis.Trim() : "",
                ReleaseTime = x.cas_zn, HistoricalType = ReleasedFoodHistoryType.Historical,
                WarningType = x.vyd_typ == (Int32)ReleasableFoodType.Free ? ReleasedFoodWarningType.FreeFoodRelease : ReleasedFoodWarningType.None }).ToList();
        }

        /// <summary>
        /// Nové výdaje pridá na začiatok histórie ako aktuálne, doterajšie sa stanú historickými, a
        /// zobrazí históriu od začiatku.
        /// </summary>
        private static void AddReleasedFoods(List<ReleasedFood> released) {
            foreach (ReleasedFood rf in ReleasedFoods) {
            rf.HistoricalType = ReleasedFoodHistoryType.Historical; }
            ReleasedFoods.InsertRange(0, released);
            IndexReleasedFoods = 1;
            ShowReleasedFoods(IndexReleasedFoods);
        }

        /// <summary>
        /// Zobrazí históriu výdaja od záznamu index (od 1): vyvolá ShowedHistoryChanged s najviac
        /// ShowedReleasedHistory záznamami.
        /// </summary>
        public static void ShowReleasedFoods(int index) {
            if (ShowedHistoryChanged != null) {
                ShowedHistoryChanged(ReleasedFoods.Skip(Math.Max(index, 1) - 1).Take(Config.ShowedReleasedHistory).ToList());
            }
        }

        #endregion

        #region COLORS

        /// <summary>
        /// Farba čísla jedla: podľa čísla jedla (od 1), bez druhu alebo čísla šedá.
        /// </summary>
        public static SolidColorBrush GetFoodColor(int? kindId, int foodNo) {
            if (kindId == null || foodNo <= 0) {
            return new SolidColorBrush(Color.FromRgb(74, 74, 74)); }
            Int32[] c = foodColors[(foodNo - 1) % foodColors.Length];
            return new SolidColorBrush(Color.FromRgb((byte)c[0], (byte)c[1], (byte)c[2]));
        }

        /// <summary>
        /// Farba skupiny stravníka z Jed_skupiny.farba (R + G*256 + B*65536), neznáma skupina šedá.
        /// </summary>
        public static SolidColorBrush GetUserGroupColor(string userGroup) {
            Int32 farba = 0;
            if (userGroup == null || !userGroupColors.TryGetValue(userGroup.Trim(), out farba)) {
            return new SolidColorBrush(Color.FromRgb(74, 74, 74)); }
            return new SolidColorBrush(Color.FromRgb((byte)(farba & 0xFF), (byte)((farba >> 8) & 0xFF), (byte)((farba >> 16) & 0xFF)));
        }

        #endregion
    }
}
