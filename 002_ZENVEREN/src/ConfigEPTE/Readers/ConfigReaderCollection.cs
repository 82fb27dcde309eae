/*
 * Holds the list of configured card readers that a collection property editor works on, and
 * defines the action-list properties every reader inherits. New entries start as untyped
 * DefaultReader placeholders. When the user changes a placeholder's property, PropertyValueChanged
 * swaps it for a concrete reader of the chosen ReaderType. Clone and Copy produce an edited copy
 * by cloning every item, and ControlNewValue checks that copy before it is accepted. The
 * XmlInclude list lets XmlSerializer write and read the concrete reader types stored in the object
 * list.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Tools;

#endregion

namespace ZENVEREN.ConfigEPTE.Readers
{
    /// <summary>
    /// XmlSerializer sees only the declared element type object, so each concrete reader kept in
    /// the list has to be named here to round-trip through XML.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(Bus485Reader))]
    [System.Xml.Serialization.XmlInclude(typeof(RFIDReader))]
    [System.Xml.Serialization.XmlInclude(typeof(DallasReader))]
    [System.Xml.Serialization.XmlInclude(typeof(RFIDReaderCTU232M))]
    [System.Xml.Serialization.XmlInclude(typeof(LegicReader))]
    public class ConfigReaderCollection : List<object>, ICloneable, Tools.ComponentModel.Design.ICollectionPropertyEditor
    {
        /// <summary>
        /// Adds an untyped placeholder; it becomes a real reader only after its ReaderType is set
        /// and PropertyValueChanged replaces it.
        /// </summary>
        public object AddNewItem()
        {
            DefaultReader dr = new DefaultReader();
            Add(dr);
            return dr;
        }

        public bool CanAddItem
        {
            get
            {
                return true;
            }
        }

        public bool CanRemoveItem
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Checks the items of the edited collection in order and stops at the first problem: a
        /// concrete reader whose ControlSettings throws, or a placeholder that still has no type.
        /// That exception's message is shown and false is returned, so one bad entry rejects the
        /// whole collection. Items that are neither IReader nor DefaultReader are not checked.
        /// </summary>
        public bool ControlNewValue(object newValue)
        {
            foreach (object o in ((ConfigReaderCollection)newValue))
            {
                try
                {
                    if (o is IReader)
                        ((IReader)o).ControlSettings();
                    else if (o is DefaultReader)
                        throw new Exception("Nemožno uložiť snímač bez nastaveného typu.");
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same as Clone: the editor gets a new collection whose items are cloned one by one.
        /// </summary>
        public object Copy()
        {
            return Clone();
        }

        public void DeleteItem(object item)
        {
            Remove(item);
        }

        public Icon FormIcon
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public string FormText
        {
            get
            {
                return "Nastavenia snímačov";
            }
        }

        public bool IsFormIcon
        {
            get
            {
                return false;
            }
        }

  

        #region ICloneable Members

        /// <summary>
        /// Every item must implement ICloneable, or the cast throws. The readers here clone with
        /// MemberwiseClone, so each copy is a new object but still shares reference fields such as
        /// the serial port and the timer with its original.
        /// </summary>
        public object Clone()
        {
            ConfigReaderCollection copy = new ConfigReaderCollection();
            foreach (object o in this)
            {
                copy.Add(((ICloneable)o).Clone());
            }
            return copy;
        }

        #endregion

        #region ICollectionPropertyEditor Members


        /// <summary>
        /// Only an object whose exact type is DefaultReader triggers the swap; concrete readers
        /// that edit their own properties fall through. The placeholder is removed and a freshly
        /// constructed reader is appended to the end of the list. The new reader therefore starts
        /// with its own defaults and appears after the existing readers, not in the placeholder's
        /// position.
        /// </summary>
        public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            if (o.GetType() == typeof(DefaultReader))
            {
                Remove(o);
                if (((DefaultReader)o).ReaderType == ReaderType.RFID)
                    this.Add(new RFIDReader());
                else if (((DefaultReader)o).ReaderType == ReaderType.Dallas)
                    this.Add(new DallasReader());
                else if (((DefaultReader)o).ReaderType == ReaderType.RFIDCTU232M)
                    this.Add(new RFIDReaderCTU232M());
                else if (((DefaultReader)o).ReaderType == ReaderType.RFIDLegic)
                    this.Add(new LegicReader());
                else if (((DefaultReader)o).ReaderType == ReaderType.Bus385Reader)
                    this.Add(new Bus485Reader());
            }
        }

        #endregion
    }

    /// <summary>
    /// Common base of the reader types. It holds four name lists: the tasks and activities run for
    /// a known card and for an unknown card. ReadOnly keeps the property grid from editing them
    /// directly.
    /// </summary>
    public class BaseReader : Tools.ComponentModel.Design.ExpandableObject
    {
        /// <summary>
        /// The category names start with 3a and 3b so that the property grid, which sorts
        /// categories by name, shows them after the reader's own "1." category and in this order.
        /// </summary>
        public const string CategoryActivity = "3a. Akcie pri známej karte";
        public const string CategoryActivityUnknown = "3b. Akcie pri neznámej karte";
        private string tasks;
        private string activities;
        private string tasksUnknown;
        private string activitiesUnknown;
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryActivity)]
        [Tools.ComponentModel.Design.OrderProperty(30)]
        [System.ComponentModel.Description("Zoznam názvov úloh, ktoré DataReader spustí. Jednotlivé názvy oddeľte bodkočiarkou alebo čiarkou.")]
        [System.ComponentModel.DisplayName("Zoznam úloh")]
        public string Tasks
        {
            get { return this.tasks; }
            set { this.tasks = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryActivity)]
        [Tools.ComponentModel.Design.OrderProperty(50)]
        [System.ComponentModel.Description("Zoznam názvov aktivít, ktoré DataReader spustí. Jednotlivé názvy oddeľte bodkočiarkou alebo čiarkou.")]
        [System.ComponentModel.DisplayName("Zoznam aktivít")]
        public string Activities
        {
            get { return this.activities; }
            set { this.activities = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryActivityUnknown)]
        [Tools.ComponentModel.Design.OrderProperty(30)]
        [System.ComponentModel.Description("Zoznam názvov úloh, ktoré DataReader spustí. Jednotlivé názvy oddeľte bodkočiarkou alebo čiarkou.")]
        [System.ComponentModel.DisplayName("Zoznam úloh")]
        public string TasksUnknown
        {
            get { return this.tasksUnknown; }
            set { this.tasksUnknown = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category(CategoryActivityUnknown)]
        [Tools.ComponentModel.Design.OrderProperty(50)]
        [System.ComponentModel.Description("Zoznam názvov aktivít, ktoré DataReader spustí. Jednotlivé názvy oddeľte bodkočiarkou alebo čiarkou.")]
        [System.ComponentModel.DisplayName("Zoznam aktivít")]
        public string ActivitiesUnknown
        {
            get { return this.activitiesUnknown; }
            set { this.activitiesUnknown = value; }
        }
    }
}
