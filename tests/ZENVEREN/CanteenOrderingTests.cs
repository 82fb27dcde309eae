/*
 * Tests the ordering terminal's static GlobalMidelin against the canteen database seeded by
 * CanteenDatabase. Read simulates a card read by calling OnCodeSubscribe, Menu loads Day's menus
 * in order, and Ordered reads diner 1's stored ordered quantity for one menu. The tests cover
 * login, day locking, basket limits, prices from group norms, confirming a basket on a card read,
 * the minimum credit and web sync tasks. GlobalMidelin is static, so each test relies on the base
 * constructor clearing its state and on the collection running the tests one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Classes.Data;
using Xunit;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE.Readers;

namespace EPTE.Tests.ZENVEREN
{
    /// <summary>The ordering terminal's jobs in GlobalMidelin and Jed_stravnici on the canteen database (CanteenDatabase).</summary>
    public class CanteenOrderingTests : CanteenDatabase
    {
        /// <summary>
        /// Clears the time of the last read before each call, so reads in quick succession are not
        /// affected by the one before.
        /// </summary>
        private static ReadCodeEventArgs Read(string code)
        {
            GlobalMidelin.LastCardCodeTime = DateTime.MinValue;
            ReadCodeEventArgs e = new ReadCodeEventArgs() { Code = code };
            GlobalMidelin.OnCodeSubscribe(null, e);
            return e;
        }

        /// <summary>
        /// A new data context on every call, so rows changed through Exec since the last call are
        /// seen.
        /// </summary>
        private static List<Jed_jedla> Menu()
        {
            return new MidelinDataContext().Jed_jedlas.Where(x => x.den == Day).OrderBy(x => x.poradie).ToList();
        }

        /// <summary>
        /// Exec gives the first value, or null when the diner has no row for that menu; null
        /// therefore means nothing ordered.
        /// </summary>
        private object Ordered(int food)
        {
            return Exec("SELECT mn_obj FROM Jed_jedvyd WHERE strav_id = 1 AND jedlo_id = @p0", food);
        }

        [Fact]
        public void TerminalIsFoundAndCardLogsDinerIn()
        {
            // 9 is the seeded TERM1 row of type 52.
            Assert.Equal(9, GlobalMidelin.TerminalId);
            GlobalMidelin.LoadAllowedKinds();
            Assert.Equal("Obed", GlobalMidelin.ReleasableKinds.Single().Name);

            // "ZZ" belongs to no diner. "X9" belongs to a diner whose end date equals his start
            // date a year ago. Both count as unknown and leave nobody logged in.
            Assert.Equal(SubscribeCodeOperationResultType.SubscribeUnknownCard, Read("ZZ").SubscribeResult);
            Assert.Equal(SubscribeCodeOperationResultType.SubscribeUnknownCard, Read("X9").SubscribeResult);
            Assert.Null(GlobalMidelin.LogedUser);

            ReadCodeEventArgs e = Read("A1");
            Assert.Equal(SubscribeCodeOperationResultType.SubscribeKnownCard, e.SubscribeResult);
            Assert.Equal(1, e.Card.Id);
            Assert.Equal("Ján Novák", GlobalMidelin.LogedUser.FullName);
            // The available credit is computed from the seeded credit columns of diner 1.
            Assert.Equal(8.5m, GlobalMidelin.LogedUser.DispCredit);
            Assert.Equal(0, GlobalMidelin.LogedUser.GetSumOrdersCount(1, Day));
            Exec("INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, mn_obj, cas_zn) VALUES (1, 1, 11, @p0, 2, @p0)", Day);
            // An order inserted after login is counted, so the sum reads current rows rather than
            // a copy taken at login.
            Assert.Equal(2, GlobalMidelin.LogedUser.GetSumOrdersCount(1, Day));
        }

        [Fact]
        public void CutOffWeekdayMaskAndSpecialDaysLockDays()
        {
            // Ordering closes at 00:00 one day before, so today + 2 is the closest open day.
            Assert.Equal(Day, GlobalMidelin.GetClosestDay().Date);
            Assert.Equal(Day.AddDays(-1), GlobalMidelin.GetFinishDateTime(Day));
            // A special day of type 2 locks the day; type 1 does not, as long as nobody is logged
            // in.
            Exec("INSERT INTO Jed_jedspecdni (den, den_typ) VALUES (@p0, 2), (@p1, 1)", Day.AddDays(1), Day.AddDays(2));
            Assert.True(GlobalMidelin.IsDayLocked(Day.AddDays(1), null));
            Assert.False(GlobalMidelin.IsDayLocked(Day.AddDays(2), null));

            // Maps the weekday to a bit with Monday as 0: (DayOfWeek + 6) % 7 turns Sunday (0)
            // into 6. For example, if Day + 3 is a Wednesday (3), then (3 + 6) % 7 = 2 and bit =
            // 4.
            int bit = 1 << ((int)Day.AddDays(3).DayOfWeek + 6) % 7;
            // Clears that weekday in both 7-bit halves of the mask (bit and bit << 16); AllDays
            // has all seven set in each half.
            Exec("UPDATE Jed_stravnici SET jedlo_obj = @p0 WHERE strav_id = 1", AllDays & ~(bit | bit << 16));
            // Logs in again so the changed mask is loaded.
            GlobalMidelin.LogedUser = Jed_stravnici.LoginUser("A1");
            Assert.False(GlobalMidelin.IsDayLocked(Day, null));
            Assert.True(GlobalMidelin.IsDayLocked(Day.AddDays(2), null));
            Assert.True(GlobalMidelin.IsDayLocked(Day.AddDays(3), null));
            // Day + 3 is locked only by the mask, and Day + 4 is open again.
            Assert.False(GlobalMidelin.IsDayLocked(Day.AddDays(4), null));
        }

        [Fact]
        public void BasketKeepsToMaxOrderedQuantityAndDinersLimit()
        {
            // Three adds of one portion each still leave a single change capped at 2.
            Manager.Config.EatConfig.MaxOrderedQuantity = 2;
            List<Jed_jedla> menu = Menu();
            for (int i = 0; i < 3; i++)
                GlobalMidelin.AddFood(null, menu[0], 1);
            Assert.Equal(2, GlobalMidelin.EatChanges.Single().Quantity);
            GlobalMidelin.EatChanges.Clear();

            // The diner already holds one portion on Day, and his mn_max is 2.
            Exec("INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, mn_obj, cas_zn) VALUES (1, 1, 11, @p0, 1, @p0)", Day);
            GlobalMidelin.LogedUser = Jed_stravnici.LoginUser("A1");
            menu = Menu();
            GlobalMidelin.GetPrices(menu, false);
            // Adding two portions would give three in total, so the add is refused and nothing is
            // queued.
            GlobalMidelin.AddFood(null, menu[1], 2);
            Assert.Empty(GlobalMidelin.EatChanges);
            // One more portion reaches exactly the limit and is accepted.
            GlobalMidelin.AddFood(null, menu[1], 1);
            Assert.True(GlobalMidelin.EatChanges.Single().CanOrderThis);

            // Setting the change to two exceeds the limit again; CheckEatChange marks it and sets
            // the message.
            GlobalMidelin.SetFood(null, menu[1], 2);
            GlobalMidelin.CheckEatChange(GlobalMidelin.EatChanges[0]);
            Assert.False(GlobalMidelin.EatChanges[0].CanOrderThis);
            Assert.StartsWith("Prekročené maximálne", GlobalMidelin.EatChanges[0].ErrorMsg);
        }

        [Fact]
        public void PricesComeFromNormOfDinersGroup()
        {
            Exec("INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, mn_obj, cas_zn) VALUES (1, 1, 11, @p0, 1, @p0)", Day);
            GlobalMidelin.LogedUser = Jed_stravnici.LoginUser("A1");
            List<Jed_jedla> menu = Menu();
            GlobalMidelin.GetPrices(menu, false);
            // The price comes from the group 5 norm: 2 + 0.50 overhead − 0.30 contribution = 2.20.
            Assert.Equal(2.2m, menu[1].FoodPrice);
            Assert.Equal(1, menu[0].OldQuantity);
            Assert.Null(menu[1].OldQuantity);

            // Without group membership no norm applies; GetPrices with true then leaves the list
            // empty.
            Exec("DELETE FROM Jed_stravskup");
            menu = Menu();
            GlobalMidelin.GetPrices(menu, true);
            Assert.Empty(menu);
        }

        [Fact]
        public void CardAfterAnonymousBasketReplacesDaysOrders()
        {
            // Diner 1 already ordered menu 12 on Day, and an anonymous basket holds menu 11.
            Exec("INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, mn_obj, cas_zn) VALUES (1, 1, 12, @p0, 1, @p0)", Day);
            GlobalMidelin.AddFood(null, Menu()[0], 1);
            Read("A1");
            Assert.Equal(1, Ordered(11));
            Assert.Null(Ordered(12));
            // The order saved on the card read is tagged with this terminal, id 9.
            Assert.Equal(9, Exec("SELECT term_id FROM Jed_jedvyd"));
        }

        [Fact]
        public void FailedConfirmLeavesNothingQueuedForNextConfirm()
        {
            Read("A1");
            List<Jed_jedla> menu = Menu();
            GlobalMidelin.GetPrices(menu, false);
            GlobalMidelin.AddFood(null, menu[0], 1);
            // Menu number 7 has no row in the database, so confirming this change fails.
            Jed_jedla missing = new Jed_jedla() { druh_id = 1, den = Day, poradie = 7, jedlist_id = 1, FoodPrice = 1 };
            GlobalMidelin.EatChanges.Add(new EatChange() { Day = Day, KindId = 1, MenuNo = 7, JedJedlo = missing, Quantity = 1 });
            Read("A1");
            // The valid menu 11 in the same basket is not stored either when the confirm fails.
            Assert.Null(Ordered(11));

            GlobalMidelin.EatChanges.RemoveAt(1);
            Read("A1");
            Assert.Equal(1, Ordered(11));
            // Only one row exists after the retry, so the failed confirm queued nothing that the
            // second confirm added again.
            Assert.Equal(1, Exec("SELECT COUNT(*) FROM Jed_jedvyd"));
        }

        [Fact]
        public void BasketBelowMinimumCreditIsRefused()
        {
            // A minimum credit of 7 on diner 1 makes the order step refuse the basket, and nothing
            // is stored.
            Exec("UPDATE Jed_stravnici SET min_kred = 7 WHERE strav_id = 1");
            Read("A1");
            List<Jed_jedla> menu = Menu();
            GlobalMidelin.GetPrices(menu, false);
            GlobalMidelin.AddFood(null, menu[0], 1);
            Assert.True(GlobalMidelin.CheckMinUserCredit());
            Assert.False(GlobalMidelin.CheckAndMakeOrders(false));
            Assert.Null(Ordered(11));
        }

        [Fact]
        public void WebSyncTasksAreCountedAndDeletedPerTerminal()
        {
            // Two tasks for terminal 9 and one for terminal 3: counting and deleting by terminal
            // id leaves the other terminal's task.
            Exec("INSERT INTO Jed_websync (ciel_id, obj_id, obj_typ) VALUES (9, 1, 1), (9, 2, 1), (3, 1, 1)");
            MidelinDataContext db = new MidelinDataContext();
            Assert.Equal(2, db.SqlGetWebSyncTaskCount(9));
            Assert.Equal(2, db.SqlDeleteTask(9));
            Assert.Equal(0, db.SqlGetWebSyncTaskCount(9));
            Assert.Equal(1, db.SqlGetWebSyncTaskCount(3));
        }
    }
}
