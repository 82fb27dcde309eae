/*
 * Keeps the list of bus devices a task works with; each entry stores only a device GUID and
 * resolves it against a shared Bus485Config. The list's Config property pushes that configuration
 * into every item, and each item's Config setter rebuilds the combo-box choices for its BusDevice
 * property. Items that are created, cloned or replaced therefore get their choices by being given
 * Config. The list also serves the collection property editor: it creates and removes items,
 * reports a summary string and takes the edited list back through ControlNewValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Tools.ComponentModel;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Global;
using System.ComponentModel;
using System.Windows.Forms;
using Tools.Security;

namespace DataTransfer.Classes.Devices.Bus485
{
    public class Bus485TaskDevices : List<Bus485TaskDevice>, ICloneable, ICollectionPropertyEditorEx, ICollectionPropertyEditor
    {
        private Bus485Config config;
        private CollectionPropertyEditorControl collectionPropertyEditor;

        public object Clone()
        {
            // Each item is cloned through its own shallow Clone, so the new list holds separate
            // item objects while the configuration object itself is shared.
            Bus485TaskDevices bus485Devices = new Bus485TaskDevices();
            foreach (Bus485TaskDevice bus485Device in this)
            {
                bus485Devices.Add((bus485Device.Clone() as Bus485TaskDevice));
            }
            // Assigned after the items are added, so the setter reaches every clone and refreshes
            // its device choices.
            bus485Devices.Config = this.Config;
            return bus485Devices;
        }
        
        [Browsable(false)]
        [XmlIgnore]
        public Bus485Config Config
        {
            get { return config; }
            set
            {
                // Items added later through List.Add do not get the configuration by themselves;
                // AddNewItem and ControlNewValue set it explicitly.
                config = value;
                foreach (Bus485TaskDevice bus485Device in this)
                {
                    bus485Device.Config = this.Config;
                }
            }
        }

        public string FormText
        {
            get { return ""; }
        }

        public Icon FormIcon
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool IsFormIcon
        {
            get { return false; }
        }

        public object Copy()
        {
            // Gives the same result as Clone: a new list of cloned items sharing Config.
            return Clone();
        }

        public bool ControlNewValue(object newValue)
        {
            // The list takes the edited items themselves, not copies. Assigning Config to edited
            // afterwards also sets it on each of those items, which now belong to this list.
            Bus485TaskDevices edited = (Bus485TaskDevices)newValue;
            this.Clear();
            this.AddRange(edited);
            edited.Config = this.Config;
            return true;
        }

        public bool CanAddItem
        {
            get { return true; }
        }

        public bool CanRemoveItem
        {
            get { return true; }
        }

        public object AddNewItem()
        {
            // The item gets Config before it is added, so its device combo list is already filled;
            // the new item is returned to the caller.
            Bus485TaskDevice newItem = new Bus485TaskDevice();
            newItem.Config = this.Config;
            this.Add(newItem);
            return newItem;
        }

        public void DeleteItem(object item)
        {
            // Objects of any other type are ignored; List.Remove drops only the first matching
            // entry.
            if (item is Bus485TaskDevice)
            {
                this.Remove((item as Bus485TaskDevice));
            }
        }

        public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {

        }


        [XmlIgnore()]
        [Browsable(false)]
        public CollectionPropertyEditorControl CollectionPropertyEditor
        {
            get { return collectionPropertyEditor; }
            set { collectionPropertyEditor = value; }
        }

        public void OnInitForm(CollectionPropertyEditorControl form)
        {

        }

        public string ExpandableString
        {
            // Summary text for the collapsed property; for example, three items give "Zariadenia:
            // 3 (...)". The setter discards any value it receives.
            get { return "Zariadenia: " + this.Count.ToString() + " (...)"; }
            set { ;}
        }
    }

    /// <summary>
    /// One entry of the task's device list: the same GUID-to-device lookup and combo-box refresh as
    /// the activity class, but without output flags.
    /// </summary>
    public class Bus485TaskDevice : ExpandableObject, IDynamicAttributeManager, ICollectionPropertyEditorItem, ICloneable
    {
        private const string CategoryBasic = "1. Zariadenie";

        /// <summary>
        /// Guid zariadenia.
        /// </summary>
        private string deviceGuid;        
        private Bus485Config config;
        private PropertyGrid propertyGrid;
        private CollectionPropertyEditorControl collectionPropertyEditor;


        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        public Bus485TaskDevice()
        {            
            // Config is null at this point, so the registered device choices start out empty.
            Refresh();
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
                // Rebuilds the choices for the new configuration; null leaves an empty list.
                Refresh();
            }
        }

        /// <summary>
        /// Zariadenie pre ktorej sa vykonáva akcia.
        /// </summary>
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(140)]
        [XmlIgnore()]
        [Browsable(true)]
        [DisplayName("Zariadenie na zbernici")]
        [Description("Zariadenie, pre ktorá sa definuje akcia.")]
        public Bus485Device BusDevice
        {
            get
            {
                // Searched on every read; returns null when Config, its device list or a device
                // with the stored GUID is missing.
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
                // Clearing the selection clears the GUID; otherwise only the chosen device's GUID
                // is kept.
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

        public override string ToString()
        {
            // Shows the fixed fallback text until the GUID resolves to a device.
            if (this.BusDevice == null)
            {
                return "Nedefinované";
            }
            return this.BusDevice.Text;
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
        /// Fills the BusDevice combo list from Config; a missing Config or device list registers an
        /// empty list.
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
            // Shallow copy; the clone shares Config and the dynamic attribute manager with the
            // original.
            return this.MemberwiseClone();
        }


        [Browsable(false)]
        [XmlIgnore()]
        public CollectionPropertyEditorControl CollectionPropertyEditor
        {
            get { return collectionPropertyEditor; }
            set { collectionPropertyEditor = value; }
        }
    }
}
