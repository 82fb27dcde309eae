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
using ZENVEREN.Classes.Manager;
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
        private static Device Add(DTConfig c, DeviceType type, string name)
        {
            Device d = c.DeviceCollection.Add(new Device(), true);
            d.DeviceType = type;
            d.Name = name;
            return d;
        }

        private static void AddTask(DTConfig c, string name, TaskType type, Device source, Device destination, string remoteTask)
        {
            Task t = c.TaskCollection.Add(new Task(c.DeviceCollection), true);
            t.Name = name;
            t.TaskType = type;
            t.DeviceSource = source;
            t.DeviceDestination = destination;
            t.WDeviceNameSource = t.WDeviceNameDestination = remoteTask;
        }

        private class Trace : TraceListener
        {
            public readonly ManualResetEvent FirstExportFailure = new ManualResetEvent(false);
            public override void Write(string message) { }
            public override void WriteLine(string message)
            {
                if (message.Contains("EXPORT - Prvy neuspesny pokus o export snimani."))
                    FirstExportFailure.Set();
            }
        }

        private static bool Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(100);
            return done();
        }

        [Fact]
        public void CardsComeInRecordsLeaveAndFailedExportKeepsThemInEmergencyPeriod()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();

            // the attendance system's DataReader: its ExternDevice is the system itself
            DTConfig system = new DTConfig();
            system.ServerConfig.ServerIP = "127.0.0.1";
            system.ServerConfig.ServerPort = port;
            system.ServerConfig.ServerActive = true;
            Device remote = system.DeviceCollection.Single(d => d.WClient);
            Device att = Add(system, DeviceType.ExternDevice, "Dochádzka");
            AddTask(system, "karty_von", TaskType.PersonCards, att, remote, "");
            AddTask(system, "prijat", TaskType.Records, remote, att, "");
            Server.CurrentServer = new Server { Transfer = new Transfer { Config = system } };
            OnOwnThread(ExternDeviceManager.RunServer);

            // the terminal's DataReader.xml
            DTConfig terminal = new DTConfig();
            Device ext = Add(terminal, DeviceType.ExternDevice, "Terminál");
            Device server = Add(terminal, DeviceType.WDevice, "Server");
            server.ServerIP = "127.0.0.1";
            server.ServerPort = port;
            server.OpenTimeout = server.SendTimeout = server.ReceiveTimeout = server.CloseTimeout = 10;
            ext.DeviceReaders = server.DeviceReaders = Add(new DTConfig(), DeviceType.RecordsReader, "x").DeviceReaders;
            AddTask(terminal, "odoslat", TaskType.Records, ext, server, "prijat");
            AddTask(terminal, "nacitat", TaskType.PersonCards, server, ext, "karty_von");
            terminal.Save();

            var attendance = new global::EPTE.Tests.DataTransfer.Terminal();
            attendance.Persons[0].PersonCodeCollection.Add(new PersonCode { Code = "0012345678" });
            attendance.Persons[0].VirtualRelay = 5;
            ExternDeviceManager.InitExternExportImport(attendance, attendance);

            TraceSource traceSource = Manager.TraceSource;
            Trace trace = new Trace();
            Manager.TraceSource = new TraceSource("test", SourceLevels.All);
            Manager.TraceSource.Listeners.Add(trace);
            TransferManager tman = new TransferManager();
            try
            {
                // on the transfer threads, as the timers run them (Mono's net.tcp client leaves a
                // completed TransactionScope on its thread, which a later SQLite Open refuses)
                DateTime start = DateTime.Now;
                TransferManager.StartThrImport(null);
                Assert.True(Until(() => Config.Style.LastCardsImport >= start));
                Card card = Store.GetAllCards().Single();
                Assert.Equal("Novák", card.Name);
                Assert.Equal(5, card.AllowedZone);
                Assert.Equal(new[] { "0012345678", "00ab12cd34" }, card.IdentCollection.Select(i => i.Code).OrderBy(c => c, StringComparer.Ordinal));
                Assert.Equal("Novák", Store.GetCardByCode("00ab12cd34").Name);

                Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now.AddMinutes(-2), Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
                Store.Insert(new Record() { Code = "00ab12cd34", Time = DateTime.Now, Direction = Direction.OutOf, Reason = DefaultReader.Do_Z_Prace });
                // one process plays both ends: the far end's exporter takes the records
                ExternDeviceManager.ExternExporter = attendance;
                TransferManager.StartThrExport(null);
                Assert.True(Until(() => Config.Style.LastRecordsExport >= start));
                Assert.Equal("0", Store.GetRecordsCount());
                Assert.Equal(new[] { "0012345678", "00ab12cd34" }, attendance.Received.OfType<global::DataTransfer.Classes.Data.Record>().Select(r => r.Code));

                OnOwnThread(Server.CurrentServer.StopServer);
                Store.Insert(new Record() { Code = "0012345678", Time = DateTime.Now, Direction = Direction.Into, Reason = DefaultReader.Do_Z_Prace });
                TransferManager.StartThrExport(null);
                Assert.True(trace.FirstExportFailure.WaitOne(30000));
                Assert.Equal("1", Store.GetRecordsCount());
            }
            finally
            {
                tman.Stop();
                Manager.TraceSource = traceSource;
                OnOwnThread(Server.CurrentServer.StopServer);
            }
        }
    }
}
