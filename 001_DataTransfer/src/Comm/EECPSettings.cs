/*
 * Holds the configuration of one access terminal as an object that is edited in a PropertyGrid and
 * saved through XmlSerializer, and pushes that configuration to the device. Most list choices are
 * stored twice: as an int that is serialized and as an Item that the grid edits, and each setter
 * keeps its partner in step. The relay zone flags are packed into bits of AutomaticRelayInt. A
 * Connect overload creates the EECP object, tests the link, logs in and calls Refresh, which shows
 * or hides grid properties through the DynamicAttributeManager based on the protocol version and
 * the current values. SendAllSettings and the other Send methods encode values under short codes
 * from GetShortText, pass them to eecp.AddConfig and set NeedRestart when AddConfig returns true;
 * they do nothing while disconnected, so Connect has to succeed first. The nested
 * VirtualRelayCollection and VirtualRelay hold the four relay zones, and Item is the
 * number-and-label pair behind the drop-down lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;
using Tools.Security.Cryptography;
using Tools.Text;

namespace Comm{
	#region EECPSettings
  
	/// <summary>
	/// Nastavenia pre EECP zariadenie.
	/// </summary>
	[XmlRoot("EECPSettings", Namespace="http://wellarex.com/schemas/EntryPoint/1.0/EECPSettings.xsd", IsNullable=false)]
	public class EECPSettings : ExpandableObject, IDynamicAttributeManager{
		#region Konstanty
		
		/// <summary>
		/// 1. Základné - kategória
		/// </summary>
		private const string CategoryBasic = "1. Základné";
		
		/// <summary>
		/// 2. Snímače- kategória.
		/// </summary>
		private const string CategoryReader = "2. Snímače";
		
		/// <summary>
		/// 3. Nastavenia relé - kategória
		/// </summary>
		private const string CategoryRelay = "3. Nastavenia relé";
		
		/// <summary>
		/// 4. Funkcie periférií - kategória
		/// </summary>
		private const string CategoryExtra = "4. Funkcie periférií (pre expertov)";
		
		#endregion
		#region Atribúty

		/// <summary>
		/// Heslo pre zariadenie.
		/// </summary>
		private string password = CheckPointSecurity.CryptCode("admin");

    /// <summary>
    /// Komunikačný port.
    /// </summary>
    private EECP eecp = null;
    /// <summary>
    /// Je potreba restartovat zariadenie?
    /// </summary>
    private bool needRestart = false;
    /// <summary>
    /// Je pripojene?
    /// </summary>
    private bool connected = false;
    /// <summary>
    /// Je prihlásený na zariadenie?
    /// </summary>
    private bool login = false;
    /// <summary>
    /// Povolenie neznámych kariet.
    /// </summary>
    private bool cardsAccessType = false;
    /// <summary>
    /// Predvolená relácia.
    /// </summary>
    private int defaultSession = 600000;
    /// <summary>
    /// Pýtať sa na smer
    /// </summary>
    private bool askAboutDirection = false;
    /// <summary>
    /// Otvorenie dveri tlacidlom 6.
    /// </summary>
    private bool canOpenDoor = true;


    /// <summary>
    /// Externé snímače.
    /// </summary>
    private object readers = null;

    /// <summary>
    /// Automatické nastavenia relé.
    /// </summary>
    private bool automaticRelay = false;
    /// <summary>
    /// Automatické nastavenia relé - integer.
    /// </summary>
    private int automaticRelayInt = 0;
		
    /// <summary>
    /// Serializovaná forma virtuálnych relé.
    /// </summary>
    private VirtualRelayCollection virtualRelays = null;

    /// <summary>
    /// Funkcia na snímači 1.
    /// </summary>
    private int functionR1 = 3;
    /// <summary>
    /// Funkcia na snímači 2.
    /// </summary>
    private int functionR2 = 0;
    /// <summary>
    /// Funkcia na snímači 3.
    /// </summary>
    private int functionR3 = 4;
    /// <summary>
    /// Funkcia na porte 4.
    /// </summary>
    private int functionR4 = 4;

    /// <summary>
    /// Prednastavená funkcia na snímači 3.
    /// </summary>
    private int reader3DefaultFunction = -1;
    /// <summary>
    /// Prednastavená funkcia na snímači 3.
    /// </summary>
    private EECPSettings.Item reader3DefaultFunctionItem = null;

		/// <summary>
		/// Prednastavená funkcia na snímači 1.
		/// </summary>
    private int reader1DefaultFunction = -1;
    /// <summary>
    /// Prednastavená funkcia na snímači 1.
    /// </summary>
    private EECPSettings.Item reader1DefaultFunctionItem = null;


    /// <summary>
		/// Typ snímača 3.
		/// </summary>
		private int reader3ReaderType = 1;
		/// <summary>
		/// Typ snímača 3.
		/// </summary>
    private EECPSettings.Item reader3ReaderTypeItem = null;
		/// <summary>
		/// Čas necitlivosti čitačky Netronix 1.2.
		/// </summary>
    private int reader3NetronixTime = 2;


    
    /// <summary>
    /// Reader types for port 3. Each Item's Number is its index plus one, which Reader3ReaderType
    /// relies on when it looks up readerTypes[value - 1], so a new entry must continue that
    /// numbering. For protocol 1.06 and later, SendAllSettings writes Reader3ReaderType + 1 as the
    /// first character of the reader type string.
    /// </summary>
    private object[] readerTypes = new object[] { 
                                                  new EECPSettings.Item(1, "Elatec"), 
                                                  new EECPSettings.Item(2, "Netronix"), 
                                                  new EECPSettings.Item(3, "Mifare SB 22X0") 
                                                };
    /// <summary>
    /// Dostupné typy snímačov.
    /// </summary>
    private object[] readerTypesExternReader = new object[] { 
                                                              new EECPSettings.Item(1, "Elatec")
                                                            };
    
    
	  /// <summary>
		/// Dostupné funkcie pre tlačídla.
		/// </summary>
		private object[] readerItems = new object[]{
                                                  new EECPSettings.Item(-1, "Definovaná terminálom"),
                                                  new EECPSettings.Item(1, "Tlačidlo 1-F1"),
                                                  new EECPSettings.Item(2, "Tlačidlo 1-F2"),
                                                  new EECPSettings.Item(3, "Tlačidlo 1-F3"),
                                                  new EECPSettings.Item(4, "Tlačidlo 1-F4"),
                                                  new EECPSettings.Item(5, "Tlačidlo 1-F5"),
                                                  new EECPSettings.Item(6, "Tlačidlo 1-F6"),
                                                  new EECPSettings.Item(7, "Tlačidlo 2-F1"),
                                                  new EECPSettings.Item(8, "Tlačidlo 2-F2"),
                                                  new EECPSettings.Item(9, "Tlačidlo 2-F3"),
                                                  new EECPSettings.Item(10, "Tlačidlo 2-F4"),
                                                  new EECPSettings.Item(11, "Tlačidlo 2-F5"),
                                                  new EECPSettings.Item(12, "Tlačidlo 2-F6"),
                                                  new EECPSettings.Item(13, "Tlačidlo 3-F1"),
                                                  new EECPSettings.Item(14, "Tlačidlo 3-F2"),
                                                  new EECPSettings.Item(15, "Tlačidlo 3-F3"),
                                                  new EECPSettings.Item(16, "Tlačidlo 3-F4"),
                                                  new EECPSettings.Item(17, "Tlačidlo 3-F5"),
                                                  new EECPSettings.Item(18, "Tlačidlo 3-F6")
                                                };

    /// <summary>
		/// Čas kontroly prvá.
		/// </summary>
    private string tcpIpRestartTime1 = "5:43";
		/// <summary>
		/// Čas kontroly druhá.
		/// </summary>
    private string tcpIpRestartTime2 = "13:43";
		/// <summary>
		/// Čas kontroly tretia.
		/// </summary>
    private string tcpIpRestartTime3 = "";
    /// <summary>
    /// Časový interval v minútach - kontrola komunikačného portu od posledného snímania.
    /// </summary>
    private int restartTimeSpan = 0;
		
		/// <summary>
		/// Prednastavená funkcia na snímači 2.
		/// </summary>
    private int reader2DefaultFunction = -1;
    /// <summary>
    /// Prednastavená funkcia na snímači 2.
    /// </summary>
    private EECPSettings.Item reader2DefaultFunctionItem = null;
    /// <summary>
		/// Typ snímača 2.
		/// </summary>
		private int reader2ReaderType = 1;
		/// <summary>
		/// Typ snímača 2.
		/// </summary>
    private EECPSettings.Item reader2ReaderTypeItem = null;

		/// <summary>
		/// Dynamic attribute manager.
		/// </summary>
		private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

    /// <summary>
    /// PropertyGrid.
    /// </summary>
    private PropertyGrid propertyGrid = null;

		/// <summary>
		/// Prepínače.
		/// </summary>
		internal bool GetBit(int number, int bit){
			// Tests one bit by masking with 2 to the power of bit. Example: number 5 (binary 101)
			// with bit 2 gives mask 4, and 5 & 4 = 4, so true; bit 1 gives mask 2, and 5 & 2 = 0,
			// so false. AutomaticRelay1 to AutomaticRelay4 use bits 0 to 3 of automaticRelayInt.
			return (number & (int)Math.Pow(2, bit)) > 0;
		}

    /// <summary>
    /// Prepínače.
    /// </summary>
    internal int SetBit(int number, int bit, bool val){
			// Returns the changed number instead of changing anything in place, so callers have to
			// assign the result back, as the AutomaticRelayN setters do.
			if (val){
				// Setting ORs the mask in, so SetBit(5, 1, true) gives 5 | 2 = 7. Clearing ANDs
				// with 255 minus the mask, so SetBit(7, 0, false) gives 7 & 254 = 6.
				number = number | (int)Math.Pow(2, bit);
			}else{
				//zmena bitu na nulu: nastavi sa ňulovy bit bitovym AND na retazec 111111111111101101
				number = number & (255 - (int)Math.Pow(2, bit));	// & makro AND
			}
			return number;
		}

		/// <summary>
		/// Defaultná inicializácia relé.
		/// </summary>
		private void InitializeVirtualRelay(){
      // Runs on every read of VirtualRelays. A missing collection, or one with fewer than four
      // entries, is replaced outright by four default zones. A collection with four or more
      // entries is left as it is, so relays loaded from XML or edited in the grid survive. The
      // defaults are added in the order Zóna 4, 3, 2, 1, and each one gets the single real relay
      // flag whose display name matches its zone number: index 0 sets RealRelay1, which is shown
      // as Relé 4.
      if (virtualRelays == null || virtualRelays.Count < 4){
        virtualRelays = new VirtualRelayCollection();
        virtualRelays.Add(new VirtualRelay("Zóna 4"));
        virtualRelays.Add(new VirtualRelay("Zóna 3"));
        virtualRelays.Add(new VirtualRelay("Zóna 2"));
        virtualRelays.Add(new VirtualRelay("Zóna 1"));
        virtualRelays[0].RealRelay1 = true;
        virtualRelays[1].RealRelay2 = true;
        virtualRelays[2].RealRelay3 = true;
        virtualRelays[3].RealRelay4 = true;
      }
		}

    #endregion

    #region Konštruktory
    /// <summary>
    /// Konštruktor.
    /// </summary>
    public EECPSettings(){
      // The default-function fields are set directly to readerItems[0] (Number -1), which matches
      // their int fields, also -1 at the start. The two reader-type items go through their
      // property setters instead, which also write Number 1 into reader3ReaderType and
      // reader2ReaderType.
      reader3DefaultFunctionItem = (EECPSettings.Item)readerItems[0];
      reader1DefaultFunctionItem = (EECPSettings.Item)readerItems[0];
      Reader3ReaderTypeItem = (EECPSettings.Item)ReaderTypes[0];
      reader2DefaultFunctionItem = (EECPSettings.Item)readerItems[0];
      Reader2ReaderTypeItem = (EECPSettings.Item)ReaderTypesExternReader[0];
    }
    #endregion

    #region Vlastnosti
    /// <summary>
    /// Komunikačný port EECP.
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public EECP EECP{
      get{
        return eecp;
      }
      set{
        eecp = value;
      }
    }
    /// <summary>
    /// Je potreba restartovat zariadenie?
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public bool NeedRestart{
      get{
        return needRestart;
      }
      set{
        // Send, SendVirtualRelays and SendButtonConfig set this to true after handing a
        // configuration to the device, and Restart clears it.
        needRestart = value;
      }
    }
    /// <summary>
    /// Je pripojene?
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public bool Connected{
      get{
        // Read-only from outside; only Connect, Disconect and Restart change the field.
        return connected;
      }
    }
    /// <summary>
    /// Je prihlásený na zariadenie?
    /// </summary>
    [XmlIgnore, Browsable(false)]
    public bool IsLogged{
      get{
        return login;
      }
      set{
        login = value;
      }
    }



    /// <summary>
    /// Verzia komunikačného protokolu.
    /// </summary>
    [OrderProperty(540)]
    [DisplayName("Verzia kom. protokolu"), Category("1. Základné"), Description("Verzia komunikačného protokolu terminálu."),
    Browsable(true), XmlIgnore, ReadOnly(true)]
    public string VersionEECPProtokol{
      get{
        // With no EECP object there is no version to describe, so a fixed placeholder text is
        // returned. Otherwise EnumTypeConverter turns the enum value eecp.Version into its
        // description text.
        if (eecp == null){
          return "nepripojené";
        }
        return EnumTypeConverter.GetDescription(eecp.Version);
			}
		}
		/// <summary>
		/// The password field keeps the form produced by CryptCode. PasswordValue shows and accepts
		/// the plain form and converts through CheckPointSecurity in both directions. It is
		/// XmlIgnore, so only Password below is written to XML. Login passes this plain form to the
		/// device.
		/// </summary>
		[ReadOnly(true), OrderProperty(30)]
		[DisplayName("Heslo"), PasswordPropertyText(true), Browsable(true), XmlIgnore, Description("Prístupové heslo na zariadenie."), Category("1. Základné")]
    public string PasswordValue{
      get{
        return CheckPointSecurity.DecryptCode(password);
      }
      set{
        password = CheckPointSecurity.CryptCode(value);
      }
    }
    /// <summary>
    /// Heslo na zariadení.
    /// </summary>
    [Browsable(false)]
    public string Password{
      get{
        return password;
      }
      set{
        // Takes the stored form as it is, without CryptCode, so a value set here is expected to
        // already be in that form for PasswordValue to read back. This is the property
        // XmlSerializer uses to save and restore the password.
        password = value;
      }
    }
    /// <summary>
    /// Povolenie identifikácie neznámej karty.
    /// </summary>
    [OrderProperty(10), DisplayName("Neznáme karty"), Category("1. Základné"), Browsable(true), Description("Povoľuje identifikáciu neznámej karty (Neznáma karta, je karta, ktorá sa nie je nahraná v zariadení).")]
		public bool CardsAccessType{
      get{
        // Note how SendAllSettings maps this flag: true is sent as "0" and false as "1", the
        // reverse of AskAboutDirection and CanOpenDoor.
        return cardsAccessType;
      }
      set{
        cardsAccessType = value;
      }
    }
    /// <summary>
    /// Predvolená relácia.
    /// </summary>
    [Browsable(false), Description(""), Category("1. Základné"), DisplayName("")]
    public int DefaultSession{
      get{
        // Hidden from the grid but still serialized. SendAllSettings sends it as a decimal string,
        // 600000 unless changed.
        return defaultSession;
      }
      set{
        defaultSession = value;
      }
    }

    /// <summary>
    /// Pýtať sa na smer
    /// </summary>
    [OrderProperty(40), DisplayName("Pýtať sa na smer"), Browsable(true), Category("1. Základné"), Description("Ak je použitý snímač, ktorý nemá definovaný smer, zariadenie bude vyžadovať zadanie smeru.")]
    public bool AskAboutDirection{
      get{
        // SendAllSettings sends this as "1" for true and "0" for false; CanOpenDoor below uses the
        // same mapping.
        return askAboutDirection;
      }
      set{
        askAboutDirection = value;
      }
    }

    /// <summary>
    /// Otvorenie dveri tlacidlom 6.
    /// </summary>
    [OrderProperty(20), Category("1. Základné"), Browsable(true), DisplayName("Otváranie dverí"), Description("Otváranie dverí pomocou tlačidla 6.")]
    public bool CanOpenDoor{
      get{
        return canOpenDoor;
      }
      set{
        canOpenDoor = value;
      }
    }



		/// <summary>
		/// Nastavenia snímačov.
		/// </summary>
		[Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
		[DisplayName("Tlačidlá"), Browsable(true), Category("2. Snímače"), OrderProperty(110), XmlIgnore, Description("Nastavenie snímača(zobrazený text, smer pohybu).")]
    public object Readers{
			get{
				// Declared as object and marked XmlIgnore, so whatever the UICollectionEditor
				// stores here is not saved with the settings. SendButtonConfig updates the default
				// marker of this property after each button text that AddConfig accepts.
				return readers;
			}
			set{
				readers = value;
			}
    }


    /// <summary>
    /// Automatické nastavenia relé.
    /// </summary>
    [DisplayName("Prednastavené oprávnenia"), Browsable(true), OrderProperty(310), Category("3. Nastavenia relé"), Description("Ak povolíte prednastavené oprávnenia, všetci zamestnanci (ak nemajú definované vlastné oprávnenia) budú mať rovnaké nastavenia na snímanie relé.")]
    public bool AutomaticRelay{
      get{
        // This flag decides two things. Refresh shows AutomaticRelay1 to AutomaticRelay4 only
        // while it is true. For protocol 1.06 and later, SendAllSettings builds the relay type
        // string from this flag alone.
        return automaticRelay;
      }
      set{
        automaticRelay = value;
      }
    }
    /// <summary>
    /// Automatické nastavenia relé - integer.
    /// </summary>
    [DisplayName(""), Browsable(false), Category("3. Nastavenia relé"), Description("")]
    public int AutomaticRelayInt{
      set{
        automaticRelayInt = value;
      }
      get{
        // Holds the four zone flags as bits 0 to 3 and is the form that gets serialized; the
        // AutomaticRelayN properties are views on it. Example: zones 1 and 3 switched on give 1 +
        // 4 = 5.
        return automaticRelayInt;
      }
    }
    /// <summary>
    /// Relé 1.
    /// </summary>
    [OrderProperty(320), DisplayName(" └Zóna 1"), Browsable(true), Category("3. Nastavenia relé"), Description("Definuje, ci sa má automaticky otvárať zóna 1.")]
    public bool AutomaticRelay1{
      get{
        // Zone 1 is bit 0; zones 2, 3 and 4 use bits 1, 2 and 3 in the properties below.
        return GetBit(automaticRelayInt, 0);
      }
      set{
        // Rewrites only bit 0 and keeps the other zones' bits, because SetBit starts from the
        // whole current value.
        automaticRelayInt = SetBit(automaticRelayInt, 0, value);
      }
    }
    /// <summary>
    /// Automatické nastavenia relé.
    /// </summary>
    [DisplayName(" └Zóna 2"), OrderProperty(330), Browsable(true), Category("3. Nastavenia relé"), Description("Definuje, ci sa má automaticky otvárať zóna 2.")]
    public bool AutomaticRelay2{
      get{
        return GetBit(automaticRelayInt, 1);
      }
      set{
        automaticRelayInt = SetBit(automaticRelayInt, 1, value);
      }
    }
    /// <summary>
    /// Automatické nastavenia relé.
    /// </summary>
    [OrderProperty(340), DisplayName(" └Zóna 3"), Browsable(true), Category("3. Nastavenia relé"), Description("Definuje, ci sa má automaticky otvárať zóna 3.")]
    public bool AutomaticRelay3{
      get{
        return GetBit(automaticRelayInt, 2);
      }
      set{
        automaticRelayInt = SetBit(automaticRelayInt, 2, value);
      }
    }
    /// <summary>
    /// Automatické nastavenia relé.
    /// </summary>
    [OrderProperty(350), DisplayName(" └Zóna 4"), Browsable(true), Category("3. Nastavenia relé"), Description("Definuje, ci sa má automaticky otvárať zóna 4.")]
    public bool AutomaticRelay4{
      get{
        return GetBit(automaticRelayInt, 3);
      }
      set{
        automaticRelayInt = SetBit(automaticRelayInt, 3, value);
      }
    }



    /// <summary>
    /// Zoznam relé - serializovaná časť.
    /// </summary>
    [Browsable(false)]
    public VirtualRelayCollection VirtualRelaysSerialized{
      get{
        // Raw access for XmlSerializer: VirtualRelays is XmlIgnore, so this is the property that
        // saves and loads the relays. Its getter does not build the defaults and can return null
        // before VirtualRelays has been read.
        return virtualRelays;
      }
      set{
        virtualRelays = value;
      }
    }
		/// <summary>
		/// Zoznam relé.
		/// </summary>
		[Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
		[Browsable(true), DisplayName("Relé"), Category("3. Nastavenia relé"), XmlIgnore, Description("Nastavenie spínania relé."), OrderProperty(210)]
    public VirtualRelayCollection VirtualRelays{
      get{
        // Builds the four default zones first when needed, so the grid and SendVirtualRelays see
        // at least four relays even for settings loaded without any.
        InitializeVirtualRelay();
        return VirtualRelaysSerialized;
      }
      set{
        VirtualRelaysSerialized = value;
      }
    }

    /// <summary>
    /// Vstupný port R1 - funkcia.
    /// </summary>
    [OrderProperty(410), DisplayName("Interný snímač"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), Description("Funkcia interného snímača. 0 – vypnutý, 1 – príchod, 2 – odchod, 3 – univerzálny, 4 – protokol EECP.")]
    public int FunctionR1{
      get{
        // The description allows values 0 to 4. For 1.06 and later, SendAllSettings treats 1 to 4
        // as a connected reader and 0 as off. Refresh shows the default-function choice only for 1
        // to 3.
        return functionR1;
      }
      set{
        functionR1 = value;
      }
    }
    /// <summary>
    /// Vstupný port R2 - funkcia.
    /// </summary>
    [OrderProperty(420), DisplayName("Externý snímač"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), Description("Funkcia externého snímača. 0 – vypnutý, 1 – príchod, 2 – odchod, 3 – univerzálny. Externý snímač sa pripojí na panel JP2: GND=pin1, 5V=pin7, RX=pin5 (pripája sa na TX na zariadenie), TX=pin6 (pripája sa na RX na zariadenie, často ho nie je potrebné pripojiť)")]
    public int FunctionR2{
      get{
        // Unlike the other ports, only 1 to 3 count as a connected reader in SendAllSettings. With
        // 4, the type and direction characters for this reader keep whatever they held.
        return functionR2;
      }
      set{
        functionR2 = value;
      }
    }
    /// <summary>
    /// Vstupný port R3 - funkcia.
    /// </summary>
    [OrderProperty(430), DisplayName("Sériový COM1"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), Description("Funkcia sériového komunikačného portu COM1. 0 – vypnutý, 1 – príchod, 2 – odchod, 3 – univerzálny, 4 – protokol EECP. COM1 sa pripojí na panel JP3: GND=pin12, 5V=pin1, RX=pin14 (pripája sa na TX na zariadenie/PC), TX=pin13 (pripája sa na RX na zariadenie/PC, na zariadenie ho často nie je potrebné pripojiť)")]
    public int FunctionR3{
      get{
        // For 1 to 3, SendAllSettings writes this port's reader type and direction into the first
        // character of each string. Function 4 writes type "1" and leaves the direction unchanged;
        // 0 writes type "0".
        return functionR3;
      }
      set{
        functionR3 = value;
      }
    }

    /// <summary>
    /// Vstupný port R4 - funkcia.
    /// </summary>
    [OrderProperty(440), DisplayName("TCP/IP port"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), Description("Funkcia TCP/IP komunikácie. 0 – vypnutý, 1 – príchod, 2 – odchod, 3 – univerzálny, 4 – protokol EECP.")]
    public int FunctionR4{
      get{
        // Value 4 makes Refresh show the three check-time properties. For protocol 1.06 and later,
        // any positive value is sent as "1" under the TCPC code and 0 as "0". Older versions
        // receive the number itself as FR04.
        return functionR4;
      }
      set{
        functionR4 = value;
      }
    }
		/// <summary>
		/// Prednastavená funkcia na snímači 3.
		/// </summary>
		[Browsable(false)]
		public int Reader3DefaultFunction{
			get{
				return reader3DefaultFunction;
			}
			set{
				reader3DefaultFunction = value;
        // The int is the serialized form, so this setter is also how a loaded file restores the
        // drop-down item. -1 maps to index 0, the terminal-defined entry. Any other value is used
        // directly as an index, which relies on readerItems[n] having Number n for 1 to 18; for
        // example, 5 selects the entry with Number 5. A value outside 0 to 18 throws
        // IndexOutOfRangeException.
        reader3DefaultFunctionItem = (EECPSettings.Item)readerItems[value == -1 ? 0 : value];
			}
		}
		/// <summary>
    /// Prednastavená funkcia na snímači 3.
    /// </summary>
    [OrderProperty(431), DisplayName(" └Funkcia snímača"), Browsable(true), XmlIgnore, Category("4. Funkcie periférií (pre expertov)"), Description("Prednastavená funkcia, ktorá sa volí automaticky a ignoruje sa funkcia zvolená na terminály. Implementované od verzie komunikačného protokolu 1.2.")]
    public EECPSettings.Item Reader3DefaultFunctionItem {
      get{
        return reader3DefaultFunctionItem;
      }
      set{
        reader3DefaultFunctionItem = value;
        // Keeps the serialized int in step with the grid choice, so picking the terminal-defined
        // entry stores -1. A null value throws here because Number is read from it.
        reader3DefaultFunction = value.Number;
      }
    }
    /// <summary>
    /// Prednastavená funkcia na snímači 1.
    /// </summary>
    [Browsable(false)]
    public int Reader1DefaultFunction{
      get{
        return reader1DefaultFunction;
      }
      set{
        reader1DefaultFunction = value;
        // Uses the same lookup as port 3: -1 selects readerItems[0], and any other value indexes
        // the list directly.
        reader1DefaultFunctionItem = (EECPSettings.Item)readerItems[value == -1 ? 0 : value];
      }
    }
    /// <summary>
    /// Prednastavená funkcia na snímači 1.
    /// </summary>
    [OrderProperty(411), DisplayName(" └Funkcia interného snímača"), Browsable(true), XmlIgnore, Category("4. Funkcie periférií (pre expertov)"), Description("Prednastavená funkcia, ktorá sa volí automaticky a ignoruje sa funkcia zvolená na terminály. Implementované od verzie komunikačného protokolu 1.2.")]
    public EECPSettings.Item Reader1DefaultFunctionItem {
      get{
        return reader1DefaultFunctionItem;
      }
      set{
        reader1DefaultFunctionItem = value;
        // Follows the same pairing as Reader3DefaultFunctionItem: the int takes the chosen Number.
        reader1DefaultFunction = value.Number;
      }
    }

    /// <summary>
		/// Typ snímača 3.
		/// </summary>
		[Browsable(false)]
		public int Reader3ReaderType{
			get{
				return reader3ReaderType;
			}
      set{
				reader3ReaderType = value;
        // Types are numbered from 1, so 1 selects readerTypes[0] and 3 selects readerTypes[2]; 0,
        // or anything above the list length, throws. As with the default functions, this is the
        // path by which a loaded file sets the grid item.
        reader3ReaderTypeItem = (EECPSettings.Item)readerTypes[value - 1];
			}
		}
		/// <summary>
		/// Typ snímača 3.
		/// </summary>
    [OrderProperty(432), DisplayName(" └Typ snímača"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), XmlIgnore, Description("Typ snímača, ktorý je pripojený k terminálu. Implementované od verzie komunikačného protokolu 1.2.")]
    public EECPSettings.Item Reader3ReaderTypeItem {
      get{
				return reader3ReaderTypeItem;
			}
			set{
				reader3ReaderTypeItem = value;
				// Stores the chosen Number, 1 to 3 for this list. SendAllSettings sends it as it
				// is for older protocols and adds one to it for 1.06 and later.
				reader3ReaderType = value.Number;
			}
		}
		/// <summary>
		/// Čas necitlivosti čitačky Netronix 1.2.
		/// </summary>
    [OrderProperty(433), DisplayName("   └Čas necitlivosti"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), Description("Čas, pri ktorom, keď sa na externom snímači Netronix snímnú dve rovnaké karty, tak sa nepridá záznam. Implementované od verzie komunikačného protokolu 1.2.")]
    public int Reader3NetronixTime{
      get{
				return reader3NetronixTime;
			}
			set{
				// Sent under NSER for protocol 1.02 and later. Refresh shows it only when port 3
				// has reader type 2 and a function from 1 to 3.
				reader3NetronixTime = value;
			}
		}

		/// <summary>
		/// Dostupné typy snímačov.
		/// </summary>
		[Browsable(false), XmlIgnore]
    public Object[] ReaderTypes{
      get{
        // XmlIgnore because the field initializers rebuild these lists. Refresh passes them to
        // ListPropertyAttribute as the drop-down sources.
        return readerTypes;
      }
      set{
        readerTypes = value;
      }
    }

    /// <summary>
    /// Dostupné typy snímačov.
    /// </summary>
    [Browsable(false), XmlIgnore]
    public Object[] ReaderTypesExternReader{
      get{
        // The external reader on port 2 offers a single type numbered 1, so Reader2ReaderType
        // accepts only 1.
        return readerTypesExternReader;
      }
      set{
        readerTypesExternReader = value;
      }
    }

		
		/// <summary>
		/// Dostupné funkcie pre tlačídla.
		/// </summary>
		[Browsable(false), XmlIgnore]
    public object[] ReaderItems{
			get{
				return readerItems;
			}
			set{
				readerItems = value;
			}
		}


    /// <summary>
    /// Čas kontroly prvá.
    /// </summary>
    [Category("4. Funkcie periférií (pre expertov)"), Browsable(true), Description("Čas, v ktorý terminál skontroluje aktivitu TCP/IP spojenia. Prázdny reťazec alebo \"00:00\" nastavenie vypínajú. Kontrolu je potrebné vykonať pre prípadnú stratu spojenia (kabeláž mohla byť napríklad vystavená elektromagnetickému žiareniu). Tento čas by sa nemal zhodovať s časov vyčítavania terminálu."), DisplayName(" └1. Kontrola (HH:mm)"), OrderProperty(442)]
    public string TcpIpRestartTime1 {
      get{
        return tcpIpRestartTime1;
      }
      set {
        DateTime data = new DateTime();
        // "00:00" is turned into the empty string first, so both ways of writing "off" are stored
        // and sent the same way.
        if (value == "00:00"){
          value = "";
        }
        //ak prazny retazec, tak sa preskocia kontroly
        if ((value != "" && !DateTime.TryParse("12.12.1998 " + value + ":00", out data)) || (value != "" && value.IndexOf(':') < 0)){
          // Reached when a non-empty value either fails to parse or has no colon. The value is
          // parsed as the time part of a fixed date with ":00" seconds appended, so "5:43" becomes
          // "12.12.1998 5:43:00", and DateTime.TryParse reads that with the current culture.
          // Inputs such as "25:00" or "abc" end up here.
          System.Windows.Forms.MessageBox.Show("Nesprávny formát. Povolený tvar je: HH:mm, alebo prázdny reťazec, pre vypnutie.", "DataReader", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          // A message box is shown instead of throwing an exception, so the setter returns and the
          // old value stays.
          return;
        }
        // Stored with its colon. SendAllSettings strips the colon, so "13:43" goes out as "1343"
        // and the empty string goes out empty.
        tcpIpRestartTime1 = value;
      }
    }
    /// <summary>
    /// Čas kontroly druhá.
    /// </summary>
    [Category("4. Funkcie periférií (pre expertov)"), Browsable(true), Description("Čas, v ktorý terminál skontroluje aktivitu TCP/IP spojenia. Prázdny reťazec alebo \"00:00\" nastavenie vypínajú. Kontrolu je potrebné vykonať pre prípadnú stratu spojenia (kabeláž mohla byť napríklad vystavená elektromagnetickému žiareniu). Tento čas by sa nemal zhodovať s časov vyčítavania terminálu."), DisplayName(" └2. Kontrola (HH:mm)"), OrderProperty(444)]
    public string TcpIpRestartTime2 {
      get{
        return tcpIpRestartTime2;
      }
      set {
        DateTime data = new DateTime();
        // Same rules as TcpIpRestartTime1: "00:00" means off, and anything else must parse as a
        // time and contain a colon.
        if (value == "00:00"){
          value = "";
        }
        //ak prazny retazec, tak sa preskocia kontroly
        if ((value != "" && !DateTime.TryParse("12.12.1998 " + value + ":00", out data)) || (value != "" && value.IndexOf(':') < 0)){
          System.Windows.Forms.MessageBox.Show("Nesprávny formát. Povolený tvar je: HH:mm, alebo prázdny reťazec, pre vypnutie.", "DataReader", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          return;
        }
        tcpIpRestartTime2 = value;
      }
    }
    /// <summary>
    /// Čas kontroly tretia.
    /// </summary>
    [Category("4. Funkcie periférií (pre expertov)"), Browsable(true), Description("Čas, v ktorý terminál skontroluje aktivitu TCP/IP spojenia. Prázdny reťazec alebo \"00:00\" nastavenie vypínajú. Kontrolu je potrebné vykonať pre prípadnú stratu spojenia (kabeláž mohla byť napríklad vystavená elektromagnetickému žiareniu). Tento čas by sa nemal zhodovať s časov vyčítavania terminálu."), DisplayName(" └3. Kontrola (HH:mm)"), OrderProperty(446)]
    public string TcpIpRestartTime3 {
      get{
        return tcpIpRestartTime3;
      }
      set {
        DateTime data = new DateTime();
        // The third check time starts empty and therefore disabled; its validation matches the
        // other two.
        if (value == "00:00"){
          value = "";
        }
        //ak prazny retazec, tak sa preskocia kontroly
        if ((value != "" && !DateTime.TryParse("12.12.1998 " + value + ":00", out data)) || (value != "" && value.IndexOf(':') < 0)){
          System.Windows.Forms.MessageBox.Show("Nesprávny formát. Povolený tvar je: HH:mm, alebo prázdny reťazec, pre vypnutie.", "DataReader", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          return;
        }
        tcpIpRestartTime3 = value;
      }
    }
    /// <summary>
    /// Časový interval v minútach - kontrola komunikačného portu od posledného snímania.
    /// </summary>
    [Description("Intertav, za ktorý terminál skontroluje aktivitu TCP/IP spojenia od posledného snímania. Nastavte 0 pre vypnutie. Kontrolu je potrebné vykonať pre prípadnú stratu spojenia (kabeláž mohla byť napríklad vystavená elektromagnetickému žiareniu)."), Browsable(true), DisplayName(" └Kontrola po snímnutí (min)"), Category("4. Funkcie periférií (pre expertov)"), OrderProperty(448)]
    public int RestartTimeSpan {
      get{
        return restartTimeSpan;
      }
      set{
        // The accepted range is 0 to 30 minutes inclusive, where 0 switches the check off. A value
        // such as 31 or -1 brings up the message and leaves the old value. The value is sent as a
        // decimal string under RTSP for protocol 1.03 and later.
        if (value > 30 || value < 0){
          System.Windows.Forms.MessageBox.Show("Nepovolený interval - interval môže byť od 0 po 30 minút.", "DataReader", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
          return;
        }
        restartTimeSpan = value;
      }
    }
    
    /// <summary>
    /// Prednastavená funkcia na snímači 2.
    /// </summary>
    [Browsable(false)]
    public int Reader2DefaultFunction{
      get{
        return reader2DefaultFunction;
      }
      set{
        reader2DefaultFunction = value;
        // Reader 2 uses the same readerItems list and the same index rule as readers 1 and 3.
        reader2DefaultFunctionItem = (EECPSettings.Item)readerItems[value == -1 ? 0 : value];
      }
    }
    /// <summary>
    /// Prednastavená funkcia na snímači 2.
    /// </summary>
    [OrderProperty(421), DisplayName(" └Funkcia externého snímača"), Browsable(true), XmlIgnore, Category("4. Funkcie periférií (pre expertov)"), Description("Prednastavená funkcia, ktorá sa volí automaticky a ignoruje sa funkcia zvolená na terminály. Implementované od verzie komunikačného protokolu 1.5.")]
    public EECPSettings.Item Reader2DefaultFunctionItem {
      get{
        return reader2DefaultFunctionItem;
      }
      set{
        reader2DefaultFunctionItem = value;
        // Pairs with Reader2DefaultFunction as the other readers do. For 1.06 and later,
        // SendAllSettings puts this value in the second character of the default-function string.
        reader2DefaultFunction = value.Number;
      }
    }
    /// <summary>
		/// Typ snímača 2.
		/// </summary>
		[Browsable(false)]
		public int Reader2ReaderType{
			get{
				return reader2ReaderType;
			}
      set{
				reader2ReaderType = value;
        // readerTypesExternReader has only index 0, so 1 is the only value that does not throw.
        reader2ReaderTypeItem = (EECPSettings.Item)readerTypesExternReader[value - 1];
			}
		}
		/// <summary>
		/// Typ snímača 2.
		/// </summary>
    [DisplayName(" └Typ externého snímača"), Browsable(true), Category("4. Funkcie periférií (pre expertov)"), XmlIgnore, Description("Typ snímača, ktorý je pripojený k terminálu. Implementované od verzie komunikačného protokolu 1.5."), OrderProperty(422)]
    public EECPSettings.Item Reader2ReaderTypeItem {
      get{
				return reader2ReaderTypeItem;
			}
			set{
				reader2ReaderTypeItem = value;
				reader2ReaderType = value.Number;
			}
		}

		#endregion
		#region Virtuálne relé
		/// <summary>
		/// Zoznam relé.
		/// </summary>
		public class VirtualRelayCollection : List<VirtualRelay>, ICloneable, ICollectionPropertyEditor{
			#region Bázové
			/// <summary>
			/// Equals.
			/// </summary>
			public override bool Equals(object obj){
				// A null argument goes to object.Equals, which returns false for it. Any other
				// argument is cast to VirtualRelayCollection, so an object of a different type
				// throws InvalidCastException.
				if (obj == null){
					return base.Equals(obj);
				}
				VirtualRelayCollection o = (VirtualRelayCollection)obj;
				// Walks this collection's entries by index and compares each pair with
				// VirtualRelay.Equals. A null entry on either side makes the collections unequal.
				for (int i = 0; i < this.Count; i++){
					if (this[i] != null || o != null){
						if (this[i] != null && o[i] != null){
							if (!this[i].Equals(o[i])){
								return false;
							}
						}else{
							return false;
						}
					}
				}
				return true;
			}

      /// <summary>
      /// Clone
      /// </summary>
      public object Clone() {
        // Builds a new collection and clones each relay, so edits to the copy do not reach the
        // original. VirtualRelay.Clone makes a memberwise copy, which is enough because the
        // relay's fields are bools, an int and a string.
        VirtualRelayCollection ret = new VirtualRelayCollection();
        foreach (VirtualRelay vr in this){
          ret.Add(vr.Clone() as VirtualRelay);
        }
        return ret;
      }
			#endregion
			#region ICollectionPropertyEditor Members
			/// <summary>
			/// Text okna.
			/// </summary>
			public string FormText{
				get{
					// Title text given to the collection editor through ICollectionPropertyEditor.
					return "Nastavenie relé";
				}
			}

			/// <summary>
			/// Ikona okna.
			/// </summary>
			public Icon FormIcon{
				get{
					throw new Exception("The method or operation is not implemented.");
				}
			}

			/// <summary>
			/// Má definovanú ikonu?
			/// </summary>
			public bool IsFormIcon{
				get{
					// Reports that no icon is defined; FormIcon itself throws if it is read.
					return false;
				}
			}

			/// <summary>
			/// Kopírovanie.
			/// </summary>
			/// <returns></returns>
			public object Copy(){
				// Gives the editor a deep copy made by Clone, so changes made in the editor stay
				// separate until ControlNewValue takes them over.
				return Clone();
			}
			/// <summary>
			/// Overí zmeny
			/// </summary>
			/// <param name="newValue">nová hodnota</param>
			public bool ControlNewValue(object newValue){
				// Takes over the edited collection by replacing this instance's contents rather
				// than the instance itself, so the object held by EECPSettings stays the same. The
				// relay objects from newValue are added as they are, without cloning, and every
				// value is accepted.
				VirtualRelayCollection v = (VirtualRelayCollection)newValue;
				this.Clear();
				this.AddRange(v);
				return true;
			}

			
			/// <summary>
			/// Má možnosť pridávať nové položky?
			/// </summary>
			public bool CanAddItem{
				get{
					// The collection is fixed at four zones, which InitializeVirtualRelay and
					// SendVirtualRelays rely on. Adding and removing are therefore both switched
					// off, and AddNewItem and DeleteItem throw.
					return false;
				}
			}

			/// <summary>
			/// Má možnosť odstraňovať položky.
			/// </summary>
			public bool CanRemoveItem{
				get{
					return false;
				}
			}

			/// <summary>
			/// Vytvorí novú položku v kolekcii.
			/// </summary>
			/// <returns>nová položka</returns>
			public object AddNewItem(){
				throw new Exception("Pridávanie nového relé nie je povolené.");
			}

			/// <summary>
			/// Odstráni položku z kolekcie.
			/// </summary>
			/// <param name="item">položka</param>
			public void DeleteItem(object item){
				throw new Exception("Odstránenie relé nie je povolené.");
			}

			/// <summary>
			/// Editor property.
			/// </summary>
			/// <param name="o">hodnota</param>
			/// <param name="e">parametre</param>
			public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e){
			}
			#endregion
    }

    /// <summary>
    /// One relay zone: a name, a switching time and four flags for the physical relays it drives.
    /// The flag properties are numbered against their display names: RealRelay4 is shown as Relé 1
    /// and RealRelay1 as Relé 4. SendVirtualRelays writes the flags in that displayed order.
    /// </summary>
    public class VirtualRelay :  ExpandableObject, ICloneable{
			#region Konstanty
			/// <summary>
			/// Základné - kategória.
			/// </summary>
			private const string CategoryBasic = "1. Zóna";
			/// <summary>
			/// Realne relé - kategória.
			/// </summary>
			private const string CategoryReal = "2. Reálne relé";
			#endregion
			#region Atribúty
			/// <summary>
			/// Názov relé.
			/// </summary>
			private string name = "Relé";
			/// <summary>
			/// Čas zopnutia relé.
			/// </summary>
			private int delay = 30;

			/// <summary>
			/// Relé1.
			/// </summary>
			private bool realRelay4 = false;
			/// <summary>
			/// Relé2.
			/// </summary>
			private bool realRelay3 = false;
			/// <summary>
			/// Relé3.
			/// </summary>
			private bool realRelay2 = false;
			/// <summary>
			/// Relé4.
			/// </summary>
			private bool realRelay1 = false;
			#endregion

			#region Konstruktory
			/// <summary>
			/// Konštruktor.
			/// </summary>
			private VirtualRelay(){
			}

			/// <summary>
			/// Konštruktor.
			/// </summary>
			public VirtualRelay(string name){
				// Only the name is set; the time and the relay flags keep their field defaults,
				// which are a stored 30 (Delay 3) and all off.
				this.name = name;
			}
			#endregion
			#region Vlastnosti
			/// <summary>
			/// Relé 1: 0 vypnuté
			/// </summary>
			[Description("Fyzické relé 1 bude spínané."), DisplayName("Relé 1"), Browsable(true), OrderProperty(40), Category("2. Reálne relé")]
			public bool RealRelay4{
				get{
					return realRelay4;
				}
				set{
					realRelay4 = value;
				}
			}

			/// <summary>
			/// Relé 2: 0 vypnuté
			/// </summary>
			[DisplayName("Relé 2"), OrderProperty(50), Browsable(true), Description("Fyzické relé 2 bude spínané."), Category("2. Reálne relé")]
			public bool RealRelay3{
				get{
					return realRelay3;
				}
				set{
					realRelay3 = value;
				}
			}

			/// <summary>
			/// Relé 3: 0 vypnuté
			/// </summary>
			[Description("Fyzické relé 3 bude spínané."), OrderProperty(60), Category("2. Reálne relé"), Browsable(true), DisplayName("Relé 3")]
			public bool RealRelay2{
				get{
					return realRelay2;
				}
				set{
					realRelay2 = value;
				}
			}

			/// <summary>
			/// Relé 4: 0 vypnuté
			/// </summary>
			[Browsable(true), OrderProperty(70), DisplayName("Relé 4"), Description("Fyzické relé 4 bude spínané."), Category("2. Reálne relé")]
			public bool RealRelay1{
				get{
					return realRelay1;
				}
				set{
					realRelay1 = value;
				}
			}

			/// <summary>
			/// Názov Reléra.
			/// </summary>
			[OrderProperty(10), Browsable(true), DisplayName("Názov relé"), Description("Názov relé."), Category("1. Zóna")]
			public string Name{
				get{
					return name;
				}
				set{
					name = value;
				}
			}

			/// <summary>
			/// Délka v sec. zopnutie relé.
			/// </summary>
			[Browsable(true), OrderProperty(20), DisplayName("Zopnutie (sek.)"), Description("Dĺžka zopnutia relé (v sekundách)."), Category("1. Zóna")]
			public int Delay{
				get{
					// The field keeps tenths of a second, and the property works in whole seconds.
					// The default field value 30 reads as 3, and setting 5 stores 50.
					return delay / 10;
				}
				set{
					delay = value * 10;
				}
			}
			#endregion
			#region Bázové
			/// <summary>
			/// Equals.
			/// </summary>
			public override bool Equals(object obj){
				// Anything that is not a VirtualRelay, null included, falls back to object.Equals.
				// Otherwise two relays match when Delay, Name and all four flags match.
				if (!(obj is VirtualRelay)){
					return base.Equals(obj);
				}
				VirtualRelay o = obj as VirtualRelay;
				if (o.Delay != this.Delay){
					return false;
				}
				if (o.Name != this.Name){
					return false;
				}
				if (o.realRelay1 != this.realRelay1){
					return false;
				}
				if (o.realRelay2 != this.realRelay2){
					return false;
				}
				if (o.realRelay3 != this.realRelay3){
					return false;
				}
				if (o.realRelay4 != this.realRelay4){
					return false;
				}
				return true;
			}

      /// <summary>
      /// to string
      /// </summary>
      public override string ToString() {
        // Returns the zone name, so any display that uses ToString shows the relay by that name.
        return this.name;
      }

      /// <summary>
      /// Clone
      /// </summary>
      public object Clone() {
        // A shallow copy is enough here because every field is a bool, an int or a string.
        return this.MemberwiseClone();
      }
			#endregion
		}
		#endregion

    #region Atribúty snímačov
    /// <summary>
		/// Trieda reprezentujúca položky zo zoznamu.
		/// </summary>
		public class Item{
			#region Atribúty
			/// <summary>
			/// Číslo položky.
			/// </summary>
			private int number;
			/// <summary>
			/// Meno položky.
			/// </summary>
			private string name;
			#endregion 
			#region Konštruktory
			/// <summary>
			/// Konštruktor.
			/// </summary>
			/// <param name="number">číslo položky</param>
			/// <param name="name">meno</param>
			public Item(int number, string name){
				// Number is the value stored in the int properties and sent to the device; Name is
				// only the label.
				this.number = number;
				this.name = name;
			}
			#endregion
			#region Interface
			/// <summary>
			/// Číslo položky.
			/// </summary>
			public int Number{
				get{
					return number;
				}
				set{
					number = value;
				}
			}
			/// <summary>
			/// Meno položky.
			/// </summary>
			public string Name{
				get{
					return name;
				}
				set{
					name = value;
				}
			}
			#endregion
			#region Bázové
			/// <summary>
			/// Meno položky.
			/// </summary>
			public override string ToString(){
				// Returns the label, so anything that displays an Item through ToString shows it.
				return name;
			}
			#endregion
		}
		#endregion

    #region Typy nastavení
    /// <summary>
    /// Typy nastavení posielaných na zariadenie.
    /// </summary>
    private enum Setting{
      /// <summary>
      /// Only the text from GetShortText reaches the device. The numeric values of these private
      /// members are never sent, so their order has no effect on what is transmitted.
      /// </summary>
      Password,
      FunctionR1,
      FunctionR2,
      FunctionR3,
      FunctionR4,
      FunctionR4_2,
      ReadersType,
      ReadersDirection,
      ReadersFunction,
      RelaysType,
      RelaysAddress,
      BaudRate,
      Parity,
      DataBits,
      Handshake,
      VirtualRelays,
      VR1Name,
      VR2Name,
      VR3Name,
      VR4Name,
      FucntionKeyXX,
      CardsAccessType,
      DefaultSession,
      AskAboutDirection,
      TCPLocalPort,
      TCPLocalAdress,
      TCPMask,
      TCPGate,
      RelayTimeOpened1,
      RelayTimeOpened2,
      RelayTimeOpened3,
      RelayTimeOpened4,
      CanOpenDoor,
      SetExternalReader,
      SetExternalReader2,
      NonSensibilitytimeExternalReeader,
      FunctionFunctioreader01,
      FunctionFunctioreader02,
      FunctionFunctioreader03,
      TCPRestartTime1,
      TCPRestartTime2,
      TCPRestartTime3,
      RestartTimeSpan
    }
    #endregion

		#region Metódy

		#region Pripojenie a prihlásenie
		/// <summary>
    /// Pripojenie ku EECP zariadeniu.
    /// </summary>
    /// <param name="port">port</param>
    /// <param name="baudRate">rýchlosť</param>
    /// <returns>true - úspešne pripojené pripojenie</returns>
    public bool Connect(int port, int baudRate) {
      // Replaces the communication object with one for a serial port and speed, then runs the
      // shared Connect() steps.
      eecp = new EECP(port, baudRate);
      return Connect();
    }
    /// <summary>
    /// Pripojenie ku EECP zariadeniu.
    /// </summary>
    /// <param name="tcpIpPort">TCP/IP port</param>
    /// <param name="deviceIpAddress">IP adresa zariadenia</param>
    /// <param name="timeOut">časový limit</param>
    /// <returns>true - úspešne pripojené pripojenie</returns>
    public bool Connect(int tcpIpPort, string deviceIpAddress, int timeOut){
      // Works like the serial overload, but builds the communication object for a TCP port, a
      // device address and a time limit.
      this.eecp = new EECP(tcpIpPort, deviceIpAddress, timeOut);
      return Connect();
    }
    /// <summary>
    /// Pripojenie ku EECP zariadeniu.
    /// </summary>
    /// <returns>true - úspešne pripojené pripojenie</returns>
    public bool Connect(){
			// Needs eecp to be set beforehand, as the two overloads above do. The result of
			// CommunicationTest becomes the connected flag, and a login is attempted only when the
			// test passes.
			connected = eecp.CommunicationTest(false);
      #region Prihlásenie
      if (connected) {
        Login();
      }
      RefreshContextMenu();
      #endregion
      #region Nastavenie príznakov
      // Refresh runs whether or not the test passed, so property visibility is recomputed from the
      // new object's protocol version either way. The method returns the link test result, not the
      // login result.
      Refresh();
      if (propertyGrid != null) {
        propertyGrid.Refresh();
      }
      #endregion
      return connected;
    }
    /// <summary>
    /// Odpojenie od EECP zariadenia.
    /// </summary>
    /// <returns>true - úspešne odpojené pripojenie</returns>
    public bool Disconect() {
      // When not connected, does nothing and returns true. login is cleared before Logout is
      // called. The finally block clears connected and closes the port even if Logout throws.
      if (connected) {
        if (eecp == null) {
          throw new Exception("Spojenie nie je možné uzavrieť.");
        } else {
          try {
            login = false;
            eecp.Logout();
          }finally{
            connected = false;
            eecp.PortDisconnect();
            if (propertyGrid != null) {
              propertyGrid.Refresh();
            }
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Reštart zariadenia.
    /// </summary>
    /// <returns>true - úspešne reštartované</returns>
    public bool Restart() {
      // The port is closed and both flags are cleared whatever Restart returns, so a new Connect
      // is needed afterwards; NeedRestart is cleared as well.
      bool ret = eecp.Restart();
      eecp.PortDisconnect();
      this.connected = false;
      this.login = false;
      NeedRestart = false;
      RefreshContextMenu();
      return ret;
    }
    /// <summary>
    /// Prihlásenie.
    /// </summary>
    private bool Login() {
      // Caches the login: once login is true, no further device call is made until Disconect or
      // Restart clears it. A failed login shows a message box and returns false, and the Send
      // methods turn that into an exception.
      if (login) {
        return true;
      }
      this.login = eecp.Login(PasswordValue);
      if (!this.login) {
        //ak je nutné prihlásiť na zariadenie
        System.Windows.Forms.MessageBox.Show("Nesprávne heslo pre prihlásenie sa na zariadenie.");
      }
      return login;
    }
    #endregion
		#region Posielanie nastavení
		/// <summary>
		/// Prekonvertuje na vstupný typ nastavenia.
		/// </summary>
		/// <param name="setting">nastavenie</param>
		/// <returns>string vstupný typ nastavenia</returns>
		private string GetShortText(Setting setting){
			// Maps each setting to the code sent to the device. Every declared member has a case,
			// so null comes back only for a value cast from an integer outside the enum.
			// FucntionKeyXX yields just "FK", which SendButtonConfig completes with a two-digit
			// function number.
			switch(setting){
				case Setting.Password:
					return "PASS"; 
				case Setting.FunctionR1:
					return"FR01";
				case Setting.FunctionR2:
					return"FR02";
				case Setting.FunctionR3:
					return"FR03";
        case Setting.FunctionR4:
						return"FR04";
				case Setting.FunctionR4_2:
						return"TCPC";
				case Setting.RelaysType:
					return"ETYP";
				case Setting.RelaysAddress:
					return"EADR";
				case Setting.ReadersType:
					return"RTYP";
				case Setting.ReadersDirection:
					return"RDIR";
				case Setting.ReadersFunction:
          return "RFUN";
        case Setting.BaudRate:
					return"BRAT";
				case Setting.Parity:
					return"PARI";
				case Setting.DataBits:
					return"DABI";
				case Setting.Handshake:
					return"HDSH";
				case Setting.VirtualRelays:
					return"VIRE";
				case Setting.VR1Name:
					return"VRN1";
				case Setting.VR2Name:
					return"VRN2";
				case Setting.VR3Name:
					return"VRN3";
				case Setting.VR4Name:
					return"VRN4";
				case Setting.FucntionKeyXX:
					return"FK";
				case Setting.CardsAccessType:
					return"CATY";
				case Setting.DefaultSession:
					return"DESS";
				case Setting.AskAboutDirection:
					return"ADIR";
				case Setting.TCPLocalPort:
					return"TCPP";
				case Setting.TCPLocalAdress:
					return"TCPA";
				case Setting.TCPMask:
					return"TCPM";
				case Setting.TCPGate:
					return"TCPG";
				case Setting.RelayTimeOpened1:
					return"RTO1";
				case Setting.RelayTimeOpened2:
					return"RTO2";
				case Setting.RelayTimeOpened3:
					return"RTO3";
				case Setting.RelayTimeOpened4:
          return "RTO4";
        case Setting.CanOpenDoor:
          return "CODO";
        case Setting.SetExternalReader:
          return "SEER";
        case Setting.SetExternalReader2:
          return "SEF2";
        case Setting.NonSensibilitytimeExternalReeader:
          return "NSER";
        case Setting.FunctionFunctioreader01:
          return "FF01";
        case Setting.FunctionFunctioreader02:
          return "FF02";
        case Setting.FunctionFunctioreader03:
          return "FF03";
        
        case Setting.TCPRestartTime1:
          return "RET1";
        case Setting.TCPRestartTime2:
          return "RET2";
        case Setting.TCPRestartTime3:
          return "RET3";
        case Setting.RestartTimeSpan:
          return "RTSP";
      }
			return null;
		}



		/// <summary>
		/// Posielanie všetkých nastavení na terminál.
		/// </summary>
    public bool SendAllSettings() {
			// EECP must not be null, because its Version is read below even when disconnected.
			// While disconnected, each Send call returns without doing anything, yet the method
			// still returns true. CardsAccessType is sent inverted: true as "0" and false as "1".
			Send(Setting.CardsAccessType, CardsAccessType ? "0" : "1", "CardsAccessType");
      Send(Setting.DefaultSession, DefaultSession.ToString(), "DefaultSession");
      Send(Setting.AskAboutDirection, AskAboutDirection ? "1" : "0", "AskAboutDirection");      
      Send(Setting.CanOpenDoor, CanOpenDoor ? "1" : "0", "CanOpenDoor");

      #region Snímače
      //verzia firmvéru <= 1.05
      if (this.EECP.Version < EECPVersion.Ver1_06) {
        // Protocol versions below 1.06 take one function number per port, under the codes FR01 to
        // FR04.
        Send(Setting.FunctionR1, FunctionR1.ToString(), "FunctionR1");
        Send(Setting.FunctionR2, FunctionR2.ToString(), "FunctionR2");
        Send(Setting.FunctionR3, FunctionR3.ToString(), "FunctionR3");
        Send(Setting.FunctionR4, FunctionR4.ToString(), "FunctionR4");
      }else if (this.EECP.Version >= EECPVersion.Ver1_06) {
        //verzia firmvéru od 1.06
        string readersType = "0000";
        // For 1.06 and later, the ports are packed into fixed four-character strings. Position 0
        // is port 3, position 2 is reader 1, position 3 is reader 2, and position 1 stays "0". The
        // direction string uses the same positions and carries the function number.
        string readerDirection = "0000";
        // Default functions are kept in port order 3, 2, 1 at indexes 0, 1 and 2; index 3 stays 0.
        List<int> defaultFunctions = new List<int>(new int[] {0, 0, 0, 0});
        #region Snímač 1
        // A connected reader 1 gets type "2" at position 2 and its function number as its
        // direction, and a default function of -1 becomes 0. With the default functionR1 of 3, the
        // two strings are "0020" and "0030" after this block.
        if (functionR1 >= 1 && functionR1 <= 4) {
          //snimac typ - Niark RS-232
          readersType = readersType.Substring(0, 2) + "2" + readersType.Substring(3, readersType.Length - 3);
          //smer - vstup
          readerDirection = readersType.Substring(0, 2) + functionR1.ToString() + readerDirection.Substring(3, readerDirection.Length - 3);
          //prednastavená funkcia
          defaultFunctions[2] = (this.Reader1DefaultFunction == -1 ? 0 : this.Reader1DefaultFunction);
        } else if (functionR1 == 0) {
          //snimac typ - opto
          readersType = readersType.Substring(0, 2) + "0" + readersType.Substring(3, readersType.Length - 3);
        }
        #endregion
        #region Snímač 2
        // Reader 2 writes position 3, the last character. For functions 1 to 3 it writes type "2"
        // and its function as the direction, and its default function goes to index 1. For
        // function 0 it writes type "0".
        if (functionR2 >= 1 && functionR2 <= 3) {
          //snimac typ - Niark RS-232
          if (readersType.Length <= 4){
            readersType = readersType.Substring(0, 3) + "2";
          }else{
            readersType = readersType.Substring(0, 3) + "2" + readersType.Substring(4, readersType.Length - 4);
          }
          //smer - vstup
          if (readerDirection.Length <= 4){
            readerDirection = readerDirection.Substring(0, 3) + functionR2.ToString();
          }else{
            readerDirection = readerDirection.Substring(0, 3) + functionR2.ToString() + readerDirection.Substring(4, readerDirection.Length - 4);
          }
          //prednastavená funkcia
          defaultFunctions[1] = (this.Reader2DefaultFunction == -1 ? 0 : this.Reader2DefaultFunction);
        } else if (functionR2 == 0) {
          //snimac typ - opto
          if (readersType.Length <= 4) {
            readersType = readersType.Substring(0, 3) + "0";
          } else {
            readersType = readersType.Substring(0, 3) + "0" + readersType.Substring(4, readersType.Length - 4);
          }
        }
        #endregion
        #region Snímač 3
        // Port 3 writes position 0. For functions 1 to 3 the type character is Reader3ReaderType +
        // 1, so type 1 gives "2" and type 3 gives "4". Function 4 writes "1" with no direction or
        // default function. With the default functionR3 of 4, the type string ends up as "1020".
        if (functionR3 >= 1 && functionR3 <= 4) {
          if (functionR3 >= 1 && functionR3 <= 3) {
            //snimac typ - Niark RS-232
            readersType = (this.Reader3ReaderType + 1).ToString() + readersType.Substring(1, readersType.Length - 1);
            //smer - vstup
            readerDirection = functionR3.ToString() + readerDirection.Substring(1, readerDirection.Length - 1);
            //prednastavená funkcia
            defaultFunctions[0] = (this.Reader3DefaultFunction == -1 ? 0 : this.Reader3DefaultFunction);
          }else if(functionR3 == 4){
            //snimac typ - Niark RS-232
            readersType = "1" + readersType.Substring(1, readersType.Length - 1);
          }
        }else if(functionR3 == 0) {
          //snimac typ - opto
          readersType = "0" + readersType.Substring(1, readersType.Length - 1);
        }
        #endregion

        // The names after the value are properties whose default-value marker Send updates once
        // the value has been handed to the device.
        Send(Setting.ReadersType, readersType, "FunctionR1", "FunctionR2", "FunctionR3");
        Send(Setting.ReadersDirection, readerDirection, "Reader3ReaderType", "Reader2ReaderType");
        //nastavenie defaultnej funkcie na porty
        string df = "";
        // Each default function becomes one character by adding 32, the ASCII space, so 0 becomes
        // " " and 5 becomes "%". Reader 1 set to 5 with the others off gives the four characters
        // space, space, "%", space.
        for (int i = 0; i < defaultFunctions.Count; i++) {
          df += ((char)(defaultFunctions[i] + 32)).ToString();
        }
        Send(Setting.ReadersFunction, df);
        // A negative FunctionR4 sends nothing for this code.
        if (FunctionR4 > 0) {
          Send(Setting.FunctionR4_2, "1", "FunctionR4");
        } else if (FunctionR4 == 0) {
          Send(Setting.FunctionR4_2, FunctionR4.ToString(), "FunctionR4");
        }
      }
			#endregion
      #region Netronix
      // Protocol 1.02 and later receive the dead-time value. Versions from 1.02 up to, but not
      // including, 1.06 also receive each reader type and each default function as separate codes,
      // with -1 sent as "00" and 7 as "07".
      if (this.EECP.Version >= EECPVersion.Ver1_02) {
        Send(Setting.NonSensibilitytimeExternalReeader, Reader3NetronixTime.ToString(), "Reader3NetronixTime");
        if (this.EECP.Version < EECPVersion.Ver1_06) {
          Send(Setting.SetExternalReader, Reader3ReaderType.ToString(), "Reader3ReaderType");
          Send(Setting.SetExternalReader2, Reader2ReaderType.ToString(), "Reader2ReaderType");
          Send(Setting.FunctionFunctioreader01, (this.Reader1DefaultFunction == -1 ? "00" : this.Reader1DefaultFunction.ToString().PadLeft(2, '0')), "Reader1DefaultFunction");
          Send(Setting.FunctionFunctioreader03, (this.Reader3DefaultFunction == -1 ? "00" : this.Reader3DefaultFunction.ToString().PadLeft(2, '0')), "Reader3DefaultFunction");
          Send(Setting.FunctionFunctioreader02, (this.Reader2DefaultFunction == -1 ? "00" : this.Reader2DefaultFunction.ToString().PadLeft(2, '0')), "Reader2DefaultFunction");
        }
      }
      #endregion
      #region Čas reboot
      // Protocol 1.03 and later receive the three check times with their colons removed ("5:43"
      // goes out as "543"), the interval in minutes, and the relay zones through
      // SendVirtualRelays. Older versions receive none of these.
      if (this.EECP.Version >= EECPVersion.Ver1_03) {
        Send(Setting.TCPRestartTime1, this.TcpIpRestartTime1.Replace(":", ""), "TcpIpRestartTime1");
        Send(Setting.TCPRestartTime2, this.TcpIpRestartTime2.Replace(":", ""), "TcpIpRestartTime2");
        Send(Setting.TCPRestartTime3, this.TcpIpRestartTime3.Replace(":", ""), "TcpIpRestartTime3");
        Send(Setting.RestartTimeSpan, this.RestartTimeSpan.ToString(), "RestartTimeSpan");
        #region Virtuálne relé
        SendVirtualRelays();
        #endregion		
      }
      #endregion
			#region Relé
			// For 1.06 and later, each virtual relay character is 1 + 32 ("!") when AutomaticRelay
			// is on and 32 (a space) when it is off, which gives "!!!!" or four spaces. The real
			// relay string is four spaces in both cases.
			if (this.EECP.Version >= EECPVersion.Ver1_06){
        List<int> virtualRelay = null;
        List<int> realRelay = null;
				if (this.automaticRelay) {
					virtualRelay = new List<int>(new int[] { 1, 1, 1, 1 });
          realRelay = new List<int>(new int[] { 0, 0, 0, 0 });
				} else {
					virtualRelay = new List<int>(new int[] { 0, 0, 0, 0 });
          realRelay = new List<int>(new int[] { 0, 0, 0, 0 });
				}
				string virtualRel = "";
        string realRel = "";
				for (int i = 0; i < virtualRelay.Count; i++) {
					virtualRel += ((char)(virtualRelay[i] + 32)).ToString();
          realRel += ((char)(realRelay[i] + 32)).ToString();
				}
        //priradenie prednastavenych oprav firmver 1.06 a vyssi
        Send(Setting.RelaysType, virtualRel, "AutomaticRelay");
        Send(Setting.RelaysAddress, realRel);
			}
			#endregion
      // After the per-property calls, SetDefaultValueAttribute is called once more for the whole
      // object. The method returns true whenever it runs to the end; problems show up as
      // exceptions.
      dynamicAttributeManager.SetDefaultValueAttribute(this, propertyGrid);
      return true;
		}

		/// <summary>
		/// Posielanie virtuálnych relé.
		/// </summary>
		public bool SendVirtualRelays() {
      // Returns false without sending anything when disconnected, but throws when the login fails.
      // Reading VirtualRelays builds the four default zones if they are needed.
      if (!connected) {
        return false;
      }
      if (!Login()) {
        throw new Exception("Na zariadení nie ste prihlásený.");
      }
			if (VirtualRelays == null || VirtualRelays.Count < 4){
				throw new ArgumentOutOfRangeException("VirtualRelays", null, "Nesprávna veľkosť poľa relé.");
			}
			string ret = "";
			int cnt = 0;
			// Sends each zone's name and switching time as a pair: index 0 goes out as VRN1 and
			// RTO1, up to index 3 as VRN4 and RTO4, and cnt moves to the next zone after each
			// time. Names pass through ConvertNationalToBasic. The time sent is Delay * 10, the
			// stored tenths, so 3 seconds is sent as "30".
			eecp.AddConfig(GetShortText(Setting.VR1Name), Tools.Text.Text.ConvertNationalToBasic(VirtualRelays[cnt].Name));
			eecp.AddConfig(GetShortText(Setting.RelayTimeOpened1), (VirtualRelays[cnt++].Delay * 10).ToString());
			eecp.AddConfig(GetShortText(Setting.VR2Name), Tools.Text.Text.ConvertNationalToBasic(VirtualRelays[cnt].Name));
			eecp.AddConfig(GetShortText(Setting.RelayTimeOpened2), (VirtualRelays[cnt++].Delay * 10).ToString());
			eecp.AddConfig(GetShortText(Setting.VR3Name), Tools.Text.Text.ConvertNationalToBasic(VirtualRelays[cnt].Name));
			eecp.AddConfig(GetShortText(Setting.RelayTimeOpened3), (VirtualRelays[cnt++].Delay * 10).ToString());
			eecp.AddConfig(GetShortText(Setting.VR4Name), Tools.Text.Text.ConvertNationalToBasic(VirtualRelays[cnt].Name));
			eecp.AddConfig(GetShortText(Setting.RelayTimeOpened4), (VirtualRelays[cnt++].Delay * 10).ToString());

			// Builds a 16-character string from index 3 down to 0, four characters per zone, in
			// the order RealRelay4, 3, 2, 1. With the default zones this gives "1000" for index 3,
			// then "0100", "0010" and "0001", so "1000010000100001" in all. NeedRestart is set
			// here no matter what AddConfig returned for the names and times.
			for (int i = 3; i >= 0; i--){
			  //Relé 00 01 20 10   //format 16 bit
				ret += VirtualRelays[i].RealRelay4 ? "1" : "0";
        ret += VirtualRelays[i].RealRelay3 ? "1" : "0";
        ret += VirtualRelays[i].RealRelay2 ? "1" : "0";
        ret += VirtualRelays[i].RealRelay1 ? "1" : "0";
        NeedRestart = true;
			}
			eecp.AddConfig(GetShortText(Setting.VirtualRelays), ret);
			// Marks the relay property once the whole set has been sent, then reports true.
			dynamicAttributeManager.SetDefaultValueAttribute("VirtualRelays", this, propertyGrid);
			return true;
		}
		/// <summary>
		/// Nastavenie údajov o zariadeni.
		/// </summary>
		/// <param name="setting">nastavenie</param>
		/// <param name="value">nastaviť na</param>
		/// <param name="propNames">nastavenie defaulnej hodnoty</param>
		private void Send(Setting setting, string value, params string[] propNames){
      // The order of the two checks matters to callers: disconnected means a silent no-op, while
      // connected without a valid login means an exception. NeedRestart is raised only when
      // AddConfig returns true, but the listed properties' default markers are updated either way.
      if (!connected) {
        return;
      }
      if (!Login()) {
        throw new Exception("Na zariadení nie ste prihlásený.");
      }
			if (eecp.AddConfig(GetShortText(setting), value)){
        NeedRestart = true;
      }
			foreach (string p in propNames){
				dynamicAttributeManager.SetDefaultValueAttribute(p, this, propertyGrid);
			}
		}
		#endregion
		#region Obnovovovanie dát
		/// <summary>
		/// Event pre odoslanie nastavenie čítačiek.
		/// </summary>
		public event EventHandler SendReadersSettings;

		/// <summary>
		/// Posielanie nastavenia pre stlačenie tlačidla.
		/// </summary>
		/// <param name="reader">Čislo čítačky.</param>
		/// <param name="function">Funkcia.</param>
		/// <param name="text">Text pri funkcie.</param>
    public bool SendButtonConfig(int reader, int function, string text) {
      // The text goes through ConvertNationalToBasic first. The code is "FK" plus the function as
      // two digits, and the value is the reader as two digits, a space and the text. For example,
      // reader 1, function 7 and the text "Lunch" give the code "FK07" with the value "01 Lunch".
      // Returns false when disconnected and throws when the login fails.
      text = Tools.Text.Text.ConvertNationalToBasic(text);
      if (!connected) {
        return false;
      }
      if (Login()) {
        bool ret = eecp.AddConfig(GetShortText(Setting.FucntionKeyXX) + function.ToString().PadLeft(2, '0'), reader.ToString().PadLeft(2, '0') + " " + text);
        if (ret) {
          this.NeedRestart = true;
          dynamicAttributeManager.SetDefaultValueAttribute("Readers", this, propertyGrid);
        }
        return ret;
      } else {
        throw new Exception("Na zariadení nie ste prihlásený.");
      }
		}

		/// <summary>
		/// Dynamic Attribute Manager.
		/// </summary>
		[Browsable(false), XmlIgnore]
		public DynamicAttributeManager DynamicAttributeManager{
			get{
				return dynamicAttributeManager;
			}
			set{
				dynamicAttributeManager = value;
			}
		}
    /// <summary>
    /// PropertyGrid.
    /// </summary>
    [Browsable(false), XmlIgnore]
    public PropertyGrid PropertyGrid {
      get {
        // When set, Connect and Disconect refresh this grid, and the Send methods pass it to the
        // attribute manager. Connect and Disconect skip the refresh when it is null.
        return propertyGrid;
      }
      set {
        propertyGrid = value;
      }
    }
    /// <summary>
		/// Obnovenie dát.
		/// </summary>
		public void Refresh() {
      //relé
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "AutomaticRelay1", this.automaticRelay);
      // Together with the AutomaticRelay1 call before it, this shows the four zone properties only
      // while AutomaticRelay is on. The version tests below treat a missing EECP object as meeting
      // every version, so before connecting every option is offered.
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "AutomaticRelay2", this.automaticRelay);
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "AutomaticRelay3", this.automaticRelay);
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "AutomaticRelay4", this.automaticRelay);
      #region Externý snímač 3
      // Port 3 options need protocol 1.02. The default function and the reader type also need a
      // function from 1 to 3 on port 3, and each item property is given its matching list through
      // ListPropertyAttribute.
      bool visible = (eecp == null || eecp.Version >= EECPVersion.Ver1_02) ? true : false;
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.ListAttribute, this, "Reader3DefaultFunctionItem", new ListPropertyAttribute(this.ReaderItems));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader3DefaultFunctionItem", (this.functionR3 > 0 && this.functionR3 < 4 && visible));
      //interný snímač
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.ListAttribute, this, "Reader1DefaultFunctionItem", new ListPropertyAttribute(this.ReaderItems));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader1DefaultFunctionItem", (this.functionR1 > 0 && this.functionR1 < 4 && visible));
      //Netronix
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.ListAttribute, this, "Reader3ReaderTypeItem", new ListPropertyAttribute(this.ReaderTypes));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader3ReaderTypeItem", (this.functionR3 > 0 && this.functionR3 < 4 && visible));

      // The dead-time value is shown only for reader type 2 on a port 3 set to a function from 1
      // to 3.
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader3NetronixTime", (this.Reader3ReaderType == 2 && this.functionR3 > 0 && this.functionR3 < 4 && visible));
      #endregion
      // The three check times need protocol 1.03 and port 4 set to function 4. RestartTimeSpan is
      // not switched here and keeps its declared visibility.
      visible = (eecp == null || eecp.Version >= EECPVersion.Ver1_03) ? true : false;
      //čas na prereboot
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TcpIpRestartTime1", (this.functionR4 == 4 && visible));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TcpIpRestartTime2", (this.functionR4 == 4 && visible));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TcpIpRestartTime3", (this.functionR4 == 4 && visible));
      #region Externý snímač 2
      // Reader 2 options need protocol 1.05 and a function from 1 to 3 on reader 2. Its type list
      // is the one-entry external list.
      visible = (eecp == null || eecp.Version >= EECPVersion.Ver1_05) ? true : false;
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.ListAttribute, this, "Reader2DefaultFunctionItem", new ListPropertyAttribute(this.ReaderItems));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader2DefaultFunctionItem", (this.functionR2 > 0 && this.functionR2 < 4 && visible));
      //Netronix
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.ListAttribute, this, "Reader2ReaderTypeItem", new ListPropertyAttribute(this.ReaderTypesExternReader));
      dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "Reader2ReaderTypeItem", (this.functionR2 > 0 && this.functionR2 < 4 && visible));
      #endregion
    }
    /// <summary>
    /// Obnovenie kontextoveho menu.
    /// </summary>
    public void RefreshContextMenu() {
    }
    #endregion

    #endregion
  }
  #endregion
}
