using System.Collections.Generic;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Global;
using System.Windows.Forms;
using System;

namespace DataTransfer.Classes.Global
{
    [Serializable()]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [DebuggerStepThrough()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true)]

    public class ActivityCollection : List<Activity>, ICloneable, ICollectionPropertyEditorEx
    {
        private DeviceCollection deviceCollection;
        private CollectionPropertyEditorControl collectionPropertyEditor;
   
        public ActivityCollection()
        {
        }

        [XmlIgnore]
        [Browsable(false)]
        public DeviceCollection DeviceCollection
        {
            get
            {
                return deviceCollection;
            }
            set
            {
                deviceCollection = value;
                foreach (Activity act in this)
                {
                    act.DeviceCollection = value;
                }
            }
        }

        public object Clone()
        {
            ActivityCollection res = new ActivityCollection();

            Activity act;
            foreach (Activity activity in this)
            {
                act = activity.Clone() as Activity;
                res.Add(act);
            }
            res.DeviceCollection = this.DeviceCollection;

            return res;
        }

        public ActivityCollection Copy(DeviceCollection newDeviceCollection)
        {
            ActivityCollection res = this.Clone() as ActivityCollection;
            res.DeviceCollection = newDeviceCollection;
            return res;
        }

        internal Activity GetActivity(int id)
        {
            foreach (Activity activity in this)
            {
                if (activity.Id == id)
                {
                    return activity;
                }
            }
            return null;
        }

        #region ICollectionPropertyEditor Members

        public string FormText
        {
            get
            {
                return "";
            }
        }

        public System.Drawing.Icon FormIcon
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public bool IsFormIcon
        {
            get
            {
                return false;
            }
        }

        public object Copy()
        {
            return this.Clone();
        }
        
        public bool ControlNewValue(object newValue) 
        {
            ActivityCollection co = (ActivityCollection)newValue;
            Clear();
            AddRange(co);
            return true;
        }
        
        public bool CanAddItem
        {
            get
            {
                return true;
            }
        }

        public bool CanRemoveItem
        {
            get
            {
                return true;
            }
        }
        
        public object AddNewItem()
        {
            Activity activity = new Activity(this.DeviceCollection);
            activity.Id = NewActivityId;
            Add(activity);

            return activity;
        }

        public Activity Add(Activity activity, bool addId)
        {
            if (addId)
                activity.Id = NewActivityId;

            activity.DeviceCollection = this.DeviceCollection;
            Add(activity);

            return activity;
        }
        /// <summary>
        /// Nasledujúce ID aktivity.
        /// </summary>
        public int NewActivityId
        {
            get
            {
                int max = 0;

                foreach (Activity activity in this)
                {
                    if (activity.Id > max)
                    {
                        max = activity.Id; 
                    }
                }
                return ++max;
            }
        }

        public void DeleteItem(object item)
        {
            if (item is Activity)
                Remove(item as Activity);
        }
        #endregion

        public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {

        }

        #region ICollectionPropertyEditorEx Members
        [XmlIgnore]
        [Browsable(false)]
        public CollectionPropertyEditorControl CollectionPropertyEditor
        {
            get
            {
                return collectionPropertyEditor;
            }
            set
            {
                collectionPropertyEditor = value;
            }
        }

        public void OnInitForm(CollectionPropertyEditorControl form)
        {

        }
        #endregion

        #region IExpandable Members

        public string ExpandableString
        {
            get
            {
                return "Aktivít: " + this.Count + " (...)";
            }
            set
            {

            }
        }

        #endregion
    }

    [XmlInclude(typeof(DataTransfer.Classes.Activities.RelayActivity))]
    [XmlInclude(typeof(DataTransfer.Classes.Devices.Bus485.Bus485DeviceActivity))]
    [XmlInclude(typeof(DataTransfer.Classes.Activities.WDeviceActivity))]
    [Serializable()]
    public class Activity : ExpandableObject, IDynamicAttributeManager, ICollectionPropertyEditorItem, ICloneable
    {
        #region Constants
        private const string CategoryActivity = "1. Aktivita";
        private const string CategoryDevices = "2. Zariadenie";
        private const string CategorySettings = "3. Nastavenie aktivity";
        #endregion

        [NonSerialized]
        [XmlIgnore]
        private DeviceCollection deviceCollection;

        private ActivityType activityType;
        private bool active = true;
        private string name;
        private int id;
        private int destinationDeviceId;
        private object activity;
        [NonSerialized]
        [XmlIgnore]
        private PropertyGrid propertyGrid;
        [NonSerialized]
        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        private CollectionPropertyEditorControl collectionPropertyEditor;

        private Activity()
        {
        }

        public Activity(DeviceCollection deviceCollection)
        {
            this.deviceCollection = deviceCollection;
            Refresh();
        }

        #region Properties

        [XmlIgnore]
        [Browsable(false)]
        public DeviceCollection DeviceCollection
        {
            get
            {
                return deviceCollection;
            }
            set
            {
                deviceCollection = value;
                InitializeActivity(ActivityType);
            }
        }

        [Description("Definuje druh aktivity.")]
        [Category(CategoryActivity)]
        [OrderProperty(110)]
        [Browsable(true)]
        [DisplayName("Typ aktivity")]
        public ActivityType ActivityType
        {
            get
            {
                return activityType;
            }
            set
            {
                if (activityType != value)
                    activity = null;
                activityType = value;
                if (activity == null)
                {
                    InitializeActivity(value);
                }
            }
        }

        [Category(CategoryActivity)]
        [OrderProperty(120)]
        [Browsable(true)]
        [DisplayName("Názov aktivity")]
        [Description("")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [Browsable(false)]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        [Browsable(false)]
        public int DestinationDeviceId
        {
            get
            {
                return destinationDeviceId;
            }
            set
            {
                destinationDeviceId = value;
            }
        }

        [Browsable(true)]
        [DisplayName("Zariadenie")]
        [OrderProperty(140)]
        [XmlIgnore]
        [Description("Zariadenie, pre ktoré sa bude aktivita využívať.")]
        [Category(CategoryDevices)]
        public Device DeviceDestination
        {
            get
            {
                if (deviceCollection != null)
                {
                    foreach (Device d in deviceCollection)
                    {
                        if (destinationDeviceId == d.Id)
                            return d;
                    }
                }
                return null;
            }

            set
            {
                if (value == null)
                {
                    this.DestinationDeviceId = 0;
                }
                else if (value.Id != destinationDeviceId)
                {
                    this.DestinationDeviceId = value.Id;
                }

                InitializeActivity(this.activityType);
            }
        }

        [Browsable(true)]
        [Category(CategoryActivity)]
        [OrderProperty(130)]
        [DisplayName("Aktivita aktívna")]
        [Description("Definuje, či je aktivita aktívna.")]
        public bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }

        [DisplayName("Nastavenia")]
        [Browsable(true)]
        [Description("Nastavenie konkrétnej vybranej aktivity.")]
        [Category(CategorySettings)]
        [OrderProperty(300)]
        public object ActivitySetting
        {
            get
            {
                return activity;
            }
            set
            {
                activity = value;
            }
        }
        #endregion 

        #region Methods
        public bool BelongInComboItem(Device item, PropertyInfo prop)
        {
            if (item == null)
                return false;

            return BelongInComboItem(item.DeviceType, prop.Name, item);
        }

        public bool BelongInComboItem(Device item, string propertyName)
        {
            if (item == null)
                return false;

            return BelongInComboItem(item.DeviceType, propertyName, item);
        }

        public bool BelongInComboItem(DeviceType deviceType, string propertyName, Device device)
        {
            if (propertyName == "DeviceDestination")
            {
                switch (this.activityType)
                {
                    case ActivityType.OpenRelay:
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
                            case DeviceType.CheckPointDB:
                                return false;
                            case DeviceType.PersonalCardsReader:
                                return false;
                            case DeviceType.RecordsReader:
                                return false;
                            case DeviceType.Bus485:
                                return true;
                            default:
                                return false;
                        }
                    case ActivityType.ServerTaskOrActivity:
                        switch (deviceType)
                        {
                            case DeviceType.WDevice:
                                if (device == null)
                                    return true;
                                else
                                    return device.WClient == false;
                            default:
                                return false;
                        }
                    case ActivityType.None:
                        return false;
                    default:
                        return false;
                }
            }
            return false;
        }

        public Activity Copy()
        {
            Activity copy = (Activity)MemberwiseClone();
            copy.DeviceCollection = deviceCollection.Copy();
            return copy;
        }

        private void InitializeActivity(ActivityType activityType)
        {
            switch (activityType)
            {
                case ActivityType.None:
                    activity = null;
                    break;
                case ActivityType.OpenRelay:
                    if (DeviceDestination != null)
                    {
                        if (DeviceDestination.DeviceType == DeviceType.Bus485)
                        {
                            if (!(activity is Devices.Bus485.Bus485DeviceActivity))
                                activity = new Devices.Bus485.Bus485DeviceActivity();
                            ((Devices.Bus485.Bus485DeviceActivity)activity).PropertyGrid = propertyGrid;
                            (activity as Devices.Bus485.Bus485DeviceActivity).Config = DeviceDestination.DeviceSettingBus485Config;
                        }
                        else
                        {
                            if (!(activity is Activities.RelayActivity))
                                activity = new Activities.RelayActivity(DeviceDestination.DeviceType);
                            ((Activities.RelayActivity)activity).PropertyGrid = propertyGrid;
                        }
                    }
                    break;
                case ActivityType.ServerTaskOrActivity:
                    if (DeviceDestination != null && DeviceDestination.DeviceType == DeviceType.WDevice && DeviceDestination.WClient == false)
                    {
                        if (activity == null)
                            activity = new Activities.WDeviceActivity();

                        ((Activities.WDeviceActivity)activity).PropertyGrid = propertyGrid;
                    }
                    break;
                default:
                    activity = null;
                    break;
            }
        }

        internal DialogResult ControlActivity()
        {
            if ((ActivityType != ActivityType.None && DeviceDestination == null))
            {
                MessageBox.Show("Aktivita '"+ this.Name +"' nemá správne nastavené zariadnie.","DataReader");
                return DialogResult.Cancel;
            }

            return DialogResult.Yes;
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(this.Name))
            {
                return this.Name;
            }
            else
            {
                return "Nová aktivita";
            }
        }
        #endregion

        #region IDynamicAttributeManager Members
        [XmlIgnore]
        [Browsable(false)]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get
            {
                return dynamicAttributeManager;
            }
            set
            {
                dynamicAttributeManager = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        public PropertyGrid PropertyGrid
        {
            get
            {
                return propertyGrid;
            }
            set
            {
                propertyGrid = value;
            }
        }

        public void Refresh()
        {
            List<ExpandableComboBoxItem> deviceDestination = new List<ExpandableComboBoxItem>();

            if (deviceCollection != null)
            {
                foreach (Device device in deviceCollection)
                {
                    if (BelongInComboItem(device.DeviceType, "DeviceDestination", device))
                    {
                        deviceDestination.Add(device);
                    }
                }
            }

            this.DynamicAttributeManager.SetAttribute(DynamicAttributeType.BindingList, this, "DeviceDestination", deviceDestination);
            
            if (BelongInComboItem(this.DeviceDestination, "DeviceDestination") == false)
            {
                this.DeviceDestination = null;
            }

            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Name", activityType != ActivityType.None);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Active", activityType != ActivityType.None);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "DeviceDestination", activityType != ActivityType.None);
            bool activitySetting = (ActivityType != ActivityType.None && DeviceDestination != null) && 
            (
                (this.ActivityType == ActivityType.OpenRelay && (DeviceDestination.DeviceType == DeviceType.EECPReader || DeviceDestination.DeviceType == DeviceType.Logic310 || DeviceDestination.DeviceType == DeviceType.Bus485))
            ||
                (this.ActivityType == ActivityType.ServerTaskOrActivity && (DeviceDestination.DeviceType == DeviceType.WDevice && DeviceDestination.WClient == false))
            );

            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ActivitySetting", activitySetting);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region ICollectionPropertyEditor Members
        [XmlIgnore]        
        [Browsable(false)]
        public CollectionPropertyEditorControl CollectionPropertyEditor
        {
            get
            {
                return collectionPropertyEditor;
            }
            set
            {
                collectionPropertyEditor = value;
            }
        }

        #endregion
    }

    public enum ActivityType
    {
        [Description("Nedefinovaná")]
        None = 0,
        [Description("Zopnutie relé/LED/bzučiak")]
        OpenRelay = 1,
        [Description("Spustenie úlohy/aktivity na serveri")]
        ServerTaskOrActivity = 2
    }

    public interface IActivity
    {
        ActivityType ActivityType { get; }
        void RunActivity(Activity activity);
    }

}
