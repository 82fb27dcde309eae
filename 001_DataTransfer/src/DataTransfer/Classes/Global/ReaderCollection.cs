/*
 * Keeps a device's readers and the per-reader settings edited in a property grid. ReaderCollection
 * finds readers by identificator, resolves a record's direction from them, and fulfils the
 * collection editor contract so existing readers can be edited but none added or removed. Reader
 * holds one reader's state. Its Refresh marks Active, Text and Direction read-only in the grid
 * depending on activeIsReadOnly and Active, and the Active and ActiveIsReadOnly setters call it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;
using System.Windows.Forms;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Devices.Bus485;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace DataTransfer.Classes.Global
{
    [XmlInclude(typeof(Bus485Device))]
    [Serializable]
    public class ReaderCollection : List<Reader>, ICollectionPropertyEditor, ICloneable
    {
        /// <summary>
        /// Returns the item so a caller can add it and keep a reference in one expression.
        /// </summary>
        public Reader Add(Reader item)
        {
            base.Add(item);
            return item;
        }

        /// <summary>
        /// Compares identificators by their ToString text, so a boxed int 3 finds a reader whose
        /// identificator is the string "3". The first match wins, and a null identificator gives
        /// null.
        /// </summary>
        public Reader GetReader(object identificator)
        {
            if (identificator == null)
                return null;

            foreach (Reader r in this)
            {
                if (r.Identificator.ToString() == identificator.ToString())
                    return r;
            }

            return null;
        }

        /// <summary>
        /// Vráti smer daným prenosu.
        /// </summary>
        public Direction GetDirection(Record rec)
        {
            // Into and OutOf on the record are kept as they are. Only Undefined is resolved, from
            // the reader whose identificator matches FunctionNo, and any reader direction other
            // than Into becomes OutOf. A record with no matching reader, or with any other
            // direction value, throws and stops the read.
            if (rec.Direction == Direction.Into)
                return Direction.Into;
            else
                if (rec.Direction == Direction.OutOf)
                    return Direction.OutOf;
                else
                    if (rec.Direction == Direction.Undefined)
                    {
                        Reader r = GetReader(rec.FunctionNo);
                        if (r == null)
                            throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                        else
                            if (r.Direction == Direction.Into)
                                return Direction.Into;
                            else
                                return Direction.OutOf;
                    }
                    else
                        throw new Exception("Použitý smer snímania nie je podporovaný.");
        }

        #region ICollectionPropertyEditor Members

        public string FormText
        {
            get
            {
                return "Nastavenie tlačidiel";
            }
        }

        public Icon FormIcon
        {
            get { return null; }
        }

        public bool IsFormIcon
        {
            get
            {
                return false;
            }
        }

        #endregion

        
        #region ICloneable Members

        /// <summary>
        /// Each Reader is copied with Reader.Copy, so the new list holds separate Reader objects,
        /// though the identificator objects and attribute managers inside them are still shared.
        /// Clone does the same.
        /// </summary>
        public object Copy()
        {   
            ReaderCollection rc = new ReaderCollection();
            foreach (Reader r in this)
            {
                rc.Add(r.Copy());
            }
            return rc;
        }

        /// <summary>
        /// Order matters: items are compared position by position with Reader.Equals, and a null
        /// item at any position on either side makes the lists unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // For null, base Equals is a reference comparison and so returns false.
            if (obj == null)
                return base.Equals(obj);

            ReaderCollection rc = (ReaderCollection)obj;
            if (this.Count != rc.Count)
                return false;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] != null || rc != null )
                {
                    if (this[i] != null && rc[i] != null)
                    {
                        if (!this[i].Equals(rc[i]))
                            return false;
                    }
                    else
                        return false;
                }
            }
            return true;
        }

        public object Clone()
        {
            ReaderCollection rc = new ReaderCollection();
            foreach (Reader r in this)
            {
                rc.Add(r.Copy());
            }
            return rc;
        }

        #endregion

        #region ICollectionPropertyEditor Members


        /// <summary>
        /// Replaces the contents with the readers of the edited collection itself, not copies, so
        /// both lists then hold the same Reader objects. The new value is always accepted.
        /// </summary>
        public bool ControlNewValue(object newValue)
        {
            ReaderCollection rc = (ReaderCollection)newValue ;
            this.Clear();
            this.AddRange(rc);
            return true;
        }

        /// <summary>
        /// Together with the throwing AddNewItem and DeleteItem, this limits the editor to changing
        /// existing readers.
        /// </summary>
        public bool CanAddItem
        {
            get
            {
                return false;
            }
        }

        public bool CanRemoveItem
        {
            get
            {
                return false;
            }
        }

        public object AddNewItem()
        {
            throw new Exception("Pridávanie nového relé nie je povolené.");
        }

        public void DeleteItem(object item)
        {
            throw new Exception("Odstránenie relé nie je povolené.");
        }

        #endregion

        #region ICollectionPropertyEditor Members


        /// <summary>
        /// Property edits need no action at the collection level, so this returns at once.
        /// </summary>
        public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            return ;
        }

        #endregion
    }

    [XmlInclude(typeof(Bus485Device))]
    [Serializable]
    public class Reader : ExpandableComboBoxItem, IDynamicAttributeManager
    {
        private const string CategoryReader = "Nastavenie";

        #region atributes
        private bool activeIsReadOnly;
        private bool active;
        /// <summary>
        /// Readers default to OutOf unless a constructor sets another direction, and active and
        /// activeIsReadOnly default to false.
        /// </summary>
        private Direction direction = Direction.OutOf;
        private string text;
        private object identificator;
        private bool identifikatorReadOnly;
        private DefaultReader defaultReader;

        #endregion

        #region default ctors
        /// <summary>
        /// Uses one string for both the display text and Name. Every constructor ends with Refresh
        /// so that the grid's read-only flags match the initial Active state.
        /// </summary>
        internal Reader(object identificator, string textAndName, bool identifikatorReadOnly, DefaultReader defaultReader, Direction direction, bool active, bool activeIsReadOnly)
        {
            this.active = active;
            this.activeIsReadOnly = activeIsReadOnly;
            this.direction = direction;
            this.Name = textAndName;
            this.identificator = identificator;
            this.text = textAndName;
            this.identifikatorReadOnly = identifikatorReadOnly;
            this.defaultReader = defaultReader;
            this.Expandable = false;
            this.Refresh();
        }

        internal Reader(object identificator, string textAndName, bool identifikatorReadOnly, DefaultReader defaultReader, bool active, bool activeIsReadOnly)
            : this(identificator, textAndName, identifikatorReadOnly, defaultReader, Direction.OutOf, active, activeIsReadOnly)
        {
        }

        internal Reader(string text, object identificator, string name, bool identifikatorReadOnly, DefaultReader defaultReader, Direction direction, bool active, bool activeIsReadOnly)

        {
            this.active = active;
            this.activeIsReadOnly = activeIsReadOnly;
            this.direction = direction;
            this.Name = name;
            this.identificator = identificator;
            this.text = text;
            this.identifikatorReadOnly = identifikatorReadOnly;
            this.defaultReader = defaultReader;
            this.Expandable = false;
            this.Refresh();
        }

        /// <summary>
        /// This overload leaves direction OutOf and active false, so the reader starts inactive,
        /// with Text and Direction read-only.
        /// </summary>
        internal Reader(string text, object identificator, string name, bool identifikatorReadOnly, DefaultReader defaultReader)

        {
            this.Name = name;
            this.identificator = identificator;
            this.text = text;
            this.identifikatorReadOnly = identifikatorReadOnly;
            this.defaultReader = defaultReader;
            this.Expandable = false;
            this.Refresh();
        }

        internal Reader(string text, object identificator, string name, DefaultReader defaultReader, Direction direction)

        {
            this.direction = direction;
            this.Name = name;
            this.identificator = identificator;
            this.text = text;
            this.defaultReader = defaultReader;
            this.Expandable = false;
            this.Refresh();
        }

        internal Reader(string text, object identificator, string name, DefaultReader defaultReader)
            : this(text, identificator, name, defaultReader, Direction.OutOf)
        {
        }

        /// <summary>
        /// Leaves the identificator, Name and text unset on an inactive reader.
        /// </summary>
        internal Reader()
        {
            this.Expandable = false;
            Refresh();
        }
        #endregion

        #region property

        [Browsable(false)]
        [OrderProperty(150)]
        public bool ActiveIsReadOnly
        {
            get { return this.activeIsReadOnly; }
            set 
            {
                this.activeIsReadOnly = value;
                Refresh();
            }
        }

        [Category(CategoryReader)]
        [Browsable(true)]
        [DisplayName("Aktívny")]
        [Description("Definuje, že snímač je aktívny.")]
        [OrderProperty(110)]
        public bool Active
        {
            get { return this.active; }
            // Calling Refresh here locks or unlocks Text and Direction in the grid as Active
            // changes.
            set 
            {
                this.active = value;
                Refresh();
            }
        }

        [Browsable(true)]
        [OrderProperty(130)]
        [DisplayName("Zobrazený text")]
        [Description("Text, ktorý sa zobrazí na zariadení.")]
        [Category(CategoryReader)]
        public string Text
        {
            // An inactive reader reports empty text, but the stored text is kept and returns once
            // the reader is active again.
            get 
            {
                if (!this.active)
                    return "";

                return text; 
            }
            set { this.text = value; }
        }

        [Category(CategoryReader)]
        [Description("Smer pohybu, pri snímaní sa.")]
        [Browsable(true)]
        [DisplayName("Smer pohybu")]
        [OrderProperty(160)]
        public Direction Direction
        {
            get 
            {
                return this.direction;
            }
            set { this.direction = value; }
        }

        [Browsable(false)]
        [OrderProperty(170)]
        public object Identificator
        {
            set { this.identificator = value; }
            get { return this.identificator; }
        }

        [OrderProperty(180)]
        [Browsable(false)]
        public bool IdentifikatorReadOnly
        {
            set { this.identifikatorReadOnly = value; }
            get { return this.identifikatorReadOnly; }
        }

        /// <summary>
        /// Hides the base Name only to keep it out of the grid; it reads and writes the same base
        /// value.
        /// </summary>
        [Browsable(false)]
        [OrderProperty(120)]
        public new string Name
        {
            set { base.Name = value; }
            get { return base.Name; }
        }

        [OrderProperty(140)]
        [Browsable(false)]
        public DefaultReader DefaultReader
        {
            set { this.defaultReader = value; }
            get { return this.defaultReader; }
        }
        #endregion

        #region IDynamicAttributeManager Members
        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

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
            set
            {
                this.propertyGrid = value;
            }
            get
            {
                return this.propertyGrid;
            }
        }

        [NonSerialized]
        PropertyGrid propertyGrid;

        public void Refresh()
        {
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "Active", this.activeIsReadOnly);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "Text", !this.Active);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, this, "Direction", !this.Active);
        }

        #endregion

        /// <summary>
        /// Returns Name, so any list that shows the reader through ToString displays its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// This is a shallow copy: the identificator object and the DynamicAttributeManager and
        /// PropertyGrid references are shared with the original.
        /// </summary>
        public Reader Copy()
        {
            return (Reader)MemberwiseClone();
        }

        /// <summary>
        /// Compares the stored fields but not Name, and uses the raw text field. Two inactive
        /// readers with different text are therefore unequal, even though both Text properties
        /// return "". Identificators use object.Equals, so a boxed 3 equals 3 but not the string
        /// "3", unlike the text match in GetReader.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Reader))
                return base.Equals(obj);           

            Reader other = obj as Reader;
            if (other.active != this.active)
                return false;
            if (other.activeIsReadOnly != activeIsReadOnly)
                return false;
            if (other.defaultReader != this.defaultReader)
                return false;
            if (other.direction != this.direction)
                return false;
            if (!object.Equals(other.identificator, this.identificator))
                return false;
            if (other.identifikatorReadOnly != this.identifikatorReadOnly)
                return false;
            if (other.text != this.text)
                return false;
            
            return true;
        }
    }
}
