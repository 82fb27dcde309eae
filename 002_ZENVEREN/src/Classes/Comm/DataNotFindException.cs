/*
 * Exception carrying only a message, which GetCardId throws when no card matches.
 */
using System;

namespace ZENVEREN.Classes.Comm
{
    public class DataNotFindException : Exception
    {
        public DataNotFindException(string msg) : base(msg) { }
    }
}
