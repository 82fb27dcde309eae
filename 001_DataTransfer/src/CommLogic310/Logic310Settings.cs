using System;
using Tools.ComponentModel.Design;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

namespace CommLogic310
{
    /// <summary>
    /// Predstavlja nastavenie pre zariadenie Logic310.
    /// </summary>
    [XmlRoot("Logic310Settings", Namespace = "http://wellarex.com/schemas/EntryPoint/1.0/Logic310Settings.xsd", IsNullable = false)]
    public class Logic310Settings : ExpandableObject, IDynamicAttributeManager
    {
        #region Premenné
        #region Kategórie
        /// <summary>
        /// The numeric prefixes keep these categories in this order when the grid sorts categories
        /// by name.
        /// </summary>
        private const string CategoryDefault = "1. Základné nastavenia";
        private const string CategoryAccess = "2. Prístup";
        private const string CategoryReader = "3. Snímače";
        #endregion

        Logic310 logic;
        bool connected;
        bool showDefaultMsg = true;
        string defaultMessage = "Identifikujte sa";
        bool showName = true;
        /// <summary>
        /// Timeout is in seconds. It is passed to Logic310 only when Connect(port, address) creates
        /// it, so a later change takes effect only after connecting that way again.
        /// </summary>
        int timeout = 4;
        bool deniedAccess;
        bool unknownCard;
        bool accessWithoutLogin;
        bool delayClose;
        /// <summary>
        /// Readers is not serialized because of XmlIgnore. Its value is whatever is assigned at
        /// runtime.
        /// </summary>
        object readers;

        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();
        #endregion

        /// <summary>
        /// Konštruktor triedy.
        /// </summary>
        public Logic310Settings()
        {
        }

        #region Vlastnosti
        /// <summary>
        /// Schránka zariadenia.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Logic310 Logic310 
        {
            get { return logic; }
            set { logic = value; }
        }

        /// <summary>
        /// Informácia o tom či je zariadenie pripojené.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool Connected
        {
            get { return connected; }
            set { connected = value; }
        }

        /// <summary>
        /// Pre true sa na terminály zobrazí uvítací text.
        /// </summary>
        [OrderProperty(10)]
        [Browsable(true)]
        [DisplayName("Zobrazovať uvítanie")]
        [Category(CategoryDefault)]
        [Description("Definuje, či sa na terminály zobrazí uvítací text.")]
        public bool ShowDefaultMsg
        {
            get { return showDefaultMsg; }
            // Setting ShowDefaultMsg does not call Refresh. DefaultMessage changes between
            // read-only and editable only on the next Refresh.
            set { showDefaultMsg = value; }
        }

        /// <summary>
        /// Ak je povolené uvítanie, jedná sa o stále zobrazený text na displeji.
        /// </summary>
        [OrderProperty(20)]
        [Browsable(true)]
        [DisplayName(" └Text uvítania")]
        [Category(CategoryDefault)]
        [Description("Text, ktorý je stále zobrazený na displeji.")]
        public string DefaultMessage
        {
            get { return defaultMessage; }
            set { defaultMessage = value; }
        }

        /// <summary>
        /// Pre true sa na terminály zobrazí mené osoby,ktorá sníma.
        /// </summary>
        [OrderProperty(30)]
        [Browsable(true)]
        [DisplayName("Zobrazovať meno")]
        [Category(CategoryDefault)]
        [Description("Definuje, či sa pri snímaní bude zobrazovať meno.")]
        public bool ShowName
        {
            get { return showName; }
            set { showName = value; }
        }

        /// <summary>
        /// Uvedená doba čakania na odpoveď od zariadenia (v sekundách).
        /// </summary>
        [OrderProperty(40)]
        [Browsable(true)]
        [DisplayName("Timeout (s)")]
        [Category(CategoryDefault)]
        [Description("Maximálna doba čakania na odpoveď od zariadenia (v sekundách).")]
        public int Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Pre true sa zaznamenáva snímanie nepovoleného vstupu.
        /// </summary>
        [OrderProperty(110)]
        [Browsable(true)]
        [DisplayName("Nepovolený vstup")]
        [Category(CategoryAccess)]
        [Description("Definuje, či sa bude zaznamenávať snímanie nepovoleného vstupu.")]
        public bool DeniedAccess
        {
            get { return deniedAccess; }
            set { deniedAccess = value; }
        }

        /// <summary>
        /// Pre true sa zaznamenáva snímanie neznámych kariet.
        /// </summary>
        [OrderProperty(120)]
        [Browsable(true)]
        [DisplayName("Neznáme karty")]
        [Category(CategoryAccess)]
        [Description("Definuje, či sa bude zaznamenávať snímanie neznámych kariet.")]
        public bool UnknownCard
        {
            get { return unknownCard; }
            set { unknownCard = value; }
        }

