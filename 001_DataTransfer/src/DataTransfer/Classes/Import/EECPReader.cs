/*
 * Reads attendance records from an EECP terminal over a serial port or TCP/IP, limited to the
 * task's company id, and passes them through the backup, export and end-of-export events. Connect
 * opens the connection and logs in, and Close releases the port, so ImportData wraps all terminal
 * work in try/finally. Handlers must be attached to all three events before ImportData runs.
 */
using System;
using Comm;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Record = DataTransfer.Classes.Data.Record;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu CipherLab 5100 (EECP).
    /// </summary>
    public class EECPReader : IImport
    {
        TaskManager taskManager;

        public EECPReader(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Prečíta snímania spoločnosti úlohy, uloží ich do zálohy, exportuje a (ak to úloha chce)
        /// vymaže prečítané snímania v termináli.
        /// </summary>
        public bool ImportData()
        {
            Task task = taskManager.Task;
            Device device = task.DeviceSource;
            // One timestamp is taken up front and used both in every GetRecord call and as the
            // import time in the event arguments.
            DateTime timeOfImport = DateTime.Now;
            EECP eecp = Connect(device);
            try
            {
                RecordCollection records = new RecordCollection();
                int count = eecp.GetRecordsCount(task.CompanyId);
                for (int i = 0; i < count; i++)
                {
                    Comm.Record rec = eecp.GetRecord(i, timeOfImport, task.CompanyId);
                    // A null record ends the reading early, so the collection may hold fewer
                    // entries than count.
                    if (rec == null)
                        break;
                    records.Add(new Record() { Code = rec.Code, Time = rec.Time, FunctionNo = rec.FunctionNo, DeviceName = device.Name, DeviceType = device.DeviceType });
                }
                if (records.Count > 0)
                {
                    DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, timeOfImport);
                    if (!SaveDataToStorage(e))
                        throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
                    if (!ExportData(e))
                        return false;
                    // Only as many records as were read are deleted, and only after a successful
                    // export. If the deletion fails, this throws after the data has already been
                    // exported, and EndExport is skipped.
                    if (task.DeleteRecordsAfterImport && !eecp.DeleteRecords(records.Count, task.CompanyId))
                        throw new Exception("Na termináli " + device.Name + " sa nepodarilo vymazať vyčítané snímania.");
                    EndExport(e);
                }
                // Logout runs only on the success path. An early return or an exception skips it,
                // but the finally block still closes the port.
                eecp.Logout();
                return true;
            }
            finally
            {
                Close(eecp);
            }
        }

        /// <summary>
        /// Pripojí sa na terminál podľa nastavení zariadenia a prihlási sa jeho heslom.
        /// </summary>
        internal static EECP Connect(Device device)
        {
            EECP eecp;
            if (device.ConnectionType == ConnectionType.SerialPort)
                eecp = new EECP(device.Rs232.Port, device.Rs232.BaudRate);
            else if (device.ConnectionType == ConnectionType.TpcIp)
            {
                eecp = new EECP(device.TcpIp.TcpIpPort, device.TcpIp.TcpIpAddress, device.TcpIp.Timeout);
                // The retry count applies only to TCP/IP connections.
                eecp.TryToConnectNo = device.TryToConnectNo;
            }
            else
                throw new Exception("Nesprávne nastavené pripojenie na zariadenie " + device.Name + ".");
            try
            {
                if (!eecp.Login(device.DevicePassword))
                    throw new Exception("Nesprávne heslo pre prihlásenie sa na zariadenie " + device.Name + ".");
            }
            catch
            {
                // When the password is refused or Login throws, the port is closed before the
                // exception is rethrown. As a result, a connection is returned only after a
                // successful login.
                Close(eecp);
                throw;
            }
            return eecp;
        }

        /// <summary>
        /// Uzavrie spojenie s terminálom.
        /// </summary>
        internal static void Close(EECP eecp)
        {
            // Closing is skipped when no connection is open.
            if (eecp.Connected)
            {
                eecp.PortClose();
                eecp.PortDisconnect();
            }
        }
    }
}
