/*
 * Stores access records and cards with their identifiers in a SQL Server Compact database, using
 * one connection that Initialize opens. Initialize must run before any other member, because every
 * command is built on that connection. Initialize also runs the schema upgrade chain, which reads
 * the stored version and applies migrations one step at a time until it matches
 * RequiredDatabaseVersion. Card writes go through Insert(Card): GetCardId decides between updating
 * an existing row and calling InsertCard, and InsertIdents then rewrites the card's identifiers.
 * Reads map query rows back into Record and Card objects, folding the joined ident rows of one
 * card into a single Card.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Diagnostics;

using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.Data;

using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Data;
using Direction = DataTransfer.Classes.Data.Direction;
using DataTransfer.Classes.Global;



namespace ZENVEREN.Classes.Comm {
    public class SqlCE : ICommunication {
        /// <summary>
        /// Shared by every command; it stays null until Initialize runs, so CloseConnection also
        /// needs Initialize to have run first.
        /// </summary>
        SqlCeConnection con;

        /// <summary>
        /// Nothing in this class sets this flag; only the Initialized property reads or writes it.
        /// </summary>
        bool initialized;

        public void Initialize(string connectionString) {
            con = new SqlCeConnection(connectionString);
            con.Open();

            // Runs as soon as the connection opens, so Initialize throws when the stored schema
            // version is newer, unknown or cannot be read.
            ChechVersionDatabase();
        }

        public void CloseConnection() {
            if (con.State != ConnectionState.Closed) con.Close();
        }

        public bool Initialized {
            get { return initialized; }
            set { initialized = value; }
        }

        /// <summary>
        /// The migration chain in ChechVersionDatabase ends at this value, so raising it needs a
        /// matching step in that chain.
        /// </summary>
        Version requiredDatabaseVersion = new Version("1.6.3.0");

        public Version RequiredDatabaseVersion {
            get { return requiredDatabaseVersion; }
            set { requiredDatabaseVersion = value; }
        }

        public void ChechVersionDatabase() {
            string dbVer;

            try {
                // GetDatabaseVersion returns null on any error. A null here and any other failure
                // both surface as the single wrapped exception in the catch below.
                dbVer = GetDatabaseVersion();
                if (dbVer == null)
                    throw new Exception("Nepodarilo sa zistiť verziu databázy. Požadovaná verzia je " + RequiredDatabaseVersion.ToString());
            } catch (Exception ex) {
                // The exception thrown for a null version is caught here too and wrapped again,
                // with the original as the inner exception.
                throw new Exception("Nepodarilo sa zistiť verziu databázy. Požadovaná verzia je " + RequiredDatabaseVersion.ToString(), ex);
            }

            if (RequiredDatabaseVersion < new Version(dbVer))
                throw new Exception("Lokálna databáza má novšiu verziu " + dbVer + " ako je verzia používaná aplikáciou " + RequiredDatabaseVersion.ToString() + ". Urobte prosím update aplikácie.");

            while (RequiredDatabaseVersion != new Version(dbVer)) {
                string newVersion = "";

                if (dbVer == "1.1.1.0") {
                    newVersion = "1.4.0.0";

                    //create index
                    CreateTableIndex("Cards", new List<string>() { "extId" }, "idxExtId");
                    CreateTableIndex("Idents", new List<string>() { "cardId" }, "idxCardId");
                    CreateTableIndex("Idents", new List<string>() { "code", "type" }, "idxCodeType");
                }
                else if (dbVer == "1.4.0.0")
                    newVersion = "1.6.0.0";
                else if (dbVer == "1.6.0.0") {
                    // Adds the nullable allowed_zone column that GetCards reads and that
                    // Insert(Card) and InsertCard write.
                    SqlCeCommand myCommand = new SqlCeCommand("alter table cards add allowed_zone int null", con);
                    myCommand.ExecuteNonQuery();

                    newVersion = "1.6.2.0";
                }
                else if (dbVer == "1.6.2.0") {
                    // The 30-character width here matches the truncation in Insert(Record).
                    SqlCeCommand myCommand = new SqlCeCommand("alter table records add device_name nvarchar(30) null", con);
                    myCommand.ExecuteNonQuery();

                    newVersion = "1.6.3.0";
                }

                if (newVersion == "")
                    throw new Exception("Neznáma verzia databázy " + dbVer + ". Požadovaná verzia je " + RequiredDatabaseVersion.ToString());

                UpdateDatabaseVersion(newVersion);
                Manager.Manager.TraceSource.TraceData(TraceEventType.Information, 0, "Vykonaný update databázy z verzie " + dbVer + " na verziu " + newVersion);
                // The loop compares this in-memory value, not a re-read of the table.
                dbVer = newVersion;
            }
        }

        public void Insert(Record record) {
            string deviceName = "";

            if (!string.IsNullOrEmpty(record.DeviceName)) {
                deviceName = record.DeviceName;
                // Names longer than the 30-character device_name column are cut to their first 30
                // characters.
                if (deviceName.Length > 30)
                    deviceName = deviceName.Substring(0, 30);
            }

            // The time goes into the text with milliseconds, and direction and reason go in as
            // their integer enum values. A null or empty device name is stored as an empty string.
            SqlCeCommand myCommand = new SqlCeCommand("INSERT INTO Records(code, time, direction, reason, device_name) values (@code,'" + record.Time.ToString("yyyy-MM-ddTHH:mm:ss.fff") + "'," + ((int)record.Direction) + "," + ((int)record.Reason) + ",@deviceName)", con);
            myCommand.Parameters.AddWithValue("@code", record.Code ?? "");
            myCommand.Parameters.AddWithValue("@deviceName", deviceName);
            myCommand.ExecuteNonQuery(); //executeNonQuery returns number of affected rows
        }

        /// <summary>
        /// cmdStr must return the code, time, direction, reason, id and device_name columns. A
        /// missing column throws, while a NULL device_name leaves DeviceName unset.
        /// </summary>
        public RecordCollection GetRecordCollection(string cmdStr) {
            SqlCeCommand myCommand = new SqlCeCommand(cmdStr, con);

            DataSet ds = new DataSet();
            SqlCeDataAdapter da = new SqlCeDataAdapter(myCommand);
            da.Fill(ds);

            RecordCollection recordCollection = new RecordCollection();
            Record r;
            // Only the first result table is read.
            foreach (DataRow recordRow in ds.Tables[0].Rows) {
                r = new Record();

                r.Code = recordRow["code"].ToString();
                r.Time = (DateTime)recordRow["time"];
                r.Direction = (Direction)(int)recordRow["direction"];
                r.Reason = (DefaultReader)(int)recordRow["reason"];

                r.Id = (int)recordRow["id"];

                if (recordRow["device_name"] != null && recordRow["device_name"] != DBNull.Value)
                    r.DeviceName = recordRow["device_name"].ToString();

                recordCollection.Add(r);
            }

            return recordCollection;
        }

        public void Delete(Record record) {
            SqlCeCommand myCommand = new SqlCeCommand("DELETE FROM records WHERE id = " + record.Id, con);
            myCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Loads every record and then deletes each one by id, so N rows cost N+1 commands.
        /// </summary>
        public void DeleteAllRecords() {
            RecordCollection recordCollection = GetRecordCollection("select * from records");
            foreach (Record record in recordCollection) {
                Delete(record);
            }
        }

        /// <summary>
        /// Works as an upsert keyed on ExtId. An active card is updated and gets its idents
        /// replaced, or it is inserted when GetCardId throws DataNotFindException. An inactive card
        /// is deleted along with its idents, and a card that is not found is ignored.
        /// </summary>
        public void Insert(Card card) {
            int idOfCard;

            if (card.Actived) {
                try {
                    idOfCard = GetCardId(card);
                    // GetCardId either returns an id or throws. An id of 0 or less skips the
                    // update, but InsertIdents below still runs with that id.
                    if (idOfCard > 0) {
                        SqlCeCommand myCommand = new SqlCeCommand("UPDATE cards SET sex = " + (int)card.Sex + ", name = @name, saldoDate = '" + card.SaldoDate.ToString("yyyy-MM-ddTHH:mm:ss") + "',saldoTime = " + card.SaldoTime.ToString()
                                                                  + ", saldoType = " + (int)card.SaldoType + ", doorNo = @doorNo, phone = @phone,extId = '" + card.ExtId + "',allowed_zone = " + card.AllowedZone + " WHERE id = " + idOfCard, con);
                        myCommand.Parameters.AddWithValue("@name", card.Name ?? "");
                        myCommand.Parameters.AddWithValue("@doorNo", card.DoorNo ?? "");
                        myCommand.Parameters.AddWithValue("@phone", card.Phone ?? "");
                        myCommand.ExecuteNonQuery();

                        // The UPDATE parameters are cleared before the command is reused for the
                        // DELETE.
                        myCommand.Parameters.Clear();
                        myCommand.CommandText = "DELETE FROM idents WHERE cardId = " + idOfCard;
                        myCommand.ExecuteNonQuery();
                    }
                } catch (DataNotFindException) {
                    idOfCard = InsertCard(card);
                }

                // Runs for both the update path and the insert path, after the old idents are
                // gone.
                InsertIdents(card, idOfCard);
            } else { //delete card
                try {
                    idOfCard = GetCardId(card);
                    if (idOfCard > 0) {
                        SqlCeCommand myCommand = new SqlCeCommand("DELETE FROM cards WHERE id = " + idOfCard, con);
                        myCommand.ExecuteNonQuery();

                        myCommand.CommandText = "DELETE FROM idents WHERE cardId = " + idOfCard;
                        myCommand.ExecuteNonQuery();
                    }
                } catch (DataNotFindException) { //ak neexistuje
                }
            }
        }

        public Card GetCardByCode(string code) {
            // Single quotes in the code are doubled so the text stays inside the quoted literal.
            List<Card> cardList = GetCards("SELECT cards.*,idents.code, idents.type  FROM cards INNER JOIN idents ON idents.cardid = cards.id WHERE code = '" + (code ?? "").Replace("'", "''") + "'");

            // Returns the first matching card, or null both when nothing matches and when GetCards
            // fails.
            if (cardList != null && cardList.Count > 0)
                return cardList[0];
            else
                return null;
        }

        public List<Card> GetAllCards() {
            // Returns null rather than throwing on a query error, as GetCards does.
            return GetCards("select cards.*,idents.code, idents.type FROM cards INNER JOIN idents ON idents.cardid = cards.id");
        }

        /// <summary>
        /// Returns one Card per card id, with one Ident per joined row; an empty list when there are
        /// no rows, null on any error. NULL columns keep their defaults, and columns not listed
        /// below are ignored.
        /// </summary>
        public List<Card> GetCards(string cmdStr) {
            SqlCeCommand myCommand = new SqlCeCommand(cmdStr, con);

            List<Card> cards = new List<Card>();

            try {
                SqlCeDataReader myReader = myCommand.ExecuteReader();


                Card card;
                Ident ident;

                // A result with no rows returns the empty list, not null.
                if (!myReader.Read())
                    return cards;

                do {
                    card = new Card();
                    ident = new Ident();

                    for (int i = 0; i < myReader.FieldCount; i++) {
                        if (!myReader.IsDBNull(i)) {
                            switch (myReader.GetName(i)) {
                                case "id":
                                    // The id column sets both the card id and the CardId of the
                                    // ident built from the same row.
                                    card.Id = (int)myReader.GetValue(i);
                                    ident.CardId = card.Id;
                                    break;
                                case "sex":
                                    card.Sex = (Sex)(int)myReader.GetValue(i);
                                    break;
                                case "name":
                                    card.Name = (string)myReader.GetValue(i);
                                    break;
                                case "saldoDate":
                                    card.SaldoDate = (DateTime)myReader.GetValue(i);
                                    break;
                                case "saldoTime":
                                    card.SaldoTime = (int)myReader.GetValue(i);
                                    break;
                                case "saldoType":
                                    card.SaldoType = (DataTransfer.Classes.Data.SaldoType)(int)myReader.GetValue(i);
                                    break;
                                case "doorNo":
                                    card.DoorNo = (string)myReader.GetValue(i);
                                    break;
                                case "phone":
                                    card.Phone = (string)myReader.GetValue(i);
                                    break;
                                case "extId":
                                    card.ExtId = (int)myReader.GetValue(i);
                                    break;
                                case "allowed_zone":
                                    card.AllowedZone = (int)myReader.GetValue(i);
                                    break;
                                case "code":
                                    ident.Code = (string)myReader.GetValue(i);
                                    break;
                                case "type":
                                    ident.Type = (IdentType)(int)myReader.GetValue(i);
                                    break;
                            }
                        }
                    }

                    // Rows that share a card id fold into the first Card seen. For example, two
                    // rows with id 5 give one Card holding two Idents. This Card object replaces
                    // the new one, so that row's card columns are dropped.
                    if (cards.Any(x => x.Id == card.Id)) card = cards.Where(x => x.Id == card.Id).FirstOrDefault();
                    else cards.Add(card);

                    if (card.IdentCollection == null) card.IdentCollection = new IdentCollection();
                    card.IdentCollection.Add(ident);

                } while (myReader.Read());
            } catch (Exception ex) {
                // The trace label names GetCardByCode whichever caller ran the query.
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "GetCardByCode - ", ex);
                return null;
            }

            return cards;
        }

        public void UpdateRecord(int id, Direction direction, DefaultReader reason) {
            SqlCeCommand myCommand = new SqlCeCommand("UPDATE records SET direction = " + (int)direction + " , reason = " + (int)reason + " where id = " + id, con);
            myCommand.ExecuteNonQuery();
        }

        public int GetRecordId(string code) {
            // The 12-hour window is taken from the local clock. Ordering newest first makes
            // ExecuteScalar return the id of the latest matching record.
            SqlCeCommand myCommand = new SqlCeCommand("SELECT id FROM records WHERE code = @code and time > '" + DateTime.Now.AddHours(-12).ToString("yyyy-MM-ddTHH:mm:ss.fff") + "' order by time desc", con);
            myCommand.Parameters.AddWithValue("@code", code ?? "");
            Object temp = myCommand.ExecuteScalar();

            // -1 means no record with this code in the window.
            if (temp == null) return -1;

            return (int)temp;
        }

        public int GetCardId(Card card) {
            // Throws DataNotFindException instead of returning a sentinel. Insert(Card) depends on
            // that to route to InsertCard.
            SqlCeCommand myCommand = new SqlCeCommand("SELECT id FROM cards where extId = '" + card.ExtId.ToString() + "'", con);
            object tempObj = myCommand.ExecuteScalar();

            if (tempObj != null) return (int)tempObj;

            throw new DataNotFindException("Nastala chyba pri vyhľadávaní karty.");
        }

        public int InsertCard(Card card) {
            //insert cards into database
            SqlCeCommand myCommand = new SqlCeCommand("INSERT INTO cards (sex, name, saldoDate, saldoTime, saldoType, doorNo, phone, extId,allowed_zone) VALUES (" + (int)card.Sex + ",@name,'" + card.SaldoDate.ToString("yyyy-MM-dd") + "'," + card.SaldoTime + "," + (int)card.SaldoType + ",@doorNo,@phone,'" + card.ExtId.ToString() + "'," + card.AllowedZone + ")", con);
            myCommand.Parameters.AddWithValue("@name", card.Name ?? "");
            myCommand.Parameters.AddWithValue("@doorNo", card.DoorNo ?? "");
            myCommand.Parameters.AddWithValue("@phone", card.Phone ?? "");
            myCommand.ExecuteNonQuery();

            //get id of inserted card
            myCommand.Parameters.Clear();
            // The new id is read back by ExtId. If several rows share that ExtId, ExecuteScalar
            // gives the id from the first row returned.
            myCommand.CommandText = "SELECT id FROM cards WHERE extId = " + card.ExtId.ToString();
            object tempObj = myCommand.ExecuteScalar();

            if (tempObj != null) return (int)tempObj;

            throw new Exception("Nepodarilo sa pridať kartu do databazy.");
        }

        public void InsertIdents(Card card, int idOfCard) {
            SqlCeCommand myCommand = new SqlCeCommand();
            myCommand.Connection = con;

            // card.IdentCollection must not be null. Each ident becomes one row linked to
            // idOfCard.
            foreach (Ident ident in card.IdentCollection) {
                // The command is reused, so the previous ident's @code parameter is cleared first.
                myCommand.Parameters.Clear();
                myCommand.CommandText = "INSERT INTO idents (code, type, cardId) VALUES ( @code," + (int)ident.Type + " , '" + idOfCard + "')";
                myCommand.Parameters.AddWithValue("@code", ident.Code ?? "");
                myCommand.ExecuteNonQuery();
            }
        }

        public string GetRecordsCount() {
            try {
                SqlCeCommand myCommand = new SqlCeCommand("SELECT COUNT (id) FROM RECORDS", con);
                // Returns the count as text, or null on any error.
                return myCommand.ExecuteScalar().ToString();
            } catch (Exception) {
                return null;
            }
        }

        public string GetCardsCount() {
            try {
                SqlCeCommand myCommand = new SqlCeCommand("SELECT COUNT (id) FROM CARDS", con);
                // Returns the count as text, or null on any error.
                return myCommand.ExecuteScalar().ToString();
            } catch (Exception) {
                return null;
            }
        }

        public void DeleteAllCards() {
            try {
                // Idents are deleted before cards, and errors are swallowed, so a failure can
                // leave some rows in place.
                SqlCeCommand myCommand = new SqlCeCommand("DELETE FROM IDENTS", con);
                myCommand.ExecuteNonQuery();

                myCommand.CommandText = "DELETE FROM CARDS";
                myCommand.ExecuteNonQuery();
            } catch (Exception) { }
        }

        public string GetDatabaseVersion() {
            try {
                SqlCeCommand myCommand = new SqlCeCommand("SELECT value FROM OPTIONS WHERE [key] = 'version'", con);
                // With no version row, ExecuteScalar yields null and ToString throws, so the catch
                // returns null.
                return myCommand.ExecuteScalar().ToString();
            } catch (Exception) {
                return null;
            }
        }

        public void UpdateDatabaseVersion(string newVersion) {
            try {
                // Errors are swallowed, so a failed write goes unnoticed and the upgrade loop
                // still moves on.
                SqlCeCommand myCommand = new SqlCeCommand("UPDATE OPTIONS SET value = @value WHERE [key] = 'version'", con);
                myCommand.Parameters.AddWithValue("@value", newVersion ?? "");
                myCommand.ExecuteNonQuery();
            } catch (Exception) {
            }
        }

        public void CreateTableIndex(string table, List<string> columns, string idxName) {
            string cols = "";
            foreach (string col in columns) {
                // For columns code and type this builds "[code] ASC,[type] ASC,", and the trailing
                // comma is removed below.
                cols += "[" + col + "] ASC,";
            }
            // An empty column list leaves the parentheses empty.
            if (cols.Length > 0)
                cols = cols.Remove(cols.Length - 1);

            SqlCeCommand myCommand = new SqlCeCommand("CREATE NONCLUSTERED INDEX [" + idxName + "] ON [" + table + "] ( " + cols + ")", con);
            myCommand.ExecuteNonQuery();
        }
    }
}
