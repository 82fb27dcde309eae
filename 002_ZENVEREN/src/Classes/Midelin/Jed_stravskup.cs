/*
 * Maps each row of the dbo.Jed_stravskup table to a plain object for LINQ to SQL, with two
 * required integer columns and two optional date columns. Each property reads and writes its
 * private backing field, which the mapping reaches directly through the Storage setting.
 */
namespace ZENVEREN.Classes.Midelin
{
    using System.Data.Linq.Mapping;
    
    
    /// <summary>
    /// Nothing here marks an identity column, so no column is declared the primary key for change
    /// tracking.
    /// </summary>
    [Table(Name="dbo.Jed_stravskup")]
    public class Jed_stravskup
    {
        private int _strav_id;
        public Jed_stravskup()
        {
        }
        
        /// <summary>
        /// UpdateCheck.Never keeps this column out of the optimistic concurrency comparison made
        /// when changes are submitted.
        /// </summary>
        [Column(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL")]
        public int strav_id
        {
            get
            {
                return this._strav_id;
            }
            set
            {
                if ((this._strav_id != value))
                {
                    this._strav_id = value;
                }
            }
        }
        
        private int _skup_id;
        
        [Column(UpdateCheck=UpdateCheck.Never, Storage="_skup_id", DbType="Int NOT NULL")]
        public int skup_id
        {
            get
            {
                return this._skup_id;
            }
            set
            {
                if ((this._skup_id != value))
                {
                    this._skup_id = value;
                }
            }
        }
        
        /// <summary>
        /// A null value maps to a database NULL, since the DbType has no NOT NULL.
        /// </summary>
        private System.Nullable<System.DateTime> _dat_od;
        
        [Column(UpdateCheck=UpdateCheck.Never, Storage="_dat_od", DbType="DateTime")]
        public System.Nullable<System.DateTime> dat_od
        {
            get
            {
                return this._dat_od;
            }
            set
            {
                // The lifted != treats two nulls as equal, so assigning null over null leaves the
                // field untouched.
                if ((this._dat_od != value))
                {
                    this._dat_od = value;
                }
            }
        }
        
        private System.Nullable<System.DateTime> _dat_do;
        
        [Column(UpdateCheck=UpdateCheck.Never, Storage="_dat_do", DbType="DateTime")]
        public System.Nullable<System.DateTime> dat_do
        {
            get
            {
                return this._dat_do;
            }
            set
            {
                if ((this._dat_do != value))
                {
                    this._dat_do = value;
                }
            }
        }
    }
}
