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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedla")]
	public partial class Jed_jedla : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is raised for every PropertyChanging,
		/// because the event here never names the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedlo_id;
		
		private System.Nullable<int> _jedlist_id;
		
		private int _druh_id;
		
		private System.DateTime _den;
		
		private int _poradie;
		
		private string _nadpis;
		
		private string _popis;
		
		private EntitySet<Jed_jedrecept> _Jed_jedrecepts;
		
		private EntitySet<Jed_jedskup> _Jed_jedskups;
		
		private EntitySet<Jed_jedvyd> _Jed_jedvyds;
		
		private EntitySet<Jed_jedvydaud> _Jed_jedvydauds;
		
		private EntitySet<Jed_jedvydhi> _Jed_jedvydhis;
		
		private EntitySet<Jed_skljed> _Jed_skljeds;
		
		private EntitySet<Jed_sklstrav> _Jed_sklstravs;
		
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		private EntityRef<Jed_jedlistok> _Jed_jedlistok;

        /// <summary>
        /// Locked, FoodPrice and OldQuantity have no ColumnAttribute, so LINQ to SQL neither loads
        /// nor saves them. Every materialized dish starts with false, 0 and null.
        /// </summary>
        bool locked = false;
        public bool Locked
        {
            get { return locked; }
            set { locked = value; }
        }

        decimal foodPrice = 0.0M;
        public decimal FoodPrice
        {
            get { return foodPrice; }
            set { foodPrice = value; }
        }

        int? oldQuantity = null;
        public int? OldQuantity
        {
            get { return oldQuantity; }
            set { oldQuantity = value; }
        }
        #region Extensibility Method Declarations
        /// <summary>
        /// Partial methods with no body in another part of the class are removed together with
        /// their calls.
        /// </summary>
        partial void OnCreated();
        partial void Onjedlo_idChanging(int value);
        partial void Onjedlo_idChanged();
        partial void Onjedlist_idChanging(System.Nullable<int> value);
        partial void Onjedlist_idChanged();
        partial void Ondruh_idChanging(int value);
        partial void Ondruh_idChanged();
        partial void OndenChanging(System.DateTime value);
        partial void OndenChanged();
        partial void OnporadieChanging(int value);
        partial void OnporadieChanged();
        partial void OnnadpisChanging(string value);
        partial void OnnadpisChanged();
        partial void OnpopisChanging(string value);
        partial void OnpopisChanged();
        #endregion

        public Jed_jedla()
		{
			// The attach and detach callbacks set or clear the child's Jed_jedla whenever a child
			// enters or leaves a set, so both sides of the link stay consistent.
			this._Jed_jedrecepts = new EntitySet<Jed_jedrecept>(new Action<Jed_jedrecept>(this.attach_Jed_jedrecepts), new Action<Jed_jedrecept>(this.detach_Jed_jedrecepts));
			this._Jed_jedskups = new EntitySet<Jed_jedskup>(new Action<Jed_jedskup>(this.attach_Jed_jedskups), new Action<Jed_jedskup>(this.detach_Jed_jedskups));
			this._Jed_jedvyds = new EntitySet<Jed_jedvyd>(new Action<Jed_jedvyd>(this.attach_Jed_jedvyds), new Action<Jed_jedvyd>(this.detach_Jed_jedvyds));
			this._Jed_jedvydauds = new EntitySet<Jed_jedvydaud>(new Action<Jed_jedvydaud>(this.attach_Jed_jedvydauds), new Action<Jed_jedvydaud>(this.detach_Jed_jedvydauds));
			this._Jed_jedvydhis = new EntitySet<Jed_jedvydhi>(new Action<Jed_jedvydhi>(this.attach_Jed_jedvydhis), new Action<Jed_jedvydhi>(this.detach_Jed_jedvydhis));
			this._Jed_skljeds = new EntitySet<Jed_skljed>(new Action<Jed_skljed>(this.attach_Jed_skljeds), new Action<Jed_skljed>(this.detach_Jed_skljeds));
			this._Jed_sklstravs = new EntitySet<Jed_sklstrav>(new Action<Jed_sklstrav>(this.attach_Jed_sklstravs), new Action<Jed_sklstrav>(this.detach_Jed_sklstravs));
			// Both references start unassigned, which lets the first set of Jed_druhy or
			// Jed_jedlistok pass the guard even with null.
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_jedlistok = default(EntityRef<Jed_jedlistok>);
			// This runs last, after every collection and reference exists.
			OnCreated();
		}
		
		/// <summary>
		/// The id is generated by the database identity and read back on insert, so a new dish
		/// holds 0 here until SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				// Writing the same value raises no events and marks nothing as changed.
				if ((this._jedlo_id != value))
				{
					this.Onjedlo_idChanging(value);
					// PropertyChanging is raised before the field is written, so listeners still
					// see the old value.
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
					this.Onjedlo_idChanged();
				}
			}
		}
		
		/// <summary>
		/// The key is nullable, so a dish may belong to no menu.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlist_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> jedlist_id
		{
			get
			{
				return this._jedlist_id;
			}
			set
			{
				if ((this._jedlist_id != value))
				{
					// Once the Jed_jedlistok reference is loaded or assigned, the key cannot be
					// set directly and this throws. Change the reference instead, which also
					// updates jedlist_id.
					if (this._Jed_jedlistok.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onjedlist_idChanging(value);
					this.SendPropertyChanging();
					this._jedlist_id = value;
					this.SendPropertyChanged("jedlist_id");
					this.Onjedlist_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int druh_id
		{
			get
			{
				return this._druh_id;
			}
			set
			{
				if ((this._druh_id != value))
				{
					// The same rule applies as for jedlist_id: with Jed_druhy loaded or assigned,
					// change the reference, not the key.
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
		
		/// <summary>
		/// Every column has UpdateCheck.Never, so no column value is compared during an update and
		/// the row is found by jedlo_id alone.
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
					this.OndenChanging(value);
					this.SendPropertyChanging();
					this._den = value;
					this.SendPropertyChanged("den");
					this.OndenChanged();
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
		
		/// <summary>
		/// CanBeNull is false and the column is NOT NULL, so nadpis and popis need a value before
		/// insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nadpis", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string nadpis
		{
			get
			{
				return this._nadpis;
			}
			set
			{
				if ((this._nadpis != value))
				{
					this.OnnadpisChanging(value);
					this.SendPropertyChanging();
					this._nadpis = value;
					this.SendPropertyChanged("nadpis");
					this.OnnadpisChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_popis", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string popis
		{
			get
			{
				return this._popis;
			}
			set
			{
				if ((this._popis != value))
				{
					this.OnpopisChanging(value);
					this.SendPropertyChanging();
					this._popis = value;
					this.SendPropertyChanged("popis");
					this.OnpopisChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the contents of the existing set, not the set object, so attach and
		/// detach run for each child.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedrecept", Storage="_Jed_jedrecepts", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_jedrecept> Jed_jedrecepts
		{
			get
			{
				return this._Jed_jedrecepts;
			}
			set
			{
				this._Jed_jedrecepts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedskup", Storage="_Jed_jedskups", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_jedskup> Jed_jedskups
		{
			get
			{
				return this._Jed_jedskups;
			}
			set
			{
				this._Jed_jedskups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvyd", Storage="_Jed_jedvyds", ThisKey="jedlo_id", OtherKey="jedlo_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvydaud", Storage="_Jed_jedvydauds", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_jedvydaud> Jed_jedvydauds
		{
			get
			{
				return this._Jed_jedvydauds;
			}
			set
			{
				this._Jed_jedvydauds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvydhi", Storage="_Jed_jedvydhis", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_jedvydhi> Jed_jedvydhis
		{
			get
			{
				return this._Jed_jedvydhis;
			}
			set
			{
				this._Jed_jedvydhis.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_skljed", Storage="_Jed_skljeds", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_skljed> Jed_skljeds
		{
			get
			{
				return this._Jed_skljeds;
			}
			set
			{
				this._Jed_skljeds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_sklstrav", Storage="_Jed_sklstravs", ThisKey="jedlo_id", OtherKey="jedlo_id")]
		public EntitySet<Jed_sklstrav> Jed_sklstravs
		{
			get
			{
				return this._Jed_sklstravs;
			}
			set
			{
				this._Jed_sklstravs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedla", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get
			{
				return this._Jed_druhy.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// The setter also proceeds when the reference was never loaded or assigned, so
				// setting null on a fresh dish still marks it assigned.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove because the collection's detach callback
						// sets this property to null again. With Entity already null, the guard
						// stops that nested call.
						this._Jed_druhy.Entity = null;
						previousValue.Jed_jedlas.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						// Add calls the parent's attach callback, which assigns this property
						// again. Entity already equals value, so that call does nothing.
						value.Jed_jedlas.Add(this);
						// The key is copied from the parent, so druh_id always follows the
						// reference.
						this._druh_id = value.druh_id;
					}
					else
					{
						// Clearing the reference sets druh_id to 0, although the column is NOT
						// NULL.
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedlistok_Jed_jedla", Storage="_Jed_jedlistok", ThisKey="jedlist_id", OtherKey="jedlist_id", IsForeignKey=true)]
		public Jed_jedlistok Jed_jedlistok
		{
			get
			{
				return this._Jed_jedlistok.Entity;
			}
			set
			{
				Jed_jedlistok previousValue = this._Jed_jedlistok.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedlistok.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_jedlistok.Entity = null;
						previousValue.Jed_jedlas.Remove(this);
					}
					this._Jed_jedlistok.Entity = value;
					if ((value != null))
					{
						value.Jed_jedlas.Add(this);
						this._jedlist_id = value.jedlist_id;
					}
					else
					{
						// Clearing the menu reference sets jedlist_id to null.
						this._jedlist_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_jedlistok");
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
		
		private void attach_Jed_jedrecepts(Jed_jedrecept entity)
		{
			// The change is raised on this dish before the child's reference is rewritten.
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_jedrecepts(Jed_jedrecept entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_jedskups(Jed_jedskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_jedskups(Jed_jedskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_skljeds(Jed_skljed entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_skljeds(Jed_skljed entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
		
		private void attach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = this;
		}
		
		private void detach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedla = null;
		}
	}
}
#pragma warning restore 1591
