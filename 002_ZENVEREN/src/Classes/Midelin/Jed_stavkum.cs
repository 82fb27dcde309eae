/*
 * Maps one row of dbo.Jed_stavkum for LINQ to SQL. The row is keyed by karta_id together with
 * sklad_id and carries the decimals mn_kum and cena_kum plus the DateTime dat_poh. The class has
 * no associations and no partial hooks. Each setter skips an equal value; otherwise it raises
 * PropertyChanging, stores the value and raises PropertyChanged, so a DataContext can track the
 * change.
 */
#pragma warning disable 1591

namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stavkum")]
	public class Jed_stavkum : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _karta_id;
		
		private int _sklad_id;
		
		private decimal _mn_kum;
		
		private decimal _cena_kum;
		
		private System.DateTime _dat_poh;
		
		public Jed_stavkum()
		{
		}

		/// <summary>
		/// karta_id and sklad_id together form the key, so there is one row per pair.
		/// UpdateCheck.Never on every column leaves them all out of the concurrency check on
		/// update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int karta_id
		{
			get
			{
				return this._karta_id;
			}
			set
			{
				if ((this._karta_id != value))
				{
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_sklad_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int sklad_id
		{
			get
			{
				return this._sklad_id;
			}
			set
			{
				if ((this._sklad_id != value))
				{
					this.SendPropertyChanging();
					this._sklad_id = value;
					this.SendPropertyChanged("sklad_id");
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) allows eleven integer digits and four decimals. The setter does no range
		/// check, so a value such as 123456789012 fails only when it is written to the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_kum", DbType="Decimal(15,4) NOT NULL")]
		public decimal mn_kum
		{
			get
			{
				return this._mn_kum;
			}
			set
			{
				if ((this._mn_kum != value))
				{
					this.SendPropertyChanging();
					this._mn_kum = value;
					this.SendPropertyChanged("mn_kum");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_kum", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena_kum
		{
			get
			{
				return this._cena_kum;
			}
			set
			{
				if ((this._cena_kum != value))
				{
					this.SendPropertyChanging();
					this._cena_kum = value;
					this.SendPropertyChanged("cena_kum");
				}
			}
		}
		
		/// <summary>
		/// An unset dat_poh keeps DateTime's default value, which is below the range a SQL Server
		/// datetime column accepts, so it must be set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_poh", DbType="DateTime NOT NULL")]
		public System.DateTime dat_poh
		{
			get
			{
				return this._dat_poh;
			}
			set
			{
				if ((this._dat_poh != value))
				{
					this.SendPropertyChanging();
					this._dat_poh = value;
					this.SendPropertyChanged("dat_poh");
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
