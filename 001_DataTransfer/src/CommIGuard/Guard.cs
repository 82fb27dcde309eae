/*
 * Fetches a range of access log entries from a terminal over HTTP and turns each text line into a
 * Record. The parameterless ReadRecords works out a range from GuardSettings.DaysBefore up to now
 * and passes it to the ranged overload, which builds the URL from GuardSettings.IpAddress,
 * downloads the plain-text report and hands it to ConvertRecords. ConvertRecords splits the text
 * into lines and calls ConvertRecord for each one. ConvertRecord uses GetFunc to turn the function
 * text into a number and GetDir to turn that number into a Direction. ConvertData is a separate
 * helper that replaces accented letters with plain ASCII ones.
 */
using Comm;
using DataTransfer.Classes.Data;
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Net;
using Design = Tools.ComponentModel.Design;

namespace CommIGuard
{
    public class Guard
    {
        /// <summary>
        /// Read again on every ReadRecords call, so a change made through the property takes effect
        /// on the next read.
        /// </summary>
        private GuardSettings guardSettings;
        public Guard(GuardSettings settings)
        {
            guardSettings = settings;
        }

        public GuardSettings GuardSettings
        {
            get { return guardSettings; }
            set { guardSettings = value; }
        }

        public List<Record> ReadRecords()
        {
            // With DaysBefore of 15, the range runs from fifteen days before the current moment up
            // to the current moment.
            return ReadRecords(DateTime.Now - new TimeSpan(guardSettings.DaysBefore, 0, 0, 0), DateTime.Now);
        }

        public List<Record> ReadRecords(DateTime dateFrom, DateTime dateTo)
        {
            // The "yyy" specifier gives a year of at least three digits, so a normal four-digit
            // year is written in full. The colons in the formatted text are then replaced with
            // %2F, the URL encoding of a slash.
            string url = "http://" + GuardSettings.IpAddress + "/Admins/ex.txt?FileFormat=.txt&Period=Range&DateFrom=" + dateFrom.ToString("MM:dd:yyy").Replace(":", "%2F") + "&DateTo=" + dateTo.ToString("MM:dd:yyy").Replace(":", "%2F") + "&ReportFormat=Log";
            WebRequest req = WebRequest.Create(url);
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            // Only an OK response with exactly the text/plain content type is parsed. A non-plain
            // type throws below, and a plain response with any other status falls through and
            // returns null.
            if (resp.StatusCode == HttpStatusCode.OK && resp.ContentType == "text/plain")
            {
                Stream stream = resp.GetResponseStream();
                StreamReader streamReader = new StreamReader(stream);
                string text = streamReader.ReadToEnd().Trim();
                stream.Flush();
                return ConvertRecords(text);
            }
            else if (resp.ContentType != "text/plain")
            {
                throw new Exception("Odpoveď zariadenia iGuard na požiadavku vrátenia záznamov nebol text (plain text).");
            }
            return null;
        }

        private List<Record> ConvertRecords(string txt)
        {
            List<Record> records = new List<Record>();
            // Empty lines are dropped here, and any trailing carriage return stays in the last
            // field of its line.
            string[] txtRecords = txt.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Record r = null;

            foreach (string txtRecord in txtRecords)
            {
                r = ConvertRecord(txtRecord);
                if (r != null)
                {
                    records.Add(r);
                }
            }
            return records;
        }

