/*
 * Supplies property-grid type information for a type. The provider captures the type's current
 * provider as its base, and each GetTypeDescriptor call returns a descriptor that forwards the
 * base metadata but builds its own property list, one DefaultPropertyDescriptor per public
 * property, bound to the requested instance. Built lists are cached on the provider, which the
 * descriptors share, for one instance at a time. The nested converters turn property values into
 * grid text and drop-down lists. The lists come from a DynamicAttributeManager reached through
 * IDynamicAttributeManager on the edited instance, or, for ListPropertyConvertor, from a declared
 * ListPropertyAttribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace Tools.ComponentModel.Design
{
	/// <summary>
	/// Provides custom type information for a type. Every property of the type is exposed
	/// through a DefaultPropertyDescriptor.
	/// </summary>
	[Serializable]
	public  class ExpandablePropertiesTypeDescriptionProvider : TypeDescriptionProvider
	{
	    /// <summary>
	    /// Provider that was current for the type when this one was constructed; every descriptor
	    /// handed out wraps the base descriptor it returns.
	    /// </summary>
	    private TypeDescriptionProvider _baseProvider;
	    /// <summary>
	    /// Unfiltered property list for _cacheInstance; cleared whenever a different instance is
	    /// described.
	    /// </summary>
	    private PropertyDescriptorCollection _propCache;
	    /// <summary>
	    /// Property and filter caches live on the provider, not on the descriptor, and hold one
	    /// property collection and one filtered result for the instance in _cacheInstance.
	    /// </summary>
	    private FilterCache _filterCache;
	    /// <summary>
	    /// The instance both caches were built for, compared by reference; null is a valid key when
	    /// no instance is given.
	    /// </summary>
	    private object _cacheInstance;

		/// <summary>
		/// Contructor
		/// </summary>
		/// <param name="t">Type whose current type description provider is used as the base provider.</param>
	    public ExpandablePropertiesTypeDescriptionProvider(Type t) 
	    {
	        _baseProvider = TypeDescriptor.GetProvider(t);
	    }

		/// <summary>
		/// Gets the custom type information to use as a type description for objectType.
		/// </summary>
		/// <param name="objectType">The type of object for which to retrieve the type information.</param>
		/// <param name="instance">An instance of the type. May be null.</param>
	    public override ICustomTypeDescriptor GetTypeDescriptor(
	        Type objectType, object instance) 
	    {
	        return new ExpandablePropertiesTypeDescriptor(
	            this,
	            _baseProvider.GetTypeDescriptor(objectType, instance), objectType, instance);
	    }

			
		/// <summary>
		/// The last filtered property list, together with the attribute filter that produced it.
		/// </summary>
		private class FilterCache 
		{
	        public Attribute[] Attributes;
	        public PropertyDescriptorCollection FilteredProperties;

		/// <summary>
		/// A hit needs the same number of attributes, matching pairwise in the same order via
		/// Attribute.Match; a filter of {A, B} misses a cache built for {B, A}, and a null filter
		/// or an empty cache never hits.
		/// </summary>
		public bool IsValid(Attribute[] other) 
		{
	            if (other == null || Attributes == null) {
	                return false;
	            }
	            if (Attributes.Length != other.Length) {
	                return false;
	            }
	            for (int i = 0; i < other.Length; i++) {
	                if (!Attributes[i].Match(other[i])) {
	                    return false;
	                }
	            }
	            return true;
	        }
	    }

	    /// <summary>
	    /// Converter that offers a fixed drop-down taken from a ListPropertyAttribute; the
	    /// conversion overrides pass straight to ListBindingConverter.
	    /// </summary>
	    internal class ListPropertyConvertor : ListBindingConverter
	    {
	        
	        PropertyInfo propertyInfo = null;
	        object instance = null;
	        public ListPropertyConvertor(object instance, PropertyInfo propertyInfo)
	        {
	            this.propertyInfo = propertyInfo;
	            this.instance = instance;
	           
	        }

	        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, IDictionary propertyValues)
	        {
	            return base.CreateInstance(context, propertyValues);
	        }

	        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
	        {
	            return base.ConvertTo(context, culture, value, destinationType);
	        }

	        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
	        {          
	            return base.CanConvertFrom(context, sourceType);
	        }

	        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
	        {           
	            return base.CanConvertTo(context, destinationType);
	        }

	        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
	        {	            
	            return base.ConvertFrom(context, culture, value);
	        }

	        /// <summary>
	        /// Finds the item of the ListBindableAttribute list whose ToString() hash equals the
	        /// given code; the instance must implement IDynamicAttributeManager and the stored
	        /// value must be a List&lt;ExpandableComboBoxItem&gt;, or the casts throw.
	        /// </summary>
	        public object GetListObject(int hasCode)
	        {
	            if (!IsListAttribute()) return null;

	            IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
	            object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo);
	            List<ExpandableComboBoxItem> elist = (List<ExpandableComboBoxItem>)o;

	            foreach (ExpandableComboBoxItem item in elist)
	            {
	                if (item.ToString().GetHashCode() == hasCode) return item;
	            }

	            return null;	        
	        }

	        private bool IsListAttribute()
	        {
	            return true;
	        }     

	        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
	        {
	            return true;
	        }

	        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
	        {
	            return true;
	        }

	        /// <summary>
	        /// A dynamic ListPropertyAttribute recorded for this property takes precedence over a
	        /// declared one, and a dynamic value of another type throws. A recorded null leaves no
	        /// list and the declared attribute is not consulted. With ShowDefaultValue true,
	        /// DefalutValue "none" and Objects {"a","b"}, the values are none, a, b in that order.
	        /// </summary>
	        public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
	        {            
	            ListPropertyAttribute lpa = null;

	            IDynamicAttributeManager iDyn = instance as IDynamicAttributeManager;

	            if (iDyn != null && iDyn.DynamicAttributeManager.IsAttribute(DynamicAttributeType.ListPropertyAttribute, propertyInfo))
	            {
	                object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListPropertyAttribute, propertyInfo);
	                if (o != null && ! (o is ListPropertyAttribute))
	                {
	                    throw new Exception("Nesprávny dátový typ zoznamu.", new Exception("Dynamicky atribut ListPropertyAttribute, očakáva ako hodnotu objekt typu ListPropertyAttribute a nie " + o.GetType()+"."));
	                }
	                else if (o is ListPropertyAttribute)
	                {
	                    lpa = o as ListPropertyAttribute;
	                }
	            }
	            else
	            {
	                // Declared attributes are searched including inherited ones, and only the
	                // first one found is used.
	                object[] col = propertyInfo.GetCustomAttributes(typeof(ListPropertyAttribute), true);
	                if (col != null && col.Length > 0 && col[0] is ListPropertyAttribute)
	                {
	                    lpa = col[0] as ListPropertyAttribute;
	                   
	                }
	            }
	            if (lpa != null)
	            {
	                List<object> v = new List<object>();
	                if (lpa.ShowDefaultValue)
	                {
	                    v.Add(lpa.DefalutValue);
	                }
	                v.AddRange(lpa.Objects);
	                return new  StandardValuesCollection(v);
	            }

	            // Without any ListPropertyAttribute the base converter's standard values are used.
	            return base.GetStandardValues(context);
	        }
	    }

	    /// <summary>
	    /// Converter for properties whose drop-down comes from a ListBindableAttribute list stored
	    /// in the instance's DynamicAttributeManager; it also formats reference-type values as
	    /// short grid text.
	    /// </summary>
	    internal class ListConverter : ListBindingConverter
	    {
	        internal delegate bool BelongInCombo(object item, PropertyInfo prop);

	        PropertyInfo propertyInfo = null;
	        object instance = null;


	        public ListConverter(object instance, PropertyInfo propertyInfo)
		    {
		        this.propertyInfo = propertyInfo;
		        this.instance = instance;
	           
		    }	    

	        public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, IDictionary propertyValues)
	        {
	            return base.CreateInstance(context, propertyValues);
	        }

	        /// <summary>
	        /// Branch order matters: the declared property type is tested first, then the runtime
	        /// value, then whether the declared type is a class. For an ExpandableObject-derived
	        /// property, null passes through, list-bound or combo-item types show ToString(), a
	        /// string passes as is, and anything else shows ExpandableString. Other class-typed
	        /// properties show (...), or an empty string for null, and value types fall through to
	        /// the base conversion.
	        /// </summary>
	        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
	        {	            
	            Type[] interfaceTypes = propertyInfo.PropertyType.GetInterfaces();

                if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableObject)))
                {              
                    
                    if (value == null) return value;
                    if (IsListAttribute() || propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return value.ToString();
                    if (value.GetType() == typeof(string)) return value;

                    return ((ExpandableObject)value).ExpandableString;
                    
                }
                else if(value is ICollectionPropertyEditorEx)
                {
                    return (value as ICollectionPropertyEditorEx).ExpandableString;
                }
                else if (propertyInfo.PropertyType.IsClass)
                {
                    if (value != null) return "(...)";
                    else return "";
                }

	            return base.ConvertTo(context, culture, value, destinationType);
	        }

	        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
	        {	           
	            // A list-bound property accepts any source type, because ConvertFrom looks the
	            // value up in the list by hash.
	            if (IsListAttribute()) return true;
	            return base.CanConvertFrom(context, sourceType);
	        }

	        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
	        {	           
	            return base.CanConvertTo(context, destinationType);
	        }

	        /// <summary>
	        /// The edited value, normally the text picked in the drop-down, is matched against each
	        /// list item's ToString() hash, so picking "Red" returns the item whose ToString() is
	        /// "Red". The base conversion runs only when no item matches, and value must be
	        /// non-null because GetHashCode is called on it.
	        /// </summary>
	        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
	        {	           
	            object o = GetListObject(value.GetHashCode());

	            if (o == null)
	                o = base.ConvertFrom(context, culture, value);

	            return o;
	        }

	        /// <summary>
	        /// Null when the property is not list-bound; otherwise the first list item whose
	        /// ToString() hash equals the code, or null.
	        /// </summary>
	        public object GetListObject(int hasCode)
	        {
	            if (!IsListAttribute()) return null;

	            IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
	            object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo);
	            List<ExpandableComboBoxItem> elist = (List<ExpandableComboBoxItem>)o;

	            foreach (ExpandableComboBoxItem item in elist)
	            {
	                if (item.ToString().GetHashCode() == hasCode) return item;
	            }

	            return null;	        
	        }

	        /// <summary>
	        /// True only when the instance implements an interface named IDynamicAttributeManager,
	        /// looked up by name, its manager is non-null, and the manager has a
	        /// ListBindableAttribute entry for this property.
	        /// </summary>
	        private bool IsListAttribute()
	        {
	            if (instance == null) return false;

	            if (instance.GetType().GetInterface("IDynamicAttributeManager") != null)
	            {
	                IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
	                if (iDyn.DynamicAttributeManager == null) return false;

                    if (iDyn.DynamicAttributeManager.IsAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo)) return true;

	                
	            }
	            return false;
	        }     

	        /// <summary>
	        /// A drop-down is offered for combo-item property types and for list-bound properties;
	        /// Exclusive below gives the same answer, so the grid limits input to the listed
	        /// values.
	        /// </summary>
	        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
	        {
	            if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return true;
	            if (IsListAttribute()) return true;
	           
	            return false;
	        }

	        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
	        {
	            if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return true;
	            if (IsListAttribute()) return true;
	          
	            return false;
	            
	        }

	        /// <summary>
	        /// The stored ListBindableAttribute value must be a List&lt;ExpandableComboBoxItem&gt;;
	        /// a combo-item type with no list binding gets the base converter's values.
	        /// </summary>
	        public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
	        {
	            if (IsListAttribute())
	            {
	                IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
	                object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo);
	                List<ExpandableComboBoxItem> elist = (List<ExpandableComboBoxItem>)o;

	                return new StandardValuesCollection(elist);
	            }

	            return base.GetStandardValues(context);
	        }
	    }

        /// <summary>
        /// Same list and text handling as ListConverter, but built on ExpandableObjectConverter, so
        /// the property also keeps that base class's expandable behaviour in the grid.
        /// </summary>
        internal class ExpandableConverter : ExpandableObjectConverter
        {
            internal delegate bool BelongInCombo(object item, PropertyInfo prop);

            PropertyInfo propertyInfo = null;
            object instance = null;


            public ExpandableConverter(object instance, PropertyInfo propertyInfo)
            {
                this.propertyInfo = propertyInfo;
                this.instance = instance;
                
            }

            public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, IDictionary propertyValues)
            {
                return base.CreateInstance(context, propertyValues);
            }

            /// <summary>
            /// Same branch order as ListConverter.ConvertTo: declared ExpandableObject type first,
            /// then a collection-editor value, then any other class type, and value types go to the
            /// base conversion.
            /// </summary>
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                Type[] interfaceTypes = propertyInfo.PropertyType.GetInterfaces();

                if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableObject)))
                {              
                    
                    if (value == null) return value;
                    if (IsListAttribute() || propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return value.ToString();
                    if (value.GetType() == typeof(string)) return value;

                    return ((ExpandableObject)value).ExpandableString;
                    
                }
                else if(value is ICollectionPropertyEditorEx)
                {
                    return (value as ICollectionPropertyEditorEx).ExpandableString;
                }
                else if (propertyInfo.PropertyType.IsClass)
                {
                    if (value != null) return "(...)";
                    else return "";
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
            {	        
                if (IsListAttribute()) return true;

                return base.CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
            {	           

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Same hash lookup as ListConverter.ConvertFrom, falling back to the expandable base
            /// conversion; value must be non-null.
            /// </summary>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {	           
                object o = GetListObject(value.GetHashCode());
                if (o == null)
                    o = base.ConvertFrom(context, culture, value);

                return o;
            }

            public object GetListObject(int hasCode)
            {
                if (!IsListAttribute()) return null;

                IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
                object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo);
                List<ExpandableComboBoxItem> elist = (List<ExpandableComboBoxItem>)o;

                foreach (ExpandableComboBoxItem item in elist)
                {
                    if (item.ToString().GetHashCode() == hasCode) return item;
                }

                return null;	        
            }

            /// <summary>
            /// List-bound only when the instance exposes a non-null manager through
            /// IDynamicAttributeManager and that manager has a ListBindableAttribute entry for this
            /// property.
            /// </summary>
            private bool IsListAttribute()
            {
                if (instance == null) return false;

                if (instance.GetType().GetInterface("IDynamicAttributeManager") != null)
                {
                    IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
                    if (iDyn.DynamicAttributeManager == null) return false;

                    if (iDyn.DynamicAttributeManager.IsAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo)) return true;

                }

                return false;
            }      

            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {     
                if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return true;
                if (IsListAttribute()) return true;               
                return false;
            }

            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (propertyInfo.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem))) return true;
                if (IsListAttribute()) return true;

                return false;
                
            }

            /// <summary>
            /// Returns the stored list as is for list-bound properties; everything else gets the
            /// base converter's values.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (IsListAttribute())
                {
                    IDynamicAttributeManager iDyn = (IDynamicAttributeManager)instance;
                    object o = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListBindableAttribute, propertyInfo);
                    List<ExpandableComboBoxItem> elist = (List<ExpandableComboBoxItem>)o;

                    return new StandardValuesCollection(elist);
                }
               
                return base.GetStandardValues(context);
            }
        }

	    /// <summary>
	    /// Created for each GetTypeDescriptor call; it holds only the instance, the type and the
	    /// provider, and keeps its property lists in the provider's caches.
	    /// </summary>
	    private class ExpandablePropertiesTypeDescriptor 
			: CustomTypeDescriptor 
	    {
	        object instance;
	        Type _objectType;
	        ExpandablePropertiesTypeDescriptionProvider _provider;

			public ExpandablePropertiesTypeDescriptor(
	            ExpandablePropertiesTypeDescriptionProvider provider,
	            ICustomTypeDescriptor descriptor,
	            Type objectType,
	            object instance) 
				: base(descriptor) 
	        {
	            // All three are required; only the instance may be null.
	            if (provider == null) {
	                throw new ArgumentNullException("provider");
	            }
	            if (descriptor == null) {
	                throw new ArgumentNullException("descriptor");
	            }
	            if (objectType == null) {
	                throw new ArgumentNullException("objectType");
	            }
	            this.instance = instance;
	            _objectType = objectType;
	            _provider = provider;
	        }

	        public override PropertyDescriptorCollection GetProperties()
	        {
	            return GetProperties((Attribute[])null);
	        }

	        public override PropertyDescriptorCollection
	        	GetProperties(Attribute[] attributes)
	        {
	            // An empty attribute array counts as no filter, so it reads and fills the
	            // unfiltered cache.
	            bool filtering = ((attributes != null) && (attributes.Length > 0));
	            FilterCache filterCache = _provider._filterCache;
	            PropertyDescriptorCollection properties = _provider._propCache;

	            // A cached result is returned only when it was built for this same instance,
	            // since the descriptors inside remain bound to the instance they were created for.
	            if (!object.ReferenceEquals(_provider._cacheInstance, instance)) {
	                // Both caches are cleared together, so they never belong to different
	                // instances; describing A, then B, then A again builds the list three times.
	                filterCache = null;
	                properties = null;
	                _provider._filterCache = null;
	                _provider._propCache = null;
	                _provider._cacheInstance = instance;
	            }

	            // Only the most recent filter is remembered, and a different filter rebuilds and
	            // replaces it.
	            if (filtering &&
	                (filterCache != null) && filterCache.IsValid(attributes)) {
	                return filterCache.FilteredProperties;
	            }

	            if ((filtering == false) && (properties != null)) {
	                return properties;
	            }

	            properties = new PropertyDescriptorCollection(null);
	            PropertyDescriptor prop;
	            // Every public property of the described type, not of the instance's runtime type,
	            // gets a descriptor bound to the instance; under a filter a property is kept only
	            // when its attributes contain every requested attribute.
	            foreach (PropertyInfo info in _objectType.GetProperties())
	            {
	                PropertyInfo[] objPropTypes = info.PropertyType.GetProperties();

	                
	                prop = null;
	                prop = new DefaultPropertyDescriptor(info, instance);

	                if (!filtering || prop.Attributes.Contains(attributes)) {
	                    properties.Add(prop);
	                }
	            }

	            // The result goes into exactly one cache, so a filtered build never replaces the
	            // unfiltered list, and the reverse also holds.
	            if (filtering) {
	                filterCache = new FilterCache();
	                filterCache.FilteredProperties = properties;
	                filterCache.Attributes = attributes;
	                _provider._filterCache = filterCache;
	            } else {
	                _provider._propCache = properties;
	            }
	            return properties;
	        }
	    }
	}
}
