using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Tools.Sys.VATCheckOnline
{
    /// <summary>
    /// SOAP client of the online EU VAT number check service (VIES), only the operations checkVat
    /// and checkVatApprox. The service URL is read from the appSettings key "VATCheckServiceUrl";
    /// without it the public service is called.
    /// </summary>
    [WebServiceBinding(Name = "checkVatBinding", Namespace = checkVatService.TypesNamespace)]
    public class checkVatService : SoapHttpClientProtocol
    {
        public const string TypesNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types";
        public const string UrlSettingKey = "VATCheckServiceUrl";
        public const string DefaultUrl = "https://ec.europa.eu/taxation_customs/vies/services/checkVatService";

        public checkVatService()
        {
            this.Url = ServiceUrl();
        }

        /// <summary>
        /// URL from appSettings "VATCheckServiceUrl", else the public service. Under Mono the
        /// System.Web.Services base class may swap the configuration system so that AppSettings no
        /// longer shows the config file of a test AppDomain; the file is then read directly.
        /// </summary>
        public static string ServiceUrl()
        {
            string url = ConfigurationManager.AppSettings[UrlSettingKey];
            if (String.IsNullOrEmpty(url))
            {
                KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[UrlSettingKey];
                if (setting != null) url = setting.Value;
            }
            return String.IsNullOrEmpty(url) ? DefaultUrl : url;
        }

        /// <summary>
        /// Overi DIC. Kod krajiny a cislo vrati sluzba spat tak, ako ich zapisala.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = TypesNamespace, ResponseNamespace = TypesNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void checkVat(
            ref string countryCode,
            ref string vatNumber,
            out bool valid,
            [XmlElement(IsNullable = true)] out string name,
            [XmlElement(IsNullable = true)] out string address)
        {
            object[] results = this.Invoke("checkVat", new object[] { countryCode, vatNumber });
            countryCode = (string)results[0];
            vatNumber = (string)results[1];
            valid = (bool)results[2];
            name = (string)results[3];
            address = (string)results[4];
        }

        /// <summary>
        /// Overi DIC a porovna udaje obchodneho partnera so zaregistrovanymi. Kod zhody plati, len
        /// ak je jeho priznak Specified true.
        /// </summary>
        [SoapDocumentMethod("", RequestNamespace = TypesNamespace, ResponseNamespace = TypesNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void checkVatApprox(
            ref string countryCode,
            ref string vatNumber,
            [XmlElement(IsNullable = true)] ref string traderName,
            [XmlElement(IsNullable = true)] ref string traderCompanyType,
            ref string traderStreet,
            ref string traderPostcode,
            ref string traderCity,
            string requesterCountryCode,
            string requesterVatNumber,
            out bool valid,
            out string traderAddress,
            out matchCode traderNameMatch,
            [XmlIgnore] out bool traderNameMatchSpecified,
            out matchCode traderCompanyTypeMatch,
            [XmlIgnore] out bool traderCompanyTypeMatchSpecified,
            out matchCode traderStreetMatch,
            [XmlIgnore] out bool traderStreetMatchSpecified,
            out matchCode traderPostcodeMatch,
            [XmlIgnore] out bool traderPostcodeMatchSpecified,
            out matchCode traderCityMatch,
            [XmlIgnore] out bool traderCityMatchSpecified,
            out string requestIdentifier)
        {
            object[] results = this.Invoke("checkVatApprox", new object[] {
                countryCode, vatNumber, traderName, traderCompanyType, traderStreet,
                traderPostcode, traderCity, requesterCountryCode, requesterVatNumber });
            countryCode = (string)results[0];
            vatNumber = (string)results[1];
            traderName = (string)results[2];
            traderCompanyType = (string)results[3];
            traderStreet = (string)results[4];
            traderPostcode = (string)results[5];
            traderCity = (string)results[6];
            valid = (bool)results[7];
            traderAddress = (string)results[8];
            traderNameMatch = (matchCode)results[9];
            traderNameMatchSpecified = (bool)results[10];
            traderCompanyTypeMatch = (matchCode)results[11];
            traderCompanyTypeMatchSpecified = (bool)results[12];
            traderStreetMatch = (matchCode)results[13];
            traderStreetMatchSpecified = (bool)results[14];
            traderPostcodeMatch = (matchCode)results[15];
            traderPostcodeMatchSpecified = (bool)results[16];
            traderCityMatch = (matchCode)results[17];
            traderCityMatchSpecified = (bool)results[18];
            requestIdentifier = (string)results[19];
        }
    }

    /// <summary>
    /// Kod zhody udaja obchodneho partnera: 1 = zhoda, 2 = nezhoda.
    /// </summary>
    [XmlType(Namespace = checkVatService.TypesNamespace)]
    public enum matchCode
    {
        [XmlEnum("1")]
        Item1,

        [XmlEnum("2")]
        Item2,
    }

    /// <summary>
    /// Druh chyby pri overeni DIC: FormatException pre chybny vstup, inak None.
    /// </summary>
    public enum CheckVATExceptionType
    {
        None,
        FormatException,
    }
}
