/*
 * Drives the terminal's card readers in the environment AttendanceTerminal prepares, with no WPF.
 * One test starts and stops the readers held in Config through ReaderManager. The others feed
 * codes into an RFIDReader whose serial port comes from GiveOpenPort and route its read events to
 * GlobalEP.OnCodeSubscribe. They then check the texts shown, the stored records and, in the last
 * test, the reader's tasks exchanging cards and records with a DataReader server on loopback. The
 * shared static state is why the class sits in the non-parallel Attendance collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.Classes.Data;
using DefaultReader = DataTransfer.Classes.Global.DefaultReader;
using DataTransfer.Classes;
using Xunit;
using ZENVEREN.Classes.IO;
using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE.Readers;
using ReaderManager = ZENVEREN.Classes.Readers.ReaderManager;
using Record = ZENVEREN.Classes.Data.Record;

namespace EPTE.Tests.ZENVEREN
{
    /// <summary>
    /// Readers from Config.ReaderColl through ReaderManager, and a read through GlobalEP.
    /// </summary>
    [Collection("Attendance")]
    public class AttendanceReaderTests : AttendanceTerminal
    {
        [Fact]
        public void ReaderManagerStartsActiveReadersOfConfigAndStopsThem()
        {
            Bus485Reader bus = new Bus485Reader() { Name = "Brána" };
            // An inactive reader, expected to stay stopped while the active ones start.
            RFIDReader off = new RFIDReader() { Name = "Vypnutý", Active = false, Port = 9 };
            Config.ConfigReaderCollection.Add(bus);
            Config.ConfigReaderCollection.Add(off);
            ReaderManager rm = NewReaderManager();
            // Besides the two readers added above, the collection holds a default RFID reader,
            // whose failed start is checked below.
            rm.ReaderCollection = Config.ReaderColl;

            rm.Start();

            Assert.True(bus.Started);
            Assert.False(off.Started);
            // the default RFID reader's COM1 does not exist here: reported, the others still start
            Message failed = Manager.MManS.messageCollection.Single(m => m.ErrorType == ErrorType.LoadReader);
            Assert.Contains("Typ: RFID Meno: Snímač", failed.TextCollection[0].Text);

            rm.Stop();
            Assert.False(bus.Started);
        }

        [Fact]
        public void TestCodeOfRfidReaderIsStoredRepairedOrRefusedByGlobalEP()
        {
            // External id 17, allowed zone 5 and one RFID code; the code read below matches it.
            AddCard(17, "Novák", 5, "0012345678");
            RFIDReader reader = new RFIDReader() { Name = "Príchod", Port = 3, Reason = DefaultReader.Do_Z_Prace, Direction = Direction.Into };
            // Gives the reader a port that counts as open, so it can start without hardware.
            GiveOpenPort(reader);
            ReaderManager rm = NewReaderManager();
            List<SubscribeCodeOperationResultType> results = new List<SubscribeCodeOperationResultType>();
            // what Manager.rr_ReaderManagerReadCode does on the reading screen, without the WPF dispatcher
            rm.ReaderManagerReadCodeEvent += GlobalEP.OnCodeSubscribe;
            // Added second, so it sees the event args after GlobalEP.OnCodeSubscribe has handled
            // them.
            rm.ReaderManagerReadCodeEvent += (s, e) => results.Add(e.SubscribeResult);
            rm.Start(reader);

            reader.TestCode("0012345678", true);
            Assert.Equal("Novák, Príchod", Texts.Last());
            Record stored = Records().Single();
            Assert.Equal(Direction.Into, stored.Direction);
            Assert.Equal(DefaultReader.Do_Z_Prace, stored.Reason);

            reader.Direction = Direction.OutOf;
            // In repair mode the same card read with OutOf changes the existing record instead of
            // adding one, which Records().Single() confirms.
            GlobalEP.IsRepair = true;
            reader.TestCode("0012345678", true);
            GlobalEP.IsRepair = false;
            Assert.Equal("Novák, opravený na Príchod", Texts.Last());
            Assert.Equal(Direction.OutOf, Records().Single().Direction);

            // A code that no card holds: refused and not stored.
            reader.TestCode("0099999999", true);
            Assert.Equal("Nemáte prístup", Texts.Last());

            // Zone 2 against the card's allowed zone 5 refuses even the known card; the results
            // below report it as SubscribeUnknownCard.
            Config.AttendanceConfig.DefineZone = true;
            Config.AttendanceConfig.ZoneNo = 2;
            reader.TestCode("0012345678", true);
            Assert.Equal("Nepovolená zóna", Texts.Last());

            // Of the four reads only the first stored a record: the repair changed it, and the
            // last two were refused.
            Assert.Single(Records());
            Assert.Equal(new[] { SubscribeCodeOperationResultType.SubscribeKnownCard, SubscribeCodeOperationResultType.SubscribeKnownCard,
                SubscribeCodeOperationResultType.SubscribeUnknownCard, SubscribeCodeOperationResultType.SubscribeUnknownCard }, results.ToArray());

            // develop-debug mode's test file: read, deleted, handled the same way
            Config.AttendanceConfig.DefineZone = false;
            // With the zone check off again, the file's code is accepted like the first read.
            string file = Path.Combine(Dir, "subscribecode.txt");
            File.WriteAllText(file, "0012345678");
            reader.StartTestFileCycle(file);
            // Until polls up to 300 times, 100 ms apart, so the file cycle has about 30 seconds to
            // pick the file up.
            Assert.True(Until(() => { lock (Texts) return Texts.Count(t => t == "Novák, Príchod") == 2; }));
            Assert.False(File.Exists(file));
            // The file read adds a second record to the one from the first read.
            Assert.Equal(2, Records().Count);

            rm.Stop(reader);
            Assert.False(reader.Started);
        }

        [Fact]
        public void ReaderRunsItsTasksForUnknownAndKnownCards()
        {
            StartAttendanceSystem();
            // Tasks names the task run for known cards and TasksUnknown the one for unknown cards;
            // both name tasks that StartAttendanceSystem writes into DataReader.xml.
            RFIDReader reader = new RFIDReader() { Name = "Príchod", Port = 3, Reason = DefaultReader.Do_Z_Prace, Direction = Direction.Into, Tasks = "odoslat", TasksUnknown = "nacitat" };
            GiveOpenPort(reader);
            ReaderManager rm = NewReaderManager();
            rm.ReaderManagerReadCodeEvent += GlobalEP.OnCodeSubscribe;
            rm.Start(reader);

            // unknown card: refused, its tasks bring the cards in
            ExternDeviceManager.InitExternExportImport(Attendance, new ExternExporter());
            // Run on a thread of its own because of the ambient transaction the net.tcp client
            // leaves on the thread that opened it.
            OnOwnThread(() => reader.TestCode("00ab12cd34", true));
            Assert.Equal("Nemáte prístup", Texts.Last());
            // The card exists afterwards even though this read was refused, because the
            // unknown-card task brought it in.
            Assert.Equal("Novák", Store.GetCardByCode("00ab12cd34").Name);

            // known card: stored, its tasks send the record away
            ExternDeviceManager.InitExternExportImport(new ExternImporter(), Attendance);
            OnOwnThread(() => reader.TestCode("00ab12cd34", true));
            Assert.Equal("Novák, Príchod", Texts.Last());
            // The count comes back as a string; "0" means the record sent away no longer stays in
            // the local store.
            Assert.Equal("0", Store.GetRecordsCount());
            // The attendance system received exactly one record, carrying the code just read.
            Assert.Equal("00ab12cd34", Attendance.Received.OfType<global::DataTransfer.Classes.Data.Record>().Single().Code);
        }
    }
}
