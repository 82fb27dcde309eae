/*
 * Drives the settings window end to end on a throwaway configEPTE.xml. TempConfig redirects
 * Config's private static file paths by reflection and writes a config with a known password. Each
 * test installs a ModalWatcher, queues password answers with Login, and opens the window. It then
 * changes values through grid descriptors, grid entries or the editor controls, and reloads the
 * file to see what OK, Použiť or Storno stored. Login must come before Open, because the password
 * prompt is answered while the window is being shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EPTE.Tests.DataTransfer;
using Xunit;
using Tools.ComponentModel.Design;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Readers;
using ZENVEREN.Forms;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;
using Button = System.Windows.Forms.Button;

namespace EPTE.Tests.EPTEApp
{
    /// <summary>
    /// A configEPTE.xml with the password "heslo" in a temporary folder, where Config.Load() and
    /// Save() (as the settings window calls them) go while it lives.
    /// </summary>
    sealed class TempConfig : IDisposable
    {
        /// <summary>
        /// These are private static fields. The field initialisers below read their current values
        /// before the constructor overwrites them, so Dispose can restore them.
        /// </summary>
        static readonly FieldInfo configPath = typeof(Config).GetField("configFilePath", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly FieldInfo stylePath = typeof(Config).GetField("styleFilePath", BindingFlags.NonPublic | BindingFlags.Static);
        readonly object oldConfigPath = configPath.GetValue(null), oldStylePath = stylePath.GetValue(null);
        readonly string folder = Path.Combine(Path.GetTempPath(), "epte-settings-" + Guid.NewGuid().ToString("N"));
        public string File => Path.Combine(folder, "configEPTE.xml");

        public TempConfig()
        {
            Directory.CreateDirectory(folder);
            configPath.SetValue(null, File);
            stylePath.SetValue(null, Path.Combine(folder, "styleEPTE.xml"));
            // Loaded from the new, empty folder, given the password and saved, so the window finds
            // a file with a known password.
            Config config = Config.Load(File);
            config.Password.Password = "heslo";
            config.Save(File);
        }

        public void Dispose()
        {
            // The static paths are restored first, then the folder and both files are deleted.
            configPath.SetValue(null, oldConfigPath);
            stylePath.SetValue(null, oldStylePath);
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The settings program as -setup opens it (no manager): password prompt, the grids, OK /
    /// Použiť / Storno and the toolbar editors.
    /// </summary>
    [Collection("WinForms")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and config.
        /// </summary>
        readonly TempConfig config = new TempConfig();
        string File => config.File;

        public void Dispose() { config.Dispose(); }

        /// <summary>
        /// Searches all nested controls; Single fails unless exactly one control has that name and
        /// type.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().Single();
        }

        /// <summary>Answers the password prompts in turn, each by its OK button.</summary>
        static void Login(ModalWatcher w, params string[] passwords)
        {
            // ModalWatcher clears OnForm before calling it, so each answer installs the handler
            // for the next prompt before clicking OK. E.g. Login(w, "zlé", "heslo"): the first
            // prompt gets the wrong password, the watcher answers the refusal box, and the
            // repeated prompt gets the right one.
            w.OnForm = f =>
            {
                PasswordWin p = (PasswordWin)f;
                p.TxtPassword.Text = passwords[0];
                if (passwords.Length > 1)
                    Login(w, passwords.Skip(1).ToArray());
                // The click is posted, so it runs after the handler has returned, from the
                // prompt's own modal loop.
                p.BeginInvoke((Action)(() => p.AcceptButton.PerformClick()));
            };
        }

        static Settings Open(ModalWatcher w)
        {
            Settings settings = new Settings();
            // Show brings up the password prompt, and the watcher answers it before Show returns,
            // as the first test checks right after Open.
            settings.Show();
            return settings;
        }

        static GridItem Item(PropertyGrid g, string label)
        {
            // Climbs from the selected item to the root, then looks at the items under each
            // category. Single requires the label to be unique there.
            GridItem root = g.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            return root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).Single(i => i.Label == label);
        }

        /// <summary>Sets a top-level property through the grid's own descriptor, as the grid does.</summary>
        static void Edit(Form settings, string tab, string grid, string label, object value)
        {
            Find<TabControl>(settings, "InfoTab").SelectedTab = Find<TabPage>(settings, tab);
            PropertyGrid g = Find<PropertyGrid>(settings, grid);
            // The descriptor bypasses the grid, so Refresh makes the grid show the new value.
            Item(g, label).PropertyDescriptor.SetValue(g.SelectedObject, value);
            g.Refresh();
        }

        /// <summary>Chooses a value as the grid's drop-down and text box do (Mono's GridEntry.SetValue), which raises PropertyValueChanged.</summary>
        static void Choose(PropertyGrid g, string label, object value)
        {
            GridItem item = Item(g, label);
            object[] args = { value, null };
            // SetValue reports failure by returning false with an error text in its out parameter.
            // Reflection writes that text back into args[1] for the assertion message.
            Assert.True((bool)item.GetType().GetMethod("SetValue").Invoke(item, args), label + " " + args[1]);
        }

        [Fact]
        public void WrongPasswordIsRefusedThenRightOneOpensTheGrids()
        {
            using (ModalWatcher w = new ModalWatcher())
            {
                Login(w, "zlé", "heslo");
                using (Settings settings = Open(w))
                {
                    // One refusal box for the wrong password; the right one then leaves the window
                    // open on the Config grid.
                    Assert.Equal(new[] { "Nesprávne heslo." }, w.Messages);
                    Assert.True(settings.Visible);
                    Assert.IsType<Config>(Find<PropertyGrid>(settings, "propertyGrid1").SelectedObject);
                }
            }
        }

        [Fact]
        public void OkSavesEachGridAndStornoDiscards()
        {
            using (ModalWatcher w = new ModalWatcher())
            {
                Login(w, "heslo");
                Settings settings = Open(w);
                Edit(settings, "tabSettings", "propertyGrid1", "Celá obrazovka", true);
                Edit(settings, "tabAttendanceSetting", "propertyGridAttendance", "Názov teminálu", "Vrátnica");
                Edit(settings, "tabEatSetting", "propertyGridEat", "Čas nečinnosti (sekundy)", 300);
                // The releasing grid sits on an inner tab, which must be selected as well.
                Find<TabControl>(settings, "tabEatConfigs").SelectedTab = Find<TabPage>(settings, "tabPage4");
                Edit(settings, "tabEatSetting", "propertyGridEatReleasing", "Čas výdaja voľného jedla (sekundy)", 45);
                Find<TextBox>(settings, "txtIdentifier").Text = "JED2";
                Find<Button>(settings, "btnOk").PerformClick();
                // After OK the window is either closed and disposed or just hidden.
                Assert.True(settings.IsDisposed || !settings.Visible);

                Config saved = Config.Load(File);
                Assert.True(saved.ShowFullScreen);
                Assert.Equal("Vrátnica", saved.AttendanceConfig.TerminalName);
                Assert.Equal(300, saved.EatConfig.IdlenessTime);
                Assert.Equal(45, saved.EatReleasingConfig.TimeForReleaseFreeFood);
                Assert.Equal("JED2", saved.EatConfig.TerminalIdentifier);

                // Storno must leave the file byte for byte as OK wrote it. A new Login is needed
                // because each Open asks for the password again.
                string before = System.IO.File.ReadAllText(File);
                Login(w, "heslo");
                settings = Open(w);
                Edit(settings, "tabAttendanceSetting", "propertyGridAttendance", "Názov teminálu", "Sklad");
                Find<Button>(settings, "btnCancel").PerformClick();
                Assert.Equal(before, System.IO.File.ReadAllText(File));
            }
        }

        [Fact]
        public void ReadersEditorAddsATypedReaderThatOkSaves()
        {
            using (ModalWatcher w = new ModalWatcher())
            {
                Login(w, "heslo");
                Settings settings = Open(w);
                Find<TabControl>(settings, "InfoTab").SelectedTab = Find<TabPage>(settings, "tabSettings");
                PropertyGrid g = Find<PropertyGrid>(settings, "propertyGrid1");
                // Posted, so the editor's controls are used once its modal loop is running. After
                // the type is chosen, the list holds a DallasReader, which is selected again
                // before it is named.
                w.OnForm = f => f.BeginInvoke((Action)(() =>
                {
                    CollectionPropertyEditorControl editor = (CollectionPropertyEditorControl)f;
                    editor.BtnAdd.PerformClick();
                    Choose(editor.PrgItem, "Typ snímača", ReaderType.Dallas);
                    editor.LstItems.SelectedItem = editor.LstItems.Items.OfType<DallasReader>().Single();
                    Choose(editor.PrgItem, "Názov snímača", "Jedáleň");
                    Choose(editor.PrgItem, "Komunikačný port", 3);
                    editor.BtnOk.PerformClick();
                }));
                // the "…" button of Snímače: Mono's grid entry opens the editor with its grid view as editor service
                GridItem readers = Item(g, "Snímače");
                // Runs the editor's modal loop and returns only after the handler has clicked the
                // editor's OK.
                readers.GetType().GetMethod("EditValue").Invoke(readers, new[] { typeof(PropertyGrid).GetField("property_grid_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g) });
                Assert.Empty(w.Messages);
                Find<Button>(settings, "btnOk").PerformClick();
            }

            // Read after the watcher is gone: the single DallasReader in the saved file carries
            // the chosen name and port.
            DallasReader saved = Config.Load(File).ConfigReaderCollection.OfType<DallasReader>().Single();
            Assert.Equal("Jedáleň", saved.Name);
            Assert.Equal(3, saved.Port);
        }

        [Fact]
        public void ToolBarEditorsChangeTheTabsAndKeepOneDefault()
        {
            using (ModalWatcher w = new ModalWatcher())
            {
                Login(w, "heslo");
                using (Settings settings = Open(w))
                {
                    Find<TabControl>(settings, "InfoTab").SelectedTab = Find<TabPage>(settings, "tabButtons");
                    TreeView tree = Find<TreeView>(settings, "treeView1");
                    tree.SelectedNode = tree.Nodes.Find("nodInformator", false).Single();
                    ToolBarConfigControl informator = Find<ToolBarConfigControl>(settings, "toolBarConfigControlInformator");
                    informator.ChbVisible.Checked = true;
                    informator.ShortCut = Keys.F5;
                    // Making Informator the default clears the default on the Reading tab, so only
                    // one default remains.
                    informator.IsDefault = true;
                    Assert.False(Find<ToolBarConfigControl>(settings, "toolBarConfigControlReading").IsDefault);

                    // Použiť saves, but it keeps the window open.
                    Find<Button>(settings, "btnApply").PerformClick();
                    Assert.True(settings.Visible);
                }
            }

            ToolBarButtonCollection tabs = Config.Load(File).AttendanceConfig.ToolBarCollection;
            ToolBarButton saved = tabs.GetItem(ToolBarButton.Type.Informator);
            Assert.True(saved.Visible);
            Assert.Equal(Keys.F5, saved.ShortCut);
            Assert.Same(saved, tabs.Single(t => t.IsDefault));
            // The saved tabs must already be in ascending Order.
            Assert.Equal(tabs.Select(t => t.Order).OrderBy(o => o), tabs.Select(t => t.Order));
        }
    }
}
