/*
 * Tests the configuration window by showing a ConfigForm and calling its private event handlers
 * through reflection, as clicks would. A ModalWatcher created with each form collects the texts of
 * message boxes in Messages, and its OnForm callback lets a test answer a modal dialog. The tests
 * check the tree built from a Config and adding and deleting items through the menu handlers. They
 * also check the OK handler: it refuses an invalid task, and otherwise it saves a file that
 * Config.Load reads back. Each test points the static Transfer.AppDataPath at its own temporary
 * folder, which Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.Classes;
using DataTransfer.Classes.Global;
using Xunit;
using ConfigForm = DataTransfer.Forms.Config.Config;

namespace EPTE.Tests.DataTransfer
{
    /// <summary>
    /// Classes in the same xUnit collection never run in parallel, which matters because every test
    /// here changes the static Transfer.AppDataPath.
    /// </summary>
    [Collection("WinForms")]
    public class ConfigWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own unique folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "dt-" + Guid.NewGuid().ToString("N"));

        public ConfigWindowTests()
        {
            // Set before any Config or form is created in a test.
            Transfer.AppDataPath = new DirectoryInfo(dir);
        }

        public void Dispose()
        {
            // A test may end without writing anything (the refused OK), so the folder may not
            // exist.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        /// <summary>
        /// Builds a config with one terminal, one database device, one task from the terminal to
        /// the database and one relay activity on the terminal. The objects returned by Add are
        /// then configured, so the test relies on Add returning the stored instance. The first test
        /// expects exactly these names in the tree.
        /// </summary>
        static Config Sample()
        {
            Config c = new Config();
            Device terminal = c.DeviceCollection.Add(new Device(), true);
            terminal.DeviceType = DeviceType.Logic310;
            terminal.Name = "Terminál";
            Device db = c.DeviceCollection.Add(new Device(), true);
            db.DeviceType = DeviceType.CheckPointDB;
            // The first test expects this device under nodDatabases, while the terminal goes under
            // nodDevices.
            db.ConnectionType = ConnectionType.Database;
            db.Name = "Dochádzka";
            Task task = c.TaskCollection.Add(new Task(c.DeviceCollection), true);
            task.Name = "Import";
            task.DeviceSource = terminal;
            task.DeviceDestination = db;
            Activity act = c.ActivityCollection.Add(new Activity(c.DeviceCollection), true);
            act.Name = "Relé";
            act.ActivityType = ActivityType.OpenRelay;
            act.DeviceDestination = terminal;
            return c;
        }

        /// <summary>
        /// GetMethod returns null for an unknown or renamed handler, so the Invoke then fails with
        /// NullReferenceException. An exception thrown inside the handler reaches the test wrapped
        /// in TargetInvocationException.
        /// </summary>
        static void Call(Form form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static TreeView Tree(Form form)
        {
            // Searches all nested controls; Single throws unless exactly one TreeView is named
            // trvVie.
            return form.Controls.Find("trvVie", true).OfType<TreeView>().Single();
        }

        /// <summary>
        /// The watcher exists before Show, so it is already in place when the form first appears;
        /// callers dispose both through using.
        /// </summary>
        static ModalWatcher Open(ConfigForm form)
        {
            ModalWatcher w = new ModalWatcher();
            form.Show();
            return w;
        }

        /// <summary>
        /// Checks the tree built from Sample, then that OK shows no message, sets DialogResult.OK
        /// and writes a file whose reload keeps the task's device references and the activity's
        /// setting type.
        /// </summary>
        [Fact]
        public void Opens_OkSaves_AndSavedFileLoadsBackEqual()
        {
            using (ConfigForm form = new ConfigForm(Sample()))
            using (ModalWatcher w = Open(form))
            {
                // Nodes[0] is the root; its group nodes are looked up by key through Nodes[name].
                TreeNode root = Tree(form).Nodes[0];
                Assert.Equal("Terminál", root.Nodes["nodDevices"].Nodes[0].Text);
                // A device node's first child is its settings node.
                Assert.Equal("Nastavenia", root.Nodes["nodDevices"].Nodes[0].Nodes[0].Text);
                Assert.Equal("Dochádzka", root.Nodes["nodDatabases"].Nodes[0].Text);
                Assert.Equal("Import", root.Nodes["nodTasks"].Nodes[0].Text);
                Assert.Equal("Relé", root.Nodes["nodActivities"].Nodes[0].Text);
                Call(form, "btnOk_Click");
                Assert.Empty(w.Messages);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Runs after the form is disposed; Load takes no path and reads the file the OK
            // handler wrote.
            Config loaded = Config.Load();
            Assert.Equal("Import", loaded.TaskCollection[0].Name);
            Assert.Equal("Terminál", loaded.TaskCollection[0].DeviceSource.Name);
            Assert.Equal(DeviceType.CheckPointDB, loaded.TaskCollection[0].DeviceDestination.DeviceType);
            // The class of ActivitySetting follows ActivityType; OpenRelay yields RelayActivity
            // after the reload.
            Assert.IsType<global::DataTransfer.Classes.Activities.RelayActivity>(loaded.ActivityCollection[0].ActivitySetting);
            string again = Path.Combine(dir, "again.xml");
            loaded.Save(again);
            // Equal text means save, load and save again produce the same file.
            Assert.Equal(File.ReadAllText(Config.ConfigFilePath), File.ReadAllText(again));
        }

        /// <summary>
        /// Starts from an empty Config, so each add handler creates its item with a numbered
        /// default name.
        /// </summary>
        [Fact]
        public void AddsAndRemovesDeviceDatabaseTaskActivity_ThroughHandlers()
        {
            Config config = new Config();
            using (ConfigForm form = new ConfigForm(config))
            using (ModalWatcher w = Open(form))
            {
                TreeView tree = Tree(form);
                TreeNode root = tree.Nodes[0];
                Call(form, "mnuAddDevice_Click");
                Call(form, "mnuAddDatabase_Click");
                Call(form, "mnuAddJoin_Click");
                Call(form, "mnuAddActivity_Click");
                // Devices and databases share DeviceCollection, so the database added second
                // becomes number 2, while tasks and activities each start at 1.
                Assert.Equal(new[] { "Zariadenie 1", "Zariadenie 2" }, config.DeviceCollection.Select(d => d.Name));
                Assert.Equal(DeviceType.CheckPointDB, config.DeviceCollection[1].DeviceType);
                Assert.Equal("Zariadenie 2", root.Nodes["nodDatabases"].Nodes[0].Text);
                Assert.Equal("Úloha 1", root.Nodes["nodTasks"].Nodes[0].Text);
                Assert.Equal("Aktivita 1", root.Nodes["nodActivities"].Nodes[0].Text);

                // A device type chosen in the grid adds the device's settings node.
                TreeNode devNode = root.Nodes["nodDevices"].Nodes[0];
                tree.SelectedNode = devNode;
                Device dev = config.DeviceCollection[0];
                // Goes through the property descriptor, as a PropertyGrid does, instead of
                // assigning DeviceType directly.
                System.ComponentModel.TypeDescriptor.GetProperties(dev)["DeviceType"].SetValue(dev, DeviceType.EECPReader);
                Assert.Equal("Nastavenia", devNode.Nodes[0].Text);

                // The delete handlers act on tree.SelectedNode, so each item is selected before
                // its handler is called.
                tree.SelectedNode = devNode;
                Call(form, "mnuDeleteDevice_Click");
                tree.SelectedNode = root.Nodes["nodDatabases"].Nodes[0];
                // The same device handler also deletes the node under nodDatabases.
                Call(form, "mnuDeleteDevice_Click");
                tree.SelectedNode = root.Nodes["nodTasks"].Nodes[0];
                Call(form, "mnuDeleteJoin_Click");
                tree.SelectedNode = root.Nodes["nodActivities"].Nodes[0];
                Call(form, "mnuDeleteActivity_Click");
                Assert.Empty(config.DeviceCollection);
                Assert.Empty(config.TaskCollection);
                Assert.Empty(config.ActivityCollection);
                // A sum of zero means all four group nodes were emptied along with the
                // collections.
                Assert.Equal(0, root.Nodes["nodDevices"].Nodes.Count + root.Nodes["nodDatabases"].Nodes.Count
                    + root.Nodes["nodTasks"].Nodes.Count + root.Nodes["nodActivities"].Nodes.Count);
                Assert.Empty(w.Messages);
            }
        }

        /// <summary>
        /// A task with no source must make OK show exactly one message, keep the window open and
        /// write no file.
        /// </summary>
        [Fact]
        public void Ok_RefusesTaskWithoutSource_WithItsMessage()
        {
            Config config = Sample();
            config.TaskCollection[0].DeviceSource = null;
            using (ConfigForm form = new ConfigForm(config))
            using (ModalWatcher w = Open(form))
            {
                Call(form, "btnOk_Click");
                Assert.Equal(new[] { "Úloha 'Import' nemá správne nastavený vstup alebo výstup." }, w.Messages);
                // Still visible means the OK handler did not close the window.
                Assert.True(form.Visible);
                Assert.False(File.Exists(Config.ConfigFilePath));
            }
        }

        /// <summary>
        /// The password handler opens a modal dialog, which OnForm fills in and confirms; the later
        /// OK click saves the new password.
        /// </summary>
        [Fact]
        public void AdminPassword_ChangedThroughDialog_IsSaved()
        {
            Config config = Sample();
            config.AdminPassword = "staré";
            using (ConfigForm form = new ConfigForm(config))
            using (ModalWatcher w = Open(form))
            {
                // Set before the handler runs, so the callback is ready when the dialog appears
                // and receives that dialog.
                w.OnForm = f =>
                {
                    // The current password is passed first, then the new one twice.
                    PasswordDialogTests.Fill(f, "staré", "nové", "nové");
                    f.Controls.Find("btnOk", true).OfType<Button>().Single().PerformClick();
                };
                Call(form, "button1_Click_2");
                Call(form, "btnOk_Click");
                Assert.Empty(w.Messages);
            }
            // Loaded after the form is disposed, so the assertion reads only the saved file.
            Assert.Equal("nové", Config.Load().AdminPassword);
        }
    }
}