        private Record ConvertRecord(string txt)
        {
            string[] fields = txt.Split(new char[] { ',' });

            // Five fields are enough for the alarm check below, which reads field 2.
            if (fields.Length < 5) // nemá správny formát
            {
                return null;
            }
            int shift = 0;
            if (fields[2].Trim() == "\"---\"") // ide o poplach a index sa posunie o jedno miesto doprava
            {
                shift = 1;
            }

            // A normal line needs at least 10 fields, while a shifted alarm line needs only 9.
            if (fields.Length < 10 - shift) // nemá správny formát
            {
                return null;
            }

            // Quotes and spaces are removed and the code is padded to 12 digits, so "\"42\""
            // becomes "000000000042".
            string code = fields[1].Replace("\"", "").Trim().PadLeft(12, '0');
            // Date and time come from fields 6 and 7 on a normal line and from 5 and 6 on a
            // shifted one, and the function comes from field 9 or 8.
            string dt = fields[6 - shift].Replace("\"", "").Trim();
            string t = fields[7 - shift].Replace("\"", "").Trim();
            string func = fields[9 - shift].Replace("\"", "").Trim();
            Record record = null;
            // The date is parsed with the invariant culture. NoCurrentDateDefault makes a time
            // with no date fall on 1 January of year 1 instead of today. A value that cannot be
            // parsed throws, which ends the whole ReadRecords call.
            DateTime entryTime = DateTime.Parse(dt + " " + t, new CultureInfo(""), DateTimeStyles.NoCurrentDateDefault);
            int funcNo = GetFunc(func);

            record = new Record(code, entryTime, GetDir(funcNo), funcNo);

            return record;
        }

        /// <summary>
        /// The match ignores case because of ToUpper. Any other text throws, so one line with an
        /// unknown function fails the whole read instead of being skipped.
        /// </summary>
        private int GetFunc(string f)
        {
            switch (f.ToUpper())
            {
                case "IN": return 0;
                case "F1": return 1;
                case "F2": return 2;
                case "F3": return 3;
                case "F4": return 4;
                case "OUT": return 5;
                default: throw new Exception("Neznáma funkcia.");
            }
        }

        /// <summary>
        /// Only 0 (IN) and 5 (OUT) have a direction. The numbers 1 to 4 for F1 to F4 give
        /// Undefined.
        /// </summary>
        private Direction GetDir(int f)
        {
            switch (f)
            {
                case 0:
                    return Direction.Into;
                case 5:
                    return Direction.OutOf;
                default: return Direction.Undefined;
            }
        }

        /// <summary>
        /// The string is rebuilt one character at a time, so "Žilina" becomes "Zilina". Characters
        /// that have no case below, including other accented letters, are copied unchanged.
        /// </summary>
        internal string ConvertData(string data)
        {
            string result = "";
            foreach(char c in data)
            {
                switch(c)
                {
                    case 'ú':
                        result += 'u';
                        break;
                    case 'ý':
                        result += 'y';
                        break;
                    case 'á':
                    case 'ä':
                        result += 'a';
                        break;
                    case 'é':
                        result += 'e';
                        break;
                    case 'í':
                        result += 'i';
                        break;
                    case 'ľ':
                    case 'ĺ':
                        result += 'l';
                        break;
                    case 'ň':
                        result += 'n';
                        break;
                    case 'ó':
                    case 'ô':
                        result += 'o';
                        break;
                    case 'č':
                        result += 'c';
                        break;
                    case 'š':
                        result += 's';
                        break;
                    case 'ť':
                        result += 't';
                        break;
                    case 'ž':
                        result += 'z';
                        break;
                    case 'Á':
                        result += 'A';
                        break;
                    case 'É':
                        result += 'E';
                        break;
                    case 'Í':
                        result += 'I';
                        break;
                    case 'Ľ':
                    case 'Ĺ':
                        result += 'L';
                        break;
                    case 'Ň':
                        result += 'N';
                        break;
                    case 'Ó':
                        result += 'O';
                        break;
                    case 'Ú':
                        result += 'U';
                        break;
                    case 'Č':
                        result += 'C';
                        break;
                    case 'Š':
                        result += 'S';
                        break;
                    case 'Ť':
                        result += 'T';
                        break;
                    case 'Ž':
                        result += 'Z';
                        break;
                    case 'Ř':
                        result += 'R';
                        break;
                    case 'Ý':
                        result += 'Y';
                        break;
                    case 'Ď':
                        result += 'D';
                        break;
                    case 'ď':
                        result += 'd';
                        break;
                    case 'Ě':
                        result += 'E';
                        break;
                    default:
                        result += c;
                        break;

                }
            }
            return result;
        }
    }
}
