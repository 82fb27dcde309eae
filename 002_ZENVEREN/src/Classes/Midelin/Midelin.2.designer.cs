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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stavkum")]
	public class Jed_stavkum : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _karta_id;
		
		private int _sklad_id;
		
		private decimal _mn_kum;
		
		private decimal _cena_kum;
		
		private System.DateTime _dat_poh;
		
		public Jed_stavkum()
		{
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
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_sklad_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_kum", DbType="Decimal(15,4) NOT NULL")]
		public decimal mn_kum
		{
			get
			{
				return this._mn_kum;
			}
			set
			{
				if ((this._mn_kum != value))
				{
					this.SendPropertyChanging();
					this._mn_kum = value;
					this.SendPropertyChanged("mn_kum");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_kum", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena_kum
		{
			get
			{
				return this._cena_kum;
			}
			set
			{
				if ((this._cena_kum != value))
				{
					this.SendPropertyChanging();
					this._cena_kum = value;
					this.SendPropertyChanged("cena_kum");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_poh", DbType="DateTime NOT NULL")]
		public System.DateTime dat_poh
		{
			get
			{
				return this._dat_poh;
			}
			set
			{
				if ((this._dat_poh != value))
				{
					this.SendPropertyChanging();
					this._dat_poh = value;
					this.SendPropertyChanged("dat_poh");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravnorm")]
	public class Jed_stravnorm : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _strav_id;
		
		private int _norm_id;
		
		private EntityRef<Jed_normy> _Jed_normy;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
        public Jed_stravnorm()
		{
			this._Jed_normy = default(EntityRef<Jed_normy>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_norm_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int norm_id
		{
			get
			{
				return this._norm_id;
			}
			set
			{
				if ((this._norm_id != value))
				{
					if (this._Jed_normy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._norm_id = value;
					this.SendPropertyChanged("norm_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_normy_Jed_stravnorm", Storage="_Jed_normy", ThisKey="norm_id", OtherKey="norm_id", IsForeignKey=true)]
		public Jed_normy Jed_normy
		{
			get
			{
				return this._Jed_normy.Entity;
			}
			set
			{
				Jed_normy previousValue = this._Jed_normy.Entity;
				if (((previousValue != value) 
							|| (this._Jed_normy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_normy.Entity = null;
						previousValue.Jed_stravnorms.Remove(this);
					}
					this._Jed_normy.Entity = value;
					if ((value != null))
					{
						value.Jed_stravnorms.Add(this);
						this._norm_id = value.norm_id;
					}
					else
					{
						this._norm_id = default(int);
					}
					this.SendPropertyChanged("Jed_normy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravnorm", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_stravnorms.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravnorms.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravprop")]
	public class Jed_stravprop : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _prop_id;
		
		private int _prop_typ;
		
		private int _strav_id;
		
		private int _poradie;
		
		private string _hodnota;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
        public Jed_stravprop()
		{
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prop_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int prop_id
		{
			get
			{
				return this._prop_id;
			}
			set
			{
				if ((this._prop_id != value))
				{
					this.SendPropertyChanging();
					this._prop_id = value;
					this.SendPropertyChanged("prop_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_prop_typ", DbType="Int NOT NULL")]
		public int prop_typ
		{
			get
			{
				return this._prop_typ;
			}
			set
			{
				if ((this._prop_typ != value))
				{
					this.SendPropertyChanging();
					this._prop_typ = value;
					this.SendPropertyChanged("prop_typ");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL")]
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
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_hodnota", DbType="Char(50)")]
		public string hodnota
		{
			get
			{
				return this._hodnota;
			}
			set
			{
				if ((this._hodnota != value))
				{
					this.SendPropertyChanging();
					this._hodnota = value;
					this.SendPropertyChanged("hodnota");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravprop", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_stravprops.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravprops.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravweb")]
	public class Jed_stravweb : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _strav_id;
		
		private int _webkont_id;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
		private EntityRef<Jed_webkont> _Jed_webkont;
		
        public Jed_stravweb()
		{
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			this._Jed_webkont = default(EntityRef<Jed_webkont>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_webkont_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int webkont_id
		{
			get
			{
				return this._webkont_id;
			}
			set
			{
				if ((this._webkont_id != value))
				{
					if (this._Jed_webkont.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._webkont_id = value;
					this.SendPropertyChanged("webkont_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravweb", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_stravwebs.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravwebs.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_webkont_Jed_stravweb", Storage="_Jed_webkont", ThisKey="webkont_id", OtherKey="webkont_id", IsForeignKey=true)]
		public Jed_webkont Jed_webkont
		{
			get
			{
				return this._Jed_webkont.Entity;
			}
			set
			{
				Jed_webkont previousValue = this._Jed_webkont.Entity;
				if (((previousValue != value) 
							|| (this._Jed_webkont.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_webkont.Entity = null;
						previousValue.Jed_stravwebs.Remove(this);
					}
					this._Jed_webkont.Entity = value;
					if ((value != null))
					{
						value.Jed_stravwebs.Add(this);
						this._webkont_id = value.webkont_id;
					}
					else
					{
						this._webkont_id = default(int);
					}
					this.SendPropertyChanged("Jed_webkont");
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
