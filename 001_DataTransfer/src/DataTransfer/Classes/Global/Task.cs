/*
 * Holds one configurable transfer job between a source device and a destination device chosen from
 * a shared device collection, and runs it. Devices are stored as numeric ids and looked up in that
 * collection on every read, so the collection must be supplied, through the constructor or the
 * DeviceCollection property, before device, reader or visibility logic gives useful answers.
 * Refresh works out, from the task type and the chosen devices, which devices each combo may list
 * and which properties the property grid shows; it uses the allowed-type table in
 * BelongInComboItem and writes the results into the dynamic attribute manager. Assigning either
 * device rebuilds the reader join collection, which the nineteen Reader properties read and write
 * by position. RunTask checks the setup, refuses to start while a Logic310 or EECP device is
 * connected, hands the task to Transfer and, for record tasks, starts SolveAtt.
 */
using System;
using System.Collections.Generic;
using DataTransfer.Classes.Devices.Bus485;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Marked for binary serialization. Device links survive only as SourceDeviceId and
    /// DestinationDeviceId, because the device collection and the Device-typed properties are
    /// excluded from serialization.
    /// </summary>
    [Serializable]
    public class Task : Tools.ComponentModel.Design.ExpandableObject, Tools.ComponentModel.Design.IDynamicAttributeManager
    {
        /// <summary>
        /// Category titles for the property grid. The grid sorts categories by name by default, so
        /// the leading digits set the group order, from the task settings down to the reader
        /// functions.
        /// </summary>
        private const string CategoryTask = "1. Úloha";
        private const string CategoryDevices = "2. Zariadenia";
        private const string CategorySaldo = "3. Saldo";
        private const string CategoryReader = "4. Funkcie snímačov";
        /// <summary>
        /// One description shared by all Reader properties, since they differ only in which join
        /// index they expose.
        /// </summary>
        private const string DescriptionReader = "Funkcia snímača zariadenia.";

        /// <summary>
        /// The device list that every id lookup runs against. It is neither binary- nor
        /// XML-serialized, so a loaded task resolves no devices until DeviceCollection is assigned
        /// again.
        /// </summary>
        [NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        private DeviceCollection deviceCollection = null;

        /// <summary>
        /// Starts at the enum's zero value. BelongInComboItem, Refresh, the DeviceSource getter and
        /// RunTask all branch on it.
        /// </summary>
        private TaskType taskType = new TaskType();
        private bool active = true;
        private string name;
        private bool deleteRecordsAfterImport = true;
        private bool importUnknownCards = true;
        /// <summary>
        /// Kept within 0 to 200 inclusive by the CompanyId setter.
        /// </summary>
        private int companyId = 0;
        private int id = 0;
        private bool exportSaldoAndMessage = false;
        /// <summary>
        /// Saldo validity window in days. The setter checks no range, so zero or negative values
        /// are stored as given.
        /// </summary>
        private int daysForShowSaldo = 2;
        private string appSolveAtt = "";
        private bool exportEmployeeVirtualRelays = true;
        /// <summary>
        /// Stored identity of the destination device. The DeviceDestination setter writes 0 here
        /// when given null.
        /// </summary>
        private int destinationDeviceId = 0;
        /// <summary>
        /// Stored identity of the source device. While the task type is SetDateTime, the
        /// DeviceSource getter ignores it.
        /// </summary>
        private int sourceDeviceId = 0;
       
        /// <summary>
        /// Mapping between source and destination readers. It is null until
        /// ReloadDefaultReadersJoin runs or the property is set, and it is replaced as a whole, not
        /// merged, whenever either device is assigned.
        /// </summary>
        private ReaderJoinCollection readerJoinCollection;

        private string wDeviceNameSource = "";
        /// <summary>
        /// Filter of bus devices for the source side. Its Config is overwritten from the current
        /// source device each time SourceBus485Devices is read.
        /// </summary>
        private Bus485TaskDevices sourceBus485Devices = new Bus485TaskDevices();
        private string wDeviceNameDestination = "";
        private Bus485TaskDevices destinationBus485Devices = new Bus485TaskDevices();

        /// <summary>
        /// Holds the per-instance overrides that Refresh writes (combo lists, visibility, display
        /// names, read-only) and that the property grid reads. It is not serialized.
        /// </summary>
        [NonSerialized()]
        private Tools.ComponentModel.Design.DynamicAttributeManager dynamicAttributeManager = new Tools.ComponentModel.Design.DynamicAttributeManager();
        [NonSerialized()]
        [System.Xml.Serialization.XmlIgnore()]
        private System.Windows.Forms.PropertyGrid propertyGrid = null;

        
        /// <summary>
        /// Leaves deviceCollection null and does not run Refresh, so no combo lists or visibility
        /// overrides exist and every device lookup returns null until a collection is set and
        /// Refresh is called.
        /// </summary>
        private Task()
        {
        }

        /// <summary>
        /// Stores the shared list and runs Refresh at once, so the combo lists and visibility
        /// already match the defaults (device ids 0, zero task type).
        /// </summary>
        public Task(DeviceCollection deviceCollection)
        {
            this.deviceCollection = deviceCollection;
            this.Refresh();
         }
        

        /// <summary>
        /// Setting a new list does not run Refresh. After swapping collections, call Refresh to
        /// rebuild the combo contents and re-check the chosen devices.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore()]
        public DeviceCollection DeviceCollection
        { 
            get { return this.deviceCollection; }
            set { deviceCollection = value; }
        }

        /// <summary>
        /// The setter does not run Refresh. Allowed devices, visible fields and the read-only state
        /// of the source only follow a new task type after Refresh runs.
        /// </summary>
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Typ úlohy")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(1)]
        [System.ComponentModel.Description(@"Definuje operáciu, ktorú bude daná úloha vykonávať.")]
        public TaskType TaskType
        {
            get { return this.taskType; }
            set { taskType = value; }
        }

        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Názov úlohy")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(2)]
        [System.ComponentModel.Description(@"")]
        public string Name
        {
            get { return this.name; }
            set { name = value; }
        }
        
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Úloha aktívna")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(100)]
        [System.ComponentModel.Description(@"Definuje, či je úloha aktívna.")]
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Identifikačné č. spoločnosti")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(105)]
        [System.ComponentModel.Description("Identifikačné číslo spoločnosti (rozsah 0 až 200). Využíva sa v prípade, keď k dochádzkovému terminálu pristupuje viac firiem. Prednastavená hodnota je 0.")]
        public int CompanyId
        {
            get { return companyId; }
            set
            {
                // Bounds are inclusive: 0 and 200 are stored, while 201 or -1 throw before
                // assignment and keep the previous value.
                if (value > 200 || value < 0)
                {
                    throw new Exception("Identifikačné číslo databázy môže byť v rozsahu 0 až 200.");
                }

                companyId = value;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Refresh shows this only when both devices are set, the source is an EECPReader and the
        /// task type is Records.
        /// </summary>
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Vymazávanie záznamov")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(110)]
        [System.ComponentModel.Description(@"Definuje, ci sa budú po vyčítaní vymazávať v zariadení záznamy.")]
        public bool DeleteRecordsAfterImport
        {
            get { return this.deleteRecordsAfterImport; }
            set { this.deleteRecordsAfterImport = value; }
        }

        /// <summary>
        /// Refresh shows this only for a Records task that has a source and whose destination is a
        /// CheckPointDB or ExternDevice.
        /// </summary>
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Importovať neznáme karty")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description(@"Do databázy dochádzky sa budú importovať snímania kariet, ktoré nie sú v dochádzke nahrané - tzv. neznáme karty. Pokiaľ sa používa nastavenie zón, neznámej karte bude priradená prednastavená zóna.")]
        [Tools.ComponentModel.Design.OrderProperty(115)]
        public bool ImportUnknownCards
        {
            get { return this.importUnknownCards; }
            set { this.importUnknownCards = value; }
        }
       
        /// <summary>
        /// Refresh shows this only for a PersonCards task from a CheckPointDB source to a Logic310
        /// or EECPReader destination; in every other case it is hidden.
        /// </summary>
        [System.ComponentModel.Category(CategorySaldo)]
        [System.ComponentModel.DisplayName("Exportovať saldo")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(120)]
        [System.ComponentModel.Description(@"Definuje, či sa bude do terminálu exportovať saldo.")]
        public bool ExportSaldoAndMessage
        {
            get { return this.exportSaldoAndMessage; }
            set { this.exportSaldoAndMessage = value; }
        }

        /// <summary>
        /// Refresh makes this visible only if ExportSaldoAndMessage is already true when Refresh
        /// runs. Turning the export on or off changes this field's visibility only after the next
        /// Refresh.
        /// </summary>
        [System.ComponentModel.Category(CategorySaldo)]
        [System.ComponentModel.DisplayName(" └Tolerancia")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(121)]
        [System.ComponentModel.Description(@"Počet dní dozadu, pre ktoré je údaj o salde platný.")]
        public int DaysForShowSaldo
        {
            get { return this.daysForShowSaldo; }
            set { this.daysForShowSaldo = value; }
        }

        /// <summary>
        /// Refresh shows this only when the destination is a CheckPointDB and the task type is
        /// Records. The path is picked with a file-name editor.
        /// </summary>
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Spracovanie záznamu")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description(@"Cesta k aplikácii SolveAtt, ktorá spracuje záznamy.")]
        [Tools.ComponentModel.Design.OrderProperty(110)]
        public string AppSolveAtt
        {
            get { return this.appSolveAtt; }
            set { this.appSolveAtt = value; }
        }

        /// <summary>
        /// Visible under the same condition as ExportSaldoAndMessage, but it defaults to true, so
        /// it takes effect in that combination unless switched off.
        /// </summary>
        [System.ComponentModel.Category(CategoryTask)]
        [System.ComponentModel.DisplayName("Export nast. relé zam.")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderProperty(122)]
        [System.ComponentModel.Description(@"Do terminálu sa budú exportovať nastavenia relé zamestnancov tak, ako sú nastavené v databáze dochádzkového systému.")]
        public bool ExportEmployeeVirtualRelays
        {
            get { return this.exportEmployeeVirtualRelays; }
            set { this.exportEmployeeVirtualRelays = value; }
        }

        /// <summary>
        /// This setter stores the id only. Unlike DeviceDestination it does not rebuild the reader
        /// joins, so XML loading, which sets this property, keeps whatever ReaderJoinCollection it
        /// also loads.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int DestinationDeviceId
        {
            get { return destinationDeviceId; }
            set 
            { 
                destinationDeviceId = value;
            }
        }

        /// <summary>
        /// Plain id storage with the same behaviour as DestinationDeviceId. Reader joins are left
        /// untouched.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int SourceDeviceId
        {
            get { return sourceDeviceId; }
            set 
            { 
                sourceDeviceId = value;
            }
        }

        /// <summary>
        /// Rebuilds the join list from whatever DeviceSource and DeviceDestination resolve to at
        /// this moment. Any reader functions picked through the Reader properties are replaced by
        /// the factory result.
        /// </summary>
        public void ReloadDefaultReadersJoin()
        {
            if (this.readerJoinCollection == null)
                this.readerJoinCollection = new ReaderJoinCollection();

            this.readerJoinCollection = ReaderJoinCollection.GetReaderJoinCollection(this.DeviceSource, this.DeviceDestination);
        }



        /// <summary>
        /// The source device shown in the grid. Its combo entries come from the Type list that
        /// Refresh stores for "DeviceSource".
        /// </summary>
        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName("Vstup")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(130)]
        [System.ComponentModel.Description(@"Zdroj údajov.")]
        [System.Xml.Serialization.XmlIgnore()]
        public Device DeviceSource
        {
            get 
            {
                // For SetDateTime the source is always the generated date-time device, whatever
                // sourceDeviceId holds, and Refresh makes this property read-only in that case.
                if (taskType == DataTransfer.Classes.Global.TaskType.SetDateTime)
                    return Device.GetDateTimeGeneratorDevice();

                // Null means no usable source. ControlTaskDevices reports it to the user, and
                // RunTask then stops.
                if (deviceCollection == null) 
                    return null;

                // Linear scan that returns the first device whose Id equals the stored id. If two
                // devices share an id, only the first can ever be selected.
                foreach (Device device in deviceCollection)      
                {
                    if (this.sourceDeviceId == device.Id)
                        return device;
                }

                return null;
            }
            set 
            {
                
                // Null becomes id 0. A device with the same id as the current one leaves the field
                // as it is.
                if (value == null)
                    SourceDeviceId = 0;
                else if (value.Id != sourceDeviceId)
                    SourceDeviceId = value.Id;
 
                // Runs on every assignment, even when the id did not change. Because of this,
                // Refresh setting an unset source to null also rebuilds the joins.
                ReloadDefaultReadersJoin();
                
                
                
            }
        }

        /// <summary>
        /// Refresh shows this only when the source is a WDevice whose WClient flag is false.
        /// </summary>
        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName(" └Preberacia úloha")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(135)]
        [System.ComponentModel.Description(@"Nazov úlohy, z ktorou sa bude pracovať.")]
        public string WDeviceNameSource
        {
            get { return wDeviceNameSource; }
            set { wDeviceNameSource = value; }
        }

        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName(" └Len zvolené zariadenia")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description(@"Zoznam zariadení na zbernici, pre ktoré sa úloha vykoná. Ak je zoznam prázdny, úloha sa vykoná pre všetky zariadenia.")]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(137)]
        public Bus485TaskDevices SourceBus485Devices
        {
            // Recreates the list if it was set to null. On every read it replaces Config with the
            // source device's Bus485 config, or with a new default config when there is no source
            // or it has none, so Config always follows the current source rather than the stored
            // value.
            get 
            {
                if (sourceBus485Devices == null)
                    sourceBus485Devices = new Bus485TaskDevices();

                this.sourceBus485Devices.Config = DeviceSource != null && DeviceSource.DeviceSettingBus485Config != null ? DeviceSource.DeviceSettingBus485Config : new Devices.Bus485.Bus485Config();

                return sourceBus485Devices;
            }
            set { sourceBus485Devices = value; }
        }

        /// <summary>
        /// The destination device shown in the grid. Its combo entries come from the Type list that
        /// Refresh stores for "DeviceDestination".
        /// </summary>
        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName("Výstup")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(140)]
        [System.ComponentModel.Description(@"Cieľ, kam sa údaje prenesú.")]
        [System.Xml.Serialization.XmlIgnore()]
        public Device DeviceDestination
        {
            get
            {
                // There is no SetDateTime shortcut here: the destination is always looked up by
                // destinationDeviceId, and null comes back when the list is missing or no id
                // matches.
                if (deviceCollection == null)
                    return null;

                foreach (Device device in deviceCollection)      
                {
                    if (destinationDeviceId == device.Id)
                        return device;
                }

                return null;
            }
            set
            {
                // Null becomes id 0, and an unchanged id is not rewritten. The join rebuild below
                // still runs in every case.
                if (value == null)
                {
                    DestinationDeviceId = 0;
                }
                else if (value.Id != destinationDeviceId)
                {
                    DestinationDeviceId = value.Id;
                }
                
                // Rebuilding joins on each assignment keeps the join list sized and keyed for the
                // new source and destination pair, but any functions already assigned to readers
                // are lost.
                ReloadDefaultReadersJoin();
                
            }
        }

        /// <summary>
        /// Refresh shows this only when the destination is a WDevice whose WClient flag is false.
        /// </summary>
        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName(" └Preberacia úloha")]
        [System.ComponentModel.Browsable(true)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(145)]
        [System.ComponentModel.Description(@"Nazov úlohy, z ktorou sa bude pracovať.")]
        public string WDeviceNameDestination
        {
            get { return wDeviceNameDestination; }
            set { wDeviceNameDestination = value; }
        }


        [System.ComponentModel.Category(CategoryDevices)]
        [System.ComponentModel.DisplayName(" └Len zvolené zariadenia")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Description(@"Zoznam zariadení na zbernici, pre ktoré sa úloha vykoná. Ak je zoznam prázdny, úloha sa vykoná pre všetky zariadenia.")]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(150)]
        public Bus485TaskDevices DestinationBus485Devices
        {
            get
            {
                // Same lazy creation and Config overwrite as SourceBus485Devices, driven by the
                // destination device instead.
                if (destinationBus485Devices == null)
                    destinationBus485Devices = new Bus485TaskDevices();

                this.destinationBus485Devices.Config = DeviceDestination != null && DeviceDestination.DeviceSettingBus485Config != null ? DeviceDestination.DeviceSettingBus485Config : new Devices.Bus485.Bus485Config();

                return this.destinationBus485Devices;
            }
            set { this.destinationBus485Devices = value; }
        }

        /// <summary>
        /// Hidden from the grid but public and read/write, so XML serialization stores it. The
        /// Reader properties expose its entries one index at a time.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(160)]
        public ReaderJoinCollection ReaderJoinCollection
        {
            get { return this.readerJoinCollection; }
            set { this.readerJoinCollection = value; }
        }

        /// <summary>
        /// Grid slot for join entry 0. Refresh shows it only for Records tasks whose source reader
        /// 0 is active, labels it with that reader's name and text, and fills its dropdown with the
        /// destination's readers.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(200)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader00
        {
            get
            {
                // Requires a resolved destination and at least one join. The entry's
                // SourceIdentificator goes through ConvertReader, and the result is looked up
                // among the destination's readers. Any missing piece gives null.
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 0)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[0].SourceIdentificator));

                return null;
            }

            set
            {
                // Stores the chosen reader's Identificator as entry 0's DestinationIdentificator.
                // With a null or empty join list the choice is dropped without notice.
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 0)
                    this.readerJoinCollection[0].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Same pattern as Reader00 for index 1. With exactly one join, Count &gt; 1 fails, so the
        /// getter returns null and the setter ignores the value.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(201)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader01
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 1)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[1].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 1)
                    this.readerJoinCollection[1].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 2. The property name, the order value 202 and the join index must all agree,
        /// because Refresh finds the property by the name "Reader02".
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(202)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader02
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 2)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[2].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 2)
                    this.readerJoinCollection[2].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 3. It needs at least four joins; with three, Count &gt; 3 is false and the slot
        /// stays empty.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(203)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader03
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 3)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[3].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 3)
                    this.readerJoinCollection[3].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 4. Refresh shows it only when the source has at least five readers and reader 4 is
        /// active.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(204)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader04
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 4)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[4].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 4)
                    this.readerJoinCollection[4].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 5. With a join count of 5 the getter returns null and the setter ignores the
        /// value.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(205)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader05
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 5)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[5].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 5)
                    this.readerJoinCollection[5].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 6. Each read performs a fresh DeviceDestination lookup, which scans the whole
        /// device collection.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(206)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader06
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 6)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[6].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 6)
                    this.readerJoinCollection[6].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 7. Refresh builds the name as "Reader" plus the index padded to two digits, so 7
        /// becomes "Reader07".
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(207)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader07
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 7)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[7].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 7)
                    this.readerJoinCollection[7].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 8. The setter does not check that the chosen reader belongs to the destination; it
        /// copies its Identificator into the join as given.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(208)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader08
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 8)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[8].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 8)
                    this.readerJoinCollection[8].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 9. It is visible only while source reader 9 is active; an inactive reader hides
        /// the slot, but its join entry is kept.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(209)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader09
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 9)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[9].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 9)
                    this.readerJoinCollection[9].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 10. The two-digit padding leaves double-digit indexes unchanged, giving
        /// "Reader10".
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(210)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader10
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 10)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[10].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 10)
                    this.readerJoinCollection[10].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 11. It needs at least twelve joins before either accessor has any effect.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(211)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader11
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 11)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[11].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 11)
                    this.readerJoinCollection[11].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 12. Same rules as Reader00, moved to position 12.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(212)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader12
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 12)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[12].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 12)
                    this.readerJoinCollection[12].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 13. Same rules as Reader00, moved to position 13.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(213)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader13
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 13)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[13].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 13)
                    this.readerJoinCollection[13].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 14. Same rules as Reader00, moved to position 14.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(214)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader14
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 14)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[14].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 14)
                    this.readerJoinCollection[14].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 15. Same rules as Reader00, moved to position 15.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(215)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader15
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 15)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[15].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 15)
                    this.readerJoinCollection[15].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 16. Same rules as Reader00, moved to position 16.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(216)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader16
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 16)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[16].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 16)
                    this.readerJoinCollection[16].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 17. Same rules as Reader00, moved to position 17.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(217)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader17
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 17)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[17].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 17)
                    this.readerJoinCollection[17].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Index 18, the highest Reader property. It needs a join count of at least 19.
        /// </summary>
        [System.ComponentModel.Category(CategoryReader)]
        [System.ComponentModel.Description(DescriptionReader)]
        [Tools.ComponentModel.Design.OrderPropertyAttribute(218)]
        [System.Xml.Serialization.XmlIgnore()]
        public Reader Reader18
        {
            get
            {
                if (this.DeviceDestination != null && this.readerJoinCollection != null && this.readerJoinCollection.Count > 18)
                    return this.DeviceDestination.DeviceReaders.GetReader(this.readerJoinCollection.ConvertReader(this.readerJoinCollection[18].SourceIdentificator));

                return null;
            }

            set
            {
                if (this.readerJoinCollection != null && this.readerJoinCollection.Count > 18)
                    this.readerJoinCollection[18].DestinationIdentificator = value.Identificator;
            }
        }

        /// <summary>
        /// Adapter for callers that supply the grid property. Only the property's name is used, and
        /// a non-null item must be a Device, because the cast throws InvalidCastException for any
        /// other type.
        /// </summary>
        public bool BelongInComboItem(object item, System.Reflection.PropertyInfo prop)
        {
            if (item == null)
                return false;

            return BelongInComboItem(((Device)item).DeviceType, prop.Name);

        }
        /// <summary>
        /// Same as the overload above, but takes the property name directly. A null item counts as
        /// not allowed.
        /// </summary>
        public bool BelongInComboItem(object item, string propertyName)
        {
            if (item == null)
                return false;

            return BelongInComboItem(((Device)item).DeviceType, propertyName);
        }

        /// <summary>
        /// Allowed-type table. For the current task type it says whether a device type may be
        /// chosen as DeviceDestination or DeviceSource. Any other property name, any task type
        /// without a case, and any device type not listed all give false. For example, Bus485 is
        /// allowed as a Records source but, having no case there, falls to false as a Records
        /// destination.
        /// </summary>
        public bool BelongInComboItem(DeviceType deviceType, string propertyName)
        {
            if (propertyName == "DeviceDestination")
            {
                switch (taskType)
                {
                    // Record destinations: CPT1Reader, DataImporterFile, CheckPointDB,
                    // RecordsReader, ExternDevice and WDevice.
                    case TaskType.Records:
                        switch (deviceType)
                        {
                            case DeviceType.None:
                                return false;
                            case DeviceType.EECPReader:
                                return false;
                            case DeviceType.CPT1Reader:
                                return true;
                            case DeviceType.DataImporterFile:
                                return true;
                            case DeviceType.Logic310:
                                return false;
                            case DeviceType.CheckPointDB:
                                return true;
                            case DeviceType.PersonalCardsReader:
                                return false;
                            case DeviceType.RecordsReader:
                                return true;
                            case DeviceType.ExternDevice:
                                return true;
                            case DeviceType.WDevice:
                                return true;
                            case DeviceType.IGuard:
                                return false;

                            default:
                                return false;

                        }


                    // Person-card destinations: EECPReader, Logic310, Bus485, PersonalCardsReader,
                    // WDevice and ExternDevice.
                    case TaskType.PersonCards:
                        switch (deviceType)
                        {

                            case DeviceType.None:
                                return false;
                            case DeviceType.EECPReader:
                                return true;
                            case DeviceType.CPT1Reader:
                                return false;
                            case DeviceType.DataImporterFile:
                                return false;
                            case DeviceType.Logic310:
                                return true;
                            case DeviceType.Bus485:
                                return true;
                            case DeviceType.CheckPointDB:
                                return false;
                            case DeviceType.PersonalCardsReader:
                                return true;
                            case DeviceType.WDevice:
                                return true;
                            case DeviceType.ExternDevice:
                                return true;

                            default:
                                return false;

                        }


                    // Only EECPReader, WDevice and Logic310 may receive a date-time setting.
                    case TaskType.SetDateTime:

                        switch (deviceType)
                        {
                            case DeviceType.EECPReader:
                                return true;
                            case DeviceType.WDevice:
                                return true;
                            case DeviceType.Logic310:
                                return true;
                            
                            default:
                                return false;

                        }
                    // A task type with no case above accepts no destination.
                    default:
                         return false;
                }

                
            }
            else if (propertyName == "DeviceSource")
            {

                // Source side of the table. Each task type has its own list, and every unlisted
                // type falls to false.
                switch (taskType)
                {
                    // Record sources: EECPReader, CPT1Reader, Logic310, Bus485, RecordsReader,
                    // WDevice, ExternDevice and IGuard.
                    case TaskType.Records:
                        switch (deviceType)
                        {
                            case DeviceType.None:
                                return false;
                            case DeviceType.EECPReader:
                                return true;
                            case DeviceType.CPT1Reader:
                                return true;
                            case DeviceType.DataImporterFile:
                                return false;
                            case DeviceType.Logic310:
                                return true;
                            case DeviceType.Bus485:
                                return true;
                            case DeviceType.CheckPointDB:
                                return false;
                            case DeviceType.PersonalCardsReader:
                                return false;
                            case DeviceType.RecordsReader:
                                return true;
                            case DeviceType.WDevice:
                                return true;
                            case DeviceType.ExternDevice:
                                return true;
                            case DeviceType.IGuard:
                                return true;
                            default:
                                return false;

                        }


                    // Person-card sources: CheckPointDB, PersonalCardsReader and WDevice.
                    case TaskType.PersonCards:
                        switch (deviceType)
                        {

                            case DeviceType.None:
                                return false;
                            case DeviceType.EECPReader:
                                return false;
                            case DeviceType.CPT1Reader:
                                return false;
                            case DeviceType.DataImporterFile:
                                return false;
                            case DeviceType.Logic310:
                                return false;
                            case DeviceType.CheckPointDB:
                                return true;
                            case DeviceType.PersonalCardsReader:
                                return true;
                            case DeviceType.WDevice:
                                return true;
                            case DeviceType.ExternDevice:
                                return false;
                            default:
                                return false;

                        }
                    // Only DateTimeGenerator qualifies. The device that DeviceSource returns for
                    // SetDateTime survives Refresh's check only if its type is DateTimeGenerator.
                    case TaskType.SetDateTime:

                        switch (deviceType)
                        {
                            case DeviceType.DateTimeGenerator:
                                return true;

                           

                            default:
                                return false;

                        }
                    // Unhandled task types leave the switch and reach the false below.
                    default:
                        break;


                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// Makes a shallow clone with MemberwiseClone, then gives the clone its own copy of the
        /// device collection, so its id lookups run against the copied devices. Other reference
        /// fields, such as readerJoinCollection, both Bus485 lists and the dynamic attribute
        /// manager, stay shared with the original, so changing their contents through one task
        /// affects the other.
        /// </summary>
        public Task Copy()
        {
            Task task = (Task)this.MemberwiseClone();
           

                            

            task.DeviceCollection = deviceCollection.Copy();

            return task;
        }


        #region Event Handlers

        #endregion

        #region Private Methods
        /// <summary>
        /// Asks about each active source reader that has no function assigned. Returning Cancel
        /// stops RunTask. None means no prompt was shown, and No means the user chose to continue;
        /// both let the run go ahead.
        /// </summary>
        internal System.Windows.Forms.DialogResult ControlReaderJoinCollection()
        {
            System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.None;

            // Only record tasks map readers, so other task types pass without checks.
            if (this.taskType != TaskType.Records)
                return res;
            
            // Needs a non-null readerJoinCollection, since foreach over null throws, and a
            // resolved DeviceSource. RunTask provides the source by calling ControlTaskDevices
            // first.
            foreach (ReaderJoin readerJoin in this.readerJoinCollection)
            {
                // A join is reported when it has a source id but no destination id and the
                // matching source reader is active. Inactive readers with empty destinations are
                // skipped.
                if (readerJoin != null
                    && readerJoin.SourceIdentificator != null
                    && readerJoin.DestinationIdentificator == null
                    && this.DeviceSource.DeviceReaders.GetReader(readerJoin.SourceIdentificator).Active)
                {
                    res = System.Windows.Forms.MessageBox.Show("V úlohe '"
                                                    + this.Name
                                                    + "' nie je k snímaču '"
                                                    + this.DeviceSource.DeviceReaders.GetReader(readerJoin.SourceIdentificator).Name
                                                    + "' priradená funkcia. \n\nChcete funkciu k snímaču priradiť (odporúča sa)?"
                        , "Nepriradený snímač"
                        , System.Windows.Forms.MessageBoxButtons.YesNoCancel
                        , System.Windows.Forms.MessageBoxIcon.Question);

                    // Yes means the user wants to assign the function now, so it is turned into
                    // Cancel to stop the run and go back to editing. No moves on to the next join.
                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        res = System.Windows.Forms.DialogResult.Cancel;
                    }
                    

                    if (res == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return System.Windows.Forms.DialogResult.Cancel;
                    }


 
                }
            }

            // After the loop this is None if nothing was reported, or No from the last prompt.
            return res;
        }

        /// <summary>
        /// Shows a message and returns Cancel when either device does not resolve; otherwise
        /// returns Yes. RunTask only compares the result against Cancel.
        /// </summary>
        internal System.Windows.Forms.DialogResult ControlTaskDevices()
        {

            if (this.DeviceSource == null || this.DeviceDestination == null)
            {
                System.Windows.Forms.MessageBox.Show("Úloha '" + this.Name + "' nemá správne nastavený vstup alebo výstup.", "DataReader");

                return System.Windows.Forms.DialogResult.Cancel;
            }

            return System.Windows.Forms.DialogResult.Yes;
           
        }
        #endregion

        #region  Public Methods

        

        public void RunTask()
        {

            // The || short-circuits, so the reader check, which dereferences DeviceSource, runs
            // only after both devices are known to resolve.
            if (ControlTaskDevices() == System.Windows.Forms.DialogResult.Cancel
                || ControlReaderJoinCollection() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            
            // Because && binds tighter than ||, this reads as: a Logic310 with connected
            // Logic310Settings, or an EECPReader with connected EECPSettings. Any other type or
            // settings class passes, and the throw stops the run before anything is transferred.
            if (this.DeviceSource.DeviceType == DeviceType.Logic310 &&
                this.DeviceSource.DeviceSetting is CommLogic310.Logic310Settings &&
                (this.DeviceSource.DeviceSetting as CommLogic310.Logic310Settings).Connected
                ||
                this.DeviceSource.DeviceType == DeviceType.EECPReader &&
                this.DeviceSource.DeviceSetting is Comm.EECPSettings &&
                (this.DeviceSource.DeviceSetting as Comm.EECPSettings).Connected
               )
                throw new Exception("Zariadenie " + this.DeviceSource.Name + " je v konfigurácii pripojené. Musíte toto zariadenie odpojiť, až potom môžete spustiť úlohu.");

            // Same connection check for the destination, made after the source check, so a
            // connected source is reported first.
            if (this.DeviceDestination.DeviceType == DeviceType.Logic310 &&
                this.DeviceDestination.DeviceSetting is CommLogic310.Logic310Settings &&
                (this.DeviceDestination.DeviceSetting as CommLogic310.Logic310Settings).Connected
                ||
                this.DeviceDestination.DeviceType == DeviceType.EECPReader &&
                this.DeviceDestination.DeviceSetting is Comm.EECPSettings &&
                (this.DeviceDestination.DeviceSetting as Comm.EECPSettings).Connected
                )
                throw new Exception("Zariadenie " + this.DeviceDestination.Name + " je v konfigurácii pripojené. Musíte toto zariadenie odpojiť, až potom môžete spustiť úlohu.");


            // A false result from Transfer.TransferData becomes an exception, and the SolveAtt
            // step below does not run.
            if (!Transfer.TransferData(this))
            {
                throw new Exception("Úlohu sa nepodarilo vykonať.");
            }

            // SolveAtt runs only for record tasks and only after a successful transfer. Its
            // exceptions go to GlobalDataTransfer.HandleException with false and are not rethrown,
            // so a SolveAtt failure does not make RunTask fail.
            try
            {

                if (this.taskType == TaskType.Records)
                {
                    Transfer.RunSolveAtt(new List<string>());
                }
            }
            catch (Exception ex)
            {
                GlobalDataTransfer.HandleException(ex, false);
            }

            
        }
        #endregion

        #region Edit Methods

        /// <summary>
        /// The manager that Refresh writes to. Replacing it drops every override until Refresh runs
        /// again.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.Browsable(false)]
        public Tools.ComponentModel.Design.DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }


        /// <summary>
        /// Grid reference kept outside serialization. Setting it triggers nothing in this class.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore()]
        public System.Windows.Forms.PropertyGrid PropertyGrid
        {
            get { return this.propertyGrid; }
            set { propertyGrid = value; }
        }
        /// <summary>
        /// Recomputes the property-grid state from the device collection, the task type and the
        /// chosen devices. Call it after changing any of these, since their setters do not call it.
        /// Order matters: invalid devices are cleared before the visibility rules read DeviceSource
        /// and DeviceDestination.
        /// </summary>
        public void Refresh()
        {

            // Combo contents for each role. A device can appear in both, for example a WDevice in
            // a Records task.
            List<Tools.ComponentModel.Design.ExpandableComboBoxItem> devicesDestination = new List<Tools.ComponentModel.Design.ExpandableComboBoxItem>();
            List<Tools.ComponentModel.Design.ExpandableComboBoxItem> devicesSource = new List<Tools.ComponentModel.Design.ExpandableComboBoxItem>();

            if (deviceCollection != null)
            {
                foreach (Device item in deviceCollection)
                {
                    if (BelongInComboItem(item.DeviceType, "DeviceDestination"))
                        devicesDestination.Add(item);

                    if (BelongInComboItem(item.DeviceType, "DeviceSource"))
                        devicesSource.Add(item);
                }
            }

            // Sets the allowed devices as the Type list for each device property, replacing the
            // previous lists.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Type, this, "DeviceDestination", devicesDestination);
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Type, this, "DeviceSource", devicesSource);

            // Clears a choice that the current task type no longer allows. A null device also
            // fails this check, so an unset device is assigned null again, which sets its id to 0
            // and rebuilds the reader joins on every Refresh.
            if (!BelongInComboItem(this.DeviceSource, "DeviceSource"))
                this.DeviceSource = null;

            if (!BelongInComboItem(this.DeviceDestination, "DeviceDestination"))
                this.DeviceDestination = null;

            // Visible only for an EECPReader source in a Records task with a destination set.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "DeleteRecordsAfterImport",
                DeviceDestination != null && DeviceSource != null && DeviceSource.DeviceType == DeviceType.EECPReader && this.TaskType == TaskType.Records);

            // Visible only for Records tasks that have a source and send to a CheckPointDB or
            // ExternDevice destination.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "ImportUnknownCards",
                DeviceDestination != null && DeviceSource != null && this.TaskType == TaskType.Records && (DeviceDestination.DeviceType == DeviceType.CheckPointDB || DeviceDestination.DeviceType == DeviceType.ExternDevice));

            // CompanyId is shown in two cases: an EECPReader source in a Records task, or a
            // CheckPointDB source in a PersonCards task. Both need a destination.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "CompanyId",
                DeviceDestination != null && DeviceSource != null && ((DeviceSource.DeviceType == DeviceType.EECPReader && this.TaskType == TaskType.Records) || (DeviceSource.DeviceType == DeviceType.CheckPointDB && this.TaskType == TaskType.PersonCards)));
            



            // Records whether the saldo group was made visible. Example: PersonCards from a
            // CheckPointDB to a Logic310 sets it to true; the same devices under Records leave it
            // false, and all three fields are hidden below.
            bool expOk = false;
            if (DeviceDestination != null && DeviceSource != null)
            {
                if (DeviceDestination.DeviceType == DeviceType.Logic310 || DeviceDestination.DeviceType == DeviceType.EECPReader)
                {
                    if (DeviceSource.DeviceType == DeviceType.CheckPointDB && this.TaskType == TaskType.PersonCards)
                    {
                        dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "ExportSaldoAndMessage", 
                            DeviceDestination != null && DeviceSource != null);

                        // Depends on the value ExportSaldoAndMessage has right now, so the
                        // tolerance field follows a toggle only on the next Refresh.
                        dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "DaysForShowSaldo", ExportSaldoAndMessage);

                        dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "ExportEmployeeVirtualRelays",
                            DeviceDestination != null && DeviceSource != null);
                        expOk = true;
                    }
                }
            }

            if (!expOk)
            {
    
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "ExportSaldoAndMessage", false);
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "DaysForShowSaldo", false);

                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "ExportEmployeeVirtualRelays", false);
            }
            


            // The task-name fields appear only for WDevice endpoints whose WClient flag is false,
            // each side checked on its own.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "WDeviceNameDestination", (DeviceDestination != null && DeviceDestination.DeviceType == DeviceType.WDevice && !DeviceDestination.WClient));
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "WDeviceNameSource", (DeviceSource != null && DeviceSource.DeviceType == DeviceType.WDevice && !DeviceSource.WClient));


            // The SolveAtt path is shown only where RunTask would use it: record tasks with a
            // CheckPointDB destination.
            if (DeviceDestination != null && DeviceDestination.DeviceType == DeviceType.CheckPointDB && this.TaskType == TaskType.Records)
            {
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "AppSolveAtt", true);
            }
            else
            {
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "AppSolveAtt", false);
            }

            // For SetDateTime the source is fixed by its getter, so it is locked in the grid.
            // Other task types unlock it again.
            if (this.TaskType == DataTransfer.Classes.Global.TaskType.SetDateTime)
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.ReadOnly, this, "DeviceSource", true);
            else
                dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.ReadOnly, this, "DeviceSource", false);


            // For a Bus485 source the joins are rebuilt when the source's reader count and the
            // join count differ, for example 4 readers against 3 joins. A null join list or any
            // other source type skips this step.
            if (DeviceSource != null && this.ReaderJoinCollection != null && DeviceSource.DeviceReaders.Count != this.ReaderJoinCollection.Count && DeviceSource.DeviceType == DeviceType.Bus485)
            {
                ReloadDefaultReadersJoin();
            }



            // The destination's readers become the dropdown for each visible Reader slot. The list
            // stays null without a destination, and in that case every slot is hidden below.
            List<Tools.ComponentModel.Design.ExpandableComboBoxItem> readerDevices = null;
            if (this.DeviceDestination != null)
            {
                readerDevices = new List<Tools.ComponentModel.Design.ExpandableComboBoxItem>();
                foreach (Reader item in this.DeviceDestination.DeviceReaders)
                {
                    readerDevices.Add(item);
                }
            }


            // Reader slot i is tied to position i in both the source's DeviceReaders and the join
            // list. Its property is found by the name "Reader" plus i padded to two digits, so
            // renaming a Reader property breaks the link.
            for (int i = 0; i < ReaderJoinCollection.MaxReaders; i++)
            {
                // A slot is shown only for Records tasks with both devices set, where i is below
                // the source's reader count and that source reader is active.
                if (taskType == TaskType.Records && DeviceSource != null && DeviceDestination != null && i < DeviceSource.DeviceReaders.Count && DeviceSource.DeviceReaders[i].Active)
                {
                    dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Type, this, "Reader" + i.ToString().PadLeft(2, '0'), readerDevices);
                    dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "Reader" + i.ToString().PadLeft(2, '0'), true);
                    // The label is the source reader's Name followed by its Text in parentheses,
                    // for example "Door" and "In" give "Door (In)".
                    dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.DisplayName, this, "Reader" + i.ToString().PadLeft(2, '0'), DeviceSource.DeviceReaders[i].Name + " (" + DeviceSource.DeviceReaders[i].Text + ")");
                    

                }
                else
                {
                    // Hidden slots keep their join entries; only their visibility changes.
                    dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "Reader" + i.ToString().PadLeft(2, '0'), false);
                 
                }
            
            }

            // The bus-device filters are shown only on the side whose device is a Bus485.
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "DestinationBus485Devices", (DeviceDestination != null && DeviceDestination.DeviceType == DeviceType.Bus485));
            dynamicAttributeManager.SetAttribute(Tools.ComponentModel.Design.DynamicAttributeType.Browsable, this, "SourceBus485Devices", (DeviceSource != null && DeviceSource.DeviceType == DeviceType.Bus485));
        }

        #endregion
    }
}
