/*
 * Checks how the settings objects' custom type descriptors answer the property grid: a property
 * the descriptor leaves out is hidden, and one it marks read-only is locked. Each test puts an
 * object in a starting state, then changes a deciding property through its descriptor and checks
 * which other properties appear or become editable.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Comm;
using CommLogic310;
using DataTransfer.Classes.Devices.Bus485;
using DataTransfer.Classes.Global;
using Xunit;

namespace EPTE.Tests.DataTransfer
{
    /// <summary>
    /// What the property grid shows for the settings objects after their Refresh.
    /// </summary>
    [Collection("WinForms")]
    public class PropertyGridTests
    {
        /// <summary>
        /// Asks with an empty attribute filter. Find is case-sensitive and gives null for a
        /// property the object currently hides, which is what Shown tests.
        /// </summary>
        static PropertyDescriptor Prop(object o, string name)
        {
            return ((ICustomTypeDescriptor)o).GetProperties(new Attribute[0]).Find(name, false);
        }

        /// <summary>
        /// Sets the value as the grid does (the descriptor then calls the object's Refresh).
        /// </summary>
        static void Set(object o, string name, object value)
        {
            ((ICustomTypeDescriptor)o).GetProperties().Find(name, false).SetValue(o, value);
        }

        static bool Shown(object o, string name)
        {
            return Prop(o, name) != null;
        }

        /// <summary>
        /// Precondition: the property must be shown, as Prop gives null for a hidden one.
        /// </summary>
        static bool Editable(object o, string name)
        {
            return !Prop(o, name).IsReadOnly;
        }

        [Fact]
        public void Device_TypeAndConnection_DecideEditableProperties()
        {
            Device dev = new Device();
            Assert.True(Editable(dev, "DeviceType"));
            Assert.False(Editable(dev, "Name"));

            Set(dev, "DeviceType", DeviceType.EECPReader);
            Assert.True(Editable(dev, "Name"));
            Assert.True(Editable(dev, "ConnectionType"));
            // For this reader type the connection drop-down offers exactly these three values in
            // this order. Rs232 stays locked until SerialPort is chosen.
            Assert.Equal(new object[] { ConnectionType.None, ConnectionType.SerialPort, ConnectionType.TpcIp },
                Prop(dev, "ConnectionType").Converter.GetStandardValues(null).Cast<object>());
            Assert.False(Editable(dev, "Rs232"));
            Set(dev, "ConnectionType", ConnectionType.SerialPort);
            Assert.True(Editable(dev, "Rs232"));
            Assert.False(Editable(dev, "TcpIp"));

            // Switching to Logic310 forces TpcIp, locks ConnectionType and replaces DeviceSetting
            // with a Logic310Settings.
            Set(dev, "DeviceType", DeviceType.Logic310);
            Assert.Equal(ConnectionType.TpcIp, dev.ConnectionType);
            Assert.False(Editable(dev, "ConnectionType"));
            Assert.True(Editable(dev, "TcpIp"));
            Assert.IsType<Logic310Settings>(dev.DeviceSetting);

            // Once CheckPointDB is chosen, the type itself is locked and Database becomes
            // editable.
            Set(dev, "DeviceType", DeviceType.CheckPointDB);
            Assert.False(Editable(dev, "DeviceType"));
            Assert.True(Editable(dev, "Database"));
        }

        [Fact]
        public void Task_TypeAndDevices_DecideShownProperties()
        {
            DeviceCollection devices = new DeviceCollection();
            Device terminal = devices.Add(new Device() { Name = "T" }, true);
            terminal.DeviceType = DeviceType.Logic310;
            Device db = devices.Add(new Device() { Name = "D" }, true);
            db.DeviceType = DeviceType.CheckPointDB;
            Task task = new Task(devices);
            task.DeviceSource = terminal;
            task.DeviceDestination = db;
            // The properties were assigned directly, so Refresh is called here, as Set would do
            // through the descriptor.
            task.Refresh();
            Assert.True(Shown(task, "AppSolveAtt"));
            Assert.True(Shown(task, "ImportUnknownCards"));
            // Reader properties follow the source terminal: Reader00 is labelled by its reader,
            // while Reader07 and the bus-485 list are hidden for this pair.
            Assert.Equal("Príchod (Príchod)", Prop(task, "Reader00").DisplayName);
            Assert.False(Shown(task, "Reader07"));
            Assert.False(Shown(task, "SourceBus485Devices"));

            // Changing the type to PersonCards clears DeviceSource and hides the attendance and
            // reader properties.
            Set(task, "TaskType", TaskType.PersonCards);
            Assert.Null(task.DeviceSource);
            Assert.False(Shown(task, "AppSolveAtt"));
            Assert.False(Shown(task, "Reader00"));
        }

        [Fact]
        public void Settings_FlagsShowOrEnableTheirDependentProperties()
        {
            EECPSettings eecp = new EECPSettings();
            // Each object starts with its flag off and Refresh applied; the flag is then turned on
            // through the descriptor. The EECP and bus flags show their dependents, and the
            // Logic310 flag unlocks DefaultMessage.
            eecp.AutomaticRelay = false;
            eecp.Refresh();
            Assert.False(Shown(eecp, "AutomaticRelay1"));
            Set(eecp, "AutomaticRelay", true);
            Assert.True(Shown(eecp, "AutomaticRelay1"));

            Logic310Settings l310 = new Logic310Settings();
            l310.ShowDefaultMsg = false;
            l310.Refresh();
            Assert.False(Editable(l310, "DefaultMessage"));
            Set(l310, "ShowDefaultMsg", true);
            Assert.True(Editable(l310, "DefaultMessage"));

            Bus485Config bus = new Bus485Config();
            bus.DefaultZone = false;
            bus.Refresh();
            Assert.False(Shown(bus, "ZoneNo0"));
            Set(bus, "DefaultZone", true);
            Assert.True(Shown(bus, "ZoneNo0"));
        }
    }
}
