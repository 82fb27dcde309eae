namespace ZENVEREN.Forms
{
    partial class Settings
    {
        /// <summary>
        /// Kontajner komponentov.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Uvoľnenie použitých prostriedkov.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Skupina1", 4, 4);
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Skupina2", 4, 4);
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Skupina3", 4, 4);
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Skupina4", 4, 4);
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Snímania", 3, 3, new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Jedáleň - objednávanie", 5, 5);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Jedáleň - výdaj", 5, 5);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Informátor", 2, 2);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Dochádzka", 1, 1);
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Nastavenia", 0, 0);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.InfoTab = new System.Windows.Forms.TabControl();
            this.tabInformation = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblTerminalVersion = new System.Windows.Forms.Label();
            this.btnTurnOff = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.grbDatabase = new System.Windows.Forms.GroupBox();
            this.btnActualizeUsers = new System.Windows.Forms.Button();
            this.btnExportRecords = new System.Windows.Forms.Button();
            this.btnDeleteUsers = new System.Windows.Forms.Button();
            this.btnDeleteRecords = new System.Windows.Forms.Button();
            this.lblDatabaseVersion = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblLastCardsImport = new System.Windows.Forms.Label();
            this.lblCountOfUsers = new System.Windows.Forms.Label();
            this.lblLastRecordsExport = new System.Windows.Forms.Label();
            this.lblCountOfNoExporting = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new Tools.Windows.Forms.PropertyGrid();
            this.tabAttendanceSetting = new System.Windows.Forms.TabPage();
            this.propertyGridAttendance = new Tools.Windows.Forms.PropertyGrid();
            this.tabEatSetting = new System.Windows.Forms.TabPage();
            this.tabEatConfigs = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.propertyGridEat = new Tools.Windows.Forms.PropertyGrid();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.propertyGridEatReleasing = new Tools.Windows.Forms.PropertyGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtIdentifier = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btnSettingJedalenTools = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSettingMidelinDataContext = new System.Windows.Forms.Button();
            this.tabButtons = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.grbToolBarSettings = new System.Windows.Forms.GroupBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnKeyboard = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.txtControlSettingsTime = new System.Windows.Forms.TextBox();
            this.toolBarConfigControlEatReleasing = new ToolBarConfigControl();
            this.toolBarConfigControlEat = new ToolBarConfigControl();
            this.toolBarConfigControlButtons = new ReadingConfigControl();
            this.toolBarConfigControlInformator = new InformatorControl();
            this.toolBarConfigControlSettings = new ToolBarConfigControl();
            this.toolBarConfigControlReading = new ToolBarConfigControl();
            this.toolBarConfigControlAttendance = new AttendanceControl();
            this.InfoTab.SuspendLayout();
            this.tabInformation.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grbDatabase.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.tabAttendanceSetting.SuspendLayout();
            this.tabEatSetting.SuspendLayout();
            this.tabEatConfigs.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabButtons.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grbToolBarSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // InfoTab
            // 
            this.InfoTab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoTab.Controls.Add(this.tabInformation);
            this.InfoTab.Controls.Add(this.tabSettings);
            this.InfoTab.Controls.Add(this.tabAttendanceSetting);
            this.InfoTab.Controls.Add(this.tabEatSetting);
            this.InfoTab.Controls.Add(this.tabButtons);
            this.InfoTab.Location = new System.Drawing.Point(0, 0);
            this.InfoTab.Name = "InfoTab";
            this.InfoTab.SelectedIndex = 0;
            this.InfoTab.Size = new System.Drawing.Size(409, 422);
            this.InfoTab.TabIndex = 1;
            this.InfoTab.SelectedIndexChanged += new System.EventHandler(this.InfoTab_SelectedIndexChanged);
            // 
            // tabInformation
            // 
            this.tabInformation.Controls.Add(this.groupBox2);
            this.tabInformation.Controls.Add(this.grbDatabase);
            this.tabInformation.Location = new System.Drawing.Point(4, 22);
            this.tabInformation.Name = "tabInformation";
            this.tabInformation.Padding = new System.Windows.Forms.Padding(3);
            this.tabInformation.Size = new System.Drawing.Size(401, 396);
            this.tabInformation.TabIndex = 0;
            this.tabInformation.Text = "Informácie";
            this.tabInformation.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lblTerminalVersion);
            this.groupBox2.Controls.Add(this.btnTurnOff);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(392, 53);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // lblTerminalVersion
            // 
            this.lblTerminalVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTerminalVersion.Location = new System.Drawing.Point(97, 37);
            this.lblTerminalVersion.Name = "lblTerminalVersion";
            this.lblTerminalVersion.Size = new System.Drawing.Size(103, 13);
            this.lblTerminalVersion.TabIndex = 15;
            // 
            // btnTurnOff
            // 
            this.btnTurnOff.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnTurnOff.Location = new System.Drawing.Point(307, 18);
            this.btnTurnOff.Name = "btnTurnOff";
            this.btnTurnOff.Size = new System.Drawing.Size(75, 23);
            this.btnTurnOff.TabIndex = 2;
            this.btnTurnOff.Text = "Vypnúť";
            this.toolTip1.SetToolTip(this.btnTurnOff, "Vypnuť terminál");
            this.btnTurnOff.UseVisualStyleBackColor = true;
            this.btnTurnOff.Click += new System.EventHandler(this.btnTurnOff_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 37);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(84, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Verzia terminálu:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Vypnúť terminál";
            // 
            // grbDatabase
            // 
            this.grbDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbDatabase.Controls.Add(this.btnActualizeUsers);
            this.grbDatabase.Controls.Add(this.btnExportRecords);
            this.grbDatabase.Controls.Add(this.btnDeleteUsers);
            this.grbDatabase.Controls.Add(this.btnDeleteRecords);
            this.grbDatabase.Controls.Add(this.lblDatabaseVersion);
            this.grbDatabase.Controls.Add(this.label6);
            this.grbDatabase.Controls.Add(this.lblLastCardsImport);
            this.grbDatabase.Controls.Add(this.lblCountOfUsers);
            this.grbDatabase.Controls.Add(this.lblLastRecordsExport);
            this.grbDatabase.Controls.Add(this.lblCountOfNoExporting);
            this.grbDatabase.Controls.Add(this.label4);
            this.grbDatabase.Controls.Add(this.label3);
            this.grbDatabase.Controls.Add(this.label1);
            this.grbDatabase.Controls.Add(this.label2);
            this.grbDatabase.Location = new System.Drawing.Point(3, 71);
            this.grbDatabase.Name = "grbDatabase";
            this.grbDatabase.Size = new System.Drawing.Size(392, 181);
            this.grbDatabase.TabIndex = 4;
            this.grbDatabase.TabStop = false;
            this.grbDatabase.Text = "Databáza dochádzky";
            // 
            // btnActualizeUsers
            // 
            this.btnActualizeUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActualizeUsers.Location = new System.Drawing.Point(307, 79);
            this.btnActualizeUsers.Name = "btnActualizeUsers";
            this.btnActualizeUsers.Size = new System.Drawing.Size(75, 23);
            this.btnActualizeUsers.TabIndex = 6;
            this.btnActualizeUsers.Text = "Aktualizovať";
            this.toolTip1.SetToolTip(this.btnActualizeUsers, "Aktualizovať užívateľské karty");
            this.btnActualizeUsers.UseVisualStyleBackColor = true;
            this.btnActualizeUsers.Click += new System.EventHandler(this.btnActualizeUsers_Click);
            // 
            // btnExportRecords
            // 
            this.btnExportRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportRecords.Location = new System.Drawing.Point(307, 14);
            this.btnExportRecords.Name = "btnExportRecords";
            this.btnExportRecords.Size = new System.Drawing.Size(75, 23);
            this.btnExportRecords.TabIndex = 4;
            this.btnExportRecords.Text = "Exportovať";
            this.toolTip1.SetToolTip(this.btnExportRecords, "Exportovať snímania");
            this.btnExportRecords.UseVisualStyleBackColor = true;
            this.btnExportRecords.Click += new System.EventHandler(this.btnExportRecords_Click);
            // 
            // btnDeleteUsers
            // 
            this.btnDeleteUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteUsers.Location = new System.Drawing.Point(217, 79);
            this.btnDeleteUsers.Name = "btnDeleteUsers";
            this.btnDeleteUsers.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteUsers.TabIndex = 5;
            this.btnDeleteUsers.Text = "Vymazať";
            this.toolTip1.SetToolTip(this.btnDeleteUsers, "Vymazať užívateľov");
            this.btnDeleteUsers.UseVisualStyleBackColor = true;
            this.btnDeleteUsers.Click += new System.EventHandler(this.btnDeleteUsers_Click);
            // 
            // btnDeleteRecords
            // 
            this.btnDeleteRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteRecords.Location = new System.Drawing.Point(217, 14);
            this.btnDeleteRecords.Name = "btnDeleteRecords";
            this.btnDeleteRecords.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteRecords.TabIndex = 3;
            this.btnDeleteRecords.Text = "Vymazať";
            this.toolTip1.SetToolTip(this.btnDeleteRecords, "Vymazať snímania");
            this.btnDeleteRecords.UseVisualStyleBackColor = true;
            this.btnDeleteRecords.Click += new System.EventHandler(this.btnDeleteRecords_Click);
            // 
            // lblDatabaseVersion
            // 
            this.lblDatabaseVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDatabaseVersion.Location = new System.Drawing.Point(96, 136);
            this.lblDatabaseVersion.Name = "lblDatabaseVersion";
            this.lblDatabaseVersion.Size = new System.Drawing.Size(103, 13);
            this.lblDatabaseVersion.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 110);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Aktualizované:";
            // 
            // lblLastCardsImport
            // 
            this.lblLastCardsImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastCardsImport.Location = new System.Drawing.Point(78, 110);
            this.lblLastCardsImport.Name = "lblLastCardsImport";
            this.lblLastCardsImport.Size = new System.Drawing.Size(121, 13);
            this.lblLastCardsImport.TabIndex = 7;
            this.lblLastCardsImport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCountOfUsers
            // 
            this.lblCountOfUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountOfUsers.Location = new System.Drawing.Point(150, 84);
            this.lblCountOfUsers.Name = "lblCountOfUsers";
            this.lblCountOfUsers.Size = new System.Drawing.Size(49, 13);
            this.lblCountOfUsers.TabIndex = 6;
            this.lblCountOfUsers.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblLastRecordsExport
            // 
            this.lblLastRecordsExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLastRecordsExport.Location = new System.Drawing.Point(85, 45);
            this.lblLastRecordsExport.Name = "lblLastRecordsExport";
            this.lblLastRecordsExport.Size = new System.Drawing.Size(114, 13);
            this.lblLastRecordsExport.TabIndex = 5;
            this.lblLastRecordsExport.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCountOfNoExporting
            // 
            this.lblCountOfNoExporting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountOfNoExporting.Location = new System.Drawing.Point(167, 19);
            this.lblCountOfNoExporting.Name = "lblCountOfNoExporting";
            this.lblCountOfNoExporting.Size = new System.Drawing.Size(32, 13);
            this.lblCountOfNoExporting.TabIndex = 4;
            this.lblCountOfNoExporting.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(85, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Posledný export:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Verzia databázy:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Počet neexportovaných snímaní:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Počet užívateľov v databáze:";
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.propertyGrid1);
            this.tabSettings.Location = new System.Drawing.Point(4, 22);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(401, 396);
            this.tabSettings.TabIndex = 1;
            this.tabSettings.Text = "Všeobecne";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.propertyGrid1.Location = new System.Drawing.Point(3, 3);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid1.Size = new System.Drawing.Size(395, 390);
            this.propertyGrid1.TabIndex = 0;
            // 
            // tabAttendanceSetting
            // 
            this.tabAttendanceSetting.Controls.Add(this.propertyGridAttendance);
            this.tabAttendanceSetting.Location = new System.Drawing.Point(4, 22);
            this.tabAttendanceSetting.Name = "tabAttendanceSetting";
            this.tabAttendanceSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabAttendanceSetting.Size = new System.Drawing.Size(401, 396);
            this.tabAttendanceSetting.TabIndex = 4;
            this.tabAttendanceSetting.Text = "Dochádzka";
            this.tabAttendanceSetting.UseVisualStyleBackColor = true;
            // 
            // propertyGridAttendance
            // 
            this.propertyGridAttendance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridAttendance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.propertyGridAttendance.Location = new System.Drawing.Point(3, 3);
            this.propertyGridAttendance.Name = "propertyGridAttendance";
            this.propertyGridAttendance.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridAttendance.Size = new System.Drawing.Size(395, 390);
            this.propertyGridAttendance.TabIndex = 1;
            // 
            // tabEatSetting
            // 
            this.tabEatSetting.Controls.Add(this.tabEatConfigs);
            this.tabEatSetting.Controls.Add(this.groupBox1);
            this.tabEatSetting.Location = new System.Drawing.Point(4, 22);
            this.tabEatSetting.Name = "tabEatSetting";
            this.tabEatSetting.Padding = new System.Windows.Forms.Padding(3);
            this.tabEatSetting.Size = new System.Drawing.Size(401, 396);
            this.tabEatSetting.TabIndex = 3;
            this.tabEatSetting.Text = "Jedáleň";
            this.tabEatSetting.UseVisualStyleBackColor = true;
            // 
            // tabEatConfigs
            // 
            this.tabEatConfigs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabEatConfigs.Controls.Add(this.tabPage3);
            this.tabEatConfigs.Controls.Add(this.tabPage4);
            this.tabEatConfigs.Location = new System.Drawing.Point(0, 140);
            this.tabEatConfigs.Name = "tabEatConfigs";
            this.tabEatConfigs.SelectedIndex = 0;
            this.tabEatConfigs.Size = new System.Drawing.Size(405, 260);
            this.tabEatConfigs.TabIndex = 4;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.propertyGridEat);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(397, 234);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Objednávací terminál";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // propertyGridEat
            // 
            this.propertyGridEat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridEat.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.propertyGridEat.Location = new System.Drawing.Point(3, 3);
            this.propertyGridEat.Name = "propertyGridEat";
            this.propertyGridEat.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridEat.Size = new System.Drawing.Size(391, 228);
            this.propertyGridEat.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.propertyGridEatReleasing);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(397, 221);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Výdajový terminál";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // propertyGridEatReleasing
            // 
            this.propertyGridEatReleasing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridEatReleasing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.propertyGridEatReleasing.Location = new System.Drawing.Point(3, 3);
            this.propertyGridEatReleasing.Name = "propertyGridEatReleasing";
            this.propertyGridEatReleasing.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridEatReleasing.Size = new System.Drawing.Size(391, 215);
            this.propertyGridEatReleasing.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtControlSettingsTime);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.txtIdentifier);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.btnSettingJedalenTools);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.btnSettingMidelinDataContext);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 131);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Spojenia na databázy";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(110, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "Identifikátor terminálu:";
            this.toolTip1.SetToolTip(this.label10, "Identifikátor terminálu slúži na rozpoznanie terminálu v softvéri jedálne. Maximálne 10 znakov.");
            // 
            // txtIdentifier
            // 
            this.txtIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIdentifier.Location = new System.Drawing.Point(236, 77);
            this.txtIdentifier.Name = "txtIdentifier";
            this.txtIdentifier.Size = new System.Drawing.Size(151, 20);
            this.txtIdentifier.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtIdentifier, "Identifikátor terminálu slúži na rozpoznanie terminálu v softvéri jedálne. Maximálne 10 znakov.");
            this.txtIdentifier.Leave += new System.EventHandler(this.txtIdentifier_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 53);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(151, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "ODBC napojenie na databázu:";
            // 
            // btnSettingJedalenTools
            // 
            this.btnSettingJedalenTools.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingJedalenTools.Location = new System.Drawing.Point(312, 48);
            this.btnSettingJedalenTools.Name = "btnSettingJedalenTools";
            this.btnSettingJedalenTools.Size = new System.Drawing.Size(75, 23);
            this.btnSettingJedalenTools.TabIndex = 4;
            this.btnSettingJedalenTools.Text = "Nastavenia";
            this.btnSettingJedalenTools.UseVisualStyleBackColor = true;
            this.btnSettingJedalenTools.Click += new System.EventHandler(this.btnSettingJedalenTools_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(142, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "SQL napojenie na databázu:";
            // 
            // btnSettingMidelinDataContext
            // 
            this.btnSettingMidelinDataContext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingMidelinDataContext.Location = new System.Drawing.Point(312, 19);
            this.btnSettingMidelinDataContext.Name = "btnSettingMidelinDataContext";
            this.btnSettingMidelinDataContext.Size = new System.Drawing.Size(75, 23);
            this.btnSettingMidelinDataContext.TabIndex = 2;
            this.btnSettingMidelinDataContext.Text = "Nastavenia";
            this.btnSettingMidelinDataContext.UseVisualStyleBackColor = true;
            this.btnSettingMidelinDataContext.Click += new System.EventHandler(this.btnSettingMidelinDataContext_Click);
            // 
            // tabButtons
            // 
            this.tabButtons.Controls.Add(this.splitContainer1);
            this.tabButtons.Location = new System.Drawing.Point(4, 22);
            this.tabButtons.Name = "tabButtons";
            this.tabButtons.Padding = new System.Windows.Forms.Padding(3);
            this.tabButtons.Size = new System.Drawing.Size(401, 396);
            this.tabButtons.TabIndex = 2;
            this.tabButtons.Text = "Záložky";
            this.tabButtons.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grbToolBarSettings);
            this.splitContainer1.Size = new System.Drawing.Size(395, 390);
            this.splitContainer1.SplitterDistance = 110;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            treeNode1.ImageIndex = 4;
            treeNode1.Name = "nodGroup1";
            treeNode1.SelectedImageIndex = 4;
            treeNode1.Text = "Skupina1";
            treeNode2.ImageIndex = 4;
            treeNode2.Name = "nodGroup2";
            treeNode2.SelectedImageIndex = 4;
            treeNode2.Text = "Skupina2";
            treeNode3.ImageIndex = 4;
            treeNode3.Name = "nodGroup3";
            treeNode3.SelectedImageIndex = 4;
            treeNode3.Text = "Skupina3";
            treeNode4.ImageIndex = 4;
            treeNode4.Name = "nodGroup4";
            treeNode4.SelectedImageIndex = 4;
            treeNode4.Text = "Skupina4";
            treeNode5.ImageIndex = 3;
            treeNode5.Name = "nodReadind";
            treeNode5.SelectedImageIndex = 3;
            treeNode5.Text = "Snímania";
            treeNode6.ImageIndex = 5;
            treeNode6.Name = "nodEat";
            treeNode6.SelectedImageIndex = 5;
            treeNode6.Text = "Jedáleň - objednávanie";
            treeNode7.ImageIndex = 5;
            treeNode7.Name = "nodEatReleasing";
            treeNode7.SelectedImageIndex = 5;
            treeNode7.Text = "Jedáleň - výdaj";
            treeNode8.ImageIndex = 2;
            treeNode8.Name = "nodInformator";
            treeNode8.SelectedImageIndex = 2;
            treeNode8.Text = "Informátor";
            treeNode9.ImageIndex = 1;
            treeNode9.Name = "nodAttendance";
            treeNode9.SelectedImageIndex = 1;
            treeNode9.Text = "Dochádzka";
            treeNode10.ImageIndex = 0;
            treeNode10.Name = "nodSettings";
            treeNode10.SelectedImageIndex = 0;
            treeNode10.Text = "Nastavenia";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(110, 390);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Settings2_16x16.png");
            this.imageList1.Images.SetKeyName(1, "Attendance_16x16.png");
            this.imageList1.Images.SetKeyName(2, "Informator_16x16.gif");
            this.imageList1.Images.SetKeyName(3, "Reading_16x16.png");
            this.imageList1.Images.SetKeyName(4, "Group_16x16.gif");
            this.imageList1.Images.SetKeyName(5, "Eat_16x16.png");
            // 
            // grbToolBarSettings
            // 
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlEatReleasing);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlEat);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlButtons);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlInformator);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlSettings);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlReading);
            this.grbToolBarSettings.Controls.Add(this.toolBarConfigControlAttendance);
            this.grbToolBarSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbToolBarSettings.Location = new System.Drawing.Point(0, 0);
            this.grbToolBarSettings.Name = "grbToolBarSettings";
            this.grbToolBarSettings.Size = new System.Drawing.Size(281, 390);
            this.grbToolBarSettings.TabIndex = 2;
            this.grbToolBarSettings.TabStop = false;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(330, 424);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 9;
            this.btnApply.Text = "Použiť";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(249, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Storno";
            this.toolTip1.SetToolTip(this.btnCancel, "Neuložiť a ukončiť nastavenia");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(168, 424);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "Ok";
            this.toolTip1.SetToolTip(this.btnOk, "Uložiť a ukončiť nastavenia");
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnKeyboard
            // 
            this.btnKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKeyboard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnKeyboard.BackgroundImage")));
            this.btnKeyboard.Location = new System.Drawing.Point(389, 0);
            this.btnKeyboard.Name = "btnKeyboard";
            this.btnKeyboard.Size = new System.Drawing.Size(20, 20);
            this.btnKeyboard.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnKeyboard, "Zobraziť klávesnicu");
            this.btnKeyboard.UseVisualStyleBackColor = true;
            this.btnKeyboard.Click += new System.EventHandler(this.btnKeyboard_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 106);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Aktualizácia nastavení (sekundy):";
            this.toolTip1.SetToolTip(this.label11, "Interval automatickej aktualizácie nastavení z aplikácie jedálne. 0 = vypnuté aktualizovanie.");
            // 
            // txtControlSettingsTime
            // 
            this.txtControlSettingsTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtControlSettingsTime.Location = new System.Drawing.Point(236, 103);
            this.txtControlSettingsTime.Name = "txtControlSettingsTime";
            this.txtControlSettingsTime.Size = new System.Drawing.Size(151, 20);
            this.txtControlSettingsTime.TabIndex = 8;
            this.toolTip1.SetToolTip(this.txtControlSettingsTime, "Interval automatickej aktualizácie nastavení z aplikácie jedálne. 0 = vypnuté aktualizovanie.");
            this.txtControlSettingsTime.Leave += new System.EventHandler(this.txtControlSettingsTime_Leave);
            // 
            // toolBarConfigControlEatReleasing
            // 
            this.toolBarConfigControlEatReleasing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlEatReleasing.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlEatReleasing.Name = "toolBarConfigControlEatReleasing";
            this.toolBarConfigControlEatReleasing.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlEatReleasing.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlEatReleasing.TabIndex = 6;
            this.toolBarConfigControlEatReleasing.ToolBarButton = null;
            this.toolBarConfigControlEatReleasing.ToolBarButtonName = "";
            // 
            // toolBarConfigControlEat
            // 
            this.toolBarConfigControlEat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlEat.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlEat.Name = "toolBarConfigControlEat";
            this.toolBarConfigControlEat.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlEat.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlEat.TabIndex = 5;
            this.toolBarConfigControlEat.ToolBarButton = null;
            this.toolBarConfigControlEat.ToolBarButtonName = "";
            // 
            // toolBarConfigControlButtons
            // 
            this.toolBarConfigControlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlButtons.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlButtons.Name = "toolBarConfigControlButtons";
            this.toolBarConfigControlButtons.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlButtons.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlButtons.TabIndex = 4;
            this.toolBarConfigControlButtons.ToolBarButton = null;
            this.toolBarConfigControlButtons.ToolBarButtonName = "";
            // 
            // toolBarConfigControlInformator
            // 
            this.toolBarConfigControlInformator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlInformator.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlInformator.Name = "toolBarConfigControlInformator";
            this.toolBarConfigControlInformator.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlInformator.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlInformator.TabIndex = 3;
            this.toolBarConfigControlInformator.ToolBarButton = null;
            this.toolBarConfigControlInformator.ToolBarButtonName = "";
            // 
            // toolBarConfigControlSettings
            // 
            this.toolBarConfigControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlSettings.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlSettings.Name = "toolBarConfigControlSettings";
            this.toolBarConfigControlSettings.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlSettings.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlSettings.TabIndex = 2;
            this.toolBarConfigControlSettings.ToolBarButton = null;
            this.toolBarConfigControlSettings.ToolBarButtonName = "";
            // 
            // toolBarConfigControlReading
            // 
            this.toolBarConfigControlReading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlReading.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlReading.Name = "toolBarConfigControlReading";
            this.toolBarConfigControlReading.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlReading.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlReading.TabIndex = 0;
            this.toolBarConfigControlReading.ToolBarButton = null;
            this.toolBarConfigControlReading.ToolBarButtonName = "";
            // 
            // toolBarConfigControlAttendance
            // 
            this.toolBarConfigControlAttendance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolBarConfigControlAttendance.Location = new System.Drawing.Point(3, 16);
            this.toolBarConfigControlAttendance.Name = "toolBarConfigControlAttendance";
            this.toolBarConfigControlAttendance.ShortCut = System.Windows.Forms.Keys.None;
            this.toolBarConfigControlAttendance.Size = new System.Drawing.Size(275, 371);
            this.toolBarConfigControlAttendance.TabIndex = 1;
            this.toolBarConfigControlAttendance.ToolBarButton = null;
            this.toolBarConfigControlAttendance.ToolBarButtonName = "";
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 453);
            this.Controls.Add(this.btnKeyboard);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.InfoTab);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(420, 400);
            this.Name = "Settings";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Nastavenia";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.InfoTab.ResumeLayout(false);
            this.tabInformation.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grbDatabase.ResumeLayout(false);
            this.grbDatabase.PerformLayout();
            this.tabSettings.ResumeLayout(false);
            this.tabAttendanceSetting.ResumeLayout(false);
            this.tabEatSetting.ResumeLayout(false);
            this.tabEatConfigs.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabButtons.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.grbToolBarSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl InfoTab;
        private System.Windows.Forms.TabPage tabInformation;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grbDatabase;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblLastCardsImport;
        private System.Windows.Forms.Label lblCountOfUsers;
        private System.Windows.Forms.Label lblLastRecordsExport;
        private System.Windows.Forms.Label lblCountOfNoExporting;
        private System.Windows.Forms.Button btnActualizeUsers;
        private System.Windows.Forms.Button btnExportRecords;
        private System.Windows.Forms.Button btnDeleteUsers;
        private System.Windows.Forms.Button btnDeleteRecords;
        private System.Windows.Forms.Label lblDatabaseVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnTurnOff;
        private System.Windows.Forms.ToolTip toolTip1;
        private Tools.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Label lblTerminalVersion;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnKeyboard;
        private System.Windows.Forms.TabPage tabButtons;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ToolBarConfigControl toolBarConfigControlReading;
        private AttendanceControl toolBarConfigControlAttendance;
        private System.Windows.Forms.GroupBox grbToolBarSettings;
        private ToolBarConfigControl toolBarConfigControlSettings;
        private InformatorControl toolBarConfigControlInformator;
        private ReadingConfigControl toolBarConfigControlButtons;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage tabEatSetting;
        private Tools.Windows.Forms.PropertyGrid propertyGridEat;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSettingMidelinDataContext;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnSettingJedalenTools;
        private System.Windows.Forms.Label label7;
        private ToolBarConfigControl toolBarConfigControlEat;
        private System.Windows.Forms.TabControl tabEatConfigs;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtIdentifier;
        private Tools.Windows.Forms.PropertyGrid propertyGridEatReleasing;
        private ToolBarConfigControl toolBarConfigControlEatReleasing;
        private System.Windows.Forms.TabPage tabAttendanceSetting;
        private Tools.Windows.Forms.PropertyGrid propertyGridAttendance;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtControlSettingsTime;
    }
}
