/*
 * Holds the terminal's whole configuration as one XML-serialized object that is edited in a
 * property grid and stored in a file found by searching several per-user and shared folders. Load
 * resolves that file through ConfigFilePath and deserializes it; when nothing is read, it builds a
 * default whose toolbar entries come from GetDefaultSettings. Save writes to the same resolved
 * path. The first read of ConfigFilePath also sets StyleFilePath and Transfer.AppDataPath, so
 * those are only meaningful after it. GetNewVersion and Update carry the steps for upgrading older
 * files, which move legacy top-level settings into AttendanceConfig and its toolbar entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Xml.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Serialization;
using Tools.Xml.Serialization;
using Tools.Sys;
using DataTransfer.Classes;
using ZENVEREN.ConfigEPTE.Readers;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;
using Tools.ComponentModel.Design;
using System.Windows.Forms;

namespace ZENVEREN.ConfigEPTE
{
	/// <summary>
	/// Konfigurácia terminálu.
	/// </summary>
	public class Config : ExpandableObject, ICloneable, IDynamicAttributeManager, IXmlSerializationUpdate
	{

		#region Vnútorné premenné.

		private ButtonCollection buttonCollection = new ButtonCollection();

		/// <summary>
		/// Defaults to Ctrl+F9 when the stored file does not set it.
		/// </summary>
		private Shortcut globalShortCut = Shortcut.CtrlF9;


		private int webBrowserTimeSession = 120;

		/// <summary>
		/// Any value assigned through WebBrowserUrl passes through that setter's trimming and
		/// trailing-slash handling; this initial value does not.
		/// </summary>
		private string webBrowserUrl = @"//serverName/dochadzka/";

		// Kláves pre zobrazenie skratiek.
		private Keys showShortcutsShortcut = Keys.Space;

		// Či sa ma zobrazovať ikonky klávesnice na ovládacom panely.
		private bool showKeyboard = true;

		// Či sa ma zobrazovať ikonka chybového trojuholníka na ovládacom panely.
		private bool showWarningTriangel = true;

		// Veľkost konfiguračného formuláru.
		private Size configFormSize = new Size(500, 500);

		// Pozícia konfiguračného formuláru.
		private Point configFormLocation = new Point(100, 100);
		
		// Štýly ovládacieho panela.
		private Style style = Style.Load();

		// Nastavenia tlačidiel pracovného prostredia.
		private ToolBarButtonCollection toolBarCollection = new ToolBarButtonCollection();

		/// <summary>
		/// Static, so it is shared by every Config instance. It stays null until the ConfigFilePath
		/// getter runs, and after that it is returned unchanged for the rest of the process.
		/// </summary>
		private static string configFilePath;

		/// <summary>
		/// Written only as a side effect of the ConfigFilePath getter, so StyleFilePath returns
		/// null until ConfigFilePath has been read once.
		/// </summary>
		private static string styleFilePath;

		// Aplikácia pre spustenie virtuálnej klávesnice.
		private string keyboardOnScreenPath = "osk.exe";

		// Priorita procesu.
		private ProcessPriorityClass processPriority = ProcessPriorityClass.High;

		// Aktuálna verzia programu.
		Version version = new Version(1, 6, 0, 0);

		// Minimálna verzia programu pri ktorej sa d'už pracuje s konfiguračným súborom.
		Version requestVersion = new Version("1.6.0.0");

		// Heslo prihlasovania do nastavení.
		private PasswordValue password = new PasswordValue();

		// Konfigurácia stravného.
		private EatConfig eatConfig = new EatConfig();

		// Konfigurácia výdaja stravy.
		private EatReleasingConfig eatReleasingConfig = new EatReleasingConfig();

		// Konfigurácia dochádzky.
		private AttendanceConfig attendanceConfig = new AttendanceConfig();

		// Kolekcia aktívnych snímačov.
		private ReaderCollection readerCollection = new ReaderCollection();
		
		#endregion

		#region Konštanty.

		/// <summary>
		/// The leading numbers keep these categories in the intended sequence when they are sorted
		/// by name.
		/// </summary>
		private const string CategoryBasic = "1. Základné";
		private const string CategoryDesign = "2. Grafický výzor";
		private const string CategoryImportExport = "3. Automatické nahratie kariet a presuny snímaní";
		private const string CategorySounds = "4. Zvuky";
		#endregion
		/// <summary>
		/// Cesta ku konfiguračnému súboru štýlov grafických vecí.
		/// </summary>
		[Browsable(true)]
		[Description("Konfiguračný súbor s nastavenia ohladom polohy a veľkosti terminálu sa nachádza na tejto adrese.")]
        [DisplayName("Cesta k Style súboru")]
		[System.ComponentModel.Category(CategoryBasic)]
		[XmlIgnore]
		[ReadOnly(true)]
		[OrderProperty(2)]
		public static string StyleFilePath
		{
			get
			{
				// This field is not filled here. A caller needing the style path must read
				// ConfigFilePath first.
				return styleFilePath;
			}
		}

		/// <summary>
		/// Cesta ku konfiguračnému súboru.
		/// </summary>
		[Browsable(true)]
		[Description("Konfiguračný súbor so všetkými nastavenia sa nachádza na tejto adrese.")]
        [DisplayName("Cesta ku konfiguračnému súboru")]
		[System.ComponentModel.Category(CategoryBasic)]
		[XmlIgnore]
		[ReadOnly(true)]
		[OrderProperty(1)]
		public static string ConfigFilePath
		{
			get
			{
				// The search below runs only once per process. Later reads return the cached path
				// even if files appear or disappear afterwards.
				if (!string.IsNullOrEmpty(configFilePath)) return configFilePath;
				
				string folder = @"lorviTo\Terminal\";
				string configFileName = @"configEPTE.xml";
				string styleFileName = @"styleEPTE.xml";

				// Candidates are tried in order: local application data, roaming application data,
				// common application data, then the executable's own folder. The first three use
				// the vendor subfolder, and the last uses the bare file name. The first candidate
				// that exists wins.
				List<string> configFiles = new List<string>();
				configFiles.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), folder + configFileName));
				configFiles.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), folder + configFileName));
				configFiles.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder + configFileName));
				configFiles.Add(Path.Combine(Application.StartupPath, "configEPTE.xml"));

				for (int i = 0; i < configFiles.Count; i++)
				{
					FileInfo fileInfo = new FileInfo(configFiles[i]);

					if (fileInfo.Exists)
					{
						configFilePath = configFiles[i];
						break;
					}
				}

				// When no candidate exists, the common application data location is chosen, so a
				// new file is created in the shared folder rather than per user.
				if (string.IsNullOrEmpty(configFilePath))
				{
					configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder + configFileName);
				}

				// Directory.Create does nothing if the folder already exists. It makes sure Save
				// can later write to the path. The style file path is derived from the same
				// folder, and the data transfer layer is pointed at that folder too, so all three
				// share one location.
				new FileInfo(configFilePath).Directory.Create();
				styleFilePath = Path.Combine(Directory.GetParent(configFilePath).ToString(), styleFileName);

				// Nastavia sa data a export v datovom toku.
				Transfer.AppDataPath = Directory.GetParent(configFilePath);

				return configFilePath;
			}
		}

		/// <summary>
		/// Klávesová skratka pro zobrazenie terminálu v režime prezerania dochádzky.
		/// </summary>
        [DisplayName("Klávesová skratka na zobrazenie")]
		[Description("Klávesová skratka, ktorá zobrazí terminál ak je práve minamalizovaný, alebo ak je zobrazený tak ho minimalizuje.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(4)]
		public Shortcut GlobalShortCut
		{
			get
			{
				return globalShortCut;
			}
			set
			{
				globalShortCut = value;
			}
			
		}

		bool showInformator;
		/// <summary>
		/// Či sa ma zobraziť informátor dochádzky.
		/// </summary>
		[Description("")]
        [DisplayName("Zobraziť informátor")]
		[Browsable(false)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(3)]
		public bool ShowInformator
		{
			get
			{
				return showInformator;
			}
			set
			{
				showInformator = value;
			}
		}

		bool showWebBrowser;
		/// <summary>
		/// Či sa ma zobraziť dochádzka.
		/// </summary>
		[Browsable(false)]
		[Description("")]
        [DisplayName("Zobraziť dochádzku")]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(4)]
		public bool ShowWebBrowser
		{
			get
			{
				return showWebBrowser;
			}
			set
			{
				showWebBrowser = value;
			}
		}

		/// <summary>
		/// Čas za ktorý sa terminál vráti na svoju pôvodnú časť.
		/// </summary>
        [DisplayName("Čas návratu pri nečinnosti (sekundy)")]
		[Description("Za ako dlho sa pri nečinnosti pri prezerani dochádzky terminál odhlási. Zadáva sa v sekundách.")]
		[Browsable(false)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(5)]
		public int WebBrowserTimeSession
		{
			get
			{
				return webBrowserTimeSession;
			}
			set
			{
				webBrowserTimeSession = value;
			}
		}

		/// <summary>
		/// Webová dochádzka - url.
		/// </summary>
		[Browsable(false)]
		[Description("Na aký server sa pripája, pri zobrazení dochádzky.")]
        [DisplayName("Webová dochádzka (adresa)")]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(6)]
		public string WebBrowserUrl
		{
			get
			{
				return webBrowserUrl;
			}
			set
			{
				
				if (value.Length > 0)
				{
					webBrowserUrl = value;

					// Zmazú sa biele znaky z oboch strán reťazca
					webBrowserUrl = webBrowserUrl.Trim();

					// Ak url nekončí znakom "/", tak sa pridá, webovská stránka.
					if (webBrowserUrl.Substring(webBrowserUrl.Length - 1, 1) != "/")
					{
						webBrowserUrl = webBrowserUrl + "/";
					}
				}
				else if (value.Length == 0)
				{
					webBrowserUrl = "";
				}
			}
		}

		/// <summary>
		/// Tlačidlo pre zobrazenie skratiek tlačidiel.
		/// </summary>
        [DisplayName("Tlačidlo pre zobrazenie klávesových skratiek")]
		[Description("Po stlačení tejto klávesy sa na displeji zobrazia klávesové skratky jednotlivých tlačidiel.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(7)]
		public Keys ShowShortcutsShortcut
		{
			get
			{
				return showShortcutsShortcut;
			}
			set
			{
				showShortcutsShortcut = value;
			}
		}

		bool showFullScreen;
		/// <summary>
		/// Či sa ma zobraziť terminál na celu obrazovku.
		/// </summary>
        [DisplayName("Celá obrazovka")]
		[Description("Či sa ma terminál zobraziť na celu obrazovku.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(1)]
		public bool ShowFullScreen
		{
			get
			{
				return showFullScreen;
			}
			set
			{
				showFullScreen = value;
			}
		}

		/// <summary>
		/// Či sa ma zobraziť ikonka klávesnice na displeji.
		/// </summary>
        [DisplayName("Zobraziť klávesnicu")]
		[Description("Či sa ma obrazovke terminálu zobraziť ikonka klávesnice pre spustenie klávesnice na displeji (OSK).")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryDesign)]
		[OrderProperty(10)]
		public bool ShowKeyboard
		{
			get
			{
				return showKeyboard;
			}
			set
			{
				showKeyboard = value;
			}
		}

		/// <summary>
		/// Či sa ma zobraziť ikonka trojuholníka na displeji pri chyne.
		/// </summary>
        [DisplayName("Zobraziť výstražný trojuholník pri chybe")]
		[OrderProperty(11)]
		[Description("Či sa ma zobraziť výstražný trojuholník, keď nastane chyba.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryDesign)]
		public bool ShowWarningTriangel
		{
			get
			{
				return showWarningTriangel;
			}
			set
			{
				showWarningTriangel = value;
			}
		}

		bool autoHideToolbarUpRibbon;
		/// <summary>
		/// Či sa ma horna lišta schovávať ak je to vhodné.
		/// </summary>
		[Description("Či sa má automaticky skryť horna lišta, ak je to vhodné " +
		                               "(je zobrazená iba jedna záložka, nie je zobrazené tlačidlo pre spustenie virtuálnej klavesnice, nie je momentalne" +
		                               " zobrazený výstražný trojuholník. Ak sa zobrazí výstražný trojuholník, lišta sa zobrazí.) ")]
        [DisplayName("Automaticky skrývať hornú lištu")]
		[OrderProperty(12)]
		[System.ComponentModel.Category(CategoryDesign)]
		[Browsable(true)]
		public bool AutoHideToolbarUpRibbon
		{
			get
			{
				return autoHideToolbarUpRibbon;
			}
			set
			{
				autoHideToolbarUpRibbon = value;
			}
		}

		/// <summary>
		/// Veľkost konfiguračného formuláru.
		/// </summary>
		[Browsable(false)]
		public Size ConfigFormSize
		{
			get
			{
				return configFormSize;
			}
			set
			{
				configFormSize = value;
			}
		}
		
		/// <summary>
		/// Pozícia konfiguračného formuláru.
		/// </summary>
		[Browsable(false)]
		public Point ConfigFormLocation
		{
			get
			{
				return configFormLocation;
			}
			set
			{
				configFormLocation = value;
			}
		}

		/// <summary>
		/// Objekt štýlu.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Style Style
		{
			get
			{
				return style;
			}
			set
			{
				style = value;
			}
		}

		/// <summary>
		/// Nastaví základné hodnoty ovládacieho panela.
		/// </summary>
		/// <param name="config">Konfigurácia, v ktorej sa nastavia základné hodnoty ovládacieho panela.</param>
		public static void SetDefaultToolBarsValues(Config config)
		{
			// Appends the six default entries without clearing what is already there. Load calls
			// this only when the collection is empty.
			config.AttendanceConfig.ToolBarCollection.AddRange(new ToolBarButton[]{
				GetDefaultSettings(ToolBarButton.Type.Reading),
				GetDefaultSettings(ToolBarButton.Type.EatOrdering),
				GetDefaultSettings(ToolBarButton.Type.EatReleasing),
				GetDefaultSettings(ToolBarButton.Type.Informator),
				GetDefaultSettings(ToolBarButton.Type.Attendance),
				GetDefaultSettings(ToolBarButton.Type.Settings)
			});

			// Sorting after the append lets the collection's own ordering place the entries. Each
			// default carries an Order from 1 to 6.
			config.AttendanceConfig.ToolBarCollection.Sort();
		}

		/// <summary>
		/// Základna kofigurácia jednotlivých tlačidiel.
		/// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
		public static ToolBarButton GetDefaultSettings(ToolBarButton.Type type)
		{
			// Builds a fresh default toolbar entry for each known type on every call, so callers
			// never share instances. A type with no case returns null.
			switch (type)
			{
				// The Reading entry is nested. Its Setting is a ToolBarButtonCollection of four
				// tabs, and only the first tab holds buttons.
				case ToolBarButton.Type.Reading:
					#region Tlačidlá na snímanie.
					ButtonCollection col0 = new ButtonCollection();

					col0.Add(new Button(true, 1,
										"Príchod",
										ButtonColor.Green,
										ButtonType.Image,
										@".\Images\into.png",
										1, 1, DataTransfer.Classes.Global.DefaultReader.Do_Z_Prace, DataTransfer.Classes.Data.Direction.Into, Keys.F1));
					col0.Add(new Button(true, 2,
										"Odchod",
										ButtonColor.Brown,
										ButtonType.Image,
										@".\Images\outof.png",
										1, 2, DataTransfer.Classes.Global.DefaultReader.Do_Z_Prace, DataTransfer.Classes.Data.Direction.OutOf, Keys.F2));
					col0.Add(new Button(true, 3,
										"Strava",
										ButtonColor.Yellow,
										ButtonType.Image,
										@".\Images\dinner.png",
										1, 3, DataTransfer.Classes.Global.DefaultReader.Strava, DataTransfer.Classes.Data.Direction.OutOf, Keys.F3));
					col0.Add(new Button(true, 4,
										"Služobne",
										ButtonColor.Purple,
										ButtonType.Image,
										@".\Images\business.png",
										1, 4, DataTransfer.Classes.Global.DefaultReader.Sluzobne, DataTransfer.Classes.Data.Direction.OutOf, Keys.F4));
					col0.Add(new Button(true, 5,
										"Súkromne",
										ButtonColor.DarkBlue,
										ButtonType.Image,
										@".\Images\private.png",
										1, 5, DataTransfer.Classes.Global.DefaultReader.Sukromne, DataTransfer.Classes.Data.Direction.OutOf, Keys.F5));
					col0.Add(new Button(true, 6,
										"Lekár",
										ButtonColor.Red,
										ButtonType.Image,
										@".\Images\doctor.png",
										1, 6, DataTransfer.Classes.Global.DefaultReader.Vysetrenie, DataTransfer.Classes.Data.Direction.OutOf, Keys.F6));
					col0.Add(new Button(true, 7,
										"Dovolenka",
										ButtonColor.LightBlue,
										ButtonType.Image,
										@".\Images\holiday.png",
										1, 7, DataTransfer.Classes.Global.DefaultReader.Dovolenka, DataTransfer.Classes.Data.Direction.OutOf, Keys.F7));
					col0.Add(new Button(true, 8,
										"Choroba",
										ButtonColor.Black,
										ButtonType.Image,
										@".\Images\illness.png",
										1, 8, DataTransfer.Classes.Global.DefaultReader.Choroba, DataTransfer.Classes.Data.Direction.OutOf, Keys.F8));

					ToolBarButtonCollection toolBarCol = new ToolBarButtonCollection();

					toolBarCol.Add(new ToolBarButton()
					{
						Visible = true,
						IsDefault = true,
						Name = "Základné",
						Order = 1,
						ToolBarType = ToolBarButton.Type.ButtonCollection,
						Setting = col0,
						ControlSession = true,
						SessionTime = 5,
						UseLastPushed = true
					});

					toolBarCol.Add(new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Rozšírené 1",
						Order = 2,
						ToolBarType = ToolBarButton.Type.ButtonCollection,
						Setting = new ButtonCollection(),
						ControlSession = true,
						SessionTime = 5,
						UseLastPushed = true
					});

					toolBarCol.Add(new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Rozšírené 2",
						Order = 3,
						ToolBarType = ToolBarButton.Type.ButtonCollection,
						Setting = new ButtonCollection(),
						ControlSession = true,
						SessionTime = 5,
						UseLastPushed = true
					});

					toolBarCol.Add(new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Rozšírené 3",
						Order = 4,
						ToolBarType = ToolBarButton.Type.ButtonCollection,
						Setting = new ButtonCollection(),
						ControlSession = true,
						SessionTime = 5,
						UseLastPushed = true
					});

					// The outer Reading entry is visible, is the default, has Order 1 and a
					// session time of 10.
					return new ToolBarButton()
					{
						Visible = true,
						IsDefault = true,
						Name = "Snímania",
						Order = 1,
						ToolBarType = ToolBarButton.Type.Reading,
						Setting = toolBarCol,
						ShortCut = Keys.None,
						ControlSession = true,
						SessionTime = 10
					};

					#endregion

				case ToolBarButton.Type.Informator:
					#region Informator.

					return new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Informátor",
						Order = 4,
						ToolBarType = ToolBarButton.Type.Informator,
						Setting = new InformatorObject()
						{
							Identify = true,
							UrlAdress = @"//serverName/dochadzka/"
						},
						ShortCut = Keys.None,
						ControlSession = true,
						SessionTime = 60
					};

					#endregion

				case ToolBarButton.Type.Attendance:
					#region Dochádzka.

					return new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Dochádzka",
						Order = 5,
						ToolBarType = ToolBarButton.Type.Attendance,
						Setting = new AttendanceObject()
						{
							UrlAdress = @"//serverName/dochadzka/"
						},
						ShortCut = Keys.None,
						ControlSession = true,
						SessionTime = 60
					};

					#endregion

				// Visible by default and bound to F12, with no Setting object.
				case ToolBarButton.Type.Settings:
					#region Nastavenia terminálu.

					return new ToolBarButton()
					{
						Visible = true,
						IsDefault = false,
						Name = "Nastavenia",
						Order = 6,
						ToolBarType = ToolBarButton.Type.Settings,
						Setting = null,
						ShortCut = Keys.F12,
						ControlSession = true,
						SessionTime = 10
					};

					#endregion

				// The EatOrdering and EatReleasing entries have null Settings and start hidden.
				// Only EatReleasing has ControlSession turned off.
				case ToolBarButton.Type.EatOrdering:
					#region Jedáleň - objednavanie.

					return new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Jedáleň",
						Order = 2,
						ToolBarType = ToolBarButton.Type.EatOrdering,
						Setting = null,
						ShortCut = Keys.None,
						ControlSession = true,
						SessionTime = 60
					};

					#endregion

				case ToolBarButton.Type.EatReleasing:
					#region Výdaj stravy.

					return new ToolBarButton()
					{
						Visible = false,
						IsDefault = false,
						Name = "Výdaj",
						Order = 3,
						ToolBarType = ToolBarButton.Type.EatReleasing,
						Setting = null,
						ShortCut = Keys.None,
						ControlSession = false,
						SessionTime = 60
					};

					#endregion

			}
			// Reached only for a type that no case above handles.
			return null;
		}

		/// <summary>
		/// Zadaný konfiguračný súbor sa načíta a vráti sa Config.
		/// </summary>
		/// <param name="filePath">Cesta na Config.</param>
		/// <returns></returns>
		public static Config Load(string filePath)
		{
			// Zadaný konfiguračný súbor sa načíta.
			object loadObj = Serialization.Deserialize(filePath, typeof(Config));

			// Ak nebol načítaná žiadna config, vráti sa nová, základná konfigurácia.
			if (loadObj == null)
			{
				#region Novo vytvorená konfigurácia.

				// The default configuration is used when deserialization yields nothing. It is
				// returned without being saved, so the file is written only when Save is called.
				Config c = new Config();

				#region Nastavíme tlačidla.
				SetDefaultToolBarsValues(c);
				#endregion

				#region Základné nastavenia snímača.

				// Goes straight to the private field to seed one reader configuration, so a fresh
				// configuration has a reader in ConfigReaderCollection, which ReaderColl filters
				// to active ones.
				c.configReaderCollection.Add(new RFIDReader(
					true,
					DataTransfer.Classes.Data.Direction.UserSelect,
					"Snímač",
					1,
					ReaderType.RFID,
					DataTransfer.Classes.Global.DefaultReader.None,
					9600)
					);

				#endregion

				return c;

				#endregion
			}
			else 
			{
				// Načítala sa konfigurácia. Ak nie sú nastavené tlačidlá v ovládacom panely, použijú sa základné nastavenia.
				if (((Config)loadObj).AttendanceConfig.ToolBarCollection.Count == 0)
				{
					// A loaded file with an empty toolbar collection gets the six defaults. A
					// non-empty one is kept exactly as stored, even if some types are missing.
					SetDefaultToolBarsValues((Config)loadObj);
				}

				return (Config)loadObj;
			}
		}

		/// <summary>
		/// Zo zadanej cesty načíta konfiguračný súbor.
		/// </summary>
		/// <returns>Config.</returns>
		public static Config Load()
		{
			try
			{
				// ConfigFilePath is resolved here, so any exception from resolving, reading or
				// deserializing is wrapped. The wrapper message carries the path and keeps the
				// original as InnerException.
				return Load(ConfigFilePath);
			}
			catch (Exception ex)
			{
				throw new Exception("Nepodarilo sa načítať konfiguračný súbor na ceste " + ConfigFilePath, ex);
			}
		}

		/// <summary>
		/// Uloží konfiguračný súbor na danu cestu.
		/// </summary>
		/// <param name="filePath">Cesta, na ktorú sa má konfiguračný súbor uložiť.</param>
		public void Save(string filePath)
		{
			// Creates the target folder first, so saving to a path whose folder does not exist yet
			// does not fail for that reason.
			new FileInfo(filePath).Directory.Create();

			Serialization.Serialize(this, typeof(Config))
				.Save(filePath);
		}

		/// <summary>
		/// Uloží konfiguračný súbor na predvolenú cestu.
		/// </summary>
		public void Save()
		{
			// Uses the same cached path Load() uses, so a configuration round-trips to one file.
			this.Save(ConfigFilePath);
		}

		#region ICloneable Members

		/// <summary>
		/// Naklonuje objekt.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone copies fields shallowly. Only EatConfig and EatReleasingConfig are
			// replaced with their own clones. Other reference members, such as the collections,
			// Style and Password, are still shared with the original object.
			Config c = (Config)this.MemberwiseClone();

			c.EatConfig = (EatConfig)this.eatConfig.Clone();
			c.EatReleasingConfig = (EatReleasingConfig)this.eatReleasingConfig.Clone();
			return c;
		}
		#endregion

	   
		/// <summary>
		/// Relative paths. GetSoundPath resolves them against the executable's folder, after it has
		/// made that folder the current directory.
		/// </summary>
		private string soundPressButton = @".\Sounds\clocp.wav";
		private string soundReadingOk = @".\Sounds\readingOk.wav";
		private string soundReadingError = @".\Sounds\readingError.wav";
		private string soundWarning = @".\Sounds\warning.wav";

		#region Metódy.

		/// <summary>
		/// Vráti cestu na zvuk.
		/// </summary>
		/// <param name="soundType">Typ zvuku.</param>
		/// <returns>Cesta na zvuk.</returns>
		public string GetSoundPath(SoundType soundType)
		{
			// Must come before GetFullPath below. Relative sound paths are resolved against the
			// current directory, which is set here to the executable's folder.
			SetCurrentDirectory();

			// A SoundType that matches none of the four branches leaves this empty, and the empty
			// string is returned without any file check.
			string fileName = "";

			if (soundType == SoundType.PressButton)
			{
				fileName = this.SoundPressButton;
			}
			else if (soundType == SoundType.ReadingError)
			{
				fileName = this.SoundReadingError;
			}
			else if (soundType == SoundType.ReadingWarning)
			{
				fileName = this.SoundWarning;
			}
			else if (soundType == SoundType.ReadingOk)
			{
				fileName = this.SoundReadingOk;
			}

			if (fileName == "")
			{
				return fileName;
			}

			// Example: with the executable in a folder X, the default ".\Sounds\warning.wav"
			// becomes X\Sounds\warning.wav.
			fileName = System.IO.Path.GetFullPath(fileName);

			FileInfo fi = new FileInfo(fileName);

			// A configured but missing file raises an exception instead of returning a path that
			// would fail later at playback.
			if (!fi.Exists)
			{
				throw new Exception("Nepodarilo sa nájsť zvuk na ceste " + fileName);
			}

			return fileName;
		}

		/// <summary>
		/// Nastaví adresár, v ktorom sa nachádza konfiguračný súbor.
		/// </summary>
		public void SetCurrentDirectory()
		{
			// Sets the process-wide current directory to the executing assembly's folder, not to
			// the configuration file's folder. Every other relative path in the process is then
			// resolved from there as well.
			Environment.CurrentDirectory = new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName;
		}

		#endregion

		#region Vlastnosti.

		/// <summary>
		/// Beep patterns in the "frequency/duration" format given in the property descriptions. For
		/// example, "2000/800" is one 2000 Hz tone lasting 800 ms. Refresh shows these in the grid
		/// only when SoundBeep is true.
		/// </summary>
		private string soundPressButtonStr = "600/100";
		private string soundReadingErrorStr = "2000/2000";
		private string soundWarningStr = "2000/800";
		private string soundReadingOkStr = "2000/100";


		/// <summary>
		/// Tlačidlá na termináli.
		/// </summary>
		[DisplayName("Tlačidlá")]
		[Browsable(false)]
        [Description("Nastavenie tlačidiel.")]
		[System.ComponentModel.Category(CategoryBasic)]
		[OrderProperty(30)]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ButtonCollection ButtonCollection
		{
			get
			{
				return buttonCollection;
			}
			set
			{
				buttonCollection = value;
			}
		}

		/// <summary>
		/// Tlačidlá pre pracovné prostredie.
		/// </summary>
		[Browsable(false)]
		public ToolBarButtonCollection ToolBarCollection
		{
			get
			{
				return toolBarCollection;
			}
			set
			{
				toolBarCollection = value;
			}
		}

		/// <summary>
		/// Aplikácia pre spustenie virtuálnej klávesnice.
		/// </summary>
		[Browsable(false)]
		public string KeyboardOnScreenPath 
		{
			get
			{
				return keyboardOnScreenPath;
			}
			set
			{
				keyboardOnScreenPath = value;
			}
		}

		/// <summary>
		/// Priorita procesu.
		/// </summary>
		[Browsable(true)]
        [DisplayName("Priorita procesu")]
		[Description("Priorita procesu ovplyvňuje správanie sa a plynulosť behu aplikácie. " +
		"Ak aplikácia beží samostatne na zariadení, odporúča sa nastaviť prioritu na High." +
		" Ak aplikácia beží ako jedna z mnohých na danom zariadení odporúčame zvoliť nižšiu prioritu.")]
		[OrderProperty(100)]
		[System.ComponentModel.Category(CategoryBasic)]
		public ProcessPriorityClass ProcessPriority 
		{
			get
			{
				return processPriority;
			}
			set
			{
				// RealTime is refused with a message box and replaced by High. Every other
				// priority class is stored as given.
				if (value == ProcessPriorityClass.RealTime)
				{
					MessageBox.Show("Nie je možné nastaviť danú prioritu procesu.", "Priorita procesu");
					processPriority = ProcessPriorityClass.High;
				}
				else
				{
					processPriority = value;
				}

				
			}
		}

		/// <summary>
		/// Verzia konfiguračného súboru.
		/// </summary>
		[Browsable(false)]
		public string Version
		{
			get
			{
				return version.ToString();
			}
			set
			{
				// The string must parse as a Version, or the Version constructor throws. This is
				// the value GetNewVersion reads when deciding the next upgrade step.
				version = new Version(value);
			}
		}

		/// <summary>
		/// Minimálna verzia programu pri ktorej sa d'už pracuje s konfiguračným súborom.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public string RequestVersion
		{
			// Has only a getter and is XmlIgnore, so it always reports the built-in minimum and is
			// never read from the file.
			get
			{
				return requestVersion.ToString();
			}
		}

		/// <summary>
		/// Heslo prihlasovania do nastavení.
		/// </summary>
		[OrderProperty(50)]
        [DisplayName("Heslo")]
		[Description("Prihlasovacie heslo do nastavení.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryBasic)]
		[System.ComponentModel.Editor(typeof(UIPasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public PasswordValue Password
		{
			get
			{
				return password;
			}
			set
			{
				password = value;
			}
		}

		/// <summary>
		/// Holds every configured reader, active or not. ReaderColl exposes only the active subset.
		/// </summary>
		private ConfigReaderCollection configReaderCollection = new ConfigReaderCollection();

		/// <summary>
		/// Konfigurácie terminálu.
		/// </summary>
		[Description("Nastavenie snímačov.")]
        [DisplayName("Snímače")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategoryBasic)]
		[OrderProperty(40)]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UICollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ConfigReaderCollection ConfigReaderCollection
		{
			get
			{
				return configReaderCollection;
			}
			set
			{
				configReaderCollection = value;
			}
		}

		/// <summary>
		/// Konfigurácie stravného.
		/// </summary>
		[Browsable(false)]
		public EatConfig EatConfig 
		{
			get
			{
				return eatConfig;
			}
			set
			{
				eatConfig = value;
			}
		}

		/// <summary>
		/// Konfigurácie výdaja stravy.
		/// </summary>
		[Browsable(false)]
		public EatReleasingConfig EatReleasingConfig
		{
			get
			{
				return eatReleasingConfig;
			}
			set
			{
				eatReleasingConfig = value;
			}
		}

		/// <summary>
		/// Konfigurácie dochádzky.
		/// </summary>
		[Browsable(false)]
		public AttendanceConfig AttendanceConfig 
		{
			get
			{
				return attendanceConfig;
			}
			set
			{
				attendanceConfig = value;
			}
		}

		bool soundBeep;
		/// <summary>
		/// Či sa má prehrávať zvuk pomocou Beep.
		/// </summary>
		[OrderProperty(1)]
        [DisplayName("Zvuk cez reproduktor PC")]
		[Description("Hudbu pustiť cez reproduktor počítača.")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategorySounds)]
		public bool SoundBeep
		{
			get
			{
				return soundBeep;
			}
			set
			{
				soundBeep = value;
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[Description("Zvuk pri stlačení funkčného tlačdila")]
        [DisplayName("Stlačenie tlačidla")]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[System.ComponentModel.Category(CategorySounds)]
		[OrderProperty(2)]
		[UIFilenameEditor.FileDialogFilter("Hudobný súbor typu (*.wav)|*.wav|" +
									"Hudobný súbor typu (*.mp3)|*.mp3")]
		public string SoundPressButton
		{
			get
			{
				return soundPressButton;
			}
			set
			{
				// Each sound setter evaluates the chosen path against the executable's folder, the
				// same folder GetSoundPath later makes current, so the stored value resolves from
				// one base.
				soundPressButton = IOService.EvaluateRelativePath(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, value);
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
        [DisplayName("Úspešné snímanie")]
		[UIFilenameEditor.FileDialogFilter("Hudobný súbor typu (*.wav)|*.wav|" +
									"Hudobný súbor typu (*.mp3)|*.mp3")]
		[Description("Zvuk pri úspešnom odsnímaní.")]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[System.ComponentModel.Category(CategorySounds)]
		[OrderProperty(3)]
		public string SoundReadingOk
		{
			get
			{
				return soundReadingOk;
			}
			set
			{
				soundReadingOk = IOService.EvaluateRelativePath(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, value);
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
        [DisplayName("Neúspešné snímanie")]
		[Description("Zvuk pri neúspešnom odsnímaní.")]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[System.ComponentModel.Category(CategorySounds)]
		[OrderProperty(4)]
		[UIFilenameEditor.FileDialogFilter("Hudobný súbor typu (*.wav)|*.wav|" +
									"Hudobný súbor typu (*.mp3)|*.mp3")]
		public string SoundReadingError
		{
			get
			{
				return soundReadingError;
			}
			set
			{
				soundReadingError = IOService.EvaluateRelativePath(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, value);
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[System.ComponentModel.Category(CategorySounds)]
		[UIFilenameEditor.FileDialogFilter("Hudobný súbor typu (*.wav)|*.wav|" +
									"Hudobný súbor typu (*.mp3)|*.mp3")]
		[DisplayName("Zvuk pri varovaní")]
		[Description("Zvuk pri opätovnom odsnímaní.")]
		[System.ComponentModel.Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[OrderProperty(5)]
		public string SoundWarning
		{
			get
			{
				return soundWarning;
			}
			set
			{
				soundWarning = IOService.EvaluateRelativePath(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, value);
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[OrderProperty(2)]
        [DisplayName("Stlačenie tlačidla")]
		[Description("Zvuk pri stlačení funkčného tlačdila. Formát konfigurácie je: \"frekvencia/dĺžka,frekvencia/dĺžka, ...\". " +
			"Frekvencia (Hz) môže byť nula alebo v rozsahu 40-37000 Hz. Dĺžka je zadávamá v milisekundách. Ak je frekvencia 0, znamená to ticho. " +
			"Príklad: \"700/600, 0/300, 700/600, 0/300, 700/600\".")]
		[Browsable(true)]
		[System.ComponentModel.Category(CategorySounds)]
		[System.ComponentModel.Editor(typeof(UIBeepEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string SoundPressButtonStr 
		{
			get
			{
				return soundPressButtonStr;
			}
			set
			{
				soundPressButtonStr = value;
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[Browsable(true)]
        [DisplayName("Úspešné snímanie")]
		[Description("Zvuk pri úspešnom odsnímaní. Formát konfigurácie je: \"frekvencia/dĺžka,frekvencia/dĺžka, ...\". " +
			"Frekvencia (Hz) môže byť nula alebo v rozsahu 40-37000 Hz. Dĺžka je zadávamá v milisekundách. Ak je frekvencia 0, znamená to ticho. " +
			"Príklad: \"700/600, 0/300, 700/600, 0/300, 700/600\".")]
		[System.ComponentModel.Editor(typeof(UIBeepEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Category(CategorySounds)]
		[OrderProperty(3)]
		public string SoundReadingErrorStr
		{
			get
			{
				return soundReadingErrorStr;
			}
			set
			{
				soundReadingErrorStr = value;
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[System.ComponentModel.Editor(typeof(UIBeepEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
        [DisplayName("Neúspešné snímanie")]
		[Description("Zvuk pri neúspešnom odsnímaní. Formát konfigurácie je: \"frekvencia/dĺžka,frekvencia/dĺžka, ...\". " +
			"Frekvencia (Hz) môže byť nula alebo v rozsahu 40-37000 Hz. Dĺžka je zadávamá v milisekundách. Ak je frekvencia 0, znamená to ticho. " +
			"Príklad: \"700/600, 0/300, 700/600, 0/300, 700/600\".")]
		[System.ComponentModel.Category(CategorySounds)]
		[OrderProperty(4)]
		public string SoundWarningStr 
		{
			get
			{
				return soundWarningStr;
			}
			set
			{
				soundWarningStr = value;
			}
		}

		/// <summary>
		/// Cesta k zvuku.
		/// </summary>
		[System.ComponentModel.Editor(typeof(UIBeepEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(true)]
		[OrderProperty(5)]
		[Description("Zvuk pri opätovnom odsnímaní. Formát konfigurácie je: \"frekvencia/dĺžka,frekvencia/dĺžka, ...\". " +
			"Frekvencia (Hz) môže byť nula alebo v rozsahu 40-37000 Hz. Dĺžka je zadávamá v milisekundách. Ak je frekvencia 0, znamená to ticho. " +
			@"Príklad: ""700/600, 0/300, 700/600, 0/300, 700/600"".")]
        [DisplayName("Zvuk pri varovaní")]
		[System.ComponentModel.Category(CategorySounds)]
		public string SoundReadingOkStr 
		{
			get
			{
				return soundReadingOkStr;
			}
			set
			{
				soundReadingOkStr = value;
			}
		}

		#endregion

		/// <summary>
		/// Kolekcia, ktoré R/O.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public ReaderCollection ReaderColl
		{
			// Each read builds a new collection and replaces the field, so earlier results are not
			// updated in place. Every item must implement IReader or the cast throws.
			get
			{
				// Vráti sa Collection reading array . . .
				readerCollection = new ReaderCollection();

				foreach (object cr in this.ConfigReaderCollection)
				{
					if (((IReader)cr).Active)
					{
						readerCollection.Add(cr as IReader);
					}
				}

				return readerCollection;
			}
		}

		/// <summary>
		/// Vráti reťazec.
		/// </summary>
		/// <returns>(...)</returns>
		public override string ToString()
		{
			// Returns a fixed placeholder, which is what a grid shows for this object when it
			// appears as a nested value.
			return "(...)";
		}

		#region IDynamicAttributeManager Members

		DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

		/// <summary>
		/// DynamicAttributeManager.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public DynamicAttributeManager DynamicAttributeManager
		{
			get
			{
				// Marked XmlIgnore, so a deserialized Config keeps the manager created by the
				// field initializer.
				return dynamicAttributeManager;
			}
			set
			{
				dynamicAttributeManager = value;
			}
		}

		private PropertyGrid propertyGrid;
		/// <summary>
		/// Nastavenia v PropertyGride.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public PropertyGrid PropertyGrid
		{
			get
			{
				return propertyGrid;
			}
			set
			{
				propertyGrid = value;
			}
		}

		/// <summary>
		/// Aktualizácia atribútov.
		/// </summary>
		public void Refresh()
		{
			// When SoundBeep is on, the four beep-pattern strings become browsable and the four
			// sound-file paths below are hidden. When it is off, the reverse applies, so the grid
			// never shows both sets at once.
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundPressButtonStr", this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundReadingErrorStr", this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundWarningStr", this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundReadingOkStr", this.SoundBeep);

			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundPressButton", !this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundReadingError", !this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundWarning", !this.SoundBeep);
			dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "SoundReadingOk", !this.SoundBeep);

			// Only the legacy flat ButtonCollection is refreshed here. Buttons held inside toolbar
			// tabs are not walked.
			foreach (Button b in buttonCollection)
			{
				b.Refresh();
			}
		}

		#endregion

		#region IXmlSerializationUpdate Members

		/// <summary>
		/// Vráti novú verziu.
		/// </summary>
		/// <param name="version"></param>
		/// <returns></returns>
		public Version GetNewVersion(Version version)
		{
			switch (Version)
			{
				case "0.0.1.0":
					return new Version("0.0.2.0");

				case "0.0.2.0":
					return new Version("1.6.0.0");

				case "1.6.0.0":
					return new Version("1.6.0.0");
			}
			return null;
		}

		/// <summary>
		/// Urobí aktualizáciu objektu.
		/// </summary>
		/// <param name="newVersion">Verzia na ktorú sa má zaktualizovať</param>
		/// <returns></returns>
		public SerializationUpdateStatus Update(Version newVersion)
		{
			// Each case upgrades to one version and reports BackUp. An unrecognized target version
			// returns NoChanges and leaves the object untouched.
			switch (newVersion.ToString())
			{
				case "0.0.2.0":
					#region Aktualizácia na verziu 0.0.2.0
					// Adds the default toolbar entries first, because the split below reads the
					// default Reading tabs and writes into them.
					SetDefaultToolBarsValues(this);

					// Rozdelím tlačidla do 2 polí podľa skupín.
					ButtonCollection g1Col = new ButtonCollection();
					ButtonCollection g2Col = new ButtonCollection();

					foreach (Button b in ButtonCollection)
					{
						// Group 1 buttons take their shortcut from the default button at the same
						// position. For example, Order 3 takes index 2, which is F3. This assumes
						// Order lies within the eight default buttons.
						if (b.Group == 1)
						{
							// Ide o strojové tlačidlá.
							b.ShortCut = ((ButtonCollection)((ToolBarButtonCollection)this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0].Setting)[b.Order - 1].ShortCut;
							g1Col.Add(b);
						}
						else if (b.Group == 2)
						{
							// Ide o jedálenské tlačidlá.
							g2Col.Add(b);

							// One enabled group 2 button is enough to make the second Reading tab
							// visible. Disabled ones are moved but do not change visibility.
							if (b.Enabled)
							{
								((ToolBarButtonCollection)this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[1].Visible = true;
							}
						}
					}

					((ToolBarButtonCollection)this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[0].Setting = g1Col;
					((ToolBarButtonCollection)this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting)[1].Setting = g2Col;

					// By this point the two split collections have replaced the Settings of tabs 0
					// and 1. The legacy flags, timeout and URL now move onto the Informator and
					// Attendance entries created above.
					this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Informator).Visible = this.ShowInformator;
					this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Visible = this.ShowWebBrowser;

					this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).SessionTime = this.WebBrowserTimeSession;

					((AttendanceObject)this.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Attendance).Setting).UrlAdress = this.WebBrowserUrl;

					// Sorts again because the migration edited entries after the default order was
					// established.
					AttendanceConfig.ToolBarCollection.Sort();

					// BackUp is returned for both real upgrades, unlike NoChanges for an unknown
					// target.
					return SerializationUpdateStatus.BackUp;
					#endregion

				case "1.6.0.0":
					#region Aktualizácia na verziu 1.6.0.0.
					// Treba presunúť záznamy z parametrov nellisu do configu.

					if (new FileInfo(ConfigFilePath).Exists)
					{
						// Načíta sa súbor.
						StreamReader read = new StreamReader(ConfigFilePath, Encoding.GetEncoding(1250));

						// The raw file is read as text in the Windows-1250 code page, separately
						// from the deserialized object, to get elements the current class no
						// longer declares.
						string cfg = null;
						try
						{
							cfg =read.ReadToEnd();
						}
						finally
						{
							read.Close();
						}

						// An empty or unreadable file ends the step after the toolbar defaults,
						// with nothing copied into AttendanceConfig.
						if (string.IsNullOrEmpty(cfg))
							return SerializationUpdateStatus.BackUp;

						XElement root = XElement.Parse(cfg);
						// Projects the single root element into an anonymous object of legacy
						// values. FirstOrDefault then takes that one projection.
						var params0 = new List<XElement>() {root}.Select(delegate(XElement xml)
	                    {
	                    	return new
	                    			{
										TerminalName = xml.ElementValue("TerminalName"),
										InsensitiveTime = xml.ElementValueInt("InsensitiveTime"),
										Database = xml.ElementValue("Database"),
										CheckingCard = xml.ElementValueBool("CheckingCard"),
										ShowUserName = xml.ElementValueBool("ShowUserName"),
										TextInsteadName = xml.ElementValue("TextInsteadName"),
										TestMode = xml.ElementValueBool("TestMode"),
										PremisesName = xml.ElementValue("PremisesName"),
										SetAutoImport = xml.ElementValueBool("SetAutoImport"),
										TimeAutoImport = xml.ElementValueInt("TimeAutoImport"),
										SetAutoExport = xml.ElementValueBool("SetAutoExport"),
										TimeAutoExport = xml.ElementValueInt("TimeAutoExport"),
										SetEarlyExport = xml.ElementValueBool("SetEarlyExport"),
										TimeEarlyExport = xml.ElementValueInt("TimeEarlyExport"),
										EmergencyImportExportTime = xml.ElementValueInt("EmergencyImportExportTime")
								
									};

	                    }).FirstOrDefault();

						// Prenesú sa hodnoty.
						AttendanceConfig.TerminalName = params0.TerminalName;
						// Integer values are copied only when the element was present (non-null),
						// so an absent element keeps AttendanceConfig's current value. String and
						// bool values are assigned as returned.
						if (params0.InsensitiveTime != null) AttendanceConfig.InsensitiveTime = (int)params0.InsensitiveTime;
						AttendanceConfig.Database = params0.Database;
						AttendanceConfig.CheckingCard = params0.CheckingCard;
						AttendanceConfig.ShowUserName = params0.ShowUserName;
						AttendanceConfig.TextInsteadName = params0.TextInsteadName;
						AttendanceConfig.TestMode = params0.TestMode;
						AttendanceConfig.PremisesName = params0.PremisesName;
						AttendanceConfig.SetAutoImport = params0.SetAutoImport;
						if (params0.TimeAutoImport != null) AttendanceConfig.TimeAutoImport = (int)params0.TimeAutoImport;
						AttendanceConfig.SetAutoExport = params0.SetAutoExport;
						if (params0.TimeAutoExport != null) AttendanceConfig.TimeAutoExport = (int)params0.TimeAutoExport;
						AttendanceConfig.SetEarlyExport = params0.SetEarlyExport;
						if (params0.TimeEarlyExport != null) AttendanceConfig.TimeEarlyExport = (int)params0.TimeEarlyExport;
						if (params0.EmergencyImportExportTime != null) AttendanceConfig.EmergencyImportExportTime = (int)params0.EmergencyImportExportTime;

						// Prenesú sa nastavenia Toolbarov.
						if (this.ToolBarCollection != null && this.ToolBarCollection.Count > 0)
							AttendanceConfig.ToolBarCollection = this.ToolBarCollection;
						ToolBarCollection = null;
					}

					// Also returned when the configuration file does not exist, in which case
					// nothing is migrated.
					return SerializationUpdateStatus.BackUp;
					#endregion

				default:
					return SerializationUpdateStatus.NoChanges;
			}
		}

		#endregion
	}
}
