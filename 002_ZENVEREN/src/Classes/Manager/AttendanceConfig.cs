/*
 * Holds the terminal's settings as one object that a PropertyGrid edits and XML serialization
 * stores. The attributes on each property set its grid label, help text, category, order and
 * visibility, and XmlIgnore keeps view-only members out of the stored file. The four zone
 * checkboxes are views over bits 0 to 3 of the stored ZoneNo integer, which they read and write
 * through GetBit and SetBit. Refresh switches grid visibility of dependent properties on or off
 * from their enabling switches through the dynamic attribute manager, so it has to run again after
 * those switches change. The Database setter rewrites the assigned path against the executable's
 * folder before storing it.
 */
using System;
using System.IO;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Tools;
using Tools.Sys;
using Tools.ComponentModel.Design;
using System.ComponentModel.Design;
using System.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using ZENVEREN.ConfigEPTE;
using System.Drawing.Design;

namespace ZENVEREN.Classes.Manager
{
    /// <summary>
    /// Nastavenia pre Software talrarix TE.
    /// </summary>
    public class AttendanceConfig : Tools.ComponentModel.Design.ExpandableObject, ICloneable, IDynamicAttributeManager
    {
        #region Constructors
        #endregion
        
        #region Constants

        /// <summary>
        /// The numeric prefixes set the order of the categories when the grid sorts category names
        /// as text, so CategoryArea ("3.") comes before CategoryImportExport ("4.") whatever the
        /// declaration order.
        /// </summary>
        const string CategoryBasic = "1. Základné";
        const string CategoryDesign = "2. Grafický výzor";
        const string CategoryImportExport = "4. Automatické nahratie kariet a presuny snímaní";
        const string CategoryArea = "3. Zóna terminálu";

        #endregion

        #region Fields

        string terminalName = "Terminál";        

        ToolBarButtonCollection toolBarCollection = new ToolBarButtonCollection();
        
        /// <summary>
        /// This default is assigned to the field directly, so unlike values set through Database it
        /// is not passed through IOService.EvaluateRelativePath.
        /// </summary>
        string database = ".\\Data\\Terminal.sdf";

        bool showUserName = true;

        

        string textInsteadName = "Pridaný záznam";

        int insensitiveTime = 10;
        bool checkingCard = false;
        bool testMode = false;
        string premisesName = "";

        #region Automaticky import, export
        bool setAutoImport = true;
        /// <summary>
        /// Default intervals are in seconds: 12*60*60 = 43200 (12 hours) here, 2*60*60 = 7200 (2
        /// hours) for export, 5*60 = 300 (5 minutes) for early export and 60*60 = 3600 (1 hour) for
        /// the emergency time.
        /// </summary>
        int timeAutoImport = 12 * 60 * 60;
        
        bool setAutoExport = true;
        int timeAutoExport = 2 * 60 * 60;

        bool setEarlyExport = true;
        int timeEarlyExport = 5 * 60;

        int emergencyImportExportTime = 60 * 60;
        #endregion

        /// <summary>
        /// defineZone only decides whether the zone checkboxes are shown (see Refresh); the zone
        /// membership itself lives in zoneNo as a bit mask, where 0 means no zone bit is set.
        /// </summary>
        bool defineZone = false;
        int zoneNo = 0;

        
        /// <summary>
        /// Each instance has its own manager, and Refresh records the per-property Browsable
        /// overrides in it.
        /// </summary>
        DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        PropertyGrid propertyGrid;

