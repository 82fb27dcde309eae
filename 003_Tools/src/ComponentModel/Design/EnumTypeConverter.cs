/*
 * Converts enum values to and from display text for the property grid, using a value's Description
 * attribute where present and its name otherwise, and limits the drop-down list to the values an
 * object allows. Both directions go through GetDescription, so text shown in the grid converts
 * back to the same value. Text that matches no description is passed on to the base EnumConverter.
 * GetStandardValues asks the edited instance's DynamicAttributeManager for a Values attribute on
 * this property and otherwise offers what the base offers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Konvertor enumov pre property grid: zobrazuje text atribútu <see cref="DescriptionAttribute"/>
    /// hodnoty a ponúka len hodnoty, ktoré objekt povolil dynamickým atribútom
    /// <see cref="DynamicAttributeType.Values"/>.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        /// <summary>
        /// The property and the object that owns it; both are needed to look up the dynamic Values
        /// attribute.
        /// </summary>
        private PropertyInfo prop;
        private object instance;

        public EnumTypeConverter(PropertyInfo prop, object instance)
            : base(prop.PropertyType)
        {
            this.prop = prop;
            this.instance = instance;
        }

        /// <summary>
        /// Text atribútu Description hodnoty enumu, inak jej meno.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            // For a value that is not a single defined member, such as combined flags or an
            // undefined number, ToString names no field, field is null, and that text is returned
            // as is.
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                DescriptionAttribute[] attrs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs.Length > 0)
                    return attrs[0].Description;
            }
            return value.ToString();
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Enum)
                return GetDescription((Enum)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                foreach (Enum item in Enum.GetValues(EnumType))
                {
                    // Linear search in GetValues order; if two values share a description, the
                    // first one wins.
                    if (GetDescription(item) == (string)value)
                        return item;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The list is limited only when the instance implements the interface, has a manager,
            // and the manager holds a Values attribute for this property; a value that is not
            // enumerable also falls back to the base.
            IDynamicAttributeManager iDyn = instance as IDynamicAttributeManager;
            if (iDyn != null && iDyn.DynamicAttributeManager != null && iDyn.DynamicAttributeManager.IsAttribute(DynamicAttributeType.Values, prop))
            {
                IEnumerable values = iDyn.DynamicAttributeManager.GetAttribute(DynamicAttributeType.Values, prop) as IEnumerable;
                if (values != null)
                    return new StandardValuesCollection(new List<object>(System.Linq.Enumerable.Cast<object>(values)));
            }
            return base.GetStandardValues(context);
        }
    }

    /// <summary>
    /// Rozšírenie enumov o text ich atribútu Description.
    /// </summary>
    public static class EnumDescriptionExtension
    {
        /// <summary>
        /// Forwards to the converter, so extension calls and grid text give the same description.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return EnumTypeConverter.GetDescription(value);
        }
    }
}
