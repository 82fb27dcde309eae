/*
 * Holds one record read from the terminal (card code, time, function number), which cannot change
 * after construction, and builds it from the terminal's text reply.
 */
using System;
using System.Globalization;

namespace Comm
{
    /// <summary>
    /// Záznam (snímanie) terminálu EECP.
    /// </summary>
    public class Record
    {
        private const string TimeFormat = "yyyyMMddHHmmss";

        private string code = "";
        private DateTime time;
        private int functionNo;

        public Record(string code, DateTime time, int functionNo)
        {
            this.code = code;
            this.time = time;
            this.functionNo = functionNo;
        }

        public string Code
        {
            get { return code; }
        }

        public DateTime Time
        {
            get { return time; }
        }

        /// <summary>
        /// Číslo tlačidla (funkcie), ktoré bolo pri snímaní zvolené.
        /// </summary>
        public int FunctionNo
        {
            get { return functionNo; }
        }

        /// <summary>
        /// Prevedie odpoveď na GetRecord: "yyyyMMddHHmmss funkcia kód" (oddelené medzerou).
        /// </summary>
        public static Record ConvertStringToRecord(string record, EECPVersion version)
        {
            // The split limit of 3 keeps everything after the second space as the code, so a code
            // with spaces stays whole: "T 2 AB CD" gives "T", "2" and "AB CD".
            string[] parts = record.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A reply with fewer than three parts, such as one with no code, is rejected.
            if (parts.Length != 3)
                throw new Exception("Nesprávny formát záznamu z terminálu: '" + record + "'.");
            // The time must have exactly the fourteen digits of TimeFormat. A function number that
            // is not an integer makes int.Parse throw.
            return new Record(parts[2], DateTime.ParseExact(parts[0], TimeFormat, CultureInfo.InvariantCulture), int.Parse(parts[1]));
        }
    }
}
