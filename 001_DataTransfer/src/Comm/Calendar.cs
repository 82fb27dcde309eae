using System;

namespace Comm
{
    /// <summary>
    /// Kalendár prístupu terminálu EECP (príkaz AddCalendar).
    /// </summary>
    public class Calendar
    {
        public int Id { get; set; }
        public CalendarAcces Acces { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }

        /// <summary>
        /// Parametre príkazu AddCalendar: id a prístup (ako v DeleteCalendar), potom od a do (yyyyMMddHHmm).
        /// </summary>
        public string GetString(EECPVersion version)
        {
            return Id.ToString() + (int)Acces + " " + From.ToString("yyyyMMddHHmm") + " " + To.ToString("yyyyMMddHHmm");
        }
    }
}
