using System;
using Tools.Security.Cryptography;
using Xunit;

namespace EPTE.Tests.Tools
{
    public class CryptographyTests
    {
        [Fact]
        public void CryptCode_RoundTrip()
        {
            string crypted = CheckPointSecurity.CryptCode("admin");
            Assert.NotEqual("admin", crypted);
            Assert.Equal("admin", CheckPointSecurity.DecryptCode(crypted));
        }
    }
}
