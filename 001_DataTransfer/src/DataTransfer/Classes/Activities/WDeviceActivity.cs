/*
 * Defines an activity that asks a remote DataReader server, reached through the destination
 * device, to run named tasks and activities. RunActivity checks that the activity is active and
 * points at a WDevice, then sends both name lists through a Client. A false reply becomes an
 * exception, and the client is closed whether the call succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Activities
{
    /// <summary>
    /// Spustenie úloh a aktivít na vzdialenom serveri DataReader.
    /// </summary>
    [Serializable]
    public class WDeviceActivity : ExpandableObject, IActivity
    {
        /// <summary>
        /// Excluded from binary serialization, and with XmlIgnore on the property also from XML.
        /// </summary>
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

        /// <summary>
        /// Both lists start empty rather than null, so a new activity can be edited without null
        /// checks.
        /// </summary>
        List<string> taskNames = new List<string>();
        /// <summary>
        /// Názvy úloh, ktoré sa spustia na serveri.
        /// </summary>
        [DisplayName("Úlohy na serveri")]
        [Description("Názvy úloh, ktoré sa spustia na vzdialenom serveri.")]
        public List<string> TaskNames
        {
            get { return taskNames; }
            set { taskNames = value; }
        }

        List<string> activityNames = new List<string>();
        /// <summary>
        /// Názvy aktivít, ktoré sa spustia na serveri.
        /// </summary>
        [DisplayName("Aktivity na serveri")]
        [Description("Názvy aktivít, ktoré sa spustia na vzdialenom serveri.")]
        public List<string> ActivityNames
        {
            get { return activityNames; }
            set { activityNames = value; }
        }

        /// <summary>
        /// Spustí úlohy a aktivity na serveri zariadenia aktivity. Chyby servera sa vrátia výnimkou.
        /// </summary>
        public void RunActivity(Activity activity)
        {
            if (!activity.Active)
                return;
            // A missing destination or any other device type is rejected before a connection is
            // made.
            if (activity.DeviceDestination == null || activity.DeviceDestination.DeviceType != DeviceType.WDevice)
                throw new Exception("Aktivita nemá správne nastavené zariadenie.");

            Client client = new Client(activity.DeviceDestination);
            try
            {
                if (!client.RunTransfer(TaskNames, ActivityNames))
                    throw new Exception("Server nevykonal úlohy a aktivity.");
            }
            finally
            {
                // Closing in finally releases the connection even when RunTransfer throws or its
                // reply is false.
                client.Close();
            }
        }
    }
}
