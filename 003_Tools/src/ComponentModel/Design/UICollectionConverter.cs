/*
 * Supplies the text shown for a collection property in the property grid; every other conversion
 * goes to TypeConverter. An extended collection gives its own text, another ICollection shows its
 * item count, and anything else shows "(...)".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Konvertor kolekcie pre property grid: zobrazí jej text, kolekciu upravuje <see cref="UICollectionEditor"/>.
    /// </summary>
    public class UICollectionConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // This check comes first, so an extended collection that is also an ICollection
                // shows its ExpandableString instead of its count.
                if (value is ICollectionPropertyEditorEx)
                    return (value as ICollectionPropertyEditorEx).ExpandableString;
                if (value is ICollection)
                    return "Položiek: " + (value as ICollection).Count + " (...)";
                return "(...)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
