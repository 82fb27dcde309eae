/*
 * Holds the settings of the food-release terminal and shows them for editing in a Windows Forms
 * PropertyGrid, where each public property carries its display name, category, order and
 * description. Numeric setters ignore out-of-range values and keep the previous one, so a bad
 * entry never reaches the stored field. Colors are kept as text and turned into WPF colors on
 * demand by GetColorFromString, which falls back to a given color for anything it cannot read.
 * Clone gives a shallow copy. The two properties marked XmlIgnore stay out of XML serialization.
 */
namespace ZENVEREN.Classes.Midelin
{
    using Tools.ComponentModel.Design;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Xml.Serialization;
    using static Tools.TraceS;

    public class EatReleasingConfig : ExpandableObject, ICloneable, IDynamicAttributeManager
    {
        /// <summary>
        /// Defaults below apply until something else is assigned. Times are in seconds except where
        /// a property converts them.
        /// </summary>
        private int insensitiveTime = 2;

        private int releasedHistoryCount = 30;
        private int releasedHistoryTime = 1800;
        private int showedReleasedHistory = 3;
        private int timeForReleaseFreeFood = 10;
        private bool allowEnterUserNo = true;
        /// <summary>
        /// Colors are stored as comma-separated R, G, B text with an optional fourth alpha part,
        /// and are read back through GetColorFromString.
        /// </summary>
        private string colorNormal = "0, 255, 0";
        private string colorDontOrdered = "255, 0, 0";
        private string colorAgainRelease = "230, 100, 0";
        private string colorFreeFoodRelease = "0, 150, 200";        
        private string colorHistorical = "74, 74, 74";
        /// <summary>
        /// The trailing space and dash are part of the value, because the prefix is shown exactly
        /// as stored.
        /// </summary>
        private string textAgainRelease = "Už bolo vydané - ";
        private string textDontOrdered = "Neobjednané ";

        /// <summary>
        /// Created together with each instance and replaceable through the DynamicAttributeManager
        /// property. A clone shares this same instance with its original.
        /// </summary>
        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        /// <summary>
        /// The number prefixes make the categories come out as basic, releasing, display when the
        /// grid sorts categories by name.
        /// </summary>
        private const string CategoryBasic = "1. Základné";
        private const string CategoryReleasing = "2. Vydávanie";
        private const string CategoryUI = "3. Zobrazenie";
        /// <summary>
        /// These fields start at type defaults: false, and 0 for timeForAutoCheckFoodsCount, which
        /// its description gives as the switched-off state.
        /// </summary>
        private bool testMode;
        private int timeForAutoCheckFoodsCount;
        /// <summary>
        /// Holds seconds, while OffsetReleasing reads and writes it in minutes.
        /// </summary>
        private int offsetReleasing;
        private bool hideUserGroup;
        private bool hideSelectKindButton;

        /// <summary>
        /// Assigned from outside through the PropertyGrid property; nothing in this class reads it.
        /// </summary>
        private PropertyGrid propertyGrid;

        [DisplayName("Testovací režim"), Category(CategoryBasic), OrderProperty(20), Description("Testovací režim umožňuje predvádzanie funkcionality terminálu. Všetky informácie a nastavenia sú aplikované, iba jedlá nie su skutočne vydávané."), Browsable(true)]
        public bool TestMode
        {
            get { return testMode; }
            set { testMode = value; }
        }

        [DisplayName("Čas necitlivosti (sekundy)"), Category(CategoryBasic), OrderProperty(90), Description("Po odsnímaní kódu, sa môže ten istý kód odsnímať až po tomto intervale."), Browsable(true)]
        public int InsensitiveTime
        {
            get { return insensitiveTime; }
            set { insensitiveTime = value; }
        }
 

#region Vydávanie        
        [DisplayName("Počet načítaných záznamov v histórii"), Category(CategoryReleasing), OrderProperty(10), Description("Koľko posledných záznamov sa naplní do histórie výdaja PRI ZMENE druhu stravy! Počet týchto záznamov je ovplyvňovaný aj parametrom 'Staré záznamy výdaja v histórii (sekundy)'."), Browsable(true)]
        public int ReleasedHistoryCount
        {
            get { return releasedHistoryCount; }
            // Negative values are ignored, but 0 is accepted.
            set { if (value >= 0) releasedHistoryCount = value; }
        }

        [DisplayName("Staré záznamy výdaja v histórii (sekundy)"), Category(CategoryReleasing), OrderProperty(20), Description("Koľko sekúnd staré záznamy sa naplnia do histórie výdaja PRI ZMENE druhu stravy! Počet týchto záznamov je ovplyvňovaný aj parametrom 'Počet načítaných záznamov v histórii'. (1800 sekúnd = 30 minút, 3600 sekúnd = 1 hodina)"), Browsable(true)]
        public int ReleasedHistoryTime
        {
            get { return releasedHistoryTime; }
            set { if (value >= 0) releasedHistoryTime = value; }
        }

