/*
 * Maps rows of dbo.Jed_jedvyh to a LINQ to SQL entity that is a parent to two child collections
 * and a child of one Jed_stravnici row. The constructor wires each child EntitySet to attach and
 * detach callbacks. When a child is added to or removed from a set, its Jed_jedvyh reference is
 * set to this object or to null, so both sides stay consistent from either end. The Jed_stravnici
 * association writes the non-nullable strav_id key directly and moves this row between
 * Jed_stravnici collections. Column setters raise the same changing and changed notifications, in
 * the same order, that a tracking DataContext relies on.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedvyh")]
	public partial class Jed_jedvyh : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name arguments reused for every PropertyChanging raise, so no allocation
		/// happens per edit.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Identity primary key; it also serves as the key that both child collections match on
		/// through their own vydaj_id.
		/// </summary>
		private int _vydaj_id;
		
		private string _cislo;
		
		/// <summary>
		/// Non-nullable, unlike most other keys in this model, so clearing the association stores 0
		/// rather than null.
		/// </summary>
		private int _strav_id;
		
		private System.DateTime _dat_vydaj;
		
		/// <summary>
		/// Decimal(13,4) keeps four decimal places and nine integer digits, so magnitudes above
		/// 999999999.9999 cannot be stored; the same range applies to each price column below.
		/// </summary>
		private decimal _cena_pren;
		
		private decimal _cena_plan;
		
		private decimal _cena_popl;
		
		private decimal _cena_poplw;
		
		private decimal _cena;
		
		private decimal _cena_uhra;
		
		private string _pozn;
		
		private decimal _cena_zam;
		
		private System.DateTime _datt_vyt;
		
		private System.DateTime _datt_upd;
		
		private int _vyt_id;
		
		private EntitySet<Jed_jeduhr> _Jed_jeduhrs;
		
		private EntitySet<Jed_jedvyd> _Jed_jedvyds;
		
		/// <summary>
		/// Holds the Jed_stravnici row matched through strav_id.
		/// </summary>
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void Onvydaj_idChanging(int value);
		partial void Onvydaj_idChanged();
		partial void OncisloChanging(string value);
		partial void OncisloChanged();
		partial void Onstrav_idChanging(int value);
		partial void Onstrav_idChanged();
		partial void Ondat_vydajChanging(System.DateTime value);
		partial void Ondat_vydajChanged();
		partial void Oncena_prenChanging(decimal value);
		partial void Oncena_prenChanged();
		partial void Oncena_planChanging(decimal value);
		partial void Oncena_planChanged();
		partial void Oncena_poplChanging(decimal value);
		partial void Oncena_poplChanged();
		partial void Oncena_poplwChanging(decimal value);
		partial void Oncena_poplwChanged();
		partial void OncenaChanging(decimal value);
		partial void OncenaChanged();
		partial void Oncena_uhraChanging(decimal value);
		partial void Oncena_uhraChanged();
		partial void OnpoznChanging(string value);
		partial void OnpoznChanged();
		partial void Oncena_zamChanging(decimal value);
		partial void Oncena_zamChanged();
		partial void Ondatt_vytChanging(System.DateTime value);
		partial void Ondatt_vytChanged();
		partial void Ondatt_updChanging(System.DateTime value);
		partial void Ondatt_updChanged();
		partial void Onvyt_idChanging(int value);
		partial void Onvyt_idChanged();
		#endregion
		
		/// <summary>
		/// Each EntitySet gets this object's attach and detach methods as callbacks, which run when
		/// an entity enters or leaves that set.
		/// </summary>
		public Jed_jedvyh()
		{
			this._Jed_jeduhrs = new EntitySet<Jed_jeduhr>(new Action<Jed_jeduhr>(this.attach_Jed_jeduhrs), new Action<Jed_jeduhr>(this.detach_Jed_jeduhrs));
			this._Jed_jedvyds = new EntitySet<Jed_jedvyd>(new Action<Jed_jedvyd>(this.attach_Jed_jedvyds), new Action<Jed_jedvyd>(this.detach_Jed_jedvyds));
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vydaj_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int vydaj_id
		{
			get
			{
				return this._vydaj_id;
			}
			set
			{
				if ((this._vydaj_id != value))
				{
					this.Onvydaj_idChanging(value);
					this.SendPropertyChanging();
					this._vydaj_id = value;
					this.SendPropertyChanged("vydaj_id");
					this.Onvydaj_idChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false on a NOT NULL Char(12): a new instance starts with null here, so a value
		/// must be set before insert. Stored values are space-padded to 12 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cislo", DbType="Char(12) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string cislo
		{
			get
			{
				return this._cislo;
			}
			set
			{
				if ((this._cislo != value))
				{
					this.OncisloChanging(value);
					this.SendPropertyChanging();
					this._cislo = value;
					this.SendPropertyChanged("cislo");
					this.OncisloChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					// After Jed_stravnici is loaded or assigned, strav_id can change only through
					// that association.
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
		/// An unset DateTime is DateTime.MinValue, which SQL Server datetime cannot hold, so this
		/// must be set before insert; the same applies to datt_vyt and datt_upd.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_vydaj", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_vydaj
		{
			get
			{
				return this._dat_vydaj;
			}
			set
			{
				if ((this._dat_vydaj != value))
				{
					this.Ondat_vydajChanging(value);
					this.SendPropertyChanging();
					this._dat_vydaj = value;
					this.SendPropertyChanged("dat_vydaj");
					this.Ondat_vydajChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_pren", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_pren
		{
			get
			{
				return this._cena_pren;
			}
			set
			{
				if ((this._cena_pren != value))
				{
					this.Oncena_prenChanging(value);
					this.SendPropertyChanging();
					this._cena_pren = value;
					this.SendPropertyChanged("cena_pren");
					this.Oncena_prenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_plan", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_plan
		{
			get
			{
				return this._cena_plan;
			}
			set
			{
				if ((this._cena_plan != value))
				{
					this.Oncena_planChanging(value);
					this.SendPropertyChanging();
					this._cena_plan = value;
					this.SendPropertyChanged("cena_plan");
					this.Oncena_planChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_popl", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_popl
		{
			get
			{
				return this._cena_popl;
			}
			set
			{
				if ((this._cena_popl != value))
				{
					this.Oncena_poplChanging(value);
					this.SendPropertyChanging();
					this._cena_popl = value;
					this.SendPropertyChanged("cena_popl");
					this.Oncena_poplChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_poplw", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_poplw
		{
			get
			{
				return this._cena_poplw;
			}
			set
			{
				if ((this._cena_poplw != value))
				{
					this.Oncena_poplwChanging(value);
					this.SendPropertyChanging();
					this._cena_poplw = value;
					this.SendPropertyChanged("cena_poplw");
					this.Oncena_poplwChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena
		{
			get
			{
				return this._cena;
			}
			set
			{
				if ((this._cena != value))
				{
					this.OncenaChanging(value);
					this.SendPropertyChanging();
					this._cena = value;
					this.SendPropertyChanged("cena");
					this.OncenaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_uhra", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_uhra
		{
			get
			{
				return this._cena_uhra;
			}
			set
			{
				if ((this._cena_uhra != value))
				{
					this.Oncena_uhraChanging(value);
					this.SendPropertyChanging();
					this._cena_uhra = value;
					this.SendPropertyChanged("cena_uhra");
					this.Oncena_uhraChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL with CanBeNull=false, and a new instance starts with null, so even an empty
		/// remark needs an explicit empty string; at most 200 characters fit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pozn", DbType="VarChar(200) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string pozn
		{
			get
			{
				return this._pozn;
			}
			set
			{
				if ((this._pozn != value))
				{
					this.OnpoznChanging(value);
					this.SendPropertyChanging();
					this._pozn = value;
					this.SendPropertyChanged("pozn");
					this.OnpoznChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_zam", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_zam
		{
			get
			{
				return this._cena_zam;
			}
			set
			{
				if ((this._cena_zam != value))
				{
					this.Oncena_zamChanging(value);
					this.SendPropertyChanging();
					this._cena_zam = value;
					this.SendPropertyChanged("cena_zam");
					this.Oncena_zamChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datt_vyt", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime datt_vyt
		{
			get
			{
				return this._datt_vyt;
			}
			set
			{
				if ((this._datt_vyt != value))
				{
					this.Ondatt_vytChanging(value);
					this.SendPropertyChanging();
					this._datt_vyt = value;
					this.SendPropertyChanged("datt_vyt");
					this.Ondatt_vytChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_datt_upd", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime datt_upd
		{
			get
			{
				return this._datt_upd;
			}
			set
			{
				if ((this._datt_upd != value))
				{
					this.Ondatt_updChanging(value);
					this.SendPropertyChanging();
					this._datt_upd = value;
					this.SendPropertyChanged("datt_upd");
					this.Ondatt_updChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int with no default shown, so an unset value is inserted as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vyt_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int vyt_id
		{
			get
			{
				return this._vyt_id;
			}
			set
			{
				if ((this._vyt_id != value))
				{
					this.Onvyt_idChanging(value);
					this.SendPropertyChanging();
					this._vyt_id = value;
					this.SendPropertyChanged("vyt_id");
					this.Onvyt_idChanged();
				}
			}
		}
		
		/// <summary>
		/// The one side of the link: no IsForeignKey, and the child's vydaj_id is matched against
		/// this row's vydaj_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedvyh_Jed_jeduhr", Storage="_Jed_jeduhrs", ThisKey="vydaj_id", OtherKey="vydaj_id")]
		public EntitySet<Jed_jeduhr> Jed_jeduhrs
		{
			get
			{
				return this._Jed_jeduhrs;
			}
			set
			{
				// Assign replaces the set's contents with the given sequence; removed entities
				// pass through detach and added ones through attach, so their back-references
				// follow.
				this._Jed_jeduhrs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedvyh_Jed_jedvyd", Storage="_Jed_jedvyds", ThisKey="vydaj_id", OtherKey="vydaj_id")]
		public EntitySet<Jed_jedvyd> Jed_jedvyds
		{
			get
			{
				return this._Jed_jedvyds;
			}
			set
			{
				this._Jed_jedvyds.Assign(value);
			}
		}
		
		/// <summary>
		/// The foreign-key side toward Jed_stravnici; the setter keeps _strav_id equal to the
		/// referenced row's strav_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvyh", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici
		{
			get
			{
				return this._Jed_stravnici.Entity;
			}
			set
			{
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				// The block also runs on the first assignment even when the value is unchanged,
				// which marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Jed_stravnici.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before removal from the old row's Jed_jedvyhs, so a
						// nested set to null during removal finds nothing to change.
						this._Jed_stravnici.Entity = null;
						previousValue.Jed_jedvyhs.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvyhs.Add(this);
						// Copies the key, for example a Jed_stravnici with strav_id 42 makes
						// _strav_id 42; the strav_id setter is bypassed because it would throw
						// now.
						this._strav_id = value.strav_id;
					}
					else
					{
						// Because the column is non-nullable, removing the association leaves
						// strav_id at 0, not null.
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before a field changes, so a tracking DataContext can record original values
		/// first.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Jed_jeduhr is added to Jed_jeduhrs; it raises PropertyChanging on this
		/// parent, then points the child at this object.
		/// </summary>
		private void attach_Jed_jeduhrs(Jed_jeduhr entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedvyh = this;
		}
		
		/// <summary>
		/// Runs when a Jed_jeduhr leaves the set and clears the child's reference to this parent.
		/// </summary>
		private void detach_Jed_jeduhrs(Jed_jeduhr entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedvyh = null;
		}
		
		/// <summary>
		/// The same pattern for Jed_jedvyds: adding a child sets its Jed_jedvyh to this object.
		/// </summary>
		private void attach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedvyh = this;
		}
		
		/// <summary>
		/// Removing a Jed_jedvyd from the set sets its Jed_jedvyh to null.
		/// </summary>
		private void detach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedvyh = null;
		}
	}
}
#pragma warning restore 1591
