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
    /// A new Terminal.sdf that gets the shipped schema script (changed by the subclass) and is
    /// opened through SqlCE.
    /// </summary>
    public abstract class SqlCEStore : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance, and so each test,
        /// gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epte-sqlce-" + Guid.NewGuid().ToString("N"));
        private readonly SqlCE store = new SqlCE();

        /// <param name="schema">changes the shipped schema script before the store is opened</param>
        protected SqlCEStore(Func<string, string> schema)
        {
            Directory.CreateDirectory(folder);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // The edited script is written next to the copy before Initialize, so opening the
            // store sees it and not the one in bin/Data.
            File.WriteAllText(Path.Combine(folder, "Terminal.sql"), schema(File.ReadAllText(Path.Combine(bin, "Data", "Terminal.sql"))));
            // Tests work on a copy, so the shipped database in the output folder stays unchanged
            // between runs.
            File.Copy(Path.Combine(bin, "Data", "Terminal.sdf"), Path.Combine(folder, "Terminal.sdf"));
            store.Initialize("Data Source =\"" + Path.Combine(folder, "Terminal.sdf") + "\"");
        }

        protected SqlCE Store { get { return store; } }

        public void Dispose()
        {
            // The connection is closed first so the database file is released before the folder is
            // deleted recursively.
            store.CloseConnection();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The local attendance store through SqlCE.
    /// </summary>
    public class SqlCETests : SqlCEStore
    {
        /// <summary>
        /// The identity transform keeps the shipped schema at version 1.6.3.0.
        /// </summary>
        public SqlCETests() : base(schema => schema) { }

        private static Card NewCard(int extId, string name, params string[] codes)
        {
            // The fixed AllowedZone of 5 lets the lookup test check that the value is stored and
            // read back.
            Card card = new Card() { Actived = true, ExtId = extId, Name = name, SaldoDate = new DateTime(2024, 3, 1), AllowedZone = 5 };
            foreach (string code in codes)
                card.IdentCollection.Add(new Ident() { Code = code, Type = IdentType.RFID });
            return card;
        }

        [Fact]
        public void NewStoreHasCurrentSchemaVersion()
        {
            Assert.Equal("1.6.3.0", Store.GetDatabaseVersion());
            Assert.Equal("0", Store.GetCardsCount());
        }

        [Fact]
        public void CardIsFoundByAnyOfItsCodesAndUpdatedByExtId()
        {
            Store.Insert(NewCard(17, "Novák", "0012345678", "0087654321"));

            Card found = Store.GetCardByCode("0087654321");
            Assert.Equal("Novák", found.Name);
            Assert.Equal(17, found.ExtId);
            Assert.Equal(5, found.AllowedZone);
            // Two idents were inserted, but the card found by one code holds a single ident.
            Assert.Single(found.IdentCollection);
            Assert.Null(Store.GetCardByCode("0000000000"));

            // A second insert with ExtId 17 replaces the first card: the count stays 1 and the old
            // code no longer matches.
            Store.Insert(NewCard(17, "Nováková", "0011111111"));
            Assert.Equal("1", Store.GetCardsCount());
            Assert.Null(Store.GetCardByCode("0012345678"));
            Assert.Equal("Nováková", Store.GetCardByCode("0011111111").Name);

            Card inactive = NewCard(17, "Nováková");
            inactive.Actived = false;
            // Inserting an inactive card with an existing ExtId removes that card, so the count
            // drops to 0.
            Store.Insert(inactive);
            Assert.Equal("0", Store.GetCardsCount());
        }

        [Fact]
        public void LastRecordOfCodeIsCorrectedAndRecordsDeleted()
        {
            // This 45-character device name is read back at 30 characters.
            Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-5), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace, DeviceName = new string('T', 45) });
            Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-1), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
            Assert.Equal("2", Store.GetRecordsCount());
            Assert.Equal(-1, Store.GetRecordId("0099999999"));

            // Of the two records for this code, this returns the id of the later one, as the
            // assertion on records[1] confirms.
            int last = Store.GetRecordId("0012345678");
            Store.UpdateRecord(last, Direction.OutOf, DefaultReader.Strava);

            RecordCollection records = Store.GetRecordCollection("select * from records order by id");
            Assert.Equal(30, records[0].DeviceName.Length);
            Assert.Equal(Direction.Into, records[0].Direction);
            Assert.Equal(last, records[1].Id);
            Assert.Equal(Direction.OutOf, records[1].Direction);
            Assert.Equal(DefaultReader.Strava, records[1].Reason);

            Store.DeleteAllRecords();
            Assert.Equal("0", Store.GetRecordsCount());
        }
    }

    /// <summary>
    /// A store of version 1.6.0.0 (no allowed_zone, no device_name) is upgraded when opened; the
    /// upgrade is traced through Manager, whose class loads beside the WPF shells.
    /// </summary>
    public class SqlCEUpgradeTests : SqlCEStore
    {
        public SqlCEUpgradeTests() : base(schema => schema.Replace(", allowed_zone int NULL", "").Replace(", device_name nvarchar(30) NULL", "").Replace("'1.6.3.0'", "'1.6.0.0'")) { }

        [Fact]
        public void OldStoreIsUpgradedToCurrentVersion()
        {
            Assert.Equal("1.6.3.0", Store.GetDatabaseVersion());
            // The write and read of DeviceName only work if the upgrade added the device_name
            // column.
            Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now, Direction = Direction.Into, DeviceName = "Vrátnica" });
            Assert.Equal("Vrátnica", Store.GetRecordCollection("select * from records")[0].DeviceName);

            // a version that no upgrade step starts from is refused and stays stored
            Store.UpdateDatabaseVersion("1.5.0.0");
            Assert.Contains("1.5.0.0", Assert.ThrowsAny<Exception>(() => Store.ChechVersionDatabase()).Message);
            Assert.Equal("1.5.0.0", Store.GetDatabaseVersion());
        }
    }
}
