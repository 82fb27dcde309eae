/*
 * Maps each row of the dbo.Jed_vykazjed table to one object for LINQ to SQL, with every property
 * bound to one column through its backing field. No column is marked as a primary key, so a
 * DataContext can query these rows but will not insert, update or delete them through
 * SubmitChanges. The setters only store the value and raise no change events.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ZENVEREN.Classes.Midelin
{
	/// <summary>
	/// The Table attribute ties the class to the table by name, so a DataContext builds a Table of
	/// this type from this mapping.
	/// </summary>
	[Table(Name="dbo.Jed_vykazjed")]
	public class Jed_vykazjed
	{
		private int _vykstr_id;
		
		private System.Nullable<int> _druh_id;
		
		private string _druh_text;
		
		private int _druh_por;
		
		private System.DateTime _den;
		
		private int _vydaj;
		
		private System.Nullable<int> _jedlo_id;
		
		private decimal _norma;
		
		private decimal _rezia;
		
		private int _cis_jedlo;
		
		private decimal _soc_prisp;
		
		private decimal _zam_prisp;
		
		private int _mn_obj;
		
		private int _mn_vyd;
		
		/// <summary>
		/// LINQ to SQL creates objects through this constructor and then fills the fields named in
		/// each Storage setting; until then druh_text is null and all numbers are zero.
		/// </summary>
		public Jed_vykazjed()
		{
		}
		
		/// <summary>
		/// UpdateCheck.Never, used on every column here, leaves the column out of any optimistic
		/// concurrency check.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_vykstr_id", DbType="Int NOT NULL")]
		public int vykstr_id
		{
			get
			{
				return this._vykstr_id;
			}
			set
			{
				if ((this._vykstr_id != value))
				{
					this._vykstr_id = value;
				}
			}
		}
		
		/// <summary>
		/// A NULL in the Int column comes back as a null Nullable, and a null compared with null
		/// counts as equal, so the setter keeps the old value.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_druh_id", DbType="Int")]
		public System.Nullable<int> druh_id
		{
			get
			{
				return this._druh_id;
			}
			set
			{
				if ((this._druh_id != value))
				{
					this._druh_id = value;
				}
			}
		}
		
		/// <summary>
		/// Char(30) is fixed length, so SQL Server pads shorter text with spaces and values read
		/// back have 30 characters.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_druh_text", DbType="Char(30) NOT NULL", CanBeNull=false)]
		public string druh_text
		{
			get
			{
				return this._druh_text;
			}
			set
			{
				if ((this._druh_text != value))
				{
					this._druh_text = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_druh_por", DbType="Int NOT NULL")]
		public int druh_por
		{
			get
			{
				return this._druh_por;
			}
			set
			{
				if ((this._druh_por != value))
				{
					this._druh_por = value;
				}
			}
		}
		
		/// <summary>
		/// SQL Server datetime starts in 1753, so a default DateTime.MinValue cannot be stored in
		/// this column.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_den", DbType="DateTime NOT NULL")]
		public System.DateTime den
		{
			get
			{
				return this._den;
			}
			set
			{
				if ((this._den != value))
				{
					this._den = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_vydaj", DbType="Int NOT NULL")]
		public int vydaj
		{
			get
			{
				return this._vydaj;
			}
			set
			{
				if ((this._vydaj != value))
				{
					this._vydaj = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_jedlo_id", DbType="Int")]
		public System.Nullable<int> jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				if ((this._jedlo_id != value))
				{
					this._jedlo_id = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(8,4) allows four digits on each side of the point, so the column holds at most
		/// 9999.9999.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_norma", DbType="Decimal(8,4) NOT NULL")]
		public decimal norma
		{
			get
			{
				return this._norma;
			}
			set
			{
				if ((this._norma != value))
				{
					this._norma = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_rezia", DbType="Decimal(8,4) NOT NULL")]
		public decimal rezia
		{
			get
			{
				return this._rezia;
			}
			set
			{
				if ((this._rezia != value))
				{
					this._rezia = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_cis_jedlo", DbType="Int NOT NULL")]
		public int cis_jedlo
		{
			get
			{
				return this._cis_jedlo;
			}
			set
			{
				if ((this._cis_jedlo != value))
				{
					this._cis_jedlo = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_soc_prisp", DbType="Decimal(8,4) NOT NULL")]
		public decimal soc_prisp
		{
			get
			{
				return this._soc_prisp;
			}
			set
			{
				if ((this._soc_prisp != value))
				{
					this._soc_prisp = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_zam_prisp", DbType="Decimal(8,4) NOT NULL")]
		public decimal zam_prisp
		{
			get
			{
				return this._zam_prisp;
			}
			set
			{
				if ((this._zam_prisp != value))
				{
					this._zam_prisp = value;
				}
			}
		}
		
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_mn_obj", DbType="Int NOT NULL")]
		public int mn_obj
		{
			get
			{
				return this._mn_obj;
			}
			set
			{
				if ((this._mn_obj != value))
				{
					this._mn_obj = value;
				}
			}
		}
		
		/// <summary>
		/// Like mn_obj, this is a non-null Int column, so a read never gives null.
		/// </summary>
		[Column(UpdateCheck=UpdateCheck.Never, Storage="_mn_vyd", DbType="Int NOT NULL")]
		public int mn_vyd
		{
			get
			{
				return this._mn_vyd;
			}
			set
			{
				if ((this._mn_vyd != value))
				{
					this._mn_vyd = value;
				}
			}
        }
}
}
