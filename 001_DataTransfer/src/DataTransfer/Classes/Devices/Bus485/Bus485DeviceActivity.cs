/*
 * Holds one configured Bus485 action and carries it out: which bus device to address, and which of
 * its outputs (buzzer, relay, three LEDs) to switch on. The target device is stored only as a
 * GUID. BusDevice resolves that GUID against Config on every read. Refresh rebuilds the combo-box
 * choices for BusDevice from the same Config, so assigning Config re-runs it. RunActivity
 * validates the incoming Activity and hands off to OpenBus485Relay, which finds the device in the
 * destination's configuration and reuses a running Bus485 connection for that destination if one
 * exists; otherwise it opens a temporary connection and closes its port afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Tools.ComponentModel;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Global;
using System.ComponentModel;
using System.Windows.Forms;
using Tools.Security;

namespace DataTransfer.Classes.Devices.Bus485
{
    public class Bus485DeviceActivity : ExpandableObject, IDynamicAttributeManager, ICloneable, IActivity, ICollectionPropertyEditorItem
    {
        private const string CategoryBasic = "1. Zariadenie";
        private const string CategoryAction = "2. Akcia ";

        /// <summary>
        /// Guid zariadenia ktoré sa aktivuje.
        /// </summary>
        private string deviceGuid;        
        /// <summary>
        /// Not serialized, because the property is XmlIgnore, so it must be reassigned after
        /// loading before BusDevice and the combo list can resolve the stored GUID.
        /// </summary>
        private Bus485Config config;
        /// <summary>
        /// Output flags read by OpenBus485Relay; each flag that is true causes one SetOutput call
        /// on the target device.
        /// </summary>
        private bool ledGreen;
        private bool ledRed;
        private bool ledBlue;
        private bool runBuzzer;
        private bool runRelay;
        private DeviceType deviceType;
        private PropertyGrid propertyGrid;
        private CollectionPropertyEditorControl collectionPropertyEditor;


        /// <summary>
        /// One manager per instance; Refresh writes the BusDevice combo-box values into it.
        /// </summary>
        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();
        
        public Bus485DeviceActivity()
        {            
            // Config is still null here, so this registers an empty list of choices for BusDevice.
            this.Refresh();
        }


        /// <summary>
        /// Guid zariadenia ktoré sa aktivuje.
        /// </summary>
        [Browsable(false)]
        public string DeviceGuid
        {
            get { return deviceGuid; }
            set { deviceGuid = value; }
        }

        /// <summary>
        /// Konfigurácia triedy.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public Bus485Config Config
        {
            get { return config; }
            set 
            { 
                config = value;
                // Rebuilds the device choices from the new configuration; assigning null leaves an
                // empty list of choices.
                this.Refresh();
            }
        }

        /// <summary>
        /// Zariadenie pre ktorej sa vykonáva akcia.
        /// </summary>
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(100)]
        [XmlIgnore()]
        [Browsable(true)]
        [DisplayName("Zariadenie na zbernici")]
        [Description("Zariadenie, pre ktorá sa definuje akcia.")]
        public Bus485Device BusDevice
        {
            get 
            {
                // Linear search by GUID on every read; returns null when Config or its device list
                // is missing, or when no device carries the stored GUID.
                if (this.Config != null && this.Config.Bus485Devices != null)
                {
                    foreach (Bus485Device bus485Device in this.Config.Bus485Devices)
                    {
                        if (this.DeviceGuid == bus485Device.DeviceGuid)
                        {
                            return bus485Device;
                        }
                    }
                }
                return null;                
            }
            set 
            {
                // Only the GUID is kept, so the same device is found again after Config is
                // reloaded, as long as its GUID has not changed.
                if (value == null)
                {
                    this.DeviceGuid = null;
                }
                else
                {
                    if (value.DeviceGuid != this.DeviceGuid)
                    {
                        this.DeviceGuid = value.DeviceGuid;
                    }
                }                
            }
        }

        [DisplayName("Zelená LED")]
        [Browsable(true)]
        [OrderPropertyAttribute(110)]
        [Category(CategoryAction)]
        [Description("")]
        public bool LEDGreen
        {
            get { return ledGreen; }
            set { ledGreen = value; }
        }

        [DisplayName("Červená LED")]
        [Category(CategoryAction)]
        [Browsable(true)]
        [OrderPropertyAttribute(120)]
        [Description("")]
        public bool LEDRed
        {
            get { return ledRed; }
            set { ledRed = value; }
        }

        [Browsable(true)]
        [DisplayName("Modrá LED")]
        [OrderPropertyAttribute(130)]
        [Description("")]
        [Category(CategoryAction)]
        public bool LEDBlue
        {
            get { return ledBlue; }
            set { ledBlue = value; }
        }

        [DisplayName("Spusti bzučiak")]
        [Browsable(true)]
        [OrderPropertyAttribute(140)]
        [Description("")]
        [Category(CategoryAction)]
        public bool RunBuzzer
        {
            get { return runBuzzer; }
            set { runBuzzer = value; }
        }

        [Browsable(true)]
        [DisplayName("Zopni relé")]
        [OrderPropertyAttribute(150)]
        [Description("")]
        [Category(CategoryAction)]
        public bool RunRelay
        {
            get { return runRelay; }
            set { runRelay = value; }
        }
        
        public override string ToString()
        {
            // Falls back to the fixed text when the GUID resolves to no device, for example before
            // Config is assigned.
            if (this.BusDevice == null)
            {
                return "Nedefinované";
            }
            return this.BusDevice.Text;
        }

        [Category(Bus485DeviceActivity.CategoryBasic)]
        [DisplayName("Typ aktivity")]
        [ReadOnly(true)]
        [Description("Otvorenie relé, zasvietenie LED a spustenie bzučiaka.")]
        [OrderProperty(1)]
        public ActivityType ActivityType
        {
            // Constant; RunActivity rejects any Activity whose type differs from this value.
            get { return ActivityType.OpenRelay; }
        }

        [Browsable(false)]
        public DeviceType DeviceType
        {
            get { return DeviceType.Bus485; }
            set
            {
                deviceType = value;
                Refresh();
            }
        }


        public void RunActivity(Activity activity)
        {
            // Ak sa na pokúsime spustiť aktivitu s nesprávnym typom ukončí sa to chybou. Čo je aj správne lebo sa asi jedná o chybu v programe.
            if (activity.ActivityType != ActivityType.OpenRelay)
            {
                throw new Exception("Nebola spustená správna aktivita.");
            }

            // Ak je aktivita vypnutá nespúšťame ju a dokončí sa to bez akejkoľvek chyby.
            if (!activity.Active)
            {
                // An inactive activity is skipped without error; this check comes after the type
                // check, so a wrong type still throws even when the activity is switched off.
                return;
            }             

            // Checked only for active activities; a missing destination is an error, not a skip.
            if (activity.DeviceDestination == null)
            {
                throw new Exception("Aktivita nemá správne nastavené zariadenie.");
            }
            // Otvorenie relé je možné použiť len pre správny typ zariadenia.
            if (activity.DeviceDestination.DeviceType != DeviceType.Bus485)
            {
                throw new Exception("Aktivitu otvorenia relé je možné použiť iba pre zariadenie " + DeviceType.Bus485.ToString() + ".");
            }
            
            // Otvorenie relé pre zariadenie Bus485.
            if (activity.DeviceDestination.DeviceType == DeviceType.Bus485)
            {
                this.OpenBus485Relay(activity);
            }
        }

        /// <summary>
        /// Otvorí relé na zariadení Bus485.
        /// </summary>
        /// <param name="activity"></param>
        public void OpenBus485Relay(Activity activity)
        {
            // Ak nie je správne nastavená aktivita.
            if (activity.DeviceDestination == null || activity.DeviceDestination.DeviceSettingBus485Config == null || activity.DeviceDestination.DeviceSettingBus485Config.Bus485Devices == null)
            {
                throw new Exception("Aktivitu nie je možné spustiť. Konfigurácia nie je úplná.");
            }
                        
            // Zisťujeme akú konfiguráciu má zariadenie ktoré chceme spustiť.
            Bus485Device busDevice = activity.DeviceDestination.DeviceSettingBus485Config.Bus485Devices.Where(x => {return x.DeviceGuid == this.DeviceGuid; }).FirstOrDefault();
            // The device is looked up in the destination's own configuration, not in this.Config,
            // so the stored GUID must exist there; if it does not, the call fails with the same
            // message as an incomplete configuration.
            if (busDevice == null)
            {                
                throw new Exception("Aktivitu nie je možné spustiť. Konfigurácia nie je úplná.");
            }

            // Ak beží klient ktorý pracuje s rovnakým zariadením spustíme ho.
            Bus485 bus485 = Bus485Server.RunningDevices.Where(x => { return x.DeviceSettings != null && x.DeviceSettings.DeviceGuid == activity.DeviceDestination.DeviceGuid; }).FirstOrDefault();
            // Stays true when a running instance is found and becomes false when a temporary
            // instance is created here.
            bool runningBusFound = true;
            if (bus485 == null)
            {
                runningBusFound = false;
                // A temporary connection built from the destination's settings; it is initialized
                // before any output is set.
                bus485 = new Bus485(activity.DeviceDestination.DeviceSettingBus485Config);
                bus485.Initialize(activity.DeviceDestination);
            }

            // Outputs are set one at a time in the order buzzer, relay, blue, green, red; if one
            // SetOutput throws, the later outputs are skipped, but the finally block still runs.
            try
            {
                if (this.RunBuzzer)
                {
                    // Every call uses the bus address of the device found above; for example, a
                    // device at address 3 with RunRelay and LEDRed set receives two calls, both to
                    // address 3.
                    bus485.SetOutput(busDevice.Address, Bus485.DeviceIOType.Buzzer_O);
                }
                if (this.RunRelay)
                {
                    bus485.SetOutput(busDevice.Address, Bus485.DeviceIOType.Relay_O);
                }
                if (this.LEDBlue)
                {
                    bus485.SetOutput(busDevice.Address, Bus485.DeviceIOType.LEDBlue_O);
                }
                if (this.LEDGreen)
                {
                    bus485.SetOutput(busDevice.Address, Bus485.DeviceIOType.LEDGreen_O);
                }
                if (this.LEDRed)
                {
                    bus485.SetOutput(busDevice.Address, Bus485.DeviceIOType.LEDRed_O);
                }
            }
            finally
            {
                // Only the temporary connection is closed; a running instance taken from
                // RunningDevices stays open.
                if (!runningBusFound)
                {
                    bus485.SerialPort.ClosePort();
                }
            }
        }

        [XmlIgnore()]
        [Browsable(false)]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }

        [Browsable(false)]
        [XmlIgnore()]
        public PropertyGrid PropertyGrid
        {
            get { return this.propertyGrid; }
            set { this.propertyGrid = value; }
        }

        /// <summary>
        /// Copies every device from Config into a new list and registers it as the ComboBoxValue
        /// choices for the BusDevice property; with no Config or no device list, the registered
        /// list is empty.
        /// </summary>
        public void Refresh()
        {
            List<ExpandableComboBoxItem> deviceBoxs = new List<ExpandableComboBoxItem>();
            if (this.Config != null && this.Config.Bus485Devices != null)
            {
                foreach (Bus485Device device in this.Config.Bus485Devices)
                {
                    deviceBoxs.Add(device);
                }
            }

            dynamicAttributeManager.SetAttribute(DynamicAttributeType.ComboBoxValue, this, "BusDevice", deviceBoxs);   
        }

        public object Clone()
        {
            // Shallow copy: the clone shares Config, the dynamic attribute manager, PropertyGrid
            // and the editor reference with the original, while the GUID and the output flags are
            // copied by value.
            return this.MemberwiseClone();
        }


        [XmlIgnore()]
        [Browsable(false)]
        public CollectionPropertyEditorControl CollectionPropertyEditor
        {
            get { return collectionPropertyEditor; }
            set { collectionPropertyEditor = value; }
        }
    }
}
