using System;
using System.Diagnostics;

namespace ZENVEREN.ConfigEPTE.Messages
{
    /// <summary>
    /// Trieda chyby
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Pocet vyskytu prvku
        /// </summary>
        private int count;

        /// <summary>
        /// Cas vytvorenia zaznamu
        /// </summary>
        private DateTime created;
        
        /// <summary>
        /// Cas poslednej aktualizacie
        /// </summary>
        private DateTime updated;

        /// <summary>
        /// Spravy kolekcie vyskytov chyby
        /// </summary>
        private TextCollection textCollection = new TextCollection();

        /// <summary>
        /// Ci je zaznam precitany
        /// </summary>
        private bool readed;

        /// <summary>
        /// Typ spravy
        /// </summary>
        private ErrorType errorType;

        /// <summary>
        /// Typ chyby
        /// </summary>
        private TraceEventType messageType;

        /// <summary>
        /// Starts with one text. Count stays 0 and Created and Updated keep their defaults until
        /// MessageCollection.AddMessage sets them.
        /// </summary>
        public Message(string text, TraceEventType messageType, ErrorType type, Exception ex)
        {
            this.textCollection.Add(new MessageText(text, ex));
            this.messageType = messageType;
            this.errorType = type;
        }

        /// <summary>
        /// Pocet vyskytu prvku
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
        /// Datum a cas poslednej modifikacie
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
        /// Text zpravy
        /// </summary>
        public TextCollection TextCollection
        {
            get
            {
                return this.textCollection;
            }
            set
            {
                this.textCollection = value;
            }
        }

        /// <summary>
        /// Ci je zaznam prectena
        /// </summary>
        public bool Readed
        {
            get
            {
                return this.readed;
            }
            set
            {
                this.readed = value;
            }

        }

        /// <summary>
        /// Typ chyby
        /// </summary>
        public ErrorType ErrorType
        {
            get
            {
                return this.errorType;
            }
            set
            {
                this.errorType = value;
            }
        }

        /// <summary>
        /// Typ zpravy
        /// </summary>
        public TraceEventType MessageType
        {
            get
            {
                return this.messageType;
            }
            set
            {
                this.messageType = value;
            }
        }

        /// <summary>
        /// Aktualizuje spravu text a cas posledneho vyskytu
        /// </summary>
        /// <param name="newMessage">Text spravy</param>
        public void Update(MessageText newMessage )
        {
            // Equal texts give equal hash codes, so a repeated text is counted instead of stored
            // again. A null Text on either side throws NullReferenceException.
            bool flag = false;
            foreach (MessageText msgText in this.TextCollection)
            {
                // text zpravy je rovnaky. pripojime z ndolnym datumom vyskytu
                if (msgText.Text.GetHashCode() == newMessage.Text.GetHashCode())
                {
                    // Every matching entry is counted, not only the first. The message's own
                    // Updated is not changed here.
                    msgText.Count++;
                    msgText.Updated = DateTime.Now;
                    flag = true;
                }
            }

            if (!flag)
            {
              // The passed object itself is stored. Its Count is already 1 from the MessageText
              // constructor.
              this.textCollection.Add(newMessage);
            }
        }
    }
}
