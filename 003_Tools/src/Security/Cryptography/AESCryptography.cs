/*
 * Encrypts and decrypts strings with Rijndael, building a new algorithm object from KeySize, Mode
 * and Padding on every call, so property changes apply to the next operation. Plaintext becomes
 * bytes through the DefaultCodePage encoding, while keys and IVs passed to Encrypt and Decrypt are
 * always read as Base64. DataInOutBase64 decides whether generated keys, IVs and ciphertext are
 * written, and ciphertext is read back, as Base64 or as text in that code page, so both sides of a
 * round trip need the same settings.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Tools.Security.Cryptography
{
	public class AESCryptography:BaseEmbedded
	{
		private int defaultCodePage = 1250;
		private bool dataInOutBase64 = true;
		private int keySize = 256;
		private CipherMode mode = CipherMode.CBC;
		private PaddingMode padding = PaddingMode.PKCS7;

		public AESCryptography(){}


		public int DefaultCodePage {get { return defaultCodePage; } set { defaultCodePage=value; }}
		public bool DataInOutBase64 {get { return dataInOutBase64; } set { dataInOutBase64=value; }}
		public int KeySize { get { return keySize; } set { keySize=value; } }
		public CipherMode Mode { get { return mode; } set { mode=value; } }
		public PaddingMode Padding { get { return padding; } set { padding=value; } }

		private Rijndael CreateCrypto()
		{
			Rijndael aes = Rijndael.Create();
			// Rijndael accepts 128, 192 or 256 bits; any other KeySize makes this setter throw.
			aes.KeySize = KeySize;
			aes.Mode = Mode;
			aes.Padding = Padding;
			return aes;
		}
		/// <summary>
		/// The random key has KeySize / 8 bytes: 32 for the default 256, which Base64 writes as 44
		/// characters.
		/// </summary>
		public string GenerateKey()
		{
			Rijndael aes = CreateCrypto();
			aes.GenerateKey();
			
			if(!DataInOutBase64)
				return Encoding.GetEncoding(DefaultCodePage).GetString(aes.Key);
			else
				return Convert.ToBase64String(aes.Key);
		}

		/// <summary>
		/// The IV has the block length: 16 bytes with Rijndael's default 128-bit block, or 24
		/// Base64 characters.
		/// </summary>
		public string GenerateInitializeVector()
		{
			Rijndael aes = CreateCrypto();
			aes.GenerateIV();

			if(!DataInOutBase64)
				return Encoding.GetEncoding(DefaultCodePage).GetString(aes.IV);
			else
				return Convert.ToBase64String(aes.IV);
		}

		public string Encrypt(string data, string keyBase64, string initializeVectorBase64)
		{
			try
			{
				// Null or empty input yields null, whereas Decrypt yields an empty string for the
				// same case.
				if (string.IsNullOrEmpty(data))
					return null;

				Rijndael aes = CreateCrypto();
				aes.Key = Convert.FromBase64String(keyBase64);
			
				// Without an IV, a zero-filled array of the block length is used; Decrypt does the
				// same, so both sides must omit it together.
				if (!string.IsNullOrEmpty(initializeVectorBase64))
					aes.IV = Convert.FromBase64String(initializeVectorBase64);
				else
					aes.IV = new byte[aes.IV.Length];

				ICryptoTransform transform = aes.CreateEncryptor();
				MemoryStream ms = new System.IO.MemoryStream();
				CryptoStream stream = new CryptoStream(ms,transform,CryptoStreamMode.Write);

				byte[] toEncrypt = Encoding.GetEncoding(DefaultCodePage).GetBytes(data);

				stream.Write(toEncrypt,0,toEncrypt.Length);
				// Writes the last, padded block; with PKCS7 a 5-byte input becomes one 16-byte
				// block, and without this call that block would not reach ms.
				stream.FlushFinalBlock();

				byte[] encData = ms.ToArray();

				string ret="";

				if(DataInOutBase64)
					ret = Convert.ToBase64String(encData);
				else
					ret = Encoding.GetEncoding(DefaultCodePage).GetString(encData);

				ms.Close();
				stream.Close();
			
				return ret;
			}
			catch(Exception ex) 
			{ 
				BaseEmbedded.ThrowEx(ex);
				return null;
			}
		}

		public string Decrypt(string data, string keyBase64, string initializeVectorBase64)
		{
			try
			{
				if (string.IsNullOrEmpty(data))
					return "";

				Rijndael aes = CreateCrypto();
				aes.Key = Convert.FromBase64String(keyBase64);

				if (!string.IsNullOrEmpty(initializeVectorBase64))
					aes.IV = Convert.FromBase64String(initializeVectorBase64);
				else
					aes.IV = new byte[aes.IV.Length];

				ICryptoTransform decryptor = aes.CreateDecryptor();
				MemoryStream ms = new MemoryStream();
				CryptoStream stream = new CryptoStream(ms,decryptor,CryptoStreamMode.Write);

				byte[] fromEncrypt = new byte[0];

				if(DataInOutBase64)
					fromEncrypt = Convert.FromBase64String(data);
				else
					fromEncrypt = Encoding.GetEncoding(DefaultCodePage).GetBytes(data);
				
				stream.Write(fromEncrypt,0,fromEncrypt.Length);
				// Padding is checked and stripped here, so a wrong key or IV usually surfaces as
				// an exception from this call, which goes to the catch below.
				stream.FlushFinalBlock();

				byte[] decrypted = ms.ToArray();

				// Convert the byte array back into a string.

				string ret = Encoding.GetEncoding(DefaultCodePage).GetString(decrypted);

				ms.Close();
				stream.Close();

				return ret;
			}
			catch(Exception ex) 
			{ 
				BaseEmbedded.ThrowEx(ex);
				return null;
			}
		}

		public string StringToBase64(string data)
		{
			return new RSACryptography().StringToBase64(data,DefaultCodePage);
		}

		public string StringFromBase64(string base64Data)
		{
			return new RSACryptography().StringFromBase64(base64Data,DefaultCodePage);
		}
	}
}
