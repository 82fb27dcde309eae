/*
 * Runs VATCheck against a VatServiceStandIn served at the configured URL. It covers a registered
 * number, an unregistered one and an empty input, including what LastVATCheckResult holds after a
 * throw.
 */
using System;
using System.IO;
using Stubs.VatService;
using Tools.Sys.VATCheckOnline;
using Xunit;

namespace EPTE.Tests.Tools
{
    /// <summary>
    /// VATCheck against the local stand-in of the online VAT service, started at the URL that
    /// tests/App.config gives the proxy (appSettings "VATCheckServiceUrl", a port of 127.0.0.1).
    /// </summary>
    public class VatCheckTests
    {
        [Fact]
        public void CheckVAT_AnswersFromServiceAndRejectsEmptyNumber()
        {
            // Starting the service at checkVatService.ServiceUrl() puts it at the address the test
            // expects VATCheck to call.
            string url = checkVatService.ServiceUrl();

            VatServiceStandIn service = new VatServiceStandIn();
            service.Start(url, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry.txt"));
            try
            {
                VATCheck check = new VATCheck();

                // The prefix is lower case here, yet CountryCode comes back as SK.
                VATCheckResult registered = check.CheckVAT("sk2020123456", 5000);
                Assert.True(registered.IsValid);
                Assert.Equal("SK", registered.CountryCode);
                Assert.Equal("Horská chata s.r.o.", registered.Name);

                VATCheckResult unregistered = check.CheckVAT("SK2020000000", 5000);
                Assert.False(unregistered.IsValid);
                // An unregistered number is a regular negative answer, not an exception result.
                Assert.False(unregistered.IsException);

                // The empty number throws, yet LastVATCheckResult is still set, to a
                // FormatException result.
                ArgumentNullException ex = Assert.Throws<ArgumentNullException>(() => check.CheckVAT("", 5000));
                Assert.Equal("vatNumberWithCountryCode", ex.ParamName);
                Assert.True(check.LastVATCheckResult.IsException);
                Assert.Equal(CheckVATExceptionType.FormatException, check.LastVATCheckResult.ExceptionType);
            }
            finally
            {
                // Stopped in finally so a failed assertion does not leave the service running.
                service.Stop();
            }
        }
    }
}