        [DisplayName("Počet naraz zobrazených záznamov výdaja"), Category(CategoryReleasing), OrderProperty(30), Description("Počet záznamov výdaja, ktorý je zobrazený naraz. Je vhodné ho upraviť ak pre dané rozlíšenia displeja sa môže zobraziť menej/viacej záznamov naraz."), Browsable(true)]
        public int ShowedReleasedHistory
        {
            get { return showedReleasedHistory; }
            // Must be positive. A value of 0 or less leaves the old count, so the field stays at
            // least 1, starting from 3.
            set { if (value > 0) showedReleasedHistory = value; }
        }

        [DisplayName("Čas výdaja voľného jedla (sekundy)"), Category(CategoryReleasing), OrderProperty(40), Description("Pri aktivovaní voľného jedla, je ho možné vydávať iba počas tohto času. Po uplynutí intervalu sa tento výber automatický zruší."), Browsable(true)]
        public int TimeForReleaseFreeFood
        {
            get { return timeForReleaseFreeFood; }
            // Same positive rule as ShowedReleasedHistory, so the free-food window stored here
            // never drops to zero seconds.
            set { if (value > 0) timeForReleaseFreeFood = value; }
        }

        [DisplayName("Interval automatického načítavania počtu jedál (sekundy)"), Category(CategoryReleasing), OrderProperty(50), Description("Ako často sa automaticky načítavajú počty nevydaných jedál. Využíva sa, ak sa nejaké jedlo vydáva súčasne na viacerých termináloch, a týmto sa zaistí aktualizácia údajov zobrazených na termináloch. Je nutné tento údaj nastaviť na všetkých termináloch! (0 = vypnuté)"), Browsable(true)]
        public int TimeForAutoCheckFoodsCount
        {
            get { return timeForAutoCheckFoodsCount; }
            // Unlike TimeForReleaseFreeFood, 0 passes the check here because it stands for the
            // automatic reload being off.
            set { if (value >= 0) timeForAutoCheckFoodsCount = value; }
        }
        [DisplayName("Výdaj jedla po zadaní osobného čísla"), Category(CategoryReleasing), OrderProperty(60), Description("Kontrolovať aj osobné číslo stravníka po zadaní kódu objednávky. Objednávku bude teda možné vydať na základe kódu objednávky, alebo na základe osobného čísla stravníka."), Browsable(true)]
        public bool AllowEnterUserNo
        {
            get { return allowEnterUserNo; }
            set { allowEnterUserNo = value; }
        }
        
        /// <summary>
        /// Edited in minutes, stored in seconds. Setting 30 stores 1800, and reading gives 1800 /
        /// 60 = 30. Only whole minutes are multiplied in through this setter, so reading back
        /// returns exactly the value that was set.
        /// </summary>
        [DisplayName("Časový posun pri výdaji jedla (minuty)"), Category(CategoryReleasing), OrderProperty(70), Description("Časový posun pri výdaji jedla cez polnoc. Používa sa napríklad, ak sa jedlo vydavá až do času 00:30 nasledujúceho dňa, aby sa vydávali ešte objednávky z predchádzajúceho dňa."), Browsable(true)]
        public int OffsetReleasing
        {
            get { return offsetReleasing / 60; }
            set { if (value >= 0) offsetReleasing = value * 60; }
        }

#endregion

#region Zobrazenie        
        [DisplayName("Skryť vekovú skupinu"), Category(CategoryUI), OrderProperty(76), Description("Pri vydávaní sa nebude zobrazovať veková skupina stravníka A,B,C,D."), Browsable(true)]
        public bool HideUserGroup
        {
            get { return hideUserGroup; }
            set { hideUserGroup = value; }
        }

        [DisplayName("Farba pri výdaji"), Category(CategoryUI), OrderProperty(80), Description("Farba, ktorá sa použije keď sa stavníkovy vydáva jedlo. Farba sa udáva čiarkami oddelenými zložkami R,G,B,A (A je nepovinné)."), Browsable(true)]
        public string ColorNormal
        {
            get { return colorNormal; }
            set { colorNormal = value; }
        }

        [DisplayName("Farba keď nemá objednané"), Category(CategoryUI), OrderProperty(82), Description("Farba, ktorá sa použije keď stravník nemá objednané jedlo."), Browsable(true)]
        public string ColorDontOrdered
        {
            get { return colorDontOrdered; }
            set { colorDontOrdered = value; }
        }
        
