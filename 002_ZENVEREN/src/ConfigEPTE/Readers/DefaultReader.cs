/*
 * Holds a reader entry whose one editable value is ReaderType, shown in a property grid under
 * "Základné" and labelled "Nový snímač". DynamicAttributeManager and PropertyGrid are XmlIgnore
 * and hidden from browsing. Of the members shown, only ReaderType is therefore left to XML
 * serialization.
 */
using System;
using DataTransfer.Classes.Data;
using System.ComponentModel;
using Tools.ComponentModel.Design;
using System.Windows.Forms;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.Classes.Manager;
using System.IO.Ports;
using System.Xml.Serialization;

namespace ZENVEREN.ConfigEPTE.Readers
{
    public class DefaultReader : ExpandableObject, IDynamicAttributeManager, ICloneable
    {
        DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        private ReaderType readerType;


        #region Properties

        [DescriptionAttribute("Aky typ pripojeného snímača sa používa."),
        DisplayName("Typ snímača"),
        OrderPropertyAttribute(1),
        Category("Základné"),
        Browsable(true)]
        public ReaderType ReaderType
        {
            get { return readerType; }
            set { readerType = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public DynamicAttributeManager DynamicAttributeManager { get => dynamicAttributeManager; set => dynamicAttributeManager = value; }

        PropertyGrid propertyGrid;

        [XmlIgnore]
        [Browsable(false)]
        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
            set { propertyGrid = value; }
        }

        #endregion

        #region Methods


        public void Refresh()
        {

        }

        public override string ToString()
        {
            return "Nový snímač";
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same DynamicAttributeManager and PropertyGrid
            // references, and only readerType is copied by value.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
