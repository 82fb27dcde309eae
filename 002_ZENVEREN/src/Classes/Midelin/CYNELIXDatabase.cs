/*
 * Reads a user's meal counters for the current month from a SQL Server database and a user's total
 * ordered quantity through a LINQ to SQL data context. Each result is kept in static fields and
 * reused for up to one hour. GetUserFoodCounter builds a FOR XML query, ReadFromDB joins the
 * returned XML text, and Deserialize turns it into a UserFoodCounter. Each cache is one slot
 * shared by all instances and is overwritten by the latest successful read. Timing events go to
 * GlobalMidelin.EventStopwatch along the way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Linq;


namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Výstupy z databáze CYNELIX Norice
    /// </summary>
    public class CYNELIXDatabase
    {
        /// <summary>
        /// Cache objektu pro minulý pokus
        /// </summary>
        private static UserFoodCounter lastUserFoodCounter = null;

        /// <summary>
        /// Vrací počítadlo stravů uživatele
        /// </summary>
        /// <param name="userNo">Rodné číslo uživatele</param>
        /// <returns>stavy stavů v CYNELIX Noris databázy</returns>
        public UserFoodCounter GetUserFoodCounter(string userNo)
        {
            GlobalMidelin.EventStopwatch.AddEvent("GetUserFoodCounter 1");
            // Copies the static cache to a local, so the checks and the return use one reference
            // even if another call replaces the field in between.
            var tmpLastUserFoodCounter = lastUserFoodCounter;
            if (tmpLastUserFoodCounter != null)
            {
                // The cached counter is reused only while it is under one hour old and was read
                // for the same user number; for example, one created at 10:00 is reused until
                // 11:00.
                if (tmpLastUserFoodCounter.CreateDate.AddHours(1) > DateTime.Now &&
                    tmpLastUserFoodCounter.UserNo == userNo)
                    return tmpLastUserFoodCounter;
            }

            //pokud je ještě nový měsíc, v CYNELIX noris to přepíše teprve první den v daném mdsíci,proto odečítám -ZENVEREN.Classes.Manager.Manager.Config.EatConfig.CYNELIXFoodCounterTolerance min
            var toDate = DateTime.Now.AddMinutes(-1 * ZENVEREN.Classes.Manager.Manager.Config.EatConfig.CYNELIXFoodCounterTolerance);
            // True during the first tolerance minutes of a month. For example, with a tolerance of
            // 30, a call at 00:10 on 1 March gives a toDate of 23:40 on the last day of February,
            // so the months differ.
            var isSomeThingFromLastMonth = DateTime.Now.Month != toDate.Month;

            GlobalMidelin.EventStopwatch.AddEvent("GetUserFoodCounter 2");
            // FoodPlan sums from the first to the last day of the month ({1} to {3}), while the
            // other sums run from the first day to toDate ({1} to {2}). FOR XML AUTO, ELEMENTS
            // names each row element after the alias UserFoodCounter, which is the root name
            // XmlSerializer expects for that type.
            string xml = this.ReadFromDB(String.Format(@"declare @empId varchar(10); select @empId = id from doch_employees where p_num = @pNum; select top 1 
                (select SUM(foodPlan.food_plan) from doch_dayinfo as foodPlan where foodPlan.id_emp = @empId and foodPlan.day_date >= '{1}' and foodPlan.day_date <= '{3}') as FoodPlan,
                sum(nongained_count) as NonGainedCount,
                sum(food_ordered) as FoodOrdered,
                sum(food_gained - food_plan) as FoodPlanCorrection
                from doch_dayinfo as UserFoodCounter where id_emp = @empId and day_date >= '{1}' and day_date <= '{2}' FOR XML auto, ELEMENTS
            ", userNo,
            new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString(GlobalMidelin.DateFormat),
            toDate.ToString(GlobalMidelin.DateFormat),
            new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)).ToString(GlobalMidelin.DateFormat)),
            new SqlParameter("@pNum", userNo ?? ""));
            GlobalMidelin.EventStopwatch.AddEvent("GetUserFoodCounter 3");
            // An empty string means no rows were read, and null means a SqlException was caught.
            // Either way the method returns null and leaves the cache unchanged.
            if (String.IsNullOrEmpty(xml))
                return null;

            var retVal = Deserialize(xml, typeof(UserFoodCounter)) as UserFoodCounter;
            if (retVal != null)
            {
                retVal.CreateDate = DateTime.Now;
                retVal.UserNo = userNo;

                // Inside the tolerance window the first of the month is later than toDate, so the
                // sums over that range find no rows. These two values are then reported as zero.
                if (isSomeThingFromLastMonth)
                {
                    retVal.FoodPlanCorrection = 0;
                    retVal.NonGainedCount = 0;
                }

                // Only a successfully deserialized counter replaces the cache.
                lastUserFoodCounter = retVal;
            }
            GlobalMidelin.EventStopwatch.AddEvent("GetUserFoodCounter 4");
            return retVal;
        }

        internal static object Deserialize(string xml, Type type)
        {
            // Puts an XML declaration in front of the fragment from the database before parsing
            // it.
            xml = @"<?xml version=""1.0"" encoding=""utf-8""?>
" + xml;
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
            System.IO.StringReader reader = new System.IO.StringReader(xml);
            return serializer.Deserialize(System.Xml.XmlReader.Create(reader));
        }
        /// <summary>
        /// Vrací hodnotu z DB Naris
        /// </summary>
        /// <param name="cmdStr"></param>
        /// <param name="sqlParams"></param>
        /// <returns></returns>
        private string ReadFromDB(string cmdStr, params SqlParameter[] sqlParams)
        {
            GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 1");
            // A new connection is built from the configured connection string on every call.
            SqlConnection connection = new SqlConnection(ZENVEREN.Classes.Manager.Manager.Config.EatConfig.CYNELIXFoodCounterDatabase.ConnectionString);
            SqlCommand command = new SqlCommand(cmdStr, connection);
            if (sqlParams != null)
                command.Parameters.AddRange(sqlParams);
            GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 2");
            connection.Open();
            try
            {
                GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 3");
                // Only column 0 of each row is read. SQL Server can split a FOR XML result across
                // several rows, so appending the rows in order rebuilds the whole document.
                SqlDataReader reader = command.ExecuteReader();
                StringBuilder result = new StringBuilder("");
                while (reader.Read())
                {
                    result.Append(reader.GetString(0));
                }
                var retVal = result.ToString();
                GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 4");
                return retVal;
            }
            catch (SqlException)
            {
                // Only SQL errors raised while executing or reading become null. An exception from
                // Open happens before the try block, so it reaches the caller.
                return null;
            }
            finally
            {
                // Errors from closing are swallowed, so they cannot replace the value being
                // returned or an exception already in flight.
                try
                {
                    GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 5");
                    connection.Close();
                    GlobalMidelin.EventStopwatch.AddEvent("ReadFromDB 6");
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Počitadlo stavu stravníka
        /// </summary>
        public class UserFoodCounter
        {
            /// <summary>
            /// Plán plánu
            /// </summary>
            public int? FoodPlan { get; set; }
            /// <summary>
            /// Korekce plánu plánu za aktuální měsíc
            /// </summary>
            public int? FoodPlanCorrection { get; set; }
            /// <summary>
            /// Nevyzvednuté obědy za konkrétní období
            /// </summary>
            public int? NonGainedCount { get; set; }
            /// <summary>
            /// Datum a čas vytvoření tohoto dotazu na stravu v databázi CYNELIX
            /// </summary>
            public DateTime CreateDate { get; set; }
            /// <summary>
            /// Rodné číslo uživatele pro které to bylo načteno
            /// </summary>
            public string UserNo { get; set; }
            /// <summary>
            /// Objednaná strava za aktuální měsíc
            /// </summary>
            public int? FoodOrdered { get; set; }
        }

        /// <summary>
        /// Totoál objednaných stravy za urcité období reálá data z databáze Midelin
        /// </summary>
        /// <param name="fromDate">Od data</param>
        /// <param name="toDate">Do data</param>
        /// <param name="userId">Id uživatele</param>
        /// <returns>Totoál objednaných stravy za urcité období</returns>
        internal int? GetTotalOrderQuantity(DateTime fromDate, DateTime toDate, int userId)
        {
            var lastUserIdOut = lastTotalOrderUserId;
            // A cache hit needs the same user, the same month number of fromDate, and a stored
            // value and time. Neither toDate nor the year is compared.
            if (lastUserIdOut == userId && lastTotalOrderMonth == fromDate.Month && lastTotalOrderValue != null && lastTotalOrderDate != null)
            {
                if (lastTotalOrderDate.Value.AddHours(1) > DateTime.Now)
                    return lastTotalOrderValue;
            }
            
            MidelinDataContext dc = new MidelinDataContext();
            var query = (from j in dc.Jed_jedvyds
                         where j.strav_id == userId && j.den >= fromDate.Date && j.den <= toDate.Date
                         select j.mn_obj).ToList();

            // Sums the ordered quantities of the matching rows; no rows gives 0.
            var retVal = (query != null && query.Count > 0) ? query.Sum() : 0;
            
            // Overwrites the single cache slot with this user, month and result.
            lastTotalOrderUserId = userId;
            lastTotalOrderMonth = fromDate.Month;
            lastTotalOrderValue = retVal;
            lastTotalOrderDate = DateTime.Now;
            
            return retVal;
        }
        private static int? lastTotalOrderUserId = null;
        private static int? lastTotalOrderMonth = null;
        private static int? lastTotalOrderValue = null;
        private static DateTime? lastTotalOrderDate = null;

        public static void test()
        {
            MidelinDataContext dc = new MidelinDataContext();
        }

        /// <summary>
        /// Smaže cache celkového objednaného množství
        /// </summary>
        public static void DeleteCache()
        {
            // Clearing only the user id is enough to force a fresh read, because a null id never
            // equals the int userId checked in GetTotalOrderQuantity.
            lastTotalOrderUserId = null;
        }
    }
}