        #endregion
        #region Properties
        [DisplayName("Názov teminálu")]
        [Description("Názov terminálu slúži najdenie terminálu v datatransferi.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(10)]
        public string TerminalName
        {
            get
            {
                return terminalName;
            }
            set
            {
                terminalName = value;
            }
        }
        
        
        /// <summary>
        /// Exists only as a grid entry that opens the UIOwnDataTransfer editor: it returns this
        /// same object, is left out of XML and ignores any assigned value.
        /// </summary>
        [XmlIgnore]
        [DisplayName("Databáza servera")]
        [Description("")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(70)]
        [Editor(typeof(UIOwnDataTransfer), typeof(UITypeEditor))]
        public object DTConfig
        {
            get
            {
                // Reading the property sets Expandable to false on this same object as a side
                // effect, so any later read of Expandable sees false.
                this.Expandable = false;
                return this;
            }
            set
            {                
            }
        }

        /// <summary>
        /// Hidden from the grid but still serialized, since it has no XmlIgnore.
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

        [DisplayName("Databáza")]
        [Description("Cesta k lokálnej databáze. Súbor sa hľadá najprv na rovnakej ceste, ako sa nachádza konfiguračný súbor, ak sa nenájde pokračuje v hľadaní v poradí: LocalApplicationData, ApplicationData, CommonApplicationData, na spúštacej adrese (pri exe - súbore).")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(20)]
        [Editor(typeof(Tools.ComponentModel.Design.UIFilenameEditor), typeof(UITypeEditor))]
       
        public string Database
        {
            get
            {
                return database;
            }
            // DirectoryInfo is built on the assembly's file path itself, so its Parent is the
            // folder that contains the assembly.
            set
            {
                // Zistíme cestu pre exe a prepočítame cestu pre db.
                var exeFolder = new DirectoryInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Parent.FullName;
                // The stored value is whatever EvaluateRelativePath returns for that folder and
                // the assigned path, so a read can return a different string than was written; the
                // same conversion runs when XML deserialization assigns this property.
                database = IOService.EvaluateRelativePath(exeFolder, value, false);
            }
        }              

        [DisplayName("Povoliť neznáme karty")]
        [Description("Či je povolené registrovať neznáme karty, čiže karty, ktoré nie sú v databaze.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(60)]
        public bool CheckingCard
        { 
            get
            {
                return checkingCard;
            }
            set
            {
                checkingCard = value;
            }
        }

        [DisplayName("Zobraziť meno pri snímnutí")]
        [Description("Či sa pri snímnutí užívateľa zobrazí jeho meno na obrazovke terminálu.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(80)]
        public bool ShowUserName 
        { 
            get
            {
                return showUserName;
            }
            set
            {
                showUserName = value;
            }
        }

        [DisplayName("Text namiesto mena")]        
        [Browsable(true)]
        [Category(CategoryBasic)]
        [Description("Ak je pri snímnutí vypnuté zobrazenie mena užívateľa, zobrazí sa tento text.")]
        [OrderPropertyAttribute(81)]
        public string TextInsteadName 
        {
            get
            {
                return textInsteadName;
            }
            set
            {
                textInsteadName = value;

            }
        }
     
        [DisplayName("Čas necitlivosti (sekundy)")]
        [Description("Po odsnímaní kódu, sa môže ten istý kód odsnímať až po tomto intervale.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(90)]
        public int InsensitiveTime 
        { 
            get
            {
                return insensitiveTime;
            }
            set
            {
                insensitiveTime = value;
            }
        }

        [DisplayName("Zapnúť testovací režim")]
        [Description("Pri zapnutom testovacom režime terminál pracuje normálne, iba sa nepridávajú záznamy snímania do databázy.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(99)]
        public bool TestMode { get { return testMode; } set { testMode = value; } }

        [DisplayName("Názov prevádzky dochádzkového terminálu, prípadne iný zobraziteľný text")]
        [Description("Názov prevádzky dochádzkového terminálu, prípadne iný zobraziteľný text.")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        [OrderPropertyAttribute(110)]
        public string PremisesName { get { return premisesName; } set { premisesName = value; } }

        // Zóna terminálu
        [DisplayName("Definovať zónu")]
        [Description("Ak zariadenie nemá definovanú zónu, predpokladá sa, že patrí do všetkých zón (respektíve, že zóny neexistujú). Ak zónu definujete, potom bude identifikácia povolená len oprávneným kartám.")]
        [Browsable(true)]
        [Category(CategoryArea)]
        [OrderPropertyAttribute(310)]
        public bool DefineZone
        {
            get
            {
                return defineZone;
            }
            set
            {
                defineZone = value;
            }
        }

        /// <summary>
        /// ZoneNo is the stored form of the zone checkboxes: it is hidden from the grid but
        /// serialized, while ZoneNo0 to ZoneNo3 are left out of XML, so the saved file keeps only
        /// the integer. Example: ticking zones 1 and 3 sets bits 0 and 2, so ZoneNo = 1 + 4 = 5.
        /// </summary>
        [Description("")]
        [DisplayName("")]
        [Browsable(false)]
        [Category(CategoryArea)]
        public int ZoneNo { get { return zoneNo; } set { zoneNo = value; } }

        /// <summary>
        /// Each zone property reads or rewrites one bit of ZoneNo: zone 1 is bit 0 (value 1), zone
        /// 2 is bit 1 (2), zone 3 is bit 2 (4) and zone 4 is bit 3 (8). Example: clearing ZoneNo0
        /// when ZoneNo = 5 stores SetBit(5, 0, false) = 5 &amp; 254 = 4.
        /// </summary>
        [DisplayName(" └Zóna 1")]
        [Description("Definuje, či sa zariadenie nachádza v zóne 1 (je to vstupné zariadenie do tejto zóny).")]
        [Browsable(true)]
        [Category(CategoryArea)]
        [OrderPropertyAttribute(320)]
        [XmlIgnore]
        public bool ZoneNo0 { get { return GetBit(ZoneNo, 0); } set { ZoneNo = SetBit(ZoneNo, 0, value); } }

        [DisplayName(" └Zóna 2")]
        [Description("Definuje, či sa zariadenie nachádza v zóne 2 (je to vstupné zariadenie do tejto zóny).")]
        [Browsable(true)]
        [Category(CategoryArea)]
        [OrderPropertyAttribute(330)]
        [XmlIgnore]
        public bool ZoneNo1 { get { return GetBit(ZoneNo, 1); } set { ZoneNo = SetBit(ZoneNo, 1, value); } }

        [DisplayName(" └Zóna 3")]
        [Description("Definuje, či sa zariadenie nachádza v zóne 3 (je to vstupné zariadenie do tejto zóny).")]
        [Browsable(true)]
        [Category(CategoryArea)]
        [OrderPropertyAttribute(340)]
        [XmlIgnore]
        public bool ZoneNo2 { get { return GetBit(ZoneNo, 2); } set { ZoneNo = SetBit(ZoneNo, 2, value); } }

        [DisplayName(" └Zóna 4")]
        [Description("Definuje, či sa zariadenie nachádza v zóne 4 (je to vstupné zariadenie do tejto zóny).")]
        [Browsable(true)]
        [Category(CategoryArea)]
        [OrderPropertyAttribute(350)]
        [XmlIgnore]
        public bool ZoneNo3 { get { return GetBit(ZoneNo, 3); } set { ZoneNo = SetBit(ZoneNo, 3, value); } }

        [DisplayName("Načítanie kariet")]
        [Description("V pravidelných intervaloch sa všetky zamestnanecké karty nahrajú do terminálu.")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(1)]
        public bool SetAutoImport { get { return setAutoImport; } set { setAutoImport = value; } }

        [DisplayName("Interval načítania kariet (sekundy)")]
        [Description("Interval automatického importu kariet do lokálnej databázy (43200 sekúnd = 12 hodín).")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(2)]
        public int TimeAutoImport { get { return timeAutoImport; } set { timeAutoImport = value; } }

        [DisplayName("Presun snímaní")]
        [Description("V pravidelných intervaloch sa všetky snímania presunú do dochádzkového systému.")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(3)]
        public bool SetAutoExport { get { return setAutoExport; } set { setAutoExport = value; } }

        [DisplayName("Interval presunu (sekundy)")]
        [Description("Interval automatického presunu snímaní z lokálenj databázy do dochádzkového systému (7200 sekúnd = 2 hodiny).")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(4)]
        public int TimeAutoExport { get { return timeAutoExport; } set { timeAutoExport = value; } }

        [DisplayName("Presun snímaní po identifikácii")]
        [Description("Presun snímaní po identifikácii znamená, že sa presunú všetky snímania po zadanom čase. Tento čas začne plynúť po odsnímaní. Pri ďalšom snímnutí sa tento čas resetuje.")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(5)]        
        public bool SetEarlyExport { get { return setEarlyExport; } set { setEarlyExport = value; } }

        [DisplayName("Interval po identifikácii (sekundy)")]
        [Description("Presun snímaní po identifikácii znamená, že sa presunú všetky snímania po zadanom čase. Tento čas začne plynúť po odsnímaní. Pri ďalšom snímnutí sa tento čas resetuje (300 sekúnd = 5 minút).")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(6)]
        public int TimeEarlyExport { get { return timeEarlyExport; } set { timeEarlyExport = value; } }

        [DisplayName("Hlásenie výpadku siete (sekundy)")]
        [Description("Pri výpadku siete, bude výpadok hlásený až po tomto čase. Do vtedy sa aplikácia snaží spojenie obnoviť. Nastavuje sa v sekundách. Minimálny čas je 3600 sekúnd = 1 hodina.")]
        [Browsable(true)]
        [Category(CategoryImportExport)]
        [OrderPropertyAttribute(7)]
        public int EmergencyImportExportTime { get { return emergencyImportExportTime; } set { emergencyImportExportTime = value; } }

        #endregion
        /// <summary>
        /// Replaces the default type-name text with a fixed placeholder wherever the object is
        /// shown as a string.
        /// </summary>
        public override string ToString()
        {
            return "(...)";
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep. Strings and value fields become
        /// independent, but toolBarCollection, dynamicAttributeManager and propertyGrid refer to
        /// the same objects in both copies, so a change to one of those objects is seen through
        /// either copy.
        /// </summary>
        public object Clone()
        {
            return base.MemberwiseClone();
        }

        [Browsable(false)]
        [XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get
            {
                return dynamicAttributeManager;
            }
            set
            {
                dynamicAttributeManager = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public PropertyGrid PropertyGrid
        {
            get
            {
                return this.propertyGrid;
            }
            set
            {
                this.propertyGrid = value;
            }
        }

        /// <summary>
        /// Recomputes which dependent properties the grid shows from the current switch values.
        /// Each interval is browsable only while its enabling switch is on, and the replacement
        /// text only while ShowUserName is off. Example: with ShowUserName = true, TextInsteadName
        /// is marked non-browsable. The first three calls read the fields and the rest read the
        /// properties, which return the same fields.
        /// </summary>
        public void Refresh()
        {
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TimeAutoImport", setAutoImport);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TimeAutoExport", setAutoExport);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TimeEarlyExport", setEarlyExport);

            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "TextInsteadName", !this.ShowUserName);            

            // All four zone checkboxes follow the one DefineZone switch, so turning it off hides
            // them without changing ZoneNo.
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo0", this.DefineZone);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo1", this.DefineZone);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo2", this.DefineZone);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo3", this.DefineZone);
        }

        /// <summary>
        /// Tests one bit by masking with 2^bit; Math.Pow returns a double, which the cast turns
        /// into 1, 2, 4 or 8 for bits 0 to 3. Example: GetBit(5, 2) computes 5 &amp; 4 = 4 &gt; 0,
        /// so it returns true, while GetBit(5, 1) gives 5 &amp; 2 = 0, so false.
        /// </summary>
        internal static bool GetBit(int number, int bit)
        {            
            return ((number & (int)Math.Pow(2, bit)) > 0);
        }

        /// <summary>
        /// Returns a new integer and changes nothing in place, so callers must store the result, as
        /// the zone setters do with ZoneNo.
        /// </summary>
        internal static int SetBit(int number, int bit, bool val)
        {            
            if (val)
            {
                // Example: SetBit(1, 3, true) gives 1 | 8 = 9; setting a bit that is already on
                // leaves number unchanged.
                number = number | (int)Math.Pow(2, bit);
            }
            else
            {
                // Clears the bit by AND with 255 minus 2^bit, which also keeps only the low eight
                // bits of number. Example: SetBit(13, 2, false) uses 255 - 4 = 251, and 13 & 251 =
                // 9.
                number = number & (255 - (int)Math.Pow(2, bit));
            }
            return number;
        }
    }
}
