/*
 * Converts objects to and from XML with XmlSerializer, going through strings, XmlDocument and
 * files. When the loaded type implements IXmlSerializationUpdate, Deserialize also upgrades the
 * object step by step and writes it back to the same file. If the stored version cannot reach the
 * requested one, it raises SerializationUpdateException. DeserializeFromString has a variant that
 * returns a default value instead of throwing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Tools.Xml.Serialization
{
    public class Serialization
    {
        public static XmlDocument Serialize(Object o, Type type)
        {
            return Serialize(o, type, null);
        }

        /// <summary>
        /// Provides serialization of object to xml document by type and XmlSerializerNamespaces
        /// </summary>
        public static XmlDocument Serialize(Object o, Type type, XmlSerializerNamespaces xmlNamespaces)
        {
            // Goes through SerializeToStr, so the document carries the same xsi and xsd prefixes.
            // Its XML declaration names UTF-16, because StringWriter reports that encoding.
            string xmlString = SerializeToStr(o, type, xmlNamespaces);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString);
            
            return doc;
        }

        public static string SerializeToStr(Object o, Type type)
        {
            return SerializeToStr(o, type, null);
        }

        /// <summary>
        /// The xsi and xsd prefixes are added to the namespaces object passed in, so a caller's
        /// XmlSerializerNamespaces gains them too. A null argument gets a new instance instead.
        /// </summary>
        public static string SerializeToStr(Object o, Type type, XmlSerializerNamespaces xmlNamespaces)
        {
            XmlSerializer serializer = new XmlSerializer(type);

            StringWriter tw = new StringWriter();
            if (xmlNamespaces == null)
            {
                xmlNamespaces = new XmlSerializerNamespaces();
            }
            xmlNamespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            xmlNamespaces.Add("xsd", "http://www.w3.org/2001/XMLSchema");

            if (xmlNamespaces != null)
            {
                serializer.Serialize(tw, o, xmlNamespaces);
            }

            return tw.GetStringBuilder().ToString();
            
        }

        /// <summary>
        /// Deserialize object by type
        /// </summary>
        public static object Deserialize(string path, Type type)
        {

            // A missing file yields null rather than an exception.
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.Exists == false) return null;
            
            StreamReader fs = new StreamReader(path);

            XmlSerializer deserializer = new XmlSerializer(type);
            deserializer.UnreferencedObject += new UnreferencedObjectEventHandler(deserializer_UnreferencedObject);


            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            // Whitespace-only nodes are skipped while reading. The finally block below closes the
            // reader and the file even when deserialization throws.
            XmlReader reader = XmlReader.Create(fs, settings);

            Object result;
            try
            {
                result = deserializer.Deserialize(reader);
            }
            finally
            {
                reader.Close();
                fs.Close();
            }

            // The interface is matched by its name through GetInterface and then used through
            // casts to IXmlSerializationUpdate.
            if (type.GetInterface("IXmlSerializationUpdate") != null)
            {
                SerializationUpdateStatus finalStatus = SerializationUpdateStatus.NoChanges;
                // Each pass parses Version and RequestVersion as System.Version. A stored version
                // above the requested one throws NewestVersion; equal versions end the loop.
                // Otherwise GetNewVersion proposes the next step: null throws UnupdateVersion, and
                // a step past the request throws NewestVersion. With Version "1.0", RequestVersion
                // "1.2" and steps 1.1 then 1.2, Update runs twice and the loop stops. The loop
                // ends only when Version reaches RequestVersion, so each step must move it
                // forward.
                while (true)
                {
                    if (new Version(((IXmlSerializationUpdate)result).Version) > new Version(((IXmlSerializationUpdate)result).RequestVersion))
                    {
                        throw new SerializationUpdateException(SerializationUpdateError.NewestVersion);
                    }
                    if (new Version(((IXmlSerializationUpdate)result).Version) == new Version(((IXmlSerializationUpdate)result).RequestVersion))
                    {
                        break;
                    }
                    Version newVersion = ((IXmlSerializationUpdate)result).GetNewVersion(new Version(((IXmlSerializationUpdate)result).Version));
                    if (newVersion == null)
                    {
                        throw new SerializationUpdateException(SerializationUpdateError.UnupdateVersion);
                    }
                    if (newVersion > new Version(((IXmlSerializationUpdate)result).RequestVersion))
                    {
                        throw new SerializationUpdateException(SerializationUpdateError.NewestVersion);
                    }
                    SerializationUpdateStatus status = ((IXmlSerializationUpdate)result).Update(newVersion);
                    if (status == SerializationUpdateStatus.Updated)
                    {
                        finalStatus = SerializationUpdateStatus.Updated;
                    }
                    ((IXmlSerializationUpdate)result).Version = newVersion.ToString();
                }

                // The file is rewritten only when at least one Update call reported Updated.
                // Version steps that changed nothing leave the file as it was.
                if (finalStatus == SerializationUpdateStatus.Updated)
                {
                    Serialization.Serialize(result, type).Save(path);
                }
            }


            return result;
        }

        private static void deserializer_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
            
        }

        /// <summary>
        /// Deserialize object by type
        /// </summary>
        public static Object DeserializeFromString(String xml, Type type)
        {         
            // Nothing is handled here: null xml or malformed XML makes the reader or serializer
            // throw straight to the caller.
            XmlSerializer deserializer = new XmlSerializer(type);

            XmlReader reader = XmlReader.Create(new StringReader(xml));
            return deserializer.Deserialize(reader);
        }

        public static Object DeserializeFromString(String xml, Type type, bool throwEx, Object defaultValue)
        {            
            Exception exception = null;
            return DeserializeFromString(xml, type, throwEx, defaultValue, ref exception);
        }

        /// <summary>
        /// ex is cleared on entry and set to any exception caught. Null or empty xml, or a null
        /// result, gives defaultValue. On failure, throwEx decides between rethrowing and returning
        /// defaultValue.
        /// </summary>
        public static Object DeserializeFromString(String xml, Type type, bool throwEx, Object defaultValue, ref Exception ex)
        {
            try
            {
                ex = null;
                if (string.IsNullOrEmpty(xml)) return defaultValue;

                XmlSerializer deserializer = new XmlSerializer(type);

                XmlReader reader = XmlReader.Create(new StringReader(xml));
                object result = deserializer.Deserialize(reader);
                if (result == null) result = defaultValue;
                return result;
            }
            catch (Exception exe)
            {
                ex = exe;
                if (throwEx) throw exe;
                
                return defaultValue;
            }
        }
    }
    
    /// <summary>
    /// Represents serialization update exception by type
    /// </summary>
    public class SerializationUpdateException : Exception
    {
        private SerializationUpdateError serializationUpdateError;
        
        /// <summary>
        /// Uses Exception's parameterless constructor, so there is no inner exception; Message is
        /// worked out from the error value.
        /// </summary>
        public SerializationUpdateException(SerializationUpdateError error)
        {
            serializationUpdateError = error;
        }

        /// <summary>
        /// Error which indicate type of serialization update exception
        /// </summary>
        public SerializationUpdateError SerializationUpdateError
        {
            get { return serializationUpdateError; }
            set { serializationUpdateError = value; }
        }

        /// <summary>
        /// Each known error value has its own fixed text. Any other value falls back to the same
        /// text as UpdateFailed.
        /// </summary>
        public override string Message
        {
            get 
            {
                switch (serializationUpdateError)
                {
                    case SerializationUpdateError.UpdateFailed:
                        return "Aktualizácia serializovanej triedy nebola úspešná.";
                    case SerializationUpdateError.NewestVersion:
                        return "Prilis vysoka verzia objektu - vyžšia, ako požadovaná.";
                    case SerializationUpdateError.UnupdateVersion:
                        return "Verzia objektu nie je aktualizovateľná (nemá nadefinované pravidlá na aktualizáciu).";
                }
                return "Aktualizácia serializovanej triedy nebola úspešná.";
            }
        }
    }

}
