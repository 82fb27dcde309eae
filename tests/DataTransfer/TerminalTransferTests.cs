/*
 * Runs transfer tasks against in-process terminal stubs and checks what reaches the XML folder
 * devices or the terminal. Records read from a terminal are compared as text lines built by Text.
 * The card export goes from a folder holding karty.xml to the Logic310 stub.
 */
using System;
using System.Linq;
using CommIGuard;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Stubs.Devices;
using Xunit;
using Record = DataTransfer.Classes.Data.Record;
using Direction = DataTransfer.Classes.Data.Direction;

namespace EPTE.Tests.DataTransfer
{
    [Collection("WinForms")]
    public class TerminalTransferTests : TransferSetup
    {
        /// <summary>
        /// Formats a record as code, day of month, time, direction and function number, e.g.
        /// "001234567890 07 07:55 Into 1".
        /// </summary>
        static string Text(Record r)
        {
            return r.Code + " " + r.Time.ToString("dd HH:mm") + " " + (r.Direction == Direction.Into ? "Into" : "OutOf") + " " + r.FunctionNo;
        }

        [Fact]
        public void Logic310_RecordsTaskReadsMovements_CardsTaskLoadsCardsAndBalance_KeepsOldCardsWhenUnread()
        {
            using (Logic310Terminal term = new Logic310Terminal())
            {
                DateTime t = new DateTime(2024, 3, 7, 7, 55, 0);
                term.AddMove("1234567890", 'I', '7', t);
                term.AddMove("1234567890", 'O', 'D', t.AddHours(4));
                term.AddMove("0000004711", 'O', '1', t.AddHours(9));
                Device logic = Tcp(DeviceType.Logic310, "Logic", term.Port);
                Device xml = Folder(DeviceType.RecordsReader, "xml");
                Task(TaskType.Records, logic, xml).RunTask();
                // Codes come out padded to twelve digits, and the function characters map as '7'
                // to Into 1, 'D' to OutOf 2 and '1' to OutOf 1. Reading also empties the stub's
                // movement list.
                Assert.Equal(new[] { "001234567890 07 07:55 Into 1", "001234567890 07 11:55 OutOf 2", "000000004711 07 16:55 OutOf 1" },
                    ReadRecords(xml).Select(Text));
                Assert.Empty(term.Moves);

                // This card is on the terminal before the export; afterwards only the two persons'
                // cards remain.
                term.Cards.Add(new Logic310Terminal.Card { Code = "0000000001" });
                Device cards = Folder(DeviceType.PersonalCardsReader, "karty");
                PersonCardCollection persons = Persons("Ján Novák=001234567890", "Eva=0000000042");
                persons[0].SaldoType = SaldoType.Actual;
                // The balance is held in seconds: 12600 s is 3 hours 30 minutes.
                persons[0].Saldo = 3 * 3600 + 30 * 60;
                persons[0].Updated = DateTime.Today;
                WriteCards(cards, persons);
                Task task = Task(TaskType.PersonCards, cards, logic);
                task.ExportSaldoAndMessage = true;
                task.RunTask();
                // Twelve-digit codes reach the terminal as their last ten digits, and
                // Access.Manager, which Persons gives every card, shows as 1.
                Assert.Equal(new[] { "1234567890 Ján Novák 1", "0000000042 Eva 1" }, term.Cards.Select(c => c.Code + " " + c.Name + " " + c.Access));
                // balance 3:30 = 330 (74 + 1 * 256), attribute 86 = current balance
                Assert.Equal(DateTime.Today.ToString("ddMM") + (char)74 + (char)1 + (char)86, term.Cards[0].Balance);

                // An unread movement makes the card export fail. The count of three (the two
                // exported cards plus this one) shows the old cards were kept.
                term.Cards.Add(new Logic310Terminal.Card { Code = "0000000001" });
                term.AddMove("0000000042", 'I', '7', t);
                Assert.Contains("nebolo pred exportom zamestnaneckých kariet vyčítané", Assert.ThrowsAny<Exception>(() => task.RunTask()).Message);
                Assert.Equal(3, term.Cards.Count);
            }
        }

        [Fact]
        public void IGuard_RecordsTaskReadsDaysBeforeRangeOverHttp()
        {
            using (IGuardTerminal guard = new IGuardTerminal())
            {
                DateTime day = DateTime.Today.AddDays(-1);
                guard.Add("1234", "Ján", day.AddHours(8), "IN");
                guard.Add("1234", "Ján", day.AddHours(12), "F1");
                guard.Add("77", "Eva", day.AddHours(16), "OUT");
                // Five days back lies outside the two-day range, so this entry is not expected in
                // the result.
                guard.Add("77", "Eva", DateTime.Today.AddDays(-5), "IN");
                Device g = Add(DeviceType.IGuard, "iGuard");
                ((GuardSettings)g.DeviceSetting).IpAddress = guard.Address;
                ((GuardSettings)g.DeviceSetting).DaysBefore = 2;
                Device xml = Folder(DeviceType.RecordsReader, "xml");
                Task(TaskType.Records, g, xml).RunTask();
                // DaysBefore 2 makes the stub receive a query from two days ago up to today.
                Assert.Equal(DateTime.Today.AddDays(-2), guard.LastFrom);
                Assert.Equal(DateTime.Today, guard.LastTo);
                string d = day.ToString("dd");
                Assert.Equal(new[] { "000000001234 " + d + " 08:00 Into 1", "000000001234 " + d + " 12:00 OutOf 2", "000000000077 " + d + " 16:00 OutOf 1" },
                    ReadRecords(xml).Select(Text));
            }
        }
    }
}
