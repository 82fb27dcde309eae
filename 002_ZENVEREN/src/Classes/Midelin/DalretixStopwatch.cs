using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Dalretix stopky
    /// </summary>
    public class DalretixStopwatch : Stopwatch
    {
        /// <summary>
        /// Zda se při vkláadná události stopky nezastaví a zpět o nuly nenastaví
        /// </summary>
        bool resetByAdd = false;
        /// <summary>
        /// Zda se při vkláadná události stopky nezastaví a zpět o nuly nenastaví
        /// </summary>
        public bool AddZeroToList
        {
            // Backed by addZeroToList, declared at the end of the class, which defaults to true.
            get { return addZeroToList; }
            set { addZeroToList = value; }
        }
        /// <summary>
        /// Zda se při vkláadná události stopky nezastaví a zpět o nuly nenastaví
        /// </summary>
        public bool ResetByAdd
        {
            // When true, each event stops the stopwatch and restarts it from zero after recording.
            // Each stored time is then the duration since the previous event.
            get { return resetByAdd; }
            set { resetByAdd = value; }
        }

        /// <summary>
        /// Seznan událostí DALRETIX
        /// </summary>
        List<DalretixStopwatchEvent> eventsList = new List<DalretixStopwatchEvent>();
        /// <summary>
        /// Seznan událostí DALRETIX
        /// </summary>
        public List<DalretixStopwatchEvent> EvetnsList
        {
            get
            {
                // The getter replaces a null list, so callers never receive null.
                if (eventsList == null)
                    eventsList = new List<DalretixStopwatchEvent>();

                return eventsList;
            }
            set { eventsList = value; }
        }

        /// <summary>
        /// Vyčistí seznam událostí
        /// </summary>
        public void CleaeEventList()
        {
            EvetnsList = new List<DalretixStopwatchEvent>();
        }

        /// <summary>
        /// Přidá událost do seznamu včetně času podle stopek
        /// </summary>
        /// <param name="text"></param>
        public void AddEvent(string text, params object[] args)
        {
            // Used only when args are given. Literal braces in text must then be doubled, or
            // String.Format throws FormatException.
            AddEvent(String.Format(text, args));
        }

        /// <summary>
        /// Přidá událost do seznamu včetně času podle stopek
        /// </summary>
        /// <param name="text"></param>
        public void AddEvent(EventLevel level, string text, params object[] args)
        {
            AddEvent(level, String.Format(text, args));
        }

        /// <summary>
        /// Přidá událost do seznamu včetně času podle stopek
        /// </summary>
        /// <param name="text"></param>
        public void AddEvent(string text)
        {
            AddEvent(text, ResetByAdd, AddZeroToList, EventLevel.Normal);
        }

        /// <summary>
        /// Přidá událost do seznamu včetně času podle stopek
        /// </summary>
        /// <param name="text"></param>
        public void AddEvent(EventLevel level, string text)
        {
            AddEvent(text, ResetByAdd, AddZeroToList, level);
        }

        DateTime lastWriteTime = DateTime.Now;

        public DateTime LastWriteTime
        {
            get { return lastWriteTime; }
            set { lastWriteTime = value; }
        }

        /// <summary>
        /// Přidá událost do seznamu včetně času podle stopek
        /// </summary>
        /// <param name="text"></param>
        /// <param name="resetSw">Zda se při vkláadná události stopky nezastaví a zpět o nuly nenastaví</param>
        /// <param name="level">Úroveň logu</param>
        /// <param name="addZeroToList">Zda se zapíší i události, kdy po spuštění/vypnutí stopek v dané chvíli neuběhlo ani milisekunda</param>
        public void AddEvent(string text, bool resetSw, bool addZeroToList, EventLevel level)
        {
            // Outside debug mode nothing is recorded or written, and the stopwatch is not reset.
            if (!GlobalMidelin.IsDebugMode)
                return;
            if (resetSw)
                Stop();

            // Events at 0 ms are dropped unless addZeroToList is set. A stopwatch that was never
            // started always reads 0.
            if (ElapsedMilliseconds != 0 || addZeroToList)
                EvetnsList.Add(new DalretixStopwatchEvent() { Text = text, Time = this.Elapsed, Level = level });


            // Flushes when the 51st event arrives or 20 seconds have passed since the last write.
            // This is checked only when an event is added.
            if (EvetnsList.Count > 50 || (DateTime.Now -LastWriteTime).TotalSeconds > 20)
            {
                try
                {
                    if (EvetnsList.Count > 0)
                    {
                        // One file per day, appended to and written in code page 1250. A missing
                        // folder throws, which is caught below.
                        var filePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), String.Format(@"lorviTo\Terminal\coverage_{0}.html", DateTime.Now.ToString("yyMMdd")));
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, true, Encoding.GetEncoding(1250));
                        sw.WriteLine(DateTime.Now.ToString(GlobalMidelin.ShowDateTimeFormatMiliseconds));
                        sw.Write(GetEventListString(true));
                        sw.Close();
                        sw.Dispose();
                        EvetnsList.Clear();
                        // The list restarts with a marker, so each dump after the first begins
                        // with it.
                        EvetnsList.Add(new DalretixStopwatchEvent() { Level = EventLevel.Normal, Text = "Clear events", Time = this.Elapsed });
                    }
                    // Updated even when there was nothing to write, restarting the 20-second
                    // interval.
                    LastWriteTime = DateTime.Now;
                }
                catch (Exception ex)
                {
                    // On failure LastWriteTime stays old and the list is kept, so the next event
                    // retries the write.
                    Dalretix.Classes.LogService.LogError(101, "Add coverage event", ex);
                }
            }

            // The restart comes after any file write, so writing time is not counted toward the
            // next event.
            if (resetSw)
            {
                Reset();
                Start();
           }
        }


        /// <summary>
        /// Vrací celý seznam stopky ve formě textu
        /// </summary>
        /// <returns></returns>
        public string GetEventListString(bool html)
        {
            string retVal = "";

            if (EvetnsList == null)
                return "";

            // Lower values are more important. Low is the largest level, so every defined level
            // passes this filter.
            EventLevel maxLevel = EventLevel.Low;
            // In reset mode each time is already a per-event duration, so no difference column is
            // computed.
            if (ResetByAdd)
            {
                foreach (var item in EvetnsList)
                {
                    if (item.Level <= maxLevel)
                    {
                        retVal += String.Format("{0}:{1}{2}", item.Text, item.Time.TotalMilliseconds.ToString("###,###,###,##0.###"), html ? "</br>\n" : "\n");
                    }
                }
            }
            else
            {
                
                string format = "###,###,###,##0.000";
                TimeSpan? prevTime = null;
                foreach (var item in EvetnsList)
                {
                    if (item.Level <= maxLevel)
                    {
                        var totalMillisecond = item.Time.TotalMilliseconds.ToString(format);
                        var dif = "";
                        // The difference is left blank for the first shown event and when the time
                        // went backwards, for example after a reset. Example: 12.5 then 20.0 gives
                        // 7.500.
                        if (prevTime != null && item.Time.TotalMilliseconds >= prevTime.Value.TotalMilliseconds)
                            dif = (item.Time.TotalMilliseconds - prevTime.Value.TotalMilliseconds).ToString(format);
                        if (html)
                            retVal += String.Format("<tr><td>{0}</td><td align=\"right\">{1}</td><td align=\"right\">{2}</td></tr>", item.Text, totalMillisecond, dif);
                        else
                            retVal += String.Format("{0}:{1}ms {2}\r\n", item.Text, totalMillisecond, string.IsNullOrEmpty(dif) ? "" : String.Format("({0}ms)", dif));
                        
                        prevTime = item.Time;
                    }
                }
            }
            if (html)
                retVal = String.Format("<table class=\"dalretix-grid-view color1-gird\"><tr><th>Event</th><th>Time(ms)</th><th>Duration(ms)</th></tr>{0}</table>", retVal);
            return retVal;
        }

        public class DalretixStopwatchEvent
        {
            private TimeSpan time;
            private string text;
            private EventLevel level;

            public TimeSpan Time
            {
                get { return time; }
                set { time = value; }
            }
            public string Text
            {
                get { return text; }
                set { text = value; }
            }
            public EventLevel Level
            {
                get { return level; }
                set { level = value; }
            }
        }

        private bool addZeroToList = true;

        /// <summary>
        /// A smaller number means a higher level, and GetEventListString filters by this order.
        /// </summary>
        public enum EventLevel
        {
            High = 10,
            AboveNormal = 20,
            Normal = 30,
            BelowNormal = 40,
            Low = 50,
        }
    }
}
