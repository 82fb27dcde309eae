using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;

namespace Tools.Sys
{
    public class CloningConverting
    {

        /**** Cloning begin *****************************/ 
        /// <summary>
        /// The method clone also ItemCollection class derived from CollectionBase however not properties of inherited class. So use methode Clone instead.
        /// </summary>
        public static object CreateDeepClone(object memberwiseClon)
        {
            if (memberwiseClon == null)
                return null;

            // For a non-list input no new instance is created, so the property pass below
            // overwrites cloneable properties on the caller's own object and returns it.
            object cmemberwiseClon = memberwiseClon;
            if (memberwiseClon is IList)
            {
                // Requires a public parameterless constructor on the list type, else this throws
                // out of the method.
                cmemberwiseClon = Activator.CreateInstance(memberwiseClon.GetType());
                foreach (object item in (IList)memberwiseClon)
                {
                    try
                    {
                        if (item == null)
                        {
                            (cmemberwiseClon as IList).Add(null);
                            continue;
                        }

                        // Items that are neither null nor ICloneable are added as they are, so the
                        // copy shares them with the source.
                        if (item.GetType().GetInterface(typeof(ICloneable).FullName) != null)
                        {
                            (cmemberwiseClon as IList).Add((item as ICloneable).Clone());
                            continue;
                        }
                        (cmemberwiseClon as IList).Add(item);
                    }
                    catch (Exception exep)
                    {
                        // A failing item is logged and dropped; the remaining items are still
                        // copied.
                        TraceS.Trace.TraceData(TraceEventType.Warning, 0, "Creating deep clone throw exception.", exep, memberwiseClon);
                    }
                }
            }
            // Properties are read from the source and written to the copy, so both must expose the
            // same properties, which holds because the list copy has the source's exact type.
            foreach (PropertyInfo pInfo in cmemberwiseClon.GetType().GetProperties())
            {
                try
                {
                    //do not clone collection
                    if (pInfo.Name == "Item" && (cmemberwiseClon is IList))
                        continue;

                    // Only writable reference-type properties whose declared type is ICloneable
                    // and whose value is not null are replaced; all others keep whatever the copy
                    // already holds.
                    if (pInfo.PropertyType.IsValueType == false && pInfo.CanWrite && pInfo.PropertyType.GetInterface(typeof(ICloneable).FullName) != null && pInfo.GetValue(memberwiseClon, null) != null)
                    {
                        pInfo.SetValue(cmemberwiseClon, (pInfo.GetValue(memberwiseClon, null) as ICloneable).Clone(), null);
                    }
                }
                catch (Exception exep)
                {
                    // A failing property is logged and left as it was, so the result may be partly
                    // deep and partly shared.
                    TraceS.Trace.TraceData(TraceEventType.Warning, 0, "Creating deep clone throw exception.", exep, pInfo, memberwiseClon);
                }
            }
            return cmemberwiseClon;
        }

        /// <summary>
        /// convert the list item to supported item type, if the the retTypeOfCollectionItem has not implemented any interfaces
        /// </summary>
        /// <param name="list"></param>
        /// <param name="retTypeOfCollection"></param>
        /// <param name="retTypeOfCollectionItem"></param>
        /// <returns></returns>
        internal static object ConvertCollection(object list, Type retTypeOfCollection, Type retTypeOfCollectionItem)
        {
            if (list == null)
                return null;

            //retun list into different type
            if (list.GetType() == retTypeOfCollection)
                return list;

            //Is same or derived class
            if (list.GetType().IsSubclassOf(retTypeOfCollection))
                return list;

            //is same interface implemented
            if (list.GetType().GetInterface(retTypeOfCollection.FullName) != null)
                return list;

            //no interface implemented
            // The target type must implement IList and have a parameterless constructor; the
            // source must also be an IList.
            IList retCollection = (IList)Activator.CreateInstance(retTypeOfCollection);
            foreach (object item in (IList)list)
            {
                // Null items are dropped, so the result can be shorter than the source.
                if (item == null)
                    continue;

                retCollection.Add(ConvertObject(item, retTypeOfCollectionItem));   
            }
            return retCollection;
        }

        public static object ConvertObject(object obj, Type retType)
        {
            object obj2 = null;

            //if not object return null
            if (obj == null)
                return null;

            //retun obj into different type
            if (obj.GetType() == retType)
                return obj;

            //Is same or derived class
            if (obj.GetType().IsSubclassOf(retType))
                return obj;

            //is same interface implemented
            if (obj.GetType().GetInterface(retType.FullName) != null)
                return obj;

            //foreach type
            obj2 = Activator.CreateInstance(retType);
            //foreach property
            foreach (PropertyInfo lProp in retType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                PropertyInfo sProp = obj.GetType().GetProperty(lProp.Name, BindingFlags.Instance | BindingFlags.Public);
                if (sProp == null)
                    continue;
                object o = sProp.GetValue(obj, null);
                // Non-cloneable values, including value types, are copied as they are. Each target
                // property is read from the source property of the same name; a property missing
                // on the source type is skipped.
                lProp.SetValue(obj2, (o is ICloneable) ? (o as ICloneable).Clone() : o, null);
            }

            return obj2;
        }
        /**** Cloning end *****************************/ 
    }
}
