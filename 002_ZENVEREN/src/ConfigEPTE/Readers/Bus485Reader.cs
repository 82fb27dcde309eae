/*
 * Stores the configuration of one sensor on an RS-485 bus and exposes it to a property-grid
 * editor. The bus and the sensor are kept only as GUID strings; DeviceSource and BusDevice turn
 * those strings back into objects by scanning Transfer.ConfigS on every get, and their setters
 * store just the GUID. BusDevice is looked up inside whichever bus DeviceSource currently resolves
 * to, so the bus must be set before the sensor. Refresh rebuilds both drop-down lists through the
 * dynamic attribute manager, and the sensor list depends on the bus already chosen. When a code is
 * read, OnReadCode raises ReadCodeEvent and copies what the handler returns into the record's
 * parameters.
 */
using System;
using System.Collections.Generic;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Data;
using System.ComponentModel;
using System.Drawing.Design;
using DataTransfer.Classes.Import;
using DataTransfer.Classes;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Devices.Bus485;

namespace ZENVEREN.ConfigEPTE.Readers
{
    /// <summary>
    /// Those object-valued properties are marked XmlIgnore, so serialization keeps only the GUID
    /// strings and other plain settings, and the objects are rebuilt from the current configuration
    /// after loading.
    /// </summary>
    public class Bus485Reader : BaseReader, IReader, ICloneable, IDynamicAttributeManager
    {
        /// <summary>
        /// GUID of the bus Device. This is the stored link that DeviceSource resolves; null means
        /// no bus is chosen.
        /// </summary>
        private string deviceGuid;
        /// <summary>
        /// GUID of a Bus485Device. It is looked up only inside the bus named by deviceGuid, so it
        /// means something only together with that value.
        /// </summary>
        private string busDeviceGuid;
        private DataTransfer.Classes.Global.DefaultReader reason;
        private ReaderType readerType = ReaderType.Bus385Reader;
        private string name = "Snímač";
        private Direction direction = Direction.Undefined;
        private bool active = true;
        /// <summary>
        /// Holds the editor choice lists that Refresh registers for DeviceSource and BusDevice.
        /// </summary>
        private Tools.ComponentModel.Design.DynamicAttributeManager dynamicAttributeManager = new Tools.ComponentModel.Design.DynamicAttributeManager();

        /// <summary>
        /// Shared category name, so every browsable property appears under the same group in the
        /// property grid.
        /// </summary>
        private const string CategoryReader = "1. Snímač";

        /// <summary>
        /// Ctor.
        /// </summary>
        public Bus485Reader()
        {
            // Fills the editor lists at construction. If Transfer.ConfigS is not loaded yet, or no
            // bus GUID is set yet, the lists come out empty or incomplete, and Refresh has to be
            // called again later.
            this.Refresh();
        }

        /// <summary>
        /// Guid zbernice.
        /// </summary>
        [Browsable(false)]
        public string DeviceGuid
        {
            get
            {
                return this.deviceGuid;
            }
            set
            {
                this.deviceGuid = value;
            }
        }

        /// <summary>
        /// Device
        /// </summary>
        [Description("Zbernica, na ktorej je snímač.")]
        [DisplayName("Zbernica")]
        [XmlIgnore]
        [Category(CategoryReader)]
        [Browsable(true)]
        [OrderProperty(100)]
        public Device DeviceSource
        {
            get
            {
                // Does a linear scan on every get and returns the first device whose GUID matches.
                // It returns null if the configuration or its device list is not loaded, or if no
                // device has that GUID, so a deleted bus simply resolves to null.
                if (Transfer.ConfigS != null && Transfer.ConfigS.DeviceCollection != null)
                {
                    foreach (Device dev in Transfer.ConfigS.DeviceCollection)
                    {
                        if (this.DeviceGuid == dev.DeviceGuid)
                        {
                            return dev;
                        }
                    }
                }
                return null;
            }
            set
            {
                // Assigning null clears the stored bus GUID.
                if (value == null)
                {
                    this.DeviceGuid = null;
                } 
                // zmena
                else if (value.DeviceGuid != DeviceGuid)        
                {
                    // Only the bus GUID changes here; BusDeviceGuid is left as it was. If the old
                    // sensor is not on the new bus, BusDevice then resolves to null.
                    this.DeviceGuid = value.DeviceGuid;
                }
            }
        }

