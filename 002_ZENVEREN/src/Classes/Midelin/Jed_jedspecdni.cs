/*
 * Maps rows of dbo.Jed_jedspecdni for LINQ to SQL: each row holds a date (den), a fixed-width text
 * (popis) and an int den_typ, keyed by a database-generated identity. The class has no
 * associations, so every setter only compares the value, raises PropertyChanging, stores it and
 * raises PropertyChanged with the property name.
 */
#pragma warning disable 1591

namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedspecdni")]
	public partial class Jed_jedspecdni : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance serves every PropertyChanging event; its empty name names no property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _sden_id;
		
		private System.DateTime _den;
		
		private string _popis;
		
		private int _den_typ;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		public Jed_jedspecdni()
		{
			OnCreated();
		}
		
		/// <summary>
		/// IDENTITY column: the database assigns the value on insert and AutoSync.OnInsert reads it
		/// back into this field, so a value set before insert is not what ends up stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sden_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int sden_id
		{
			get
			{
				return this._sden_id;
			}
			set
			{
				if ((this._sden_id != value))
				{
					this.SendPropertyChanging();
					this._sden_id = value;
					this.SendPropertyChanged("sden_id");
				}
			}
		}
		
		/// <summary>
		/// Not nullable in the table, and a DateTime field always holds a value, so a row never set
		/// explicitly carries DateTime's default.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_den", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._den = value;
					this.SendPropertyChanged("den");
				}
			}
		}
		
		/// <summary>
		/// Char(100) is fixed width, so values read back from the table may carry trailing spaces;
		/// CanBeNull=false marks null as invalid for this column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_popis", DbType="Char(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string popis
		{
			get
			{
				return this._popis;
			}
			set
			{
				// String != compares contents, so assigning equal text raises no events.
				if ((this._popis != value))
				{
					this.SendPropertyChanging();
					this._popis = value;
					this.SendPropertyChanged("popis");
				}
			}
		}
		
		/// <summary>
		/// Plain int column; the setter places no limits on its range.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_den_typ", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int den_typ
		{
			get
			{
				return this._den_typ;
			}
			set
			{
				if ((this._den_typ != value))
				{
					this.SendPropertyChanging();
					this._den_typ = value;
					this.SendPropertyChanged("den_typ");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
