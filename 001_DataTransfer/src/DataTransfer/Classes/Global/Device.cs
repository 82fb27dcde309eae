using CommLogic310;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Devices.Bus485;
using DataTransfer.Classes.Service;
using DataTransfer.Forms;
using Tools.ComponentModel.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Comm;
using CommIGuard;
using Microsoft.NetEnterpriseServers;
using Direction = DataTransfer.Classes.Data.Direction;


namespace DataTransfer.Classes.Global
{
	/// <summary>
	/// Device class.
	/// </summary>
	[XmlInclude(typeof(DataTransfer.Classes.Devices.Bus485.Bus485Config))]
	[XmlInclude(typeof(GuardSettings))]
	[XmlInclude(typeof(Logic310Settings))]
	[XmlInclude(typeof(EECPSettings))]
	[XmlInclude(typeof(Bus485Device))]
	[XmlInclude(typeof(PasswordValue))]
	[Serializable()]
	public class Device : ExpandableComboBoxItem, IDynamicAttributeManager, ICloneable
	{
		#region declaration of variables and properties
		/// <summary>
		/// The handler receives the old type, the new type and the device itself, so one handler
		/// can be subscribed to many devices and still tell which one changed.
		/// </summary>
		public delegate void DeviceTypeChangedHandler(DeviceType oldValue, DeviceType newValue, Device device);
		/// <summary>
		/// Raised by the DeviceTypeSerialize setter on every assignment, including assignments of
		/// an unchanged value and assignments made by the XML deserializer.
		/// </summary>
		public event DeviceTypeChangedHandler DeviceTypeChanged;
		
		/// <summary>
		/// Each category name starts with a number because PropertyGrid sorts categories
		/// alphabetically, and the prefix fixes the order in which the groups appear.
		/// </summary>
		internal const string CategoryDevice = "1. Zariadenie";
		internal const string CategoryConnection = "2. Komunikácia";
		internal const string CategoryReader = "3. Texty snímačov";
		internal const string CategoryWDevice = "4. Nastavenie komunikácie";
		
		private const string DescriptionReader = "Názov snímača na zariadení.";
		
		/// <summary>
		/// Marked XmlIgnore, so after deserialization it stays null until the owner assigns it
		/// again.
		/// </summary>
		[XmlIgnore()]
		[Browsable(false)]
		public DeviceCollection DeviceCollection
		{
			get { return deviceCollection; }
			set 
			{
				// The field is stored first. The value is then forwarded only when the current
				// setting is a Bus485Config, so that config points at the same collection. For any
				// other settings type nothing else changes.
				deviceCollection = value;
				if (DeviceSettingBus485Config != null)
					DeviceSettingBus485Config.DeviceCollection = value;
			}
		}
		private DeviceCollection deviceCollection;
		
		/// <summary>
		/// XmlSerializer reads and writes the type through this property because DeviceType is
		/// XmlIgnore. Unlike DeviceType, this setter does not replace the readers or the connection
		/// type, so a deserialized device keeps its stored reader list and connection. It creates a
		/// settings object only when none exists yet.
		/// </summary>
		[Browsable(false)]
		public DeviceType DeviceTypeSerialize
		{
			get { return deviceType; }
			set
			{
				// The old value is captured before the field is overwritten so the event can
				// report both values.
				DeviceType oldDeviceType = deviceType;
				deviceType = value;
				// Settings are created only when DeviceSetting is still null, so a settings object
				// that has already been assigned is not replaced here.
				if (DeviceSetting == null)
					InitializeOwnSettings(value);
				if (DeviceTypeChanged != null)
					DeviceTypeChanged(oldDeviceType, value, this);
				// Gives the Logic310 or EECP settings object the current reader collection and
				// subscribes to its request to send reader texts. Other types are left untouched.
				SetReadersToDeviceSettings(value);
			}
		}
		
		/// <summary>
		/// Setting the type always reloads the default readers and creates new settings, even when
		/// the value is unchanged. Example for a change from None to EECPReader: the connection
		/// becomes None, 19 default readers are created, a new EECPSettings is built and receives
		/// those readers, and then DeviceTypeSerialize stores the type. Because DeviceSetting is no
		/// longer null at that point, no second settings object is created; the event is raised and
		/// the readers are handed over once more.
		/// </summary>
		[Browsable(true)]
		[OrderProperty(10)]
		[XmlIgnore()]
		[DisplayName("Typ zariadenia")]
		[Description("Druh používaného zariadenia.")]
		[Category(CategoryDevice)]
		public DeviceType DeviceType
		{
			get { return DeviceTypeSerialize; }
			set
			{
				// The connection type is reset only on a real change, so assigning the same type
				// again keeps a connection the user picked, such as TCP/IP for an EECP reader.
				if (deviceType != value)
					InitializeComunicationType(value);
				// Assigning the current type again still replaces every reader with the defaults,
				// which discards any reader texts that were edited.
				DeviceReaders = GetDefaultReaders(value);
				// This runs before DeviceTypeSerialize is assigned so that its setter finds
				// DeviceSetting already filled and does not create the settings a second time.
				InitializeOwnSettings(value);
				DeviceTypeSerialize = value;
			}
		}
		/// <summary>
		/// Maps each device type to its default connection by writing the field directly, without
		/// calling Refresh. Types not listed, such as WDevice and ExternDevice, fall to the default
		/// branch and get None.
		/// </summary>
		private void InitializeComunicationType(DeviceType deviceType)
		{
			switch (deviceType)
			{
				case DeviceType.None:
					connType = ConnectionType.None;
					break;
				case DeviceType.EECPReader:
					connType = ConnectionType.None;
					break;
				case DeviceType.CPT1Reader:
					connType = ConnectionType.File;
					break;
				case DeviceType.PersonalCardsReader:
					connType = ConnectionType.File;
					break;
				case DeviceType.RecordsReader:
					connType = ConnectionType.File;
					break;
				case DeviceType.DataImporterFile:
					connType = ConnectionType.File;
					break;
				case DeviceType.Logic310:
					connType = ConnectionType.TpcIp;
					break;
				case DeviceType.Bus485:
					connType = ConnectionType.SerialPort;
					break;
				case DeviceType.IGuard:
					connType = ConnectionType.None;
					break;
				case DeviceType.CheckPointDB:
					connType = ConnectionType.Database;
					break;
				case DeviceType.DateTimeGenerator:
					connType = ConnectionType.None;
					break;
				default:
					connType = ConnectionType.None;
					break;
			}
		}
		private DeviceType deviceType;
		
