// ReSharper disable InconsistentNaming

namespace ZENVEREN.Classes.Midelin
{
	/// <summary>
	/// LINQ to SQL maps each instance to one row of dbo.Jed_uzivskup with three int columns; none
	/// of them is marked as a primary key.
	/// </summary>
	[System.Data.Linq.Mapping.Table(Name="dbo.Jed_uzivskup")]
	public class Jed_uzivskup
	{
		
		private int _uziv_id;
		private int _skup_id;
	    private int _system_type;
		
		
		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to create an instance before it fills
		/// the fields.
		/// </summary>
		public Jed_uzivskup()
		{
		}
		
		/// <summary>
		/// Storage makes LINQ to SQL read and write _uziv_id directly rather than through the
		/// setter. UpdateCheck.Never keeps this column out of the optimistic concurrency check.
		/// </summary>
		[System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_uziv_id", DbType="Int NOT NULL")]
		public int uziv_id
		{
			get
			{
				return this._uziv_id;
			}
			set
			{
				// The guard only skips a redundant assignment, and no change notification is
				// raised either way.
				if ((this._uziv_id != value))
				{
					this._uziv_id = value;
				}
			}
		}
		
		[System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_skup_id", DbType="Int NOT NULL")]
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
	     /// Same mapping as the other two columns, and NOT NULL matches the non-nullable int.
	     /// </summary>
	     [System.Data.Linq.Mapping.Column(UpdateCheck = System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_system_type", DbType="Int NOT NULL")]
	     public int system_type
	     {
	         get
	         {
	             return this._system_type;
	         }
	         set
	         {
	             if ((this._system_type != value))
	             {
	                 this._system_type = value;
	             }
	         }
	     }
    }
}
