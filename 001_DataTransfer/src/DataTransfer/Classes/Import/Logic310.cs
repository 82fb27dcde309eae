/*
 * Collects records from a Logic 310 terminal over TCP/IP and passes them on through the same
 * sequence of backup, export and finish events that the other importers use. ImportData opens the
 * connection with Connect and subscribes to ReceiveRecord. During ReadRecords, each record the
 * terminal delivers arrives through that callback and is converted into the shared records
 * collection. Close then runs in a finally block, and only after that are the events raised.
 * Connect and Close are static, so they need only a Device or a connection object and no importer
 * instance.
 */
using System;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using CommLogic310;
using Record = DataTransfer.Classes.Data.Record;
using Direction = DataTransfer.Classes.Data.Direction;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu Logic 310.
    /// </summary>
    public class Logic310 : IImport
    {
        TaskManager taskManager;

        public Logic310(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Vyčíta pohyby z terminálu (terminál každý potvrdený pohyb zo svojej pamäte uvoľní),
        /// uloží ich do zálohy a exportuje.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            DateTime timeOfImport = DateTime.Now;
            RecordCollection records = new RecordCollection();
            // Connect is called outside the try block, so if it throws, there is no connection
            // object and Close is not called.
            CommLogic310.Logic310 logic = Connect(device);
            try
            {
                // The handler captures records and device from ImportData and returns true for
                // every record it receives.
                logic.ReceiveRecord += delegate(CommLogic310.Record rec, DateTime time)
                {
                    records.Add(new Record() { Code = rec.Code, Time = rec.Time, Direction = (Direction)(int)rec.Direction, FunctionNo = rec.FunctionNo, DeviceName = device.Name, DeviceType = device.DeviceType });
                    return true;
                };
                // ReceiveRecord fires from inside this call, so records is complete once
                // ReadRecords returns.
                logic.ReadRecords(timeOfImport);
            }
            finally
            {
                // Disconnects even if reading throws. In that case the exception propagates and
                // the records collected so far are neither backed up nor exported.
                Close(logic);
            }
            // An empty read counts as success and raises no event.
            if (records.Count == 0)
                return true;
            DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, timeOfImport);
            if (!SaveDataToStorage(e))
                throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
            if (!ExportData(e))
                return false;
            EndExport(e);
            return true;
        }

        /// <summary>
        /// Spojenie s terminálom podľa nastavení zariadenia (len TCP/IP cez prevodník).
        /// </summary>
        internal static CommLogic310.Logic310 Connect(Device device)
        {
            // Only the TcpIp connection type is accepted (the enum member is spelled TpcIp). Every
            // other type throws.
            if (device.ConnectionType != ConnectionType.TpcIp)
                throw new Exception("Nesprávne nastavené pripojenie na zariadenie " + device.Name + ".");
            // The fallback of 4 is used when the device settings are not Logic310Settings.
            int timeout = 4;
            if (device.DeviceSetting is Logic310Settings)
                timeout = (device.DeviceSetting as Logic310Settings).Timeout;
            return new CommLogic310.Logic310(device.TcpIp.TcpIpPort, device.TcpIp.TcpIpAddress, timeout);
        }

        internal static void Close(CommLogic310.Logic310 logic)
        {
            // PortDisconnect is called only while the connection reports Connected.
            if (logic.Connected)
                logic.PortDisconnect();
        }
    }
}
