using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// datová štruktúra, ktorá dokáže prijať vnorenú hierarchiu datovych štruktúr
    /// datová štruktúra, ktorá dokáže prijať vnorený list do označeného vzoru, ktorý je zaradený v property: CustomProperties<br/>
    /// pre označenie "Customer property" pouzi atribút:<br/><br/>
    /// 
    /// [OrderProperty(0)]<br/>
    /// [Category("Hierarchia")]<br/>
    /// [DisplayName("Parent hierarchy")]<br/>
    /// [Description("Parent hierarchy editting")]<br/><br/>
    /// 
    /// alebo sa odkaž na jednoduchý tip datovej status, ktorý sa dedí z <see cref="CollectionBase"/> a doplnuje sa o metódu <c>ToString</c> listu <see cref="CustomProperties"/><br/>
    /// nemal by byť zameňovaný s <see cref="EquatableListOfObjects"/> alebo podobný zoznam.
    /// </summary>
#if !COMPACTFRAMEWORK
    [Serializable]
#endif
    public abstract class ExpandableObject : IDisposable, ICustomTypeDescriptor
    {
        /// <summary>
        /// Text of non-property value.
        /// E.g:"E-mail" Du "(...)"
        /// </summary>
        private string expandableString = "(...)";

        /// <summary>
        /// vnorene properties, ktore sa dopíju pri tvorbe zoznamu
        /// </summary>
        private List<CustomProperty> customProperties = new List<CustomProperty>();

        /// <summary>
        /// Pokial je true je parametrom object, pokial je false <br/>
        /// 04062013 nechce vykreslit droplist, musi defaltne vykreÄľovat p.properties<br/>
        /// e.g:"E-mail" Du "(...)"     
        /// </summary>
        private bool expandable = true;
       
        private ExpandablePropertiesTypeDescriptionProvider _provider;
        
        /// <summary>
        /// store Origonal collection of objects - fast work - descriptor alowed only basic types
        /// </summary>
        private System.ComponentModel.PropertyDescriptorCollection globalizedProps = null;
        
        
        /// <summary>
        /// datová štruktúra, ktorá dokáže prijať vnorenú hierarchiu datovych štruktúr
        /// </summary>
        protected ExpandableObject()
        {
            _provider = new ExpandablePropertiesTypeDescriptionProvider(GetType());
            TypeDescriptor.AddProvider(_provider, this);
        }

        /// <summary>
        /// Destruktor.
        /// </summary>
        ~ExpandableObject()
        {
            Dispose(false);
        }

        /// <summary>
        /// Uvolni pamet.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Uvolni pamet.
        /// </summary>
        /// <param name="bDisposing"></param>
        protected virtual void Dispose(bool bDisposing)
        {
            if (_provider != null)
                TypeDescriptor.RemoveProvider(_provider, this);
            _provider = null;
        }

        /// <summary>
        /// Text of non-property value.
        /// E.g:"E-mail" Du "(...)"
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual string ExpandableString
        {
            get { return expandableString; }
            set { expandableString = value; }
        }

        /// <summary>
        /// vnorene properties, ktore sa dopíju pri tvorbe zoznamu<br/>
        /// to iste sa da nastavit aj pomocou atribitu implementujuceho <see cref="IDynamicAttributeManager"/>
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public List<CustomProperty> CustomProperties
        {
            get { return customProperties; }
            set { customProperties = value; }
        }

        /// <summary>
        /// Pokial je true je parametrom object, pokial je false, nechce vykreslit droplist, musi defaltne vykreÄľovat p.properties<br/>
        /// e.g="E-mail" Du "(...)"     
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool Expandable
        {
            get { return expandable; }
            set { expandable = value; }
        }

        /// <summary>
        /// Returns the type name for this object.  The default is to return null.
        /// </summary>
        /// <returns>The type name.</returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Returns the attributes for this object.  The default is to
        /// return an empty AttributeCollection.
        /// </summary>
        /// <returns>The attributes.</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Returns the name for this object.  The default is
        /// to return null.
        /// </summary>
        /// <returns>The component name.</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returns the type converter for this object.  The default
        /// is to return null.
        /// </summary>
        /// <returns>The converter.</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Returns the default event for this object.  The default
        /// is to return null.
        /// </summary>
        /// <returns>The default event.</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default property for this object.  The default
        /// is to return null.
        /// </summary>
        /// <returns>The default property.</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Returns an editor of the specified type for this object.  The
        /// default is to return null.
        /// </summary>
        /// <param name="editorBaseType">The editor type.</param>
        /// <returns>The editor.</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Returns the events for this object using the given set of attributes
        /// as a filter.  If the attributes parameter is null, all events are
        /// returned.
        /// </summary>
        /// <param name="attributes">The event attributes.</param>
        /// <returns>The events.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Returns the events for this object.
        /// </summary>
        /// <returns>The events.</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns the properties for this instance of a component.
        /// </summary>
        /// <returns>The properties.</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection originalProps = TypeDescriptor.GetProperties(this);
                globalizedProps = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor oldProp in originalProps)
                {
                    if (oldProp is DefaultPropertyDescriptor)
                    {
                        globalizedProps.Add(oldProp);
                    }
                    else
                        globalizedProps.Add(new DefaultPropertyDescriptor(oldProp.ComponentType.GetProperty(oldProp.Name), this));
                }
            }

            // Iterate through the properties of the object.
            //convert standard properties
            PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
            foreach (DefaultPropertyDescriptor oldProp in globalizedProps)
            {
                if (oldProp.IsBrowsable)
                    ret.Add(oldProp);
            }
            //convert my new properties
            if (customProperties != null)
            {
                for (int CustomPropertiesIndex = 0; CustomPropertiesIndex < customProperties.Count; CustomPropertiesIndex++)
                {
                    // Get the CustomProperty.
                    CustomProperty customProperty = customProperties[CustomPropertiesIndex];
                    if (customProperty.Prop == null)
                        // The CustomPropertyDescriptor is a wrapper around a CustomProperty as a PropertyDescriptor.
                        // It returns the values of the CustomProperty.
                        ret.Add(new CustomPropertyDescriptor(ref customProperty, attributes));
                    else
                        ret.Add(new DefaultPropertyDescriptor(customProperty.Prop, customProperty.PropOwner));
                }
            }
            return SortProperty(ret);
        }

        /// <summary>
        /// Returns the the Editable properties on this object.
        /// pozn.: vnite drzi iba vlasnost pre poslednu property, povodne som2 ho oddelil s ukladanim, znovu pouzitim objektov tak, aby bolo :<br/>
        /// "Pri prepnuti objektov sa nic neprepinalo"..."preblikovalo.
        /// </summary>
        /// <returns>The properties, these will be editable from the object.</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            if (globalizedProps == null)
            {
                PropertyDescriptorCollection originalProps = TypeDescriptor.GetProperties(this, true);
                globalizedProps = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor oldProp in originalProps)
                {
                    globalizedProps.Add(new DefaultPropertyDescriptor(DynamicAttributeManager.GetProperty(this, oldProp.Name), this));

                }
            }

            globalizedProps = SortProperty(globalizedProps);
            return globalizedProps;
        }

        /// <summary>
        /// Returns a custom type descriptor for the given instance.
        /// </summary>
        /// <param name="pd">A PropertyDescriptor for which to retrieve 
        /// the custom type descriptor.</param>
        /// <returns>A custom type descriptor for the given instance.</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Sorts properties
        /// </summary>
        /// <param name="coll"></param>
        /// <returns></returns>
        private PropertyDescriptorCollection SortProperty(PropertyDescriptorCollection coll)
        {
            PropertyDescriptorCompareCollection temp = new PropertyDescriptorCompareCollection();
            foreach (PropertyDescriptor pd in coll)
                temp.Add(pd);
            temp.Sort();
            PropertyDescriptorCollection ret = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor pd in temp)
                ret.Add(pd);
            return ret;
        }

        /// <summary>
        /// predstavuje objekt, ktory sluzi na porovnavanie propert na sortovanie.
        /// </summary>
        private class PropertyDescriptorCompareCollection : List<PropertyDescriptor>
        {
            /// <summary>
            /// Sorts the elements in the entire System.Collections.Generic.List`1 using
            /// the default comparer.
            /// </summary>
            public new void Sort()
            {
                base.Sort(new Comparison<PropertyDescriptor>(Compare));
            }

            /// <summary>
            /// Compares two properties p1, p2
            /// </summary>
            /// <param name="p1"></param>
            /// <param name="p2"></param>
            /// <returns></returns>
            public int Compare(PropertyDescriptor p1, PropertyDescriptor p2)
            {
                OrderPropertyAttribute p1Attr = p1 == null ? null : (OrderPropertyAttribute)p1.Attributes[typeof(OrderPropertyAttribute)];
                OrderPropertyAttribute p2Attr = p2 == null ? null : (OrderPropertyAttribute)p2.Attributes[typeof(OrderPropertyAttribute)];
                //order attribut:
                if (p1Attr == null)
                    p1Attr = new OrderPropertyAttribute(999);
                if (p2Attr == null)
                    p2Attr = new OrderPropertyAttribute(999);

                if (p1Attr != null && p2Attr != null)
                {
                    if (p1Attr.Order > p2Attr.Order)
                        return 1;
                    else 
                        if (p1Attr.Order < p2Attr.Order)
                            return -1;
                    return 0;
                }
                if (p1Attr != null)
                    return 1;
                if (p2Attr != null)
                    return -1;
                return 0;
            }
        }
    }
}
