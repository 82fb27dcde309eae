/*
 * Validates VAT numbers online through the checkVatService client. CheckVAT splits a combined
 * number into a two-letter country prefix and the rest, then hands both to CheckVATInCountry,
 * which calls the service's checkVat. CheckVATApprox calls checkVatApprox with trader details and
 * gets a match value for each field. Each call, whether it succeeds or throws, stores its outcome
 * in LastVATCheckResult or LastVATCheckApproxResult on this instance, so callers such as COM
 * clients can read the result or the failure afterwards. Exceptions are recorded and then
 * rethrown, not swallowed.
 */
using System;
using System.Runtime.InteropServices;

namespace Tools.Sys.VATCheckOnline
{
    public class VATCheck
	{
        /// <summary>
        /// Holds the outcome of the most recent CheckVAT or CheckVATInCountry call on this
        /// instance. Each call replaces it, failed ones included, so it is null only before the
        /// first call or when a caller sets it so.
        /// </summary>
        private VATCheckResult lastVATCheckResult = null;
        /// <summary>
        /// Counterpart of lastVATCheckResult for CheckVATApprox; every approximate check replaces
        /// it, whether it succeeds or not.
        /// </summary>
        private VATCheckApproxResult lastVATCheckApproxResult = null;

        public VATCheckResult LastVATCheckResult
        {
            get { return lastVATCheckResult; }
            set { lastVATCheckResult = value; }
        }

        public VATCheckApproxResult LastVATCheckApproxResult
        {
            get { return lastVATCheckApproxResult; }
            set { lastVATCheckApproxResult = value; }
        }

        /// <summary>
        /// Expects the country code in the first two characters, e.g. "SK1234567890" becomes
        /// country "SK" and number "1234567890".
        /// </summary>
        [ComVisible(true)]
        public VATCheckResult CheckVAT(string vatNumberWithCountryCode, int maxWaitTimeMs)
        {
            try
            {
                if (String.IsNullOrEmpty(vatNumberWithCountryCode)) throw new ArgumentNullException("vatNumberWithCountryCode", "Invalid format. VAT number can not be empty.");
                // The four-character minimum leaves at least two characters for the number after
                // the two-letter prefix; "SK1" (length 3) throws FormatException here.
                if (vatNumberWithCountryCode.Length < 4) throw new FormatException("Invalid format. VAT is short."); 

                // The prefix is passed as written; upper-casing and trimming happen in
                // CheckVATInCountry.
                return CheckVATInCountry(vatNumberWithCountryCode.Substring(0, 2), vatNumberWithCountryCode.Substring(2), maxWaitTimeMs);
            }
            catch (Exception ex)
            {
                // This catch also receives exceptions that CheckVATInCountry has already recorded,
                // and replaces that record with one holding only the exception, without
                // CountryCode and VATNumber.
                this.LastVATCheckResult = new VATCheckResult() { IsException = true, Exception = ex };
                throw ex;
            }
        }

        /// <summary>
        /// Calls the service once with the normalized values and builds the result from what comes
        /// back; on failure it records the inputs and the exception before rethrowing.
        /// </summary>
        [ComVisible(true)]
        public VATCheckResult CheckVATInCountry(string countryCode, string vatNumber, int maxWaitTimeMs)
        {
            try
            {
                if (String.IsNullOrEmpty(countryCode)) throw new ArgumentNullException("countryCode", "Invalid format. Country code can not be empty.");
                if (String.IsNullOrEmpty(vatNumber)) throw new ArgumentNullException("vatNumber", "Invalid format. VAT number can not be empty.");

                // Upper-cased and then trimmed, e.g. " sk " becomes "SK"; the empty checks above
                // run on the raw values, before this normalization.
                countryCode = countryCode.ToUpper();

                countryCode = countryCode.Trim();
                vatNumber = vatNumber.Trim();

                string resultName = "";
                string resultAddress = "";
                bool valid = false;
                    
                checkVatService service = new checkVatService();
                // Zero or negative wait times fall back to 20000 ms: passing 0 gives the service a
                // 20-second timeout, while 5000 is used as given.
                if (maxWaitTimeMs <= 0) maxWaitTimeMs = 20000;
                service.Timeout = maxWaitTimeMs;
                // countryCode and vatNumber are passed by ref, so the result below stores whatever
                // values the service leaves in them, not necessarily the caller's input.
                service.checkVat(ref countryCode, ref vatNumber, out valid, out resultName, out resultAddress);

                this.LastVATCheckResult = new VATCheckResult() { Address = resultAddress, 
                    CountryCode = countryCode, 
                    Name = resultName,
                    IsValid = valid, 
                    VATNumber = vatNumber};

                return this.LastVATCheckResult;
            }
            catch (Exception ex)
            {
                // Records the values as far as they got: upper-cased and trimmed if the failure
                // came after normalization, as passed in otherwise.
                this.LastVATCheckResult = new VATCheckResult() { CountryCode = countryCode, 
                VATNumber = vatNumber, IsException = true, Exception = ex };
                
                throw ex;
            }
        }

