namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptskup")]
	public partial class Jed_receptskup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One row per recipe and group pair: the two keys together form the primary key. This
		/// shared instance has an empty property name and is reused for every changing
		/// notification, so nothing is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _recept_id;
		
		private int _skup_id;
		
		private System.Data.Linq.EntityRef<Jed_recepty> _Jed_recepty;
		
		private System.Data.Linq.EntityRef<Jed_skupiny> _Jed_skupiny;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onrecept_idChanging(int value);
		partial void Onrecept_idChanged();
		partial void Onskup_idChanging(int value);
		partial void Onskup_idChanged();
		#endregion
		
		public Jed_receptskup()
		{
			this._Jed_recepty = default(System.Data.Linq.EntityRef<Jed_recepty>);
			this._Jed_skupiny = default(System.Data.Linq.EntityRef<Jed_skupiny>);
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_recept_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				// An equal value raises no events and calls no hooks.
				if ((this._recept_id != value))
				{
					// Once Jed_recepty is loaded or assigned, the key may only change through that
					// property, so key and object cannot disagree.
					if (this._Jed_recepty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onrecept_idChanging(value);
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
					this.Onrecept_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_skup_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Same rule as recept_id, guarded by the Jed_skupiny reference.
					if (this._Jed_skupiny.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onskup_idChanging(value);
					this.SendPropertyChanging();
					this._skup_id = value;
					this.SendPropertyChanged("skup_id");
					this.Onskup_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptskup", Storage="_Jed_recepty", ThisKey="recept_id", OtherKey="recept_id", IsForeignKey=true)]
		public Jed_recepty Jed_recepty
		{
			get
			{
				return this._Jed_recepty.Entity;
			}
			set
			{
				Jed_recepty previousValue = this._Jed_recepty.Entity;
				// Same pattern as the receptsurovkart setters: change the key only via the object,
				// and keep both sides of the relation in step.
				if (((previousValue != value) 
							|| (this._Jed_recepty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clear the reference before removing this row from the old parent's set,
						// so any reverse update finds it already cleared.
						this._Jed_recepty.Entity = null;
						previousValue.Jed_receptskups.Remove(this);
					}
					this._Jed_recepty.Entity = value;
					if ((value != null))
					{
						value.Jed_receptskups.Add(this);
						// Copies the parent's key without going through recept_id, whose setter
						// would throw once the reference is assigned.
						this._recept_id = value.recept_id;
					}
					else
					{
						// No parent leaves key 0 in a NOT NULL key column.
						this._recept_id = default(int);
					}
					this.SendPropertyChanged("Jed_recepty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_receptskup", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, for the same reason as in Jed_recepty.
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_receptskups.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_receptskups.Add(this);
						this._skup_id = value.skup_id;
					}
					else
					{
						this._skup_id = default(int);
					}
					this.SendPropertyChanged("Jed_skupiny");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Must fire before a field is written, so listeners can still read the old values.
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
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptsuroviny")]
	public partial class Jed_receptsuroviny : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _surov_id;
		
		private string _surov_kod;
		
		private string _nazov;
		
		private System.Nullable<int> _recept_id;
		
		private string _mj;
		
		private EntitySet<Jed_receptpotrav> _Jed_receptpotravs;
		
		private EntitySet<Jed_receptsurovkart> _Jed_receptsurovkarts;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onsurov_idChanging(int value);
		partial void Onsurov_idChanged();
		partial void Onsurov_kodChanging(string value);
		partial void Onsurov_kodChanged();
		partial void OnnazovChanging(string value);
		partial void OnnazovChanged();
		partial void Onrecept_idChanging(System.Nullable<int> value);
		partial void Onrecept_idChanged();
		partial void OnmjChanging(string value);
		partial void OnmjChanged();
		#endregion
		
		public Jed_receptsuroviny()
		{
			// The callbacks keep each child's back reference in step when rows are added to or
			// removed from these sets.
			this._Jed_receptpotravs = new EntitySet<Jed_receptpotrav>(new Action<Jed_receptpotrav>(this.attach_Jed_receptpotravs), new Action<Jed_receptpotrav>(this.detach_Jed_receptpotravs));
			this._Jed_receptsurovkarts = new EntitySet<Jed_receptsurovkart>(new Action<Jed_receptsurovkart>(this.attach_Jed_receptsurovkarts), new Action<Jed_receptsurovkart>(this.detach_Jed_receptsurovkarts));
			OnCreated();
		}

		/// <summary>
		/// The database assigns this value on insert and it is read back afterwards. Until then it
		/// is 0, so children that copied it earlier receive the generated value through their
		/// association when changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int surov_id
		{
			get
			{
				return this._surov_id;
			}
			set
			{
				if ((this._surov_id != value))
				{
					// The Changing hook runs before the event and before the value is stored; if
					// it is not implemented, nothing happens.
					this.Onsurov_idChanging(value);
					this.SendPropertyChanging();
					this._surov_id = value;
					this.SendPropertyChanged("surov_id");
					this.Onsurov_idChanged();
				}
			}
		}
		
		/// <summary>
		/// A fixed-width char column returns values padded with spaces to 12 characters, so compare
		/// trimmed values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_kod", DbType="Char(12) NOT NULL", CanBeNull=false)]
		public string surov_kod
		{
			get
			{
				return this._surov_kod;
			}
			set
			{
				if ((this._surov_kod != value))
				{
					this.Onsurov_kodChanging(value);
					this.SendPropertyChanging();
					this._surov_kod = value;
					this.SendPropertyChanged("surov_kod");
					this.Onsurov_kodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_nazov", DbType="Char(100) NOT NULL", CanBeNull=false)]
		public string nazov
		{
			get
			{
				return this._nazov;
			}
			set
			{
				if ((this._nazov != value))
				{
					this.OnnazovChanging(value);
					this.SendPropertyChanging();
					this._nazov = value;
					this.SendPropertyChanged("nazov");
					this.OnnazovChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_recept_id", DbType="Int")]
		public System.Nullable<int> recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				if ((this._recept_id != value))
				{
					this.Onrecept_idChanging(value);
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
					this.Onrecept_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_mj", DbType="Char(4) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptpotrav", Storage="_Jed_receptpotravs", ThisKey="surov_id", OtherKey="surov_id")]
		public EntitySet<Jed_receptpotrav> Jed_receptpotravs
		{
			get
			{
				return this._Jed_receptpotravs;
			}
			set
			{
				// Replaces the contents of the set. Each removed row goes through detach and each
				// added row goes through attach.
				this._Jed_receptpotravs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptsurovkart", Storage="_Jed_receptsurovkarts", ThisKey="surov_id", OtherKey="surov_id")]
		public EntitySet<Jed_receptsurovkart> Jed_receptsurovkarts
		{
			get
			{
				return this._Jed_receptsurovkarts;
			}
			set
			{
				this._Jed_receptsurovkarts.Assign(value);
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

		/// <summary>
		/// Raised on this parent before the child's reference changes, so the change is tracked.
		/// </summary>
		private void attach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = this;
		}
		
		private void detach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = null;
		}
		
		private void attach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = this;
		}
		
		private void detach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptsurovkart")]
	public partial class Jed_receptsurovkart : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _surov_id;
		
		private int _karta_id;
		
		private int _poradie;
		
		private decimal _koef;
		
		private EntityRef<Jed_karty> _Jed_karty;
		
		private EntityRef<Jed_receptsuroviny> _Jed_receptsuroviny;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onsurov_idChanging(int value);
		partial void Onsurov_idChanged();
		partial void Onkarta_idChanging(int value);
		partial void Onkarta_idChanged();
		partial void OnporadieChanging(int value);
		partial void OnporadieChanged();
		partial void OnkoefChanging(decimal value);
		partial void OnkoefChanged();
		#endregion
		
		public Jed_receptsurovkart()
		{
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_receptsuroviny = default(EntityRef<Jed_receptsuroviny>);
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int surov_id
		{
			get
			{
				return this._surov_id;
			}
			set
			{
				if ((this._surov_id != value))
				{
					// Once the parent object is loaded or assigned, the key may only change
					// through the Jed_receptsuroviny property. Changing it here would leave the
					// key and the referenced object disagreeing.
					if (this._Jed_receptsuroviny.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onsurov_idChanging(value);
					this.SendPropertyChanging();
					this._surov_id = value;
					this.SendPropertyChanged("surov_id");
					this.Onsurov_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_karta_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Same rule as surov_id, guarded by the Jed_karty reference.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_poradie", DbType="Int NOT NULL")]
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
		
		/// <summary>
		/// Four decimal places are kept and at most nine digits before the point. For example,
		/// 1.23456 is stored as 1.2346 when it is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_koef", DbType="Decimal(13,4) NOT NULL")]
		public decimal koef
		{
			get
			{
				return this._koef;
			}
			set
			{
				if ((this._koef != value))
				{
					this.OnkoefChanging(value);
					this.SendPropertyChanging();
					this._koef = value;
					this.SendPropertyChanged("koef");
					this.OnkoefChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_receptsurovkart", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty
		{
			get
			{
				return this._Jed_karty.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty.Entity;
				if (((previousValue != value) 
							|| (this._Jed_karty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, for the same reason as in Jed_receptsuroviny.
						this._Jed_karty.Entity = null;
						previousValue.Jed_receptsurovkarts.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						value.Jed_receptsurovkarts.Add(this);
						// Key copied directly; the karta_id setter would throw here.
						this._karta_id = value.karta_id;
					}
					else
					{
						this._karta_id = default(int);
					}
					this.SendPropertyChanged("Jed_karty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptsurovkart", Storage="_Jed_receptsuroviny", ThisKey="surov_id", OtherKey="surov_id", IsForeignKey=true)]
		public Jed_receptsuroviny Jed_receptsuroviny
		{
			get
			{
				return this._Jed_receptsuroviny.Entity;
			}
			set
			{
				Jed_receptsuroviny previousValue = this._Jed_receptsuroviny.Entity;
				// Runs even for an unchanged value when the reference was never loaded or
				// assigned, so the assignment marks it as assigned.
				if (((previousValue != value) 
							|| (this._Jed_receptsuroviny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clear the reference before removing this row from the old parent's set.
						// That set's detach callback assigns null back to this property, and with
						// the reference already null and assigned, that call changes nothing
						// instead of re-entering this setter.
						this._Jed_receptsuroviny.Entity = null;
						previousValue.Jed_receptsurovkarts.Remove(this);
					}
					// Store the new reference before adding this row to the parent's set. The
					// attach callback assigns this same parent back to this property, which then
					// matches and does nothing.
					this._Jed_receptsuroviny.Entity = value;
					if ((value != null))
					{
						value.Jed_receptsurovkarts.Add(this);
						// Writes the key field directly. The surov_id setter would throw now that
						// the reference is assigned, and it would also raise a second change
						// event.
						this._surov_id = value.surov_id;
					}
					else
					{
						// Clearing the parent resets the key to 0, not null, because the column is
						// NOT NULL and part of the primary key.
						this._surov_id = default(int);
					}
					this.SendPropertyChanged("Jed_receptsuroviny");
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
