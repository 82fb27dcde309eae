/*
 * Wires up one data transfer: an importer chosen by the task's source device type reads the data,
 * and an exporter chosen by the destination device type writes it. Importers are constructed with
 * this manager. Both constructors subscribe to the importer's SaveDataToStorage, ExportData and
 * EndExport events and route them to the Storage and to the exporter. TransferData starts a run by
 * calling ImportData; the rest happens inside the importer as it raises those events. The second
 * constructor takes ready-made importer and exporter objects, leaves Task null and creates its own
 * Storage.
 */
using System.Xml.Serialization;
using DataTransfer.Classes.Export;
using System.Security.Cryptography.X509Certificates;
using DataTransfer.Classes.Import;
using Tools.Security;

namespace DataTransfer.Classes.Global
{
    public class TaskManager
    {
        /// <summary>
        /// Trieda so vstupnými dátami
        /// </summary>
        Task task;
        /// <summary>
        /// Triedy ktorý vykonáva prácu exportu dát do cieľoveho typu zariadenia.
        /// </summary>
        IExport exporter;
        /// <summary>
        /// Triedy ktorý vykonáva prácu importu dát zo zdroj.
        /// </summary>
        IImport importer;
        /// <summary>
        /// Trieda starajúca sa o priebežné uloženie dát.
        /// </summary>
        Storage storage;

        /// <summary>
        /// Inicializuje triedu pre spracovanie úlohy.
        /// </summary>
        /// <param name="task"></param>
        /// <param name="storage"></param>
        public TaskManager(Task task, Storage storage)
        {
            // The storage is kept as given, even if it is null; in that case SaveDataToStorage
            // returns false instead of saving.
            this.storage = storage;
            this.task = task;
            if (task != null)
            {
                // The exporter is created first, from the destination type; for types with no case
                // in CreateIExport, such as IGuard, DateTimeGenerator or Storage, it stays null.
                this.exporter = CreateIExport(this.task.DeviceDestination.DeviceType);
            }
            if (task != null)
            {
                // Each source type maps to one importer constructed with this manager; Bus485 uses
                // Bus485Server, the same class that CreateIExport returns as the Bus485 exporter.
                switch (this.task.DeviceSource.DeviceType)
                {
                    case DeviceType.CPT1Reader:
                        this.importer = new DataTransfer.Classes.Import.CPT1Reader(this);
                        break;

                    case DeviceType.IGuard:
                        this.importer = new DataTransfer.Classes.Import.Guard(this);
                        break;

                    case DeviceType.PersonalCardsReader:
                        this.importer = new DataTransfer.Classes.Import.PersonCardsImport(this);
                        break;

                    case DeviceType.RecordsReader:
                        this.importer = new DataTransfer.Classes.Import.RecordsImport(this);
                        break;

                    case DeviceType.DataImporterFile:
                        this.importer = new DataTransfer.Classes.Import.DataImporter(this);
                        break;

                    case DeviceType.EECPReader:
                        this.importer = new DataTransfer.Classes.Import.EECPReader(this);
                        break;

                    case DeviceType.Logic310:
                        this.importer = new DataTransfer.Classes.Import.Logic310(this);
                        break;

                    case DeviceType.CheckPointDB:
                        this.importer = new DataTransfer.Classes.Import.CheckPointDB(this);
                        break;

                    case DeviceType.DateTimeGenerator:
                        this.importer = new DataTransfer.Classes.Import.DateTimeGenerator(this);
                        break;

                    case DeviceType.Storage:
                        this.importer = new DataTransfer.Classes.Import.RestoreBackup(this);
                        break;

                    case DeviceType.ExternDevice:
                        this.importer = new DataTransfer.Classes.Import.ExternDevice(this);
                        break;

                    case DeviceType.WDevice:
                        this.importer = new DataTransfer.Classes.Import.WDevice(this);
                        break;
                    
                    case DeviceType.Bus485:
                        this.importer = new DataTransfer.Classes.Devices.Bus485.Bus485Server(this);
                        break;

                    default:
                        // A source type without a case leaves no importer, so no events are
                        // subscribed.
                        this.importer = null;
                        break;
                }
            }
            if (this.importer != null)
            {
                // These subscriptions link the importer's stages to this manager: saving goes to
                // Storage, while exporting and closing go to Exporter.
                this.importer.SaveDataToStorage += new DataImportEventHandler(this.SaveDataToStorage);
                this.importer.ExportData += new DataImportEventHandler(this.ExportData);
                this.importer.EndExport += new DataImportEventHandler(this.EndExport);
            }
        }

