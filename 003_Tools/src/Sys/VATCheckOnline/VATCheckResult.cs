/*
 * Carries the outcome of one plain VAT check made by VATCheck: validity, the trader name and
 * address from the service and the number checked, or the exception of a failed call.
 * ExceptionType sorts a failure into a coarse category on first read and caches it, and ToString
 * gives a one-line summary. The ProgId and AutoDual interface expose the class to COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Tools.Sys.VATCheckOnline
{
    [ProgId("Garvatia.ToolsF.VATCheckResult")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class VATCheckResult
	{
        public bool IsValid { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string CountryCode { get; set; }

        public string VATNumber { get; set; }

        public string VATNumberWithCountryCode
        {
            get { return String.Format("{0}{1}", CountryCode, VATNumber); }
        }

        public bool IsException { get; set; }

        /// <summary>
        /// Null until ExceptionType is first read or set; after that, the cached value is returned
        /// even if IsException or Exception change later.
        /// </summary>
        private CheckVATExceptionType? exceptionType = null;
        
        public CheckVATExceptionType ExceptionType
        {
            get
            {
                if (exceptionType == null)
                {
                    // Input errors count as FormatException: an exception whose type is exactly
                    // ArgumentNullException or FormatException (subclasses don't match), or any
                    // message containing INVALID_INPUT in any letter case. Everything else,
                    // including no exception at all, is None.
                    if (!IsException) this.ExceptionType = CheckVATExceptionType.None;
                    else if (this.Exception == null) this.ExceptionType = CheckVATExceptionType.None;
                    else if (this.Exception.GetType() == typeof(ArgumentNullException) || this.Exception.GetType() == typeof(FormatException)) this.ExceptionType = CheckVATExceptionType.FormatException;
                    //Invalid input
                    else if (this.Exception.Message.ToUpper().IndexOf("INVALID_INPUT") >= 0) this.ExceptionType = CheckVATExceptionType.FormatException;
                    else this.ExceptionType = CheckVATExceptionType.None;
                }

                return (CheckVATExceptionType)exceptionType;
            }

            set
            {
                exceptionType = value;
            }
        }

        [ComVisible(false)]
        public Exception Exception { get; set; }

        public string ExceptionMessage
        {
            get
            {
                return this.Exception.Message;
            }
        }

        public override string ToString()
        {
            if (!this.IsException)
            {
                if (!this.IsValid)
                {
                    return String.Format("{0} is invalid", VATNumberWithCountryCode);
                }
                else
                {
                    return String.Format("{0} is valid, {1}, {2}", VATNumberWithCountryCode, this.Name, this.Address);
                }
            }
            else
            {
                return String.Format("{0} - {1}", VATNumberWithCountryCode, this.ExceptionMessage);
            }
        }
	}
}