		[Editor(typeof(UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[XmlIgnore()]
		[Browsable(false)]
		[DisplayName("Snímače")]
		[Description("Nastavenie snímača(zobrazený text, smer pohybu).")]
		[Category(CategoryReader)]
		public ReaderCollection DeviceReaders
		{
			get 
			{
				if (DeviceType == DeviceType.Bus485)
				{
					// The direct cast throws if DeviceSetting holds anything other than a
					// Bus485Config. InitializeOwnSettings creates a Bus485Config whenever the type
					// becomes Bus485.
					if (DeviceSetting != null && ((Bus485Config)DeviceSetting).Bus485Devices != null)
					{
						ReaderCollection readerCollection = new ReaderCollection();
						readerCollection.AddRange(((Bus485Config)DeviceSetting).Bus485Devices.Select(x => x as Reader).ToList());
						return readerCollection;
					}
					return new ReaderCollection();
				}
				return Readers; 
			}
			set { Readers = value; }
		}
		
		[DisplayName("Snímače")]
		[Description("Nastavenie snímača(zobrazený text, smer pohybu).")]
		[Category(CategoryReader)]
		[Browsable(false)]
		[Editor(typeof(UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ReaderCollection Readers
		{
			get { return readers; }
			set { readers = value; }
		}
		/// <summary>
		/// Starts as an empty collection rather than null, so a device that is never given a type
		/// can still be enumerated.
		/// </summary>
		private ReaderCollection readers = new ReaderCollection();
		
		/// <summary>
		/// Parameter CanDelete
		/// </summary>
		[Browsable(false)]
		public bool CanDelete
		{
			get { return canDelete; }
			set { canDelete = value; }
		}
		private bool canDelete = true;
		
		/// <summary>
		/// Parameter Id
		/// </summary>
		[Browsable(false)]
		public int Id
		{
			get { return id; }
			set { id = value; }
		}		
		/// <summary>
		/// Every new device starts with Id 1; nothing in this class keeps ids unique.
		/// </summary>
		private int id = 1;
		
		[DisplayName("Názov zariadenia")]
		[Description("Názov zariadenia (tento názov musí byť jedinečný).")]
		[Category(CategoryDevice)]
		[OrderProperty(20)]
		[Browsable(true)]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}	
		
		[Browsable(false)]
		public string DeviceGuid
		{
			// An empty or null value, for example from an empty XML element, is replaced by a new
			// GUID on first read, so the getter never returns an empty string. Test uses this
			// value to find a Bus485 instance that is already running for this device.
			get 
			{
				if(string.IsNullOrEmpty(deviceGuid))
					deviceGuid = Guid.NewGuid().ToString();
				return deviceGuid; 
			}
			set { deviceGuid = value; }
		}
		/// <summary>
		/// Each new instance gets its own GUID, and deserialization overwrites it with the stored
		/// one. Clone copies the string through MemberwiseClone, so a copy carries the same GUID as
		/// its original.
		/// </summary>
		private string deviceGuid = Guid.NewGuid().ToString();
		
		[Browsable(false)]
		public bool WClient
		{
			get { return wClient; }
			set { wClient = value;  }
		}
		private bool wClient;
		
		[Browsable(true)]
		[DisplayName("Názov (IP adresa) servera")]
		[OrderProperty(100)]
		[Category(CategoryWDevice)]
		[Description("Názov alebo IP adresa počítača, na ktorom je spustený server.")]
		public string ServerIP
		{
			get { return serverIP; }
			set { serverIP = value;  }
		}
		private string serverIP = "localhost";
		
		[DisplayName("Kominikačný port")]
		[Category(CategoryWDevice)]
		[Description("Port, na ktorom počúva server.")]
		[Browsable(true)]
		[OrderProperty(110)]
		public int ServerPort
		{
			get { return serverPort; }
			// Values outside 1 to 65535 are ignored without any error, so assigning 0 or 70000
			// leaves the previous port in place.
			set 
			{ 
				if(value < 1 || value > 65535)
					return;
				serverPort = value;  
			}
		}
		private int serverPort = ServerConfig.DefaultPort;
		
		[Browsable(true)]
		[DisplayName("Max. čas otvorenia (s)")]
		[OrderProperty(410)]
		[Category(CategoryWDevice)]
		[Description("Maximálny čas (v sekundách), ktorý sa bude snažiť otvoriť spojenie. Pre lokálnu sieť odporúčame 5s, pre VPN 20s.")]
		public int OpenTimeout
		{
			get { return openTimeout; }
			set { openTimeout = value;  }
		}
		private int openTimeout = 5;
		
		[Category(CategoryWDevice)]
		[DisplayName("Max. čas posielania (s)")]
		[OrderProperty(420)]
		[Browsable(true)]
		[Description("Maximálny čas (v sekundách), ktorý sa bude snažiť odoslať dáta. Server príjme dáta len vtedy, keď nevykonáva inú požiadavku, takže je potrebné počítať s časom vykonávania inej požiadavky (predaj alebo iné).  Pre lokálnu sieť odporúčame 60s, pre VPN 60s.")]
		public int SendTimeout
		{
			get { return sendTimeout; }
			set { sendTimeout = value;  }
		}
		private int sendTimeout = 400;
		
		[DisplayName("Max. čas na odpoveď (s)")]
		[Browsable(true)]
		[OrderProperty(430)]
		[Category(CategoryWDevice)]
		[Description("Maximálny čas (v sekundách), ktorý bude čakať na odpoveď od servera. Pre lokálnu sieť odporúčame 600s, pre VPN 600s.")]
		public int ReceiveTimeout
		{
			get { return receiveTimeout; }
			set { receiveTimeout = value;  }
		}
		private int receiveTimeout = 600;
		
		[DisplayName("Max. čas zatvorenia (s)")]
		[Browsable(true)]
		[OrderProperty(440)]
		[Category(CategoryWDevice)]
		[Description("Maximálny čas (v sekundách), ktorý sa bude snažiť zatvoriť spojenie. Pre lokálnu sieť odporúčame 5s, pre VPN 20s.")]
		public int CloseTimeout
		{
			get { return closeTimeout; }
			set { closeTimeout = value;  }
		}
		private int closeTimeout = 5;
		
		[OrderProperty(30)]
		[Browsable(true)]
		[DisplayName("Typ komunikácie")]
		[Description("Sposob, akým sa bude komunikovať so zariadením.")]
		[Category(CategoryConnection)]
		public ConnectionType ConnectionType
		{
			get { return connType; }
			set { connType = value; }
		}
		/// <summary>
		/// Also written directly by InitializeComunicationType, bypassing the property.
		/// </summary>
		private ConnectionType connType;
		
		[Description("Nastavenie sériového portu.")]
		[OrderProperty(50)]
		[DisplayName("Sériový port")]
		[Browsable(true)]
		[Category(CategoryConnection)]
		public RS232 Rs232
		{
			get { return rs232; }
			set { rs232 = value; }
		}
		/// <summary>
		/// Each connection parameter object starts non-null, and Clone gives the copy its own
		/// instance through Copy.
		/// </summary>
		private RS232 rs232 = new RS232();
		
		[Description("Nastavenie pripojenia na databázu.")]
		[Category(CategoryConnection)]
		[OrderProperty(40)]
		[DisplayName("Databáza")]
		[Browsable(true)]
		public Database Database
		{
			get { return database; }
			set { database = value; }
		}
		private Database database = new Database();
		
		[OrderProperty(60)]
		[Category(CategoryConnection)]
		[Browsable(true)]
		[DisplayName("Sieťové pripojenie")]
		[Description("Parametre sieťovej komunikácie so zariadením.")]
		public TcpIp TcpIp
		{
			get { return tcpIp; }
			set { tcpIp = value; }
		}
		private TcpIp tcpIp = new TcpIp();
		
		[OrderProperty(65)]
		[Description("Ako dlho sa má snažiť so zariadením nadviazať komunikáciu (ak bol PING úspešný ale nedá sa napojiť telnet). Nastavenie má zmysel najmä ak so zariadením komunikuje viac klientov naraz.")]
		[Category(CategoryConnection)]
		[Browsable(true)]
		[DisplayName("Skúšať spojenie (min)")]
		public int TryToConnectNo
		{
			get { return tryToConnectNo; }
			set { tryToConnectNo = value; }
		}
		private int tryToConnectNo = 5;
		
		[OrderProperty(70)]
		[DisplayName("Pracovný adresár")]
		[Category(CategoryConnection)]
		[Browsable(true)]
		[Description("Pracovný adresár,cez ktorý sa so zariadením komunikuje.")]
		public DirectoryPath DirOrFile
		{
			get { return dirOrFile; }
			set { dirOrFile = value; }
		}
		private DirectoryPath dirOrFile = new DirectoryPath();
		
		[DisplayName("Heslo")]
		[Description("Heslo (ak je nutné) pre prístup k zariadeniu.")]
		[Category(CategoryDevice)]
		[PasswordPropertyText(true)]
		[OrderProperty(90), Browsable(false)]
		public string DevicePassword
		{
			get
			{
				if (deviceSetting is EECPSettings)
					return (deviceSetting as EECPSettings).PasswordValue;
				return null;
			}
		}

        /// <summary>
        /// Hidden from the grid; it defaults to true and is still serialized.
        /// </summary>
        [Browsable(false)]
		[Description("Definuje, ci sa budú po vyčítaní vymazávať v zariadení záznamy.")]
		[Category(CategoryDevice)]
		[OrderProperty(100)]
		[DisplayName("Vymazávanie záznamov (už nepoužívané)")]
		public bool DeleteRecordsAfterImport
		{
			get { return deleteRecordsAfterImport; }
			set { deleteRecordsAfterImport = value; }
		}
		private bool deleteRecordsAfterImport = true;

		[Browsable(false)]
		public object DeviceSetting
		{
			get { return deviceSetting; }
			set { deviceSetting = value; }
		}
		private object deviceSetting;
		
		[Browsable(false)]
		[XmlIgnore()]
		public Bus485Config DeviceSettingBus485Config
		{
			get { return DeviceSetting as Bus485Config; }
			set { DeviceSetting = value;}
		}
		
		[Browsable(false)]
		[XmlIgnore()]
		public ContextMenu ContextMenu
		{
			get { return contextMenu; }
		}
		private ContextMenu contextMenu;
		/// <summary>
		/// The items are kept as fields so that SetContextMenuEnable can toggle them after the menu
		/// has been built.
		/// </summary>
		private MenuItem mnuConnect, mnuDisconnect, mnuSendAllSettings, mnuSetDateTime, mnuGetRecordsCount, mnuEECPRestart;
		/// <summary>
		/// Holds the result of the last Connect or Disconnect handler. Being a private field, it is
		/// not serialized.
		/// </summary>
		private bool deviceIsConnected = false;
		/// <summary>
		/// Static, so it is shared by all devices. It prefills the address dialog with the last
		/// address that was accepted, starting at 1.
		/// </summary>
		private static int LastBus485Address = 1;
		
		[Browsable(false)]
		[XmlIgnore()]
		public DynamicAttributeManager DynamicAttributeManager
		{
			get {return dynamicAttributeManager;}
			set {dynamicAttributeManager = value;}
		}
		
		[Browsable(false)]
		[XmlIgnore()]
		public PropertyGrid PropertyGrid
		{
			get { return propertyGrid; }
			// The grid is also forwarded to Database so that both refer to the same grid;
			// SetDefaultValueProperty passes the same grid to the settings object.
			set { 
				propertyGrid = value;
				if (database != null)
					database.PropertyGrid = value;
			}
		}
		private DynamicAttributeManager dynamicAttributeManager;
		private PropertyGrid propertyGrid;
		#endregion declaration of variables and properties
		
		#region constructors
		/// <summary>
		/// The order matters: the attribute manager must exist before Refresh writes to it, and the
		/// menu is built last because SetContextMenuEnable reads the type. Assigning None runs the
		/// full DeviceType setter, which leaves the readers empty, sets DeviceSetting to null and
		/// raises the event before anyone has subscribed.
		/// </summary>
		public Device()
		{
			dynamicAttributeManager = new DynamicAttributeManager();
			ConnectionType = ConnectionType.None;
			DeviceType = DeviceType.None;
			Refresh();
			InitializeContextMenu();
		}
		#endregion constructors
		
		#region override methods
		/// <summary>
		/// Wires each item to its handler. The settings-related items start disabled, while Connect
		/// and Disconnect stay enabled; the restart item is visible only if the type is EECPReader
		/// when the menu is built.
		/// </summary>
		private void InitializeContextMenu()
		{
			mnuConnect = new MenuItem("Pripojiť",new EventHandler(Connect));
			mnuDisconnect = new MenuItem("Odpojiť",new EventHandler(Disconnect));
			// In WinForms a MenuItem whose text is "-" is drawn as a separator.
			MenuItem mnuLine = new MenuItem("-");
			mnuSendAllSettings = new MenuItem("Poslať nastavenia",new EventHandler(SendAllSettings));
			mnuSetDateTime = new MenuItem("Nastaviť čas",new EventHandler(SetDateTime));
			mnuGetRecordsCount = new MenuItem("Nespracované snímania", new EventHandler(GetRecourdsCount));
			mnuEECPRestart = new MenuItem("Reštart", new EventHandler(EECPRestart));
			// Called before the menu is assembled; it needs only the item fields, which already
			// exist at this point.
			SetContextMenuEnable(false);

			contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add(mnuConnect);
			contextMenu.MenuItems.Add(mnuDisconnect);
			contextMenu.MenuItems.Add(mnuLine);
			contextMenu.MenuItems.Add(mnuSendAllSettings);			
			contextMenu.MenuItems.Add(mnuSetDateTime);
			contextMenu.MenuItems.Add(mnuGetRecordsCount);
			contextMenu.MenuItems.Add(mnuEECPRestart);
		}
		/// <summary>
		/// Connect and Disconnect are never disabled here. The visibility of the restart item is
		/// recomputed from the current type on every call.
		/// </summary>
		private void SetContextMenuEnable(bool enable)
		{
			mnuSendAllSettings.Enabled = enable;
			mnuSetDateTime.Enabled = enable;
			mnuGetRecordsCount.Enabled = enable;
			mnuEECPRestart.Visible = (DeviceType == DeviceType.EECPReader);
			mnuEECPRestart.Enabled = enable;
		}
		
		/// <summary>
		/// Get default readers for specific device type. 
		/// </summary>
		internal ReaderCollection GetDefaultReaders(DeviceType deviceType)
		{
			ReaderCollection dr = new ReaderCollection();
			switch (deviceType)
			{
				case DeviceType.EECPReader:
					// Creates 19 buttons numbered 1 to 19, labelled by group (i - 1) / 6 + 1 and
					// key (i - 1) % 6 + 1. For example, i = 1 gives "Tlačidlo 1-F1", i = 6 gives
					// "1-F6", i = 7 gives "2-F1" and i = 19 gives "4-F1". SendReadersSettings
					// sends all 19 texts, so the count has to stay at 19.
					for (int i = 1; i <= 19; i++)
						dr.Add(new Reader("", i, "Tlačidlo " + (((i - 1) / 6) + 1).ToString() + "-F" + (((i - 1) % 6) + 1).ToString(), false, DefaultReader.None));
					// Only the first seven entries receive a text and category and become active;
					// the rest keep DefaultReader.None and stay inactive. Only the first entry is
					// set explicitly to Direction.Into.
					dr[0].Text = "Príchod";
					dr[0].DefaultReader = DefaultReader.Do_Z_Prace;
					dr[0].Direction = Direction.Into;
					dr[0].Active = true;
					dr[1].Text = "Odchod";
					dr[1].DefaultReader = DefaultReader.Do_Z_Prace;
					dr[1].Active = true;
					dr[2].Text = "Strava";
					dr[2].DefaultReader = DefaultReader.Strava;
					dr[2].Active = true;
					dr[3].Text = "Sluzobne";
					dr[3].DefaultReader = DefaultReader.Sluzobne;
					dr[3].Active = true;
					dr[4].Text = "Súkromne";
					dr[4].DefaultReader = DefaultReader.Sukromne;
					dr[4].Active = true;
					dr[5].Text = "Lekár";
					dr[5].DefaultReader = DefaultReader.Paragraf;
					dr[5].Active = true;
					dr[6].Text = "Dovolenka";
					dr[6].DefaultReader = DefaultReader.Dovolenka;
					dr[6].Active = true;
					break;
				case DeviceType.CPT1Reader:
					// CPT1 readers are keyed by the indexes 0 to 8 through the integer overload of
					// the constructor.
					dr.Add(new Reader(0, "Do/Z práce",true,DefaultReader.Do_Z_Prace,true,true));
					dr.Add(new Reader(1, "Strava",true,DefaultReader.Strava,true,true));
					dr.Add(new Reader(2, "Služobne",true,DefaultReader.Sluzobne,true,true));
					dr.Add(new Reader(3, "Súkromne",true,DefaultReader.Sukromne,true,true));
					dr.Add(new Reader(4, "Lekár",true,DefaultReader.Paragraf,true,true));
					dr.Add(new Reader(5, "Služobná cesta",true,DefaultReader.Sluzobna_cesta,true,true));
					dr.Add(new Reader(6, "Dovolenka",true,DefaultReader.Dovolenka,true,true));
					dr.Add(new Reader(7, "Náhradné voľno",true,DefaultReader.Nahradne_volno,true,true));
					dr.Add(new Reader(8, "Iné",true,DefaultReader.Ine,true,true));
					break;
				case DeviceType.Logic310:
					// Both the order and the count of these seven entries matter:
					// SendReadersSettings maps indexes 0 through 6 to ReaderInto, Reader1 to
					// Reader5 and ReaderOuto.
					dr.Add(new Reader("Príchod", 1, "Príchod",true,DefaultReader.Do_Z_Prace,Direction.Into,true,true));
					dr.Add(new Reader("Strava", 68, "Snímač 1",true,DefaultReader.Strava,Direction.OutOf,true,true));
					dr.Add(new Reader("Služobne", 69, "Snímač 2",true,DefaultReader.Sluzobne,Direction.OutOf,true,true));
					dr.Add(new Reader("Súkromne", 70, "Snímač 3",true,DefaultReader.Sukromne,Direction.OutOf,true,true));
					dr.Add(new Reader("Lekár", 71, "Snímač 4",true,DefaultReader.Paragraf,Direction.OutOf,true,true));
					dr.Add(new Reader("Iné", 72, "Snímač 5",true,DefaultReader.Ine,Direction.OutOf,true,true));
					dr.Add(new Reader("Odchod", 2, "Odchod",true,DefaultReader.Do_Z_Prace,Direction.OutOf,true,true));
					break;
				case DeviceType.IGuard:
					// Six entries keyed 0 to 5; only the first one is Direction.Into.
					dr.Add(new Reader("Príchod", 0, "Príchod",true, DefaultReader.Do_Z_Prace,Direction.Into,true,true));
					dr.Add(new Reader("Strava", 1, "F1",true,DefaultReader.Strava,Direction.OutOf,true,true));
					dr.Add(new Reader("Služobne", 2, "F2",true,DefaultReader.Sluzobne,Direction.OutOf,true,true));
					dr.Add(new Reader("Súkromne", 3, "F3",true,DefaultReader.Sukromne,Direction.OutOf,true,true));
					dr.Add(new Reader("Lekár", 4, "F4",true, DefaultReader.Paragraf,Direction.OutOf,true,true));
					dr.Add(new Reader("Odchod", 5, "Odchod",true,DefaultReader.Do_Z_Prace,Direction.OutOf,true,true));
					break;
				case DeviceType.CheckPointDB:
					// Nineteen entries keyed by fixed strings. Of these, only "Príchod" is given
					// Direction.Into explicitly.
					dr.Add(new Reader("AAAAAAAAAA", "Do/Z Práce",true,DefaultReader.Do_Z_Prace,true,true));
					dr.Add(new Reader("AAAAAAAAAB", "Strava",true,DefaultReader.Strava,true,true));
					dr.Add(new Reader("AAAAAAAAAC", "Služobne",true,DefaultReader.Sluzobne,true,true));
					dr.Add(new Reader("AAAAAAAAAD", "Súkromne",true,DefaultReader.Sukromne,true,true));
					dr.Add(new Reader("AAAAAAAAAE", "Dovolenka",true,DefaultReader.Dovolenka,true,true));
					dr.Add(new Reader("AAAAAAAAAF", "Iné",true, DefaultReader.Ine, true, true));
					dr.Add(new Reader("AAAAAAAAAG", "Náhradné voľno",true,DefaultReader.Nahradne_volno,true,true));
					dr.Add(new Reader("AAAAAAAAAH", "Presun",true,DefaultReader.Presun,true,true));
					dr.Add(new Reader("AAAAAAAAAI", "Nadčas",true,DefaultReader.Nadcas,true,true));
					dr.Add(new Reader("AAAAAAAAAJ", "OČR",true,DefaultReader.OCR,true,true));
					dr.Add(new Reader("AAAAAAAAAK", "Paragraf",true,DefaultReader.Paragraf,true,true));
					dr.Add(new Reader("AAAAAAAAAL", "Príchod",true,DefaultReader.Do_Z_Prace,Direction.Into,true,true));
					dr.Add(new Reader("AAAAAAAAAM", "Odchod",true, DefaultReader.Do_Z_Prace, true, true));
					dr.Add(new Reader("AAAAAAAAAN", "Choroba",true,DefaultReader.Choroba,true,true));
					dr.Add(new Reader("AAAAAAAAAO", "Dvere",true,DefaultReader.Dvere,true,true));
					dr.Add(new Reader("AAAAAAAAAP", "Služobná cesta",true,DefaultReader.Sluzobna_cesta,true,true));
					dr.Add(new Reader("AAAAAAAAAQ", "Vyšetrenie",true,DefaultReader.Vysetrenie,true,true));
					dr.Add(new Reader("AAAAAAAAAR", "Sprevádzanie",true,DefaultReader.Sprevadzanie,true,true));
					dr.Add(new Reader("AAAAAAAAAS", "Sprev. s dieť. ZPS",true,DefaultReader.SprevadzanieZPS,true,true));
					break;
				case DeviceType.RecordsReader:
					// Nineteen entries keyed 1 to 19. The WDevice case below repeats the same list
					// entry for entry.
					dr.Add(new Reader(1, "Do/Z Práce",true,DefaultReader.Do_Z_Prace,true,true));
					dr.Add(new Reader(2, "Strava",true,DefaultReader.Strava,true,true));
					dr.Add(new Reader(3, "Služobne",true,DefaultReader.Sluzobne,true,true));
					dr.Add(new Reader(4, "Súkromne",true,DefaultReader.Sukromne,true,true));
					dr.Add(new Reader(5, "Dovolenka",true,DefaultReader.Dovolenka,true,true));
					dr.Add(new Reader(6, "Iné",true,DefaultReader.Ine,true,true));
					dr.Add(new Reader(7, "Náhradné voľno",true,DefaultReader.Nahradne_volno,true,true));
					dr.Add(new Reader(8, "Presun",true,DefaultReader.Presun,true,true));
					dr.Add(new Reader(9, "Nadčas",true,DefaultReader.Nadcas,true,true));
					dr.Add(new Reader(10, "OČR",true,DefaultReader.OCR,true,true));
					dr.Add(new Reader(11, "Paragraf",true,DefaultReader.Paragraf,true,true));
					dr.Add(new Reader(12, "Príchod",true,DefaultReader.Prichod,Direction.Into,true,true));
					dr.Add(new Reader(13, "Dochod",true, DefaultReader.Odchod, true, true));
					dr.Add(new Reader(14, "Choroba",true,DefaultReader.Choroba,true,true));
					dr.Add(new Reader(15, "Dvere",true,DefaultReader.Dvere,true,true));
					dr.Add(new Reader(16, "Služobná cesta",true,DefaultReader.Sluzobna_cesta,true,true));
					dr.Add(new Reader(17, "Vyšetrenie",true,DefaultReader.Vysetrenie,true,true));
					dr.Add(new Reader(18, "Sprevádzanie",true,DefaultReader.Sprevadzanie,true,true));
					dr.Add(new Reader(19, "Sprev. s dieť. ZPS",true,DefaultReader.SprevadzanieZPS,true,true));
					break;
				case DeviceType.WDevice:
					dr.Add(new Reader(1, "Do/Z Práce",true,DefaultReader.Do_Z_Prace,true,true));
					dr.Add(new Reader(2, "Strava",true,DefaultReader.Strava,true,true));
					dr.Add(new Reader(3, "Služobne",true,DefaultReader.Sluzobne,true,true));
					dr.Add(new Reader(4, "Súkromne",true,DefaultReader.Sukromne,true,true));
					dr.Add(new Reader(5, "Dovolenka",true,DefaultReader.Dovolenka,true,true));
					dr.Add(new Reader(6, "Iné",true,DefaultReader.Ine,true,true));
					dr.Add(new Reader(7, "Náhradné voľno",true,DefaultReader.Nahradne_volno,true,true));
					dr.Add(new Reader(8, "Presun",true,DefaultReader.Presun,true,true));
					dr.Add(new Reader(9, "Nadčas",true,DefaultReader.Nadcas,true,true));
					dr.Add(new Reader(10, "OČR",true,DefaultReader.OCR,true,true));
					dr.Add(new Reader(11, "Paragraf",true,DefaultReader.Paragraf,true,true));
					dr.Add(new Reader(12, "Príchod",true,DefaultReader.Prichod,Direction.Into,true,true));
					dr.Add(new Reader(13, "Dochod",true, DefaultReader.Odchod, true, true));
					dr.Add(new Reader(14, "Choroba",true,DefaultReader.Choroba,true,true));
					dr.Add(new Reader(15, "Dvere",true,DefaultReader.Dvere,true,true));
					dr.Add(new Reader(16, "Služobná cesta",true,DefaultReader.Sluzobna_cesta,true,true));
					dr.Add(new Reader(17, "Vyšetrenie",true,DefaultReader.Vysetrenie,true,true));
					dr.Add(new Reader(18, "Sprevádzanie",true,DefaultReader.Sprevadzanie,true,true));
					dr.Add(new Reader(19, "Sprev. s dieť. ZPS",true,DefaultReader.SprevadzanieZPS,true,true));
					break;
				case DeviceType.ExternDevice:
					// Builds one reader for every DefaultReader value except None, keyed by the
					// value's integer and labelled with its description. Prichod and Odchod are
					// both filed under Do_Z_Prace, and only Prichod gets Direction.Into.
					// Enum.GetValues returns the values sorted by their underlying numbers, so
					// that is also the order of the readers.
					Array values = Enum.GetValues(typeof(DefaultReader));
					for (int i = 0; i < values.Length; i++)
					{
						DefaultReader dReader = (DefaultReader)values.GetValue(i);
						int val = (int)dReader;
						if (dReader != DefaultReader.None)
							dr.Add(new Reader(EnumTypeConverter.GetDescription(dReader), val, EnumTypeConverter.GetDescription(dReader),true,(dReader == DefaultReader.Prichod || dReader == DefaultReader.Odchod)?DefaultReader.Do_Z_Prace:dReader,(dReader == DefaultReader.Prichod)?Direction.Into:Direction.OutOf,true,true));
					}
					break;
				case DeviceType.Bus485:
					// The same construction as ExternDevice. For Bus485, however, the
					// DeviceReaders getter returns the config's Bus485Devices, so this list sits
					// in Readers without being returned by DeviceReaders.
					Array values485 = Enum.GetValues(typeof(DefaultReader));
					for (int i = 0; i < values485.Length; i++)
					{
						DefaultReader dReader = (DefaultReader)values485.GetValue(i);
                    	int val = (int)dReader;
                    	if (dReader != DefaultReader.None)
							dr.Add(new Reader(EnumTypeConverter.GetDescription(dReader), val, EnumTypeConverter.GetDescription(dReader),true,(dReader == DefaultReader.Prichod || dReader == DefaultReader.Odchod)?DefaultReader.Do_Z_Prace:dReader,(dReader == DefaultReader.Prichod)?Direction.Into:Direction.OutOf,true,true));
					}
					break;
			}
			return dr;
		}
		/// <summary>
		/// Returns true only for EECPReader and Logic310. Refresh uses it so that the reader list
		/// is editable only for those two types; every other type, listed or not, returns false.
		/// </summary>
		internal static bool ReadersIsNotCostant(DeviceType deviceType)
		{
			switch (deviceType)
			{
				case DeviceType.None:
					return false;
				case DeviceType.EECPReader:
					return true;
				case DeviceType.CPT1Reader:
					return false;
				case DeviceType.RecordsReader:
					return false;
				case DeviceType.DataImporterFile:
					return false;
				case DeviceType.Logic310:
					return true;
				case DeviceType.Bus485:
					return false;
				case DeviceType.IGuard:
					return false;
				case DeviceType.CheckPointDB:
					return false;
				case DeviceType.DateTimeGenerator:
					return false;
				case DeviceType.WDevice:
					return false;
				default:
					return false;
			}
		}
		/// <summary>
		/// Assigning the type already maps DateTimeGenerator to connection None; the explicit
		/// assignment repeats it. The readers are empty because GetDefaultReaders has no case for
		/// this type.
		/// </summary>
		internal static Device GetDateTimeGeneratorDevice()
		{
			Device dtDevice = new Device();
			dtDevice.DeviceType = DeviceType.DateTimeGenerator;
			dtDevice.Name = "Systémový čas";
			dtDevice.ConnectionType = ConnectionType.None;
			return dtDevice;
		}
		
		/// <summary>
		/// Recomputes all grid attributes from the current type, connection type and WClient,
		/// writing defaults first and narrower overrides after them. For example, the server fields
		/// are first locked, and only the WDevice branch can unlock them again.
		/// </summary>
		public void Refresh()
		{
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.DefaultValue, this, "ConnectionType", (deviceType == DeviceType.None));
			
			List<Enum> avConnectionTypes = new List<Enum>();
			avConnectionTypes.Add(ConnectionType.None);
			// The type is read-only for CheckPointDB, and for WDevice when it is a client; editable
			// for every other type.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DeviceType",(DeviceType == DeviceType.CheckPointDB || (DeviceType == DeviceType.WDevice && WClient)));
			// Only EECPReader offers more than one real connection, so it is the only type whose
			// connection can be chosen here.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"ConnectionType",(DeviceType != DeviceType.EECPReader));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ServerIP", (true));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ServerPort", (true));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "OpenTimeout", (true));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "SendTimeout", (true));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ReceiveTimeout", (true));
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "CloseTimeout", (true));
			switch (deviceType)
			{
				// With no type chosen, Name and DevicePassword are locked; every other listed type
				// unlocks Name.
				case DeviceType.None:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(true));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					break;
				case DeviceType.EECPReader:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(false));
					// The list for EECP becomes None, SerialPort and TcpIp. Most other types add
					// exactly one connection, while None, IGuard and ExternDevice add none, which
					// makes the field read-only below.
					avConnectionTypes.Add(ConnectionType.SerialPort);
					avConnectionTypes.Add(ConnectionType.TpcIp);
					break;
				case DeviceType.CPT1Reader:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.File);
					break;
				case DeviceType.PersonalCardsReader:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.File);
					break;
				case DeviceType.RecordsReader:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.File);
					break;
				case DeviceType.DataImporterFile:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.File);
					break;
				case DeviceType.Logic310:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.TpcIp);
					break;
				case DeviceType.Bus485:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(false));
					avConnectionTypes.Add(ConnectionType.SerialPort);
					break;
				case DeviceType.IGuard:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					break;
				case DeviceType.CheckPointDB:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					avConnectionTypes.Add(ConnectionType.Database);
					break;
				case DeviceType.WDevice:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					// For a WDevice the server address, port and timeouts are editable only when
					// WClient is false.
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ServerIP", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ServerPort", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "OpenTimeout", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "SendTimeout", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ReceiveTimeout", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "CloseTimeout", (WClient));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DeviceType", (WClient));
					break;
				case DeviceType.ExternDevice:
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Name",(false));
					dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DevicePassword",(true));
					break;
			}
			// The dropdown for ConnectionType offers only the values collected in the list above.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Values, this,"ConnectionType",avConnectionTypes);
			// When None is the only choice, ConnectionType is made read-only, overriding the value
			// set earlier.
			if (avConnectionTypes.Count == 0 || (avConnectionTypes.Count == 1 && (ConnectionType)avConnectionTypes[0] == ConnectionType.None))
				dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "ConnectionType", (true));
			// Editable only for an EECP reader on TCP/IP, the only case where TryToConnectNo is
			// passed to the connection.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "TryToConnectNo", !(connType == ConnectionType.TpcIp && deviceType == DeviceType.EECPReader));
			// A device with no type locks all four connection objects whatever connType holds.
			if (deviceType == DeviceType.None)
			{
				dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
				dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
				dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
				dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
			}
			else
			{
				// Exactly one connection object is unlocked, the one that matches connType; None
				// and any unknown value lock all four.
				switch (connType)
				{
					case ConnectionType.None:
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
						break;
					case ConnectionType.SerialPort:
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",false);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
						break;
					case ConnectionType.File:
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",false);
						break;
					case ConnectionType.Database:
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",false);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
						break;
					case ConnectionType.TpcIp:
						// A TcpIpPort equal to 1 is replaced with the default port of EECP or
						// Logic310. Refresh therefore changes the stored configuration, not only
						// the grid attributes.
						if (deviceType == DeviceType.EECPReader && tcpIp != null && tcpIp.TcpIpPort == 1)
							tcpIp.TcpIpPort = EECP.TpcIpPort;
						else if (deviceType == DeviceType.Logic310 && tcpIp != null && tcpIp.TcpIpPort == 1)
							tcpIp.TcpIpPort =Logic310.TpcIpPort;
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",false);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
						break;					
					default:
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Rs232",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"TcpIp",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"Database",true);
						dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this,"DirOrFile",true);
						break;
				}			
			}
			// The reader list is read-only unless ReadersIsNotCostant returns true for the type.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly,this,"Readers",!ReadersIsNotCostant(deviceType));
		}
		/// <summary>
		/// The types that return true here are exactly the cases Test handles; for every other type
		/// Test throws. The two switches have to be changed together.
		/// </summary>
		public bool CanTestDevice()
		{
			switch (deviceType)
			{
				case DeviceType.None:
					return false;
				case DeviceType.EECPReader:
					return true;
				case DeviceType.CPT1Reader:
					return false;
				case DeviceType.DataImporterFile:
					return false;
				case DeviceType.Logic310:
					return true;
				case DeviceType.Bus485:
					return true;
				case DeviceType.CheckPointDB:
					return true;
				case DeviceType.DateTimeGenerator:
					return false;
				case DeviceType.WDevice:
					return true;
				default:
					return false;
			}
		}
		/// <summary>
		/// Returns Yes when communication succeeds, No when the device does not answer, and Cancel
		/// when the connection is set up wrongly or the address dialog is cancelled. Only the
		/// WDevice branch catches nothing but still releases its client; exceptions from the other
		/// branches are not caught here.
		/// </summary>
		public DialogResult Test()
		{
			DialogResult ret;
			switch (deviceType)
			{
				// Success simply means the connection opened and was closed again. If Open fails,
				// the exception reaches the caller instead of producing No.
				case DeviceType.CheckPointDB:
					string connString = Database.ConnectionString;
					SqlConnection cn = new SqlConnection(connString);
					cn.Open();
					cn.Close();
					return DialogResult.Yes;
				
				case DeviceType.EECPReader:
					// An EECP reader that the settings object currently holds connected is not
					// tested; the method returns Cancel instead.
					if (deviceSetting is EECPSettings && (deviceSetting as EECPSettings).Connected)
					{
						MessageBox.Show("Zariadenie je práve pripojené pre nastavovanie, nie je možné testovať spojenie.");
						return DialogResult.Cancel;
					}
					if (connType == ConnectionType.SerialPort)
					{
						EECP eecpPort = new EECP(Rs232.Port, Rs232.BaudRate);
						if (!eecpPort.CommunicationTest(true))
							return DialogResult.No;
						return DialogResult.Yes;
							
					}
					else if (connType == ConnectionType.TpcIp)
					{
						EECP cl = new EECP(TcpIp.TcpIpPort, TcpIp.TcpIpAddress, TcpIp.Timeout);
						// The retry setting is applied before the test so that it takes effect
						// during this test.
						cl.TryToConnectNo = TryToConnectNo;
						if (!cl.CommunicationTest(true))
							return DialogResult.No;
						return DialogResult.Yes;
					}
					MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
					return DialogResult.Cancel;
				case DeviceType.Logic310:
					if (deviceSetting is Logic310Settings && (deviceSetting as Logic310Settings).Connected)
					{
						MessageBox.Show("Zariadenie je práve pripojené pre nastavovanie, nie je možné testovať spojenie.");
						return DialogResult.Yes;
					}
					if (connType == ConnectionType.TpcIp)
					{
						// The timeout defaults to 4 unless a Logic310Settings object supplies its
						// own value.
						int to = 4;
						if (DeviceSetting is Logic310Settings)
							to = (DeviceSetting as Logic310Settings).Timeout;
						Logic310 l310 = new Logic310(TcpIp.TcpIpPort, TcpIp.TcpIpAddress, to);
						if (!l310.CommunicationTest(true))
							return DialogResult.No;
						return DialogResult.Yes;
					}
					MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
					return DialogResult.Cancel;
				case DeviceType.Bus485:
					if (connType == ConnectionType.SerialPort)
					{
						// An instance that is already running is found by matching DeviceGuid. The
						// address dialog is shown before the search result is used.
						List<Bus485> runningDevices = Bus485Server.RunningDevices;
						Bus485 bus485 = runningDevices.Where(x => x.DeviceSettings != null && x.DeviceSettings.DeviceGuid ==DeviceGuid).FirstOrDefault();
						bool removeBus485 = false;
						int address = GetBus485Address();
						// A temporary instance is created only when none is running and an address
						// was entered; removeBus485 is true only in that case. For example,
						// entering address 5 with nothing running opens a new Bus485 on the
						// configured port and baud rate.
						if(bus485 == null && address > 0)
						{
							removeBus485 = true;
							bus485 = new Bus485(DeviceSettingBus485Config);
							bus485.Initialize(Rs232.Port, Rs232.BaudRate, 200);
						}

						if(address > 0)
						{
							if (!bus485.CommunicationTest(address,removeBus485))
								return DialogResult.No;
							return DialogResult.Yes;
						}
						// Reached when the address dialog was cancelled (address -1); nothing has
						// been opened at that point.
						return DialogResult.Cancel;
					}
					MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
					return DialogResult.Cancel;
				case DeviceType.WDevice:
					// A null or empty reply from TestCommunication means No, and any text means
					// Yes. Close runs in finally, so the client is released even when the test
					// throws.
					Client client = new Client(this);
					try
					{
						ret = string.IsNullOrEmpty(client.TestCommunication())?DialogResult.No:DialogResult.Yes;
					}
					finally
					{
						client.Close();
					}
					break;		
				default: throw new Exception("Zariadenie nepodporuje funkciu testovania."); 
			}
			return ret;
		}
		/// <summary>
		/// Shows a modal dialog limited to 1 to 255 and prefilled with the last address used. On OK
		/// the value is stored for the next call and returned; any other result returns -1.
		/// </summary>
		public static int GetBus485Address()
		{
			DataInput input = new DataInput();
			input.InitInput("Adresa zariadenia", "Zadajte prosím adresu zariadenia.",1,255,LastBus485Address);
			if(input.ShowDialog() == DialogResult.OK)
			{
				LastBus485Address = input.InputIntValue;
				return LastBus485Address;
			}
			return -1;
		}
		/// <summary>
		/// Returns true for EECPReader, Logic310, Bus485, IGuard and CheckPointDB; every other type
		/// returns false.
		/// </summary>
		public bool HasOwnSettings()
		{
			switch (deviceType)
			{
				case DeviceType.None:
					return false;
				case DeviceType.EECPReader:
					return true;
				case DeviceType.CPT1Reader:
					return false;
				case DeviceType.DataImporterFile:
					return false;
				case DeviceType.Logic310:
					return true;
				case DeviceType.Bus485:
					return true;
				case DeviceType.IGuard:
					return true;
				case DeviceType.CheckPointDB:
					return true;
				case DeviceType.DateTimeGenerator:
					return false;
				default:
					return false;
			}
		}
		/// <summary>
		/// Always replaces DeviceSetting, discarding any earlier settings; types without a case get
		/// null.
		/// </summary>
		private void InitializeOwnSettings(DeviceType deviceType)
		{
			switch (deviceType)
			{
				case DeviceType.Logic310:
					DeviceSetting = new Logic310Settings();
					break;
				case DeviceType.EECPReader:
					DeviceSetting = new EECPSettings();
					break;
				case DeviceType.IGuard:
					DeviceSetting = new GuardSettings();
					break;
				case DeviceType.Bus485:
					DeviceSetting = new Bus485Config();
					// The collection is pushed into the new config explicitly because the
					// DeviceCollection setter forwards it only when a config already exists.
					this.DeviceSettingBus485Config.DeviceCollection = this.DeviceCollection;
					break;
				default:
					DeviceSetting = null;
					break;
			}
			SetReadersToDeviceSettings(deviceType);
		}
		/// <summary>
		/// Uses the stored type, so callers that only changed the readers do not have to pass the
		/// type.
		/// </summary>
		public void SetReadersToDeviceSettings()
		{
            SetReadersToDeviceSettings(deviceType);
		}
		/// <summary>
		/// The casts assume DeviceSetting already holds the matching settings class; a different
		/// class throws and null fails on the assignment. The settings object receives the device's
		/// own collection, not a copy, so edits made through either are visible to both. Bus485
		/// needs nothing here because its readers come from its config.
		/// </summary>
		public void SetReadersToDeviceSettings(DeviceType deviceType)
		{
			switch (deviceType)
			{
				case DeviceType.Logic310:
					((Logic310Settings)DeviceSetting).Readers = DeviceReaders;
					((Logic310Settings)DeviceSetting).SendReadersSettings += Device_SendReadersSettings;
					break;
				case DeviceType.EECPReader:
					((EECPSettings)DeviceSetting).Readers = DeviceReaders;
					((EECPSettings)DeviceSetting).SendReadersSettings += Device_SendReadersSettings;
					break;
				case DeviceType.Bus485:
                    break;
			}
		}
		/// <summary>
		/// Only EECP and Logic310 settings get their default values applied against the current
		/// grid. Any error is shown in a message box rather than thrown.
		/// </summary>
		internal void SetDefaultValueProperty()
		{
			try
			{
				if (DeviceType == DeviceType.EECPReader || DeviceType == DeviceType.Logic310)
				{
					if (DeviceSetting != null && deviceSetting is IDynamicAttributeManager)
						((IDynamicAttributeManager)deviceSetting).DynamicAttributeManager.SetDefaultValueAttribute(deviceSetting,propertyGrid);
				}
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(ex).Show(null);
			}
		}
		#endregion override methods
		
		#region contextMenu
		/// <summary>
		/// An open connection is closed before reconnecting, and the result is kept in
		/// deviceIsConnected. The menu state and the grid attributes are then updated. Unsupported
		/// types return before touching the menu, and any exception is wrapped with a short message
		/// and shown.
		/// </summary>
		private void Connect(object sender,EventArgs e)
		{
			try
			{
				switch (DeviceType)
				{
					case DeviceType.EECPReader:
						EECPSettings settingsEECP = (EECPSettings)DeviceSetting;
						if (connType == ConnectionType.SerialPort)
						{
							// The serial link is closed with PortClose and the TCP link with
							// PortDisconnect, matching the connection currently in use.
							if (settingsEECP != null && settingsEECP.EECP != null && settingsEECP.EECP.Connected)
								settingsEECP.EECP.PortClose();
							deviceIsConnected = settingsEECP.Connect(Rs232.Port, Rs232.BaudRate);
						}
						else if (connType == ConnectionType.TpcIp)
						{
							if (settingsEECP != null && settingsEECP.EECP != null && settingsEECP.EECP.Connected)
								settingsEECP.EECP.PortDisconnect();
							deviceIsConnected = settingsEECP.Connect(TcpIp.TcpIpPort, TcpIp.TcpIpAddress, TcpIp.Timeout);
							// The retry count is set only after Connect returns, so it does not
							// apply to this first connection attempt.
							settingsEECP.EECP.TryToConnectNo = TryToConnectNo;
						}
						else
							MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
						break;
					case DeviceType.Logic310:
						if (connType == ConnectionType.TpcIp)
						{
							Logic310Settings settings310 = (Logic310Settings)DeviceSetting;
							if (settings310 != null && settings310.Logic310 != null && settings310.Logic310.Connected)
								settings310.Disconect();
							deviceIsConnected = settings310.Connect(TcpIp.TcpIpPort, TcpIp.TcpIpAddress);
						}
						else
							MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
						break;
					default:
						MessageBox.Show("Zariadenie nie je možné pripojiť. Zariadenie túto možnosť nepodporuje.", "Pripojenie zariadenia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
				}
				SetContextMenuEnable(deviceIsConnected);
				Refresh();
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(new Exception("Pripojenie zlyhalo",ex)).Show(null);
			}
		}
		private void Disconnect(object sender,EventArgs e)
		{
			try
			{
				switch (DeviceType)
				{
					case DeviceType.EECPReader:
						EECPSettings settingsEECP = (EECPSettings)DeviceSetting;
						// After a serial disconnect the device is treated as disconnected whatever
						// Disconect returns. On TCP/IP the negated return value decides the state.
						if (connType == ConnectionType.SerialPort)
						{
							settingsEECP.Disconect();
							deviceIsConnected = false;
						}
						else if (connType == ConnectionType.TpcIp)
							deviceIsConnected = !settingsEECP.Disconect();
						else
							MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
						break;
					case DeviceType.Logic310:
						if (connType == ConnectionType.TpcIp)
						{
							Logic310Settings settings310 = (Logic310Settings)DeviceSetting;
							settings310.Disconect();
							deviceIsConnected = false;
						}
						else
							MessageBox.Show("Nesprávne nastavené pripojenie na zariadenie.");
						break;
					default:
						MessageBox.Show("Zariadenie nie je možné odpoji5. Zariadenie túto možnosť nepodporuje.", "Odpojenie zariadenia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
				}
				SetContextMenuEnable(deviceIsConnected);
				Refresh();
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(new Exception("Odpojenie zlyhalo",ex)).Show(null);
			}
		}
		/// <summary>
		/// The settings are sent first, and then the reader texts are sent separately. The success
		/// message reflects only the first step, because failures in SendReadersSettings are shown
		/// by that method itself.
		/// </summary>
		private void SendAllSettings(object sender,EventArgs e)
		{
			try
			{
				bool success = false;
				switch (DeviceType)
				{
					case DeviceType.EECPReader:
						success = ((EECPSettings)DeviceSetting).SendAllSettings();
						break;
					case DeviceType.Logic310:
						success = ((Logic310Settings)DeviceSetting).SendAllSettings();
						break;
					default:
						DeviceSetting = null;
						break;
				}
				SendReadersSettings(deviceType);
				if (success)
					MessageBox.Show("Zariadenie bolo nastavené.");
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(ex).Show(null);
			}
		}
		private void SetDateTime(object sender,EventArgs e)
		{
			try
			{
				bool success = false;
				switch (DeviceType)
				{
					case DeviceType.EECPReader:
						// Sends the local time of this computer, taken at the moment of the click.
						success = ((EECPSettings)DeviceSetting).EECP.SetDateTime(DateTime.Now);
						break;
					case DeviceType.Logic310:
						success = ((Logic310Settings)DeviceSetting).Logic310.SetDateTime(DateTime.Now);
						break;
					default:
						DeviceSetting = null;
						break;
				}
				if (success)
					MessageBox.Show("Čas bol nastavený.");
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(ex).Show(null);
			}
		}
		/// <summary>
		/// Unlike the other menu handlers there is no try/catch here. Types other than EECP and
		/// Logic310 report a count of 0.
		/// </summary>
		private void GetRecourdsCount(object sender,EventArgs e)
		{
			int count = 0;
			switch (DeviceType)
			{
				case DeviceType.EECPReader:
					count = ((EECPSettings)DeviceSetting).EECP.GetAllRecordsCount();
					break;
				case DeviceType.Logic310:
					count = ((Logic310Settings)DeviceSetting).Logic310.GetItemsCount(DateTime.Now);
					break;
				default:
					DeviceSetting = null;
					break;
			}
			MessageBox.Show("Počet nevyčítaných snímaní v zariadení: "+ count + ".", "DataReader");
			
		}
		private void EECPRestart(object sender, EventArgs e)
		{
			switch (DeviceType)
			{
				// After the restart the settings-related items are disabled, while Connect and
				// Disconnect remain available.
				case DeviceType.EECPReader:
					((EECPSettings)DeviceSetting).Restart();
					SetContextMenuEnable(false);
					MessageBox.Show("Zariadenie bolo reštartované.");
					break;
				default:
					DeviceSetting = null;
					break;
			}
		}
		internal DialogResult ControlReaders()
		{
			return DialogResult.None;
		}
		/// <summary>
		/// Asks only when an EECP device reports NeedRestart. Yes restarts the device, and the
		/// answer is returned so that a Cancel reaches the caller. In all other cases it returns No
		/// without showing anything.
		/// </summary>
		public DialogResult ControlEECPRestart()
		{
			if (deviceType == DeviceType.EECPReader && deviceSetting != null && ((EECPSettings)deviceSetting).NeedRestart)
			{
				DialogResult response = MessageBox.Show("Zariadeniu '" + Name + "' ste zmenili nastavenia. Ak chcete, aby sa tieto zmenené nastavenia na zariadení prejavili, musíte zariadenie reštartovať." +
				                                        "\n\nChcete reštartovať zariadenie '" + Name + "'?", "DataReader", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (response == DialogResult.Yes)
					EECPRestart(this,EventArgs.Empty);
				return response;
			}
			return DialogResult.No;
		}
		#endregion contextMenu
		
		#region extend of methods
        /// <summary>
        /// Subscribed in SetReadersToDeviceSettings; it sends the texts for the device's current
        /// type, not for the sender.
        /// </summary>
        private void Device_SendReadersSettings(object sender, EventArgs e)
        {
            SendReadersSettings(deviceType);
        }

		/// <summary>
		/// Logic310 needs at least seven readers and EECP nineteen, because fixed indexes are read.
		/// With fewer entries the indexing fails, and the exception is shown in a message box
		/// rather than rethrown.
		/// </summary>
		private void SendReadersSettings(DeviceType deviceType)
		{
			try
			{
				switch (deviceType)
				{
					case DeviceType.Logic310:
						Logic310Settings settings310 = (Logic310Settings)DeviceSetting;
						settings310.Logic310.SetMessage(Logic310.MessageNo.ReaderInto,DeviceReaders[0].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.Reader1,DeviceReaders[1].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.Reader2,DeviceReaders[2].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.Reader3,DeviceReaders[3].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.Reader4,DeviceReaders[4].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.Reader5,DeviceReaders[5].Text);
						settings310.Logic310.SetMessage(Logic310.MessageNo.ReaderOuto,DeviceReaders[6].Text);
						break;
					case DeviceType.EECPReader:
						EECPSettings settingsEECP = (EECPSettings)DeviceSetting;
						// Button i receives the text of reader i - 1. For example, with the
						// default EECP readers, button 1 gets "Príchod" and button 8 gets
						// "Tlačidlo 2-F2".
						for (int i = 1; i <= 19; i++)
							settingsEECP.SendButtonConfig(i, i, DeviceReaders[i - 1].Text);
						break;
					default:
						DeviceSetting = null;
						break;
				}
			}
			catch (Exception ex)
			{
				new ExceptionMessageBox(ex).Show(null);
			}
		}
		#endregion extend of methods
		
		/// <summary>
		/// Make a copy of this instance.
		/// </summary>
		/// <returns>Copy of this instance.</returns>
		public virtual Device Copy()
		{
			// A typed wrapper around Clone.
			return Clone() as Device;
		}
		/// <summary>
		/// Clone of the instance.
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone makes a shallow copy. The readers, the attribute manager, the grid,
			// the GUID, the event subscribers and any EECP, Logic310 or Guard settings stay shared
			// with the original, while the four connection objects are replaced below.
			Device dev = (Device)MemberwiseClone();
			if (database != null)
				dev.database = database.Copy();
			if (dirOrFile != null)
				dev.dirOrFile = dirOrFile.Copy();
			if (rs232 != null)
				dev.rs232 = rs232.Copy();
			if (tcpIp != null)
				dev.tcpIp = tcpIp.Copy();
			if (DeviceSettingBus485Config != null)
			{
				// The cloned config replaces DeviceSetting on the copy and is pointed at the
				// original's collection, because Clone on the config does not set it.
				dev.DeviceSettingBus485Config = this.DeviceSettingBus485Config.Clone() as Bus485Config;
				dev.DeviceSettingBus485Config.DeviceCollection = this.DeviceCollection;
			}
			// A new menu is built so that its handlers act on the copy rather than on the
			// original.
			dev.InitializeContextMenu();
			return dev;
		}
	}
}
