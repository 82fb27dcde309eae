/*
 * Runs transfer tasks between folder devices: CPT1 files to an XML folder and on to a DataImporter
 * text file and back. Person cards go from file to file and are restored from the Storage device.
 * Read data is checked against the backups in Storage.BackupPath. A CheckPointDB export collects
 * attendance data that Transfer.RunSolveAtt passes to an external program, and a missing program
 * is reported in the error list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DataTransfer.Classes;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Service;
using Tools.Xml.Serialization;
using Xunit;
using CheckPointDB = DataTransfer.Classes.Export.CheckPointDB;
using Record = DataTransfer.Classes.Data.Record;

namespace EPTE.Tests.DataTransfer
{
    [Collection("WinForms")]
    public class FileTransferTests : TransferSetup
    {
        [Fact]
        public void Cpt1ToXml_ThenXmlToDataImporterFileOnD_AndBack_BackupKeepsWhatWasRead()
        {
            Device cpt1 = Folder(DeviceType.CPT1Reader, "cpt1");
            Device xml = Folder(DeviceType.RecordsReader, "xml");
            // Two records in the first file; the second file is added only after the first run.
            File.WriteAllLines(Path.Combine(cpt1.DirOrFile.Path, "a.dat"), new[] { "2403070755001234567890100", "2403071155001234567890201" });
            Task toXml = Task(TaskType.Records, cpt1, xml);
            toXml.RunTask();
            File.WriteAllLines(Path.Combine(cpt1.DirOrFile.Path, "b.dat"), new[] { "2403071655000000004711200" });
            toXml.RunTask();
            // Both runs consume their source files, and the XML folder holds the three records in
            // order.
            Assert.Empty(Files(cpt1, "*.dat"));
            Assert.Equal(new[] { "001234567890 1 1", "001234567890 2 2", "000000004711 2 1" },
                ReadRecords(xml).Select(r => r.Code + " " + (int)r.Direction + " " + r.FunctionNo));
            RecordCollection backup = new RecordCollection();
            // Sorting by name keeps the backup files in the order of the runs.
            foreach (string f in Directory.GetFiles(Storage.BackupPath.FullName, "RecordCollection_*.xml").OrderBy(x => x))
                backup.AddRange((RecordCollection)Serialization.Deserialize(f, typeof(RecordCollection)));
            // Each FunctionNo in the backup is one below the value in the XML (1, 2, 1 against 0,
            // 1, 0).
            Assert.Equal(new[] { 0, 1, 0 }, backup.Select(r => r.FunctionNo));

            // The DataImporter export names "D:\DataImporter <count> <time>.txt"; MONO_IOMAP=all puts it into "D:" of the current folder.
            string d = Path.Combine(Environment.CurrentDirectory, "D:");
            Directory.CreateDirectory(d);
            try
            {
                Device di = Add(DeviceType.DataImporterFile, "DataImporter");
                di.DirOrFile.Path = d;
                // Three records go in, so the file name carries the count 3.
                Assert.True(Transfer.TransferData(Task(TaskType.Records, xml, di)));
                string first = Directory.GetFiles(d, "DataImporter 3 *.txt").Single();
                string[] lines = File.ReadAllLines(first);
                // Each line starts with the code followed by Record.CryptedCode computed from that
                // same code.
                Assert.StartsWith("001234567890 " + new Record { Code = "001234567890" }.CryptedCode + " ", lines[0]);
                Assert.Empty(Files(xml, "*.xml"));

                // Over a second, so the next file gets a later time in its name than the file it
                // replaces.
                Thread.Sleep(1100);
                // Reading the file and writing it back deletes the original and writes a new file
                // with identical lines.
                Assert.True(Transfer.TransferData(Task(TaskType.Records, di, di)));
                Assert.False(File.Exists(first));
                Assert.Equal(lines, File.ReadAllLines(Directory.GetFiles(d, "DataImporter 3 *.txt").Single()));
            }
            finally
            {
                Directory.Delete(d, true);
            }
        }

        [Fact]
        public void CardsFileToFile_ThenRestoredFromBackup()
        {
            Device source = Folder(DeviceType.PersonalCardsReader, "karty");
            Device target = Folder(DeviceType.PersonalCardsReader, "ciel");
            WriteCards(source, Persons("Ján=001234567890,000000004711", "Eva=000000000042"));
            Task(TaskType.PersonCards, source, target).RunTask();
            // Expects exactly one karty_*.xml file per folder and renders each person as
            // name=codes.
            Func<Device, string[]> read = dev => ((PersonCardCollection)Serialization.Deserialize(Files(dev, "karty_*.xml").Single(), typeof(PersonCardCollection)))
                .Select(p => p.Name + "=" + string.Join(",", p.PersonCodeCollection.Select(c => c.Code))).ToArray();
            Assert.Equal(new[] { "Ján=001234567890,000000004711", "Eva=000000000042" }, read(target));

            Device restored = Folder(DeviceType.PersonalCardsReader, "obnova");
            // The Storage device as source restores the cards from the backup into a new folder,
            // which must equal the target.
            Task(TaskType.PersonCards, Add(DeviceType.Storage, "Záloha"), restored).RunTask();
            Assert.Equal(read(target), read(restored));
        }

        /// <summary>
        /// Fills the exporter's private egData list, which is read by reflection as the same list
        /// object and added to directly. EndExport hands the data on to SolveAtt, and RunSolveAtt
        /// starts the program from the task's AppSolveAtt.
        /// </summary>
        [Fact]
        public void RunSolveAtt_StartsProgramWithEmployeesAndRangesCollectedByCheckPointExport()
        {
            string app = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SolveAtt.exe");
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "solved.txt");
            // File.Delete does not throw when the file is missing.
            File.Delete(log);
            Device db = Add(DeviceType.CheckPointDB, "Dochádzka");
            db.Database.DataSource = "srv";
            db.Database.InitialCatalog = "doch";
            Task task = Task(TaskType.Records, Add(DeviceType.EECPReader, "Vrátnica"), db);
            task.AppSolveAtt = app;

            // what CheckPointDB.Export collects for each stored swipe of a known card
            CheckPointDB exporter = new CheckPointDB();
            List<Data> collected = (List<Data>)typeof(CheckPointDB).GetField("egData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(exporter);
            DateTime t = new DateTime(2024, 3, 7, 8, 0, 0);
            collected.Add(new Data("7", t.AddHours(8), t.AddHours(8)));
            collected.Add(new Data("7", t, t));
            collected.Add(new Data("9", t.AddHours(4), t.AddHours(4)));
            exporter.EndExport(new DataImportEventArgs(new RecordCollection(), typeof(RecordCollection), new TaskManager(task, null), DateTime.Now));

            List<string> errors = new List<string>();
            Transfer.RunSolveAtt(errors);
            Assert.Empty(errors);
            // The two entries for 7 (t and t + 8 h) become one range from the earlier to the later
            // time, whatever order they were added in; the single entry for 9 has equal start and
            // end. The program writes the data source and catalog first, each field separated by
            // tabs.
            Assert.Equal("srv\tdoch\t7;2024-03-07T08:00:00;2024-03-07T16:00:00\t9;2024-03-07T12:00:00;2024-03-07T12:00:00", File.ReadAllText(log).Trim());
            // The run clears the collected data after use.
            Assert.Null(SolveAtt.DataForSolve);

            // A program that does not exist adds exactly one error message to the list instead of
            // throwing.
            task.AppSolveAtt = Path.Combine(Dir, "chyba.exe");
            exporter.EndExport(new DataImportEventArgs(new RecordCollection(), typeof(RecordCollection), new TaskManager(task, null), DateTime.Now));
            Transfer.RunSolveAtt(errors);
            Assert.Contains("Nepodarilo sa spustiť prepočet dochádzky", Assert.Single(errors));
        }
    }
}
