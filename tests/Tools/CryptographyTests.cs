/*
 * Round-trip tests for the Tools cryptography helpers: the code scrambling in CheckPointSecurity,
 * AES and RSA string encryption, and RSA XML signatures. The encryption tests check that the
 * cipher text differs from the input and that the matching key restores it. The RSA tests also
 * check that another key pair's key does not restore the text or verify the signature.
 */
using System;
using System.Security.Cryptography;
using Tools.Security.Cryptography;
using Xunit;

namespace EPTE.Tests.Tools
{
    public class CryptographyTests
    {
        /// <summary>
        /// Holds non-ASCII letters, so the round trips also cover the text encoding.
        /// </summary>
        private const string Text = "Príchod: Ján Ďurčo, 8:05";

        [Fact]
        public void CryptCode_RoundTrip()
        {
            string crypted = CheckPointSecurity.CryptCode("admin");
            Assert.NotEqual("admin", crypted);
            Assert.Equal("admin", CheckPointSecurity.DecryptCode(crypted));
        }

        [Fact]
        public void Aes_RoundTrip()
        {
            AESCryptography aes = new AESCryptography();
            // The key and IV are generated as strings and passed unchanged to both calls.
            string key = aes.GenerateKey(), iv = aes.GenerateInitializeVector();
            string crypted = aes.Encrypt(Text, key, iv);
            Assert.NotEqual(Text, crypted);
            Assert.Equal(Text, aes.Decrypt(crypted, key, iv));
        }

        [Fact]
        public void Rsa_RoundTrip_WrongKeyRefused()
        {
            RSACryptography rsa = new RSACryptography();
            string privateKey = rsa.GeneratePrivateKey();
            // The public key is derived from the private key that later decrypts.
            string crypted = rsa.Encrypt(Text, rsa.GeneratePublicKey(privateKey));
            Assert.Equal(Text, rsa.Decrypt(crypted, privateKey));
            // Mono's PKCS#1 v1.5 unpadding throws for a foreign key only about half the time, else gives other bytes
            string foreign = null;
            Exception ex = Record.Exception(() => foreign = rsa.Decrypt(crypted, rsa.GeneratePrivateKey()));
            Assert.True(ex is CryptographicException || foreign != Text);
        }

        [Fact]
        public void XmlSignature_VerifiesAndRefusesTamperedOrForeignKey()
        {
            RSACryptography rsa = new RSACryptography();
            string privateKey = rsa.GeneratePrivateKey();
            string publicKey = rsa.GeneratePublicKey(privateKey);
            string signed = new XmlCryptography().SignXml("<config><pin>1234</pin></config>", privateKey);

            Assert.True(XmlCryptography.VerifyXml(signed, publicKey, true));
            // Editing the signed content, or checking with an unrelated key pair's public key,
            // makes verification return false, while XML with no signature throws.
            Assert.False(XmlCryptography.VerifyXml(signed.Replace("1234", "9999"), publicKey, true));
            Assert.False(XmlCryptography.VerifyXml(signed, rsa.GeneratePublicKey(rsa.GeneratePrivateKey()), true));
            Assert.Throws<CryptographicException>(() => XmlCryptography.VerifyXml("<config/>", publicKey, true));
        }
    }
}
