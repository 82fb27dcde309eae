/*
 * LINQ to SQL entity classes map two tables: a header row, Jed_obrhl, and its line rows,
 * Jed_obrpol, linked by obrhl_id. Every column setter raises PropertyChanging before a real change
 * and PropertyChanged after it, so a DataContext can track which entities were modified. The
 * header's EntitySet callbacks and the line's EntityRef setters keep both sides of the link in
 * step and copy the header key into the line's foreign key. Each line also points to Jed_karty
 * through two associations that share the single karta_id column, so setting either one rewrites
 * that key.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ZENVEREN.Classes.Midelin
{
	/// <summary>
	/// Header entity mapped to dbo.Jed_obrhl; it owns the collection of Jed_obrpol lines whose
	/// obrhl_id equals this row's key.
	/// </summary>
	[Table(Name="dbo.Jed_obrhl")]
	public class Jed_obrhl : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One args instance is reused for every changing notification; the empty property name
		/// means no specific property is named, which is why SendPropertyChanging takes no
		/// argument.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _obrhl_id;

		private System.DateTime _dat_vyst;

		private string _mesiac;

		private System.DateTime _dat_vyt;

		private decimal _pociatok;

		private decimal _prijem;

		private decimal _vydaj;

		private decimal _zasoba;

		private System.Nullable<int> _vyt_id;

		private string _vytvoril;

		private string _mena;
		
		/// <summary>
		/// Lazily filled collection of lines; it is created in the constructor so it is never null,
		/// even before the entity is attached to a DataContext.
		/// </summary>
		private EntitySet<Jed_obrpol> _Jed_obrpols;
		
		public Jed_obrhl()
		{
			// The attach and detach callbacks run whenever a line is added to or removed from the
			// set, so the line's back-reference and foreign key follow the collection without
			// extra code at call sites.
			this._Jed_obrpols = new EntitySet<Jed_obrpol>(new Action<Jed_obrpol>(this.attach_Jed_obrpols), new Action<Jed_obrpol>(this.detach_Jed_obrpols));
		}

		/// <summary>
		/// Identity key: IsDbGenerated keeps LINQ to SQL from sending it on insert, and
		/// AutoSync.OnInsert reads the generated value back after SubmitChanges, so a new header
		/// reads 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_obrhl_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int obrhl_id
		{
			get
			{
				return this._obrhl_id;
			}
			set
			{
				// Assigning an equal value is a no-op, so no events fire and the change tracker
				// does not mark the entity modified.
				if ((this._obrhl_id != value))
				{
					this.SendPropertyChanging();
					this._obrhl_id = value;
					this.SendPropertyChanged("obrhl_id");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never, as on every column here, keeps the old value out of the UPDATE's
		/// WHERE clause, so concurrent edits are not detected and the last write wins.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_vyst", DbType="DateTime NOT NULL")]
		public System.DateTime dat_vyst
		{
			get
			{
				return this._dat_vyst;
			}
			set
			{
				if ((this._dat_vyst != value))
				{
					this.SendPropertyChanging();
					this._dat_vyst = value;
					this.SendPropertyChanged("dat_vyst");
				}
			}
		}
		
		/// <summary>
		/// Char(20) is fixed width, so values read back from SQL Server come padded with trailing
		/// spaces to 20 characters; comparing them with unpadded strings in memory gives unequal
		/// results.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mesiac", DbType="Char(20) NOT NULL", CanBeNull=false)]
		public string mesiac
		{
			get
			{
				return this._mesiac;
			}
			set
			{
				if ((this._mesiac != value))
				{
					this.SendPropertyChanging();
					this._mesiac = value;
					this.SendPropertyChanged("mesiac");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_vyt", DbType="DateTime NOT NULL")]
		public System.DateTime dat_vyt
		{
			get
			{
				return this._dat_vyt;
			}
			set
			{
				if ((this._dat_vyt != value))
				{
					this.SendPropertyChanging();
					this._dat_vyt = value;
					this.SendPropertyChanged("dat_vyt");
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) allows 11 digits before the point and 4 after; the server rounds extra
		/// fractional digits, so 1.23456 is stored as 1.2346.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_pociatok", DbType="Decimal(15,4) NOT NULL")]
		public decimal pociatok
		{
			get
			{
				return this._pociatok;
			}
			set
			{
				if ((this._pociatok != value))
				{
					this.SendPropertyChanging();
					this._pociatok = value;
					this.SendPropertyChanged("pociatok");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prijem", DbType="Decimal(15,4) NOT NULL")]
		public decimal prijem
		{
			get
			{
				return this._prijem;
			}
			set
			{
				if ((this._prijem != value))
				{
					this.SendPropertyChanging();
					this._prijem = value;
					this.SendPropertyChanged("prijem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vydaj", DbType="Decimal(15,4) NOT NULL")]
		public decimal vydaj
		{
			get
			{
				return this._vydaj;
			}
			set
			{
				if ((this._vydaj != value))
				{
					this.SendPropertyChanging();
					this._vydaj = value;
					this.SendPropertyChanged("vydaj");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_zasoba", DbType="Decimal(15,4) NOT NULL")]
		public decimal zasoba
		{
			get
			{
				return this._zasoba;
			}
			set
			{
				if ((this._zasoba != value))
				{
					this.SendPropertyChanging();
					this._zasoba = value;
					this.SendPropertyChanged("zasoba");
				}
			}
		}
		
		/// <summary>
		/// Nullable comparison: null against 5 counts as a change, while null assigned over null
		/// does not and raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vyt_id", DbType="Int")]
		public System.Nullable<int> vyt_id
		{
			get
			{
				return this._vyt_id;
			}
			set
			{
				if ((this._vyt_id != value))
				{
					this.SendPropertyChanging();
					this._vyt_id = value;
					this.SendPropertyChanged("vyt_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vytvoril", DbType="Char(30) NOT NULL", CanBeNull=false)]
		public string vytvoril
		{
			get
			{
				return this._vytvoril;
			}
			set
			{
				if ((this._vytvoril != value))
				{
					this.SendPropertyChanging();
					this._vytvoril = value;
					this.SendPropertyChanged("vytvoril");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mena", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string mena
		{
			get
			{
				return this._mena;
			}
			set
			{
				if ((this._mena != value))
				{
					this.SendPropertyChanging();
					this._mena = value;
					this.SendPropertyChanged("mena");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link: each line whose obrhl_id matches this header's obrhl_id belongs to
		/// this set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_obrhl_Jed_obrpol", Storage="_Jed_obrpols", ThisKey="obrhl_id", OtherKey="obrhl_id")]
		public EntitySet<Jed_obrpol> Jed_obrpols
		{
			get
			{
				return this._Jed_obrpols;
			}
			set
			{
				// Assign replaces the whole contents, so the detach callback runs for lines that
				// leave and the attach callback runs for lines that arrive.
				this._Jed_obrpols.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Must run before the field is written so a tracker listening to PropertyChanging can
		/// snapshot the original state.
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
		/// Setting the line's Jed_obrhl runs its setter, which copies this header's obrhl_id into
		/// the line; for a header not yet inserted the copied key is still 0.
		/// </summary>
		private void attach_Jed_obrpols(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_obrhl = this;
		}
		
		/// <summary>
		/// Clearing the back-reference runs the line's setter, which resets the line's obrhl_id to
		/// 0 because that column is a non-null int.
		/// </summary>
		private void detach_Jed_obrpols(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_obrhl = null;
		}
	}
}

namespace ZENVEREN.Classes.Midelin
{
	/// <summary>
	/// Line entity mapped to dbo.Jed_obrpol; it holds quantities and prices and refers to one
	/// header and, through karta_id, to Jed_karty.
	/// </summary>
	[Table(Name="dbo.Jed_obrpol")]
	public class Jed_obrpol : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _obrpol_id;

		private int _obrhl_id;

		private System.Nullable<int> _karta_id;

		private string _nazov_pol;

		private string _mj;

		private decimal _mn_o;

		private decimal _mn_p;

		private decimal _mn_v;

		private decimal _mn_z;

		private decimal _cena;

		private decimal _cena_o;

		private decimal _cena_p;

		private decimal _cena_v;

		private decimal _cena_z;
		
		/// <summary>
		/// Both card references are keyed on the same karta_id column; each tracks its own loaded
		/// or assigned state.
		/// </summary>
		private EntityRef<Jed_karty> _Jed_karty;
		
		private EntityRef<Jed_karty> _Jed_karty1;
		
		private EntityRef<Jed_obrhl> _Jed_obrhl;
		
		public Jed_obrpol()
		{
			// A default EntityRef counts as neither loaded nor assigned, so the raw key setters
			// are allowed until a reference is set or loaded.
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_karty1 = default(EntityRef<Jed_karty>);
			this._Jed_obrhl = default(EntityRef<Jed_obrhl>);
		}

		/// <summary>
		/// Identity key, filled from the database on insert in the same way as the header's
		/// obrhl_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_obrpol_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int obrpol_id
		{
			get
			{
				return this._obrpol_id;
			}
			set
			{
				if ((this._obrpol_id != value))
				{
					this.SendPropertyChanging();
					this._obrpol_id = value;
					this.SendPropertyChanged("obrpol_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_obrhl_id", DbType="Int NOT NULL")]
		public int obrhl_id
		{
			get
			{
				return this._obrhl_id;
			}
			set
			{
				if ((this._obrhl_id != value))
				{
					// Once the header reference is loaded or assigned, the raw key cannot be
					// changed, so key and reference cannot disagree; assign Jed_obrhl instead,
					// which writes the key itself.
					if (this._Jed_obrhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._obrhl_id = value;
					this.SendPropertyChanged("obrhl_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_id", DbType="Int")]
		public System.Nullable<int> karta_id
		{
			get
			{
				return this._karta_id;
			}
			set
			{
				if ((this._karta_id != value))
				{
					// After the Jed_karty reference has been loaded or assigned, a direct key
					// change throws; assign the reference to move the line to another card.
					if (this._Jed_karty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_nazov_pol", DbType="Char(60) NOT NULL", CanBeNull=false)]
		public string nazov_pol
		{
			get
			{
				return this._nazov_pol;
			}
			set
			{
				if ((this._nazov_pol != value))
				{
					this.SendPropertyChanging();
					this._nazov_pol = value;
					this.SendPropertyChanged("nazov_pol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mj", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string mj
		{
			get
			{
				return this._mj;
			}
			set
			{
				if ((this._mj != value))
				{
					this.SendPropertyChanging();
					this._mj = value;
					this.SendPropertyChanged("mj");
				}
			}
		}
		
		/// <summary>
		/// Decimal(13,4), like the other quantity and price columns, allows 9 digits before the
		/// point and 4 after.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_o", DbType="Decimal(13,4) NOT NULL")]
		public decimal mn_o
		{
			get
			{
				return this._mn_o;
			}
			set
			{
				if ((this._mn_o != value))
				{
					this.SendPropertyChanging();
					this._mn_o = value;
					this.SendPropertyChanged("mn_o");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_p", DbType="Decimal(13,4) NOT NULL")]
		public decimal mn_p
		{
			get
			{
				return this._mn_p;
			}
			set
			{
				if ((this._mn_p != value))
				{
					this.SendPropertyChanging();
					this._mn_p = value;
					this.SendPropertyChanged("mn_p");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_v", DbType="Decimal(13,4) NOT NULL")]
		public decimal mn_v
		{
			get
			{
				return this._mn_v;
			}
			set
			{
				if ((this._mn_v != value))
				{
					this.SendPropertyChanging();
					this._mn_v = value;
					this.SendPropertyChanged("mn_v");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_z", DbType="Decimal(13,4) NOT NULL")]
		public decimal mn_z
		{
			get
			{
				return this._mn_z;
			}
			set
			{
				if ((this._mn_z != value))
				{
					this.SendPropertyChanging();
					this._mn_z = value;
					this.SendPropertyChanged("mn_z");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena", DbType="Decimal(13,4) NOT NULL")]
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
					this.SendPropertyChanging();
					this._cena = value;
					this.SendPropertyChanged("cena");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_o", DbType="Decimal(13,4) NOT NULL")]
		public decimal cena_o
		{
			get
			{
				return this._cena_o;
			}
			set
			{
				if ((this._cena_o != value))
				{
					this.SendPropertyChanging();
					this._cena_o = value;
					this.SendPropertyChanged("cena_o");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_p", DbType="Decimal(13,4) NOT NULL")]
		public decimal cena_p
		{
			get
			{
				return this._cena_p;
			}
			set
			{
				if ((this._cena_p != value))
				{
					this.SendPropertyChanging();
					this._cena_p = value;
					this.SendPropertyChanged("cena_p");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_v", DbType="Decimal(13,4) NOT NULL")]
		public decimal cena_v
		{
			get
			{
				return this._cena_v;
			}
			set
			{
				if ((this._cena_v != value))
				{
					this.SendPropertyChanging();
					this._cena_v = value;
					this.SendPropertyChanged("cena_v");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_z", DbType="Decimal(13,4) NOT NULL")]
		public decimal cena_z
		{
			get
			{
				return this._cena_z;
			}
			set
			{
				if ((this._cena_z != value))
				{
					this.SendPropertyChanging();
					this._cena_z = value;
					this.SendPropertyChanged("cena_z");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_obrpol", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty
		{
			get
			{
				return this._Jed_karty.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty.Entity;
				// The second test lets the first assignment go through even when it matches the
				// current value, for example null on a fresh line, so the reference becomes
				// assigned and the key is set.
				if (((previousValue != value) 
							|| (this._Jed_karty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so if removal sets this property
						// back to null the setter finds no change and stops.
						this._Jed_karty.Entity = null;
						previousValue.Jed_obrpols.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						value.Jed_obrpols.Add(this);
						// The key is written to the field directly, skipping the karta_id setter's
						// throw check and its events; a card with karta_id 7 leaves this line with
						// karta_id 7.
						this._karta_id = value.karta_id;
					}
					else
					{
						// Assigning null clears the nullable key, so the line no longer points to
						// any card.
						this._karta_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_karty");
				}
			}
		}
		
		/// <summary>
		/// Second association on the same karta_id column; because both setters write _karta_id,
		/// assigning either one changes the key the other maps to.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_obrpol1", Storage="_Jed_karty1", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty1
		{
			get
			{
				return this._Jed_karty1.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty1.Entity;
				if (((previousValue != value) 
							|| (this._Jed_karty1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_karty1.Entity = null;
						// Mirrors the Jed_karty setter, but keeps the card's second collection,
						// Jed_obrpols1, in step instead of Jed_obrpols.
						previousValue.Jed_obrpols1.Remove(this);
					}
					this._Jed_karty1.Entity = value;
					if ((value != null))
					{
						value.Jed_obrpols1.Add(this);
						this._karta_id = value.karta_id;
					}
					else
					{
						this._karta_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_karty1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_obrhl_Jed_obrpol", Storage="_Jed_obrhl", ThisKey="obrhl_id", OtherKey="obrhl_id", IsForeignKey=true)]
		public Jed_obrhl Jed_obrhl
		{
			get
			{
				return this._Jed_obrhl.Entity;
			}
			set
			{
				Jed_obrhl previousValue = this._Jed_obrhl.Entity;
				// Same guard as the card setters: a real change, or a first assignment on a fresh
				// line, updates the link.
				if (((previousValue != value) 
							|| (this._Jed_obrhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_obrhl.Entity = null;
						// Removing the line from the old header's set runs that header's detach
						// callback, which sets this property to null; the reference is already
						// null, so the setter makes no further change.
						previousValue.Jed_obrpols.Remove(this);
					}
					this._Jed_obrhl.Entity = value;
					if ((value != null))
					{
						// Adding to the new header's set runs its attach callback, which sets this
						// property again; the value now matches and the reference is assigned, so
						// the setter makes no further change.
						value.Jed_obrpols.Add(this);
						// The header key is copied to the field, bypassing the guarded obrhl_id
						// setter; for a header not yet inserted it is 0.
						this._obrhl_id = value.obrhl_id;
					}
					else
					{
						// Without a header the non-null int key falls back to 0.
						this._obrhl_id = default(int);
					}
					this.SendPropertyChanged("Jed_obrhl");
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
		
		/// <summary>
		/// A fresh args object is built per call so each handler receives the name of the property
		/// that changed.
		/// </summary>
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
