using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Class represents general connection of interest property for proprety grid. Property and object, which
    /// contains this property is given into constructor.
    /// </summary>
    internal class DefaultPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// hlndaná property
        /// </summary>
        private PropertyInfo prop;
        /// <summary>
        /// objekt vlastniaci tuto property
        /// </summary>
        private object instance;
        /// <summary>
        /// create back converter od converter
        /// </summary>
        private TypeConverter conv;

        /// <summary>
        /// Returns PropertyInfo to object property
        /// </summary>
        public PropertyInfo Prop
        {
            get { return prop; }
        }

        /// <summary>
        /// povinna metoda na prekreslie objektu, ak by sa nahodou properyGrid nerefreshoval automaticky
        /// </summary>
        /// <param name="component"></param>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Povinna metoda, ktora hovori o mozonsti resetovania hodnoty properyGrida na default value
        ///  takmer stale vracia false
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Povína metoda, akú hodnotu vracia pre serializiranie, akurat, boola pozera na XMLAtribute, preto som ju musel prepisat.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override bool ShouldSerializeValue(object component)
        {
            return !EqualDefaultValue(component);
        }

        /// <summary>
        /// Returns Type of component, containing the property.
        /// </summary>
        public override Type ComponentType
        {
            get { return prop.DeclaringType; }
        }

        /// <summary>
        /// Type of property
        /// </summary>
        public override Type PropertyType
        {
            get { return prop.PropertyType; }
        }

        /// <summary>
        /// xml property and instance of its parent
        /// 12.04.2013 instance not nullable
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="instance"></param>
        public DefaultPropertyDescriptor(PropertyInfo prop, object instance)
            : base(prop.Name, (Attribute[])prop.GetCustomAttributes(typeof(Attribute), true))
        {
            this.instance = instance;
            this.prop = prop;
        }

        /// <summary>
        /// Returns property value
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override object GetValue(object component)
        {
            if (component == null)
                return null;
            return prop.GetValue(component, null);
        }

        /// <summary>
        /// Sets property objectRule
        /// </summary>
        /// <param name="component"></param>
        /// <param name="value"></param>
        public override void SetValue(object component, object value)
        {
#if !COMPACTFRAMEWORK
            //05062013 pri DisplayZOverrideAttribute a CommandVariablesAttribute Objecti sa musia vyhladaj na osnove ich kluca. Na nasoledujuce
            //ciskanie hodnoty nastane chyba v nasledujucej podmienke. 
            //Value method hode exception:
            //at System.RuntimeType.CheckValue(Object value, Binder binder, CultureInfo culture, BindingFlags invokeAttr)
            //So pozrie do dyncamicAttributes, dostane hodnotu, v tomot pripade instanciu k DisplayZOverrideAttribute a porovna
            //Objacty v ListPropertyAttribut(e.g.:DisplayZOverrideAttribute) s objektom ktory treba nastavit
            if (component is IDynamicAttributeManager)
                    if ((component as IDynamicAttributeManager).DynamicAttributeManager.IsAttribute(DynamicAttributeType.ListPropertyAttribute, prop))
                    {
                        ListPropertyAttribute listPropertyAttribute = (component as IDynamicAttributeManager).DynamicAttributeManager.GetAttribute(DynamicAttributeType.ListPropertyAttribute, prop) as ListPropertyAttribute;
                        if (listPropertyAttribute != null && listPropertyAttribute.Objects != null && value != null)
                            foreach (object obj in listPropertyAttribute.Objects)
                                //porovna Ds objecty v ListPropertyAttributy
                                if (obj.ToString() == value.ToString())
                                { value= obj; break; }
                    }
#endif

            //if value is not the same as Property -> convert value
            if (value != null && !prop.PropertyType.IsInstanceOfType(value))
            {
                try
                {
                    value = Convert.ChangeType(value, prop.PropertyType);
                }
                catch (Exception)
                { }
            }
            if (value == null || prop.PropertyType.IsInstanceOfType(value))
            {
                prop.SetValue(component, value, null);
                OnValueChanged(component, EventArgs.Empty);
            }
            if (instance != null && instance.GetType().GetInterface("IDynamicAttributeManager") != null)
            {
                ((IDynamicAttributeManager)instance).Refresh();
                if (((IDynamicAttributeManager)instance).PropertyGrid != null)
                    ((IDynamicAttributeManager)instance).PropertyGrid.Refresh();
            }
        }

        /// <summary>
        /// Get ContextMenu of property
        /// </summary>
        public ContextMenu ContextMenu
        {
            get
            { 
                object contextMenu=GetDynamicAttributeValue(DynamicAttributeType.ContextMenuAttribute);
                if (contextMenu == null)
                    return null;
                return (ContextMenu)contextMenu;
            }
        }

        /// <summary>
        /// Vrati true ak je value rovnaka pre komponent ako je DefaultValue
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public bool EqualDefaultValue(object component)
        {
            if (!ExistDefaultValue)
                return true;
            object dest = GetValue(component);
            bool ret = dest != null && dest.GetHashCode() == DefaultValue.GetHashCode();
            ret = object.Equals(dest, DefaultValue);
            if (dest is IDynamicAttributeManager)
                ret = ((dest as IDynamicAttributeManager).DynamicAttributeManager.AreAllPropertyEqualDefaultValue(dest));
            return ret;
        }

        /// <summary>
        /// Pokial je hodnota pripadna defaulte hodnota (e.g. <see cref="DefaultValueAttribute"/>) je nesta, potom je true, inac false.
        /// </summary>
        public bool ExistDefaultValue
        {
            get
            {
                object defVal = GetDynamicAttributeValue(DynamicAttributeType.DefaultValueAttribute);
                if (defVal == null)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Podla atributu vrati Default Value, vracia object preto, pretože husto budú DefaultValue
        /// nejaké enumy, takže nebudu tráviť examplevtorické skracovianie kódu pretypovanim.
        /// </summary>
        public object DefaultValue
        {
            get
            {
                object defVal = GetDynamicAttributeValue(DynamicAttributeType.DefaultValueAttribute);
                if (defVal == null)
                    return null;
                return defVal;
            }
        }

        /// <summary>
        /// Returns property name if name is not defined by attribute
        /// </summary>
        public override string DisplayName
        {
            get
            {
                object displayName = GetDynamicAttributeValue(DynamicAttributeType.DisplayNameAttribute);
                if (displayName == null)
                    return base.DisplayName;
                return (string)displayName;
            }
        }

        /// <summary>
        /// Returns if property should be displayed
        /// </summary>
        public override bool IsBrowsable
        {
            get
            {
                object browsable = GetDynamicAttributeValue(DynamicAttributeType.BrowsableAttribute);
                if (browsable == null)
                    return base.IsBrowsable;
                return (bool)browsable;
            }
        }

        /// <summary>
        /// Return property description, if not definen by attribute. In this case class description is returned
        /// </summary>
        public override string Description
        {
            get
            {
                object description = GetDynamicAttributeValue(DynamicAttributeType.DescriptionAttribute);
                if (description == null)
                    return base.Description;
                return (string)description;
            }
        }

        /// <summary>
        /// Get category of property.
        /// </summary>
        public override string Category
        {
            get
            {
                object category = GetDynamicAttributeValue(DynamicAttributeType.CategoryAttribute);
                if (category == null)
                    return base.Category;
                return (string)category;
            }
        }

        /// <summary>
        /// Pokial nemá set metodu a nemá readonly atribut, vrati true<br/>
        /// Vracia ak nie je nastaveny set a ma nastaveny ReadOnly atribut
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                if (Prop.GetSetMethod() == null)
                    return true;
                object readOnly = GetDynamicAttributeValue(DynamicAttributeType.ReadOnlyAttribute);
                if (readOnly == null)
                    return false;
                return (bool)readOnly;
            }
        }

        /// <summary>
        /// Pokial je inteface IDynamicAttributeManager vrati IDynamicAttribute<br/>
        /// ak nie vrati null
        /// </summary>
        /// <param name="attributeType"></param>
        /// <returns></returns>
        private object GetDynamicAttributeValue(DynamicAttributeType attributeType)
        {
            if (instance != null)
            {
                MemberInfo[] manager = instance.GetType().GetMember("DynamicAttributeManager");
                if (manager.Length > 0)
                {
                    DynamicAttributeManager dynamicAttributeManager = ((IDynamicAttributeManager)instance).DynamicAttributeManager;
                    if (dynamicAttributeManager == null)
                        return null;
                    if (dynamicAttributeManager.IsAttribute(attributeType, prop))
                        return dynamicAttributeManager.GetAttribute(attributeType, prop);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns hash code for property.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return prop.GetHashCode();
        }

        /// <summary>
        /// Compares two properties.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            DefaultPropertyDescriptor descriptor = obj as DefaultPropertyDescriptor;
            return descriptor != null && descriptor.prop.Equals(prop);
        }

        /// <summary>
        /// Convertor - pokial je entita typu <see cref="ExpandableComboBoxItem"/>, p.properties, ktoré odkazujú
        /// na tento typ vykresľujú droplist rovnako, akby bola nastavena p.property ako parameter<br/>
        /// inac sa pouzije konventer ktory uvedena existujuca base com tabulka<br/>
        /// http://www.codeproject.com/KB/cs/UiTypeEditor.aspx
        /// </summary>
        public override TypeConverter Converter
        {
            get
            {
                if (conv == null)
                {                
                    bool expandableTypeCollection = false;
                    if (Prop.PropertyType.IsSubclassOf(typeof(ExpandableComboBoxItem)))
                        expandableTypeCollection = true;
                    if (Prop.PropertyType.IsSubclassOf(typeof(Enum)))                    
                        conv = new EnumTypeConverter(prop, instance);                    
                    else if (Prop.GetCustomAttributes(typeof(ListPropertyAttribute), true) != null && Prop.GetCustomAttributes(typeof(ListPropertyAttribute), true).Length>0 && Prop.GetCustomAttributes(typeof(ListPropertyAttribute), true)[0]!=null || 
                        instance is IDynamicAttributeManager && (instance as IDynamicAttributeManager).DynamicAttributeManager.IsAttribute(DynamicAttributeType.ListPropertyAttribute, Prop))
                    {
                        //List se musi krestit pred EditorTypeName = "ICollectionPropertyEditor"
                        //converts property an optional properties fields: PropertyLeftImageName, PropertyRightImageName
                        conv = new ExpandablePropertiesTypeDescriptionProvider.ListPropertyConvertor(instance, Prop);                        
                        return conv;
                    }
                    else if (Prop.PropertyType.GetInterface("ICollectionPropertyEditor") != null ||
                        Prop.GetCustomAttributes(typeof(EditorAttribute), true) != null && Prop.GetCustomAttributes(typeof(EditorAttribute), true).Length > 0 && Prop.GetCustomAttributes(typeof(EditorAttribute), true)[0] != null &&
                        ((EditorAttribute)Prop.GetCustomAttributes(typeof(EditorAttribute), true)[0]).EditorTypeName == typeof(UICollectionEditor).AssemblyQualifiedName)
                    //pokial je to kolekcia Musi sa proverit, pred PropertyType == typeof(bool), pretože chcem prekresliť aj list type enum and bool
                    {
                        
                        conv = new UICollectionConverter();                        
                    }
                    else if (prop.PropertyType == typeof(PasswordValue) || prop.PropertyType.IsSubclassOf(typeof(PasswordValue)))
                    {
                        conv = new UIPasswordConverter();
                    }
                    else if (prop.PropertyType == typeof(bool))
                    {
                        conv = new BooleanTypeConverter(prop, instance);
                    }
                    else if (instance != null && instance.GetType().IsSubclassOf(typeof(ExpandableObject)) && !((ExpandableObject)instance).Expandable)
                    {
                        conv = base.Converter;
                    }
                    else if (base.Converter.GetType() != typeof(TypeConverter))
                        conv = base.Converter;
                    else if (expandableTypeCollection)                            
                            conv = new ExpandablePropertiesTypeDescriptionProvider.ListConverter(instance, Prop);
                    else
                        conv = new ExpandablePropertiesTypeDescriptionProvider.ExpandableConverter(instance, Prop);
                }
                return conv;
            }
        }
    }
}
