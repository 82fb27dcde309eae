/*
 * Opens the configuration window over an EECP terminal and a Logic310 terminal listening on TCP
 * ports. It calls the connection-test handler for each device and clicks the items of the context
 * menu on the device's settings node. Results are checked through the message texts that
 * ModalWatcher collects and through the state each terminal records. The Config and the Tcp helper
 * come from the TransferSetup base.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.Classes.Global;
using Stubs.Devices;
using Xunit;
using ConfigForm = DataTransfer.Forms.Config.Config;

namespace EPTE.Tests.DataTransfer
{
    [Collection("WinForms")]
    public class DeviceMenuTests : TransferSetup
    {
        [Fact]
        public void SettingsWindow_DeviceMenuAndConnectionTest_WorkAgainstTerminals()
        {
            using (EecpTerminal eecp = new EecpTerminal())
            using (Logic310Terminal logic = new Logic310Terminal())
            {
                // One unread record on the EECP terminal and two moves on the Logic310 terminal
                // give the unread counts 1 and 2 expected below.
                eecp.AddRecord(0, DateTime.Now, 1, "001234567890");
                logic.AddMove("1234567890", 'I', '7', DateTime.Now);
                logic.AddMove("1234567890", 'O', '1', DateTime.Now);
                // Both clocks start years off, so a clock within 3 s of now afterwards proves the
                // set-time command took effect.
                eecp.Clock = logic.Clock = new DateTime(2001, 1, 1);
                Tcp(DeviceType.EECPReader, "Vrátnica", eecp.Port);
                Tcp(DeviceType.Logic310, "Logic", logic.Port);
                using (ConfigForm form = new ConfigForm(Config))
                using (ModalWatcher w = new ModalWatcher())
                {
                    form.Show();
                    TreeView tree = form.Controls.Find("trvVie", true).OfType<TreeView>().Single();
                    TreeNodeCollection devices = tree.Nodes[0].Nodes["nodDevices"].Nodes;
                    // The menu belongs to the device's first child, the settings node; Single
                    // fails unless exactly one item has that text.
                    Action<int, string> click = (i, text) =>
                        devices[i].Nodes[0].ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text).PerformClick();
                    // The test handler works on the selected node, so the device is selected
                    // before it is invoked.
                    Action<int> test = i =>
                    {
                        tree.SelectedNode = devices[i];
                        form.GetType().GetMethod("mnuTestConnection_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    };

                    test(0);
                    // Seven clicks but only four messages after the test message: connecting and
                    // disconnecting report nothing.
                    foreach (string item in new[] { "Pripojiť", "Poslať nastavenia", "Nastaviť čas", "Nespracované snímania", "Odpojiť", "Pripojiť", "Reštart" })
                        click(0, item);
                    Assert.Equal(new[] { "Test prebehol úspešne.", "Zariadenie bolo nastavené.", "Čas bol nastavený.",
                        "Počet nevyčítaných snímaní v zariadení: 1.", "Zariadenie bolo reštartované." }, w.Messages);
                    // Exact setting values the EECP terminal received from the send-settings
                    // command.
                    Assert.Equal("1", eecp.Settings["CATY"]);
                    Assert.Equal("01 Prichod", eecp.Settings["FK01"]);
                    Assert.Equal("1000010000100001", eecp.Settings["VIRE"]);
                    Assert.Equal("1020", eecp.Settings["RTYP"]);
                    Assert.Contains("Logout", eecp.Commands);
                    Assert.Equal(1, eecp.Restarts);
                    Assert.InRange((eecp.Clock - DateTime.Now).TotalSeconds, -3, 3);

                    // Cleared so the second device's messages are compared on their own.
                    w.Messages.Clear();
                    test(1);
                    foreach (string item in new[] { "Pripojiť", "Poslať nastavenia", "Nastaviť čas", "Nespracované snímania", "Odpojiť" })
                        click(1, item);
                    Assert.Equal(new[] { "Test prebehol úspešne.", "Zariadenie bolo nastavené.", "Čas bol nastavený.",
                        "Počet nevyčítaných snímaní v zariadení: 2." }, w.Messages);
                    Assert.Equal("Príchod", logic.Messages[0x13]);
                    Assert.Equal("Neaktuálne saldo", logic.Messages[24]);
                    Assert.InRange((logic.Clock - DateTime.Now).TotalSeconds, -3, 3);
                }
            }
        }
    }
}