        /// <summary>
        /// Guid snímača.
        /// </summary>
        [Browsable(false)]
        public string BusDeviceGuid
        { 
            get 
            { 
                return busDeviceGuid; 
            } 
            set 
            { 
                busDeviceGuid = value;
            } 
        }
        
        /// <summary>
        /// Device
        /// </summary>
        [XmlIgnore]
        [Browsable(true)]
        [Description("Snímač, pre ktorý sa nastavenie definuje.")]
        [Category(CategoryReader)]
        [OrderProperty(110)]
        [DisplayName("Snímač na zbernici")]
        public Bus485Device BusDevice
        {
            get
            {
                // Resolves the bus through DeviceSource first, so each get scans the device list
                // and then that bus's sensor list. It returns null whenever the bus is unresolved,
                // has no RS-485 settings, or has no sensor with a matching GUID.
                if (this.DeviceSource != null && this.DeviceSource.DeviceSettingBus485Config != null && this.DeviceSource.DeviceSettingBus485Config.Bus485Devices != null)
                {
                    foreach (Bus485Device dev in this.DeviceSource.DeviceSettingBus485Config.Bus485Devices)
                    {
                        if (this.BusDeviceGuid == dev.DeviceGuid)
                        {
                            return dev;
                        }
                    }
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    this.BusDeviceGuid = null;
                } 
                // zmena
                else if (value.DeviceGuid != this.BusDeviceGuid)        
                {
                    // Only the sensor GUID is stored; the setter does not check that the sensor
                    // belongs to the current bus.
                    this.BusDeviceGuid = value.DeviceGuid;
                }
            }
        }

        /// <summary>
        /// Spustí snímač
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Zastaví snímač
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Typ snímača.
        /// </summary>
        [Category(CategoryReader)]
        [ReadOnly(true)]
        [Browsable(true)]
        [DisplayName("Typ snímača")]
        [Description("Snímač na zbernici 485. Snímač musí byť nakonfigurovaný cez DataReader.")]
        [OrderProperty(1)]
        public string TypeName
        {
            get
            {
                // The displayed type text comes from the enum value's description, not from the
                // enum member's name.
                return EnumTypeConverter.GetDescription(this.readerType);
            }
        }

        [Browsable(false)]
        public ReaderType ReaderType
        {
            get
            {
                return this.readerType;
            }
            set
            {
                this.readerType = value;
            }
        }

        /// <summary>
        /// Názov snímača
        /// </summary>
        [DisplayName("Názov snímača")]
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(4)]
        [Description("")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Predvolený smer pri snímnutí týmto snímačom. Ak je nastavený na \"nedefinovaný\", zoberie sa smer z aktuálne stlačeného tlačidla.
        /// </summary>
        [Category(CategoryReader)]
        [Browsable(true)]
        [DisplayName("Predvolený smer pri snímnutí týmto snímačom. " + @"Ak je nastavený na ""nedefinovaný"", zoberie sa smer z aktuálne stlačeného tlačidla.")]
        [OrderProperty(8)]
        [Description("")]
        public Direction Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }

        /// <summary>
        /// Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na ""nedefinovaná"", zoberie sa funkcia z aktuálne stlačeného tlačidla.
        /// </summary>
        [Description(@"Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na ""nedefinovaná"", zoberie sa funkcia z aktuálne stlačeného tlačidla.")]
        [Browsable(true)]
        [DisplayName("Funkcia")]
        [Category(CategoryReader)]
        [OrderProperty(7)]
        public DataTransfer.Classes.Global.DefaultReader Reason
        {
            get
            {
                return this.reason;
            }
            set
            {
                this.reason = value;
            }
        }

        /// <summary>
        /// Udalosť pri prečítaní kódu čiarového kódu
        /// </summary>
        public event ReadHandler ReadCodeEvent;

        /// <summary>
        /// Udalosť ak snímač určí že nepodporuje prečítr daný kód.
        /// </summary>
        public event ReadFailHandler ReadEventFail;

        private bool started;

        /// <summary>
        /// Spustený
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool Started
        {
            get
            {
                return this.started;
            }
            set
            {
                this.started = value;
            }
        }

