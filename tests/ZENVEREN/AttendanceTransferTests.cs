/*
 * Tests the terminal's transfer path between its local store and an attendance system. One test
 * drives the import and export threads through TransferManager against a running server. It checks
 * that an imported card merges all of a person's codes, that exported records leave the store, and
 * that with the server stopped a new record stays stored. The other two tests call
 * ExternExporter.Export directly, using batches built by Read and Batch over a task from
 * ReadsTask. They check the parameters Export writes back into each record and which records it
 * stores.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataTransfer.Classes;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;
using Xunit;
using ZENVEREN.Classes.Data;
using ZENVEREN.Classes.IO;
using ZENVEREN.Classes.Manager;
using Bus485Reader = ZENVEREN.ConfigEPTE.Readers.Bus485Reader;
using DTRecords = DataTransfer.Classes.Data.RecordCollection;
using DataTransfer.Classes.Import;
using DTRecord = DataTransfer.Classes.Data.Record;
using DTConfig = DataTransfer.Classes.Global.Config;
using Record = ZENVEREN.Classes.Data.Record;
using Task = DataTransfer.Classes.Global.Task;

namespace EPTE.Tests.ZENVEREN
{
    /// <summary>
    /// TransferManager moves cards and records through DataTransfer's ExternDeviceManager and the
    /// terminal's ExternExporter/ExternImporter over the local store, to and from an attendance
    /// system behind a DataReader server on 127.0.0.1.
    /// </summary>
    [Collection("Attendance")]
    public class AttendanceTransferTests : AttendanceTerminal
    {
        /// <summary>
        /// Listener that discards all output except one check: it sets FirstExportFailure when a
        /// written line contains the export message the first test waits for. The event starts
        /// unset and is never reset, so a wait after it has fired returns at once.
        /// </summary>
        private class Trace : TraceListener
        {
            public readonly ManualResetEvent FirstExportFailure = new ManualResetEvent(false);
            public override void Write(string message) { }
            public override void WriteLine(string message)
            {
                // Contains is an ordinal, case-sensitive substring match, so text before or after
                // the message in the same line still counts.
                if (message.Contains("EXPORT - Prvy neuspesny pokus o export snimani."))
                    FirstExportFailure.Set();
            }
        }

        [Fact]
        public void CardsComeInRecordsLeaveAndFailedExportKeepsThemInEmergencyPeriod()
        {
            StartAttendanceSystem();
            // Gives the person a second code and relay 5, so the import below must produce one
            // card holding both codes with zone 5.
            Attendance.Persons[0].PersonCodeCollection.Add(new PersonCode { Code = "0012345678" });
            Attendance.Persons[0].VirtualRelay = 5;
            // The attendance system serves as both the export and the import end for the transfer
            // manager.
            ExternDeviceManager.InitExternExportImport(Attendance, Attendance);

            // The current TraceSource is kept so that finally can put it back for other tests that
            // use the same Manager.
            TraceSource traceSource = Manager.TraceSource;
            Trace trace = new Trace();
            // SourceLevels.All lets the failure message through whatever level it is traced at.
            Manager.TraceSource = new TraceSource("test", SourceLevels.All);
            Manager.TraceSource.Listeners.Add(trace);
            // Created before the try, so finally can call Stop on it even when an assertion
            // throws.
            TransferManager tman = new TransferManager();
            try
            {
                // on the transfer threads, as the timers run them (Mono's net.tcp client leaves a
                // completed TransactionScope on its thread, which a later SQLite Open refuses)
                DateTime start = DateTime.Now;
                // Until polls for LastCardsImport to reach start, which is taken before the thread
                // is started, so a stamp left by an earlier run cannot satisfy the wait.
                TransferManager.StartThrImport(null);
                Assert.True(Until(() => Config.Style.LastCardsImport >= start));
                // Single fails on zero or two cards, so this proves both codes of the one person
                // were merged into one card.
                Card card = Store.GetAllCards().Single();
                Assert.Equal("Novák", card.Name);
                Assert.Equal(5, card.AllowedZone);
                // Ordinal sort puts "0012345678" before "00ab12cd34" because '1' (0x31) precedes
                // 'a' (0x61). This way the check does not depend on the order of IdentCollection.
                Assert.Equal(new[] { "0012345678", "00ab12cd34" }, card.IdentCollection.Select(i => i.Code).OrderBy(c => c, StringComparer.Ordinal));
                // Lookup by the second code finds the same card by name.
                Assert.Equal("Novák", Store.GetCardByCode("00ab12cd34").Name);

                // The two records are two minutes apart, and the check after export expects them
                // at the far end in this code order.
                Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-2), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
                Store.Insert(new Record() { Code = "00ab12cd34", Time = DateTime.Now, Direction = Direction.OutOf, Reason = DefaultReader.Do_Z_Prace });
                // one process plays both ends: the far end's exporter takes the records
                ExternDeviceManager.ExternExporter = Attendance;
                TransferManager.StartThrExport(null);
                // Same pattern as the import: wait until the export stamp passes start.
                Assert.True(Until(() => Config.Style.LastRecordsExport >= start));
                // GetRecordsCount gives the count as text, so "0" means the store was emptied by
                // the export.
                Assert.Equal("0", Store.GetRecordsCount());
                // OfType keeps only the DataTransfer records among whatever the far end received.
                Assert.Equal(new[] { "0012345678", "00ab12cd34" }, Attendance.Received.OfType<global::DataTransfer.Classes.Data.Record>().Select(r => r.Code));

                OnOwnThread(Server.CurrentServer.StopServer);
                Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now, Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
                TransferManager.StartThrExport(null);
                // Waits at most 30000 ms for the failure trace. On timeout WaitOne returns false
                // and the assertion fails instead of hanging.
                Assert.True(trace.FirstExportFailure.WaitOne(30000));
                // After the failed attempt, the one record inserted since the server stopped is
                // still in the store.
                Assert.Equal("1", Store.GetRecordsCount());
            }
            finally
            {
                // Runs even when an assertion throws, so the transfer manager is stopped and the
                // shared trace source restored.
                tman.Stop();
                Manager.TraceSource = traceSource;
            }
        }

        /// <summary>
        /// Builds an entry record stamped now, with no default reason, device name "Brána", an EECP
        /// reader type and the given zone; FunctionNo is 1.
        /// </summary>
        private static DTRecord Read(string code, int zone)
        {
            return new DTRecord(code, DateTime.Now, Direction.Into, DefaultReader.None, "Brána", DeviceType.EECPReader, zone, 0) { FunctionNo = 1 };
        }

        /// <summary>
        /// Wraps the records in a DTRecords batch stamped now. The TaskManager has no importer; it
        /// only carries the task that Export reads.
        /// </summary>
        private static ExternDataImportEventArgs Batch(Task task, params DTRecord[] records)
        {
            DTRecords batch = new DTRecords();
            batch.AddRange(records);
            return new ExternDataImportEventArgs(batch, typeof(DTRecords), DateTime.Now, new TaskManager((IImport)null, null) { Task = task });
        }

        /// <summary>
        /// Builds a records task from an EECP reader device to the terminal. Reader 1 of the source
        /// gets DefaultReader.Strava, which the stored records later show as their reason.
        /// ImportUnknownCards is on, so codes without a card are still stored.
        /// </summary>
        private static Task ReadsTask()
        {
            DTConfig c = new DTConfig();
            Device source = Add(c, DeviceType.EECPReader, "Brána");
            source.DeviceReaders.GetReader(1).DefaultReader = DefaultReader.Strava;
            Task task = AddTask(c, "citanie", TaskType.Records, source, Add(c, DeviceType.ExternDevice, "Terminál"), "");
            task.ImportUnknownCards = true;
            return task;
        }

        [Fact]
        public void ExternExporterChecksCardAndZoneTagsAndStoresRecords()
        {
            AddCard(17, "Novák", 5, "0012345678");
            int id = Store.GetCardByCode("0012345678").Id;
            // Card checking on makes Export fill SCCResult and the employee parameters on each
            // record.
            Config.AttendanceConfig.CheckingCard = true;
            Task task = ReadsTask();
            // Against the card's allowed zone 5, the test treats zone 4 as passing and zone 2 as
            // failing; the third code has no card at all.
            DTRecord inZone = Read("0012345678", 4), outOfZone = Read("0012345678", 2), unknown = Read("0099999999", 1);

            Assert.True(new ExternExporter().Export(Batch(task, inZone, outOfZone, unknown)));
            // "1" marks the accepted read. "2" marks both the zone refusal and the unknown card.
            Assert.Equal(new[] { "1", "2", "2" }, new[] { inZone, outOfZone, unknown }.Select(r => r.Parameters["SCCResult"]));
            Assert.Equal(id.ToString(), inZone.Parameters["EmployeeId"]);
            Assert.Equal("5", inZone.Parameters["EmployeeRelay"]);
            // The unknown card gets no EmployeeId, so the indexer gives null.
            Assert.Null(unknown.Parameters["EmployeeId"]);
            var stored = Records();
            // Only the accepted read and the unknown card are stored; the refused zone read is
            // dropped.
            Assert.Equal(new[] { "0012345678", "0099999999" }, stored.Select(r => r.Code));
            Assert.Equal(DefaultReader.Strava, stored[0].Reason);
            Assert.Equal("Brána", stored[0].DeviceName);

            // With unknown cards no longer imported, the same code is refused and not stored, yet
            // Export still reports success.
            task.ImportUnknownCards = false;
            DTRecord dropped = Read("0099999999", 1);
            Assert.True(new ExternExporter().Export(Batch(task, dropped)));
            Assert.Equal("2", dropped.Parameters["SCCResult"]);
            Assert.Equal(2, Records().Count);
        }

        [Fact]
        public void BusReadGoesToItsBus485ReaderAndThroughGlobalEP()
        {
            AddCard(17, "Novák", 5, "0012345678");
            Bus485Reader bus = new Bus485Reader() { Name = "Brána 485", BusDeviceGuid = "g-1", Reason = DefaultReader.Do_Z_Prace, Direction = Direction.OutOf };
            // The bus reader becomes the only configured reader, so the guid "g-1" can only match
            // it.
            Config.ConfigReaderCollection.Clear();
            Config.ConfigReaderCollection.Add(bus);
            Manager.ReaderManager = NewReaderManager();
            Manager.ReaderManager.ReaderCollection = Config.ReaderColl;
            // Reads raised by the new ReaderManager go to GlobalEP.OnCodeSubscribe, which is the
            // path the text check below observes.
            Manager.ReaderManager.ReaderManagerReadCodeEvent += GlobalEP.OnCodeSubscribe;
            Manager.ReaderManager.Start();
            DTRecord read = Read("0012345678", 0), next = Read("0012345678", 0);
            // Only the first record carries the bus reader's guid. It takes that reader's OutOf
            // direction, while the next record keeps its own Into.
            read.Parameters.Add("SourceDeviceReaderGuid", "g-1");

            Assert.True(new ExternExporter().Export(Batch(ReadsTask(), read, next)));
            Assert.Equal("1", read.Parameters["SCCResult"]);
            Assert.Equal("5", read.Parameters["EmployeeRelay"]);
            // The last text shown comes from the bus read's path through GlobalEP.
            Assert.Equal("Novák, Brána 485", Texts.Last());
            // the record after the bus read is checked and stored too
            Assert.Equal("1", next.Parameters["SCCResult"]);
            Assert.Equal(new[] { Direction.OutOf, Direction.Into }, Records().Select(r => r.Direction).ToArray());
        }
    }
}
