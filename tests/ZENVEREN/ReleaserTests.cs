/*
 * Tests the releasing terminal's static GlobalReleaser on top of the CanteenDatabase seed. The
 * constructor adds release settings, today's menus and diners, and subscribes to the releaser's
 * four events before OnInitilizeGlobalReleaser runs. The handlers record what the events report in
 * texts, released, shown and finished, which the tests then assert. Read feeds a code to
 * OnCodeSubscribe, Detail picks one releasable button, and History and Released read the stored
 * history and released quantities. Dispose unsubscribes, stops any free-food timer and then lets
 * the base tear the database down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Readers;
using SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType;

namespace EPTE.Tests.ZENVEREN
{
    /// <summary>
    /// The releasing terminal (GlobalReleaser) on the canteen database: TERM1 releases kind Obed,
    /// foods 1, 2 and free 2v; today's menus 21 (1, Rezeň) and 22 (2, Guláš). Novák (card A1,
    /// no. 0001, group B) ordered 21, Horák (C2) ordered 22, Malý (C3) ordered nothing.
    /// </summary>
    [Collection("Canteen")]
    public class ReleaserTests : CanteenDatabase, IDisposable
    {
        private readonly List<string> texts = new List<string>();
        private readonly List<string> released = new List<string>();
        private List<ReleasedFood> shown;
        private int finished;

        public ReleaserTests()
        {
            EatReleasingConfig config = Manager.Config.EatReleasingConfig;
            config.InsensitiveTime = 0;
            // A free-food window of 1; the free-food test sleeps 1100 ms to outlast it. The shown
            // history is set to 2 rows.
            config.TimeForReleaseFreeFood = 1;
            config.ShowedReleasedHistory = 2;
            Manager.Config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.EatReleasing).Visible = true;
            // Appends the setting for terminal 9, kind 1: foods 1 and 2 plus free food 2v.
            Exec("UPDATE Jed_firma SET nastav = nastav || @p0", "\r\nTerminal.9.Druh.1.Jedla=1, 2, 2v");
            Exec("INSERT INTO Jed_jedla (jedlo_id, druh_id, den, poradie, nadpis) VALUES (21, 1, @p0, 1, 'Rezeň'), (22, 1, @p0, 2, 'Guláš')", DateTime.Today);
            Exec("INSERT INTO Jed_stravnici (strav_id, cislo, priez, dat_nast, dat_ukonc) VALUES (3, '0003', 'Horák', @p0, @p1), (4, '0004', 'Malý', @p0, @p1)", DateTime.Today.AddYears(-1), DateTime.Today.AddYears(1));
            Exec("INSERT INTO Jed_stravprop (prop_typ, strav_id, hodnota) VALUES (1, 3, 'C2'), (1, 4, 'C3')");
            Exec("INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, mn_obj, cas_zn) VALUES (1, 1, 21, @p0, 1, @p0), (3, 1, 22, @p0, 1, @p0)", DateTime.Today);
            Exec("INSERT INTO Jed_skupiny (skup_id, kod, farba) VALUES (5, 'B', 255)");

            GlobalReleaser.ShowText += OnText;
            GlobalReleaser.FoodReleased += OnReleased;
            GlobalReleaser.ShowedHistoryChanged += OnHistory;
            GlobalReleaser.TimerReleaseFreeFoodFinished += OnFinished;
            GlobalReleaser.OnInitilizeGlobalReleaser();
        }

        /// <summary>
        /// The class lists IDisposable again, so a call through the interface reaches this method.
        /// It hides the base method and calls base.Dispose last.
        /// </summary>
        public new void Dispose()
        {
            GlobalReleaser.ShowText -= OnText;
            GlobalReleaser.FoodReleased -= OnReleased;
            GlobalReleaser.ShowedHistoryChanged -= OnHistory;
            GlobalReleaser.TimerReleaseFreeFoodFinished -= OnFinished;
            // Stops the free-food timer so it cannot fire after this test has ended.
            GlobalReleaser.StopReleaseFreeFood();
            base.Dispose();
        }

        private void OnText(ShowTextEventArgs e) { texts.Add(e.Message); }
        /// <summary>
        /// Each release is recorded as "foodId type quantity set", the form the tests compare
        /// against.
        /// </summary>
        private void OnReleased(int foodId, ReleasableFoodType type, int quantity, bool set) { released.Add(foodId + " " + type + " " + quantity + " " + set); }
        private void OnHistory(List<ReleasedFood> foods) { shown = foods; }
        private void OnFinished() { finished++; }

        private static ReadCodeEventArgs Read(string code)
        {
            ReadCodeEventArgs e = new ReadCodeEventArgs() { Code = code };
            GlobalReleaser.OnCodeSubscribe(null, e);
            return e;
        }

        private static FoodReleasableDetail Detail(int foodNo, ReleasableFoodType type)
        {
            return GlobalReleaser.ReleasableKinds.Single().FoodReleasableDetails.Single(x => x.FoodNo == foodNo && x.FoodType == type);
        }

        private static List<Jed_jedvydhi> History()
        {
            return new MidelinDataContext().Jed_jedvydhis.OrderBy(x => x.jedhis_id).ToList();
        }

        private object Released(int diner)
        {
            return Exec("SELECT mn_vyd FROM Jed_jedvyd WHERE strav_id = @p0", diner);
        }

        [Fact]
        public void CardReleasesOrderedMeal()
        {
            Assert.Equal(9, GlobalReleaser.TerminalId);
            // Before any read, food 1 shows the one portion the diner ordered.
            Assert.Equal(1, Detail(1, ReleasableFoodType.Normal).FoodCount);

            Assert.Equal(SubscribeResult.SubscribeKnownCard, Read("A1").SubscribeResult);

            Assert.Equal(1, Released(1));
            Jed_jedvydhi his = History().Single();
            // The history row holds diner 1, card A1, menu 21, food no. 1, one portion, release
            // type Card and terminal 9.
            Assert.Equal(new object[] { 1, "A1", 21, 1, 1, (int)ReleasableFoodType.Card, 9 },
                new object[] { his.strav_id, his.karta.Trim(), his.jedlo_id, his.jedlo_no, his.mn_vyd, his.vyd_typ, his.term_id });
            Assert.Equal(new[] { "21 Normal 1 False" }, released);
            // The release lowers food 1's remaining count to 0.
            Assert.Equal(0, Detail(1, ReleasableFoodType.Normal).FoodCount);
            ReleasedFood rf = shown.Single();
            Assert.Equal(new object[] { ReleasedFoodWarningType.None, ReleasedFoodHistoryType.Current, "Rezeň", "Ján Novák", "B", 1 },
                new object[] { rf.WarningType, rf.HistoricalType, rf.FoodName, rf.UserName, rf.UserGroup, rf.FoodNo });
        }

        [Fact]
        public void SecondReleaseAndNotOrderedMealWarnAndUnknownCardIsRefused()
        {
            Read("A1");
            Read("A1");
            // A second read of the same card warns AgainRelease, prefixes the food name with the
            // configured text and turns the first row Historical.
            Assert.Equal(ReleasedFoodWarningType.AgainRelease, shown[0].WarningType);
            Assert.Equal(Manager.Config.EatReleasingConfig.TextAgainRelease + "Rezeň", shown[0].FoodName);
            Assert.Equal(ReleasedFoodHistoryType.Historical, shown[1].HistoricalType);

            Read("C3");
            // A diner without an order gets DontOrdered, with the kind name after the configured
            // text.
            Assert.Equal(ReleasedFoodWarningType.DontOrdered, shown[0].WarningType);
            Assert.Equal(Manager.Config.EatReleasingConfig.TextDontOrdered + "Obed", shown[0].FoodName);

            Assert.Equal(SubscribeResult.SubscribeUnknownCard, Read("ZZ").SubscribeResult);
            Assert.Equal("Neznáma, alebo zle načítaná karta.", texts.Last());
            Assert.Equal(SubscribeResult.SubscribeUnknownCard, Read("X9").SubscribeResult);
            Assert.Equal("Vyradený užívateľ.", texts.Last());
            // Only the first release wrote history and raised FoodReleased; the warnings and
            // refusals did not.
            Assert.Single(History());
            Assert.Single(released);
        }

        [Fact]
        public void DinerNumberAndOrderCodeReleaseTheButtonsMeal()
        {
            // Diner 0001 ordered food 1, so entering his number on button 2 warns DontOrdered,
            // while button 1 releases.
            GlobalReleaser.CheckEnteredUserNo("0001", Detail(2, ReleasableFoodType.Payment));
            Assert.Equal(ReleasedFoodWarningType.DontOrdered, shown[0].WarningType);
            GlobalReleaser.CheckEnteredUserNo("0001", Detail(1, ReleasableFoodType.Payment));
            Assert.Equal(ReleasedFoodWarningType.None, shown[0].WarningType);

            // The order code is the id of Horák's order row, which is for food 2.
            string code = Exec("SELECT jedvyd_id FROM Jed_jedvyd WHERE strav_id = 3").ToString();
            // Button 1 is food 1, so the code is refused there and accepted on button 2.
            GlobalReleaser.CheckEnteredToken(code, Detail(1, ReleasableFoodType.Payment));
            Assert.Equal("Neplatný kód objednávky.", texts.Last());
            GlobalReleaser.CheckEnteredToken(code, Detail(2, ReleasableFoodType.Payment));

            // History keeps the entered number as is and an order code with a leading "#".
            Assert.Equal(new[] { "0001", "#" + code }, History().Select(x => x.karta.Trim()));
            Assert.Equal(new[] { "21 Normal 1 False", "22 Normal 1 False", "22 Free 1 False" }, released);

            Manager.Config.EatReleasingConfig.AllowEnterUserNo = false;
            GlobalReleaser.CheckEnteredUserNo("0004", Detail(1, ReleasableFoodType.Payment));
            Assert.Equal("Výdaj jedla podľa osobného čísla nie je povolený.", texts.Last());
        }

        /// <summary>
        /// Starting free food 2 lets C3, who ordered nothing, take Horák's unreleased order 22. The
        /// history links it through vol_jvd_id, and Horák's row counts as released.
        /// </summary>
        [Fact]
        public void FreeFoodIsReleasedWithinItsTimeOnly()
        {
            FoodReleasableDetail free = Detail(2, ReleasableFoodType.Free);
            Assert.True(GlobalReleaser.AllowedFreeFoods);
            GlobalReleaser.StartReleaseFreeFood(free);
            Read("C3");

            Assert.Equal(ReleasedFoodWarningType.FreeFoodRelease, shown[0].WarningType);
            Jed_jedvydhi his = History().Single();
            Assert.Equal(new object[] { 4, (int)ReleasableFoodType.Free, Exec("SELECT jedvyd_id FROM Jed_jedvyd WHERE strav_id = 3") },
                new object[] { his.strav_id, his.vyd_typ, his.vol_jvd_id });
            Assert.Equal(1, Released(3));
            Assert.Equal(0, free.FoodCount);
            Assert.Equal(new[] { "22 Normal 1 False", "22 Free 1 False" }, released);

            Read("A1");
            // With the one free portion gone, the next read is refused with quantity 0.
            Assert.Equal("Nie je možné vydávať toto voľné jedlo. Množstvo je 0.", texts.Last());
            // Waits past the 1-unit window; the timer then reports finished once and clears the
            // selection, so A1 gets a normal release.
            Thread.Sleep(1100);
            Read("A1");
            Assert.Equal(1, finished);
            Assert.Null(GlobalReleaser.SelectedFreeFood);
            Assert.Equal(ReleasedFoodWarningType.None, shown[0].WarningType);
        }

        [Fact]
        public void HistoryIsPagedAndReloaded()
        {
            Read("A1");
            Read("C2");
            Read("C3");
            // Of three releases, two rows are shown (ShowedReleasedHistory = 2), newest first;
            // ShowReleasedFoods(3) then shows the remaining oldest row.
            Assert.Equal(new[] { "Malý", "Horák" }, shown.Select(x => x.UserName));
            GlobalReleaser.ShowReleasedFoods(3);
            Assert.Equal(new[] { "Ján Novák" }, shown.Select(x => x.UserName));

            // With the history count set to 1, reloading the kinds shows only the latest release,
            // marked Historical.
            Manager.Config.EatReleasingConfig.ReleasedHistoryCount = 1;
            GlobalReleaser.OnReleasableKindsChanged();
            Assert.Equal(ReleasedFoodHistoryType.Historical, shown.Single().HistoricalType);
            Assert.Equal("Horák", shown.Single().UserName);
        }
    }
}