        /// <summary>
        /// Pre true sa zaznamenáva vstup bez prihlásenia.
        /// </summary>
        [OrderProperty(130)]
        [Browsable(false)]
        [DisplayName("Vstup bez prihlásenia")]
        [Category(CategoryAccess)]
        [Description("Definuje, či sa bude zaznamenávať vstup bez prihlásenia.")]
        public bool AccessWithoutLogin
        {
            // AccessWithoutLogin and DelayClose are hidden from the grid but are still written to
            // XML, because only XmlIgnore excludes a property.
            get { return accessWithoutLogin; }
            set { accessWithoutLogin = value; }
        }

        /// <summary>
        /// Pre true sa je dvere konfigurované na oneskorené zatvorenie
        /// </summary>
        [OrderProperty(140)]
        [Browsable(false)]
        [DisplayName("Oneskorene zatvorenie")]
        [Category(CategoryAccess)]
        [Description("")]
        public bool DelayClose
        {
            get { return delayClose; }
            set { delayClose = value; }
        }

        /// <summary>
        /// Nastavenie snímača(zobrazený text, smer pohybu).
        /// </summary>
        [Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
        [OrderProperty(210)]
        [DisplayName("Snímače")]
        [Category(CategoryReader)]
        [XmlIgnore]
        [Browsable(true)]
        [Description("Nastavenie snímača(zobrazený text, smer pohybu).")]
        public object Readers
        {
            get { return readers; }
            set { readers = value; }
        } 
        #endregion

        /// <summary>
        /// Pripojenie k zariadeniu Logic310.
        /// </summary>
        /// <param name="tcpIpPort">Port</param>
        /// <param name="deviceIpAddress">IP adresa konvertora</param>
        /// <returns>True, ak sa pripojenie podarilo</returns>
        public bool Connect(int tcpIpPort, string deviceIpAddress)
        {
            // Replaces any previous Logic310 instance, and the current Timeout is fixed into the
            // new one here.
            logic = new Logic310(tcpIpPort, deviceIpAddress, timeout);
            return Connect();
        }

        /// <summary>
        /// Pripojenie k zariadeniu Logic310.
        /// </summary>
        /// <returns>True, ak sa pripojenie podarilo</returns>
        public bool Connect()
        {
            // logic must already be set, either through the overload above or through the Logic310
            // property, or this call throws NullReferenceException. Refresh runs afterwards so the
            // Readers context menu matches the new Connected state.
            connected = logic.CommunicationTest(false);
            Refresh();
            return connected;
        }

        /// <summary>
        /// Odpojenie sa od zariadenia Logic310.
        /// </summary>
        public void Disconect()
        {
            logic.PortDisconnect();
            connected = false;
        }

        /// <summary>
        /// Odoslanie všetkých nastavení do zariadenia.
        /// </summary>
        /// <returns>True, ak sa odoslanie podarilo</returns>
        public bool SendAllSettings()
        {
            // The result of Initialization is returned only after the default-value attributes are
            // updated, so that update runs whether or not sending succeeded.
            bool ret = logic.Initialization(this, false, false);
            dynamicAttributeManager.SetDefaultValueAttribute(this, propertyGrid);
            return ret;
        }

        /// <summary>
        /// Handler for the Readers context menu. It raises SendReadersSettings with this object as
        /// sender and EventArgs.Empty. It does nothing, including the attribute update, when nobody
        /// has subscribed.
        /// </summary>
        private void SendReaders(Object sender, EventArgs e)
        {
            if ( sendReadersSettings  != null)
            {
                sendReadersSettings(this, EventArgs.Empty);
                dynamicAttributeManager.SetDefaultValueAttribute("Readers", this, propertyGrid);
            }
        }

        /// <summary>
        /// The event is backed by a private delegate so SendReaders can check for subscribers and
        /// invoke them directly.
        /// </summary>
        private EventHandler sendReadersSettings;
        /// <summary>
        /// Nastavenie snímača(zobrazený text, smer pohybu).
        /// </summary>
        public event EventHandler SendReadersSettings
        {
            add { sendReadersSettings+= value; }
            remove { sendReadersSettings -= value; }
        }

        /// <summary>
        /// Referencia na DynamicAttributeManager.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }

        private PropertyGrid propertyGrid;
        /// <summary>
        /// Nastavenia zobrazovača.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
            set { propertyGrid = value; }
        }

        /// <summary>
        /// Obnova zobrazenia zobrazovača.
        /// </summary>
        public void Refresh()
        {
            // The read-only state of DefaultMessage follows ShowDefaultMsg as it is at the moment
            // of the call.
            bool showWelcome = showDefaultMsg;
            string caption = "Odoslať";

            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Readonly, this, "DefaultMessage", !showWelcome);
            // The "Odoslať" menu exists only while Connected, and passing null removes it. Every
            // Refresh builds a new menu and a new handler.
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.ContextMenu, this, nameof(Readers),
                this.Connected ? 
                new ContextMenu(new[] { new MenuItem(caption, SendReaders) }) : null );
        }
    }
}
