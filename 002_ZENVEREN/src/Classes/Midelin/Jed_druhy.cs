/*
 * Maps one row of the dbo.Jed_druhy table as a LINQ to SQL entity. Each column property raises
 * PropertyChanging before and PropertyChanged after a write, and only when the value really
 * changes, so a DataContext can track edits. Related rows are exposed as EntitySet collections.
 * Their attach/detach callbacks set the back-reference on the child, which keeps both sides of a
 * link in step. The row can also point to a parent of its own type through parent_id and
 * Jed_druhy1, and collect children through Jed_druhies. FoodCounts reads a global setting keyed by
 * this row's druh_id.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ComponentModel;

namespace ZENVEREN.Classes.Midelin {
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_druhy")]
	public class Jed_druhy : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused by every SendPropertyChanging
		/// call, so a PropertyChanging listener cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _druh_id;
		
		private bool _akt;
		
		private string _maska;
		
		private string _nazov;
		
		private int _typ;
		
		private int _sklad_id;
		
		private System.Nullable<int> _parent_id;
		
		private int _obd_typ;
		
		private int _poradie;
		
		private decimal _cena;
		
		private int _farba;
		
		private int _varset1_id;
		
		private int _varset2_id;
		
		/// <summary>
		/// Holds the rows of this same table whose parent_id equals this row's druh_id; it is the
		/// reverse side of _Jed_druhy1.
		/// </summary>
		private EntitySet<Jed_druhy> _Jed_druhies;
		
		private EntitySet<Jed_druobd> _Jed_druobds;
		
		private EntitySet<Jed_jedla> _Jed_jedlas;
		
		private EntitySet<Jed_jedlistok> _Jed_jedlistoks;
		
		private EntitySet<Jed_jedvyd> _Jed_jedvyds;
		
		private EntitySet<Jed_jedvyd> _Jed_jedvyds1;
		
		private EntitySet<Jed_jedvydaud> _Jed_jedvydauds;
		
		private EntitySet<Jed_jedvydaud> _Jed_jedvydauds1;
		
		private EntitySet<Jed_jedvydhi> _Jed_jedvydhis;
		
		private EntitySet<Jed_jedvydhi> _Jed_jedvydhis1;
		
		private EntitySet<Jed_normy> _Jed_normies;
		
		private EntitySet<Jed_sklhl> _Jed_sklhls;
		
		private EntitySet<Jed_sklhl> _Jed_sklhls1;
		
		private EntitySet<Jed_sklstrav> _Jed_sklstravs;
		
		private EntitySet<Jed_uhrady> _Jed_uhradies;
		
		/// <summary>
		/// Reference to the parent row selected by parent_id; while it has no loaded or assigned
		/// value, parent_id may be set directly.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy1;
		
		#region Расширения

        /// <summary>
        /// Члены обедов - получаем максимальное число обедов для данного класса
        /// </summary>
        public int FoodCounts
        {
            // Builds the setting key from the current druh_id on every read, with no caching:
            // druh_id 5 gives "Druh.5.PocJedla", with 1 passed as the default. A row not yet
            // inserted still has druh_id 0 unless it was set by hand, so it reads
            // "Druh.0.PocJedla".
            get { return GlobalMidelin.GlobalSettings.GetValueInt("Druh." + druh_id + ".PocJedla", 1).Value; }
        }

		    #endregion
		
		/// <summary>
		/// Each collection gets its attach and detach callbacks here, before any row is added, so
		/// every later Add or Remove fixes the child's back-reference. The parent reference starts
		/// with no assigned value, which lets the parent_id setter run until Jed_druhy1 is assigned
		/// or loaded.
		/// </summary>
		public Jed_druhy()
		{
			this._Jed_druhies = new EntitySet<Jed_druhy>(new Action<Jed_druhy>(this.attach_Jed_druhies), new Action<Jed_druhy>(this.detach_Jed_druhies));
			this._Jed_druobds = new EntitySet<Jed_druobd>(new Action<Jed_druobd>(this.attach_Jed_druobds), new Action<Jed_druobd>(this.detach_Jed_druobds));
			this._Jed_jedlas = new EntitySet<Jed_jedla>(new Action<Jed_jedla>(this.attach_Jed_jedlas), new Action<Jed_jedla>(this.detach_Jed_jedlas));
			this._Jed_jedlistoks = new EntitySet<Jed_jedlistok>(new Action<Jed_jedlistok>(this.attach_Jed_jedlistoks), new Action<Jed_jedlistok>(this.detach_Jed_jedlistoks));
			this._Jed_jedvyds = new EntitySet<Jed_jedvyd>(new Action<Jed_jedvyd>(this.attach_Jed_jedvyds), new Action<Jed_jedvyd>(this.detach_Jed_jedvyds));
			this._Jed_jedvyds1 = new EntitySet<Jed_jedvyd>(new Action<Jed_jedvyd>(this.attach_Jed_jedvyds1), new Action<Jed_jedvyd>(this.detach_Jed_jedvyds1));
			this._Jed_jedvydauds = new EntitySet<Jed_jedvydaud>(new Action<Jed_jedvydaud>(this.attach_Jed_jedvydauds), new Action<Jed_jedvydaud>(this.detach_Jed_jedvydauds));
			this._Jed_jedvydauds1 = new EntitySet<Jed_jedvydaud>(new Action<Jed_jedvydaud>(this.attach_Jed_jedvydauds1), new Action<Jed_jedvydaud>(this.detach_Jed_jedvydauds1));
			this._Jed_jedvydhis = new EntitySet<Jed_jedvydhi>(new Action<Jed_jedvydhi>(this.attach_Jed_jedvydhis), new Action<Jed_jedvydhi>(this.detach_Jed_jedvydhis));
			this._Jed_jedvydhis1 = new EntitySet<Jed_jedvydhi>(new Action<Jed_jedvydhi>(this.attach_Jed_jedvydhis1), new Action<Jed_jedvydhi>(this.detach_Jed_jedvydhis1));
			this._Jed_normies = new EntitySet<Jed_normy>(new Action<Jed_normy>(this.attach_Jed_normies), new Action<Jed_normy>(this.detach_Jed_normies));
			this._Jed_sklhls = new EntitySet<Jed_sklhl>(new Action<Jed_sklhl>(this.attach_Jed_sklhls), new Action<Jed_sklhl>(this.detach_Jed_sklhls));
			this._Jed_sklhls1 = new EntitySet<Jed_sklhl>(new Action<Jed_sklhl>(this.attach_Jed_sklhls1), new Action<Jed_sklhl>(this.detach_Jed_sklhls1));
			this._Jed_sklstravs = new EntitySet<Jed_sklstrav>(new Action<Jed_sklstrav>(this.attach_Jed_sklstravs), new Action<Jed_sklstrav>(this.detach_Jed_sklstravs));
			this._Jed_uhradies = new EntitySet<Jed_uhrady>(new Action<Jed_uhrady>(this.attach_Jed_uhradies), new Action<Jed_uhrady>(this.detach_Jed_uhradies));
			this._Jed_druhy1 = default(EntityRef<Jed_druhy>);
		}
		
		/// <summary>
		/// The database generates this identity key, and AutoSync.OnInsert copies it back into the
		/// object after an insert. UpdateCheck.Never, used on every column here, keeps the column
		/// out of optimistic-concurrency comparisons.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_druh_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int druh_id
		{
			get
			{
				return this._druh_id;
			}
			set
			{
				// The equality guard means that writing the same value raises no events, so the
				// change tracker never records a no-op edit; every column setter below follows
				// this pattern.
				if ((this._druh_id != value))
				{
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_akt", DbType="Bit NOT NULL")]
		public bool akt
		{
			get
			{
				return this._akt;
			}
			set
			{
				if ((this._akt != value))
				{
					this.SendPropertyChanging();
					this._akt = value;
					this.SendPropertyChanged("akt");
				}
			}
		}
		
		/// <summary>
		/// Char(20) is fixed width, so values loaded from the database come back padded with spaces
		/// to 20 characters. Because the setter compares with ordinal string equality, assigning
		/// "AB" to a loaded "AB" plus 18 spaces counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_maska", DbType="Char(20) NOT NULL", CanBeNull=false)]
		public string maska
		{
			get
			{
				return this._maska;
			}
			set
			{
				if ((this._maska != value))
				{
					this.SendPropertyChanging();
					this._maska = value;
					this.SendPropertyChanged("maska");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_nazov", DbType="Char(30) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._nazov = value;
					this.SendPropertyChanged("nazov");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_typ", DbType="Int NOT NULL")]
		public int typ
		{
			get
			{
				return this._typ;
			}
			set
			{
				if ((this._typ != value))
				{
					this.SendPropertyChanging();
					this._typ = value;
					this.SendPropertyChanged("typ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_sklad_id", DbType="Int NOT NULL")]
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
		/// A null value means the row has no parent; the Jed_druhy1 association uses this value as
		/// its key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_parent_id", DbType="Int")]
		public System.Nullable<int> parent_id
		{
			get
			{
				return this._parent_id;
			}
			set
			{
				if ((this._parent_id != value))
				{
					// Once the parent reference is loaded or assigned, the key can only change
					// through Jed_druhy1; a direct write throws, so the number and the object
					// cannot disagree.
					if (this._Jed_druhy1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._parent_id = value;
					this.SendPropertyChanged("parent_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_obd_typ", DbType="Int NOT NULL")]
		public int obd_typ
		{
			get
			{
				return this._obd_typ;
			}
			set
			{
				if ((this._obd_typ != value))
				{
					this.SendPropertyChanging();
					this._obd_typ = value;
					this.SendPropertyChanged("obd_typ");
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
		/// Decimal(13,4) allows nine digits before the decimal point and four after it.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_farba", DbType="Int NOT NULL")]
		public int farba
		{
			get
			{
				return this._farba;
			}
			set
			{
				if ((this._farba != value))
				{
					this.SendPropertyChanging();
					this._farba = value;
					this.SendPropertyChanged("farba");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_varset1_id", DbType="Int NOT NULL")]
		public int varset1_id
		{
			get
			{
				return this._varset1_id;
			}
			set
			{
				if ((this._varset1_id != value))
				{
					this.SendPropertyChanging();
					this._varset1_id = value;
					this.SendPropertyChanged("varset1_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_varset2_id", DbType="Int NOT NULL")]
		public int varset2_id
		{
			get
			{
				return this._varset2_id;
			}
			set
			{
				if ((this._varset2_id != value))
				{
					this.SendPropertyChanging();
					this._varset2_id = value;
					this.SendPropertyChanged("varset2_id");
				}
			}
		}
		
		/// <summary>
		/// Children are the rows whose parent_id matches this druh_id; the name matches the
		/// association on Jed_druhy1, so both describe one relation.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_druhy", Storage="_Jed_druhies", ThisKey="druh_id", OtherKey="parent_id")]
		public EntitySet<Jed_druhy> Jed_druhies
		{
			get
			{
				return this._Jed_druhies;
			}
			set
			{
				// Assign replaces the collection's contents: removed items go through
				// detach_Jed_druhies and added items through attach_Jed_druhies.
				this._Jed_druhies.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_druobd", Storage="_Jed_druobds", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_druobd> Jed_druobds
		{
			get
			{
				return this._Jed_druobds;
			}
			set
			{
				this._Jed_druobds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedla", Storage="_Jed_jedlas", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_jedla> Jed_jedlas
		{
			get
			{
				return this._Jed_jedlas;
			}
			set
			{
				this._Jed_jedlas.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedlistok", Storage="_Jed_jedlistoks", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_jedlistok> Jed_jedlistoks
		{
			get
			{
				return this._Jed_jedlistoks;
			}
			set
			{
				this._Jed_jedlistoks.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvyd", Storage="_Jed_jedvyds", ThisKey="druh_id", OtherKey="druh_id")]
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
		/// Links through the child's term_id rather than druh_id, so one Jed_jedvyd can point at
		/// two different Jed_druhy rows; the callbacks for this set work on the child's Jed_druhy1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvyd1", Storage="_Jed_jedvyds1", ThisKey="druh_id", OtherKey="term_id")]
		public EntitySet<Jed_jedvyd> Jed_jedvyds1
		{
			get
			{
				return this._Jed_jedvyds1;
			}
			set
			{
				this._Jed_jedvyds1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydaud", Storage="_Jed_jedvydauds", ThisKey="druh_id", OtherKey="druh_id")]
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
		
		/// <summary>
		/// Same two-key pattern as Jed_jedvyds1: matched on term_id, with the callbacks setting the
		/// child's Jed_druhy1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydaud1", Storage="_Jed_jedvydauds1", ThisKey="druh_id", OtherKey="term_id")]
		public EntitySet<Jed_jedvydaud> Jed_jedvydauds1
		{
			get
			{
				return this._Jed_jedvydauds1;
			}
			set
			{
				this._Jed_jedvydauds1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydhi", Storage="_Jed_jedvydhis", ThisKey="druh_id", OtherKey="druh_id")]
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
		
		/// <summary>
		/// Matched on the child's term_id; the callbacks set Jed_druhy1 on Jed_jedvydhi.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydhi1", Storage="_Jed_jedvydhis1", ThisKey="druh_id", OtherKey="term_id")]
		public EntitySet<Jed_jedvydhi> Jed_jedvydhis1
		{
			get
			{
				return this._Jed_jedvydhis1;
			}
			set
			{
				this._Jed_jedvydhis1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_normy", Storage="_Jed_normies", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_normy> Jed_normies
		{
			get
			{
				return this._Jed_normies;
			}
			set
			{
				this._Jed_normies.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklhl", Storage="_Jed_sklhls", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_sklhl> Jed_sklhls
		{
			get
			{
				return this._Jed_sklhls;
			}
			set
			{
				this._Jed_sklhls.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklhl1", Storage="_Jed_sklhls1", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_sklhl> Jed_sklhls1
		{
			get
			{
				return this._Jed_sklhls1;
			}
			set
			{
				this._Jed_sklhls1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklstrav", Storage="_Jed_sklstravs", ThisKey="druh_id", OtherKey="druh_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_uhrady", Storage="_Jed_uhradies", ThisKey="druh_id", OtherKey="druh_id")]
		public EntitySet<Jed_uhrady> Jed_uhradies
		{
			get
			{
				return this._Jed_uhradies;
			}
			set
			{
				this._Jed_uhradies.Assign(value);
			}
		}
		
		/// <summary>
		/// The foreign-key side of the self-relation: parent_id on this row matches druh_id on the
		/// parent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_druhy", Storage="_Jed_druhy1", ThisKey="parent_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy1
		{
			get
			{
				return this._Jed_druhy1.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy1.Entity;
				// The second condition lets the first assignment, even of null, go through, which
				// marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Jed_druhy1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. Remove calls the old parent's
						// detach_Jed_druhies, which sets this property to null again; that nested
						// call sees a null previous value equal to null with an assigned
						// reference, does nothing and does not recurse.
						this._Jed_druhy1.Entity = null;
						previousValue.Jed_druhies.Remove(this);
					}
					// The new parent is stored before Add. When attach_Jed_druhies then assigns
					// this same parent back, the nested call finds the values equal and returns at
					// once.
					this._Jed_druhy1.Entity = value;
					if ((value != null))
					{
						value.Jed_druhies.Add(this);
						// Writes the field directly and not through parent_id, because that setter
						// would throw now that the reference is assigned. For example, a parent
						// with druh_id 7 sets parent_id to 7.
						this._parent_id = value.druh_id;
					}
					else
					{
						// Clearing the parent also clears the key, so the row becomes top-level
						// with a null parent_id.
						this._parent_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field write so that a tracker can capture the original values. Being
		/// virtual, it can be overridden in a derived class.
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
				// Unlike the changing event, each call creates new arguments that carry the name
				// of the property that changed.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The EntitySet runs this when a child is added. Setting the child's reference also sets
		/// its parent_id to this druh_id through the Jed_druhy1 setter.
		/// </summary>
		private void attach_Jed_druhies(Jed_druhy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = this;
		}
		
		/// <summary>
		/// The EntitySet runs this on removal. Nulling the child's reference sets its parent_id to
		/// null through the Jed_druhy1 setter.
		/// </summary>
		private void detach_Jed_druhies(Jed_druhy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = null;
		}
		
		/// <summary>
		/// Each attach below sets the child's Jed_druhy back to this row, so adding to the
		/// collection and assigning the reference stay in step.
		/// </summary>
		private void attach_Jed_druobds(Jed_druobd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		/// <summary>
		/// Each detach below clears the child's Jed_druhy reference when the child leaves the
		/// collection.
		/// </summary>
		private void detach_Jed_druobds(Jed_druobd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		private void attach_Jed_jedlas(Jed_jedla entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_jedlas(Jed_jedla entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		private void attach_Jed_jedlistoks(Jed_jedlistok entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_jedlistoks(Jed_jedlistok entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		private void attach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		/// <summary>
		/// The Jed_jedvyds1 set works on the child's second reference, Jed_druhy1, not on
		/// Jed_druhy; the other "1" sets follow the same rule.
		/// </summary>
		private void attach_Jed_jedvyds1(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = this;
		}
		
		private void detach_Jed_jedvyds1(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = null;
		}
		
		private void attach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		/// <summary>
		/// Ties an added Jed_jedvydaud to this row through its Jed_druhy1 reference, which belongs
		/// to the term_id association.
		/// </summary>
		private void attach_Jed_jedvydauds1(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = this;
		}
		
		private void detach_Jed_jedvydauds1(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = null;
		}
		
		private void attach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		/// <summary>
		/// Ties an added Jed_jedvydhi to this row through its Jed_druhy1 reference, which belongs
		/// to the term_id association.
		/// </summary>
		private void attach_Jed_jedvydhis1(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = this;
		}
		
		private void detach_Jed_jedvydhis1(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = null;
		}
		
		private void attach_Jed_normies(Jed_normy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_normies(Jed_normy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		private void attach_Jed_sklhls(Jed_sklhl entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_sklhls(Jed_sklhl entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		/// <summary>
		/// The callbacks of the Jed_sklhls1 set write the child's Jed_druhy1, while those of
		/// Jed_sklhls write its Jed_druhy.
		/// </summary>
		private void attach_Jed_sklhls1(Jed_sklhl entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = this;
		}
		
		private void detach_Jed_sklhls1(Jed_sklhl entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy1 = null;
		}
		
		private void attach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		private void detach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
		
		/// <summary>
		/// Adding a payment-row entity to Jed_uhradies assigns its Jed_druhy to this row through
		/// the child's own setter.
		/// </summary>
		private void attach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = this;
		}
		
		/// <summary>
		/// Removing a row from Jed_uhradies sets its Jed_druhy to null; what that does to the
		/// child's key depends on the child's setter.
		/// </summary>
		private void detach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_druhy = null;
		}
	}
}
