/*
 * A settings editor for one shared configuration object, laid out as a tree on the left and a
 * property grid on the right. On Load, LoadForm restores the saved size and position and registers
 * property-grid type providers. It then looks up the fixed category nodes and fills them with one
 * node per task, device and activity. Each item node's Name is its Id as text, and the selection,
 * delete and run handlers parse it back to find the object to show or change. Closing runs the
 * restart check and, only after OK has set the save flag, validates and persists the
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;


using ExceptionMessageBox = Microsoft.NetEnterpriseServers.ExceptionMessageBox;
using DataTransfer.Classes.Global;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Devices.Bus485;

namespace DataTransfer.Forms.Config
{
    public class Config : Form
    {
        /// <summary>
        /// Wraps the static field, so every Config form instance reads and writes the same object,
        /// and constructing a second form replaces the first one's settings.
        /// </summary>
        public DataTransfer.Classes.Global.Config ConfigSettings
        {
            get { return Config.configSettings; }
            set { Config.configSettings = value; }
        }

        // treenode
        TreeNode nodeTasks;
        TreeNode nodeDevices;
        TreeNode nodeDatabases;
        TreeNode nodeActivities;
        TreeNode nodeServer;

        // konfiguracia
        static DataTransfer.Classes.Global.Config configSettings;
        /// <summary>
        /// Set to true only by Save (the OK button) and to false by CancelForm. Config_FormClosing
        /// reads it to decide whether to persist, so closing from the title bar uses the last
        /// value, which starts as false.
        /// </summary>
        bool save;

        // konstruktor
        public Config(DataTransfer.Classes.Global.Config config)
        {
            // A failure here is shown in a message box and swallowed, so the form can still be
            // returned with a partly built layout.
            try
            {
                ConfigSettings = config;
                InitializeComponent();
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // nacita formular a jeho obsah zo suboru
        private void LoadForm()
        {
            // The stored size and location are applied only when a value exists; otherwise the
            // designer size stays in place.
            if (ConfigSettings != null && ConfigSettings.ConfigFormSize != null)
                this.Size = (Size)this.ConfigSettings.ConfigFormSize;
            if (ConfigSettings != null && ConfigSettings.ConfigFormLocation != null)
                this.Location = (Point)this.ConfigSettings.ConfigFormLocation;

            //inicializacia DynamicObjectController
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Device)), typeof(Device));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Task)), typeof(Task));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Task)), typeof(Activity));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Reader)), typeof(Reader));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Bus485Device)), typeof(Bus485Device));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Bus485DeviceActivity)), typeof(Bus485DeviceActivity));
            TypeDescriptor.AddProvider(new ExpandablePropertiesTypeDescriptionProvider(typeof(Bus485Config)), typeof(Bus485Config));
 

            //nacitanienodov
            nodeDevices = trvVie.Nodes[0].Nodes["nodDevices"];
            nodeTasks = trvVie.Nodes[0].Nodes["nodTasks"];
            nodeDatabases = trvVie.Nodes[0].Nodes["nodDatabases"];

            nodeActivities = trvVie.Nodes[0].Nodes["nodActivities"];
            nodeServer = trvVie.Nodes[0].Nodes["nodServer"];


            // Needs the category nodes assigned above, because each AddNode method adds under one
            // of them.
            LoadTreeView();

            // prgProperty_MouseUp and prgProperty_MouseRightClick are subscribed here, in code,
            // while the grid's PropertyValueChanged handler is wired in InitializeComponent.
            this.prgProperty.MouseUp += new MouseEventHandler(this.prgProperty_MouseUp);
            this.prgProperty.MouseRightClick += new Tools.Windows.Forms.PropertyGrid.MouseRightClickHandler(this.prgProperty_MouseRightClick);
        }

        private void prgProperty_MouseRightClick(object sender, GridItem item, MouseEventArgs e)
        {
        }

        private void prgProperty_MouseUp(object sender, MouseEventArgs e)
        {
        }

        // doplni treeview
        private void LoadTreeView()
        {
            try
            {
                // load task node
                foreach (Classes.Global.Task ta in ConfigSettings.TaskCollection)
                {
                    AddNodeTask(ta);
                }

                // load device node
                foreach (Classes.Global.Device dev in ConfigSettings.DeviceCollection)
                {
                    // A device that is a WDevice with WClient set gets no node, so it cannot be
                    // selected or edited here. It still stays in DeviceCollection.
                    if (!(dev.DeviceType == DeviceType.WDevice && dev.WClient))
                        AddNodeDevice(dev);
                }

                // load activity node
                foreach (Classes.Global.Activity act in ConfigSettings.ActivityCollection)
                {
                    AddNodeActivity(act);
                }
                // Selecting the root raises BeforeSelect, which falls to its last branch and
                // clears the grid. If an item fails to load, the error is shown and the nodes
                // added before it remain.
                this.trvVie.ExpandAll();

                this.trvVie.SelectedNode = this.trvVie.Nodes[0];
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // prida zariazenie do stromu
        TreeNode AddNodeDevice(Classes.Global.Device dev)
        {
            // Stays null if the subscription or the node insertion throws, so callers such as
            // NewDevice may receive null.
            TreeNode ret = null;
            try
            {
                // Each call adds one more subscription to this device's DeviceTypeChanged event.
                dev.DeviceTypeChanged += new Device.DeviceTypeChangedHandler(dev_DeviceTypeChanged);

                // CheckPointDB devices go under Databases with mnuDatabase and never get a
                // settings child. All other device types go under Devices with mnuDevice and may
                // get one.
                if( dev.DeviceType != DeviceType.CheckPointDB)
                {
                    ret = nodeDevices.Nodes.Add(dev.Id.ToString(), dev.Name);
                    DeAttachSettings(dev, ret);
                    ret.ContextMenuStrip = mnuDevice;
                }
                else
                {
                    ret = nodeDatabases.Nodes.Add(dev.Id.ToString(), dev.Name);
                    ret.ContextMenuStrip = mnuDatabase;
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
            return ret;
        }

        // prida a odstrani DeviceSettings
        void DeAttachSettings(Device device, TreeNode deviceNode)
        {
            try
            {
                if (deviceNode.Nodes.Count == 0 && device.DeviceSetting != null)
                {
                    // The child's Name is the device Id, the same as its parent's, which lets the
                    // grandchild branch of trvVie_BeforeSelect find the device with one parse.
                    TreeNode set = deviceNode.Nodes.Add(device.Id.ToString(), "Nastavenia");
                    deviceNode.Expand();

                    // Prepares the settings object before its node can be selected.
                    device.SetReadersToDeviceSettings();
                    device.SetDefaultValueProperty();
                    set.ContextMenu = device.ContextMenu;
                }
                else if (deviceNode.Nodes.Count > 0 && device.DeviceSetting == null)
                {
                    deviceNode.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // akcia po zmene typu zariadenia
        void dev_DeviceTypeChanged(DeviceType oldValue, DeviceType newValue, Device device)
        {
            // Uses the selected node as the device's node. This relies on the type being changed
            // in the grid while that device's node is the selected one.
            DeAttachSettings(device, this.trvVie.SelectedNode);
        }

        // prida ulohu do stromu
        TreeNode AddNodeTask(Classes.Global.Task task)
        {
            TreeNode ret = nodeTasks.Nodes.Add(task.Id.ToString(), task.Name);
            // Task nodes get mnuJoin, which offers delete and run.
            ret.ContextMenuStrip = mnuJoin;
            return ret;
        }

        // prida aktivitu do stromu
        TreeNode AddNodeActivity(Activity activity)
        {
            TreeNode ret = nodeActivities.Nodes.Add(activity.Id.ToString(), activity.Name);
            ret.ContextMenuStrip = mnuActivity;
            return ret;
        }

        // Akcie obsluzne v komponentoch
        // *******************************************************************************
        void CancelForm()
        {
            // Close raises FormClosing, where the flag decides whether anything is persisted.
            save = false;
            Close();
        }

        void Save()
        {
            save = true;
            Close();
        }

        // *******************************************************************************

        // potvrdi zmeny v konfiguraku
        private void Config_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                DialogResult mbRestart = ConfigSettings.ControlRestartEECPDevice();
                if (mbRestart == DialogResult.Cancel) 
                {
                    e.Cancel = true;
                    return;

                }
                if (save)
                {
                    DialogResult mb = ConfigSettings.ControlSettings();
                    if (mb == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        // The flag is reset so that a later title-bar close does not save.
                        save = false;
                        return;
                    }

                    //store size && location of form
                    ConfigSettings.ConfigFormSize = this.Size;
                    ConfigSettings.ConfigFormLocation = this.Location;

                    ConfigSettings.Save();
                    // The caller can read the saved configuration from Tag once DialogResult is
                    // OK.
                    this.Tag = ConfigSettings;
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // pridanie device
        private void AddDevice()
        {
            NewDevice(false);
        }

        private void AddDatabase()
        {
            NewDevice(true);
        }

        private void NewDevice(bool database)
        {
            try
            {
                Classes.Global.Device dev = new Classes.Global.Device();
                // Setting the type to CheckPointDB before the node is created makes AddNodeDevice
                // place it under Databases.
                if (database)
                {
                    dev.DeviceType = DeviceType.CheckPointDB;
                    dev.ConnectionType = ConnectionType.Database;
                    
                }
                ConfigSettings.DeviceCollection.Add(dev, true);
                // The name is built after Add and reads dev.Id at that point. For example, Id 5
                // gives "Zariadenie 5".
                dev.Name = "Zariadenie " + dev.Id;
                // Changing SelectedNode raises BeforeSelect, which loads the new device into the
                // grid.
                trvVie.SelectedNode = AddNodeDevice(dev);
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // pridanie tasku
        private void NewTask()
        {
            try
            {
                Classes.Global.Task ta = new Classes.Global.Task(ConfigSettings.DeviceCollection);

                ConfigSettings.TaskCollection.Add(ta, true);
                // Named after Add in the same way as devices, from the Id held at that point.
                ta.Name = "Úloha " + ta.Id;
                trvVie.SelectedNode = AddNodeTask(ta);
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // pridanie aktivity
        private void NewActivity()
        {
            try
            {
                Activity ac = new Activity(ConfigSettings.DeviceCollection);

                ConfigSettings.ActivityCollection.Add(ac, true);
                ac.Name = "Aktivita " + ac.Id;
                trvVie.SelectedNode = AddNodeActivity(ac);
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // zmazanie device
        private void DeleteDevice()
        {
            try
            {
                // Both the device menu and the database menu call this. If the selected node is
                // not an item node, for example a category named "nodDevices", Parse throws and
                // the error is shown with nothing removed.
                int id = System.Int32.Parse(trvVie.SelectedNode.Name);
                Classes.Global.Device dev = ConfigSettings.DeviceCollection.GetDevice(id);
                // The object is removed from the collection before its node, so if the removal
                // throws, the node stays.
                ConfigSettings.DeviceCollection.Remove(dev);
                trvVie.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // zmazanie tasku
        private void DeleteTask()
        {
            try
            {
                int id = System.Int32.Parse(trvVie.SelectedNode.Name);
                ConfigSettings.TaskCollection.Remove(ConfigSettings.TaskCollection.GetTask(id));
                trvVie.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // vykonanie tasku
        private void RunTask()
        {
            try
            {
                int id = System.Int32.Parse(trvVie.SelectedNode.Name);
                ConfigSettings.TaskCollection.GetTask(id).RunTask();
                // Shown only when RunTask returns without throwing; an exception goes to the
                // message box instead.
                MessageBox.Show("Úloha bola úspešne vykonaná.", "Vykonanie úlohy",MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // zmazanie aktivity
        private void DeleteActivity()
        {
            try
            {
                int id = System.Int32.Parse(trvVie.SelectedNode.Name);
                ConfigSettings.ActivityCollection.Remove(ConfigSettings.ActivityCollection.GetActivity(id));
                trvVie.SelectedNode.Remove();
            }
            catch (Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        // event pri zmene vybraneho tree node
        private void trvVie_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Dispatches on where the node sits. For example, a node named "3" under Devices loads
            // device 3, while the root and the category nodes fall to the last branch. If a lookup
            // throws, the error is shown but the selection still proceeds, because e.Cancel is not
            // set.
            try
            {
                //zapnutie nastaveni stroja
                if (e.Node.Parent == nodeDevices || e.Node.Parent == nodeDatabases)
                {
                    int nId = System.Int32.Parse(e.Node.Name);
                    Classes.Global.Device dev = ConfigSettings.DeviceCollection.GetDevice(nId);
                    dev.PropertyGrid = prgProperty;
                    dev.Refresh();
                    // Refreshes the device's Database too when it has one, before the device
                    // becomes the grid's object.
                    if(dev.Database != null)
                        dev.Database.Refresh();
                    prgProperty.SelectedObject = dev;
                }
                else if (e.Node.Parent == nodeTasks)
                {
                    //zapnutie nastaveni tasku
                    int nId = System.Int32.Parse(e.Node.Name);
                    Classes.Global.Task ta = ConfigSettings.TaskCollection.GetTask(nId);
                    ta.PropertyGrid = prgProperty;
                    ta.Refresh();
                    prgProperty.SelectedObject = ta;
                }
                else if (e.Node.Parent == nodeActivities)
                {
                    //zapnutie nastaveni aktivity
                    int nId = Int32.Parse(e.Node.Name);
                    Activity activity = ConfigSettings.ActivityCollection.GetActivity(nId);
                    activity.PropertyGrid = prgProperty;
                    activity.Refresh();
                    prgProperty.SelectedObject = activity;
                }
                else if (e.Node == nodeServer)
                {
                    //zapnutie nastaveni servera
                    ConfigSettings.ServerConfig.PropertyGrid = prgProperty;
                    ConfigSettings.ServerConfig.Refresh();
                    prgProperty.SelectedObject = ConfigSettings.ServerConfig;
                }
                else if (e.Node.Parent != null && e.Node.Parent.Parent != null && e.Node.Parent.Parent == nodeDevices)
                {
                    int nId = Int32.Parse(e.Node.Name);
                    Classes.Global.Device dev = ConfigSettings.DeviceCollection.GetDevice(nId);
                    // The IDynamicAttributeManager interface is looked up by name, and the
                    // settings object is bound to the grid only when it implements it.
                    if (dev.DeviceSetting.GetType().GetInterface("IDynamicAttributeManager") != null)
                    {
                        ((IDynamicAttributeManager)dev.DeviceSetting).PropertyGrid = prgProperty;
                        ((IDynamicAttributeManager)dev.DeviceSetting).Refresh();
                    }
                    dev.SetReadersToDeviceSettings();
                    prgProperty.SelectedObject = dev.DeviceSetting;
                }
                else
                {
                    //pre ine zariadenia -> prazdne
                    prgProperty.SelectedObject = null;
                }

                if (prgProperty.SelectedObject != null)
                {
                    // Runs only when an object is shown, so an empty grid is left alone.
                    prgProperty.ExpandAllGridItems();
                }
            }
            catch(Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        private void trvVie_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void prgProperty_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            //ked sa meni meno add treenode
            if (e.ChangedItem.PropertyDescriptor.Name == "Name")
            {
                trvVie.SelectedNode.Text = e.ChangedItem.Value.ToString();
            }
        }

        void TestComunication()
        {
            try
            {
                // Requires the exact runtime type Device, so derived types and settings objects
                // are skipped without a message. A null SelectedObject throws, and the outer catch
                // shows it.
                if (prgProperty.SelectedObject.GetType() == typeof(Device))
                {
                    Device dev = (Device)prgProperty.SelectedObject;
                    try
                    {
                        if (dev.CanTestDevice())
                        {
                            DialogResult dr = dev.Test();

                            // Yes reports success and No reports failure; any other result shows
                            // nothing.
                            if (dr == DialogResult.Yes)
                                MessageBox.Show("Test prebehol úspešne.", "DataReader");
                            else if (dr == DialogResult.No)
                                MessageBox.Show("Test zlyhal.", "DataReader");
                        }
                        else
                        {
                            MessageBox.Show("Test spojenia zariadenie nepodporuje.", "DataReader");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Wraps the cause in a "Test zlyhal" exception so the box names the failed
                        // test.
                        new ExceptionMessageBox(new Exception("Test zlyhal",ex)).Show(null);
                    }
                }
            }
            catch(Exception ex)
            {
                new ExceptionMessageBox(ex).Show(null);
            }
        }

        private void trvVie_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects the node under the pointer, so context-menu actions that read
            // SelectedNode act on the clicked node. The coordinates in MouseEventArgs are already
            // relative to trvVie.
            if (e.Button != MouseButtons.Right)
                return;
            Point p = new System.Drawing.Point(e.X, e.Y);
            trvVie.PointToClient(p);
            TreeNode node = trvVie.GetNodeAt(p);
            trvVie.SelectedNode = node;
        }

        void TestDatabase()
        {
            // Database entries are Device objects too, so the device test also covers them.
            TestComunication();

        }

        #region Windows Form Designer generated code


        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView trvVie;
        private Tools.Windows.Forms.PropertyGrid prgProperty;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ContextMenuStrip mnuAll;
        private System.Windows.Forms.ToolStripMenuItem mnuAddJoin;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDevice;
        private System.Windows.Forms.ContextMenuStrip mnuDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteDevice;
        private System.Windows.Forms.ContextMenuStrip mnuJoin;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteJoin;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.ToolStripMenuItem mnuTestConnection;
        private System.Windows.Forms.ContextMenuStrip mnuDatabase;
        /// <summary>
        /// The delete-database item, which is wired to the same handler as the delete-device item.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDatabase;
        private System.Windows.Forms.ToolStripMenuItem mnuTestDatabase;
        /// <summary>
        /// Hidden and given no Click handler in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ContextMenuStrip mnuActivity;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteActivity;
        private System.Windows.Forms.ToolStripMenuItem mnuAddActivity;
        private System.Windows.Forms.ToolStripMenuItem mnuRunTask;
        private System.Windows.Forms.ToolTip toolTip1;
       

        void Config_Load(object sender, EventArgs e)
        {
            LoadForm();
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            Save();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            CancelForm();
        }

        void mnuAddJoin_Click(object sender, EventArgs e)
        {
            NewTask();
        }

        void mnuAddDevice_Click(object sender, EventArgs e)
        {
            AddDevice();
        }

        void mnuDeleteDevice_Click(object sender, EventArgs e)
        {
            DeleteDevice();
        }

        void mnuDeleteJoin_Click(object sender, EventArgs e)
        {
            DeleteTask();
        }

        void button1_Click(object sender, EventArgs e)
        {

        }

        void button1_Click_1(object sender, EventArgs e)
        {

        }

        void mnuTestDatabase_Click(object sender, EventArgs e)
        {
            TestDatabase();
        }

        private void button1_Click_2(object sender, EventArgs e)
        {
            ChangePass();
        }

        void ChangePass()
        {
            // The current AdminPassword is passed into the dialog. On OK, the new value is read
            // from the dialog's Tag, and it reaches storage only when the form is later saved.
            frmChangePassword frm = new frmChangePassword(ConfigSettings.AdminPassword);
            frm.ShowDialog();
            if (frm.DialogResult == DialogResult.OK)
                ConfigSettings.AdminPassword = GlobalClass.ToStringOrEmpty(frm.Tag);
        }

        void mnuTestConnection_Click(object sender, EventArgs e)
        {
            TestComunication();
        }

        void mnuAddDatabase_Click(object sender, EventArgs e)
        {
            AddDatabase();
        }

        void mnuDeleteActivity_Click(object sender, EventArgs e)
        {
            DeleteActivity();
        }

        void mnuAddActivity_Click(object sender, EventArgs e)
        {
            NewActivity();
        }

        void mnuRunTask_Click(object sender, EventArgs e)
        {
            RunTask();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed tree: a root with the Aktivity, Úlohy, Zariadenia, Databázy and Server
        /// nodes, whose Name keys LoadForm looks up. It also creates the context menus and wires
        /// the tree, menu, button and form events that drive every action above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Aktivity");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Úlohy", -2, -2);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Zariadenia", -2, -2);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Databázy", -2, -2);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Server", -2, -2);
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("DataReader", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Config));
            this.mnuAll = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAddActivity = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddJoin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.trvVie = new System.Windows.Forms.TreeView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.prgProperty = new Tools.Windows.Forms.PropertyGrid();
            this.mnuDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTestConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuJoin = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteJoin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRunTask = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.mnuDatabase = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTestDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.button2 = new System.Windows.Forms.Button();
            this.mnuActivity = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteActivity = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mnuAll.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.mnuDevice.SuspendLayout();
            this.mnuJoin.SuspendLayout();
            this.mnuDatabase.SuspendLayout();
            this.mnuActivity.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuAll
            // 
            this.mnuAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddActivity,
            this.mnuAddJoin,
            this.mnuAddDevice,
            this.mnuAddDatabase});
            this.mnuAll.Name = "mnuAll";
            this.mnuAll.Size = new System.Drawing.Size(181, 100);
            // 
            // mnuAddActivity
            // 
            this.mnuAddActivity.Name = "mnuAddActivity";
            this.mnuAddActivity.Size = new System.Drawing.Size(180, 24);
            this.mnuAddActivity.Text = "Pridať aktivitu";
            this.mnuAddActivity.Click += new System.EventHandler(this.mnuAddActivity_Click);
            // 
            // mnuAddJoin
            // 
            this.mnuAddJoin.Name = "mnuAddJoin";
            this.mnuAddJoin.Size = new System.Drawing.Size(180, 24);
            this.mnuAddJoin.Text = "Pridať úlohu";
            this.mnuAddJoin.Click += new System.EventHandler(this.mnuAddJoin_Click);
            // 
            // mnuAddDevice
            // 
            this.mnuAddDevice.Name = "mnuAddDevice";
            this.mnuAddDevice.Size = new System.Drawing.Size(180, 24);
            this.mnuAddDevice.Text = "Pridať zariadenie";
            this.mnuAddDevice.Click += new System.EventHandler(this.mnuAddDevice_Click);
            // 
            // mnuAddDatabase
            // 
            this.mnuAddDatabase.Name = "mnuAddDatabase";
            this.mnuAddDatabase.Size = new System.Drawing.Size(180, 24);
            this.mnuAddDatabase.Text = "Pridať databázu";
            this.mnuAddDatabase.Click += new System.EventHandler(this.mnuAddDatabase_Click);
            // 
            // trvVie
            // 
            this.trvVie.ContextMenuStrip = this.mnuAll;
            this.trvVie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvVie.HideSelection = false;
            this.trvVie.Location = new System.Drawing.Point(0, 0);
            this.trvVie.Name = "trvVie";
            treeNode1.Name = "nodActivities";
            treeNode1.Text = "Aktivity";
            treeNode2.ImageIndex = -2;
            treeNode2.Name = "nodTasks";
            treeNode2.SelectedImageIndex = -2;
            treeNode2.Text = "Úlohy";
            treeNode3.ImageIndex = -2;
            treeNode3.Name = "nodDevices";
            treeNode3.SelectedImageIndex = -2;
            treeNode3.Text = "Zariadenia";
            treeNode4.ImageIndex = -2;
            treeNode4.Name = "nodDatabases";
            treeNode4.SelectedImageIndex = -2;
            treeNode4.Text = "Databázy";
            treeNode5.ImageIndex = -2;
            treeNode5.Name = "nodServer";
            treeNode5.SelectedImageIndex = -2;
            treeNode5.Text = "Server";
            treeNode6.Name = "Node0";
            treeNode6.Text = "DataReader";
            this.trvVie.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
            this.trvVie.ShowRootLines = false;
            this.trvVie.Size = new System.Drawing.Size(132, 310);
            this.trvVie.TabIndex = 0;
            this.trvVie.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvVie_BeforeSelect);
            this.trvVie.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvVie_AfterSelect);
            this.trvVie.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvVie_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(326, 313);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(61, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(259, 313);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(61, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(1, 1);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trvVie);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.prgProperty);
            this.splitContainer1.Size = new System.Drawing.Size(388, 310);
            this.splitContainer1.SplitterDistance = 132;
            this.splitContainer1.TabIndex = 3;
            // 
            // prgProperty
            // 
            this.prgProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prgProperty.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.prgProperty.Location = new System.Drawing.Point(0, 0);
            this.prgProperty.Name = "prgProperty";
            this.prgProperty.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.prgProperty.Size = new System.Drawing.Size(252, 310);
            this.prgProperty.TabIndex = 1;
            this.prgProperty.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.prgProperty_PropertyValueChanged);
            // 
            // mnuDevice
            // 
            this.mnuDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTestConnection,
            this.mnuDeleteDevice});
            this.mnuDevice.Name = "mnuAll";
            this.mnuDevice.Size = new System.Drawing.Size(197, 52);
            // 
            // mnuTestConnection
            // 
            this.mnuTestConnection.Name = "mnuTestConnection";
            this.mnuTestConnection.Size = new System.Drawing.Size(196, 24);
            this.mnuTestConnection.Text = "Testovať spojenie";
            this.mnuTestConnection.Click += new System.EventHandler(this.mnuTestConnection_Click);
            // 
            // mnuDeleteDevice
            // 
            this.mnuDeleteDevice.Name = "mnuDeleteDevice";
            this.mnuDeleteDevice.Size = new System.Drawing.Size(196, 24);
            this.mnuDeleteDevice.Text = "Odobrať zariadenie";
            this.mnuDeleteDevice.Click += new System.EventHandler(this.mnuDeleteDevice_Click);
            // 
            // mnuJoin
            // 
            this.mnuJoin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteJoin,
            this.mnuRunTask});
            this.mnuJoin.Name = "mnuAll";
            this.mnuJoin.Size = new System.Drawing.Size(171, 74);
            // 
            // mnuDeleteJoin
            // 
            this.mnuDeleteJoin.Name = "mnuDeleteJoin";
            this.mnuDeleteJoin.Size = new System.Drawing.Size(170, 24);
            this.mnuDeleteJoin.Text = "Odobrať úlohu";
            this.mnuDeleteJoin.Click += new System.EventHandler(this.mnuDeleteJoin_Click);
            // 
            // mnuRunTask
            // 
            this.mnuRunTask.Name = "mnuRunTask";
            this.mnuRunTask.Size = new System.Drawing.Size(170, 24);
            this.mnuRunTask.Text = "Spustiť úlohu";
            this.mnuRunTask.Click += new System.EventHandler(this.mnuRunTask_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(3, 313);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(61, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Heslo";
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTip1.SetToolTip(this.button1, "Nastaviť prístupové heslo k nastaveniam.");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_2);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "kelpico.ico");
            // 
            // mnuDatabase
            // 
            this.mnuDatabase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTestDatabase,
            this.toolStripMenuItem2});
            this.mnuDatabase.Name = "mnuAll";
            this.mnuDatabase.Size = new System.Drawing.Size(192, 52);
            // 
            // mnuTestDatabase
            // 
            this.mnuTestDatabase.Name = "mnuTestDatabase";
            this.mnuTestDatabase.Size = new System.Drawing.Size(191, 24);
            this.mnuTestDatabase.Text = "Testovať spojenie";
            this.mnuTestDatabase.Click += new System.EventHandler(this.mnuTestDatabase_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(191, 24);
            this.toolStripMenuItem2.Text = "Odobrať databázu";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.mnuDeleteDevice_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.Location = new System.Drawing.Point(87, 313);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(61, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Uložiť";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            // 
            // mnuActivity
            // 
            this.mnuActivity.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteActivity});
            this.mnuActivity.Name = "mnuAll";
            this.mnuActivity.Size = new System.Drawing.Size(181, 28);
            // 
            // mnuDeleteActivity
            // 
            this.mnuDeleteActivity.Name = "mnuDeleteActivity";
            this.mnuDeleteActivity.Size = new System.Drawing.Size(180, 24);
            this.mnuDeleteActivity.Text = "Odobrať aktivitu";
            this.mnuDeleteActivity.Click += new System.EventHandler(this.mnuDeleteActivity_Click);
            // 
            // Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 337);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Config";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nastavenia";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Config_FormClosing);
            this.Load += new System.EventHandler(this.Config_Load);
            this.mnuAll.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.mnuDevice.ResumeLayout(false);
            this.mnuJoin.ResumeLayout(false);
            this.mnuDatabase.ResumeLayout(false);
            this.mnuActivity.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Copy produces a deep copy: MemberwiseClone copies name, then Collect is replaced by its
        /// own copy. Collect must therefore be non-null when Copy runs.
        /// </summary>
        class All
        {
            Collect collect;
            string name;

            public Collect Collect
            {
                get { return collect; }
                set { collect = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            internal All Copy()
            {
                All ret = (All)MemberwiseClone();
                ret.Collect = collect.Copy();
                return ret;
            }
        }

        /// <summary>
        /// Copy builds a new list with a copy of each Item in the same order. A null element would
        /// throw.
        /// </summary>
        class Collect : List<Item>
        {
            public Collect Copy()
            {
                Collect ret = new Collect();
                foreach (Item item in this)
                {
                    ret.Add(item.Copy());
                }
                return ret;
            }
        }

        class Item
        {
            Test test;
            string name;

            public Test Test
            {
                get { return test; }
                set { test = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            internal Item Copy()
            {
                Item ret = (Item)MemberwiseClone();
                // Replaces the shared Test reference with a fresh copy, so editing the copy does
                // not change the source. Test must be non-null.
                ret.test = test.Copy();
                return ret;
            }
        }

        class Test
        {
            string name;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            internal Test Copy()
            {
                // A shallow clone is enough here, since the only field is a string and strings are
                // immutable.
                Test ret = (Test)MemberwiseClone();
                return ret;
            }
        }

        /// <summary>
        /// The XmlInclude attributes tell XmlSerializer that types b and c may appear, so the
        /// object-typed B property can hold either when serialized.
        /// </summary>
        [XmlInclude(typeof(b))]
        [XmlInclude(typeof(c))]
        public class a
        {
            string myVar;
            object b;

            a()
            {
                
            }

            /// <summary>
            /// Stores x as the value returned by B.
            /// </summary>
            public a(Object x)
            {
                this.b = x;
            }

            public string MyProperty
            {
                get { return myVar; }
                set { myVar = value; }
            }

            public object B
            {
                get { return this.b; }
                set { this.b = value; }
            }
        }

        [XmlInclude(typeof(b))]
        public class b
        {
            int myVar;
            public int MyProperty
            {
                get { return myVar; }
                set { myVar = value; }
            }
        }

        public class c
        {
            int myVar;
            public int MyProperty
            {
                get { return myVar; }
                set { myVar = value; }
            }
        }
    }
}
