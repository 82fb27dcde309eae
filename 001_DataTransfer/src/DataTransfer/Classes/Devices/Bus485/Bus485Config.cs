/*
 * Holds the settings of a Bus485 bus, which are edited in a property grid and stored as XML. They
 * cover the list of attached devices, a reply timeout, the master card list and default zone
 * access. The Bus485Devices getter creates the device list on demand and binds it back to this
 * config and to the shared DeviceCollection, so the config, its list and each device point at each
 * other. Four zone toggles read and write single bits of DefaultZoneNo, and Refresh shows them
 * only while DefaultZone is on. Clone copies the config and its device list and rebinds the copied
 * list to the copy.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using Tools.ComponentModel.Design;
using Tools.Security.Cryptography;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Data;
using Tools;

namespace DataTransfer.Classes.Devices.Bus485
{
	/// <summary>
	/// Konfigurácia zariadenia typu Bus485.
	/// </summary>
	[XmlRoot("Bus485Config", Namespace = "http://vendor.example/schemas/EntryPoint/1.0/Bus485Config.xsd", IsNullable = false)]
	public class Bus485Config : ExpandableObject, IDynamicAttributeManager, ICloneable
	{
		#region Kategórie

		private const string CategoryBasic = "1. Základné";
		private const string CategoryReader = "2. Zariadenia";
		private const string CategoryArea = "3. Oprávnenia";

		#endregion

		#region Premenné

		/// <summary>
		/// Shared device collection handed on to the device list and from there to each device; not
		/// serialized.
		/// </summary>
		DeviceCollection deviceCollection;
		Bus485Devices bus485Devices;
		/// <summary>
		/// Reply wait in milliseconds; hidden from the grid by Browsable(false) but still written
		/// to XML.
		/// </summary>
		int readTimeout = 200;
		string defaultMasterCards = "";

		bool defaultZone = false;
		int defaultZoneNo = 0;

		DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();
		PropertyGrid propertyGrid;

		#endregion

		#region Vlastnosti

		/// <summary>
		/// Zoznam zariadení na pridanie.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public DeviceCollection DeviceCollection
		{
			get { return deviceCollection; }
			// Setting the collection also pushes it into the device list, which passes it on to
			// every device already in the list.
			set { deviceCollection = value; this.Bus485Devices.DeviceCollection = value; }
		}

		#region Základné

		[Description("Zoznam zariadení na zbernici.")]
		[Editor(typeof(UICollectionEditor), typeof(UITypeEditor))]
		[DisplayName("Zariadenia na zbernici"), OrderProperty(210)]
		[Browsable(true), Category(CategoryBasic)]
		public Bus485Devices Bus485Devices
		{
			// Creates the list on first access and fills in a missing Config or DeviceCollection,
			// so a list that came from XML or from an assignment is bound to this config before
			// anyone uses it.
			get
			{
				if (bus485Devices == null)
				{
					bus485Devices = new Bus485Devices();
				}

				if (bus485Devices.Config == null)
				{
					bus485Devices.Config = this;
				}

				if (bus485Devices.DeviceCollection == null)
				{
					bus485Devices.DeviceCollection = this.DeviceCollection;
				}

				return bus485Devices;
			}
			set
			{
				bus485Devices = value;

				// A null list is accepted and stored; the next get replaces it with a new empty
				// list.
				if (bus485Devices != null)
				{
					bus485Devices.Config = this;
				}
			}
		}

		[OrderProperty(30), Category(CategoryBasic), PasswordPropertyText(true), Browsable(false)]
		[Description("Ako dlho má čakať na odpoveď. Prednastavené je 200ms.")]
		[DisplayName("Čakanie na odpoveď (ms)")]
		public int ReadTimeout
		{
			get { return this.readTimeout; }
			set { this.readTimeout = value; }
		}

		#endregion

		#region Oprávnenia (zóny)

		/// <summary>
		/// Zoznam master kartiet.
		/// </summary>
		[Description("Zoznam Master kartiet, ktoré majú právo konfigurovať snímače. " +
			"Jednotlivé karty oddeľte čiarkou alebo bodkočiarkou (napríklad '00603FD499, 01066CB433'). " +
			"Pozor, mimo master kariet v tomto zozname sa všetky ostatné master karty zo zariadenia pri napĺňaní zariadenia kartami vymažú.")]
		[OrderProperty(305), Category(CategoryArea), DisplayName("Zoznam Master identifikátorov")]
		[Browsable(true)]
		public string DefaultMasterCards
		{
			get { return this.defaultMasterCards; }
			set { this.defaultMasterCards = value; }
		}

		[Description("Ak povolíte prednastavené oprávnenia, všetci zamestnanci, ktorí nemajú vlastné nastavenie zón, budú mať rovnaké nastavenia do prístupových zón.")]
		[OrderProperty(310), Category(CategoryArea), DisplayName("Prednastavené oprávnenia")]
		[Browsable(true)]
		public bool DefaultZone
		{
			get { return this.defaultZone; }
			set { this.defaultZone = value; }
		}

		[Category(CategoryArea), Browsable(false)]
		[Description("")]
		[DisplayName("")]
		public int DefaultZoneNo
		{
			// Bit mask of default zone access, hidden from the grid and edited through the four
			// ZoneNo toggles below.
			get { return this.defaultZoneNo; }
			set { this.defaultZoneNo = value; }
		}

		[OrderProperty(320), Category(CategoryArea), Browsable(true)]
		[Description("Prístup do zóny 1.")]
        [DisplayName(" └Zóna 1")]
		[XmlIgnore]
		public bool ZoneNo0
		{
			// Bits 0 to 3 of DefaultZoneNo stand for zones 1 to 4, and the toggles are XmlIgnore,
			// so only DefaultZoneNo is stored. Example: turning on zones 1 and 3 sets bits 0 and
			// 2, giving DefaultZoneNo 5.
			get { return Bus485Device.GetBit(this.DefaultZoneNo, 0); }
			set { this.DefaultZoneNo = Bus485Device.SetBit(this.DefaultZoneNo, 0, value); }
		}

		[OrderProperty(330), Category(CategoryArea), Browsable(true)]
		[Description("Prístup do zóny 2.")]
		[DisplayName(" └Zóna 2")]
		[XmlIgnore]
		public bool ZoneNo1
		{
			get { return Bus485Device.GetBit(this.DefaultZoneNo, 1); }
			set { this.DefaultZoneNo = Bus485Device.SetBit(this.DefaultZoneNo, 1, value); }
		}

		[OrderProperty(340), Category(CategoryArea), Browsable(true)]
		[Description("Prístup do zóny 3.")]
		[DisplayName(" └Zóna 3")]
		[XmlIgnore]
		public bool ZoneNo2
		{
			get { return Bus485Device.GetBit(this.DefaultZoneNo, 2); }
			set { this.DefaultZoneNo = Bus485Device.SetBit(this.DefaultZoneNo, 2, value); }
		}

		[OrderProperty(350), Category(CategoryArea), Browsable(true)]
		[Description("Prístup do zóny 4.")]
		[DisplayName(" └Zóna 4")]
		[XmlIgnore]
		public bool ZoneNo3
		{
			get { return Bus485Device.GetBit(this.DefaultZoneNo, 3); }
			set { this.DefaultZoneNo = Bus485Device.SetBit(this.DefaultZoneNo, 3, value); }
		}

		#endregion

		#endregion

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
			get { return propertyGrid; }
			set { propertyGrid = value; }
		}

		public void Refresh()
		{
			// Shows the four zone toggles through the dynamic Browsable attribute while
			// DefaultZone is true and hides them otherwise; the grid only follows DefaultZone when
			// this runs.
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo0", this.DefaultZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo1", this.DefaultZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo2", this.DefaultZone);
			this.dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "ZoneNo3", this.DefaultZone);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Vytvorenie kópie objektu.
		/// </summary>
		/// <returns>Kópia objektu.</returns>
		public object Clone()
		{
			// MemberwiseClone leaves the copy sharing this instance's device list, so the list is
			// cloned here. Bus485Devices.Clone first binds its new list to a shallow config copy,
			// and the setter and the next line then point it at result.
			Bus485Config result = (Bus485Config)this.MemberwiseClone();
			result.Bus485Devices = (Bus485Devices)result.Bus485Devices.Clone();
			result.Bus485Devices.Config = result;
			return result;
		}

		public object Clone(bool deepClone)
		{
			// With deepClone false the copy shares this instance's device list, whose Config still
			// points here. Bus485Devices.Clone calls this with false, which keeps the two Clone
			// methods from calling each other without end.
			Bus485Config result = (Bus485Config)this.MemberwiseClone();
			if (deepClone)
			{
				result.Bus485Devices = (Bus485Devices)result.Bus485Devices.Clone();
			}
			return result;
		}

		#endregion
	}
}
