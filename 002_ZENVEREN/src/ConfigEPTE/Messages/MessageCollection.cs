using System;
using System.Collections.Generic;

namespace ZENVEREN.ConfigEPTE.Messages
{
    /// <summary>
    /// Trieda reprezentuje kolekciu chybových hlášok pre server aplikacie.
    /// </summary>
    public class MessageCollection : List<Message>
    {
        /// <summary>
        /// Zmaze vsetky zpravy pre parametrovany typ.
        /// </summary>
        /// <param name="type">typ chyby</param>
        public void DeleteMessages(ErrorType type)
        {
            // Removes every message of the given type. An empty collection or a type with no
            // messages leaves it unchanged.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].ErrorType == type)
                {
                    this.RemoveAt(i);
                    // RemoveAt shifts the next item into index i, so i is stepped back to test it.
                    // Without this, two adjacent matches would leave the second one in place.
                    i--;
                }
            }
        }

        /// <summary>
        /// Prida chybu
        /// </summary>
        /// <param name="newMessage">Zprava ktora sa pripoji</param>
        public void AddMessage(Message newMessage)
        {
            // Merges into every existing message of the same ErrorType. Count grows once per text,
            // so a message with two texts adds 2. A message with no texts is always added as a new
            // entry, even when its type is already present.
            bool flag = false;
            foreach (Message message in this)
            {
                if (newMessage.ErrorType == message.ErrorType)                
                {
                    foreach (MessageText msg in newMessage.TextCollection)
                    {
                        message.Update(msg);
                        message.Count++;
                        flag = true;
                    }
                }
            }
            if (!flag)
            {
                newMessage.Count++;
                newMessage.Created = DateTime.Now;
                newMessage.Updated = DateTime.Now;
                newMessage.Readed = false;
                this.Add(newMessage);
            }
        }
    }
}
