/*
 * Maps one row of dbo.Jed_sklpol for LINQ to SQL and keeps both sides of its four associations in
 * step in memory. Each scalar column property raises PropertyChanging before and PropertyChanged
 * after a real change, which lets a DataContext track edits, and calls partial hooks that other
 * parts of the class can fill in. The two single references own the karta_id and doklad_id foreign
 * keys. Assigning a referenced object copies its key, and once a reference holds a value the raw
 * key setter refuses changes. The two collections call back into this object so that each added or
 * removed child points to it or away from it.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_sklpol")]
	public partial class Jed_sklpol : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call, so
		/// listeners learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _polozka_id;
		
		private int _doklad_id;
		
		private int _karta_id;
		
		private decimal _mn;
		
		private decimal _cena;
		
		private string _mj;
		
		private int _poradie;

		/// <summary>
		/// Child rows whose polozka_id matches this row's key; the constructor wires this set to
		/// the attach and detach callbacks at the end of the class.
		/// </summary>
		private EntitySet<Jed_sklvazb> _Jed_sklvazbs;
		
		private EntitySet<Jed_stavdod> _Jed_stavdods;

		/// <summary>
		/// Holds the referenced row once it is loaded or assigned; its HasLoadedOrAssignedValue
		/// flag is what locks the karta_id setter.
		/// </summary>
		private EntityRef<Jed_karty> _Jed_karty;

		private EntityRef<Jed_sklhl> _Jed_sklhl;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onpolozka_idChanging(int value);
		partial void Onpolozka_idChanged();
		partial void Ondoklad_idChanging(int value);
		partial void Ondoklad_idChanged();
		partial void Onkarta_idChanging(int value);
		partial void Onkarta_idChanged();
		partial void OnmnChanging(decimal value);
		partial void OnmnChanged();
		partial void OncenaChanging(decimal value);
		partial void OncenaChanged();
		partial void OnmjChanging(string value);
		partial void OnmjChanged();
		partial void OnporadieChanging(int value);
		partial void OnporadieChanged();
		#endregion
		
		/// <summary>
		/// Both collections are created before OnCreated runs, so the hook finds them non-null,
		/// while the references start with nothing loaded or assigned.
		/// </summary>
		public Jed_sklpol()
		{
			this._Jed_sklvazbs = new EntitySet<Jed_sklvazb>(new Action<Jed_sklvazb>(this.attach_Jed_sklvazbs), new Action<Jed_sklvazb>(this.detach_Jed_sklvazbs));
			this._Jed_stavdods = new EntitySet<Jed_stavdod>(new Action<Jed_stavdod>(this.attach_Jed_stavdods), new Action<Jed_stavdod>(this.detach_Jed_stavdods));
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_sklhl = default(EntityRef<Jed_sklhl>);
			this.OnCreated();
		}
		
		/// <summary>
		/// The database fills this identity value on insert and AutoSync reads it back afterwards;
		/// until then it holds 0. UpdateCheck.Never, used on every column here, leaves the column
		/// out of the conflict check when updates are written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_polozka_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int polozka_id
		{
			get
			{
				return this._polozka_id;
			}
			set
			{
				// Assigning the value already held returns early with no events or hooks, so the
				// change tracker sees nothing.
				if ((this._polozka_id != value))
				{
					this.Onpolozka_idChanging(value);
					// PropertyChanging fires before the field is written so a tracker can still
					// see the old value; the Changing hook runs even earlier and receives the new
					// one.
					this.SendPropertyChanging();
					this._polozka_id = value;
					this.SendPropertyChanged("polozka_id");
					this.Onpolozka_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doklad_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int doklad_id
		{
			get
			{
				return this._doklad_id;
			}
			set
			{
				if ((this._doklad_id != value))
				{
					// Once Jed_sklhl has been loaded or assigned, the key can change only through
					// that reference; a direct write here would let the two disagree, so it throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._Jed_sklhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Ondoklad_idChanging(value);
					this.SendPropertyChanging();
					this._doklad_id = value;
					this.SendPropertyChanged("doklad_id");
					this.Ondoklad_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_karta_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					if (this._Jed_karty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onkarta_idChanging(value);
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
					this.Onkarta_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) keeps four digits after the point and at most eleven before it, so
		/// 12345678901.2345 is the widest value that fits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal mn
		{
			get
			{
				return this._mn;
			}
			set
			{
				if ((this._mn != value))
				{
					this.OnmnChanging(value);
					this.SendPropertyChanging();
					this._mn = value;
					this.SendPropertyChanged("mn");
					this.OnmnChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
		
		/// <summary>
		/// Char(4) is fixed length, so the database pads a shorter value with spaces: "ab" is read
		/// back as "ab  ", and writing "ab" again then counts as a change under the != test below.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mj", DbType="Char(4) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
					this.OnmjChanging(value);
					this.SendPropertyChanging();
					this._mj = value;
					this.SendPropertyChanged("mj");
					this.OnmjChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poradie", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.OnporadieChanging(value);
					this.SendPropertyChanging();
					this._poradie = value;
					this.SendPropertyChanged("poradie");
					this.OnporadieChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklpol_Jed_sklvazb", Storage="_Jed_sklvazbs", ThisKey="polozka_id", OtherKey="polozka_id")]
		public EntitySet<Jed_sklvazb> Jed_sklvazbs
		{
			get
			{
				return this._Jed_sklvazbs;
			}
			set
			{
				// Assign replaces the collection's contents, so the detach and attach callbacks
				// run for the children removed and added.
				this._Jed_sklvazbs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklpol_Jed_stavdod", Storage="_Jed_stavdods", ThisKey="polozka_id", OtherKey="polozka_id")]
		public EntitySet<Jed_stavdod> Jed_stavdods
		{
			get
			{
				return this._Jed_stavdods;
			}
			set
			{
				this._Jed_stavdods.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_sklpol", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty
		{
			get
			{
				return this._Jed_karty.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty.Entity;
				// The second test lets an assignment through even when it equals the current
				// value, as long as nothing was loaded or assigned yet. Example: for an untracked
				// object with karta_id set to 7, assigning null still runs, marks the reference as
				// assigned and resets karta_id to 0, after which the karta_id setter throws.
				if (((previousValue != value) 
							|| (this._Jed_karty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before removing this row from the old parent's
						// collection means any callback that sets this property back to null finds
						// nothing left to change.
						this._Jed_karty.Entity = null;
						previousValue.Jed_sklpols.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						// The key is copied from the parent as it stands now, for example 0 for a
						// parent whose own identity has not been filled in yet. The field is
						// written directly, so no karta_id event or hook fires, only the Jed_karty
						// notification below.
						value.Jed_sklpols.Add(this);
						this._karta_id = value.karta_id;
					}
					else
					{
						// With no parent the key falls back to 0.
						this._karta_id = default(int);
					}
					this.SendPropertyChanged("Jed_karty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_sklpol", Storage="_Jed_sklhl", ThisKey="doklad_id", OtherKey="doklad_id", IsForeignKey=true)]
		public Jed_sklhl Jed_sklhl
		{
			get
			{
				return this._Jed_sklhl.Entity;
			}
			set
			{
				Jed_sklhl previousValue = this._Jed_sklhl.Entity;
				if (((previousValue != value) 
							|| (this._Jed_sklhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_sklhl.Entity = null;
						previousValue.Jed_sklpols.Remove(this);
					}
					this._Jed_sklhl.Entity = value;
					if ((value != null))
					{
						value.Jed_sklpols.Add(this);
						this._doklad_id = value.doklad_id;
					}
					else
					{
						this._doklad_id = default(int);
					}
					this.SendPropertyChanged("Jed_sklhl");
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
		/// A new event-args object is built per call because each one carries the property name;
		/// both senders do nothing when no handler is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a child is added to Jed_sklvazbs. It signals a change on this row, then points
		/// the child back here, and the child's setter also copies polozka_id into it.
		/// </summary>
		private void attach_Jed_sklvazbs(Jed_sklvazb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklpol = this;
		}
		
		/// <summary>
		/// Runs when a child leaves the collection; setting the child's reference to null makes its
		/// setter reset the child's polozka_id to 0.
		/// </summary>
		private void detach_Jed_sklvazbs(Jed_sklvazb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklpol = null;
		}
		
		/// <summary>
		/// Same pairing as for Jed_sklvazbs, applied to Jed_stavdods through each child's
		/// Jed_sklpol property.
		/// </summary>
		private void attach_Jed_stavdods(Jed_stavdod entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklpol = this;
		}
		
		private void detach_Jed_stavdods(Jed_stavdod entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklpol = null;
		}
	}
}
