/*
 * Signs and verifies whole XML documents with enveloped RSA XML signatures. The file, string and
 * XmlDocument overloads load the XML with whitespace preserved and end in SignXml(XmlDocument,
 * RSA) or VerifyXml(XmlDocument, RSA, bool), with keys given as RSA key XML and imported into an
 * RSACryptoServiceProvider. The static UserCSPContainer flag, shared by every caller, decides
 * whether that provider is opened on a named key container (ToolsContainer unless another name is
 * passed) or created without one. Signing appends a Signature element to the root, and
 * verification accepts a document only with exactly one.
 */
using System;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.IO;


namespace Tools.Security.Cryptography
{
	public class XmlCryptography
	{
		private const string CSPKeyContainerName = "ToolsContainer";
		
		private static bool useCSPContainer;
		public static bool UserCSPContainer
		{
			get { return useCSPContainer; }
			set { useCSPContainer = value; }
		}
		public static void SignXml(string fileName,string signedFileName, string privateXmlKey)
		{
			SignXml(fileName,signedFileName,CSPKeyContainerName,privateXmlKey);
		}
		public static void SignXml(string fileName,string signedFileName,string cspContainerKeyName, string privateXmlKey)
		{
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				// Whitespace is part of the signed content, so signing and verifying both keep it;
				// normalising it in between would make the check fail.
				xmlDoc.PreserveWhitespace = true;
				xmlDoc.Load(fileName);

				SignXml(xmlDoc,cspContainerKeyName,privateXmlKey);

				xmlDoc.Save(signedFileName);
			}
			catch(Exception ex) { throw ex; }
		}

		/// <summary>
		/// Unlike the other overloads this one needs an instance; it returns the document text with
		/// the signature appended.
		/// </summary>
		public string SignXml(string xml, string privateXmlKey)
		{
			try
			{
				XmlDocument doc=new XmlDocument();
				doc.PreserveWhitespace=true;
				doc.LoadXml(xml);

				SignXml(doc,privateXmlKey);

				return doc.InnerXml;
			}
			catch(Exception ex) { throw ex; }
		}
		public static void SignXml(XmlDocument doc,string privateXmlKey)
		{
			SignXml(doc,CSPKeyContainerName,privateXmlKey);
		}
		public static void SignXml(XmlDocument doc, string cspContainerKeyName, string privateXmlKey)
		{
			CspParameters cspParameters = new CspParameters();
			cspParameters.KeyContainerName = cspContainerKeyName;
			RSACryptoServiceProvider key = UserCSPContainer ? new RSACryptoServiceProvider(cspParameters) : new RSACryptoServiceProvider();
			// Signing needs the private key parameters in this XML; verification needs only the
			// public ones.
			key.FromXmlString(privateXmlKey);

			SignXml(doc,key);
		}
		/// <summary>
		/// Signs the whole document and appends the Signature element as the root's last child,
		/// importing it first because GetXml returns an element owned by another document.
		/// </summary>
		public static void SignXml(XmlDocument doc, RSA key)
		{
			// Check arguments.
			if (doc == null)
				throw new ArgumentException("doc");
			if (key == null)
				throw new ArgumentException("key");

			// Create a SignedXml object.
			SignedXml signedXml = new SignedXml(doc);

			// Add the key to the SignedXml document. 
			signedXml.SigningKey = key;

			// Create a reference to be signed.
			Reference reference = new Reference();
			// An empty Uri makes the reference cover the whole document that contains the
			// signature.
			reference.Uri = "";

			// Add an enveloped transformation to the reference.
			XmlDsigEnvelopedSignatureTransform env = 
				new XmlDsigEnvelopedSignatureTransform();
			// The enveloped transform leaves the Signature element out of the digest, so appending
			// it to the signed document afterwards does not invalidate it.
			reference.AddTransform(env);

			// Add the reference to the SignedXml object.
			signedXml.AddReference(reference);

			// Compute the signature.
			signedXml.ComputeSignature();

			// Get the XML representation of the signature and save
			// it to an XmlElement object.
			XmlElement xmlDigitalSignature = signedXml.GetXml();

			// Append the element to the XML document.
			doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
		}
		public static bool VerifyXmlFile(string file, string publicOrPrivateKeyXml, bool throwEx)
		{
			return VerifyXml(file,CSPKeyContainerName,publicOrPrivateKeyXml,throwEx);
		}
		public static bool VerifyXml(string file, string cspContainerKeyName, string publicOrPrivateKeyXml, bool throwEx)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.PreserveWhitespace = true;
				doc.Load(file);

