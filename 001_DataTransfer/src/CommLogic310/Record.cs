/*
 * Holds one event read from the device: its code, time, direction, function number and a
 * one-character type. All five values are set once by the constructor and are read-only
 * afterwards.
 */
using System;

namespace CommLogic310
{
    public class Record
    {
        /// <summary>
        /// The constructor is the only way to build a Record, and it assigns every field, so these
        /// initial values are always replaced by its arguments.
        /// </summary>
        DateTime time;
        string code = "";
        Direction direction;
        int functionNo;
        char type = '*';

        public Record(string code, DateTime time, Direction direction, int functionNo, char type)
        {
            this.time = time;
            this.code = code;
            this.direction = direction;
            this.functionNo = functionNo;
            this.type = type;
        }

        public string Code
        {
            get { return code; }
        }

        public char Type
        {
            get { return type; }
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
