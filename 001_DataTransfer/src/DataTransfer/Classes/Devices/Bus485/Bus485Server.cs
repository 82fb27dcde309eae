using System;
using System.Collections.Generic;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Devices.Bus485
{
    /// <summary>
    /// Server zbernice 485: vstup (snímania kariet) aj výstup (karty, výstupy) úloh.
    /// </summary>
    public class Bus485Server : IImport, IExport
    {
        static List<Bus485> runningDevices = new List<Bus485>();
        TaskManager taskManager;

        public Bus485Server()
        {
        }

        public Bus485Server(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        /// <summary>
        /// Zbernice, ktoré server práve obsluhuje.
        /// </summary>
        public static List<Bus485> RunningDevices
        {
            get { return runningDevices; }
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import zo zbernice 485 ešte nie je implementovaný.");
        }

        public bool Export(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export na zbernicu 485 ešte nie je implementovaný.");
        }

        bool IExport.EndExport(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export na zbernicu 485 ešte nie je implementovaný.");
        }
    }
}
