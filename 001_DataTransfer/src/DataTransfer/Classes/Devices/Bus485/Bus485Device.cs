/*
 * Describes one reader on the Bus485 bus for editing in a property grid and serialization to XML.
 * It holds the name, bus address, encrypted access password, actions for known and unknown cards,
 * movement direction and zone membership. It keeps back references to its owning Bus485Config and
 * to the shared DeviceCollection, and passes the collection on to both action collections when
 * they are created or assigned or when the collection changes. Zone membership is a bit mask in
 * ZoneNo, exposed as four toggles through the static GetBit and SetBit helpers, which Bus485Config
 * reuses. Refresh, called from the constructor, shows the toggles only while DefineZone is on.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Global;
using System.ComponentModel;
using System.Xml.Serialization;
using Tools.Security.Cryptography;
using DataTransfer.Classes.Data;

namespace DataTransfer.Classes.Devices.Bus485
{
	/// <summary>
	/// Zariadenie na zbernici Bus485
	/// </summary>
	public class Bus485Device : Reader, IDynamicAttributeManager, ICollectionPropertyEditorItem, ICloneable
	{
		#region Kategórie

		private const string CategoryBasic = "1. Základné";
		private const string CategoryReader = "2. Snímače";
		private const string CategoryArea = "3. Nastavenie zóny";

		#endregion

		#region Premenné

		/// <summary>
		/// Owning configuration, set by Bus485Devices when the device is added, cloned or the
		/// list's Config changes; not serialized.
		/// </summary>
		Bus485Config config;
		DeviceCollection deviceCollection;
		/// <summary>
		/// Bus address, default 1; the setter keeps it within 1 to 255.
		/// </summary>
		int address = 1;
		/// <summary>
		/// Holds the password in the encrypted form returned by CheckPointSecurity.CryptCode; the
		/// default is the encrypted '1234'.
		/// </summary>
		string password = CheckPointSecurity.CryptCode("1234");
		/// <summary>
		/// Each new instance gets its own GUID string.
		/// </summary>
		string deviceGuid = Guid.NewGuid().ToString();
		ActivityCollection bus485Activities = new ActivityCollection();
		ActivityCollection bus485ActivitiesUnknown = new ActivityCollection();

		bool defineZone = false;
		int zoneNo = 0;

		DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();
		PropertyGrid propertyGrid;

		#endregion

		/// <summary>
		/// Konštruktor.
		/// </summary>
		public Bus485Device() : base()
		{
			// DefineZone is false at construction, so this hides the four zone toggles from the
			// start.
			this.Refresh();
		}

		#region Vlastnosti

		#region Základné

		/// <summary>
		/// Názov zariadenia.
		/// </summary>
		[DisplayName("Názov/umiestnenie"), Description("Názov zariadenia, respektíve umiestnenie zariadenia."), Browsable(true), OrderProperty(110), Category(CategoryBasic)]
		public new string Text
		{
			get { return base.Text; }
			// Setting the text also sets Name to the same value.
			set { base.Text = value; this.Name = value; }
		}

		/// <summary>
		/// Zobraziť v Events.
		/// </summary>
		[Browsable(false)]
		public new bool Active
		{
			// Always reports true, and any assignment stores true in the base, so the device
			// cannot be switched off through this property.
			get { return true; }
			set { base.Active = true; }
		}

		/// <summary>
		/// Adresa na zbernici.
		/// </summary>
		[Description("Adresa zariadenia na zbernici. Povolený rozsah je 1-255."), Browsable(true), DisplayName("Adresa na zbernici"), OrderProperty(120), Category(CategoryBasic)]
		public int Address
		{
			get
			{
				return address;
			}
			set
			{
				// Out-of-range values fall back to 1 rather than to the nearest bound: 0 and 300
				// both become 1, while 255 is kept.
				if (value < 1 || value > 255) value = 1;
				address = value;
			}
		}

		/// <summary>
		/// Heslo.
		/// </summary>
		[Description("Prístupové heslo na zariadenie. Prednastavené heslo je '1234'."), Browsable(true), DisplayName("Heslo"), OrderProperty(130), Category(CategoryBasic), PasswordPropertyText(true), XmlIgnore]
		public string PasswordValue
		{
			// The grid edits the plain text: reading decrypts the stored value and writing
			// encrypts it, and XmlIgnore keeps the plain form out of XML.
			get { return CheckPointSecurity.DecryptCode(this.password); }
			set { this.password = CheckPointSecurity.CryptCode(value); }
		}

		/// <summary>
		/// Heslo.
		/// </summary>
		[Browsable(false)]
		public string Password
		{
			get
			{
				// Exposes the stored encrypted form unchanged; this is the property written to
				// XML.
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		/// <summary>
		/// GUID zariadenia.
		/// </summary>
		[Browsable(false)]
		public string DeviceGuid
		{
			get
			{
				// An empty or missing GUID, for example after loading from XML, is replaced by a
				// new one on first read, so callers never get an empty id.
				if (string.IsNullOrEmpty(this.deviceGuid))
				{
					this.deviceGuid = Guid.NewGuid().ToString();
				}
				return this.deviceGuid;
			}
			set
			{
				this.deviceGuid = value;
			}
		}

        /// <summary>
        /// Pri snímaní známej karty.
        /// </summary>
        [Description("Definované akcie, ktoré nastanú pri snímaní známej karty. Ak nie je žiadna akcia definované, snímač sa zachová podľa prednastaveného správnia.")]
		[Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
		[DisplayName("Akcie pri známej karte"), OrderProperty(210), Category(CategoryBasic)]
		[Browsable(true)]
		public ActivityCollection Bus485Activities
		{
			get
			{
				// Created on demand and given this device's DeviceCollection if it has none, so
				// the editor never receives a null or unbound collection.
				if (this.bus485Activities == null)
				{
					this.bus485Activities = new ActivityCollection();
				}
				if (bus485Activities.DeviceCollection == null)
				{
					bus485Activities.DeviceCollection = this.DeviceCollection;
				}
                return this.bus485Activities;
			}
			set
			{
				// An assigned collection is always bound to this device's DeviceCollection,
				// replacing any binding it had; null is stored and replaced by an empty collection
				// on the next get.
				this.bus485Activities = value;
				if (this.bus485Activities != null)
				{
					this.bus485Activities.DeviceCollection = this.DeviceCollection;
				}
			}
		}

        /// <summary>
        /// Pri snímaní neznámej karty.
        /// </summary>
        [Description("Definované akcie, ktoré nastanú pri snímaní neznámej karty. Ak nie je žiadna akcia definované, snímač sa zachová podľa prednastaveného správnia.")]
		[Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
		[DisplayName("Akcie pri neznámej karte"), OrderProperty(213), Category(CategoryBasic)]
		[Browsable(true)]
		public ActivityCollection Bus485ActivitiesUnknown
		{
			get
			{
				// Same on-demand creation and binding as Bus485Activities, for cards that are not
				// known.
				if (this.bus485ActivitiesUnknown == null)
				{
					this.bus485ActivitiesUnknown = new ActivityCollection();
				}
				if (bus485ActivitiesUnknown.DeviceCollection == null)
				{
					bus485ActivitiesUnknown.DeviceCollection = this.DeviceCollection;
				}
                return this.bus485ActivitiesUnknown;
			}
			set
			{
				this.bus485ActivitiesUnknown = value;
				if (this.bus485ActivitiesUnknown != null)
				{
					this.bus485ActivitiesUnknown.DeviceCollection = this.DeviceCollection;
				}
			}
		}

        #endregion

		#region Referencie

		/// <summary>
		/// Konfigurácie zariadenia.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public Bus485Config Config
		{
			get { return config; }
			set { config = value; }
		}

		/// <summary>
		/// Zoznam zariadení na pridanie.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public DeviceCollection DeviceCollection
		{
			get { return deviceCollection; }
			set {
				// The getters below create both action collections if needed and, because the
				// field is already assigned, bind any unbound one to the new collection; a
				// collection that already has a DeviceCollection keeps it.
				deviceCollection = value;
				if (this.Bus485Activities != null)
				{
					if (this.Bus485Activities.DeviceCollection == null)
					{
						this.Bus485Activities.DeviceCollection = this.DeviceCollection;
					}
				}
				if (this.Bus485ActivitiesUnknown != null)
				{
					if (this.Bus485ActivitiesUnknown.DeviceCollection == null)
					{
						this.Bus485ActivitiesUnknown.DeviceCollection = this.DeviceCollection;
					}
				}
			}
		}

		#endregion

		#region Snímače

		/// <summary>
		/// Smer pohybu.
		/// </summary>
		[Browsable(true), Description("Smer pohybu, pri snímaní sa."), OrderProperty(160), DisplayName("Smer pohybu"), Category(CategoryReader)]
		public new Direction Direction
		{
			get { return base.Direction; }
			set { base.Direction = value; }
		}

		/// <summary>
		/// Funkcia snímača.
		/// </summary>
		[OrderProperty(170), Category(CategoryReader), Browsable(true), DisplayName("Funkcia snímača"), Description("Funkcia snímača.")]
		public new DefaultReader DefaultReader
		{
			get { return base.DefaultReader; }
			set
			{
				base.DefaultReader = value;
				// Choosing the reader function also stores its enum number in Identificator, so
				// the two agree whenever the function is set here.
				this.Identificator = (int)value;
			}
		}

		#endregion

		#region Zóna

		/// <summary>
		/// Patrí zariadenie do zony?
		/// </summary>
		[Category(CategoryArea), Browsable(true), Description("Ak zariadenie nemá definovanú zónu, predpokladá sa, že patrí do všetkých zón (respektíve, že zóny neexistujú). Ak zónu definujete, potom bude identifikácia povolená len oprávneným kartám."), OrderProperty(310), DisplayName("Definovať zónu")]
		public bool DefineZone
		{
			get { return this.defineZone; }
			set { this.defineZone = value; }
		}

		/// <summary>
		/// Číslo zóny.
		/// </summary>
		[Category(CategoryArea), Browsable(false)]
		[Description("")]
		[DisplayName("")]
		public int ZoneNo
		{
			// Bit 0 is zone 1, up to bit 3 for zone 4; this mask is what XML stores, since the
			// four toggles are XmlIgnore.
			get { return this.zoneNo; }
			set { this.zoneNo = value; }
		}

		/// <summary>
		/// Zóna 0.
		/// </summary>
		[OrderProperty(320), Category(CategoryArea), Browsable(true), DisplayName(" └Zóna 1"), Description("Definuje, či sa zariadenie nachádza v zóne 1 (je to vstupné zariadenie do tejto zóny).")]
		[XmlIgnore]
		public bool ZoneNo0
		{
			// Example: with ZoneNo 6 (bits 1 and 2), zones 2 and 3 read true and zones 1 and 4
			// read false.
			get { return GetBit(this.ZoneNo, 0); }
			set { this.ZoneNo = SetBit(this.ZoneNo, 0, value); }
		}

		/// <summary>
		/// Zóna 1.
		/// </summary>
		[OrderProperty(330), Category(CategoryArea), Browsable(true), DisplayName(" └Zóna 2"), Description("Definuje, či sa zariadenie nachádza v zóne 2 (je to vstupné zariadenie do tejto zóny).")]
		[XmlIgnore]
		public bool ZoneNo1
		{
			get { return GetBit(this.ZoneNo, 1); }
			set { this.ZoneNo = SetBit(this.ZoneNo, 1, value); }
		}

		/// <summary>
		/// Zóna 2.
		/// </summary>
		[OrderProperty(340), Category(CategoryArea), Browsable(true), DisplayName(" └Zóna 3"), Description("Definuje, či sa zariadenie nachádza v zóne 3 (je to vstupné zariadenie do tejto zóny).")]
		[XmlIgnore]
		public bool ZoneNo2
		{
			get { return GetBit(this.ZoneNo, 2); }
			set { this.ZoneNo = SetBit(this.ZoneNo, 2, value); }
		}

		/// <summary>
		/// Zóna 3.
		/// </summary>
		[OrderProperty(350), Category(CategoryArea), Browsable(true), DisplayName(" └Zóna 4"), Description("Definuje, či sa zariadenie nachádza v zóne 4 (je to vstupné zariadenie do tejto zóny).")]
		[XmlIgnore]
		public bool ZoneNo3
		{
			get { return GetBit(this.ZoneNo, 3); }
			set { this.ZoneNo = SetBit(this.ZoneNo, 3, value); }
		}

		#endregion

		#endregion

		/// <summary>
		/// Prevod na text.
		/// </summary>
		public override string ToString()
		{
			// The grid and the collection editor list devices by their text.
			return this.Text;
		}

		internal static bool GetBit(int number, int bit)
		{
			// Tests one bit by masking with 2 to the power of bit. Example: GetBit(6, 1) masks 6
			// with 2, gets 2 and returns true.
			return ((number & (int)Math.Pow(2, bit)) > 0);
		}

		internal static int SetBit(int number, int bit, bool val)
		{
			// Setting ORs the bit in; clearing ANDs with 0xFF minus the bit, which also drops
			// every bit above 7. Examples: SetBit(0, 3, true) gives 8, SetBit(13, 2, false) gives
			// 13 & 251 = 9, and SetBit(257, 0, false) gives 0.
			if (val)
			{
				number = number | (int)Math.Pow(2, bit);
			}
			else
			{
				number = number & (0xFF - (int)Math.Pow(2, bit));
			}
			return number;
		}

		#region IDynamicAttributeManager Members

		[Browsable(false), XmlIgnore]
		public DynamicAttributeManager DynamicAttributeManager
		{
			get { return this.dynamicAttributeManager; }
			set { this.dynamicAttributeManager = value; }
		}

		[XmlIgnore, Browsable(false)]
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

		public void Refresh()
		{
			// Shows the zone toggles while DefineZone is true and hides them otherwise; the grid
			// only follows DefineZone when this runs.
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo0", this.DefineZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo1", this.DefineZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo2", this.DefineZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo3", this.DefineZone);
		}


		#endregion

		#region ICloneable Members

		/// <summary>
		/// Vytvorenie kópie objektu.
		/// </summary>
		/// <returns>Kópia objektu.</returns>
		public object Clone()
		{
			// Shallow copy: the copy shares the Config, DeviceCollection, both action collections
			// and the dynamic attribute manager, and keeps the same DeviceGuid.
			// Bus485Devices.Clone then sets Config and DeviceCollection on each copy.
			return this.MemberwiseClone();
		}

		#endregion

		#region ICollectionPropertyEditorItem Members

		private CollectionPropertyEditorControl collectionPropertyEditor;

		[XmlIgnore,Browsable(false)]
		public CollectionPropertyEditorControl CollectionPropertyEditor
		{
			get
			{
				return collectionPropertyEditor;
			}
			set
			{
				collectionPropertyEditor = value;
			}
		}

		#endregion
	}
}
