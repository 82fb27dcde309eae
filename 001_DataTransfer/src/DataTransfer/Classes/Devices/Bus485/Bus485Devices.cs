/*
 * Holds the Bus485 devices of one config and keeps each device bound to the same Bus485Config and
 * DeviceCollection as the list. It also serves the collection editor: AddNewItem creates numbered
 * devices, DeleteItem and ControlNewValue change the contents, and Copy returns the result of
 * Clone. Clone copies the config shallowly, clones every device and rebinds them to the copied
 * config, and it keeps DevicesGuid so that a copy can be matched with its source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tools.ComponentModel.Design;
using DataTransfer.Classes.Global;
using System.Xml.Serialization;
using Tools;
using Tools.Security.Cryptography;

namespace DataTransfer.Classes.Devices.Bus485
{
	/// <summary>
	/// Zariadenia na pripojenie cez Bus485.
	/// </summary>
	public class Bus485Devices : List<Bus485Device>, ICloneable, ICollectionPropertyEditorEx, ICollectionPropertyEditor
	{
		#region Premenné

		Bus485Config config;
		/// <summary>
		/// Identity of the list, kept by Clone and compared in AddNewItem to find Bus485 configs
		/// that hold this list.
		/// </summary>
		private string guid = Guid.NewGuid().ToString();
		DeviceCollection deviceCollection;

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			Bus485Devices clone = new Bus485Devices();
			// Config must be set. Clone(false) copies it without cloning this list again, and the
			// copy is then pointed at the new list and at this list's DeviceCollection, which the
			// config passes on to the new list.
			clone.Config = this.Config.Clone(false) as Bus485Config;
			clone.Config.Bus485Devices = clone;
			clone.Config.DeviceCollection = this.DeviceCollection;
			clone.DevicesGuid = this.DevicesGuid;
			foreach (Bus485Device device in this)
			{
				clone.Add(device.Clone() as Bus485Device);
			}
			// Runs after all copies are added, so each copied device ends up with the copied
			// config and the list's DeviceCollection.
			foreach (Bus485Device device in clone)
			{
				device.Config = clone.Config;
				device.DeviceCollection = clone.DeviceCollection;
			}
			return clone;
		}

		#endregion

		public string DevicesGuid
		{
			get { return this.guid; }
			set { this.guid = value; }
		}

		#region Vlastnosti

		/// <summary>
		/// Konfigurácia zariadenia.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public Bus485Config Config
		{
			get { return config; }
			set
			{
				config = value;
				// Only devices already in the list get the config; later additions need it set
				// separately, as AddNewItem does.
				foreach (Bus485Device device in this)
				{
					device.Config = this.Config;
				}
			}
		}

		/// <summary>
		/// Zoznam zariadení na pridanie.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public DeviceCollection DeviceCollection
		{
			get { return deviceCollection; }
			set
			{
				deviceCollection = value;
				foreach (Bus485Device device in this)
				{
					device.DeviceCollection = this.DeviceCollection;
				}
			}
		}

		#endregion

		#region ICollectionPropertyEditorEx Members

		/// <summary>
		/// Text formulára.
		/// </summary>
		public string FormText
		{
			get { return ""; }
		}

		/// <summary>
		/// Ikona formulára.
		/// </summary>
		public Icon FormIcon
		{
			get { throw new Exception("The method or operation is not implemented."); }
		}

		/// <summary>
		/// Je zvolená ikona formulára?
		/// </summary>
		public bool IsFormIcon
		{
			get { return false; }
		}

		/// <summary>
		/// Vytvorí kópiu kolekcie.
		/// </summary>
		public object Copy()
		{
			return Clone();
		}

		/// <summary>
		/// Kontroluje novú danú hodnotu.
		/// </summary>
		public bool ControlNewValue(object newValue)
		{
			// Replaces the contents with the devices of the given list, which must be a
			// Bus485Devices. The devices keep their own Config and DeviceCollection, and the
			// result is always true.
			Bus485Devices list = (Bus485Devices)newValue;
			this.Clear();
			this.AddRange(list);
			return true;
		}

		/// <summary>
		/// Je možné pridať položku?
		/// </summary>
		public bool CanAddItem
		{
			get { return true; }
		}

		/// <summary>
		/// Je možné odobrať položku?
		/// </summary>
		public bool CanRemoveItem
		{
			get { return true; }
		}

		/// <summary>
		/// Pridá novú položku.
		/// </summary>
		public object AddNewItem()
		{
			Bus485Device device = new Bus485Device();
			
			device.Active = true;
			// Numbering follows Count: with two devices the new one is 'Zariadenie 3' at address
			// 3; past 255 the address falls back to 1.
			device.Text = "Zariadenie " + (this.Count + 1).ToString();
			device.Address = this.Count + 1;

			device.Config = this.Config;
			// DeviceCollection must be set before adding; the new device gets a clone of it.
			device.DeviceCollection = (DeviceCollection)this.DeviceCollection.Clone();
			if (device.DeviceCollection != null)
			{
				// Any entry in the copy whose Bus485 config holds a list with this DevicesGuid is
				// pointed back at this list, so it refers to the list being edited rather than to
				// another list with the same id.
				foreach (Device devicex in device.DeviceCollection)
				{
					if (devicex.DeviceSettingBus485Config != null)
                    {
                        if (devicex.DeviceSettingBus485Config.Bus485Devices != null)
                        {
                            if (devicex.DeviceSettingBus485Config.Bus485Devices.DevicesGuid == this.DevicesGuid)
                            {
                                devicex.DeviceSettingBus485Config.Bus485Devices = this;
                            }
                        }
                    }
				}
			}

			this.Add(device);
			return device;
		}

		/// <summary>
		/// Zmaže položku.
		/// </summary>
		public void DeleteItem(object item)
		{
			// Items of any other type are ignored.
			if (item is Bus485Device)
			{
				this.Remove((Bus485Device)item);
			}
		}

		/// <summary>
		/// Handler na zmenu vlastnosti.
		/// </summary>
		public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
		{
		}

		#endregion

		#region ICollectionPropertyEditor Members

		private CollectionPropertyEditorControl collectionPropertyEditor;

		[XmlIgnore, Browsable(false)]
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

        public void OnInitForm(CollectionPropertyEditorControl form)
        { 
        }

		public string ExpandableString
		{
			get
			{
				// Summary for the grid, for example 'Zariadení: 3 (...)' for three devices;
				// assignments are ignored.
				return "Zariadení: " + Count + " (...)";
			}
			set
			{
			}
		}
	}
}
