/*
 * Contract for local storage of cards and attendance records. Callers first call Initialize with a
 * connection string, then insert, query, update and delete through the remaining members, and
 * finally call CloseConnection. The counts and the database version are returned as strings.
 */
using System.Collections.Generic;
using Direction = DataTransfer.Classes.Data.Direction;
using DataTransfer.Classes.Global;
using ZENVEREN.Classes.Data;

namespace ZENVEREN.Classes.Comm
{
    /// <summary>
    /// Lokálne úložisko kariet a snímaní (implementuje ho SqlCE).
    /// </summary>
    public interface ICommunication
    {
        bool Initialized { get; set; }
        void Initialize(string connectionString);
        void CloseConnection();
        void Insert(Record record);
        void Insert(Card card);
        void Delete(Record record);
        void DeleteAllRecords();
        void DeleteAllCards();
        RecordCollection GetRecordCollection(string cmdStr);
        Card GetCardByCode(string code);
        List<Card> GetAllCards();
        /// <summary>
        /// UpdateRecord takes an int record id, the same type that GetRecordId returns for a card
        /// code.
        /// </summary>
        void UpdateRecord(int id, Direction direction, DefaultReader reason);
        int GetRecordId(string code);
        string GetRecordsCount();
        string GetCardsCount();
        string GetDatabaseVersion();
    }
}
