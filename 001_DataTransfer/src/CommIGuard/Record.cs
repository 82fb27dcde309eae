/*
 * Holds one parsed log entry from the terminal: the zero-padded code, the time, the direction and
 * the function number. All values are set in the constructor and can only be read afterwards.
 */
using System;

namespace CommIGuard
{
    public class Record
    {
        private DateTime time;
        private Direction direction;
        /// <summary>
        /// Guard sets this to 0 for IN, 1 to 4 for F1 to F4, and 5 for OUT.
        /// </summary>
        private int functionNo;
        private string code = "";

        public Record(string code, DateTime time, Direction direction, int functionNo)
        {
            this.time = time;
            this.code = code;
            this.direction = direction;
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

        public Direction Direction
        {
            get { return direction; }
        }

        public int FunctionNo
        {
            get { return functionNo; }
        }
    }
}
