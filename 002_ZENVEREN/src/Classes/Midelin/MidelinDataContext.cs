/*
 * Provides a LINQ to SQL data context for the Jed_ tables, adding a connection check, per-entity
 * write hooks and a few raw SQL queries on top of DalretixDataContextBase. Every constructor
 * except the one that borrows another context's connection runs OnCreated. OnCreated issues a
 * trivial query, then either clears stale connection-failure messages or records a failure and
 * throws ConnectionLostException. During SubmitChanges, LINQ to SQL finds the Insert, Update and
 * Delete methods named after each entity type and calls them. These funnel into three shared
 * helpers, and the insert and update helpers run ControlUnique before the default dynamic SQL. The
 * static connection string and mapping source are shared by every instance, so changing
 * ConnectionString affects contexts created afterwards.
 */
using Dalretix.Classes.Controls;
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using ZENVEREN.Classes.Manager;


namespace ZENVEREN.Classes.Midelin
{
	public partial class MidelinDataContext : DalretixDataContextBase
	{
   	    /// <summary>
   	    /// Builds a second context over the connection of an existing context and adopts that
   	    /// context's current transaction, so commands issued here run in the same transaction.
   	    /// OnCreated is not called, so there is no connection check or message cleanup. This
   	    /// overload also does not pass the static mappingSource to the base constructor.
   	    /// </summary>
   	    public MidelinDataContext(DataContext context) : base(context.Connection)
        {
            // Must follow the base call so the transaction belongs to the connection just taken
            // over. SQL Server's client rejects commands on a connection with a pending local
            // transaction unless they are given that transaction. If the source context has no
            // open transaction, this copies null.
            this.Transaction = context.Transaction;
        }

    	       
        /// <summary>
        /// Read once from configuration when the type is first used. The ConnectionString setter
        /// replaces it for every context later built with the parameterless constructor.
        /// </summary>
        private static string connectionString = ZENVEREN.Classes.Manager.Manager.Config.EatConfig.ParametersMidelinDataContext.ConnectionString;

