/*
 * Carries the outcome of one approximate VAT check: the submitted trader and requester data, the
 * service's validity verdict, trader address, request identifier and per-field match values with
 * their Specified flags, or else the exception of a failed call. VATCheck fills it fully after a
 * successful call, or with only the inputs and the exception after a failure, and IsException
 * tells the two apart. A ProgId and an AutoDual class interface expose it to COM clients, and
 * ToString turns it into a readable report.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Tools.Sys.VATCheckOnline
{
    /// <summary>
    /// AutoDual generates a class interface from the public members, so adding, removing or
    /// reordering members here changes what COM clients bind to.
    /// </summary>
    [ProgId("Garvatia.ToolsF.VATCheckApproxResult")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class VATCheckApproxResult
	{
        public string CountryCode { get; set; }

        public string VATNumber { get; set; }

        /// <summary>
        /// Plain concatenation with no separator: CountryCode "SK" and VATNumber "123" give
        /// "SK123", and a null part contributes nothing.
        /// </summary>
        public string VATNumberWithCountryCode
        {
            get { return String.Format("{0}{1}", CountryCode, VATNumber); }
        }
    
        public string TraderName { get; set; }

        public string TraderCompanyType { get; set; }

        public string TraderStreet { get; set; }

        public string TraderPostcode { get; set; }

        public string TraderCity { get; set; }
    
        /// <summary>
        /// Requester data is stored as supplied to the check; VATCheck passes it by value, so the
        /// service cannot rewrite it.
        /// </summary>
        public string RequesterCountryCode { get; set; }

        public string RequesterVATNumber { get; set; }

        /// <summary>
        /// Ci je DIC valid
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Adresa odberatela
        /// </summary>
        public string TraderAddress { get; set; }

        /// <summary>
        /// TraderNameMatch
        /// </summary>
        public matchCode TraderNameMatch { get; set; }

        /// <summary>
        /// TraderNameMatchSpecified
        /// </summary>
        public bool TraderNameMatchSpecified { get; set; }

        /// <summary>
        /// TraderCompanyTypeMatch
        /// </summary>
        public matchCode TraderCompanyTypeMatch { get; set; }

        /// <summary>
        /// TraderCompanyTypeMatchSpecified
        /// </summary>
        public bool TraderCompanyTypeMatchSpecified { get; set; }

        /// <summary>
        /// TraderStreetMatch
        /// </summary>
        public matchCode TraderStreetMatch { get; set; }

        /// <summary>
        /// TraderStreetMatchSpecified
        /// </summary>
        public bool TraderStreetMatchSpecified { get; set; }

        /// <summary>
        /// TraderPostcodeMatch
        /// </summary>
        public matchCode TraderPostcodeMatch { get; set; }

        /// <summary>
        /// TraderPostcodeMatchSpecified
        /// </summary>
        public bool TraderPostcodeMatchSpecified { get; set; }

        /// <summary>
        /// TraderCityMatch
        /// </summary>
        public matchCode TraderCityMatch { get; set; }

        /// <summary>
        /// TraderCityMatchSpecified
        /// </summary>
        public bool TraderCityMatchSpecified { get; set; }

        /// <summary>
        /// RequestIdentifier
        /// </summary>
        public string RequestIdentifier { get; set; }

        /// <summary>
        /// True when the record describes a failed call; as VATCheck fills it, only the inputs and
        /// Exception are then set, and the service fields stay empty.
        /// </summary>
        public bool IsException { get; set; }

        /// <summary>
        /// Hidden from COM, so COM clients get the failure text through ExceptionMessage instead.
        /// </summary>
        [ComVisible(false)]
        public Exception Exception { get; set; }

        /// <summary>
        /// Reads Exception.Message directly, so it is meant to be read only when Exception is set,
        /// as it is whenever VATCheck records a failure.
        /// </summary>
        public string ExceptionMessage
        {
            get { return this.Exception.Message; }
        }

        /// <summary>
        /// A successful check is reported as the combined number, followed by valid or invalid and
        /// then every stored field; a failure gives only the combined number and the exception
        /// message.
        /// </summary>
        public override string ToString()
        {
            List<string> values = new List<string>();
            values.Add(String.Format("CountryCode={0}", this.CountryCode));
            values.Add(String.Format("RequesterCountryCode={0}", this.RequesterCountryCode));
            values.Add(String.Format("RequesterVATNumber={0}", this.RequesterVATNumber));
            values.Add(String.Format("RequestIdentifier={0}", this.RequestIdentifier));
            values.Add(String.Format("TraderAddress={0}", this.TraderAddress));
            values.Add(String.Format("TraderCity={0}", this.TraderCity));
            values.Add(String.Format("TraderCityMatch={0}", this.TraderCityMatch));
            values.Add(String.Format("TraderCityMatchSpecified={0}", this.TraderCityMatchSpecified));
            values.Add(String.Format("TraderCompanyType={0}", this.TraderCompanyType));
            values.Add(String.Format("TraderCompanyTypeMatch={0}", this.TraderCompanyTypeMatch));
            values.Add(String.Format("TraderCompanyTypeMatchSpecified={0}", this.TraderCompanyTypeMatchSpecified));
            values.Add(String.Format("TraderName={0}", this.TraderName));
            values.Add(String.Format("TraderNameMatch={0}", this.TraderNameMatch));
            values.Add(String.Format("TraderNameMatchSpecified={0}", this.TraderNameMatchSpecified));
            values.Add(String.Format("TraderPostcode={0}", this.TraderPostcode));
            values.Add(String.Format("TraderPostcodeMatch={0}", this.TraderPostcodeMatch));
            values.Add(String.Format("TraderPostcodeMatchSpecified={0}", this.TraderPostcodeMatchSpecified));
            values.Add(String.Format("TraderStreet={0}", this.TraderStreet));
            values.Add(String.Format("TraderStreetMatch={0}", this.TraderStreetMatch));
            values.Add(String.Format("TraderStreetMatchSpecified={0}", this.TraderStreetMatchSpecified));
            values.Add(String.Format("VATNumber={0}", this.VATNumber));
            values.Add(String.Format("VATNumberWithCountryCode={0}", this.VATNumberWithCountryCode));
            // All name=value pairs are joined into one block that follows the first report line.
            string valueText = String.Join("\r\n{0}", values.ToArray());

            // IsException is checked first, so a failure record is never reported as invalid even
            // though its IsValid is false.
            if (!this.IsException)
            {
                if (!this.IsValid)
                {
                    return String.Format("{0} is invalid \r\n{1}", VATNumberWithCountryCode, valueText);
                }
                else
                {
                    return String.Format("{0} is valid \r\n{1}", VATNumberWithCountryCode, valueText);
                }
            }
            else
            {
                return String.Format("{0} - {1}", VATNumberWithCountryCode, this.ExceptionMessage);
            }
        }
	}
}
