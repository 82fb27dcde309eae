using System;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Spojenie s databázou jedálne sa nepodarilo nadviazať (výpadok spojenia).
    /// </summary>
    public class ConnectionLostException : Exception
    {
        public ConnectionLostException(string message, Exception innerException) : base(message, innerException) { }
    }
}
