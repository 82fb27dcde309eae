/*
 * Tests the DataReader server, a System.ServiceModel service that Client reaches over TCP on
 * 127.0.0.1. Terminal keeps records and person cards in memory and is registered through
 * ExternDeviceManager.InitExternExportImport. Tasks that use an ExternDevice then read from it and
 * write into it. The constructor picks a free port and builds a server config with the remote
 * client device, five tasks and one activity. It also installs a Server as Server.CurrentServer,
 * which Dispose stops. One test runs the full RunServer with its tray window and closes it from
 * the menu; the other starts the server through ExternDeviceManager.RunServer and checks pulls,
 * pushes, runs and faults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using DataTransfer.Classes;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Service;
using Xunit;
using Task = DataTransfer.Classes.Global.Task;
using Record = DataTransfer.Classes.Data.Record;

namespace EPTE.Tests.DataTransfer
{
    /// <summary>
    /// The terminal's store as 002's ExternImporter/ExternExporter see it: records leave one by one
    /// (deleted after export or EndImport), cards and records that arrive are kept.
    /// </summary>
    class Terminal : IExternImporter, IExternExporter
    {
        /// <summary>
        /// Keyed from 1 in constructor order; the key is the Id handed to remote callers and
        /// expected back in EndImport.
        /// </summary>
        public Dictionary<int, Record> Records = new Dictionary<int, Record>();
        public PersonCardCollection Persons = new PersonCardCollection();
        /// <summary>
        /// Every item passed to Export, flattened out of its collection.
        /// </summary>
        public List<object> Received = new List<object>();
        /// <summary>
        /// The task name of each Export call, in call order, so a test can check which tasks
        /// reached the terminal.
        /// </summary>
        public List<string> ReceivedFromTasks = new List<string>();
        /// <summary>
        /// Must be set before IsData, either ImportData or EndImport, because each of them reads
        /// TaskManager.Task.
        /// </summary>
        public TaskManager TaskManager { get; set; }
        /// <summary>
        /// ImportData() raises these without a null check, so the importing side must subscribe to
        /// all three first.
        /// </summary>
        public event ExternDataImportEventHandler SaveDataToStorage, ExportData, EndExport;

        /// <summary>
        /// Record i gets key i + 1 and a time one minute after the record before it; there is
        /// always one active person card.
        /// </summary>
        public Terminal(params string[] codes)
        {
            for (int i = 0; i < codes.Length; i++)
                Records[i + 1] = new Record(codes[i], new DateTime(2024, 5, 2, 7, i, 0), Direction.Into, DefaultReader.Do_Z_Prace, "T1", DeviceType.EPTE_terminal, 0, 0);
            Persons.Add(new PersonCard(new PersonCodeCollection { new PersonCode { Code = "00ab12cd34" } }, "Novák", Access.ALLOW, 7) { Actived = true });
        }

        /// <summary>
        /// Each member below branches on this to serve either records or person cards.
        /// </summary>
        bool RecordTask { get { return TaskManager.Task.TaskType == TaskType.Record; } }

        /// <summary>
        /// For cards, the whole collection goes to ExportData and, only if that returns true, to
        /// EndExport. For records, each record is sent alone, first to SaveDataToStorage and then
        /// to ExportData. A record is removed only after both succeed, and the first failure
        /// returns false and leaves that record and the rest in place. EndExport then gets an empty
        /// collection.
        /// </summary>
        public bool ImportData()
        {
            if (!RecordTask)
                return ExportData(new ExternDataImportEventArgs(Persons, typeof(PersonCardCollection), DateTime.Now, null))
                    && EndExport(new ExternDataImportEventArgs(Persons, typeof(PersonCardCollection), DateTime.Now, null));
            // ToList takes a copy of the keys, because removing from a Dictionary while
            // enumerating it throws.
            foreach (int id in Records.Keys.ToList())
            {
                var e = new ExternDataImportEventArgs(new RecordCollection { Records[id] }, typeof(RecordCollection), DateTime.Now, null);
                // The short-circuit skips ExportData when saving fails.
                if (!SaveDataToStorage(e) || !ExportData(e))
                    return false;
                Records.Remove(id);
            }
            return EndExport(new ExternDataImportEventArgs(new RecordCollection(), typeof(RecordCollection), DateTime.Now, null));
        }

        public bool IsData() { return RecordTask ? Records.Count > 0 : Persons.Count > 0; }

        /// <summary>
        /// Only records mode removes anything; the id must unbox to int, which holds for keys
        /// returned by ImportData(object).
        /// </summary>
        public bool EndImport(object id)
        {
            if (RecordTask)
                Records.Remove((int)id);
            return true;
        }

        /// <summary>
        /// Serves one record per remote pull without removing it, so a record survives until the
        /// caller confirms it with EndImport. The condition is ignored, and First throws on an
        /// empty dictionary, so callers check IsData first. For cards the whole collection goes out
        /// under the fixed Id shown.
        /// </summary>
        public WDataImportEventArgs ImportData(object condition)
        {
            if (!RecordTask)
                return new WDataImportEventArgs(Persons, typeof(PersonCardCollection), DateTime.Now) { Id = "osoby" };
            var first = Records.First();
            return new WDataImportEventArgs(new RecordCollection { first.Value }, typeof(RecordCollection), DateTime.Now) { Id = first.Key };
        }

        /// <summary>
        /// Casting to the non-generic IEnumerable accepts both RecordCollection and
        /// PersonCardCollection.
        /// </summary>
        bool IExternExporter.Export(ExternDataImportEventArgs e)
        {
            Received.AddRange(((System.Collections.IEnumerable)e.Data).Cast<object>());
            ReceivedFromTasks.Add(e.TaskManager.Task.Name);
            return true;
        }

        bool IExternExporter.EndExport(ExternDataImportEventArgs e) { return true; }
    }

    /// <summary>
    /// A DataReader server on 127.0.0.1 and a free port, serving the terminal's tasks; remote
    /// DataReaders reach it through Client from the test thread.
    /// </summary>
    [Collection("WinForms")]
    public class DataReaderServerTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "dt-" + Guid.NewGuid().ToString("N"));
        readonly int port;
        /// <summary>
        /// Two records, keyed 1 and 2, for the pull test.
        /// </summary>
        readonly Terminal terminal = new Terminal("0000000001", "0000000002");
        readonly Config serverConfig = new Config();

        public DataReaderServerTests()
        {
            Transfer.AppDataPath = new DirectoryInfo(dir);
            // Port 0 makes the OS choose a free port; the listener is stopped at once so the
            // server can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();

            serverConfig.ServerConfig.ServerIP = "127.0.0.1";
            serverConfig.ServerConfig.ServerPort = port;
            serverConfig.ServerConfig.ServerActive = true;   // adds the "Vzdialený klient" device
            // Single requires exactly one device with WClient set, the one the previous line adds.
            Device remote = serverConfig.DeviceCollection.Single(d => d.WClient);
            Device ext = Add(serverConfig, DeviceType.ExternDevice, "Terminál");
            // Tasks whose destination is the remote device serve the client's pulls (IsData,
            // ImportData, EndImport), and tasks whose source is the remote device take its pushes
            // (ExportData, EndExport). The pull test uses zaznamy and the push test uses karty.
            // kopia stays local, from the terminal to itself.
            AddTask(serverConfig, "zaznamy", TaskType.Records, ext, remote);
            AddTask(serverConfig, "prijat", TaskType.Records, remote, ext);
            AddTask(serverConfig, "karty_von", TaskType.PersonCards, ext, remote);
            AddTask(serverConfig, "karty", TaskType.PersonCards, remote, ext);
            AddTask(serverConfig, "kopia", TaskType.PersonCards, ext, ext);
            // This activity sends its task names to a WDevice that points back at this same
            // server, so running it makes the server call itself.
            Activity a = serverConfig.ActivityCollection.Add(new Activity(serverConfig.DeviceCollection), true);
            a.Name = "vzdialene";
            a.ActivityType = ActivityType.ServerTaskOrActivity;
            a.DeviceDestination = ServerDevice(serverConfig);
            ((global::DataTransfer.Classes.Activities.WDeviceActivity)a.ActivitySetting).TaskNames.Add("kopia");

            // The same Terminal object serves as importer and exporter, so data pushed in and
            // pulled out meet in one store.
            ExternDeviceManager.InitExternExportImport(terminal, terminal);
            // Dispose calls StopServer on whatever Server.CurrentServer holds at that point.
            Server.CurrentServer = new Server { Transfer = new Transfer { Config = serverConfig } };
        }

        public void Dispose()
        {
            Server.CurrentServer.StopServer();
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        static Device Add(Config c, DeviceType type, string name)
        {
            Device d = c.DeviceCollection.Add(new Device(), true);
            d.DeviceType = type;
            d.Name = name;
            return d;
        }

        /// <summary>A WDevice pointing at the test server.</summary>
        Device ServerDevice(Config c)
        {
            // Adds the device to the Config passed in, which is the server config for the activity
            // and a separate client config in NewClient.
            Device d = Add(c, DeviceType.WDevice, "Server");
            d.ServerIP = "127.0.0.1";
            d.ServerPort = port;
            d.OpenTimeout = d.SendTimeout = d.ReceiveTimeout = d.CloseTimeout = 10;
            return d;
        }

        /// <summary>
        /// The optional remote task name goes into both the source and the destination name.
        /// </summary>
        static Task AddTask(Config c, string name, TaskType type, Device source, Device destination, string remoteTask = "")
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
        /// A separate Config keeps the client's WDevice out of the server's DeviceCollection.
        /// </summary>
        Client NewClient()
        {
            Config c = new Config();
            return new Client(ServerDevice(c));
        }

        /// <summary>
        /// RunServer blocks while its window lives, so it runs on its own STA thread, as WinForms
        /// requires. An exception there would not fail the test, so it is caught into error and
        /// checked.
        /// </summary>
        [Fact]
        public void RunServer_OpensTrayFormAndServesUntilUkoncit()
        {
            Exception error = null;
            var t = new Thread(() => { try { global::DataTransfer.Classes.Service.Server.RunServer(true); } catch (Exception ex) { error = ex; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            string version = null;
            // Up to 100 tries 100 ms apart, about 10 s in all; the loop stops at the first reply
            // or at a server error.
            for (int i = 0; i < 100 && version == null && error == null; i++)
            {
                try
                {
                    Client client = NewClient();
                    version = client.TestCommunication();
                    client.Close();
                }
                catch (Exception) { Thread.Sleep(100); }   // not listening yet
            }
            Assert.Null(error);
            // TestCommunication answers with the version of the assembly that holds Packet.
            Assert.Equal(typeof(Packet).Assembly.GetName().Version.ToString(), version);

            Form form = null;
            // Up to 50 tries 100 ms apart; the window is found by its title.
            for (int i = 0; i < 50 && form == null; i++, Thread.Sleep(100))
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "DataReader Server");
            Assert.NotNull(form);
            // Invoke runs the lambda on the server thread that created the form, the only thread
            // allowed to touch its controls.
            form.Invoke(new Action(() =>
            {
                Assert.False(form.Visible);
                var exit = (ToolStripMenuItem)form.GetType().GetField("mnuExitApp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                Assert.Equal("Ukončiť", exit.Text);
                exit.PerformClick();
            }));
            // Join returns false if the server thread is still running after 10 s.
            Assert.True(t.Join(10000));
        }

        [Fact]
        public void RemoteDataReader_PullsPushesAndRunsThroughClient()
        {
            ExternDeviceManager.RunServer();
            Client client = NewClient();
            try
            {
                // records leave the terminal only after EndImport, by the id the terminal gave
                Assert.True(client.IsData("zaznamy"));
                WDataImportEventArgs w = client.ImportData("zaznamy");
                // The Id comes back as the terminal's key 1, and the record is still stored until
                // EndImport.
                Assert.Equal(1, w.Id);
                Assert.Equal("0000000001", w.RecordCollection.Single().Code);
                Assert.Equal(2, terminal.Records.Count);
                // Passing the same Id back makes the terminal remove key 1, leaving only key 2.
                Assert.True(client.EndImport("zaznamy", w.Id));
                Assert.Equal(new[] { 2 }, terminal.Records.Keys);

                // karty has the terminal as destination, so the pushed card must arrive in
                // Received.
                var cards = new PersonCardCollection { new PersonCard(new PersonCodeCollection(), "Kováč", Access.ALLOW, 3) };
                Assert.True(client.ExportData("karty", new WDataImportEventArgs(cards, typeof(PersonCardCollection), DateTime.Now)));
                Assert.True(client.EndExport("karty", null));
                Assert.Equal("Kováč", ((PersonCard)terminal.Received.Single()).Name);

                // a named task and a WDevice activity that runs a task on this server again
                Assert.True(client.RunTransfer(new List<string> { "kopia" }, new List<string> { "vzdialene" }));
                // The karty entry comes from the push above. kopia then appears twice: once from
                // the named task and once through the vzdialene activity calling this server
                // again, after the task.
                Assert.Equal(new[] { "karty", "kopia", "kopia" }, terminal.ReceivedFromTasks);

                // An unknown activity name and an unknown task name both come back to the client
                // as a FaultException.
                var fault = Assert.ThrowsAny<FaultException>(() => client.RunTransfer(null, new List<string> { "nic" }));
                Assert.Contains("Aktivita nic neexistuje.", fault.Message);
                Assert.ThrowsAny<FaultException>(() => client.IsData("ziadna"));
            }
            finally
            {
                // Closes the client channel even when an assertion fails.
                client.Close();
            }
        }
    }
}
