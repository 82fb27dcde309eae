/*
 * Drives the terminal settings window: on load it reads the stored configuration, may ask for a
 * password, binds four property grids to the general, canteen ordering, canteen releasing and
 * attendance sections, and points the toolbar editors at buttons from the attendance toolbar
 * collection. Tree node texts are two-way bound to those buttons' names, and every change is
 * announced as "SelectedTextNode" so the group box caption re-reads the selected node. Save writes
 * the configuration only when a marked tab was visited or the window was moved or resized, and
 * restarts the manager and main display when a manager was passed in. The information tab shows
 * local database counts and timestamps and starts exports, imports, deletions and shutdown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Reflection;
using System.Threading;

using Tools.Windows.Forms;
using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE;
using System.Collections.Generic;
using System.Diagnostics;
using ZENVEREN.Classes.Midelin;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;

namespace ZENVEREN.Forms
{
    /// <summary>
    /// Triedy pre okno nastavenia terminálu.
    /// </summary>
    public partial class Settings : Form, INotifyPropertyChanged
    {
        #region Global members

        /// <summary>
        /// Zobrazená konfigurácia.
        /// </summary>
        private Config config;

        /// <summary>
        /// Manažér na zobrazenie dát.
        /// </summary>
        private Manager manager;

        /// <summary>
        /// Boli zmeny nastavení?
        /// </summary>
        private bool settingsWasChange;

        /// <summary>
        /// Shown in place of any timestamp equal to DateTime.MinValue and any database value
        /// returned as an empty string in RefreshInformation.
        /// </summary>
        string unknow		= "Neznáme";
        /// <summary>
        /// Written into the labels while an export or import call runs; the RefreshInformation call
        /// that follows always replaces it.
        /// </summary>
        string actualising	= "Aktualizujem";

        /// <summary>
        /// Raised only with the name "SelectedTextNode", by every node text setter and by
        /// treeView1_AfterSelect, so the binding on grbToolBarSettings.Text re-reads the selected
        /// node's text.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Bound to the caption of grbToolBarSettings in Settings_Load, after the first node has
        /// been selected, so a node is selected when the binding first reads it.
        /// </summary>
        public string SelectedTextNode 
        { 
            get { return this.treeView1.SelectedNode.Text; }
            set 
            { 
            
            }
        }

        /// <summary>
        /// First group node under the "Snímania" node (Nodes[0].Nodes[0]), bound in Settings_Load
        /// to the Name of group 0 in the Reading button's ToolBarButtonCollection; renaming the
        /// group renames this node.
        /// </summary>
        public string Node1Text1
        {
            get { return this.treeView1.Nodes[0].Nodes[0].Text; }
            set {
                this.treeView1.Nodes[0].Nodes[0].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Second group node (Nodes[0].Nodes[1]), bound to the Name of group 1.
        /// </summary>
        public string Node1Text2
        { 
            get { return this.treeView1.Nodes[0].Nodes[1].Text; }
            set
            {
                this.treeView1.Nodes[0].Nodes[1].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Third group node (Nodes[0].Nodes[2]), bound to the Name of group 2.
        /// </summary>
        public string Node1Text3
        { 
            get { return this.treeView1.Nodes[0].Nodes[2].Text; }
            set 
            {
                this.treeView1.Nodes[0].Nodes[2].Text = value; 
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Fourth group node (Nodes[0].Nodes[3]), bound to the Name of group 3.
        /// </summary>
        public string Node1Text4
        { 
            get { return this.treeView1.Nodes[0].Nodes[3].Text; }
            set 
            {
                this.treeView1.Nodes[0].Nodes[3].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// NodeText1 to NodeText6 address top-level nodes by position 0 to 5, so their bindings in
        /// Settings_Load only match the right buttons while the designer keeps the order Snímania,
        /// ordering, releasing, Informátor, Dochádzka, Nastavenia.
        /// </summary>
        public string NodeText1
        { 
            get { return this.treeView1.Nodes[0].Text; }
            set
            {
                this.treeView1.Nodes[0].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Top-level node 1, bound to the canteen ordering button's Name.
        /// </summary>
        public string NodeText2
        { 
            get { return this.treeView1.Nodes[1].Text; }
            set 
            {
                this.treeView1.Nodes[1].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Top-level node 2, bound to the canteen releasing button's Name.
        /// </summary>
        public string NodeText3
        { 
            get { return this.treeView1.Nodes[2].Text; }
            set 
            {
                this.treeView1.Nodes[2].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Top-level node 3, bound to the Informator button's Name.
        /// </summary>
        public string NodeText4
        { 
            get { return this.treeView1.Nodes[3].Text; }
            set
            {
                this.treeView1.Nodes[3].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Top-level node 4, bound to the Attendance button's Name.
        /// </summary>
        public string NodeText5
        { 
            get { return this.treeView1.Nodes[4].Text; }
            set
            {
                this.treeView1.Nodes[4].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// Top-level node 5, bound to the Settings button's Name.
        /// </summary>
        public string NodeText6
        { 
            get { return this.treeView1.Nodes[5].Text; }
            set
            {
                this.treeView1.Nodes[5].Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));
            }
        }

        /// <summary>
        /// The six editors whose default flag is kept exclusive by CheckDefaultChanged;
        /// toolBarConfigControlButtons is not among them, so group buttons never take part in that
        /// rule.
        /// </summary>
        List<ToolBarConfigControl> toolbars = new List<ToolBarConfigControl>();
        #endregion

        #region Constructors

        /// <summary>
        /// Konštruktor pre spustenie GUI.
        /// </summary>
        public Settings()
        {
            // With no manager, Settings_Load asks for the password and Save restarts nothing.
            this.InitializeComponent();
        }

        /// <summary>
        /// Konštruktor pre spustenie GUI s manažérom.
        /// </summary>
        /// <param name="man"></param>
        public Settings(Manager man)
        {
            this.InitializeComponent();
            // A non-null manager skips the password dialog in Settings_Load and makes Save restart
            // the manager and the main display after writing.
            this.manager = man;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Zobrazenie okna.
        /// </summary>
        private void Settings_Load(object sender, EventArgs e)
        {
            // Reset on every load; only InfoTab_SelectedIndexChanged sets it again, and Save and
            // btnOk_Click read it.
            this.settingsWasChange = false;

            // A freshly loaded configuration; the grids edit this instance directly, so edits stay
            // in memory until Save writes them.
            this.config = ZENVEREN.ConfigEPTE.Config.Load();
            this.config.Refresh();
            this.config.AttendanceConfig.Refresh();

            // Only a standalone window asks for the password. Cancel closes the window. Any other
            // result besides OK also closes the window before the grids are bound.
            if (this.manager == null)
            {
                // The dialog receives the configuration just loaded, before any grid is bound to
                // it.
                PasswordWin passwordDialog = new PasswordWin(this.config);

                DialogResult dr = passwordDialog.ShowDialog();
                if (dr == DialogResult.Cancel)
                {
                    this.Close();
                    return;
                }
                else if (dr != DialogResult.OK)
                {
                    this.Close();
                    return;
                }
            }
            // Each section is bound to its grid first and refreshed after binding, for the
            // general, canteen ordering, canteen releasing and attendance sections in turn.
            this.propertyGrid1.SelectedObject = this.config;
            this.config.Refresh();
            this.propertyGridEat.SelectedObject = this.config.EatConfig;
            this.config.EatConfig.Refresh();
            this.propertyGridEatReleasing.SelectedObject = this.config.EatReleasingConfig;
            this.config.EatReleasingConfig.Refresh();
            this.propertyGridAttendance.SelectedObject = this.config.AttendanceConfig;
            this.config.AttendanceConfig.Refresh();

            // The identifier and refresh interval are edited in plain text boxes, not in a grid;
            // Save copies them back, parsing the interval as whole seconds.
            this.txtIdentifier.Text = this.config.EatConfig.TerminalIdentifier;
            // Shown as an integer number of seconds; per the tooltip, 0 turns automatic settings
            // refresh off.
            this.txtControlSettingsTime.Text = this.config.EatConfig.ControlSettingsTime.ToString();

            ((Config)this.propertyGrid1.SelectedObject).PropertyGrid = this.propertyGrid1;
            ((EatConfig)this.propertyGridEat.SelectedObject).PropertyGrid = this.propertyGridEat;
            ((EatReleasingConfig)this.propertyGridEatReleasing.SelectedObject).PropertyGrid = this.propertyGridEatReleasing;
            ((AttendanceConfig)this.propertyGridAttendance.SelectedObject).PropertyGrid = this.propertyGridAttendance;

            // Needs this.config to be set, because it reads the Style timestamps.
            this.RefreshInformation();

            // Nastavenie veľkosti a polohy okna
            this.Location   = this.config.ConfigFormLocation;
            // Restores the geometry written by Save; Save compares these same values to tell
            // whether the window was moved or resized.
            this.Size       = this.config.ConfigFormSize;

            // Each editor is given the button of its type from the attendance ToolBarCollection;
            // the Reading button's Setting holds a ToolBarButtonCollection of groups.
            this.toolBarConfigControlReading.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading));
            this.toolBarConfigControlAttendance.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance));
            this.toolBarConfigControlSettings.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Settings));
            this.toolBarConfigControlInformator.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator));

            // The shared group editor starts on group 0; treeView1_AfterSelect points it at
            // another group when one of the group nodes is chosen.
            this.toolBarConfigControlButtons.SetToolBarButton(((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0]);
            this.toolBarConfigControlEat.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.EatOrdering));
            this.toolBarConfigControlEatReleasing.SetToolBarButton(this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.EatReleasing));

            // Selecting the first node raises AfterSelect, which brings the Reading editor
            // forward, bolds the node and announces SelectedTextNode before the caption binding
            // below is added.
            this.treeView1.SelectedNode = this.treeView1.Nodes[0];

            // Cleared first so each form property ends up with exactly one binding.
            this.DataBindings.Clear();
            // Two-way bindings: a change to a button's Name is pushed into NodeTextN, whose setter
            // renames the tree node and announces SelectedTextNode.
            this.DataBindings.Add("NodeText1", this.toolBarConfigControlReading.ToolBarButton, "Name");
            this.DataBindings.Add("NodeText2", this.toolBarConfigControlEat.ToolBarButton, "Name");
            this.DataBindings.Add("NodeText3", this.toolBarConfigControlEatReleasing.ToolBarButton, "Name");
            this.DataBindings.Add("NodeText4", this.toolBarConfigControlInformator.ToolBarButton, "Name");
            this.DataBindings.Add("NodeText5", this.toolBarConfigControlAttendance.ToolBarButton, "Name");
            this.DataBindings.Add("NodeText6", this.toolBarConfigControlSettings.ToolBarButton, "Name");

            // Group nodes bind to items 0 to 3 of the Reading button's collection, so that
            // collection must hold at least four items or the indexing fails.
            this.DataBindings.Add("Node1Text1", ((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0], "Name");
            this.DataBindings.Add("Node1Text2", ((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[1], "Name");
            this.DataBindings.Add("Node1Text3", ((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[2], "Name");
            this.DataBindings.Add("Node1Text4", ((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[3], "Name");

            grbToolBarSettings.DataBindings.Clear();
            // Follows SelectedTextNode, so the group box title shows the selected node's text
            // whenever PropertyChanged names that property.
            grbToolBarSettings.DataBindings.Add("Text", this, "SelectedTextNode");

            // Filled only while the list is empty, so DefaultChanged is subscribed once per
            // control even if this handler runs again.
            if (toolbars.Count == 0)
            {
                toolbars.Add(this.toolBarConfigControlReading);
                toolbars.Add(this.toolBarConfigControlAttendance);
                toolbars.Add(this.toolBarConfigControlSettings);
                toolbars.Add(this.toolBarConfigControlInformator);
                toolbars.Add(this.toolBarConfigControlEat);
                toolbars.Add(this.toolBarConfigControlEatReleasing);

                foreach (ToolBarConfigControl tmp in toolbars)
                {
                    // Every DefaultChanged goes through item_DefaultChanged to
                    // CheckDefaultChanged, which keeps a single default.
                    tmp.DefaultChanged += new EventHandler(item_DefaultChanged);
                }
            }
        }
        
        /// <summary>
        /// Passes the raising control on to CheckDefaultChanged.
        /// </summary>
        void item_DefaultChanged(object sender, EventArgs e)
        {
            CheckDefaultChanged(sender);
        }

        /// <summary>
        /// Keeps at most one default toolbar: when the sending control reports IsDefault, every
        /// other control in toolbars is cleared. For example, marking Attendance as default clears
        /// Reading, Settings, Informator, Eat and EatReleasing.
        /// </summary>
        public void CheckDefaultChanged(object sender)
        {
            ToolBarConfigControl selectedToobarConfig = sender as ToolBarConfigControl;
            // When a control stops being default nothing else changes, so it is possible to end up
            // with no default at all.
            if (!selectedToobarConfig.IsDefault)
                return;
            foreach (ToolBarConfigControl toolbar in toolbars)
            {
                if (selectedToobarConfig != null)
                {
                    if (selectedToobarConfig == toolbar)
                    {
                    }
                    else
                    {
                        // Both the control and its ToolBarButton are cleared, so the on-screen
                        // state and the configuration that Save writes stay the same.
                        toolbar.IsDefault = false;
                        toolbar.ToolBarButton.IsDefault = false;
                    }
                }
            }
        }

        /// <summary>
        /// Zmena záložky.
        /// </summary>
        private void InfoTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // Database counts and timestamps are read again on every tab change.
            this.RefreshInformation();

            // Only the general, toolbar and canteen tabs mark the settings as changed; visiting
            // the information or attendance tab does not set the flag.
            if (((TabControl)sender).SelectedTab == this.tabSettings)
            {
                this.settingsWasChange = true;
            }
			else if (((TabControl)sender).SelectedTab == this.tabButtons)
			{
				this.settingsWasChange = true;
			}
            else if (((TabControl)sender).SelectedTab == this.tabEatSetting)
            {
                this.settingsWasChange = true;
            }
        }

        /// <summary>
        /// Obnovenie všetkých informácií.
        /// </summary>
        public void RefreshInformation()
        {
            // Enabled first and disabled at the end if the local database is not initialized, so
            // the group always reflects the current state.
            this.grbDatabase.Enabled = true;

            // A timestamp that was never set equals DateTime.MinValue; both sides are formatted
            // with ToString in the same culture, so the comparison replaces it with the unknown
            // text.
            this.lblLastCardsImport.Text = this.config.Style.LastCardsImport.ToString();
            if (this.lblLastCardsImport.Text == DateTime.MinValue.ToString())
                this.lblLastCardsImport.Text = this.unknow;

            this.lblLastRecordsExport.Text = this.config.Style.LastRecordsExport.ToString();
            if (this.lblLastRecordsExport.Text == DateTime.MinValue.ToString())
                this.lblLastRecordsExport.Text = this.unknow;

            // The local database returns counts and the version as strings, and an empty string is
            // shown as unknown.
            this.lblCountOfUsers.Text = Manager.SqlCe.GetCardsCount();
            if (this.lblCountOfUsers.Text == "")
                this.lblCountOfUsers.Text = this.unknow;

            this.lblDatabaseVersion.Text = Manager.SqlCe.GetDatabaseVersion();
            if (this.lblDatabaseVersion.Text == "")
                this.lblDatabaseVersion.Text = this.unknow;

            this.lblCountOfNoExporting.Text = Manager.SqlCe.GetRecordsCount();
            if (this.lblCountOfNoExporting.Text == "")
                this.lblCountOfNoExporting.Text = this.unknow;

            // Builds Major.Minor.Build.Revision of the running assembly, for example 1.2.3.4.
            this.lblTerminalVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();

            // With no initialized local database, the export, import and delete buttons cannot be
            // used.
            if (!Manager.SqlCe.Initialized)
                this.grbDatabase.Enabled = false;
        }

        /// <summary>
        /// Potvrdenie okna (Ok) - uloženie nastavení a zatvorenie okna.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Save catches its own exceptions, so the window closes even when saving fails.
            this.Save();

            // The result is set only when a marked tab was visited; otherwise it is left unset
            // here.
            if (this.settingsWasChange)
                this.DialogResult = DialogResult.OK;

            this.Close();
        }

        /// <summary>
        /// Zahodenie zmien v okne (Storno).
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling Save; grid edits that Apply has not saved are lost with the
            // in-memory configuration.
            this.Close();
        }

        /// <summary>
        /// Prijatie zmien bez uzatvárania okna (Použiť).
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            // Saves like Ok but keeps the window open.
            this.Save();
        }

        /// <summary>
        /// Writes the edited configuration and then always saves Style; any exception is reported
        /// in a dialog rather than thrown to the caller.
        /// </summary>
        public void Save()
        {
            try
            {

                // Any one of these is enough, for example visiting the toolbar tab, or moving the
                // window by a single pixel.
                if (this.settingsWasChange ||
                    this.Location   != this.config.ConfigFormLocation ||
                    this.Size       != this.config.ConfigFormSize)
                {
                    // The grid's SelectedObject is the same object bound in Settings_Load, now
                    // holding the user's edits.
                    this.config = ((Config)this.propertyGrid1.SelectedObject);
                    this.config.ConfigFormSize = this.Size;
                    this.config.ConfigFormLocation = this.Location;
                    // The collection is sorted before it is written.
                    this.config.AttendanceConfig.ToolBarCollection.Sort();

                    this.config.EatConfig.TerminalIdentifier = this.txtIdentifier.Text;

                    // Non-numeric text is stored as 0: "30" gives 30, while "abc" gives 0, which
                    // turns automatic refresh off.
                    int seconds = 0;
                    if (!Int32.TryParse(this.txtControlSettingsTime.Text, out seconds))
                        seconds = 0;

                    this.config.EatConfig.ControlSettingsTime = seconds;

                    // Written before the main window saves its style and before any restart.
                    this.config.Save();
                    // The main window may be absent when the settings window runs standalone.
                    if (Manager.MainWindow != null)
                       Manager.MainWindow.SaveStyle();

                    // Hands the saved configuration back to whoever opened the window.
                    this.Tag = this.config;

                    if (this.manager != null)
                    {
                        // Only a window opened with a manager restarts the manager and then the
                        // main display.
                        this.manager.RestartManager();
                        Manager.MainWindow.RestartDisplay();
                    }
                }

                // Runs on every Save, even when nothing else changed, so export and import
                // timestamps are stored.
                this.config.Style.Save();
            }
            catch (Exception exc)
            {
                // The same dialog reports errors for export, import and the keyboard launch.
                Microsoft.NetEnterpriseServers.ExceptionMessageBox box = new Microsoft.NetEnterpriseServers.ExceptionMessageBox(exc);
                box.Show(null);
            }
        }

        /// <summary>
        /// Vypnutie terminálu a aplikácie.
        /// </summary>
        private void btnTurnOff_Click(object sender, EventArgs e)
        {
            // Closes the window first, then stops the connection test thread, and asks the main
            // window to turn off only when a manager was supplied.
            if (MessageBox.Show("Naozaj chcete vypnúť terminál?", "Vypnúť terminál", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Close(); // uzavreme okno

                try
                {
                    // The thread reference may be null, in which case there is nothing to abort.
                    Thread connectionTest = GlobalMidelin.ThrConnectionTest;
                    if (connectionTest != null)
                        connectionTest.Abort();
                }
                catch (Exception ex){
                    // Errors from stopping the thread are only traced, so shutdown goes on.
                    Tools.TraceS.Trace.TraceData(TraceEventType.Error, 0, ex);
                }

                if (this.manager != null)
                    Manager.MainWindow.TurnOff(); // manažér sa zatvorí a vypne aj terminál
            }
        }

        /// <summary>
        /// Vymazanie všetkých zamestnaneckých kariet z lokálnej databázy.
        /// </summary>
        private void btnDeleteUsers_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Naozaj chcete vymazať všetky zamestnanecké karty?", "Vymazať zamestnanecké karty", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Deletes only after Yes, but the information is refreshed either way.
                Manager.SqlCe.DeleteAllCards(); // vymazanie kariet z databázy
            }

            this.RefreshInformation();
        }

        /// <summary>
        /// Vymazanie všetkých snímaní z lokálnej databázy.
        /// </summary>
        private void btnDeleteRecords_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Naozaj chcete vymazať všetky snímania?", "Vymazať snímania", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Deletes only after Yes; the records count is refreshed afterwards in every case.
                Manager.SqlCe.DeleteAllRecords(); // vymazanie snímaní z databázy
            }

            this.RefreshInformation();
        }

        /// <summary>
        /// Exportovanie snímaní do centrálnej databázy.
        /// </summary>
        private void btnExportRecords_Click(object sender, EventArgs e)
        {
            try
            {
                // Repainting shows the placeholder text before the export call is made.
                this.lblCountOfNoExporting.Text = this.actualising;
                this.lblLastRecordsExport.Text = this.actualising;
                this.Refresh();

                // Without a transfer manager nothing is exported, but the timestamp is still
                // reloaded.
                if (GlobalEP.TMan != null)
                    GlobalEP.TMan.ExportRecordsNow();

                // Takes the export time from a freshly loaded Style, so the in-memory Style
                // matches what the export stored.
                this.config.Style.LastRecordsExport = Style.Load().LastRecordsExport;
            }
            catch (Exception exc)
            {
                Microsoft.NetEnterpriseServers.ExceptionMessageBox box = new Microsoft.NetEnterpriseServers.ExceptionMessageBox(exc);
                box.Show(null);
            }

            // Runs after the try/catch, so the placeholders are replaced even when the export
            // failed.
            this.RefreshInformation();
        }

        /// <summary>
        /// Aktualizácia užívateľov v databáze z centrálnej databázy.
        /// </summary>
        private void btnActualizeUsers_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblCountOfUsers.Text = this.actualising;
                this.lblLastCardsImport.Text = this.actualising;
                this.Refresh();

                // Without a transfer manager nothing is imported, but the import time is still
                // reloaded from a fresh Style.
                if (GlobalEP.TMan != null)
                    GlobalEP.TMan.ImportCardsNow();

                this.config.Style.LastCardsImport = Style.Load().LastCardsImport;
            }
            catch (Exception exc)
            {
                Microsoft.NetEnterpriseServers.ExceptionMessageBox box = new Microsoft.NetEnterpriseServers.ExceptionMessageBox(exc);
                box.Show(null);
            }

            // Replaces the placeholders whether or not the import succeeded.
            this.RefreshInformation();
        }

        /// <summary>
        /// Zobrazenie klávesnice.
        /// </summary>
        private void btnKeyboard_Click(object sender, EventArgs e)
        {
            try
            {
                // The inner catch wraps the failure in a message naming the configured path, and
                // the outer catch shows it.
                try
                {
                    System.Diagnostics.Process.Start(this.config.KeyboardOnScreenPath);
                }
                catch (Exception exc)
                {
                    throw new Exception("Nepodarilo sa spustiť klávesnicu On Screen Keyboard pomocou súboru " + this.config.KeyboardOnScreenPath, exc);
                }
            }
            catch (Exception exc)
            {
                Microsoft.NetEnterpriseServers.ExceptionMessageBox box = new Microsoft.NetEnterpriseServers.ExceptionMessageBox(exc);
                box.Show(null);
            }
        }


        /// <summary>
        /// Announces the caption change, bolds only the selected node among the top two levels, and
        /// brings forward the editor that matches the node's Name.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("SelectedTextNode"));

            // Nothing more is done when the selection is cleared.
            if (this.treeView1.SelectedNode == null)
                return;

            // Fonts are reset on top-level nodes and their direct children only, which covers
            // every node the designer creates.
            foreach (TreeNode node in this.treeView1.Nodes)
            {
                node.NodeFont = new Font(this.Font, FontStyle.Regular);
                if (node.Nodes.Count > 0)
                {
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        subNode.NodeFont = new Font(this.Font, FontStyle.Regular);
                    }
                }
            }

            this.treeView1.SelectedNode.NodeFont = new Font(this.Font, FontStyle.Bold);
            // Reassigning the same text makes the tree measure the node again after the switch to
            // a bold font.
            this.treeView1.SelectedNode.Text = this.treeView1.SelectedNode.Text;

            // Names are those set in the designer, including "nodReadind", and must match exactly.
            if (this.treeView1.SelectedNode.Name == "nodReadind")
            {
                this.toolBarConfigControlReading.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodAttendance")
            {
                this.toolBarConfigControlAttendance.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodSettings")
            {
                this.toolBarConfigControlSettings.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodInformator")
            {
                this.toolBarConfigControlInformator.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodEat")
            {
                this.toolBarConfigControlEat.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodEatReleasing")
            {
                this.toolBarConfigControlEatReleasing.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodGroup1")
            {
                // All four groups share one editor: group N uses index N-1 (nodGroup3 uses index
                // 2), loading the group's ButtonCollection from its Setting and then the group
                // button itself.
                this.toolBarConfigControlButtons.CpecFunctionsButtons.SetCollection((ButtonCollection)((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0].Setting, false);
                this.toolBarConfigControlButtons.SetToolBarButton(((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0]);
                this.toolBarConfigControlButtons.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodGroup2")
            {
                this.toolBarConfigControlButtons.CpecFunctionsButtons.SetCollection((ButtonCollection)((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[1].Setting, false);
                this.toolBarConfigControlButtons.SetToolBarButton(((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[1]);
                this.toolBarConfigControlButtons.BringToFront();
            }
            else if (this.treeView1.SelectedNode.Name == "nodGroup3")
            {
                this.toolBarConfigControlButtons.CpecFunctionsButtons.SetCollection((ButtonCollection)((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[2].Setting, false);
                this.toolBarConfigControlButtons.SetToolBarButton(((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[2]);
                this.toolBarConfigControlButtons.BringToFront();
            }

            else if (this.treeView1.SelectedNode.Name == "nodGroup4")
            {
                this.toolBarConfigControlButtons.CpecFunctionsButtons.SetCollection((ButtonCollection)((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[3].Setting, false);
                this.toolBarConfigControlButtons.SetToolBarButton(((ToolBarButtonCollection)this.config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[3]);
                this.toolBarConfigControlButtons.BringToFront();
            }
        }

        #endregion

        /// <summary>
        /// Opens the SQL connection settings dialog modally on the canteen configuration's
        /// parameters; its result is not checked.
        /// </summary>
        private void btnSettingMidelinDataContext_Click(object sender, EventArgs e)
        {
            SettingMidelinDataContext settingMidelinDataContext = new SettingMidelinDataContext(this.config.EatConfig.ParametersMidelinDataContext);
            settingMidelinDataContext.ShowDialog();
        }

        /// <summary>
        /// Opens the ODBC connection settings dialog modally on the canteen configuration's
        /// parameters; its result is not checked.
        /// </summary>
        private void btnSettingJedalenTools_Click(object sender, EventArgs e)
        {
            SettingODBCDataContext settingODBCDataContext = new SettingODBCDataContext(this.config.EatConfig.ParametersODBCDataContext);
            settingODBCDataContext.ShowDialog();
        }

        /// <summary>
        /// Keeps at most 10 characters: a 12-character entry keeps its first 10, and the user is
        /// told. Save then stores the text as it is.
        /// </summary>
        private void txtIdentifier_Leave(object sender, EventArgs e)
        {
            if (this.txtIdentifier.Text.Length > 10)
            {
                this.txtIdentifier.Text = this.txtIdentifier.Text.Substring(0, 10);
                MessageBox.Show("Maximálna dĺžka identifikátora terminálu je 10 znakov! Identifikátor bol skrátený.");
            }
        }

        /// <summary>
        /// Non-numeric text is reset to "0" with a message; nothing is stored here because Save
        /// parses the text again.
        /// </summary>
        private void txtControlSettingsTime_Leave(object sender, EventArgs e)
        {
            int seconds = 0;
            if (!Int32.TryParse(this.txtControlSettingsTime.Text, out seconds))
            {
                this.txtControlSettingsTime.Text = "0";
                MessageBox.Show("Interval musí byť číselného formátu.");
            }
        }
    }
}
