/*
 * A list of key/value string pairs used as a small settings bag. It can be parsed from "key=value"
 * lines, looked up by key and read as typed values through GlobalMidelin.ConvertType. Two lists
 * compare equal when their key-sorted text forms match, whatever their item order. Each
 * StringParameter is serializable to XML as two attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Data;
using System.Windows;
using System.ComponentModel.Design;

namespace ZENVEREN.Classes.Midelin
{
    [Serializable()]
    public class StringParameterList : List<StringParameter>
    {
        /// <summary>
        /// Order-insensitive: [b=2, a=1] and [a=1, b=2] both render as "a=1;b=2;" and so are equal.
        /// Objects that are not a StringParameterList fall back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is StringParameterList && obj != null)
                return (obj as StringParameterList).ToString(true) == this.ToString(true);
            else
                return base.Equals(obj);
        }
        /// <summary>
        /// The sorted form is "k=v;" pairs ordered by key, used for comparison. The unsorted form
        /// keeps list order with one "k=v" per CRLF line, which is the format GetList reads back.
        /// Null items are skipped in both.
        /// </summary>
        public string ToString(bool sort)
        {
            string res = "";
            if (sort)
            {
                foreach (StringParameter item in this.OrderBy(x => x.Key))
                    if (item != null)
                        res += string.Format("{0}={1};", item.Key, item.Value);
            }
            else
            {
                foreach (StringParameter item in this)
                    if (item != null)
                        res += string.Format("{0}={1}\r\n", item.Key, item.Value);
            }
            return res;
        }

        public override string ToString()
        {
            return ToString(true);
        }
        /// <summary>
        /// Without removePrevious, duplicate keys accumulate; with it, every earlier entry for the
        /// key is dropped first.
        /// </summary>
        public void Add(string key, string value, bool removePrevious)
        {
            if (removePrevious)
                RemoveKey(key);
            this.Add(new StringParameter(key, value));
        }
        public bool Contains(string key, string value)
        {
            return this.Any(x => x.Key == key && x.Value == value);
        }
        public bool ContainsValue(string value)
        {
            return this.Any(x => x.Value == value);
        }
        public bool ContainsKey(string key)
        {
            // A key whose value is null or empty counts as absent, so GetValue returns null for
            // it.
            return this.Any(x => x.Key == key && !string.IsNullOrEmpty(x.Value));
        }

        /// <summary>
        /// Unlike ContainsKey, this returns every value for the key, empty ones included, in list
        /// order.
        /// </summary>
        public List<String> GetValues(String key)
        {
            return this.Where(x => x.Key == key).Select(y => y.Value).ToList();
        }

        /// <summary>
        /// GlobalMidelin.ConvertType does the conversion and the fallback to defaultValue.
        /// </summary>
        public object GetValue(string key, Type type, object defaultValue)
        {
            return GlobalMidelin.ConvertType(GetValue(key), type, defaultValue);
        }
        public bool GetValueBoolean(string key)
        {
            return GetValueBoolean(key, false);
        }

        public bool GetValueBoolean(string key, bool defaultValue)
        {
            return (bool)GetValue(key, typeof(bool), defaultValue);
        }
        public int? GetValueInt(string key)
        {
            return GetValueInt(key, null as int?);
        }
        public int? GetValueInt(string key, int? defaultValue)
        {
            return (int?)GetValue(key, typeof(int), defaultValue);
        }

        /// <summary>
        /// Returns the first entry's value when the key has a non-empty value somewhere in the
        /// list. If an earlier duplicate has an empty value, that empty value is returned.
        /// </summary>
        public string GetValue(string key)
        {
            return ContainsKey(key) ? this.Where(x => x.Key == key).FirstOrDefault().Value : null;
        }
        public int RemoveKey(string key)
        {
            return this.RemoveAll(x => x.Key == key);
        }
        public void SetValue(string key, string value)
        {
            this.Add(key, value, true);
        }
        #region Static Methods
        /// <summary>
        /// Parses CRLF-separated "key=value" lines. A line without exactly one '=' is dropped, so
        /// "a=1\r\nb=x=y\r\nc" yields only a=1. Duplicate keys are all kept, and a null or empty
        /// text gives an empty list.
        /// </summary>
        public static StringParameterList GetList(string text)
        {
            StringParameterList res = new StringParameterList();
            if (string.IsNullOrEmpty(text))
                return res;
            foreach (string item in text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (string.IsNullOrEmpty(item))
                    continue;
                string[] pom = item.Split('=');
                if (pom.Length == 2)
                    res.Add(pom[0], pom[1], false);
            }
            return res;
        }

        #endregion
    }
    /// <summary>
    /// A single key/value pair; the XmlAttribute markings serialize it as attributes, and the
    /// parameterless constructor lets XmlSerializer create it.
    /// </summary>
    [Serializable()]
    public class StringParameter
    {
        string key;
        string val;
        public StringParameter()
        {
        }
        public StringParameter(string key, string val)
        {
            this.key = key;
            this.val = val;
        }
        [XmlAttribute()]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
        [XmlAttribute()]
        public string Value
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Renders as "key=value", the same shape GetList parses.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}={1}", Key, Value);
        }
    }

}
