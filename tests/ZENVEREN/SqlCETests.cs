using System;
using System.IO;
using Direction = DataTransfer.Classes.Data.Direction;
using DataTransfer.Classes.Global;
using Xunit;
using ZENVEREN.Classes.Comm;
using ZENVEREN.Classes.Data;
using Record = ZENVEREN.Classes.Data.Record;

namespace EPTE.Tests.ZENVEREN
{
    /// <summary>
    /// The local attendance store through SqlCE, on a new Terminal.sdf that gets the shipped schema.
    /// </summary>
    public class SqlCETests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epte-sqlce-" + Guid.NewGuid().ToString("N"));
        private readonly SqlCE store = new SqlCE();

        public SqlCETests()
        {
            Directory.CreateDirectory(folder);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "Data", "Terminal.sql"), Path.Combine(folder, "Terminal.sql"));
            File.Copy(Path.Combine(bin, "Data", "Terminal.sdf"), Path.Combine(folder, "Terminal.sdf"));
            store.Initialize("Data Source =\"" + Path.Combine(folder, "Terminal.sdf") + "\"");
        }

        public void Dispose()
        {
            store.CloseConnection();
            Directory.Delete(folder, true);
        }

        private static Card NewCard(int extId, string name, params string[] codes)
        {
            Card card = new Card() { Actived = true, ExtId = extId, Name = name, SaldoDate = new DateTime(2024, 3, 1), AllowedZone = 5 };
            foreach (string code in codes)
                card.IdentCollection.Add(new Ident() { Code = code, Type = IdentType.RFID });
            return card;
        }

        [Fact]
        public void NewStoreHasCurrentSchemaVersion()
        {
            Assert.Equal("1.6.3.0", store.GetDatabaseVersion());
            Assert.Equal("0", store.GetCardsCount());
        }

        [Fact]
        public void CardIsFoundByAnyOfItsCodesAndUpdatedByExtId()
        {
            store.Insert(NewCard(17, "Novák", "0012345678", "0087654321"));

            Card found = store.GetCardByCode("0087654321");
            Assert.Equal("Novák", found.Name);
            Assert.Equal(17, found.ExtId);
            Assert.Equal(5, found.AllowedZone);
            Assert.Single(found.IdentCollection);
            Assert.Null(store.GetCardByCode("0000000000"));

            store.Insert(NewCard(17, "Nováková", "0011111111"));
            Assert.Equal("1", store.GetCardsCount());
            Assert.Null(store.GetCardByCode("0012345678"));
            Assert.Equal("Nováková", store.GetCardByCode("0011111111").Name);

            Card inactive = NewCard(17, "Nováková");
            inactive.Actived = false;
            store.Insert(inactive);
            Assert.Equal("0", store.GetCardsCount());
        }

        [Fact]
        public void LastRecordOfCodeIsCorrectedAndRecordsDeleted()
        {
            store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-5), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace, DeviceName = new string('T', 45) });
            store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-1), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
            Assert.Equal("2", store.GetRecordsCount());
            Assert.Equal(-1, store.GetRecordId("0099999999"));

            int last = store.GetRecordId("0012345678");
            store.UpdateRecord(last, Direction.OutOf, DefaultReader.Strava);

            RecordCollection records = store.GetRecordCollection("select * from records order by id");
            Assert.Equal(30, records[0].DeviceName.Length);
            Assert.Equal(Direction.Into, records[0].Direction);
            Assert.Equal(last, records[1].Id);
            Assert.Equal(Direction.OutOf, records[1].Direction);
            Assert.Equal(DefaultReader.Strava, records[1].Reason);

            store.DeleteAllRecords();
            Assert.Equal("0", store.GetRecordsCount());
        }
    }
}
