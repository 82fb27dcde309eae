/*
 * Runs ActivityManager.RunActivities on a Config holding one OpenRelay activity aimed at an EECP
 * reader, which is served over TCP by the local EecpTerminal stub, and checks two things: an
 * unknown activity name becomes a Slovak error message while the known activity still runs, and
 * changing the activity's type and destination to a WDevice server replaces its setting with a
 * WDeviceActivity.
 */
using System.Collections.Generic;
using DataTransfer.Classes;
using DataTransfer.Classes.Activities;
using DataTransfer.Classes.Global;
using Stubs.Devices;
using Xunit;

namespace EPTE.Tests.DataTransfer
{
    public class ActivityTests
    {
        [Fact]
        public void RunActivities_ReportsUnknownNamesAndOpensTerminalRelay()
        {
            using (EecpTerminal terminal = new EecpTerminal())
            {
                Config c = new Config();
                Device eecp = c.DeviceCollection.Add(new Device(), true);
                eecp.DeviceType = DeviceType.EECPReader;
                eecp.Name = "Vrátnica";
                eecp.ConnectionType = ConnectionType.TpcIp;
                eecp.TcpIp.TcpIpAddress = "127.0.0.1";
                eecp.TcpIp.TcpIpPort = terminal.Port;
                Activity a = c.ActivityCollection.Add(new Activity(c.DeviceCollection), true);
                a.Name = "rele";
                a.ActivityType = ActivityType.OpenRelay;
                a.DeviceDestination = eecp;
                ((RelayActivity)a.ActivitySetting).RelayNo = 3;

                List<string> errors = new ActivityManager().RunActivities(c, new List<string> { "nic", "rele" });

                // The list holds one error, and it is for "nic", so the unknown name did not stop
                // "rele" from running afterwards.
                Assert.Equal(new[] { "Chyba pri vykonávaní aktivity nic: Aktivita nic neexistuje." }, errors);
                Assert.Equal("4", terminal.Relays);

                // a relay activity turned into a server activity on a DataReader server
                Device server = c.DeviceCollection.Add(new Device(), true);
                server.DeviceType = DeviceType.WDevice;
                a.ActivityType = ActivityType.ServerTaskOrActivity;
                a.DeviceDestination = server;
                // ActivitySetting is not fixed when the activity is created: setting the new type
                // and destination replaces the RelayActivity with a WDeviceActivity.
                Assert.IsType<WDeviceActivity>(a.ActivitySetting);
            }
        }
    }
}
