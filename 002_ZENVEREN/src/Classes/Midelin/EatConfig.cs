using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using Tools.Security.Cryptography;
using Tools.ComponentModel.Design;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Terminal settings edited in a property grid and saved with XmlSerializer, which writes every
    /// public read/write property not marked XmlIgnore. Browsable(false) only hides a property from
    /// the grid. It is still saved.
    /// </summary>
    public class EatConfig : ExpandableObject, ICloneable, IDynamicAttributeManager
    {
        /// <summary>
        /// The numeric prefixes make the grid's alphabetical category sort show Basic, Ordering,
        /// User in that order. Keep them when renaming.
        /// </summary>
        const string CategoryBasic = "1. Základné";
        const string CategoryOrdering = "2. Objednávanie";
        const string CategoryUser = "3. Užívateľ";

        #region Basic

        private string terminalIdentifier = "TERM1";
        [OrderProperty(10)]
        [DisplayName("Identifikátor terminálu")]
        [Description("Identifikátor terminálu slúži na rozpoznanie terminálu v softvéri jedálne. Maximálne 10 znakov.")]
        [Browsable(false)]
        [Category(CategoryBasic)]
        public string TerminalIdentifier
        {
            get { return terminalIdentifier; }
            set { terminalIdentifier = value; }
        }

        private int controlSettingsTime = 1800;
        /// <summary>
        /// Po akom ocase treba skontrolovat dokument nastaveni na terminalu, a podla neho si upravit nastavenia
        /// </summary>
        [Browsable(false)]
        [OrderProperty(11)]
        [Category(CategoryBasic)]
        public int ControlSettingsTime
        {
            get { return controlSettingsTime; }
            set { controlSettingsTime = value; }
        }

        private bool testMode = false;
        /// <summary>
        /// Či sa má terminal prihlasovať v testovacom režime
        /// </summary>
        [OrderProperty(20)]
        [DisplayName("Testovací režim")]
        [Description("Testovací režim umožňuje predvádzanie funkcionality terminálu. Všetky informácie a nastavenia sú aplikované, iba potvrdenie objednávok NEVYKONÁ skutočné objednanie.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        public bool TestMode
        {
            get { return testMode; }
            set { testMode = value; }
        }

        /// <summary>
        /// Kept in milliseconds, but the property reads and writes seconds. XmlSerializer goes
        /// through the property, so the XML holds seconds, e.g. 600 rather than 600000.
        /// </summary>
        private int idlenessTime = 600 * 1000;  // v milisekundach
        /// <summary>
        /// Cas po, ktorom sa program vrati na uvodnu obrazovku. Cas, ked sa dany program nepouziva.
        /// </summary>
        [DisplayName("Čas nečinnosti (sekundy)")]
        [Description("Po akom čase sa terminál vráti do základného stavu ak nie sú vykonávané žiadne operácie. Všetky objednávky budú zrušené, deň bude nastavený na najbližší a stravník bude odhlásený. 0 = nevracia sa.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderProperty(30)]
        public int IdlenessTime
        {
            // Exact round trip, since the setter only ever stores whole multiples of 1000.
            get { return idlenessTime / 1000; }
            // Negative input becomes 0, meaning never return to the start screen. Input above
            // 2147483 overflows int when multiplied by 1000.
            set { if (value < 0) value = 0; idlenessTime = value * 1000; }
        }

        /// <summary>
        /// Same seconds/milliseconds split as IdlenessTime. 0 means no warning is shown.
        /// </summary>
        private int idlenessWarningTime = 10 * 1000;  // v milisekundach
        /// <summary>
        /// Skolko sekund pred zobrazeniam boxu s moznostou zrusenia a cakanim na reakciu uzivatela, sa bude zobrazovat upozornenie(animacia) o je nastaveny. 0 znamena, ze zobrazovat upozornenie sa nebude.
        /// </summary>
        [OrderProperty(40)]
        [DisplayName("Čas upozorňovania pred vypršaním času nečinnosti (sekundy)")]
        [Description("Aký čas pred uplynutím času nečinnosti upozorniť užívateľa vizuálne. Zobrazí sa okno s upozornením, že všetky objednávky budú zrušené, deň bude nastavený na najbližší a stravník bude odhlásený. 0 = neupozoňuje.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        public int IdlenessWarningTime
        {
            get { return idlenessWarningTime / 1000; }
            set { if (value < 0) value = 0; idlenessWarningTime = value * 1000; }
        }

        private int testConnectionTime = 30 * 1000;  // v milisekundach
        [Description("V akých intervaloch sa má terminál pokúšať o obnovenie spojenia pri výpadku.")]
        [DisplayName("Test spojenia (sekundy) po páde spojenia")]
        [OrderProperty(50)]
        [Browsable(true)]
        [Category(CategoryBasic)]
        public int TestConnectionTime
        {
            get { return testConnectionTime / 1000; }
            // Negative input becomes 10 seconds here, not 0 as in the idle settings. An explicit 0
            // is stored as 0.
            set { if (value < 0) value = 10; testConnectionTime = value * 1000; }
        }


        #endregion

        #region Ordering

        private bool allowOrderingEmptyDays = true;
        /// <summary>
        /// Ci je povolene pre jedalen dany terminal objednavat jedila, na dni na ktore nie je este vytvoreny jedalny listok.
        /// </summary>
        [DisplayName("Povoliť objednávať na dni bez jedálneho lístka")]
        [OrderProperty(10)]
        [Description("Či je povolené objednávať stravu aj na dni, na ktoré nie je zatiaľ vytvorený jedálny lístok.")]
        [Browsable(true)]
        [Category(CategoryOrdering)]
        public bool AllowOrderingEmptyDays
        {
            get { return allowOrderingEmptyDays; }
            set { allowOrderingEmptyDays = value; }
        }

        private bool allowDeorderingEmptyDays = true;
        /// <summary>
        /// Ci je povolene pre jedalen dany terminal odhlasovat jedla, na dni na ktore nie je este vytvoreny jedalny listok.
        /// </summary>
        [DisplayName("Povoliť odhlasovať na dni bez jedálneho lístka")]
        [Description("Či je povolené odhlasovať stravu aj na dni, na ktoré nie je zatiaľ vytvorený jedálny lístok.")]
        [Browsable(true)]
        [Category(CategoryOrdering)]
        [OrderProperty(20)]
        public bool AllowDeorderingEmptyDays
        {
            get { return allowDeorderingEmptyDays; }
            set { allowDeorderingEmptyDays = value; }
        }

        private bool allowFastOrdering = true;
        [Browsable(true)]
        [DisplayName("Povoliť rýchle prihlásenie")]
        [Description("Rýchle prihlásenie znamená: Po označení jedla a identifikácii stravníkom sa všetky jeho už objednané jedlá odhlásia a prihlásia sa iba označené jedlá. V opačnom prípade sa jedla pripočítajú k už objednaným. Žiadne jedlá sa neobjednajú, ak nevyhovujú niektorej z podmienok (stravník nemá na dané jedlo normu, stravník nemá dostatočný kredit, ...).")]
        [Category(CategoryOrdering)]
        [OrderProperty(30)]
        public bool AllowFastOrdering
        {
            get { return allowFastOrdering; }
            set { allowFastOrdering = value; }
        }

        private bool allowMakeOrdersWithoutLogedUser = true;
        /// <summary>
        /// Ci je povolene vo všetkých jedlách vytvárať objednávky, aj keď nie je nikto identifikovaný.
        /// </summary>
        [DisplayName("Povoliť vytváranie objednávok ak nie je prihlásený užívateľ")]
        [Browsable(true), Description("V jedlách budú viditeľné tlačidla (+) a (-) pre vytváranie objednávok aj keď nie je prihlásený stravník. Zamedzí sa náhodnému objednaniu predom vytvorených objednávok iným užívateľom.")]
        [Category(CategoryOrdering)]
        [OrderProperty(40)]
        public bool AllowMakeOrdersWithoutLogedUser
        {
            get { return allowMakeOrdersWithoutLogedUser; }
            set { allowMakeOrdersWithoutLogedUser = value; }
        }

        private bool showMenuWithoutLogedUser=true;
        /// <summary>
        /// Ci je možné zobrazovať jedalny listok pre dany terminal aj ked nie je prihlaseny užívateľ.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Zobraziť jedálný lístok aj keď nie je prihlásený užívateľ")]
        [Description("Ak nie je prihlásený užívateľ, nie je možné prezerať jedálny lístok.")]
        [Category(CategoryOrdering)]
        [OrderProperty(50)]
        public bool ShowMenuWithoutLogedUser
        {
            get { return showMenuWithoutLogedUser; }
            set { showMenuWithoutLogedUser = value; }
        }

        private bool showOldQuantityAllTime = false;
        /// <summary>
        /// Ci je aktivna funkcionalita zobrazenia stareho mnozstva vo vsetkych jedlach, tj. mnozstva, ktore boli pri prisupe stravnika do terminala v operacnej pamati.
        /// Hodnota je default pri prihlaseni stravnika.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Zobrazovať starú hodnotu množstva")]
        [Description("V jedlách bude stále viditeľné staré objednané množstvá, t.j. množstvá, ktoré boli objednané pred vytvorením nových objednávok.")]
        [Category(CategoryOrdering)]
        [OrderProperty(60)]
        public bool ShowOldQuantityAllTime
        {
            get { return showOldQuantityAllTime; }
            set { showOldQuantityAllTime = value; }
        }

        private int maxOrderedQuantity=10;
        [DisplayName("Maximálne množstvo jedla pridaného do objednávky")]
        [Description("Ak je viac ako 1 - pri objednávke jedného druhu jedla nie je možné objednať viacej ako dané množstvo (Napríklad, ak je toto množstvo nastavené na 3, môže objednať 2 x obed č.1 + 1 x obed č.3). Ak je rovné 1 - môže objednať iba jedno jedlo z daného druhu (Napríklad, iba 1 x obed č.3). Prihláseného stravníka toto nastavenie neobmedzuje. Obmedzuje ho jeho osobné maximálne objednávané množstvo.")]
        [Browsable(true)]
        [Category(CategoryOrdering)]
        [OrderProperty(70)]
        public int MaxOrderedQuantity
        {
            get { return maxOrderedQuantity; }
            // Clamped to 0..99, so a hand-edited XML value outside that range is corrected on
            // load.
            set { if (value > 99) value = 99; if (value < 0) value = 0; maxOrderedQuantity = value; }
        }

        private int scrollKindItemsOffset = 40;
        /// <summary>
        /// Cislo identifikujuce, o aku hodnotu sa ma posunut scrollbar pri kliknuti na tlacidlo hore v zozname (listu) typov jedla.
        /// </summary>
        [Browsable(true), DisplayName("Scrollovanie jedál")]
        [Description("O akú hodnotu sa má posunúť scrollbar pri stlačení tlačidla posun hore / dole pri zobrazených jedlách.")]
        [Category(CategoryOrdering)]
        [OrderProperty(80)]
        public int ScrollKindItemsOffset
        {
            get { return scrollKindItemsOffset; }
            // Negative input becomes 0. There is no upper bound.
            set{ if (value < 0) value = 0; scrollKindItemsOffset = value; }
        }

        /// <summary>
        /// Stored and shown in seconds with no clamping. Its category is Basic, so the grid lists
        /// it there although it sits in the Ordering region.
        /// </summary>
        private int insensitiveTime=5;
        [Browsable(true), DisplayName("Čas necitlivosti (sekundy)")]
        [Description("Po odsnímaní kódu, sa môže ten istý kód odsnímať až po tomto intervale.")]
        [Category(CategoryBasic)]
        [OrderProperty(90)]
        public int InsensitiveTime
        {
            get { return insensitiveTime; }
            set { insensitiveTime = value; }
        }

        private bool automaticDisableInsensitiveTime = true;
        /// <summary>
        /// Hidden and unlabeled, but still public, so it is saved to and loaded from the XML.
        /// </summary>
        [Browsable(false), DisplayName("")]
        [Description("")]
        [Category(CategoryBasic)]
        [OrderProperty(90)]
        public bool AutomaticDisableInsensitiveTime
        {
            get { return automaticDisableInsensitiveTime; }
            set { automaticDisableInsensitiveTime = value; }
        }
        #endregion

        #region User

        #region +Normal

        private bool showUserName = true;
        /// <summary>
        /// Ak je nastavene na true, tak informacie o mene stravnika budu zobrazene na plochej obrazovke po prihlaseni, odhlaseni, atd.
        /// </summary>
        [Browsable(true), DisplayName("Zobraziť meno stravníka")]
        [Description("Zobraziť meno stravníka po identifikácii, pri prihlasovaní a odhlasovaní stravy.")]
        [Category(CategoryUser)]
        [OrderProperty(10)]
        public bool ShowUserName
        {
            get { return showUserName; }
            set { showUserName = value; }
        }

        private bool showUserId = true;
        /// <summary>
        /// Ak je nastavene na true, tak informacie o osobnom cisle stravnika budu zobrazene na plochej obrazovke po prihlaseni, odhlaseni, atd.
        /// </summary>
        [Browsable(true), DisplayName("Zobraziť osobné číslo stravníka")]
        [Description("Zobraziť osobné číslo stravníka po identifikácii, pri prihlasovaní a odhlasovaní stravy.")]
        [Category(CategoryUser)]
        [OrderProperty(20)]
        public bool ShowUserId
        {
            get { return showUserId; }
            set { showUserId = value; }
        }

        private bool showUserCredit = true;
        /// <summary>
        /// Ak je nastavene na true, tak informacie o kredite stravnika budu zobrazene na plochej obrazovke po prihlaseni, odhlaseni, atd.
        /// </summary>
        [Browsable(true), DisplayName("Zobraziť kredit stravníka")]
        [Description("Zobraziť kredit prihláseného stravníka. Nie je zobrazený, ak je zapnuté zobrazovanie počtu možných objednaných jedál.")]
        [Category(CategoryUser)]
        [OrderProperty(30)]
        public bool ShowUserCredit
        {
            get { return showUserCredit; }
            set { showUserCredit = value; }
        }

        private bool showOnlyHowManyFoodCanOrder = false;
        /// <summary>
        /// Ci je v jedalnom listu zobrazovany iba pocet jedal, ktore moze stravnik objednat.
        /// </summary>
        [Category(CategoryUser)]
        [OrderProperty(40)]
        [Browsable(true), DisplayName("Zobraziť iba počet možných objednávaných jedál stravníka")]
        [Description("Zobraziť iba počet jedál, ktoré môže stravník objednať. Nie je zobrazené ak stravník nemá obmedzenie vo forme minimálneho kreditu. Nebude zobrazený kredit a zároveň nebude zobrazená ani cena druhu jedla.")]
        public bool ShowOnlyHowManyFoodCanOrder
        {
            get { return showOnlyHowManyFoodCanOrder; }
            set { showOnlyHowManyFoodCanOrder = value; }
        }

        private bool showWelcomeScreenAfterLogin = true;
        /// <summary>
        /// Ci sa mame zobrazit uvodna obrazovka pri prihlasení konkretneho stravnika. Táto obrazovka obsahuje uvítanie daného stravníka.
        /// </summary>
        [Browsable(true), DisplayName("Zobraziť uvítacie okno pri prihlásení užívateľa")]
        [Description("Pri prihlásení užívateľa sa zobrazí uvítacie okno, kde sú zobrazené informácie o danom stravníkovi. Typy zobrazených informácií závisia od nastavení zobrazenia mena, kreditu a osobného čísla.")]
        [Category(CategoryUser)]
        [OrderProperty(50)]
        public bool ShowWelcomeScreenAfterLogin
        {
            get { return showWelcomeScreenAfterLogin; }
            set { showWelcomeScreenAfterLogin = value; }
        }

        private bool stayLogonAfterAddOrders = true;
        /// <summary>
        /// Ci sa ma ponukat stravnikovi voľba na potvrdenie objednavky (pridanie jedla).
        /// </summary>
        [Browsable(true), DisplayName("Uživateľ zostane prihlásený po objednávke")]
        [Description("Po potvrdení objednávok užívateľom sa zobrazí okno s voľbou neodhlasovať užívateľa. Ak nie zapnutá táto možnosť, stravník bude odhlásený okamžite.")]
        [Category(CategoryUser)]
        [OrderProperty(60)]
        public bool StayLogonAfterAddOrders
        {
            get { return stayLogonAfterAddOrders; }
            set { stayLogonAfterAddOrders = value; }
        }

        /// <summary>
        /// Category Ordering with order 35 places it right after AllowFastOrdering (30). The
        /// leading " └" shows it as a sub-option of fast ordering.
        /// </summary>
        private bool fastOrderingWarningChangeOrders = true;
        /// <summary>
        /// Ci sa mame zobrazit varovanie, ak objednavka menila existujucu, tj. odhlasila jedlo. pri plnej funkcnosti nastavenia: FastOrdering.
        /// </summary>
        [Browsable(true), DisplayName(" └Upozorniť na zrušenie objednávok")]
        [Description("Ak je zapnutý režim rýchleho prihlásenia, tak sa po objednaní stravy, ak boli nejaké predchádzajúce objednávky zrušené/zmenené zobrazí hlásenie s informáciou, že predchádzajúce objednávky stravy boli zrušené.")]
        [Category(CategoryOrdering)]
        [OrderProperty(35)]
        public bool FastOrderingWarningChangeOrders
        {
            get { return fastOrderingWarningChangeOrders; }
            set { fastOrderingWarningChangeOrders = value; }
        }

        /// <summary>
        /// Order 38 keeps it between the fast-ordering warning (35) and
        /// AllowMakeOrdersWithoutLogedUser (40).
        /// </summary>
        private bool showModalBoxOrderedSuccess=true;
        /// <summary>
        /// Ci sa ma zobrazit velke oznamenie o uspesnej objednavke.
        /// </summary>
        [Browsable(true), DisplayName("Zobrazovať veľké hlásenie o úspešnom objednaní")]
        [Description("Po objednaní sa zobrazí veľké oznámenie o úspešnom objednaní.")]
        [Category(CategoryOrdering)]
        [OrderProperty(38)]
        public bool ShowModalBoxOrderedSuccess
        {
            get { return showModalBoxOrderedSuccess; }
            set { showModalBoxOrderedSuccess = value; }
        }

        #endregion

        #region +CYNELIXFoodCounter
        
        /// <summary>
        /// Turning this on switches which User properties the grid shows, but only once Refresh
        /// runs.
        /// </summary>
        private bool cynelixFoodCounterInfo = false;
        [Browsable(true), DisplayName("Informácie o dot./nedot. jedlách z doch. sys.")]
        [Description("Nemiesto kreditu stravníka sa budú zobrazovať infromácie o dotovaných a nedotovaných jedlách z dochádzkového systému.")]
        [Category(CategoryUser)]
        [OrderProperty(70)]
        public bool CYNELIXFoodCounterInfo
        {
            get { return cynelixFoodCounterInfo; }
            set { cynelixFoodCounterInfo = value; }
        }
        
        /// <summary>
        /// Minutes. Default 1440 = 24 * 60. An attendance run at 16:00 needs at least 16 * 60 =
        /// 960.
        /// </summary>
        private int cynelixFoodCounterTolerance = 1440;
        /// <summary>
        /// The " └" prefix marks it as a sub-option of CYNELIXFoodCounterInfo. Refresh shows it only
        /// while that flag is on.
        /// </summary>
        [Browsable(true), DisplayName(" └Tolerancia spracovania dochádzky")]
        [Description("Tolerancia, respektíve koľko minút dozadu sú už platné dáta počtov jedál (dotované/nedotované/korekcia) v dochádzkovom systéme. Ak sa dochádzka automaticky spracuje o 16:00, tak by to malo byt minimálne 16*60. Default 24*60=1440.")]
        [Category(CategoryUser)]
        [OrderProperty(75)]
        public int CYNELIXFoodCounterTolerance
        {
            get { return cynelixFoodCounterTolerance; }
            set { cynelixFoodCounterTolerance = value; }
        }

        /// <summary>
        /// Edited through the connection string editor set in the Editor attribute rather than by
        /// expanding its fields.
        /// </summary>
        private ParamsSQLDataContext cynelixFoodCounterDatabase = new ParamsSQLDataContext();
        /// <summary>
        /// Databaza dochadzkoveho systemu CHECKPOINT.
        /// </summary>
        [Category(CategoryUser)]
        [Description("Pripojenie na databázu dochádzkového systému, z ktorého sa budú získavať informácie o počtoch dotovaných a nedotovaných jedál.")]
        [Browsable(true), DisplayName(" └Databáza dochádzkového systému")]
        [OrderProperty(80)]
        [Editor(typeof(ConfigEPTE.UIDatabaseConnectionStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ParamsSQLDataContext CYNELIXFoodCounterDatabase
        {
            // Every read, including the one XmlSerializer makes while saving, clears Expandable on
            // this config object, not on the returned context.
            get { base.Expandable = false; return cynelixFoodCounterDatabase; }
            set { cynelixFoodCounterDatabase = value; }
        }

        #endregion

        #region +Hide for XML

        /// <summary>
        /// Not shown in the grid, but not XmlIgnore either, so this connection is written to and
        /// read from the XML with the rest.
        /// </summary>
        private ParamsSQLDataContext parametersMidelinDataContext = new ParamsSQLDataContext();
        [Browsable(false)]
        public ParamsSQLDataContext ParametersMidelinDataContext
        {
            get { return parametersMidelinDataContext; }
            set { parametersMidelinDataContext = value; }
        }

        /// <summary>
        /// Like ParametersMidelinDataContext, hidden in the grid but still serialized.
        /// </summary>
        private ParamsODBCDataContext parametersODBCDataContext = new ParamsODBCDataContext();
        [Browsable(false)]
        public ParamsODBCDataContext ParametersODBCDataContext
        {
            get { return parametersODBCDataContext; }
            set { parametersODBCDataContext = value; }
        }
        #endregion

        #endregion




        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies references. The clone shares the three data context objects, the
        /// DynamicAttributeManager and the PropertyGrid reference with this instance, so editing a
        /// context through one affects the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion

        #region IDynamicAttributeManager Members

        /// <summary>
        /// XmlIgnore means the dynamic browsable state is not saved. It is rebuilt only by calling
        /// Refresh.
        /// </summary>
        Tools.ComponentModel.Design.DynamicAttributeManager dynamicAttributeManager = new Tools.ComponentModel.Design.DynamicAttributeManager();
        [XmlIgnore]
        [Browsable(false)]
        public Tools.ComponentModel.Design.DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }

        #endregion

        /// <summary>
        /// XmlIgnore keeps the Windows Forms control out of the saved settings.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public PropertyGrid PropertyGrid { get; set; }

        /// <summary>
        /// Hides or shows grid properties to match CYNELIXFoodCounterInfo. When it is on, ID, credit
        /// and "only how many" are hidden and the tolerance and attendance database appear. When it
        /// is off, the reverse happens. The property names are plain strings and must be kept in
        /// step with any rename.
        /// </summary>
        public void Refresh()
        {
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ShowOnlyHowManyFoodCanOrder", !CYNELIXFoodCounterInfo);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ShowUserId", !CYNELIXFoodCounterInfo);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ShowUserCredit", !CYNELIXFoodCounterInfo);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "CYNELIXFoodCounterTolerance", CYNELIXFoodCounterInfo);
            DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "CYNELIXFoodCounterDatabase", CYNELIXFoodCounterInfo);
        }
    }
}