				return VerifyXml(doc,cspContainerKeyName,publicOrPrivateKeyXml,throwEx);
			}
			catch(Exception ex) { throw ex; }
		}
		public static bool VerifyXml(string xml, string publicOrPrivateKeyXml, bool throwEx)
		{
			try
			{
				// A string without "version=" that names an existing file is verified as a file;
				// any exception in this block, from FileInfo or from verifying the file, is
				// dropped and the text is then parsed as XML below.
				if(!string.IsNullOrEmpty(xml) && xml.IndexOf("version=") < 0 && new FileInfo(xml).Exists)
				{
					return VerifyXmlFile(xml,publicOrPrivateKeyXml,throwEx);
				}
			}  
			catch(Exception) {}
				 
			try
			{
				XmlDocument doc=new XmlDocument();
				doc.PreserveWhitespace=true;
				doc.LoadXml(xml);

				return VerifyXml(doc,publicOrPrivateKeyXml,throwEx);
			}
			catch(Exception ex) { throw ex; }
		}
		public static bool VerifyXml(XmlDocument doc, string publicOrPrivateKeyXml, bool throwEx)
		{
			return VerifyXml(doc,CSPKeyContainerName,publicOrPrivateKeyXml,throwEx);
		}
		public static bool VerifyXml(XmlDocument doc, string cspContainerKeyName, string publicOrPrivateKeyXml, bool throwEx)
		{
			CspParameters cspParameters = new CspParameters();
			cspParameters.KeyContainerName = cspContainerKeyName;
			RSACryptoServiceProvider key = UserCSPContainer ? new RSACryptoServiceProvider(cspParameters) : new RSACryptoServiceProvider();
			key.FromXmlString(publicOrPrivateKeyXml);

			return VerifyXml(doc,key,throwEx);
		}
		/// <summary>
		/// Looks up elements whose qualified name is Signature anywhere in the document and checks
		/// the single match against the supplied key only, not against any key named inside the
		/// signature.
		/// </summary>
		public static bool VerifyXml(XmlDocument doc, RSA key, bool throwEx)
		{
			// Check arguments.
			if (doc == null)
				throw new ArgumentException("doc");
			if (key == null)
				throw new ArgumentException("key");

			// Create a new SignedXml object and pass it
			// the XML document class.
			SignedXml signedXml = new SignedXml(doc);


			// Find the "Signature" node and create a new
			// XmlNodeList object.
			XmlNodeList nodeList = doc.GetElementsByTagName("Signature");

			if(nodeList.Count <= 0)
			{
				if(throwEx) 
					throw new CryptographicException("Xml nie je možné overiť - chýba tag pre overenie.");

				return false;
			}

			// Two or more matches fail, so a document signed twice by SignXml, which appends
			// another Signature each time, cannot be verified.
			if(nodeList.Count >= 2)
			{
				if(throwEx) 
					throw new CryptographicException("Xml nie je možné overiť - v dokumente je viac tagov pre overenie.");

				return false;
			}

			// Load the first <signature> node.  
			signedXml.LoadXml((XmlElement)nodeList[0]);

			// Check the signature and return the result.
			return signedXml.CheckSignature(key);
		}
	}
}