        /// <summary>
        /// Unlike CheckVATInCountry, this method does no input checks or normalization and sets no
        /// timeout, so the service's own default applies. The country code, number and five trader
        /// fields go by ref; the requester pair goes by value.
        /// </summary>
        public VATCheckApproxResult CheckVATApprox(string countryCode, string vatNumber, string traderName, string traderCompanyType, string traderStreet, string traderPostcode, string traderCity, string requesterCountryCode, string requesterVatNumber)
        {
            try
            {
                bool resultValid = false;
                string resultTraderAddress = "";
                matchCode resultTraderNameMatch;
                bool resultTraderNameMatchSpecified;
                matchCode resultTraderCompanyTypeMatch;
                bool resultTraderCompanyTypeMatchSpecified;
                matchCode resultTraderStreetMatch;
                bool resultTraderStreetMatchSpecified;
                matchCode resultTraderPostcodeMatch;
                bool resultTraderPostcodeMatchSpecified;
                matchCode resultTraderCityMatch;
                bool resultTraderCityMatchSpecified;
                string resultRequestIdentifier = "";

                checkVatService service = new checkVatService();
                service.checkVatApprox(
                    ref countryCode, ref vatNumber, ref traderName,
                    ref traderCompanyType, ref traderStreet, ref traderPostcode,
                    ref traderCity, requesterCountryCode, requesterVatNumber,
                    out resultValid,
                    out resultTraderAddress,
                    out resultTraderNameMatch,
                    out resultTraderNameMatchSpecified,
                    out resultTraderCompanyTypeMatch,
                    out resultTraderCompanyTypeMatchSpecified,
                    out resultTraderStreetMatch,
                    out resultTraderStreetMatchSpecified,
                    out resultTraderPostcodeMatch,
                    out resultTraderPostcodeMatchSpecified,
                    out resultTraderCityMatch,
                    out resultTraderCityMatchSpecified,
                    out resultRequestIdentifier
                );

                // The trader fields, country code and number come from the ref parameters after
                // the call, and each match value is paired with the Specified flag returned
                // alongside it.
                this.LastVATCheckApproxResult = new VATCheckApproxResult()
                {
                    CountryCode = countryCode,
                    Exception = null,
                    IsException = false,
                    IsValid = resultValid,
                    RequesterCountryCode = requesterCountryCode,
                    RequesterVATNumber = requesterVatNumber,
                    RequestIdentifier = resultRequestIdentifier,
                    TraderAddress = resultTraderAddress,
                    TraderCity = traderCity,
                    TraderCityMatch = resultTraderCityMatch,
                    TraderCityMatchSpecified = resultTraderCityMatchSpecified,
                    TraderCompanyType = traderCompanyType,
                    TraderCompanyTypeMatch = resultTraderCompanyTypeMatch,
                    TraderCompanyTypeMatchSpecified = resultTraderCompanyTypeMatchSpecified,
                    TraderName = traderName,
                    TraderNameMatch = resultTraderNameMatch,
                    TraderNameMatchSpecified = resultTraderNameMatchSpecified,
                    TraderPostcode = traderPostcode,
                    TraderPostcodeMatch = resultTraderPostcodeMatch,
                    TraderPostcodeMatchSpecified = resultTraderPostcodeMatchSpecified,
                    TraderStreet = traderStreet,
                    TraderStreetMatch = resultTraderStreetMatch,
                    TraderStreetMatchSpecified = resultTraderStreetMatchSpecified,
                    VATNumber = vatNumber
                };

                return this.LastVATCheckApproxResult;
            }
            catch (Exception ex)
            {
                // The failure record keeps only the inputs and the exception; IsValid stays false
                // and every match field keeps its default.
                this.LastVATCheckApproxResult = new VATCheckApproxResult()
                {
                    CountryCode = countryCode,
                    Exception = ex,
                    IsException = true,
                    RequesterCountryCode = requesterCountryCode,
                    RequesterVATNumber = requesterVatNumber,
                    TraderCity = traderCity,
                    TraderCompanyType = traderCompanyType,
                    TraderName = traderName,
                    TraderPostcode = traderPostcode,
                    TraderStreet = traderStreet,
                    VATNumber = vatNumber
                };

                throw ex;
            }
        }
	}
}
