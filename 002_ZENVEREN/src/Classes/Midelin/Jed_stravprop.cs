/*
 * Maps a row of dbo.Jed_stravprop for LINQ to SQL. The row holds a value hodnota of type prop_typ,
 * ordered by poradie, and is attached to one Jed_stravnici through strav_id. The database
 * generates the key prop_id, while strav_id is an ordinary column kept in step with the
 * Jed_stravnici association. Setting that association moves the row between the parents'
 * Jed_stravprops collections. Setters raise PropertyChanging before each store and PropertyChanged
 * after it, so a DataContext can track changes.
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravprop")]
	public class Jed_stravprop : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _prop_id;
		
		private int _prop_typ;
		
		private int _strav_id;
		
		private int _poradie;
		
		private string _hodnota;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
        public Jed_stravprop()
		{
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
		}

		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the database assigns prop_id on insert and
		/// LINQ to SQL reads it back into this field. Before that, a new object holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prop_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int prop_id
		{
			get
			{
				return this._prop_id;
			}
			set
			{
				if ((this._prop_id != value))
				{
					this.SendPropertyChanging();
					this._prop_id = value;
					this.SendPropertyChanged("prop_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prop_typ", DbType="Int NOT NULL")]
		public int prop_typ
		{
			get
			{
				return this._prop_typ;
			}
			set
			{
				if ((this._prop_typ != value))
				{
					this.SendPropertyChanging();
					this._prop_typ = value;
					this.SendPropertyChanged("prop_typ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL")]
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
					// strav_id is not part of the key here, yet it is still locked once
					// Jed_stravnici is loaded or assigned. The setter throws rather than let the
					// id and the referenced entity disagree.
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_poradie", DbType="Int NOT NULL")]
		public int poradie
		{
			get
			{
				return this._poradie;
			}
			set
			{
				if ((this._poradie != value))
				{
					this.SendPropertyChanging();
					this._poradie = value;
					this.SendPropertyChanged("poradie");
				}
			}
		}
		
		/// <summary>
		/// Char(50) is fixed-width and nullable. A stored value such as "abc" reads back padded
		/// with spaces to 50 characters, so it can differ from the string originally set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_hodnota", DbType="Char(50)")]
		public string hodnota
		{
			get
			{
				return this._hodnota;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string raises no
				// events. Null and an empty string count as different values.
				if ((this._hodnota != value))
				{
					this.SendPropertyChanging();
					this._hodnota = value;
					this.SendPropertyChanged("hodnota");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravprop", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici
		{
			get
			{
				return this._Jed_stravnici.Entity;
			}
			set
			{
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				// Runs on the first assignment even with null, so a new row given Jed_stravnici =
				// null gets strav_id 0 and an assigned reference.
				if (((previousValue != value) 
							|| (this._Jed_stravnici.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_stravnici.Entity = null;
						previousValue.Jed_stravprops.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravprops.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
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
