using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataTransfer.Classes.Global;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Activities
{
    /// <summary>
    /// Spustenie úloh a aktivít na vzdialenom serveri DataReader.
    /// </summary>
    [Serializable]
    public class WDeviceActivity : ExpandableObject, IActivity
    {
        [NonSerialized]
        PropertyGrid propertyGrid;

        public WDeviceActivity()
        {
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
            get { return ActivityType.ServerTaskOrActivity; }
        }

        public void RunActivity(Activity activity)
        {
            throw new NotImplementedException("Spustenie úlohy na serveri ešte nie je implementované.");
        }
    }
}
