/*
 * Merges XML documents and runs XSLT transforms that return their output as a string. JoinXml
 * copies nodes into the first document. The XslTransformDocument overloads load the input file and
 * the stylesheet as needed, and all of them funnel into the overload that writes the output to a
 * string. The out-parameter GetXslCompiledTransform leaves its readers open for the caller, while
 * the one-argument overload and the stylesheet-path transform close them themselves.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;

namespace Tools.Xml
{
    public class XmlService
    {
        #region " JoinXml "

        /// <summary>
        /// Spoji XmlDoc ku koncu FirstXmlDoc
        /// </summary>
        public static XmlDocument JoinXml(XmlDocument firstXml, XmlDocument joinXml)
        {
            // Each top-level child of joinXml's root is deep-imported and appended to firstXml's
            // root, so firstXml is modified in place and returned, and joinXml is unchanged. Both
            // documents need a root element.
            foreach (XmlNode node in joinXml.DocumentElement.ChildNodes)
            {
                JoinXmlNode(firstXml, node);
            }

            return firstXml;
        }
        public static XmlDocument JoinXmlNode(XmlDocument xmlDoc, XmlNode node)
        {
            // Importing is needed because a node that belongs to another XmlDocument cannot be
            // appended directly.
            XmlNode importNode = xmlDoc.ImportNode(node, true);

            xmlDoc.DocumentElement.AppendChild(importNode);

            return xmlDoc;
        }
        #endregion
        public static XslCompiledTransform GetXslCompiledTransform(string xslFilePath)
        {
            StreamReader sr = null;
            XmlReader r = null;

            try
            {
                // Out parameters write straight into these locals, so the readers are closed even
                // when Load throws after they were created.
                return GetXslCompiledTransform(xslFilePath, out sr, out r);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// The caller owns sr and r and must close them. XsltSettings(true, true) enables the
        /// document() function and embedded script, and XmlUrlResolver resolves includes and
        /// imports for the stylesheet.
        /// </summary>
        public static XslCompiledTransform GetXslCompiledTransform(string xslFilePath, out StreamReader sr, out XmlReader r)
        {
            XslCompiledTransform transform = new XslCompiledTransform(false);

            sr = new StreamReader(xslFilePath);
            r = XmlReader.Create(sr);


            XsltSettings settings = new XsltSettings(true, true);
            transform.Load(r, settings, new XmlUrlResolver());

            return transform;
        }

        #region " XslTransformDocument "

        public static string XslTransformDocument(string xmlFilePath, string xslFilePath)
        {
            return XslTransformDocument(xmlFilePath, xslFilePath, null);
        }
        public static string XslTransformDocument(string xmlFilePath, string xslFilePath, XsltArgumentList args)
        {
            XmlDocument xml = new XmlDocument();
            // With XmlResolver set to null, external resources referenced by the input, such as a
            // DTD, are not fetched while loading.
            xml.XmlResolver = null;
            xml.Load(xmlFilePath);

            return XslTransformDocument(xml, xslFilePath, args);
        }
        public static string XslTransformDocument(string xmlFilePath, XslCompiledTransform xsl)
        {
            return XslTransformDocument(xmlFilePath, xsl, null);
        }
        public static string XslTransformDocument(string xmlFilePath, XslCompiledTransform xsl, XsltArgumentList args)
        {
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            xml.Load(xmlFilePath);

            return XslTransformDocument(xml, xsl, args);
        }
        public static string XslTransformDocument(XmlDocument doc, string xslFilePath)
        {
            return XslTransformDocument(doc, xslFilePath, null);
        }
        public static string XslTransformDocument(XmlDocument doc, string xslFilePath, XsltArgumentList args)
        {
            StreamReader sr;
            XmlReader r;
            XslCompiledTransform xsl = GetXslCompiledTransform(xslFilePath, out sr, out r);

            try
            {
                return XslTransformDocument(doc, xsl, args);
            }
            finally
            {
                // Each close has its own try, so a failure closing one reader neither skips the
                // other nor replaces the transform result.
                try
                {
                    if (r != null)
                    {
                        r.Close();
                    }
                }
                catch (Exception) { }

                try
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
                catch (Exception) { }
            }
        }

        public static string XslTransformDocument(XmlDocument doc, XslCompiledTransform xsl)
        {
            return XslTransformDocument(doc, xsl, null);
        }
        public static string XslTransformDocument(XmlDocument doc, XslCompiledTransform xsl, XsltArgumentList args)
        {
            // The transform reads this writer's Encoding for the output's XML declaration, so the
            // declaration states UTF-8 instead of StringWriter's default UTF-16.
            EncodingStringWriter w = new EncodingStringWriter(Encoding.UTF8);

            xsl.Transform(doc, args, w);

            return w.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Zaisti, aby vo vysledku na konci bolo nastavene kodovanie UTF8
        /// </summary>
        private class EncodingStringWriter : System.IO.StringWriter
        {
            private System.Text.Encoding _enc;

            public EncodingStringWriter(System.Text.Encoding newEncoding)
                : base()
            {
                _enc = newEncoding;
            }

            /// <summary>
            /// Only the reported encoding changes; the text is still held as a .NET string in the
            /// underlying StringBuilder.
            /// </summary>
            public override System.Text.Encoding Encoding
            {
                get { return _enc; }
            }
        }
        #endregion
    }
}