        /// <summary>
        /// Connection string for LINQ-TO-SQL data base.
        /// </summary>
        public static string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }
        /// <summary>
        /// Static, so the value set through LogLevel applies to every context in the process at
        /// once rather than per instance.
        /// </summary>
        private static int logLevel = 7967;
        /// <summary>
        /// Define how many data is logged in MidelinDataContext.
        /// </summary>
        public static int LogLevel
        {
            get { return logLevel; }
            set { logLevel = value; }
        }
        /// <summary>
        /// Runs at the end of each constructor that calls it and uses TransCount as a cheap round
        /// trip to prove the connection works. On success it removes stale ConnectionFail messages
        /// and refreshes the shown errors only when something was removed. Any exception inside the
        /// try block, including one from the message collection, is recorded and rethrown as
        /// ConnectionLostException, so the constructor fails and no context object is returned.
        /// </summary>
        private void OnCreated()
        {
            try
            {
                // The result is discarded; the call only forces a query so that a dead connection
                // surfaces here, during construction, rather than at the first real query.
                TransCount();
                // Counted before deletion so the comparison below can tell whether any
                // ConnectionFail message was present.
                int messageCountBefore = ZENVEREN.Classes.Manager.Manager.MManS.messageCollection.Count;
                ZENVEREN.Classes.Manager.Manager.MManS.messageCollection.DeleteMessages(ZENVEREN.ConfigEPTE.Messages.ErrorType.ConnectionFail);
                // Example: 4 messages, one of them ConnectionFail, leave 3 after deletion, and 4
                // != 3 refreshes the display. With no such message both counts match and
                // ShowErrorMessages is skipped, so a normal connect does not redraw errors.
                if (messageCountBefore != ZENVEREN.Classes.Manager.Manager.MManS.messageCollection.Count)
                {
                    Manager.Manager.MManS.ShowErrorMessages();
                }
            }

            catch (Exception innerException)
            {
                // Called before logging, reporting and throwing, so it is started even though the
                // constructor then fails.
                GlobalMidelin.ThreadTestConnectionStart();
                Manager.Manager.TraceSource.TraceData(System.Diagnostics.TraceEventType.Error, 0, "Nastal výpadok spojenia.", innerException);
                // Stored under ErrorType.ConnectionFail, the same type the success path deletes.
                // The next context that connects successfully therefore clears this message and
                // refreshes the display.
                Manager.Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Nastal výpadok spojenia. Nastala neočakávaná chyba (" + innerException.Message + ").",
                System.Diagnostics.TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.ConnectionFail, innerException));
                // Wraps the original exception so callers can catch one exception type for
                // connection loss while keeping the cause available as InnerException.
                throw new ConnectionLostException("Výpadok spojenia.", innerException);
            }
        }
        #region Delete instances
        /// <summary>
        /// LINQ to SQL looks on the context for a method named Delete plus the entity type name,
        /// taking one parameter of that type. During SubmitChanges it calls that method instead of
        /// issuing its own DELETE. Each method in this region just hands the entity to
        /// DeleteInstance. A newly mapped entity needs exactly this name and signature, or its
        /// deletes bypass DeleteInstance.
        /// </summary>
        private void DeleteJed_adrad(Jed_adrad instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_adrhi(Jed_adrhi instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_adrhl(Jed_adrhl instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_druhy(Jed_druhy instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_druobd(Jed_druobd instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_firma(Jed_firma instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedla(Jed_jedla instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedlistok(Jed_jedlistok instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedrecept(Jed_jedrecept instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedskup(Jed_jedskup instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedspecdni(Jed_jedspecdni instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jeduhr(Jed_jeduhr instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedvyd(Jed_jedvyd instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_jedvyh(Jed_jedvyh instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_kartskup(Jed_kartskup instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_karty(Jed_karty instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_normy(Jed_normy instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_obrhl(Jed_obrhl instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_obrpol(Jed_obrpol instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_receptnutric(Jed_receptnutric instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_receptpotrav(Jed_receptpotrav instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_receptskup(Jed_receptskup instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_receptsuroviny(Jed_receptsuroviny instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_receptsurovkart(Jed_receptsurovkart instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_recepty(Jed_recepty instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_sklhl(Jed_sklhl instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_skljed(Jed_skljed instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_sklpol(Jed_sklpol instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_sklstrav(Jed_sklstrav instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_sklvazb(Jed_sklvazb instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_skupiny(Jed_skupiny instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stavdod(Jed_stavdod instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stavkum(Jed_stavkum instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stravnici(Jed_stravnici instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stravnorm(Jed_stravnorm instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stravprop(Jed_stravprop instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_stravweb(Jed_stravweb instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_uhrady(Jed_uhrady instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_uziv(Jed_uziv instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_vykazhl(Jed_vykazhl instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_vykazskup(Jed_vykazskup instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_vykazstrav(Jed_vykazstrav instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_webkont(Jed_webkont instance)
        {
            DeleteInstance(instance);
        }

        private void DeleteJed_websync(Jed_websync instance)
        {
            DeleteInstance(instance);
        }

        #endregion

        #region Insert instances
        /// <summary>
        /// Same naming convention for inserts. Each method routes to InsertInstance, so every
        /// insert of these types passes through ControlUnique before the row is written.
        /// </summary>
        private void InsertJed_adrad(Jed_adrad instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_adrhi(Jed_adrhi instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_adrhl(Jed_adrhl instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_druhy(Jed_druhy instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_druobd(Jed_druobd instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_firma(Jed_firma instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedla(Jed_jedla instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedlistok(Jed_jedlistok instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedrecept(Jed_jedrecept instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedskup(Jed_jedskup instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedspecdni(Jed_jedspecdni instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jeduhr(Jed_jeduhr instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedvyd(Jed_jedvyd instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_jedvyh(Jed_jedvyh instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_kartskup(Jed_kartskup instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_karty(Jed_karty instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_normy(Jed_normy instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_obrhl(Jed_obrhl instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_obrpol(Jed_obrpol instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_receptnutric(Jed_receptnutric instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_receptpotrav(Jed_receptpotrav instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_receptskup(Jed_receptskup instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_receptsuroviny(Jed_receptsuroviny instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_receptsurovkart(Jed_receptsurovkart instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_recepty(Jed_recepty instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_sklhl(Jed_sklhl instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_skljed(Jed_skljed instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_sklpol(Jed_sklpol instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_sklstrav(Jed_sklstrav instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_sklvazb(Jed_sklvazb instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_skupiny(Jed_skupiny instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stavdod(Jed_stavdod instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stavkum(Jed_stavkum instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stravnici(Jed_stravnici instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stravnorm(Jed_stravnorm instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stravprop(Jed_stravprop instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_stravweb(Jed_stravweb instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_uhrady(Jed_uhrady instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_uziv(Jed_uziv instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_vykazhl(Jed_vykazhl instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_vykazskup(Jed_vykazskup instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_vykazstrav(Jed_vykazstrav instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_webkont(Jed_webkont instance)
        {
            InsertInstance(instance);
        }

        private void InsertJed_websync(Jed_websync instance)
        {
            InsertInstance(instance);
        }

        #endregion

        #region Update instances
        /// <summary>
        /// Update counterparts follow the same convention. They route to UpdateInstance, so
        /// ControlUnique runs before each UPDATE is generated.
        /// </summary>
        private void UpdateJed_adrad(Jed_adrad instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_adrhi(Jed_adrhi instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_adrhl(Jed_adrhl instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_druhy(Jed_druhy instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_druobd(Jed_druobd instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_firma(Jed_firma instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedla(Jed_jedla instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedlistok(Jed_jedlistok instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedrecept(Jed_jedrecept instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedskup(Jed_jedskup instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedspecdni(Jed_jedspecdni instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jeduhr(Jed_jeduhr instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedvyd(Jed_jedvyd instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_jedvyh(Jed_jedvyh instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_kartskup(Jed_kartskup instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_karty(Jed_karty instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_normy(Jed_normy instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_obrhl(Jed_obrhl instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_obrpol(Jed_obrpol instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_receptnutric(Jed_receptnutric instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_receptpotrav(Jed_receptpotrav instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_receptskup(Jed_receptskup instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_receptsuroviny(Jed_receptsuroviny instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_receptsurovkart(Jed_receptsurovkart instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_recepty(Jed_recepty instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_sklhl(Jed_sklhl instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_skljed(Jed_skljed instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_sklpol(Jed_sklpol instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_sklstrav(Jed_sklstrav instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_sklvazb(Jed_sklvazb instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_skupiny(Jed_skupiny instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stavdod(Jed_stavdod instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stavkum(Jed_stavkum instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stravnici(Jed_stravnici instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stravnorm(Jed_stravnorm instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stravprop(Jed_stravprop instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_stravweb(Jed_stravweb instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_uhrady(Jed_uhrady instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_uziv(Jed_uziv instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_vykazhl(Jed_vykazhl instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_vykazskup(Jed_vykazskup instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_vykazstrav(Jed_vykazstrav instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_webkont(Jed_webkont instance)
        {
            UpdateInstance(instance);
        }

        private void UpdateJed_websync(Jed_websync instance)
        {
            UpdateInstance(instance);
        }

        #endregion

        /// <summary>
        /// ExecuteDynamicDelete emits the same DELETE that LINQ to SQL generates when no override
        /// method exists, so routing through this hook keeps the default behavior.
        /// </summary>
        private void DeleteInstance(object instance)
        {
            ExecuteDynamicDelete(instance);
        }

        private void InsertInstance(object instance)
        {
            // Runs before ExecuteDynamicInsert, so an exception thrown from here stops the row
            // from being sent and propagates out of SubmitChanges.
            ControlUnique(instance);
            ExecuteDynamicInsert(instance);
        }

        private void UpdateInstance(object instance)
        {
            // Same order as for inserts: ControlUnique sees the entity with its changed values
            // before the UPDATE is generated and sent.
            ControlUnique(instance);
            ExecuteDynamicUpdate(instance);
        }

        private void ControlUnique(object instance)
        {
        }

        #region Functions

        /// <summary>
        /// Transaction count, for check de/ginitialization transaction.
        /// </summary>
        /// <returns></returns>
        public int TransCount()
        {
            // @@TRANCOUNT is the number of open transactions on this connection and is 0 outside
            // any transaction. When the context has a Transaction assigned, LINQ to SQL runs the
            // query inside it, so the count includes that transaction. FirstOrDefault turns an
            // empty result into 0 as well.
            return (from t in this.ExecuteQuery<int>("select @@TRANCOUNT", "")
                    select t).FirstOrDefault();
        }

        /// <summary>
        /// Sums, for one user, the price expression from Jed_normy over that user's jedvyd rows
        /// that have vydaj_id = 0 and vydaj &gt; 100. Each row is priced by the norm whose group
        /// matches the user's group in Jed_stravskup, whose kind matches the row's druh_id, and
        /// whose date range contains the row's day.
        /// </summary>
        public decimal SqlGetUserPrice(int userId)
        {
            // userId fills both {1} slots; for example, 12 gives stravskup.strav_id = 12 and
            // jedvyd.strav_id = 12. GetKindPriceString receives the normy alias so its text fits
            // inside Sum({0}). BETWEEN includes both dat_od and dat_do. A jedvyd row matching
            // several normy or stravskup rows is summed once per match.
            string sql = string.Format(


                "Select Sum({0}) As sCena_neuhr " +
                " From Jed_jedvyd As jedvyd " +
                " Inner join Jed_stravskup As stravskup On stravskup.strav_id = {1} and jedvyd.strav_id = stravskup.strav_id " +
	            " Inner join Jed_normy As normy On normy.skup_id = stravskup.skup_id And normy.druh_id = jedvyd.druh_id And jedvyd.den between normy.dat_od and normy.dat_do " +
                " Where jedvyd.strav_id = {1} and jedvyd.vydaj_id = 0 and jedvyd.vydaj > 100 Group by jedvyd.strav_id ",
                Jed_normy.GetKindPriceString("normy"), userId);

            // Grouping by strav_id yields one row or none. With no matching rows, FirstOrDefault
            // returns 0m, which looks the same as a real zero sum.
            return  (from d in ExecuteQuery<decimal>(sql, "")
                     select d).FirstOrDefault();
        }

        /// <summary>
        /// Evaluates the price expression for a single Jed_normy row; for example, normId 7 selects
        /// norm_Id = 7. A missing norm returns 0 through FirstOrDefault rather than raising an
        /// error.
        /// </summary>
        public decimal SqlGetNormPrice(int normId)
        {
            string sql = string.Format("Select {0} From Jed_normy As normy " + 
                " Where norm_Id = {1} ",
                Jed_normy.GetKindPriceString("normy"), normId);
            
            return (from d in ExecuteQuery<decimal>(sql, "")
                    select d).FirstOrDefault();
        }


        /// <summary>
        /// count(*) always returns exactly one row, so the result is the number of jed_websync rows
        /// whose ciel_id equals termId, or 0 when none exist.
        /// </summary>
        public int SqlGetWebSyncTaskCount(int termId)
        {
            string sql = string.Format("Select count(*) from jed_websync where ciel_id = {0}", termId);
            return (from t in this.ExecuteQuery<int>(sql, "")
                     select t).FirstOrDefault();
        }

         /// <summary>
         /// Deletes every jed_websync row for the given ciel_id directly in the database. This
         /// bypasses the DeleteJed_websync hook and does not touch Jed_websync entities already
         /// tracked by this context. The return value is the affected row count reported by
         /// ExecuteCommand.
         /// </summary>
         public int SqlDeleteTask(int termId)
        {
                string sql = string.Format(" Delete from jed_websync where ciel_id = {0}", termId);
                return this.ExecuteCommand(sql, "");
        }
        
        #endregion

   }

}


namespace ZENVEREN.Classes.Midelin
{
	 

	public partial class MidelinDataContext : DalretixDataContextBase
    {
        /// <summary>
        /// Uses the static ConnectionString and the shared attribute mapping, then runs OnCreated.
        /// Construction itself therefore makes a database round trip and may throw
        /// ConnectionLostException.
        /// </summary>
        public MidelinDataContext() :
                base(ConnectionString, mappingSource)
        {
            OnCreated();
        }
		

        /// <summary>
        /// Same as the parameterless constructor but with an explicit connection string; the static
        /// ConnectionString is left unchanged.
        /// </summary>
        public MidelinDataContext(string connection) :
                base(connection, mappingSource)
        {
            OnCreated();
        }
		

        /// <summary>
        /// Wraps an existing connection object, and OnCreated's query runs on it. Unlike the
        /// constructor taking a DataContext, no transaction is copied.
        /// </summary>
        public MidelinDataContext(IDbConnection connection) :
                base(connection, mappingSource)
        {
            OnCreated();
        }
				

        /// <summary>
        /// The mappingSource parameter hides the static field here, so the caller's mapping is used
        /// instead of the shared attribute mapping.
        /// </summary>
        public MidelinDataContext(string connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
            OnCreated();
        }
		

        /// <summary>
        /// Connection-object variant of the overload above; the caller's mapping source is used and
        /// OnCreated still runs.
        /// </summary>
        public MidelinDataContext(IDbConnection connection, MappingSource mappingSource) :
                base(connection, mappingSource)
        {
            OnCreated();
        }

        /// <summary>
        /// GetTable returns the context's table for the entity type. For types with Insert, Update
        /// or Delete methods in this class, changes submitted through the table go through those
        /// hooks.
        /// </summary>
        public System.Data.Linq.Table<Jed_adrad> Jed_adrads
        {
            get
            {
                return this.GetTable<Jed_adrad>();
            }
        }

        public System.Data.Linq.Table<Jed_websync> Jed_websyncs
        {
            get
            {
                // SqlGetWebSyncTaskCount and SqlDeleteTask reach the same table through raw SQL
                // instead of this property, so their changes are not reflected in entities already
                // loaded from it.
                return this.GetTable<Jed_websync>();
            }
        }


        public System.Data.Linq.Table<Jed_adrhi> Jed_adrhis
        {
            get
            {
                return this.GetTable<Jed_adrhi>();
            }
        }

        public System.Data.Linq.Table<Jed_adrhl> Jed_adrhls
        {
            get
            {
                return this.GetTable<Jed_adrhl>();
            }
        }

        public System.Data.Linq.Table<Jed_druhy> Jed_druhies
        {
            get
            {
                return this.GetTable<Jed_druhy>();
            }
        }

        public System.Data.Linq.Table<Jed_druobd> Jed_druobds
        {
            get
            {
                return this.GetTable<Jed_druobd>();
            }
        }

        public System.Data.Linq.Table<Jed_firma> Jed_firmas
        {
            get
            {
                return this.GetTable<Jed_firma>();
            }
        }

        public System.Data.Linq.Table<Jed_jedla> Jed_jedlas
        {
            get
            {
                return this.GetTable<Jed_jedla>();
            }
        }

        public System.Data.Linq.Table<Jed_jedlistok> Jed_jedlistoks
        {
            get
            {
                return this.GetTable<Jed_jedlistok>();
            }
        }

        public System.Data.Linq.Table<Jed_jedrecept> Jed_jedrecepts
        {
            get
            {
                return this.GetTable<Jed_jedrecept>();
            }
        }

        public System.Data.Linq.Table<Jed_jedskup> Jed_jedskups
        {
            get
            {
                return this.GetTable<Jed_jedskup>();
            }
        }

        public System.Data.Linq.Table<Jed_jedspecdni> Jed_jedspecdnis
        {
            get
            {
                return this.GetTable<Jed_jedspecdni>();
            }
        }

        public System.Data.Linq.Table<Jed_jeduhr> Jed_jeduhrs
        {
            get
            {
                return this.GetTable<Jed_jeduhr>();
            }
        }

        public System.Data.Linq.Table<Jed_jedvyd> Jed_jedvyds
        {
            get
            {
                return this.GetTable<Jed_jedvyd>();
            }
        }

        /// <summary>
        /// Jed_jedvydaud has no Insert, Update or Delete method in this class, so SubmitChanges
        /// uses LINQ to SQL's own generated SQL for it and ControlUnique never runs. The same holds
        /// for Jed_jedvydhi, Jed_licencie, Jed_stravskup, Jed_uzivskup and Jed_vykazjed.
        /// </summary>
        public System.Data.Linq.Table<Jed_jedvydaud> Jed_jedvydauds
        {
            get
            {
                return this.GetTable<Jed_jedvydaud>();
            }
        }

        public System.Data.Linq.Table<Jed_jedvydhi> Jed_jedvydhis
        {
            get
            {
                return this.GetTable<Jed_jedvydhi>();
            }
        }

        public System.Data.Linq.Table<Jed_jedvyh> Jed_jedvyhs
        {
            get
            {
                return this.GetTable<Jed_jedvyh>();
            }
        }

        public System.Data.Linq.Table<Jed_kartskup> Jed_kartskups
        {
            get
            {
                return this.GetTable<Jed_kartskup>();
            }
        }

        public System.Data.Linq.Table<Jed_karty> Jed_karties
        {
            get
            {
                return this.GetTable<Jed_karty>();
            }
        }

        public System.Data.Linq.Table<Jed_licencie> Jed_licencies
        {
            get
            {
                return this.GetTable<Jed_licencie>();
            }
        }

        /// <summary>
        /// Jed_normy also supplies GetKindPriceString, which SqlGetUserPrice and SqlGetNormPrice
        /// splice into their raw SQL with the normy alias.
        /// </summary>
        public System.Data.Linq.Table<Jed_normy> Jed_normies
        {
            get
            {
                return this.GetTable<Jed_normy>();
            }
        }

        public System.Data.Linq.Table<Jed_obrhl> Jed_obrhls
        {
            get
            {
                return this.GetTable<Jed_obrhl>();
            }
        }

        public System.Data.Linq.Table<Jed_obrpol> Jed_obrpols
        {
            get
            {
                return this.GetTable<Jed_obrpol>();
            }
        }

        public System.Data.Linq.Table<Jed_receptnutric> Jed_receptnutrics
        {
            get
            {
                return this.GetTable<Jed_receptnutric>();
            }
        }

        public System.Data.Linq.Table<Jed_receptpotrav> Jed_receptpotravs
        {
            get
            {
                return this.GetTable<Jed_receptpotrav>();
            }
        }

        public System.Data.Linq.Table<Jed_receptskup> Jed_receptskups
        {
            get
            {
                return this.GetTable<Jed_receptskup>();
            }
        }

        public System.Data.Linq.Table<Jed_receptsuroviny> Jed_receptsurovinies
        {
            get
            {
                return this.GetTable<Jed_receptsuroviny>();
            }
        }

        public System.Data.Linq.Table<Jed_receptsurovkart> Jed_receptsurovkarts
        {
            get
            {
                return this.GetTable<Jed_receptsurovkart>();
            }
        }

        public System.Data.Linq.Table<Jed_recepty> Jed_recepties
        {
            get
            {
                return this.GetTable<Jed_recepty>();
            }
        }

        public System.Data.Linq.Table<Jed_sklhl> Jed_sklhls
        {
            get
            {
                return this.GetTable<Jed_sklhl>();
            }
        }

        public System.Data.Linq.Table<Jed_skljed> Jed_skljeds
        {
            get
            {
                return this.GetTable<Jed_skljed>();
            }
        }

        public System.Data.Linq.Table<Jed_sklpol> Jed_sklpols
        {
            get
            {
                return this.GetTable<Jed_sklpol>();
            }
        }

        public System.Data.Linq.Table<Jed_sklstrav> Jed_sklstravs
        {
            get
            {
                return this.GetTable<Jed_sklstrav>();
            }
        }

        public System.Data.Linq.Table<Jed_sklvazb> Jed_sklvazbs
        {
            get
            {
                return this.GetTable<Jed_sklvazb>();
            }
        }

        public System.Data.Linq.Table<Jed_skupiny> Jed_skupinies
        {
            get
            {
                return this.GetTable<Jed_skupiny>();
            }
        }

        public System.Data.Linq.Table<Jed_stavdod> Jed_stavdods
        {
            get
            {
                return this.GetTable<Jed_stavdod>();
            }
        }

        public System.Data.Linq.Table<Jed_stavkum> Jed_stavkums
        {
            get
            {
                return this.GetTable<Jed_stavkum>();
            }
        }

        public System.Data.Linq.Table<Jed_stravnici> Jed_stravnicis
        {
            get
            {
                return this.GetTable<Jed_stravnici>();
            }
        }

        public System.Data.Linq.Table<Jed_stravnorm> Jed_stravnorms
        {
            get
            {
                return this.GetTable<Jed_stravnorm>();
            }
        }

        public System.Data.Linq.Table<Jed_stravprop> Jed_stravprops
        {
            get
            {
                return this.GetTable<Jed_stravprop>();
            }
        }

        /// <summary>
        /// SqlGetUserPrice joins this same table in raw SQL to find the user's group before
        /// matching norms.
        /// </summary>
        public System.Data.Linq.Table<Jed_stravskup> Jed_stravskups
        {
            get
            {
                return this.GetTable<Jed_stravskup>();
            }
        }

        public System.Data.Linq.Table<Jed_stravweb> Jed_stravwebs
        {
            get
            {
                return this.GetTable<Jed_stravweb>();
            }
        }

        public System.Data.Linq.Table<Jed_uhrady> Jed_uhradies
        {
            get
            {
                return this.GetTable<Jed_uhrady>();
            }
        }

        public System.Data.Linq.Table<Jed_uziv> Jed_uzivs
        {
            get
            {
                return this.GetTable<Jed_uziv>();
            }
        }

        public System.Data.Linq.Table<Jed_uzivskup> Jed_uzivskups
        {
            get
            {
                return this.GetTable<Jed_uzivskup>();
            }
        }

        public System.Data.Linq.Table<Jed_vykazhl> Jed_vykazhls
        {
            get
            {
                return this.GetTable<Jed_vykazhl>();
            }
        }

        public System.Data.Linq.Table<Jed_vykazjed> Jed_vykazjeds
        {
            get
            {
                return this.GetTable<Jed_vykazjed>();
            }
        }

        public System.Data.Linq.Table<Jed_vykazskup> Jed_vykazskups
        {
            get
            {
                return this.GetTable<Jed_vykazskup>();
            }
        }

        public System.Data.Linq.Table<Jed_vykazstrav> Jed_vykazstravs
        {
            get
            {
                return this.GetTable<Jed_vykazstrav>();
            }
        }

        public System.Data.Linq.Table<Jed_webkont> Jed_webkonts
        {
            get
            {
                return this.GetTable<Jed_webkont>();
            }
        }

		/// <summary>
		/// Maps to the stored procedure dbo.SetOrder. ExecuteMethodCall reads the Function and
		/// Parameter attributes of the current method through reflection, so the arguments passed
		/// must match the declared parameters in number and order. A null Nullable argument is sent
		/// as SQL NULL, and the result is the procedure's integer return value.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SetOrder")]
		public int SetOrder([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> user_id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> menu_id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> kind_id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> day, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> quantity, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> viewer_id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> menu_no, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> return_xml, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> mas_order)
		{
			// GetCurrentMethod must be called inside this method itself; moving the call into a
			// helper would make LINQ to SQL read the helper's attributes instead.
			IExecuteResult result = ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), user_id, menu_id, kind_id, day, quantity, viewer_id, menu_no, return_xml, mas_order);
			return ((int)(result.ReturnValue));
		}

		/// <summary>
		/// Calls dbo.SetOrders with a date range instead of a single day. The same reflection rule
		/// applies, and the procedure's return value is cast to int.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.SetOrders")]
		public int SetOrders([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> user_id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> day_from, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> day_to, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> quantity, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> viewer_id)
		{
			IExecuteResult result = ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), user_id, day_from, day_to, quantity, viewer_id);
		    return ((int)(result.ReturnValue));
		}


        /// <summary>
        /// One AttributeMappingSource is shared by every context built through the constructors
        /// that pass this field. Mapping metadata read from the entity attributes is therefore
        /// built once and reused rather than rebuilt per context.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();
    }
}
