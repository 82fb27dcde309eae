/*
 * Defines an activity that switches one relay on an EECP reader or a Logic 310 terminal.
 * RunActivity reads the connection and settings from the activity's destination device and opens
 * the matching connection. It throws an exception when the device type is unsupported, the EECP
 * login fails or the terminal rejects the relay command. RelayNo and Time are edited in the
 * property grid; Time matters only for Logic 310.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Comm;
using CommLogic310;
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
        /// <summary>
        /// Marked NonSerialized, and XmlIgnore on the property, so the editing grid is left out of
        /// both binary and XML serialization.
        /// </summary>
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

        int relayNo = 1;
        /// <summary>
        /// Číslo relé (1 - 4; Logic 310 má relé 1 a 2).
        /// </summary>
        [DisplayName("Číslo relé")]
        [Description("Číslo relé, ktoré sa zopne (EECP 1 - 4, Logic 310 1 - 2).")]
        public int RelayNo
        {
            get { return relayNo; }
            set { relayNo = value; }
        }

        int time = 3;
        /// <summary>
        /// Čas zopnutia relé v sekundách (Logic 310).
        /// </summary>
        [DisplayName("Čas zopnutia (s)")]
        [Description("Čas, na ktorý sa relé zopne (len Logic 310).")]
        public int Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// Zopne relé terminálu, ktorý je zariadením aktivity.
        /// </summary>
        public void RunActivity(Activity activity)
        {
            // An inactive activity does nothing and reports no error.
            if (!activity.Active)
                return;
            Device device = activity.DeviceDestination;
            if (device == null)
                throw new Exception("Aktivita nemá správne nastavené zariadenie.");

            bool ok;
            // The branch follows the destination device's own type, not the DeviceType property of
            // this activity.
            switch (device.DeviceType)
            {
                case DeviceType.EECPReader:
                    EECP eecp = device.ConnectionType == ConnectionType.SerialPort
                        ? new EECP(device.Rs232.Port, device.Rs232.BaudRate)
                        : new EECP(device.TcpIp.TcpIpPort, device.TcpIp.TcpIpAddress, device.TcpIp.Timeout);
                    EECPSettings settings = device.DeviceSetting as EECPSettings;
                    // Without EECPSettings the login gets a null password.
                    if (!eecp.Login(settings == null ? null : settings.PasswordValue))
                        throw new Exception("Na zariadenie " + device.Name + " sa nepodarilo prihlásiť.");
                    // The EECP call takes a bit mask, so relay number n becomes bit n-1: RelayNo 3
                    // gives 1 << 2 = 4.
                    ok = eecp.OpenVirtualRelay(1 << (RelayNo - 1));
                    break;
                case DeviceType.Logic310:
                    Logic310Settings logicSettings = device.DeviceSetting as Logic310Settings;
                    // Timeout falls back to 4 when the device has no Logic310Settings; the relay
                    // number is passed unchanged, with Time as the switch-on duration.
                    Logic310 logic = new Logic310(device.TcpIp.TcpIpPort, device.TcpIp.TcpIpAddress, logicSettings == null ? 4 : logicSettings.Timeout);
                    ok = logic.SetRelay(RelayNo, Time);
                    break;
                default:
                    throw new Exception("Aktivitu zopnutia relé je možné použiť iba pre zariadenie CipherLab 5100 alebo Logic 310.");
            }
            // Both branches set ok from the terminal's reply; a refused command becomes an
            // exception naming the relay and the device.
            if (!ok)
                throw new Exception("Relé " + RelayNo + " na zariadení " + device.Name + " sa nepodarilo zopnúť.");
        }
    }
}
