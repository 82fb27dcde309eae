using System;
using System.Collections.Generic;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Pomocné funkcie pre texty.
    /// </summary>
    public static class GlobalClass
    {
        /// <summary>
        /// Spojí položky zoznamu oddeľovačom.
        /// </summary>
        public static string Join(List<string> items, string separator)
        {
            return items == null ? "" : string.Join(separator, items.ToArray());
        }

        /// <summary>
        /// Text objektu, pre null prázdny text.
        /// </summary>
        public static string ToStringOrEmpty(object o)
        {
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// Rozdelí zoznam názvov oddelených bodkočiarkou alebo čiarkou; prázdne názvy vynechá.
        /// </summary>
        public static List<string> SplitToString(string text)
        {
            List<string> ret = new List<string>();
            if (string.IsNullOrEmpty(text))
                return ret;
            foreach (string s in text.Split(new char[] { ';', ',' }))
            {
                if (s.Trim() != "")
                    ret.Add(s.Trim());
            }
            return ret;
        }
    }
}