        /// <summary>
        /// Inicializuje triedu pre spracovanie úlohy.
        /// </summary>
        public TaskManager(IImport importer, IExport exporter)
        {
            this.importer = importer;
            this.exporter = exporter;
            this.task = null;
            // A new Storage is created, so saving has a target on this path; Task stays null.
            this.storage = new Storage();

            if (this.importer != null)
            {
                this.importer.SaveDataToStorage += new DataImportEventHandler(this.SaveDataToStorage);
                this.importer.ExportData += new DataImportEventHandler(this.ExportData);
                this.importer.EndExport += new DataImportEventHandler(this.EndExport);
            }
        }

        /// <summary>
        /// Trieda so vstupnými dátami
        /// </summary>
        public Task Task
        {
            // Replacing Task does not rebuild Importer or Exporter; they stay as the constructor
            // chose them.
            get
            { return task; }
            set
            { task = value; }
        }

        /// <summary>
        /// Triedy ktorý vykonáva prácu exportu dát do cieľoveho typu zariadenia.
        /// </summary>
        internal IExport Exporter
        {
            get
            { return exporter; }
            set
            { exporter = value; }
        }

        /// <summary>
        /// Triedy ktorý vykonáva prácu importu dát zo zdroj.
        /// </summary>
        internal IImport Importer
        {
            get
            { return importer; }
            // Assigning a new Importer does not move the event subscriptions made in the
            // constructor to it.
            set
            { importer = value; }
        }
                
        /// <summary>
        /// Trieda starajúca sa o priebežné uloženie dát.
        /// </summary>
        public Storage Storage
        {
            get
            { return storage; }
            set
            { storage = value; }
        }

        /// <summary>
        /// Volané po exporte dát do cieľoveho umiestnenia <see cref="IExport.Export"/>
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ExportData(DataImportEventArgs e)
        {
            // Reaches the exporter through the manager carried in the event arguments, not through
            // this instance, and returns the exporter's success flag.
            return e.TaskManager.Exporter.Export(e);
        }

        /// <summary>
        /// Volané keď je exportovanie uzavreté <see cref="IExport.EndExport"/>
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool EndExport(DataImportEventArgs e)
        {
            // Same routing as ExportData, used for the closing step of the export.
            return e.TaskManager.Exporter.EndExport(e);
        }

        /// <summary>
        /// Volané po načítaní a pripravení dát zo zdroja do ukladacieho miesta <see cref="Storage.SaveData"/>
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool SaveDataToStorage(DataImportEventArgs e)
        {
            // A missing storage counts as a failed save and returns false.
            if (storage != null)
            {
                return this.Storage.SaveData(e);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Spustí proces prenosu dát <see cref="IImport.ImportData"/>
        /// </summary>
        /// <returns></returns>
        internal bool TransferData()
        {            
            // Returns the importer's result; Importer must be set before this is called.
            return this.Importer.ImportData();
        }

        /// <summary>
        /// Vytvorí inštanciu triedy pre export dá podľa typu zariadenia.
        /// </summary>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        internal static IExport CreateIExport(DeviceType deviceType)
        {
            // Returns a new exporter on each call, or null for device types without a case.
            IExport exporter = null;
            switch (deviceType)
            {
                case DeviceType.CPT1Reader:
                    exporter = new DataTransfer.Classes.Export.CPT1Reader();
                    break;

                case DeviceType.PersonalCardsReader:
                    exporter = new DataTransfer.Classes.Export.PersonCardsExport();
                    break;

                case DeviceType.RecordsReader:
                    exporter = new DataTransfer.Classes.Export.RecordsExport();
                    break;
                
                case DeviceType.DataImporterFile:
                    exporter = new DataTransfer.Classes.Export.DataImporter();
                    break;

                case DeviceType.CheckPointDB:
                    exporter = new DataTransfer.Classes.Export.CheckPointDB();
                    break;

                case DeviceType.Logic310:
                    exporter = new DataTransfer.Classes.Export.Logic310();
                    break;
                
                case DeviceType.Bus485:
                    // Bus485 gets a Bus485Server built without a manager, unlike the importer
                    // side, which passes this manager in.
                    exporter = new DataTransfer.Classes.Devices.Bus485.Bus485Server();
                    break;

                case DeviceType.EECPReader:
                    exporter = new DataTransfer.Classes.Export.EECPReader();
                    break;

                case DeviceType.ExternDevice:
                    exporter = new DataTransfer.Classes.Export.ExternDevice();
                    break;

                case DeviceType.WDevice:
                    exporter = new DataTransfer.Classes.Export.WDevice();
                    break;

                default:
                    exporter = null;
                    break;
            }
            return exporter;
        }

    }
}
