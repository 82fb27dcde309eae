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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_kartskup")]
	public partial class Jed_kartskup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _karta_id;
		
		private int _skup_id;
		
		private EntityRef<Jed_karty> _Jed_karty;
		
		private EntityRef<Jed_skupiny> _Jed_skupiny;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void Onkarta_idChanging(int value);
    partial void Onkarta_idChanged();
    partial void Onskup_idChanging(int value);
    partial void Onskup_idChanged();
    #endregion
    
		public Jed_kartskup()
		{
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_skupiny = default(EntityRef<Jed_skupiny>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_kartskup", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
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
						this._Jed_karty.Entity = null;
						previousValue.Jed_kartskups.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						value.Jed_kartskups.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_kartskup", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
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
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_kartskups.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_kartskups.Add(this);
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_karty")]
	public partial class Jed_karty : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _karta_id;
		
		private string _karta_kod;
		
		private int _karta_typ;
		
		private bool _akt;
		
		private string _kod;
		
		private string _nazov;
		
		private string _mj;
		
		private int _zaruka;
		
		private EntitySet<Jed_kartskup> _Jed_kartskups;
		
		private EntitySet<Jed_obrpol> _Jed_obrpols;
		
		private EntitySet<Jed_obrpol> _Jed_obrpols1;
		
		private EntitySet<Jed_receptsurovkart> _Jed_receptsurovkarts;
		
		private EntitySet<Jed_sklpol> _Jed_sklpols;
		
		private EntitySet<Jed_stavdod> _Jed_stavdods;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void Onkarta_idChanging(int value);
    partial void Onkarta_idChanged();
    partial void Onkarta_kodChanging(string value);
    partial void Onkarta_kodChanged();
    partial void Onkarta_typChanging(int value);
    partial void Onkarta_typChanged();
    partial void OnaktChanging(bool value);
    partial void OnaktChanged();
    partial void OnkodChanging(string value);
    partial void OnkodChanged();
    partial void OnnazovChanging(string value);
    partial void OnnazovChanged();
    partial void OnmjChanging(string value);
    partial void OnmjChanged();
    partial void OnzarukaChanging(int value);
    partial void OnzarukaChanged();
    #endregion
    
		public Jed_karty()
		{
			this._Jed_kartskups = new EntitySet<Jed_kartskup>(new Action<Jed_kartskup>(this.attach_Jed_kartskups), new Action<Jed_kartskup>(this.detach_Jed_kartskups));
			this._Jed_obrpols = new EntitySet<Jed_obrpol>(new Action<Jed_obrpol>(this.attach_Jed_obrpols), new Action<Jed_obrpol>(this.detach_Jed_obrpols));
			this._Jed_obrpols1 = new EntitySet<Jed_obrpol>(new Action<Jed_obrpol>(this.attach_Jed_obrpols1), new Action<Jed_obrpol>(this.detach_Jed_obrpols1));
			this._Jed_receptsurovkarts = new EntitySet<Jed_receptsurovkart>(new Action<Jed_receptsurovkart>(this.attach_Jed_receptsurovkarts), new Action<Jed_receptsurovkart>(this.detach_Jed_receptsurovkarts));
			this._Jed_sklpols = new EntitySet<Jed_sklpol>(new Action<Jed_sklpol>(this.attach_Jed_sklpols), new Action<Jed_sklpol>(this.detach_Jed_sklpols));
			this._Jed_stavdods = new EntitySet<Jed_stavdod>(new Action<Jed_stavdod>(this.attach_Jed_stavdods), new Action<Jed_stavdod>(this.detach_Jed_stavdods));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.Onkarta_idChanging(value);
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
					this.Onkarta_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_kod", DbType="Char(12) NOT NULL", CanBeNull=false)]
		public string karta_kod
		{
			get
			{
				return this._karta_kod;
			}
			set
			{
				if ((this._karta_kod != value))
				{
					this.Onkarta_kodChanging(value);
					this.SendPropertyChanging();
					this._karta_kod = value;
					this.SendPropertyChanged("karta_kod");
					this.Onkarta_kodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_typ", DbType="Int NOT NULL")]
		public int karta_typ
		{
			get
			{
				return this._karta_typ;
			}
			set
			{
				if ((this._karta_typ != value))
				{
					this.Onkarta_typChanging(value);
					this.SendPropertyChanging();
					this._karta_typ = value;
					this.SendPropertyChanged("karta_typ");
					this.Onkarta_typChanged();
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
					this.OnaktChanging(value);
					this.SendPropertyChanging();
					this._akt = value;
					this.SendPropertyChanged("akt");
					this.OnaktChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_kod", DbType="Char(12) NOT NULL", CanBeNull=false)]
		public string kod
		{
			get
			{
				return this._kod;
			}
			set
			{
				if ((this._kod != value))
				{
					this.OnkodChanging(value);
					this.SendPropertyChanging();
					this._kod = value;
					this.SendPropertyChanged("kod");
					this.OnkodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_nazov", DbType="Char(100) NOT NULL", CanBeNull=false)]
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
					this.OnmjChanging(value);
					this.SendPropertyChanging();
					this._mj = value;
					this.SendPropertyChanged("mj");
					this.OnmjChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_zaruka", DbType="Int NOT NULL")]
		public int zaruka
		{
			get
			{
				return this._zaruka;
			}
			set
			{
				if ((this._zaruka != value))
				{
					this.OnzarukaChanging(value);
					this.SendPropertyChanging();
					this._zaruka = value;
					this.SendPropertyChanged("zaruka");
					this.OnzarukaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_kartskup", Storage="_Jed_kartskups", ThisKey="karta_id", OtherKey="karta_id")]
		public EntitySet<Jed_kartskup> Jed_kartskups
		{
			get
			{
				return this._Jed_kartskups;
			}
			set
			{
				this._Jed_kartskups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_obrpol", Storage="_Jed_obrpols", ThisKey="karta_id", OtherKey="karta_id")]
		public EntitySet<Jed_obrpol> Jed_obrpols
		{
			get
			{
				return this._Jed_obrpols;
			}
			set
			{
				this._Jed_obrpols.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_obrpol1", Storage="_Jed_obrpols1", ThisKey="karta_id", OtherKey="karta_id")]
		public EntitySet<Jed_obrpol> Jed_obrpols1
		{
			get
			{
				return this._Jed_obrpols1;
			}
			set
			{
				this._Jed_obrpols1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_receptsurovkart", Storage="_Jed_receptsurovkarts", ThisKey="karta_id", OtherKey="karta_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_sklpol", Storage="_Jed_sklpols", ThisKey="karta_id", OtherKey="karta_id")]
		public EntitySet<Jed_sklpol> Jed_sklpols
		{
			get
			{
				return this._Jed_sklpols;
			}
			set
			{
				this._Jed_sklpols.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_stavdod", Storage="_Jed_stavdods", ThisKey="karta_id", OtherKey="karta_id")]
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
		
		private void attach_Jed_kartskups(Jed_kartskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = this;
		}
		
		private void detach_Jed_kartskups(Jed_kartskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = null;
		}
		
		private void attach_Jed_obrpols(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = this;
		}
		
		private void detach_Jed_obrpols(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = null;
		}
		
		private void attach_Jed_obrpols1(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty1 = this;
		}
		
		private void detach_Jed_obrpols1(Jed_obrpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty1 = null;
		}
		
		private void attach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = this;
		}
		
		private void detach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = null;
		}
		
		private void attach_Jed_sklpols(Jed_sklpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = this;
		}
		
		private void detach_Jed_sklpols(Jed_sklpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = null;
		}
		
		private void attach_Jed_stavdods(Jed_stavdod entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = this;
		}
		
		private void detach_Jed_stavdods(Jed_stavdod entity)
		{
			this.SendPropertyChanging();
			entity.Jed_karty = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_licencie")]
	public partial class Jed_licencie : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _lic_id;
		
		private string _licencia;
		
		private int _lic_type;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void Onlic_idChanging(int value);
    partial void Onlic_idChanged();
    partial void OnlicenciaChanging(string value);
    partial void OnlicenciaChanged();
    partial void Onlic_typeChanging(int value);
    partial void Onlic_typeChanged();
    #endregion
    
		public Jed_licencie()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_lic_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int lic_id
		{
			get
			{
				return this._lic_id;
			}
			set
			{
				if ((this._lic_id != value))
				{
					this.Onlic_idChanging(value);
					this.SendPropertyChanging();
					this._lic_id = value;
					this.SendPropertyChanged("lic_id");
					this.Onlic_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_licencia", DbType="VarChar(200)")]
		public string licencia
		{
			get
			{
				return this._licencia;
			}
			set
			{
				if ((this._licencia != value))
				{
					this.OnlicenciaChanging(value);
					this.SendPropertyChanging();
					this._licencia = value;
					this.SendPropertyChanged("licencia");
					this.OnlicenciaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_lic_type", DbType="Int NOT NULL")]
		public int lic_type
		{
			get
			{
				return this._lic_type;
			}
			set
			{
				if ((this._lic_type != value))
				{
					this.Onlic_typeChanging(value);
					this.SendPropertyChanging();
					this._lic_type = value;
					this.SendPropertyChanged("lic_type");
					this.Onlic_typeChanged();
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
