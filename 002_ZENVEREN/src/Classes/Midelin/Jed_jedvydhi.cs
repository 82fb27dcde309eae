/*
 * Maps rows of the dbo.Jed_jedvydhis table to a LINQ to SQL entity that reports its own edits, so
 * a DataContext can track them without snapshots. Every column setter follows the same order:
 * compare, run the partial Changing hook, raise PropertyChanging, store the field, raise
 * PropertyChanged with the column name, then run the partial Changed hook. Four nullable key
 * columns (strav_id, druh_id, jedlo_id, term_id) are paired with EntityRef associations. Assigning
 * an association writes the key field directly and moves this row between the related entities'
 * collections. Writing a key by hand throws once its association holds a value. Both druh_id and
 * term_id refer to druh_id of Jed_druhy, through two separate associations.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedvydhis")]
	public partial class Jed_jedvydhi : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// raise, so no allocation happens per edit; listeners learn only that something is about
		/// to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key; it stays 0 on a new instance until the database assigns it on insert.
		/// </summary>
		private int _jedhis_id;
		
		private System.Nullable<int> _vyd_typ;
		
		private System.Nullable<int> _strav_id;
		
		private string _karta;
		
		private System.Nullable<int> _druh_id;
		
		private System.Nullable<int> _jedlo_id;
		
		private System.Nullable<int> _jedlo_no;
		
		private System.Nullable<int> _mn_vyd;
		
		private System.DateTime _cas_zn;
		
		private int _spracovane;
		
		private bool _vymazane;
		
		private System.Nullable<int> _term_id;
		
		private System.Nullable<int> _vol_jvd_id;
		
		/// <summary>
		/// Holds the Jed_druhy row matched through druh_id.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		/// <summary>
		/// Holds a second Jed_druhy row, matched through term_id rather than druh_id; it backs the
		/// Jed_druhy1 association.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy1;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void Onjedhis_idChanging(int value);
		partial void Onjedhis_idChanged();
		partial void Onvyd_typChanging(System.Nullable<int> value);
		partial void Onvyd_typChanged();
		partial void Onstrav_idChanging(System.Nullable<int> value);
		partial void Onstrav_idChanged();
		partial void OnkartaChanging(string value);
		partial void OnkartaChanged();
		partial void Ondruh_idChanging(System.Nullable<int> value);
		partial void Ondruh_idChanged();
		partial void Onjedlo_idChanging(System.Nullable<int> value);
		partial void Onjedlo_idChanged();
		partial void Onjedlo_noChanging(System.Nullable<int> value);
		partial void Onjedlo_noChanged();
		partial void Onmn_vydChanging(System.Nullable<int> value);
		partial void Onmn_vydChanged();
		partial void Oncas_znChanging(System.DateTime value);
		partial void Oncas_znChanged();
		partial void OnspracovaneChanging(int value);
		partial void OnspracovaneChanged();
		partial void OnvymazaneChanging(bool value);
		partial void OnvymazaneChanged();
		partial void Onterm_idChanging(System.Nullable<int> value);
		partial void Onterm_idChanged();
		partial void Onvol_jvd_idChanging(System.Nullable<int> value);
		partial void Onvol_jvd_idChanged();
		#endregion
		
		/// <summary>
		/// The four EntityRef fields start empty, so each association reports no loaded or assigned
		/// value until it is first read from the database or set.
		/// </summary>
		public Jed_jedvydhi()
		{
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_druhy1 = default(EntityRef<Jed_druhy>);
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert makes the identity value be read back into this
		/// property after an insert. UpdateCheck.Never here and on every other column keeps all of
		/// them out of the update's concurrency check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedhis_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int jedhis_id
		{
			get
			{
				return this._jedhis_id;
			}
			set
			{
				// Nullable comparison treats null to null as equal and null to 5 as different, so
				// only real changes raise events and hooks.
				if ((this._jedhis_id != value))
				{
					this.Onjedhis_idChanging(value);
					this.SendPropertyChanging();
					this._jedhis_id = value;
					this.SendPropertyChanged("jedhis_id");
					this.Onjedhis_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vyd_typ", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> vyd_typ
		{
			get
			{
				return this._vyd_typ;
			}
			set
			{
				if ((this._vyd_typ != value))
				{
					this.Onvyd_typChanging(value);
					this.SendPropertyChanging();
					this._vyd_typ = value;
					this.SendPropertyChanged("vyd_typ");
					this.Onvyd_typChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> strav_id
		{
			get
			{
				return this._strav_id;
			}
			set
			{
				if ((this._strav_id != value))
				{
					// Once Jed_stravnici has been loaded or assigned, the key may only change
					// through that association. This keeps strav_id and the referenced object from
					// disagreeing.
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onstrav_idChanging(value);
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
					this.Onstrav_idChanged();
				}
			}
		}
		
		/// <summary>
		/// SQL Server pads Char(15) values to 15 characters, so a value read back can carry
		/// trailing spaces that a value set in code does not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_karta", DbType="Char(15)", UpdateCheck=UpdateCheck.Never)]
		public string karta
		{
			get
			{
				return this._karta;
			}
			set
			{
				if ((this._karta != value))
				{
					this.OnkartaChanging(value);
					this.SendPropertyChanging();
					this._karta = value;
					this.SendPropertyChanged("karta");
					this.OnkartaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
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
					// Guards the key with _Jed_druhy, the association keyed on druh_id.
					if (this._Jed_druhy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Ondruh_idChanging(value);
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
					this.Ondruh_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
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
					if (this._Jed_jedla.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onjedlo_idChanging(value);
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
					this.Onjedlo_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_no", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> jedlo_no
		{
			get
			{
				return this._jedlo_no;
			}
			set
			{
				if ((this._jedlo_no != value))
				{
					this.Onjedlo_noChanging(value);
					this.SendPropertyChanging();
					this._jedlo_no = value;
					this.SendPropertyChanged("jedlo_no");
					this.Onjedlo_noChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_vyd", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> mn_vyd
		{
			get
			{
				return this._mn_vyd;
			}
			set
			{
				if ((this._mn_vyd != value))
				{
					this.Onmn_vydChanging(value);
					this.SendPropertyChanging();
					this._mn_vyd = value;
					this.SendPropertyChanged("mn_vyd");
					this.Onmn_vydChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL with a non-nullable DateTime: an unset value is DateTime.MinValue, which lies
		/// below the earliest date SQL Server datetime accepts, so an insert without setting it
		/// fails.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cas_zn", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime cas_zn
		{
			get
			{
				return this._cas_zn;
			}
			set
			{
				if ((this._cas_zn != value))
				{
					this.Oncas_znChanging(value);
					this.SendPropertyChanging();
					this._cas_zn = value;
					this.SendPropertyChanged("cas_zn");
					this.Oncas_znChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_spracovane", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int spracovane
		{
			get
			{
				return this._spracovane;
			}
			set
			{
				if ((this._spracovane != value))
				{
					this.OnspracovaneChanging(value);
					this.SendPropertyChanging();
					this._spracovane = value;
					this.SendPropertyChanged("spracovane");
					this.OnspracovaneChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vymazane", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool vymazane
		{
			get
			{
				return this._vymazane;
			}
			set
			{
				if ((this._vymazane != value))
				{
					this.OnvymazaneChanging(value);
					this.SendPropertyChanging();
					this._vymazane = value;
					this.SendPropertyChanged("vymazane");
					this.OnvymazaneChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_term_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> term_id
		{
			get
			{
				return this._term_id;
			}
			set
			{
				if ((this._term_id != value))
				{
					// term_id is guarded by _Jed_druhy1, not _Jed_druhy, because it is the key of
					// the second association to Jed_druhy.
					if (this._Jed_druhy1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onterm_idChanging(value);
					this.SendPropertyChanging();
					this._term_id = value;
					this.SendPropertyChanged("term_id");
					this.Onterm_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vol_jvd_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> vol_jvd_id
		{
			get
			{
				return this._vol_jvd_id;
			}
			set
			{
				if ((this._vol_jvd_id != value))
				{
					this.Onvol_jvd_idChanging(value);
					this.SendPropertyChanging();
					this._vol_jvd_id = value;
					this.SendPropertyChanged("vol_jvd_id");
					this.Onvol_jvd_idChanged();
				}
			}
		}
		
		/// <summary>
		/// The foreign-key side of the druh_id link; the setter keeps _druh_id equal to the
		/// referenced row's druh_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydhi", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get
			{
				return this._Jed_druhy.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// The block also runs when the value is unchanged but the reference was never
				// loaded or assigned, so assigning null the first time still marks the reference
				// as assigned.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					// Only PropertyChanging is raised here; the druh_id hooks do not run, because
					// the key field is written directly below and not through the druh_id setter,
					// which would throw now that the reference holds a value.
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing Entity before the removal means that if removal sets this
						// property back to null, the nested call finds null equal to null on an
						// assigned reference and does nothing.
						this._Jed_druhy.Entity = null;
						previousValue.Jed_jedvydhis.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydhis.Add(this);
						// The key is copied from the new row, for example value.druh_id 7 makes
						// _druh_id 7.
						this._druh_id = value.druh_id;
					}
					else
					{
						// Assigning null also clears the key to null, so the row no longer points
						// at any Jed_druhy.
						this._druh_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydhi1", Storage="_Jed_druhy1", ThisKey="term_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy1
		{
			get
			{
				return this._Jed_druhy1.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy1.Entity;
				if (((previousValue != value) 
							|| (this._Jed_druhy1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_druhy1.Entity = null;
						// Uses Jed_jedvydhis1 on the old row, the collection paired with this
						// second association.
						previousValue.Jed_jedvydhis1.Remove(this);
					}
					this._Jed_druhy1.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydhis1.Add(this);
						// term_id takes the referenced row's druh_id, because OtherKey of this
						// association is druh_id.
						this._term_id = value.druh_id;
					}
					else
					{
						this._term_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvydhi", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla
		{
			get
			{
				return this._Jed_jedla.Entity;
			}
			set
			{
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_jedla.Entity = null;
						previousValue.Jed_jedvydhis.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydhis.Add(this);
						this._jedlo_id = value.jedlo_id;
					}
					else
					{
						this._jedlo_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_jedla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvydhi", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici
		{
			get
			{
				return this._Jed_stravnici.Entity;
			}
			set
			{
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				if (((previousValue != value) 
							|| (this._Jed_stravnici.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_stravnici.Entity = null;
						previousValue.Jed_jedvydhis.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydhis.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before a field changes, so a DataContext tracking this entity can record the
		/// original values first.
		/// </summary>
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
				// A new argument object carrying the property name is built for each change.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
