/*
 * Maps one row of the dbo.Jed_normy table for LINQ to SQL and adds two extras: a price computed in
 * the database and cached, and a helper that builds a price expression for query text. Each column
 * setter acts only when the value differs. It wraps the store in the partial
 * On…Changing/On…Changed hooks and the PropertyChanging/PropertyChanged events, which LINQ to SQL
 * uses for change tracking. The foreign keys druh_id and skup_id are paired with the Jed_druhy and
 * Jed_skupiny references, whose setters keep each key and the parent's Jed_normies collection in
 * step. The Jed_stravnorms child set is kept in step through attach and detach callbacks wired in
 * the constructor.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_normy")]
	public partial class Jed_normy : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every SendPropertyChanging call; its property name is empty, so listeners
		/// learn only that something on this object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
        //cache of price
        private decimal? price = null;
		
		/// <summary>
		/// Filled by the database on insert (see the norm_id mapping), so it stays 0 on a new
		/// object until the insert has run.
		/// </summary>
		private int _norm_id;
		
		private int _druh_id;
		
		private decimal _cena;

		private bool _akt;
		
		private System.DateTime _dat_od;
		
		private System.DateTime _dat_do;
		
		private int _skup_id;
		
		private decimal _rezia;
		
		private decimal _soc_prisp;
		
		private decimal _zam_prisp;
		
		/// <summary>
		/// Child rows whose norm_id matches this row's; created in the constructor with callbacks
		/// that set each child's back-reference.
		/// </summary>
		private EntitySet<Jed_stravnorm> _Jed_stravnorms;
		
		/// <summary>
		/// Parent rows for druh_id and skup_id; while either reference has a loaded or assigned
		/// value, the matching key setter refuses direct changes.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		private EntityRef<Jed_skupiny> _Jed_skupiny;

        /// <summary>
        /// Queries once through a new MidelinDataContext's SqlGetNormPrice for the current norm_id,
        /// then returns the cached value on every later read without querying again; no setter in
        /// this class clears the cache.
        /// </summary>
        public decimal Price
        {
            get
            {
                if (price != null) return this.price.Value;

                // On an object not yet inserted norm_id is still 0, so that is the id sent. If the
                // call yields null, price stays null and the Value read below throws
                // InvalidOperationException.
                price = new MidelinDataContext().SqlGetNormPrice(norm_id);
       
                return this.price.Value;
            }
         }
        /// <summary>
        /// Builds text that starts from the given table's cena column and adds or subtracts its
        /// rezia, soc_prisp and zam_prisp columns, for use inside query text. Three integer
        /// settings each choose the sign for one column: 0 leaves the column out, 2 subtracts it,
        /// and any other value adds it.
        /// </summary>
        public static string GetKindPriceString(string sTableName)
        {
            // The second arguments passed are 1, 2 and 0. If the settings come back as those
            // values and sTableName is "n", the result is "n.cena+n.rezia-n.soc_prisp": rezia
            // takes the default branch (+), soc_prisp takes case 2 (-) and zam_prisp takes case 0
            // (left out).
            int nRezia = GlobalMidelin.GlobalSettings.GetValueInt("Objed.ZnRezia", 1).Value;
            int nSocPrisp = GlobalMidelin.GlobalSettings.GetValueInt("Objed.ZnSocPrisp", 2).Value;
            int nZamPrisp = GlobalMidelin.GlobalSettings.GetValueInt("Objed.ZnZamPrisp", 0).Value;

            string sResult;
            // sTableName is used verbatim as the prefix of every column; a null name concatenates
            // as empty, giving ".cena+.rezia" and so on.
            sResult = sTableName + ".cena";
            switch (nRezia)
            {
                case 0:
                    sResult += "";
                    break;
                case 2:
                    sResult += "-" + sTableName + ".rezia";
                    break;
                default:
                    sResult += "+" + sTableName + ".rezia";
                    break;
            }
            switch (nSocPrisp)
            {
                case 0:
                    sResult += "";
                    break;
                case 2:
                    sResult += "-" + sTableName + ".soc_prisp";
                    break;
                default:
                    sResult += "+" + sTableName + ".soc_prisp";
                    break;
            }
            switch (nZamPrisp)
            {
                case 0:
                    sResult += "";
                    break;
                case 2:
                    sResult += "-" + sTableName + ".zam_prisp";
                    break;
                default:
                    sResult += "+" + sTableName + ".zam_prisp";
                    break;
            }
            return sResult;
        }
        #region Extensibility Method Declarations
        partial void OnCreated();
        partial void OnNorm_idChanging(int value);
        partial void OnNorm_idChanged();
        partial void Ondruh_idChanging(int value);
        partial void Ondruh_idChanged();
        partial void OncenaChanging(decimal value);
        partial void OncenaChanged();
        partial void OnaktChanging(bool value);
        partial void OnaktChanged();
        partial void Ondat_odChanging(System.DateTime value);
        partial void Ondat_odChanged();
        partial void Ondat_doChanging(System.DateTime value);
        partial void Ondat_doChanged();
        partial void Onskup_idChanging(int value);
        partial void Onskup_idChanged();
        partial void OnreziaChanging(decimal value);
        partial void OnreziaChanged();
        partial void Onsoc_prispChanging(decimal value);
        partial void Onsoc_prispChanged();
        partial void Onzam_prispChanging(decimal value);
        partial void Onzam_prispChanged();
        #endregion

        /// <summary>
        /// The EntitySet callbacks run when a Jed_stravnorm is added to or removed from
        /// Jed_stravnorms, and point that child's Jed_normy at this object or at null. OnCreated
        /// runs last, after the fields are set up.
        /// </summary>
        public Jed_normy()
		{
			this._Jed_stravnorms = new EntitySet<Jed_stravnorm>(new Action<Jed_stravnorm>(this.attach_Jed_stravnorms), new Action<Jed_stravnorm>(this.detach_Jed_stravnorms));
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_skupiny = default(EntityRef<Jed_skupiny>);
			OnCreated();
		}
		
		/// <summary>
		/// Identity primary key: the database assigns it and AutoSync.OnInsert copies it back after
		/// insert. UpdateCheck.Never, used on every column in this class, keeps each column out of
		/// the optimistic concurrency check on update and delete.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_norm_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int norm_id
		{
			get
			{
				return this._norm_id;
			}
			set
			{
				// Assigning the current value does nothing, so no hooks or events fire. Otherwise
				// the order is: partial Changing hook, PropertyChanging, store, PropertyChanged,
				// partial Changed hook.
				if ((this._norm_id != value))
				{
					this.OnNorm_idChanging(value);
					this.SendPropertyChanging();
					this._norm_id = value;
					this.SendPropertyChanged("norm_id");
					this.OnNorm_idChanged();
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
					// Once Jed_druhy has been loaded or assigned, setting druh_id directly throws
					// ForeignKeyReferenceAlreadyHasValueException. The key must then change
					// through that reference, which keeps the key and the referenced object from
					// disagreeing.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_akt", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.OnaktChanging(value);
					this.SendPropertyChanging();
					this._akt = value;
					this.SendPropertyChanged("akt");
					this.OnaktChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_od", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_od
		{
			get
			{
				return this._dat_od;
			}
			set
			{
				if ((this._dat_od != value))
				{
					this.Ondat_odChanging(value);
					this.SendPropertyChanging();
					this._dat_od = value;
					this.SendPropertyChanged("dat_od");
					this.Ondat_odChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_do", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_do
		{
			get
			{
				return this._dat_do;
			}
			set
			{
				if ((this._dat_do != value))
				{
					this.Ondat_doChanging(value);
					this.SendPropertyChanging();
					this._dat_do = value;
					this.SendPropertyChanged("dat_do");
					this.Ondat_doChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skup_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					// Same rule as druh_id: while Jed_skupiny is loaded or assigned, change the
					// group by assigning Jed_skupiny instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rezia", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal rezia
		{
			get
			{
				return this._rezia;
			}
			set
			{
				if ((this._rezia != value))
				{
					this.OnreziaChanging(value);
					this.SendPropertyChanging();
					this._rezia = value;
					this.SendPropertyChanged("rezia");
					this.OnreziaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_soc_prisp", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal soc_prisp
		{
			get
			{
				return this._soc_prisp;
			}
			set
			{
				if ((this._soc_prisp != value))
				{
					this.Onsoc_prispChanging(value);
					this.SendPropertyChanging();
					this._soc_prisp = value;
					this.SendPropertyChanged("soc_prisp");
					this.Onsoc_prispChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zam_prisp", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal zam_prisp
		{
			get
			{
				return this._zam_prisp;
			}
			set
			{
				if ((this._zam_prisp != value))
				{
					this.Onzam_prispChanging(value);
					this.SendPropertyChanging();
					this._zam_prisp = value;
					this.SendPropertyChanged("zam_prisp");
					this.Onzam_prispChanged();
				}
			}
		}
		
		/// <summary>
		/// Links this row's norm_id to Jed_stravnorm.norm_id. The setter copies the contents in
		/// with Assign rather than swapping the set object, so the attach/detach callbacks stay
		/// wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_normy_Jed_stravnorm", Storage="_Jed_stravnorms", ThisKey="norm_id", OtherKey="norm_id")]
		public EntitySet<Jed_stravnorm> Jed_stravnorms
		{
			get
			{
				return this._Jed_stravnorms;
			}
			set
			{
				this._Jed_stravnorms.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_normy", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get
			{
				return this._Jed_druhy.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// Proceeds when the parent differs, or when the reference was never loaded or
				// assigned. Even assigning null to a fresh reference therefore runs and marks it
				// assigned.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the old parent's collection is updated, so a call back
						// into this setter with null during Remove finds the value already null
						// and stops at the check above.
						this._Jed_druhy.Entity = null;
						previousValue.Jed_normies.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					// Example: assigning a Jed_druhy whose druh_id is 5 adds this row to its
					// Jed_normies and sets druh_id to 5; assigning null sets druh_id to 0.
					if ((value != null))
					{
						value.Jed_normies.Add(this);
						// Written to the field, not the druh_id property, because that setter
						// would throw now that the reference has a value; no druh_id change event
						// is raised for this copy.
						this._druh_id = value.druh_id;
					}
					else
					{
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_normy", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				// Same steps as Jed_druhy: leave the old group's Jed_normies, join the new one,
				// and copy its skup_id, or reset skup_id to 0 on null.
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_normies.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_normies.Add(this);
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
		/// Called before each stored change, including association and child-set changes, so
		/// listeners hear of a change before it happens.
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
		/// Runs when a Jed_stravnorm is added to Jed_stravnorms; pointing the child's Jed_normy at
		/// this object keeps the child's side of the link in step.
		/// </summary>
		private void attach_Jed_stravnorms(Jed_stravnorm entity)
		{
			this.SendPropertyChanging();
			entity.Jed_normy = this;
		}
		
		/// <summary>
		/// Runs when a child is removed from Jed_stravnorms and clears the child's Jed_normy.
		/// </summary>
		private void detach_Jed_stravnorms(Jed_stravnorm entity)
		{
			this.SendPropertyChanging();
			entity.Jed_normy = null;
		}
	}
}
#pragma warning restore 1591
