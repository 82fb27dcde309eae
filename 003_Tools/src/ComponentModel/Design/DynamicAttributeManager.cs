/*
 * Keeps per-property attribute values that are attached at run time instead of declared in code,
 * and checks whether a component's current property values still match the recorded defaults. The
 * outer list holds one PropertyAttributeValues entry per PropertyInfo, and each entry holds at
 * most one value per DynamicAttributeType, so setting the same kind twice overwrites. SetAttribute
 * writes, while GetAttribute and IsAttribute read. DefaultValueAttribute is special: an
 * IgnoreDefaultValueAttribute, whether dynamic or declared on the property, hides the default from
 * both reads, and the comparison methods then skip that property.
 */
using System;
using System.Web;
using System.Reflection;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Services;
using Microsoft.CSharp;
using System.Reflection.Emit;

using System.Xml.Serialization;
using System.Xml;
using System.Xml.XPath;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Trieda pre pridavanie dynamickych atributov.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    public class DynamicAttributeManager
    {
        /// <summary>
        /// Attribute values for one property, matched to it by the PropertyInfo the entry was
        /// created with.
        /// </summary>
        [Serializable]
        private class PropertyAttributeValues
        {
            [Serializable]
            private class AttributeValues
            {
                private DynamicAttributeType attributeType;
                public DynamicAttributeType Type
                {
                    get { return attributeType; }
                    set { attributeType = value; }
                }
                private object val;
                public object Value
                {
                    get { return val; }
                    set { val = value; }
                }
                public AttributeValues(DynamicAttributeType type, object value)
                {
                    attributeType = type;
                    val = value;
                }
            }
            private List<AttributeValues> values = new List<AttributeValues>();
            private PropertyInfo prop = null;
            public PropertyAttributeValues(PropertyInfo prop)
            {
                this.prop = prop;
            }
            public PropertyInfo Prop
            {
                get { return prop; }
                set { prop = value; }
            }
            /// <summary>
            /// ICloneable values are stored as their Clone() result, so the stored object is
            /// separate from the caller's; other values, a List&lt;T&gt; among them, are stored by
            /// reference. An existing entry of the same type is overwritten in place, otherwise a
            /// new entry is appended.
            /// </summary>
            public void SetAttributeValue(DynamicAttributeType attributeType, object value)
            {

                object newValue = null;

                if (value is ICloneable)
                {
                    newValue = ((ICloneable)value).Clone();
                }
                else
                {
                    newValue = value;
                }

                foreach (AttributeValues item in values)
                {
                    if (item.Type == attributeType)
                    {

                        item.Value = newValue;
                        return;
                    }
                }
                values.Add(new AttributeValues(attributeType, newValue));
            }

            /// <summary>
            /// A hidden default yields null even though a value is stored, and a missing type also
            /// yields null, so null alone cannot tell unset from set to null.
            /// </summary>
            public object GetValue(DynamicAttributeType type)
            {
                //ked je atribut DefaultValueAttribute, tak skontrolujem, ci vobec existuje
                //inak zistujem hodnotu priamo z deklaracie atributu
                if (type == DynamicAttributeType.DefaultValueAttribute && !IsAttributeValues(type)) return null;

                foreach (AttributeValues item in values)
                {
                    if (item.Type == type) return item.Value;
                }
                return null;
            }
            /// <summary>
            /// DefaultValueAttribute is routed to the ignore-aware check; every other type only
            /// needs a stored entry.
            /// </summary>
            public bool IsAttributeValues(DynamicAttributeType type)
            {
                if (type == DynamicAttributeType.DefaultValueAttribute)
                {
                    return IsDefaultValueAttribute();
                }


                foreach (AttributeValues item in values)
                {
                    if (item.Type == type) return true;
                }
                return false;
            }

            /// <summary>
            /// Checks run in order: a dynamic IgnoreDefaultValueAttribute value, which must be a
            /// bool, then one declared on the property, where only the first found counts, then
            /// whether a default was stored. A stored default of 10 with a dynamic ignore value of
            /// true reports false, and GetValue then hides the 10.
            /// </summary>
            private bool IsDefaultValueAttribute()
            {
                //na overenie IgnoreDefaultValueAttribute je potrebne skontrolovat hodnotu v tomto dynamickom weboxe
                if (IsAttributeValues(DynamicAttributeType.IgnoreDefaultValueAttribute))
                {
                    if ((bool)GetValue(DynamicAttributeType.IgnoreDefaultValueAttribute)) return false;
                }

                //potom je potrebne skontorlovat aj staticku deklaraciu atributu pomocou
                //.NET
                object[] objs = prop.GetCustomAttributes(typeof(IgnoreDefaultValueAttribute), false);
                if (objs != null && objs.Length > 0)
                {
                    if (objs is IgnoreDefaultValueAttribute[])
                    {
                        if ((objs as IgnoreDefaultValueAttribute[])[0].IgnoreDefaultValue) return false;
                    }
                }

                //ostatne hodnoty DefaultValueAttribute sa nachadjaju vo values, kedze su samostatne, resp. skontrolujem meno
                foreach (AttributeValues item in values)
                {

                    if (item.Type == DynamicAttributeType.DefaultValueAttribute)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Left out of serialization, so only the values list travels with a serialized manager.
        /// </summary>
        [NonSerialized]
        XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// One entry per property, found by a linear scan that compares PropertyInfo objects with
        /// ==.
        /// </summary>
        private List<PropertyAttributeValues> values = new List<PropertyAttributeValues>();

        public DynamicAttributeManager()
        {

        }
    

        /// <summary>
        /// Nastavi vsetky atributy DefaultValueAttribute na vsetky properties, ktore zavisia od owner a nastavy vsetky
        /// hodnoty na default.
        /// </summary>
        public void SetDefaultValueAttribute(object owner, PropertyGrid propertyGrid)
        {
            PropertyInfo[] props = owner.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                object value = prop.GetValue(owner, null);
                SetAttribute(DynamicAttributeType.DefaultValueAttribute, prop, value);                          
            }
            if (propertyGrid != null)
                propertyGrid.Refresh();
        }
        /// <summary>
        /// Nastavi atribut DefaultValue na property, ktora zavisi na owner a nastavy hodnotu na default
        /// </summary>
        public void SetDefaultValueAttribute(string propName, object owner, PropertyGrid propertyGrid)
        {
            // propName must name a public property of owner, because the lookup returns null
            // otherwise and GetValue is then called on that result.
            PropertyInfo prop = GetProperty(owner, propName);
            object value = prop.GetValue(owner, null);

            SetAttribute(DynamicAttributeType.DefaultValueAttribute, owner, propName, value);  
            if (propertyGrid != null)
                propertyGrid.Refresh();
        }  


        public void SetAttribute(DynamicAttributeType attributeType, object owner, string propName, object value)
        {
            SetAttribute(attributeType, GetProperty(owner, propName), value);  
        }
        /// <summary>
        /// Определяет PropertyInfo
        /// </summary>
        public static PropertyInfo GetProperty(object owner, string propertyName)
        {
            // Case-sensitive scan of the public properties; the first exact name match wins, and
            // null means no match.
            PropertyInfo[] props = owner.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                if (prop.Name == propertyName)
                    return prop;
            }
            return null;
        }

        /// <summary>
        /// A new per-property entry is appended the first time a property is seen; later calls for
        /// the same PropertyInfo only update that entry.
        /// </summary>
        private void SetAttribute(DynamicAttributeType attributeType, PropertyInfo prop, object value)
        {
            foreach (PropertyAttributeValues item in values)
            {
                if (item.Prop==prop)
                {                  
                    
                    item.SetAttributeValue(attributeType, value);
                    return;
                }
            }

            //ak nie je najdena tato konkretna property, tak pridam novu vahu
            PropertyAttributeValues pAttr = new PropertyAttributeValues(prop);
            pAttr.SetAttributeValue(attributeType, value);
            values.Add(pAttr);
        }

        /// <summary>
        /// Returns null both when the property has no entry and when its entry has no value of that
        /// type.
        /// </summary>
        public object GetAttribute(DynamicAttributeType attributeType, PropertyInfo prop)
        {          

            foreach (PropertyAttributeValues item in values)
            {
                if (item.Prop == prop)
                {
                    return item.GetValue(attributeType);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first node in xmlDoc matched by the GetXPath path, or null when nothing
        /// matches.
        /// </summary>
        private XmlNode GetNode(DynamicAttributeType attributeType, PropertyInfo prop)
        {            
            XmlNodeList nl = xmlDoc.SelectNodes(GetXPath(attributeType, prop));
            if (nl.Count > 0)
            {
                return nl[0];
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// Joins the reflected type's full name, the property name and the enum member name; for a
        /// type Demo.Box, a property Width and DefaultValueAttribute this gives
        /// //Demo.Box-Width/DefaultValueAttribute.
        /// </summary>
        private string GetXPath(DynamicAttributeType attributeType, PropertyInfo prop)
        {
            return "//" + prop.ReflectedType.FullName + "-" + prop.Name + "/" + attributeType;
        }

        /// <summary>
        /// False when the property has no entry; for DefaultValueAttribute the answer also honours
        /// IgnoreDefaultValueAttribute.
        /// </summary>
        public bool IsAttribute(DynamicAttributeType attributeType, PropertyInfo prop)
        {
            foreach (PropertyAttributeValues item in values)
            {
                if (item.Prop == prop) return item.IsAttributeValues(attributeType);
            }
            return false;
        }
        
        [Browsable(false), XmlIgnore]
        private XmlDocument AttributeDocument
        {
            get { return xmlDoc; }
            set { xmlDoc = value; }
        }

        /// <summary>
        /// Skontroluje, ci vsetky property s DefaultValueAttribute maju hodnoty a DefaultValueAttribute su rovnake.
        /// Ak je nejaka roznaka, potom vracia false.
        /// </summary>
        public bool AreAllPropertyEqualDefaultValue(object component)
        {
            // Runs the full check and discards its explanation.
            String desc = "";
            return AreAllPropertyEqualDefaultValue(component, out desc);
        }
        
        /// <summary>
        /// Skontroluje, ci vsetky property s DefaultValueAttribute maju hodnoty a DefaultValueAttribute su rovnake.
        /// Ak je nejaka roznaka, potom vracia false a popisuje akym zpusobom sa Property lisi s default hodnotou.
        /// </summary>
        public bool AreAllPropertyEqualDefaultValue(object component, out String description)
        {
            // Values are compared by their ToString() forms, so an int 5 and a default of "5"
            // count as equal, and two nulls are equal. The first mismatch, in GetProperties order,
            // stops the scan and fills description; properties without a visible default are
            // skipped.
            PropertyInfo[] props = component.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                if (IsAttribute(DynamicAttributeType.DefaultValueAttribute, prop))
                {
                    object value = prop.GetValue(component, null);
                    object defaultValue = GetAttribute(DynamicAttributeType.DefaultValueAttribute, prop);
              
                    if (value!=null && defaultValue != null && value.ToString() != defaultValue.ToString())
                    {
                        description = "Property " + prop.Name + " is '" + value.ToString() + "', but default value is '" + defaultValue.ToString() + "'.";
                        return false;
                    }
                    else if (value == null && defaultValue != null)
                    {
                        description = "Property " + prop.Name + " is null, but default value is '"+defaultValue.ToString()+"'.";
                        return false;
                    }
                    else if (value != null && defaultValue == null)
                    {
                        description = "Property " + prop.Name + " is '" + value.ToString() + "', but default value is null.";
                        return false;
                    }
                    
                    
                   
                }
            }
            description = "";
            return true;
        }
    }
}
