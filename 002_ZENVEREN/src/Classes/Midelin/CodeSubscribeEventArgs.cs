/*
 * Carries the result of a code sign-in through an event: the entered code, whether the sign-in
 * succeeded, and the user's full name, id and available credit, each starting empty, false or
 * zero.
 */
using System;

namespace ZENVEREN.Classes.Midelin
{
    public class CodeSubscribeEventArgs : EventArgs
    {
        private string code = "";
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        bool loged = false;
        public bool Loged
        {
            get { return loged; }
            set { loged = value; }
        }
        private string fullName = "";
        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }
        private string userId = "";
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        /// <summary>
        /// Nullable, so a handler can report the credit as unknown, but it starts at 0 rather than
        /// null.
        /// </summary>
        private decimal? dispKredit = 0;
        public decimal? DispKredit
        {
            get { return dispKredit; }
            set { dispKredit = value; }
        }
    }
}
