/*
 * Wraps RSACryptoServiceProvider for key generation, PKCS#1 v1.5 encryption and decryption of
 * strings and byte arrays, and Base64 conversion that respects a code page. The string methods
 * turn text into bytes with DefaultCodePage and hand them to EncryptBytes or DecryptBytes.
 * Ciphertext travels as Base64 or as code page text, depending on DataInOutBase64. Each operation
 * builds a fresh provider and imports the XML key passed to it, so no key is held between calls.
 * Failures in the encryption, decryption and Base64 methods go through BaseEmbedded.ThrowEx, which
 * traces the exception and throws it.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using static Tools.TraceS;

using Tools.Text;

namespace Tools.Security.Cryptography
{
    public class RSACryptography : BaseEmbedded
    {
        /// <summary>
        /// Code page used to turn text into bytes and back. It is 1250 unless changed, and it is
        /// also the fallback when a codePage argument is below 1.
        /// </summary>
        private int defaultCodePage = 1250;
        public int DefaultCodePage
        {
            get { return defaultCodePage; }
            set { defaultCodePage = value; }
        }

        private bool dataInOutBase64 = true;
        public bool DataInOutBase64
        {
            get { return dataInOutBase64; }
            set { dataInOutBase64 = value; }
        }

        /// <summary>
        /// When true, providers are created over the key container named in CSPKeyContainerName.
        /// Either way, the XML key is imported right afterwards.
        /// </summary>
        private bool useCSPContainer = false;
        public bool UserCSPContainer
        {
            get { return useCSPContainer; }
            set { useCSPContainer = value; }
        }

        private String CSPKeyContainerName = "RSACryptoContainer";

        #region Key Operations

        /// <summary>
        /// A new provider generates a random key pair. Exporting with true includes the private
        /// parameters, so this XML can both encrypt and decrypt.
        /// </summary>
        public String GeneratePrivateKey()
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            return rsa.ToXmlString(true);
        }

        /// <summary>
        /// Imports the full key and exports it with false, which drops the private parameters, so
        /// the result can only encrypt. Invalid key XML makes FromXmlString throw, and nothing here
        /// catches it.
        /// </summary>
        public String GeneratePublicKey(String privateKey)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            return rsa.ToXmlString(false);
        }

        #endregion

        #region Simple Encryption

        /// <summary>
        /// Null or empty data returns null rather than ciphertext. The encoded plaintext must fit
        /// the key: with PKCS#1 v1.5 padding the limit is the modulus size minus 11 bytes, e.g. 117
        /// bytes for a 1024-bit key. Longer text fails inside EncryptBytes.
        /// </summary>
        public String Encrypt(String data, String privateOrPublicXmlKey)
        {
            try
            {
                if (string.IsNullOrEmpty(data)) return null;

                byte[] sourceBytes = Encoding.GetEncoding(DefaultCodePage).GetBytes(data);
                byte[] cryptoBytes = EncryptBytes(sourceBytes, privateOrPublicXmlKey);

                if (DataInOutBase64)
                    return Convert.ToBase64String(cryptoBytes);
                else
                    return Encoding.GetEncoding(DefaultCodePage).GetString(cryptoBytes);
            }
            catch (Exception ex)
            {
                // ThrowEx always throws; this return exists only for the compiler, which cannot
                // see that.
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public byte[] EncryptBytes(byte[] data, String privateOrPublicXmlKey)
        {
            try
            {
                CspParameters cspParams = new CspParameters();
                cspParams.KeyContainerName = CSPKeyContainerName;

                RSACryptoServiceProvider rsa = (UserCSPContainer) ? 
                    new RSACryptoServiceProvider(cspParams) :
                    new RSACryptoServiceProvider();

                rsa.FromXmlString(privateOrPublicXmlKey);
                // false selects PKCS#1 v1.5 padding rather than OAEP, and DecryptBytes uses the
                // same setting. A public-only key is enough for encrypting.
                return rsa.Encrypt(data, false);
            }
            catch (Exception ex)
            {
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        #endregion

        #region Simple Decryption

        /// <summary>
        /// Reverses Encrypt. DataInOutBase64 and DefaultCodePage must match the settings used when
        /// encrypting, or the bytes handed to DecryptBytes differ from the ciphertext.
        /// </summary>
        public String Decrypt(String data, String privateXmlKey)
        {
            try
            {
                if (string.IsNullOrEmpty(data)) return null;

                byte[] cryptoBytes = new byte[0];

                if (DataInOutBase64)
                {
                    //convert from base64 to byte[]
                    cryptoBytes = Convert.FromBase64String(data);
                }
                else
                {
                    //convert from string to byte[]
                    cryptoBytes = Encoding.GetEncoding(DefaultCodePage).GetBytes(data);
                }                

                byte[] srcBytes = DecryptBytes(cryptoBytes, privateXmlKey);
                return Encoding.GetEncoding(DefaultCodePage).GetString(srcBytes);
            }
            catch (Exception ex)
            {
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public byte[] DecryptBytes(byte[] data, String privateXmlKey)
        {
            try
            {
                CspParameters cspParams = new CspParameters();
                cspParams.KeyContainerName = CSPKeyContainerName;

                RSACryptoServiceProvider rsa = (UserCSPContainer) ? 
                    new RSACryptoServiceProvider(cspParams) :
                    new RSACryptoServiceProvider();

                // Decrypting needs the private parameters. A public-only XML key makes Decrypt
                // throw CryptographicException, which is then traced and rethrown.
                rsa.FromXmlString(privateXmlKey);
                return rsa.Decrypt(data, false);
            }
            catch (Exception ex)
            {
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        #endregion

        #region Base64 Converting

        /// <summary>
        /// Convert string to base64 with codepage specified in class properties DefaultCodePage
        /// </summary>
        public string StringToBase64(String data)
        {
            return StringToBase64(data, DefaultCodePage);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public String StringToBase64(String data, int codePage)
        {
            try
            {
                // A codePage of 0 or less is replaced by DefaultCodePage, so StringToBase64("ab",
                // 0) encodes with 1250 unless the default was changed. Null or empty data returns
                // null, not an empty Base64 string.
                if (codePage < 1) codePage = DefaultCodePage;
                if (string.IsNullOrEmpty(data)) return null;

                return Convert.ToBase64String(
                    Encoding.GetEncoding(codePage).GetBytes(data));
            }
            catch (Exception ex)
            {
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        /// <summary>
        /// Convert string from base64 with codepage specified in class properties DefaultCodePage
        /// </summary>
        public string StringFromBase64(String base64Data)
        {
            return StringFromBase64(base64Data, DefaultCodePage);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public String StringFromBase64(String base64Data, int codePage)
        {
            try
            {
                // Same code page fallback as StringToBase64. Input that is not valid Base64 makes
                // FromBase64String throw FormatException, which ThrowEx traces and rethrows.
                if (codePage < 1) codePage = DefaultCodePage;
                if (string.IsNullOrEmpty(base64Data)) return null;

                return Encoding.GetEncoding(codePage).GetString(
                    Convert.FromBase64String(base64Data));
            }
            catch (Exception ex)
            {
                RSACryptography.ThrowEx(ex);
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Base class that gives derived classes ThrowEx, which writes an exception to the trace and
    /// then throws it.
    /// </summary>
    public abstract class BaseEmbedded
    {
        /// <summary>
        /// Marker that can bracket a short message inside a longer exception text; ThrowEx lifts
        /// out the part between the first two markers.
        /// </summary>
        public const string MesssageTag = "|**| ";
        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.ffffff: ";

        private bool throwExIfNotWrite = true;

        public BaseEmbedded()
        {
        }

        public bool ThrowExIfNotWrite
        {
            get { return throwExIfNotWrite; }
            set { throwExIfNotWrite = value; }
        }

        internal static void ThrowEx(Exception ex)
        {
            ThrowEx(ex, true);
        }

        /// <summary>
        /// Writes the exception to the trace and throws it.
        /// </summary>
        /// <param name="ex">Exception</param>
        internal static void ThrowEx(Exception ex, bool throwEx)
        {
            // Takes the text between the first tag and the next one. For "x|**| Disk full|**| y"
            // the start is just after the first tag and the length runs up to the second, giving
            // "Disk full". That text becomes the new message, with the original exception as inner
            // exception. With only one tag, the second IndexOf returns -1, the length goes
            // negative and Substring throws ArgumentOutOfRangeException.
            if (ex != null && ex.Message.IndexOf(MesssageTag) >= 0)
            {
                String message = ex.Message.Substring(
                        ex.Message.IndexOf(MesssageTag) + MesssageTag.Length,
                        ex.Message.IndexOf(MesssageTag, ex.Message.IndexOf(MesssageTag) + MesssageTag.Length) - ex.Message.IndexOf(MesssageTag) - MesssageTag.Length);

                ex = new Exception(message, ex);
            }
            // A failure while tracing is swallowed, so the exception being reported reaches the
            // caller instead of a logging error.
            try
            {
                WriteEx(ex);
            }
            catch (Exception)
            {
            }
            throw ex;
        }

        /// <summary>
        /// Records the exception as error-level trace data with event id 0.
        /// </summary>
        public static void WriteEx(Exception ex)
        {
            Trace.TraceData(System.Diagnostics.TraceEventType.Error, 0, ex);
        }
    }
}
