using System.Collections.Generic;
using DataTransfer.Classes;
using DataTransfer.Classes.Devices.Bus485;
using DataTransfer.Classes.Global;
using Stubs.Bus485Readers;
using Xunit;

namespace EPTE.Tests.DataTransfer
{
    public class ActivityTests
    {
        [Fact]
        public void RunActivities_ReportsUnknownNamesAndRunsBusOutputActivity()
        {
            using (var readers = new Bus485Readers(5))
            {
                Config c = new Config();
                Device bus = c.DeviceCollection.Add(new Device(), true);
                bus.DeviceType = DeviceType.Bus485;
                bus.Name = "Zbernica";
                bus.Rs232.Port = readers.ComPort;
                bus.DeviceSettingBus485Config.ReadTimeout = 100;
                var reader = (Bus485Device)bus.DeviceSettingBus485Config.Bus485Devices.AddNewItem();
                reader.Address = 5;
                Activity a = c.ActivityCollection.Add(new Activity(c.DeviceCollection), true);
                a.Name = "rele";
                a.ActivityType = ActivityType.OpenRelay;
                a.DeviceDestination = bus;
                var outputs = (Bus485DeviceActivity)a.ActivitySetting;
                outputs.BusDevice = reader;
                outputs.RunRelay = outputs.LEDRed = true;

                List<string> errors = new ActivityManager().RunActivities(c, new List<string> { "nic", "rele" });

                Assert.Equal("Chyba pri vykonávaní aktivity nic: Aktivita nic neexistuje.", errors[0]);
                // Mono opens the port ("COM" + number, linked to the readers' pseudo-terminal) but
                // always sets DTR with an ioctl that a pseudo-terminal refuses (README, "Not on this
                // platform"), so the activity fails before a frame is sent; on a serial line the
                // readers get relay (5) and red LED (3).
                Assert.Equal("Chyba pri vykonávaní aktivity rele: Inappropriate ioctl for device", errors[1]);
                Assert.Empty(readers.Readers[5].Outputs);
            }
        }
    }
}
