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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_adrad")]
	public class Jed_adrad : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every SendPropertyChanging call,
		/// so nothing is allocated per change, but listeners cannot tell which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _adr_id;
		
		private int _adra_id;
		
		private string _prevadzka;
		
		private string _ulica;
		
		private string _psc;
		
		private string _mesto;
		
		private string _ico;
		
		private string _dic;
		
		private string _icdph;
		
		private string _zastupca;
		
		private string _banka;
		
		private string _ucet;
		
		private string _tel;
		
		private string _fax;
		
		private string _e_mail;
		
		private string _www;
		
		private string _poznamka;
		
		/// <summary>
		/// Holds the Jed_adrhi rows whose adra_id equals this row's adra_id.
		/// </summary>
		private EntitySet<Jed_adrhi> _Jed_adrhis;
		
		/// <summary>
		/// Starts empty, with no loaded or assigned parent, which is what lets the adr_id setter
		/// accept changes at first.
		/// </summary>
		private EntityRef<Jed_adrhl> _Jed_adrhl;
    public Jed_adrad()
		{
			// The two callbacks run whenever a child is added to or removed from the set, so the
			// child's Jed_adrad reference follows the collection.
			this._Jed_adrhis = new EntitySet<Jed_adrhi>(new Action<Jed_adrhi>(this.attach_Jed_adrhis), new Action<Jed_adrhi>(this.detach_Jed_adrhis));
			this._Jed_adrhl = default(EntityRef<Jed_adrhl>);
		}
		
		/// <summary>
		/// UpdateCheck.Never, used on every column here, keeps the column out of the concurrency
		/// check made at update time.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_adr_id", DbType="Int NOT NULL")]
		public int adr_id
		{
			get
			{
				return this._adr_id;
			}
			set
			{
				if ((this._adr_id != value))
				{
					// Once the parent reference is loaded or assigned, the key may change only
					// through Jed_adrhl; changing the number here would leave it disagreeing with
					// the referenced entity, so it throws instead.
					if (this._Jed_adrhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._adr_id = value;
					this.SendPropertyChanged("adr_id");
				}
			}
		}
		
		/// <summary>
		/// The database generates this key, and AutoSync.OnInsert reads it back after insertion, so
		/// a new, unsaved row holds 0 here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_adra_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int adra_id
		{
			get
			{
				return this._adra_id;
			}
			set
			{
				if ((this._adra_id != value))
				{
					this.SendPropertyChanging();
					this._adra_id = value;
					this.SendPropertyChanged("adra_id");
				}
			}
		}
		
		/// <summary>
		/// Char columns are fixed width, so a shorter value comes back padded with trailing spaces,
		/// e.g. "Main" read back as "Main" plus 36 spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prevadzka", DbType="Char(40) NOT NULL", CanBeNull=false)]
		public string prevadzka
		{
			get
			{
				return this._prevadzka;
			}
			set
			{
				// String != compares contents, so "ab" and "ab " with a trailing space count as
				// different and mark the row changed.
				if ((this._prevadzka != value))
				{
					this.SendPropertyChanging();
					this._prevadzka = value;
					this.SendPropertyChanged("prevadzka");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_ulica", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string ulica
		{
			get
			{
				return this._ulica;
			}
			set
			{
				if ((this._ulica != value))
				{
					this.SendPropertyChanging();
					this._ulica = value;
					this.SendPropertyChanged("ulica");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_psc", DbType="Char(6) NOT NULL", CanBeNull=false)]
		public string psc
		{
			get
			{
				return this._psc;
			}
			set
			{
				if ((this._psc != value))
				{
					this.SendPropertyChanging();
					this._psc = value;
					this.SendPropertyChanged("psc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mesto", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string mesto
		{
			get
			{
				return this._mesto;
			}
			set
			{
				if ((this._mesto != value))
				{
					this.SendPropertyChanging();
					this._mesto = value;
					this.SendPropertyChanged("mesto");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_ico", DbType="Char(8) NOT NULL", CanBeNull=false)]
		public string ico
		{
			get
			{
				return this._ico;
			}
			set
			{
				if ((this._ico != value))
				{
					this.SendPropertyChanging();
					this._ico = value;
					this.SendPropertyChanged("ico");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dic", DbType="Char(16) NOT NULL", CanBeNull=false)]
		public string dic
		{
			get
			{
				return this._dic;
			}
			set
			{
				if ((this._dic != value))
				{
					this.SendPropertyChanging();
					this._dic = value;
					this.SendPropertyChanged("dic");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_icdph", DbType="Char(20) NOT NULL", CanBeNull=false)]
		public string icdph
		{
			get
			{
				return this._icdph;
			}
			set
			{
				if ((this._icdph != value))
				{
					this.SendPropertyChanging();
					this._icdph = value;
					this.SendPropertyChanged("icdph");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_zastupca", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string zastupca
		{
			get
			{
				return this._zastupca;
			}
			set
			{
				if ((this._zastupca != value))
				{
					this.SendPropertyChanging();
					this._zastupca = value;
					this.SendPropertyChanged("zastupca");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_banka", DbType="Char(60) NOT NULL", CanBeNull=false)]
		public string banka
		{
			get
			{
				return this._banka;
			}
			set
			{
				if ((this._banka != value))
				{
					this.SendPropertyChanging();
					this._banka = value;
					this.SendPropertyChanged("banka");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_ucet", DbType="Char(40) NOT NULL", CanBeNull=false)]
		public string ucet
		{
			get
			{
				return this._ucet;
			}
			set
			{
				if ((this._ucet != value))
				{
					this.SendPropertyChanging();
					this._ucet = value;
					this.SendPropertyChanged("ucet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_tel", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string tel
		{
			get
			{
				return this._tel;
			}
			set
			{
				if ((this._tel != value))
				{
					this.SendPropertyChanging();
					this._tel = value;
					this.SendPropertyChanged("tel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_fax", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string fax
		{
			get
			{
				return this._fax;
			}
			set
			{
				if ((this._fax != value))
				{
					this.SendPropertyChanging();
					this._fax = value;
					this.SendPropertyChanged("fax");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_e_mail", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string e_mail
		{
			get
			{
				return this._e_mail;
			}
			set
			{
				if ((this._e_mail != value))
				{
					this.SendPropertyChanging();
					this._e_mail = value;
					this.SendPropertyChanged("e_mail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_www", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string www
		{
			get
			{
				return this._www;
			}
			set
			{
				if ((this._www != value))
				{
					this.SendPropertyChanging();
					this._www = value;
					this.SendPropertyChanged("www");
				}
			}
		}
		
		/// <summary>
		/// Text, unlike the Char columns, is not padded to a fixed width.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_poznamka", DbType="Text NOT NULL", CanBeNull=false)]
		public string poznamka
		{
			get
			{
				return this._poznamka;
			}
			set
			{
				if ((this._poznamka != value))
				{
					this.SendPropertyChanging();
					this._poznamka = value;
					this.SendPropertyChanged("poznamka");
				}
			}
		}
		
		/// <summary>
		/// One-to-many link: children whose adra_id matches this row's adra_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrad_Jed_adrhi", Storage="_Jed_adrhis", ThisKey="adra_id", OtherKey="adra_id")]
		public EntitySet<Jed_adrhi> Jed_adrhis
		{
			get
			{
				return this._Jed_adrhis;
			}
			set
			{
				// Assign refills the existing set instead of replacing the instance, so the attach
				// and detach callbacks still run for the items.
				this._Jed_adrhis.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key, adr_id, that points at the parent's
		/// adr_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_adrad", Storage="_Jed_adrhl", ThisKey="adr_id", OtherKey="adr_id", IsForeignKey=true)]
		public Jed_adrhl Jed_adrhl
		{
			get
			{
				return this._Jed_adrhl.Entity;
			}
			set
			{
				Jed_adrhl previousValue = this._Jed_adrhl.Entity;
				// The second test lets the first assignment go through even when the value equals
				// the current one, e.g. null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._Jed_adrhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove, because Remove runs the parent's detach
						// callback, which sets this property to null again; with Entity already
						// null and a value assigned, that nested call sees no change and returns.
						this._Jed_adrhl.Entity = null;
						previousValue.Jed_adrads.Remove(this);
					}
					this._Jed_adrhl.Entity = value;
					if ((value != null))
					{
						// Add runs the parent's attach callback, which assigns this property
						// again; Entity already equals value, so that nested call stops at the
						// test above.
						value.Jed_adrads.Add(this);
						// Writes the field directly, because the adr_id setter would throw now
						// that a reference is assigned; no PropertyChanged is raised for adr_id.
						this._adr_id = value.adr_id;
					}
					else
					{
						// Clearing the parent resets the key to 0.
						this._adr_id = default(int);
					}
					this.SendPropertyChanged("Jed_adrhl");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can change how notifications are raised.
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
		/// Setting the child's Jed_adrad completes the link from the child's side; raising
		/// PropertyChanging first reports this row as changing.
		/// </summary>
		private void attach_Jed_adrhis(Jed_adrhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_adrad = this;
		}
		
		private void detach_Jed_adrhis(Jed_adrhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_adrad = null;
		}
	}
}
#pragma warning restore 1591
