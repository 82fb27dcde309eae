using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.Threading;
using DataTransfer.Classes;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;
using Xunit;
using ZENVEREN.Classes.Comm;
using ZENVEREN.Classes.Data;
using ZENVEREN.Classes.IO;
using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Readers;
using ZENVEREN.TerminalEPTE;
using DTConfig = DataTransfer.Classes.Global.Config;
using Config = ZENVEREN.ConfigEPTE.Config;
using Task = DataTransfer.Classes.Global.Task;

namespace EPTE.Tests.ZENVEREN
{
    [CollectionDefinition("Attendance", DisableParallelization = true)]
    public class AttendanceCollection { }

    /// <summary>
    /// The attendance terminal's state as Manager.Initialize/Start leave it, without WPF: the main
    /// window is a Window1 whose constructor never ran (WindowStatus EntryPoint; ShowErrorTriangel
    /// swallows the WPF failure), the local store is a new Terminal.sdf, the settings and
    /// DataTransfer's DataReader.xml sit in a temporary folder. The store is opened on a thread of
    /// its own: Mono's net.tcp host and client leave an ambient transaction on the thread that
    /// opened them, and SQLite's Open on such a thread fails.
    /// </summary>
    public abstract class AttendanceTerminal : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "epte-att-" + Guid.NewGuid().ToString("N"));
        protected readonly SqlCE Store = new SqlCE();
        protected readonly Config Config;
        protected readonly List<string> Texts = new List<string>();

        protected AttendanceTerminal()
        {
            Directory.CreateDirectory(Dir);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(bin, "Data", "Terminal.sql"), Path.Combine(Dir, "Terminal.sql"));
            File.Copy(Path.Combine(bin, "Data", "Terminal.sdf"), Path.Combine(Dir, "Terminal.sdf"));
            OnOwnThread(() => Store.Initialize("Data Source =\"" + Path.Combine(Dir, "Terminal.sdf") + "\""));
            Manager.MManS = new MessageManager();
            Manager.MainWindow = (Window1)FormatterServices.GetUninitializedObject(typeof(Window1));
            Manager.SqlCe = Store;
            Config = Config.Load(Path.Combine(Dir, "configEPTE.xml"));
            Config.AttendanceConfig.InsensitiveTime = 0;
            Manager.Config = Config;
            // after Config.Load, whose first ConfigFilePath sets it once per process
            Transfer.AppDataPath = new DirectoryInfo(Dir);
            ExternDeviceManager.InitExternExportImport(new ExternImporter(), new ExternExporter());
            GlobalEP.ShowText += OnText;
        }

        private void OnText(global::ZENVEREN.Classes.Midelin.ShowTextEventArgs e) { lock (Texts) Texts.Add(e.Message); }

        /// <summary>A reader manager as Manager.Initialize makes it (Manager's constructor needs WPF).</summary>
        protected static global::ZENVEREN.Classes.Readers.ReaderManager NewReaderManager()
        {
            return new global::ZENVEREN.Classes.Readers.ReaderManager((Manager)FormatterServices.GetUninitializedObject(typeof(Manager)));
        }

        protected void AddCard(int extId, string name, int zone, params string[] codes)
        {
            Card card = new Card() { Actived = true, ExtId = extId, Name = name, SaldoDate = DateTime.Today, AllowedZone = zone };
            foreach (string code in codes)
                card.IdentCollection.Add(new Ident() { Code = code, Type = IdentType.RFID });
            Store.Insert(card);
        }

        protected RecordCollection Records() { return Store.GetRecordCollection("select * from records order by id"); }

        /// <summary>
        /// Mono opens no serial port here (a pseudo-terminal fails on the DTR ioctl), so the reader
        /// gets a SerialPort that counts as open over a stream that does nothing.
        /// </summary>
        protected static void GiveOpenPort(RFIDReader reader)
        {
            BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
            SerialPort port = new SerialPort();
            typeof(SerialPort).GetField("stream", f).SetValue(port, new NullStream(typeof(SerialPort).Assembly.GetType("System.IO.Ports.ISerialStream")).GetTransparentProxy());
            typeof(SerialPort).GetField("is_open", f).SetValue(port, true);
            typeof(RFIDReader).GetField("serialPort", f).SetValue(reader, port);
        }

        private class NullStream : RealProxy
        {
            public NullStream(Type type) : base(type) { }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>The attendance system: its store behind a DataReader server on 127.0.0.1.</summary>
        internal global::EPTE.Tests.DataTransfer.Terminal Attendance;

        protected static Device Add(DTConfig c, DeviceType type, string name)
        {
            Device d = c.DeviceCollection.Add(new Device(), true);
            d.DeviceType = type;
            d.Name = name;
            return d;
        }

        protected static Task AddTask(DTConfig c, string name, TaskType type, Device source, Device destination, string remoteTask)
        {
            Task t = c.TaskCollection.Add(new Task(c.DeviceCollection), true);
            t.Name = name;
            t.TaskType = type;
            t.DeviceSource = source;
            t.DeviceDestination = destination;
            t.WDeviceNameSource = t.WDeviceNameDestination = remoteTask;
            return t;
        }

        /// <summary>
        /// Starts the attendance system's DataReader server (its ExternDevice is Attendance) and
        /// writes the terminal's DataReader.xml: "odoslat" sends records there, "nacitat" brings
        /// cards in. One process plays both ends, so whoever runs a leg registers the far end's
        /// half of the extern importer/exporter.
        /// </summary>
        protected void StartAttendanceSystem()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();

            DTConfig system = new DTConfig();
            system.ServerConfig.ServerIP = "127.0.0.1";
            system.ServerConfig.ServerPort = port;
            system.ServerConfig.ServerActive = true;
            Device remote = system.DeviceCollection.Single(d => d.WClient);
            Device att = Add(system, DeviceType.ExternDevice, "Dochádzka");
            AddTask(system, "karty_von", TaskType.PersonCards, att, remote, "");
            AddTask(system, "prijat", TaskType.Records, remote, att, "");
            Attendance = new global::EPTE.Tests.DataTransfer.Terminal();
            Server.CurrentServer = new Server { Transfer = new Transfer { Config = system } };
            OnOwnThread(ExternDeviceManager.RunServer);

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
        }

        protected static bool Until(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(100);
            return done();
        }

        protected static void OnOwnThread(ThreadStart run)
        {
            Thread t = new Thread(run);
            t.Start();
            t.Join();
        }

        public void Dispose()
        {
            GlobalEP.ShowText -= OnText;
            GlobalEP.TMan = null;
            Manager.ReaderManager = null;
            if (Attendance != null)
                OnOwnThread(Server.CurrentServer.StopServer);
            Manager.SqlCe = null;
            Store.CloseConnection();
            Directory.Delete(Dir, true);
        }
    }
}