        /// <summary>
        /// Či sa snímač používa
        /// </summary>
        [Browsable(true)]
        [DisplayName("Aktívny")]
        [Description("Či sa snímač má používať.")]
        [Category(CategoryReader)]
        [OrderProperty(2)]
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
            }
        }

        /// <summary>
        /// Povolenie RTS... Not implemented
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool RTSEnable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Signalizacia... Not implemented
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public SignalType Signal
        {
            get
            {
                return SignalType.None;
            }
            set
            {
            }
        }

        /// <summary>
        /// Signalizacia Trvanie. Not implemented
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public int SignalDuration
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Ovládač nastavení. Not implemented
        /// </summary>
        public void ControlSettings()
        {
        }

        /// <summary>
        /// Nastavi signalizaciu. Not implemented
        /// </summary>
        public void SetSignal()
        {
        }

        #region IInterface implementation

        /// <summary>
        /// Clone.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // This is a shallow copy. The clone shares the same DynamicAttributeManager,
            // PropertyGrid and event subscriber delegates as the original, so editor lists set on
            // one are visible from the other.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Správca pre dinamicke nastavovanie parametrov objektu pre GUI.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get
            {
                return this.dynamicAttributeManager;
            }
            set
            {
                this.dynamicAttributeManager = value;
            }
        }

        /// <summary>
        /// PropertyGrid pre aktualzáciu GUI.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public System.Windows.Forms.PropertyGrid PropertyGrid
        {
            get
            {
                return this.propertyGrid;
            }
            set
            {
                this.propertyGrid = value;
            }
        }

        private System.Windows.Forms.PropertyGrid propertyGrid;

        /// <summary>
        /// Prenačíta zoznamy zberníc a snímačov na zbernici pre editor.
        /// </summary>
        public void Refresh()
        {
            // Offers only devices of type ZENVERENBus485Free as buses. The list is rebuilt on each
            // call, not appended to.
            List<ExpandableComboBoxItem> deviceSource = new List<ExpandableComboBoxItem>();
            // Only devices of type ZENVERENBus485Free are offered as buses. With no configuration
            // loaded, an empty list is registered.
            if (Transfer.ConfigS != null && Transfer.ConfigS.DeviceCollection != null)
            {
                foreach (Device dev in Transfer.ConfigS.DeviceCollection)
                {
                    if (dev.DeviceType == DeviceType.ZENVERENBus485Free)
                    {
                        deviceSource.Add(dev);
                    }
                }
            }
            // Registers the list as the editor choices for the property called "DeviceSource". The
            // string must match that property's name for the editor to find it.
            this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Editor, this, "DeviceSource", deviceSource);
            List<ExpandableComboBoxItem> busDevice = new List<ExpandableComboBoxItem>();
            // The sensor choices are taken from the bus currently resolved by DeviceSource, so
            // after the bus changes, Refresh must run again to update this list. Every sensor on
            // that bus is offered, with no type filter.
            if (this.DeviceSource != null && this.DeviceSource.DeviceSettingBus485Config != null && this.DeviceSource.DeviceSettingBus485Config.Bus485Devices != null)
            {
                foreach (Bus485Device dev in this.DeviceSource.DeviceSettingBus485Config.Bus485Devices)
                {
                    busDevice.Add(dev);
                }
            }
            // An empty list is registered when no bus is resolved, which leaves the sensor
            // drop-down with no choices.
            this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Editor, this, "BusDevice", busDevice);
        }

        #endregion

        /// <summary>
        /// Get String
        /// </summary>
        /// <returns>Meno snímača</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Passes a record's code to the ReadCodeEvent subscribers and writes their answer back
        /// into the record's parameters.
        /// </summary>
        internal void OnReadCode(ExternDataImportEventArgs e, Record rec)
        {
            // With no subscribers, the record is left unchanged.
            if (this.ReadCodeEvent != null)
            {
                ReadCodeEventArgs ea = new ReadCodeEventArgs();        
                ea.Code = rec.Code;
                ea.Reader = this;
                // The handler runs synchronously and may fill Card and SubscribeResult on the same
                // args object; those values are read back right after it returns.
                this.ReadCodeEvent(this, ea);
                if (ea.Card != null)
                {
                    // When the handler matched a card, the card's Id and AllowedZone are added to
                    // the record as EmployeeId and EmployeeRelay.
                    rec.Parameters.Add("EmployeeId", ea.Card.Id, true);
                    rec.Parameters.Add("EmployeeRelay", ea.Card.AllowedZone, true);
                }
                // A SubscribeResult of None adds no parameter. Any other result is stored as its
                // integer value under SCCResult.
                if (ea.SubscribeResult != SubscribeCodeOperationResultType.None)
                {
                    rec.Parameters.Add("SCCResult", (int)ea.SubscribeResult, true);
                }
            }
        }
    }
}
