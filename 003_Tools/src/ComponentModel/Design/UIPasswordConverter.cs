/*
 * Shows a fixed mask for any value, so the grid never shows the stored text or its length; other
 * target types go to TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Konvertor hesla pre property grid: heslo nezobrazí.
    /// </summary>
    public class UIPasswordConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return "********";
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
