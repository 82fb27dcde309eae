using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataTransfer.Classes.Global;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Activities
{
    /// <summary>
    /// Zopnutie relé terminálu (EECP, Logic 310).
    /// </summary>
    [Serializable]
    public class RelayActivity : ExpandableObject, IActivity
    {
        DeviceType deviceType;
        [NonSerialized]
        PropertyGrid propertyGrid;

        private RelayActivity()
        {
        }

        public RelayActivity(DeviceType deviceType)
        {
            this.deviceType = deviceType;
        }

        /// <summary>
        /// Typ zariadenia, ktorého relé sa zopne.
        /// </summary>
        [Browsable(false)]
        public DeviceType DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
            set { propertyGrid = value; }
        }

        [Browsable(false)]
        public ActivityType ActivityType
        {
            get { return ActivityType.OpenRelay; }
        }

        public void RunActivity(Activity activity)
        {
            throw new NotImplementedException("Zopnutie relé ešte nie je implementované.");
        }
    }
}
