/*
 * Holds the data of one scan: an id, a code, a time, a device name, a direction and a reason.
 * RecordCollection is a plain list of these records, and neither type adds any logic beyond
 * storing and returning values.
 */
using System;
using System.Collections.Generic;
using DataTransfer.Classes.Global;

namespace ZENVEREN.Classes.Data
{
    /// <summary>
    /// kolekcia snimatí
    /// </summary>
    public class RecordCollection : List<Record>
    {
        /// <summary>
        /// Adds nothing to List&lt;Record&gt;, so a new collection starts empty and keeps the
        /// list's own ordering and duplicate rules.
        /// </summary>
        public RecordCollection()
        {
        }
    }

    /// <summary>
    /// snímanie
    /// </summary>
    public class Record
    {
        /// <summary>
        /// Backing fields. The matching properties read and write them without any checks, so null
        /// codes or a default Time of DateTime.MinValue are accepted as they are.
        /// </summary>
        private int id;
        private string code;
        private DateTime time;
        /// <summary>
        /// The type is spelled out with its namespace, which keeps this field apart from the
        /// property that has the same name.
        /// </summary>
        private DataTransfer.Classes.Data.Direction direction;
        private DefaultReader reason;

        /// <summary>
        /// id snímania
        /// </summary>
        public int Id
        {
            get { 
                return this.id; 
            }
            set {
                this.id = value;
            }
        }

        /// <summary>
        /// kód snímania
        /// </summary>
        public string Code 
        {
            get { 
                return this.code; 
            }
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// čas snímania
        /// </summary>
        public DateTime Time
        {
            get { 
                return this.time; 
            }
            set 
            {
                this.time = value;
            }
        }

        /// <summary>
        /// meno terminálu
        /// </summary>
        public string DeviceName
        {
            // Auto-property with no backing field, unlike the other members. It stays null until a
            // caller sets it.
            get;
            set;
        }

        /// <summary>
        /// smer snímania
        /// </summary>
        public DataTransfer.Classes.Data.Direction Direction 
        {
            get { 
                return this.direction; 
            }
            set 
            {
                this.direction = value;
            }
        }

        /// <summary>
        /// dôvod snímania
        /// </summary>
        public DefaultReader Reason
        {
            get {
                return this.reason;
            }
            set
            {
                this.reason = value;
            }
        }
    }
}