        [DisplayName("Farba keď už bolo vydané"), Category(CategoryUI), OrderProperty(84), Description("Farba, ktorá sa použije keď strvník druhý raz identifikoval a jeho jedlo už bolo predtým vydané. Farba sa udáva čiarkami oddelenými zložkami R,G,B,A (A je nepovinné)."), Browsable(true)]
        public string ColorAgainRelease
        {
            get { return colorAgainRelease; }
            set { colorAgainRelease = value; }
        }

        [DisplayName("Farba keď vydáva na voľno"), Category(CategoryUI), OrderProperty(86), Description("Farba, ktorá sa použije keď sa vydáva na voľný lístok. Farba sa udáva čiarkami oddelenými zložkami R,G,B,A (A je nepovinné)."), Browsable(true)]
        public string ColorFreeFoodRelease
        {
            get { return colorFreeFoodRelease; }
            set { colorFreeFoodRelease = value; }
        }       
        
        [DisplayName("Farba histórie"), Category(CategoryUI), OrderProperty(88), Description("Farba, ktorá sa použije na všetku históriu. Farba sa udáva čiarkami oddelenými zložkami R,G,B,A (A je nepovinné)."), Browsable(true)]
        public string ColorHistorical
        {
            get { return colorHistorical; }
            set { colorHistorical = value; }
        }

        [DisplayName("Predtext keď už bolo vydané"), Category(CategoryUI), OrderProperty(90), Description("Predtext, ktorý sa zobrazí, keď už bolo jedlo vydané. Default je 'Už bolo vydané - '. Zadáva sa aj s medzerou na konci - program sám nič nepridáva."), Browsable(true)]
        public string TextAgainRelease
        {
            get { return textAgainRelease; }
            set { textAgainRelease = value; }
        }

        [DisplayName("Predtext keď nie je objednané"), Category(CategoryUI), OrderProperty(90), Description("Predtext, ktorý sa zobrazí, keď stravník nemá objednané jedlo. Default je 'Neobjednané '. Zadáva sa aj s medzerou na konci - program sám nič nepridáva."), Browsable(true)]
        public string TextDontOrdered
        {
            get { return textDontOrdered; }
            set { textDontOrdered = value; }
        }

        [DisplayName("Skryť výber druhu jedla"), Category(CategoryUI), OrderProperty(100), Description("Skryť tlačidlo na výber druhu jedla."), Browsable(true)]
        public bool HideSelectKindButton
        {
            get { return hideSelectKindButton; }
            set { hideSelectKindButton = value; }
        }

#endregion



#region ICloneable
        
        /// <summary>
        /// MemberwiseClone copies each field as it is. The int, bool and string settings act
        /// independently afterwards, but dynamicAttributeManager and propertyGrid still refer to
        /// the same objects as in the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
#endregion

        /// <summary>
        /// Parses text such as "230, 100, 0" or "230;100;0;128" into a WPF color. For "230, 100, 0"
        /// the split gives three parts, so r=230, g=100, b=0, and alpha comes from defaultColor
        /// because there is no fourth part.
        /// </summary>
        public static System.Windows.Media.Color GetColorFromString(string colorDef, System.Windows.Media.Color defaultColor)
        {
            try
            {

                if (string.IsNullOrEmpty(colorDef))
                    return defaultColor;
                // Both comma and semicolon separate parts. Any parts after the fourth are ignored.
                string[] strs = colorDef.Split(new char[] { ',', ';' });
                // Null, empty or fewer than three parts return the whole default color, not a
                // color built part by part.
                if (strs.Length < 3)
                    return defaultColor;
                // Each component passes the matching component of defaultColor to ConvertType as
                // its fallback.
                int r = (int)GlobalMidelin.ConvertType(strs[0], typeof(int), (int)defaultColor.R);
                int g = (int)GlobalMidelin.ConvertType(strs[1], typeof(int), (int)defaultColor.G);
                int b = (int)GlobalMidelin.ConvertType(strs[2], typeof(int), (int)defaultColor.B);
                int a = defaultColor.A;
                if (strs.Length > 3)
                    a = (int)GlobalMidelin.ConvertType(strs[3], typeof(int), (int)defaultColor.A);

                // Components are not range-checked before the byte casts. Values outside 0 to 255
                // depend on the build's overflow checking: unchecked keeps the low eight bits,
                // while checked throws and the catch below returns defaultColor.
                return System.Windows.Media.Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
            }
            catch (Exception e)
            {
                // Any failure in splitting or converting is traced, and the caller gets
                // defaultColor instead of an exception.
                Trace.TraceError(e.Message, e);

                return defaultColor;
            }

        }



        #region IDynamicAttributeManager Members
        /// <summary>
        /// XmlIgnore together with Browsable(false) keeps these helper objects out of serialized
        /// settings and out of the grid itself.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }
        [Browsable(false), XmlIgnore]
        public System.Windows.Forms.PropertyGrid PropertyGrid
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

        #endregion

        public void Refresh()
        {
        }
    }
}
