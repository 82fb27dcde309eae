using System;

namespace ZENVEREN.ConfigEPTE.Messages
{
    /// <summary>
    /// Trieda reprezentuje text spravy v zozname chyb
    /// </summary>
    public class MessageText
    {
        /// <summary>
        /// Text vynimky
        /// </summary>
        private Exception ex;

        /// <summary>
        /// Text spravy
        /// </summary>
        private string text;

        /// <summary>
        /// Pocet vyskytu spravy
        /// </summary>
        private int count;

        /// <summary>
        /// Datum a cas vytvorenia spravy
        /// </summary>
        private DateTime created = DateTime.Now;

        /// <summary>
        /// Datum a cas poslednej aktualizacie spravy
        /// </summary>
        private DateTime updated = DateTime.Now;

        /// <summary>
        /// Count starts at 1 because creating the text is its first occurrence. Created and Updated
        /// take the local time at construction through the field initializers.
        /// </summary>
        public MessageText(string text, Exception ex)
        {
            this.text = text;
            this.ex = ex;
            this.count = 1;
        }

        /// <summary>
        /// Vynimka
        /// </summary>
        public Exception Ex
        {
            get
            {
                return this.ex;
            }
            set
            {
                this.ex = value;
            }
        }

        /// <summary>
        /// Text spravy
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        /// <summary>
        /// Pocet ako casto sa udalost opakuje
        /// </summary>
        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }

        /// <summary>
        /// Datum a cas vytvorenia
        /// </summary>
        public DateTime Created
        {
            get
            {
                return this.created;
            }
            set
            {
                this.created = value;
            }
        }

        /// <summary>
        /// Datum a cas poslednej zmeny
        /// </summary>
        public DateTime Updated
        {
            get
            {
                return this.updated;
            }
            set
            {
                this.updated = value;
            }
        }

        /// <summary>
        /// Object to String.
        /// </summary>
        public override string ToString()
        {
            // No space before the parenthesis: text "Timeout" seen 3 times gives "<created>
            // Timeout(3)". Created is formatted with the current culture. A null text contributes
            // an empty string.
            return created.ToString() + " " + text + "(" + count.ToString() + ")";
        }
    }
}
