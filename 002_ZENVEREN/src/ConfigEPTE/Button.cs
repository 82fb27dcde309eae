/*
 * Describes one configurable screen button as an object edited in a property grid and saved with
 * XmlSerializer: its caption, type, image, colour, group, position, attendance reason, direction
 * and shortcut. The grid helpers DynamicAttributeManager and PropertyGrid are XmlIgnore, so only
 * the settings are persisted. Refresh ties Type to the grid: each time Type is set, the ImageFile
 * entry is shown or hidden through the dynamic attribute manager, and both constructors end up
 * calling it. Clone gives the field-by-field copy that ButtonCollection uses when copying the
 * whole list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.Reflection;
using System.Drawing.Imaging;
using System.IO;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Tools.ComponentModel.Design;
using System.Xml.Serialization;
using Tools.Sys;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Trieda reprezentujúca tlačidlo na obrazovke.
    /// </summary>
    public class Button : ExpandableObject, ICloneable, IDynamicAttributeManager
    {
        #region Atributy
        /// <summary>
        /// Defaults for a button made with the parameterless constructor;
        /// ButtonCollection.AddNewItem overwrites identifier and order but leaves group at 1.
        /// </summary>
        private int identifier = 1;
        private string text = "Text";
        private bool enabled = true;
        /// <summary>
        /// Shared heading used in the Category attribute of each setting property, so they are
        /// grouped together in the grid.
        /// </summary>
        const string CategoryButton = "Tlačidlo";
        private ButtonType type = ButtonType.Text;
        private string imageFile = "";
        private ButtonColor color;
        private int group = 1;
        private int order = 1;
        private DefaultReader reason;
        private Direction direction = Direction.UserSelect;
        private Keys shortCut;
        #endregion

        /// <summary>
        /// Refresh runs here so that a new button, which starts as a Text button, hides ImageFile
        /// at once. The dynamicAttributeManager field initializer has already run by this point,
        /// because C# runs field initializers before the constructor body.
        /// </summary>
        public Button()
        {
            Refresh();
        }

        /// <summary>
        /// reason and direction are assigned to their fields directly, and the rest go through
        /// their properties. Setting Type therefore runs Refresh, and setting ImageFile resolves
        /// the path the same way an edit in the grid does.
        /// </summary>
        public Button(bool enabled, int identifier, string text, ButtonColor color, ButtonType type, string imageFile, int group, int order, DefaultReader reason, Direction direction, Keys shortcut)
        {
            this.Enabled = enabled;
            this.Identifier = identifier;
            this.Text = text;
            this.Color = color;
            this.Type = type;
            this.ImageFile = imageFile;
            this.Group = group;
            this.Order = order;
            this.reason = reason;
            this.direction = direction;
            this.ShortCut = shortcut;
        }

        /// <summary>
        /// Identifikátor tlačidla.
        /// </summary>
        [DisplayName("Identifikátor")]
        [Description("Identifikačné číslo tlačidlo.")]
        [Browsable(false)]
        [Category(CategoryButton)]
        public int Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// Text sa použije na funkciu tlačidla, ktorú tlačidlo bude vykonávať.
        /// </summary>
        [DisplayName("Text")]
        [Description("Nastavenie textu na tlačidle. Slúži na názov funkcie tlačidla. Pre zobrazenie textu vo viacerých riadkoch použite na oddelenie bodkočiarku ;. (Napríklad: 'Odchod;Služobná;cesta') Pre zobrazenie bodkočiarky musíte zadať dve bodkočiarky ;;.")]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(5)]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Možnosť zakázania používania tlačidla.
        /// </summary>
        [Category(CategoryButton)]
        [Description("Dané tlačidlo môže byť zakázane, to znamená, že nebude reagovať na stlačenie.")]
        [Browsable(true)]
        [DisplayName("Aktívne")]
        [OrderProperty(1)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Typ tlačidla. Textové, prípadne obrázkové.
        /// </summary>
        [Category(CategoryButton)]
        [Description("Tlačidlo môže byť dvoch typov. Buď obrázkový, v tom prípade je na ňom zobrazený nastavený obrázok, alebo môže byť textový.")]
        [Browsable(true)]
        [DisplayName("Typ")]
        [OrderProperty(4)]
        public ButtonType Type
        {
            get { return type; }
            // Re-evaluates whether ImageFile is shown each time the type changes.
            set { type = value; Refresh(); }
        }

        /// <summary>
        /// Zdrojový súbor, z ktorého sa načíta obrázok na tlačidlo.
        /// </summary>
        [Description("Obrázok zobrazený na tlačidle.")]
        [DisplayName("Obrázok")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(6)]
        [UIFilenameEditor.FileDialogFilterAttribute("Textový dokument (*.png)|*.png|Vsetky dokumenty (*.*)|*.*")]
        public string ImageFile
        {
            get { return imageFile; }
            set 
            {
                // The value is passed to IOService.EvaluateRelativePath together with the folder
                // that holds the executing assembly (the Parent of the assembly file path), and
                // the result is stored. Reading ImageFile back may therefore give a different
                // string from the one that was set.
                imageFile = IOService.EvaluateRelativePath(new DirectoryInfo(Assembly.GetExecutingAssembly().Location).Parent.FullName, value);
            }
        }

        /// <summary>
        /// Farba tlačidla na obrazovke.
        /// </summary>
        [Description("Farba tlačidla na obrazovke.")]
        [DisplayName("Farba")]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(7)]
        public ButtonColor Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Skupina tlačidiel.
        /// </summary>
        [DisplayName("Skupina")]
        [Description("Do ktorej skupiny tlačidiel dané tlačidlo patrí. (skupiny sú Základná, Rozšírená)")]
        [Browsable(false)] 
        [Category(CategoryButton)]
        [OrderProperty(2)]
        public int Group
        {
            // Hidden from the grid. ButtonCollection.ControlNewValue compares it together with
            // Order to find buttons that would share a position.
            get { return group; }
            set { group = value; }
        }

        /// <summary>
        /// Poradové číslo tlačidla v danej skupine.
        /// </summary>
        [DisplayName("Poradové číslo")]
        [Description("Poradové číslo v skupine. (Na ktorej pozícii bude tlačidlo zobrazené na obrazovke.)")]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(3)]
        public int Order
        {
            // AddNewItem gives a new button one more than the highest existing Order, and
            // ButtonCollection.Sort arranges buttons by this value.
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Dôvod ako sa akcia v dochádzke zobrazí.
        /// </summary>
        [DisplayName("Dôvod")]
        [Description("Dôvod akým bude snímnutie pri tomto stlačenom tlačidle reprezentované v dochádzke.")]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(8)]
        public DefaultReader Reason
        {
            get { return reason; }
            set { reason = value; }
        }
        
        
        /// <summary>
        /// Smer akým bude snímnutie pri tomto tlačidle reprezentované v dochádzke.
        /// </summary>
        [DisplayName("Smer")]
        [Description("Smer akým bude snímnutie pri tomto stlačenom tlačidle reprezentované v dochádzke.")]
        [Browsable(true)]
        [Category(CategoryButton)]
        [OrderProperty(9)]
        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Nastavenie klávesovej skratky, ktorá aktivuje tlačidlo v dochádzke.
        /// </summary>
        [Browsable(true)]
        [Description("Klávesová skratka, ktorá aktivuje toto tlačidlo.")]
        [DisplayName("Klávesová skratka na aktivovanie")]
        [Category(CategoryButton)]
        [OrderProperty(10)]
        public Keys ShortCut
        {
            get { return shortCut; }
            set { shortCut = value; }
        }
        
        #region Iné funkcie

        /// <summary>
        /// MemberwiseClone copies each field as it stands. Fields such as text, order and shortCut
        /// can then change on either copy without affecting the other, but propertyGrid still
        /// points to the same grid as in the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the raw caption, including any ';' separators, as the button's display name.
        /// </summary>
        public override string ToString()
        {
            return text;
        }
        #endregion

        #region IDynamicAttributeManager Members

        /// <summary>
        /// Created together with the button so that Refresh can use it from inside the
        /// constructors.
        /// </summary>
        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();
        
        [Browsable(false)]
        [XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }

        /// <summary>
        /// Assigned from outside; no code in this class reads it.
        /// </summary>
        private PropertyGrid propertyGrid;
        [Browsable(false)]
        [XmlIgnore]
        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
            set { propertyGrid = value; }
        }

        public void Refresh()
        {
            // Example: Type Image passes true and ImageFile becomes browsable, while Type Text
            // passes false and the grid hides it. The attribute is set on this instance by
            // property name, so renaming ImageFile requires changing this string too.
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.DynamicBrowsable, this, "ImageFile", type == ButtonType.Image);
        }

        #endregion
    }
}
