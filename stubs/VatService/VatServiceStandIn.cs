// Stand-in for the online EU VAT number check service (VIES), for tests on this machine: serves the
// SOAP operations checkVat and checkVatApprox over HttpListener from a tab-separated register file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace Stubs.VatService
{
    /// <summary>
    /// Local VAT number check service. Validates the request like the online service (country code
    /// of two letters known to the register, alphanumeric number, else a SOAP fault INVALID_INPUT)
    /// and answers from the register: valid with name and address when the number is registered.
    /// </summary>
    public class VatServiceStandIn
    {
        public const string TypesNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private HttpListener listener;
        private Thread thread;
        private List<Trader> register;
        private int requestCounter;

        /// <summary>One line of the register file.</summary>
        private class Trader
        {
            public string CountryCode, VatNumber, Name, Address, CompanyType, Street, Postcode, City;
        }

        /// <summary>
        /// Loads the register and starts serving at the prefix, e.g. "http://127.0.0.1:8080/".
        /// </summary>
        public void Start(string prefix, string dataFile)
        {
            register = LoadRegister(dataFile);
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "VatServiceStandIn" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            thread.Join(2000);
            listener = null;
        }

        private static List<Trader> LoadRegister(string dataFile)
        {
            List<Trader> traders = new List<Trader>();
            foreach (string line in File.ReadAllLines(dataFile, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                if (f.Length < 4) throw new FormatException("Register line needs at least country, number, name, address: " + line);
                traders.Add(new Trader
                {
                    CountryCode = f[0].Trim(), VatNumber = f[1].Trim(), Name = f[2].Trim(), Address = f[3].Trim(),
                    CompanyType = f.Length > 4 ? f[4].Trim() : null,
                    Street = f.Length > 5 ? f[5].Trim() : null,
                    Postcode = f.Length > 6 ? f[6].Trim() : null,
                    City = f.Length > 7 ? f[7].Trim() : null,
                });
            }
            return traders;
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // listener closed
                try { Handle(context); }
                catch (Exception) { try { context.Response.Abort(); } catch (Exception) { } }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string answer;
            int status = 200;
            try
            {
                XmlDocument request = new XmlDocument();
                using (Stream input = context.Request.InputStream) request.Load(input);
                XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
                ns.AddNamespace("s", SoapNamespace);
                XmlElement operation = request.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
                if (operation == null || operation.NamespaceURI != TypesNamespace) throw new InvalidInputException();

                if (operation.LocalName == "checkVat") answer = CheckVat(operation);
                else if (operation.LocalName == "checkVatApprox") answer = CheckVatApprox(operation);
                else throw new InvalidInputException();
            }
            catch (Exception ex) when (ex is InvalidInputException || ex is XmlException)
            {
                status = 500;
                // Every fault here is INVALID_INPUT with code soap:Server. The real service also
                // reports other faults, such as MS_UNAVAILABLE, SERVICE_UNAVAILABLE or TIMEOUT.
                answer = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>INVALID_INPUT</faultstring><detail /></soap:Fault>";
            }

            byte[] body = new UTF8Encoding(false).GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNamespace + "\"><soap:Body>"
                + answer + "</soap:Body></soap:Envelope>");
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private class InvalidInputException : Exception { }

        private static string Field(XmlElement operation, string name)
        {
            XmlNode node = operation.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == name);
            return node == null ? null : node.InnerText;
        }

        /// <summary>Checks the country code and number format; returns the registered trader or null.</summary>
        private Trader Lookup(string countryCode, string vatNumber)
        {
            CheckFormat(countryCode, vatNumber);
            return register.FirstOrDefault(t => t.CountryCode == countryCode && t.VatNumber == vatNumber);
        }

        private void CheckFormat(string countryCode, string vatNumber)
        {
            if (countryCode == null || !Regex.IsMatch(countryCode, "^[A-Z]{2}$")) throw new InvalidInputException();
            // A well-formed country code that no register line uses is refused here, while the
            // real service accepts any member state's code and answers valid or invalid.
            if (!register.Any(t => t.CountryCode == countryCode)) throw new InvalidInputException();
            if (vatNumber == null || !Regex.IsMatch(vatNumber, "^[0-9A-Za-z]{1,12}$")) throw new InvalidInputException();
        }

        private string CheckVat(XmlElement operation)
        {
            string countryCode = Field(operation, "countryCode");
            string vatNumber = Field(operation, "vatNumber");
            Trader trader = Lookup(countryCode, vatNumber);

            StringBuilder sb = new StringBuilder();
            sb.Append("<checkVatResponse xmlns=\"" + TypesNamespace + "\">");
            Element(sb, "countryCode", countryCode);
            Element(sb, "vatNumber", vatNumber);
            Element(sb, "requestDate", DateTime.Today.ToString("yyyy-MM-dd"));
            Element(sb, "valid", trader != null ? "true" : "false");
            Element(sb, "name", trader != null ? trader.Name : "---");
            Element(sb, "address", trader != null ? trader.Address : "---");
            sb.Append("</checkVatResponse>");
            return sb.ToString();
        }

        private string CheckVatApprox(XmlElement operation)
        {
            string countryCode = Field(operation, "countryCode");
            string vatNumber = Field(operation, "vatNumber");
            Trader trader = Lookup(countryCode, vatNumber);
            string requesterCountryCode = Field(operation, "requesterCountryCode");
            string requesterVatNumber = Field(operation, "requesterVatNumber");
            bool hasRequester = !String.IsNullOrEmpty(requesterCountryCode) || !String.IsNullOrEmpty(requesterVatNumber);
            if (hasRequester) CheckFormat(requesterCountryCode, requesterVatNumber);

            StringBuilder sb = new StringBuilder();
            sb.Append("<checkVatApproxResponse xmlns=\"" + TypesNamespace + "\">");
            Element(sb, "countryCode", countryCode);
            Element(sb, "vatNumber", vatNumber);
            Element(sb, "requestDate", DateTime.Today.ToString("yyyy-MM-dd"));
            Element(sb, "valid", trader != null ? "true" : "false");
            // The match results produced here are only 1 or 2, whereas the real service can also
            // answer 3, not processed.
            string[][] fields =
            {
                new[] { "traderName", Field(operation, "traderName"), trader?.Name },
                new[] { "traderCompanyType", Field(operation, "traderCompanyType"), trader?.CompanyType },
                new[] { "traderStreet", Field(operation, "traderStreet"), trader?.Street },
                new[] { "traderPostcode", Field(operation, "traderPostcode"), trader?.Postcode },
                new[] { "traderCity", Field(operation, "traderCity"), trader?.City },
            };
            if (trader != null)
            {
                Element(sb, "traderName", trader.Name);
                Element(sb, "traderCompanyType", trader.CompanyType);
                Element(sb, "traderAddress", trader.Address);
                Element(sb, "traderStreet", trader.Street);
                Element(sb, "traderPostcode", trader.Postcode);
                Element(sb, "traderCity", trader.City);
            }
            // Match codes only for fields the requester gave and only for a registered number:
            // 1 = the same (ignoring case and spaces), 2 = different.
            if (trader != null)
                foreach (string[] f in fields)
                    if (!String.IsNullOrEmpty(f[1]))
                        Element(sb, f[0] + "Match", Normalize(f[1]) == Normalize(f[2]) ? "1" : "2");
            if (hasRequester && trader != null)
                Element(sb, "requestIdentifier", "WAPI" + Interlocked.Increment(ref requestCounter).ToString("D10"));
            sb.Append("</checkVatApproxResponse>");
            return sb.ToString();
        }

        private static string Normalize(string value)
        {
            return value == null ? "" : Regex.Replace(value, @"\s+", "").ToUpperInvariant();
        }

        private static void Element(StringBuilder sb, string name, string value)
        {
            if (value == null) return;
            sb.Append('<').Append(name).Append('>').Append(System.Security.SecurityElement.Escape(value)).Append("</").Append(name).Append('>');
        }
    }
}
