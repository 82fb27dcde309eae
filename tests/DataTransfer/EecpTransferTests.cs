/*
 * Runs transfer tasks against an EECP terminal served over TCP. They move records to an XML folder
 * and to a CPT1 folder and check password, company and licence rules. They send person cards from
 * a file to the terminal, with saldo refused or sent by licence, and set the clocks of the EECP
 * and Logic310 terminals. Each test gets a new terminal, disposed before the base cleanup.
 */
using System;
using System.IO;
using System.Linq;
using EECPSettings = Comm.EECPSettings;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Stubs.Devices;
using Xunit;
using Record = DataTransfer.Classes.Data.Record;
using Direction = DataTransfer.Classes.Data.Direction;

namespace EPTE.Tests.DataTransfer
{
    [Collection("WinForms")]
    public class EecpTransferTests : TransferSetup
    {
        readonly EecpTerminal terminal = new EecpTerminal();

        public override void Dispose()
        {
            terminal.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Renders a record as code, direction and function number for compact list comparisons.
        /// </summary>
        static string Text(Record r)
        {
            return r.Code + " " + (r.Direction == Direction.Into ? "Into" : "OutOf") + " " + r.FunctionNo;
        }

        [Fact]
        public void RecordsTasks_ReadToXmlThenCpt1AndDelete_RefuseWrongPasswordAndSecondCompanyOnBasic()
        {
            DateTime t = new DateTime(2024, 3, 7, 7, 55, 0);
            // The first argument is the company: three records belong to company 0 and one to
            // company 1.
            terminal.AddRecord(0, t, 1, "001234567890");
            terminal.AddRecord(0, t.AddHours(4), 3, "001234567890");
            terminal.AddRecord(0, t.AddHours(9), 2, "000000004711");
            terminal.AddRecord(1, t, 1, "009999999999");
            Device eecp = Tcp(DeviceType.EECPReader, "Vrátnica", terminal.Port);
            Device xml = Folder(DeviceType.RecordsReader, "xml");
            Device cpt1 = Folder(DeviceType.CPT1Reader, "cpt1");

            Task toXml = Task(TaskType.Records, eecp, xml);
            // With deletion off, the read leaves all four records in the terminal.
            toXml.DeleteRecordsAfterImport = false;
            toXml.RunTask();
            // Only company 0 records are read. The asserts expect the terminal's third argument
            // mapped as 1 to Into 1, 3 to OutOf 2 and 2 to OutOf 1.
            Assert.Equal(new[] { "001234567890 Into 1", "001234567890 OutOf 2", "000000004711 OutOf 1" }, ReadRecords(xml).Select(Text));
            Assert.Equal(4, terminal.Records.Count);

            // The task deletes by default, so afterwards only the company 1 record is left.
            Task(TaskType.Records, eecp, cpt1).RunTask();
            Assert.Equal(new[] { "2403070755001234567890100", "2403071155001234567890201", "2403071655000000004711200" },
                File.ReadAllLines(Files(cpt1, "cpt1Reader_*.dat").Single()));
            Assert.Equal(new[] { "009999999999" }, terminal.Records.Select(r => r.Code));

            ((EECPSettings)eecp.DeviceSetting).PasswordValue = "zlé";
            // Uses the same device, so the wrong password set just above applies to it.
            Task other = Task(TaskType.Records, eecp, xml);
            Assert.Contains("Nesprávne heslo", Assert.ThrowsAny<Exception>(() => other.RunTask()).Message);
            ((EECPSettings)eecp.DeviceSetting).PasswordValue = "admin";
            // Company 1 needs more than the basic licence; the refusal leaves the record in the
            // terminal.
            other.CompanyId = 1;
            Assert.Contains("základnou licenciou nepodporuje viacej firiem", Assert.ThrowsAny<Exception>(() => other.RunTask()).Message);
            Assert.Single(terminal.Records);
            // Licence 2 lets the company 1 record be read and deleted, bringing the XML folder to
            // four records: three from the first run plus this one.
            terminal.Licence = 2;
            other.RunTask();
            Assert.Empty(terminal.Records);
            Assert.Equal(4, ReadRecords(xml).Count);
        }

        /// <summary>
        /// Sending cards replaces the terminal's existing card. Each code of a person becomes its
        /// own card, with a name stripped of diacritics and with spaces turned into underscores.
        /// </summary>
        [Fact]
        public void CardsTask_ReplacesTerminalCards_SaldoRefusedOnBasicSentOnExtended()
        {
            terminal.Cards.Add(new EecpTerminal.Card { Code = "000000000001", Name = "Starý" });
            Device eecp = Tcp(DeviceType.EECPReader, "Vrátnica", terminal.Port);
            Device cards = Folder(DeviceType.PersonalCardsReader, "karty");
            PersonCardCollection persons = Persons("Ján Novák=001234567890,000000004711", "Eva=000000000042");
            WriteCards(cards, persons);
            Task task = Task(TaskType.PersonCards, cards, eecp);
            task.RunTask();
            Assert.Equal(new[] { "001234567890 Jan_Novak 0", "000000004711 Jan_Novak 0", "000000000042 Eva 0" },
                terminal.Cards.Select(c => c.Code + " " + c.Name + " " + c.SaldoType));

            // Only the second person gets a saldo; Updated is moved to now along with it.
            persons[1].SaldoType = global::DataTransfer.Classes.Data.SaldoType.Actual;
            persons[1].Saldo = 5400;
            persons[1].Updated = DateTime.Now;
            WriteCards(cards, persons);
            task.ExportSaldoAndMessage = true;
            // The basic licence refuses saldo display as soon as ExportSaldoAndMessage is on.
            Assert.Contains("základnou licenciou nepodporuje zobrazenie salda", Assert.ThrowsAny<Exception>(() => task.RunTask()).Message);
            terminal.Licence = 2;
            task.RunTask();
            // Saldo type Actual arrives as 1, together with the amount 5400.
            Assert.Equal("1 5400", terminal.Cards.Where(c => c.Code == "000000000042").Select(c => c.SaldoType + " " + c.Saldo).Single());
        }

        [Fact]
        public void SetDateTimeTask_SetsClocksOfEecpAndLogic310()
        {
            using (Logic310Terminal logic = new Logic310Terminal())
            {
                terminal.Clock = logic.Clock = new DateTime(2001, 1, 1);
                // A SetDateTime task needs no source device, only the terminal as destination.
                Task(TaskType.SetDateTime, null, Tcp(DeviceType.EECPReader, "Vrátnica", terminal.Port)).RunTask();
                Task(TaskType.SetDateTime, null, Tcp(DeviceType.Logic310, "Logic", logic.Port)).RunTask();
                Assert.InRange((terminal.Clock - DateTime.Now).TotalSeconds, -3, 3);
                Assert.InRange((logic.Clock - DateTime.Now).TotalSeconds, -3, 3);
            }
        }
    }
}
