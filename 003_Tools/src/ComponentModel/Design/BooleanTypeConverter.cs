using System;
using System.ComponentModel;
using System.Reflection;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Konvertor logických hodnôt pre property grid.
    /// </summary>
    public class BooleanTypeConverter : BooleanConverter
    {
        public BooleanTypeConverter(PropertyInfo prop, object instance)
        {
        }
    }
}
