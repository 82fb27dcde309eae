namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedvydaud")]
	public class Jed_jedvydaud : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedaud_id;
		
		private System.Nullable<int> _strav_id;
		
		private string _karta;
		
		private System.Nullable<int> _druh_id;
		
		private System.Nullable<int> _jedlo_id;
		
		private System.Nullable<int> _jedlo_no;
		
		private int _mn_obj;
		
		private System.DateTime _den;
		
		private System.DateTime _cas_zn;

		private int _stav;
		
		private System.Nullable<int> _term_id;
		
		private System.Nullable<int> _webkont_id;
		
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		private EntityRef<Jed_druhy> _Jed_druhy1;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;

		private EntityRef<Jed_webkont> _Jed_webkont;
		
		public Jed_jedvydaud()
		{
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_druhy1 = default(EntityRef<Jed_druhy>);
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			this._Jed_webkont = default(EntityRef<Jed_webkont>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_jedaud_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int jedaud_id
		{
			get
			{
				return this._jedaud_id;
			}
			set
			{
				if ((this._jedaud_id != value))
				{
					this.SendPropertyChanging();
					this._jedaud_id = value;
					this.SendPropertyChanged("jedaud_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int")]
		public System.Nullable<int> strav_id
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta", DbType="Char(15)")]
		public string karta
		{
			get
			{
				return this._karta;
			}
			set
			{
				if ((this._karta != value))
				{
					this.SendPropertyChanging();
					this._karta = value;
					this.SendPropertyChanged("karta");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_druh_id", DbType="Int")]
		public System.Nullable<int> druh_id
		{
			get
			{
				return this._druh_id;
			}
			set
			{
				if ((this._druh_id != value))
				{
					if (this._Jed_druhy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_jedlo_id", DbType="Int")]
		public System.Nullable<int> jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				if ((this._jedlo_id != value))
				{
					if (this._Jed_jedla.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_jedlo_no", DbType="Int")]
		public System.Nullable<int> jedlo_no
		{
			get
			{
				return this._jedlo_no;
			}
			set
			{
				if ((this._jedlo_no != value))
				{
					this.SendPropertyChanging();
					this._jedlo_no = value;
					this.SendPropertyChanged("jedlo_no");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_obj", DbType="Int NOT NULL")]
		public int mn_obj
		{
			get
			{
				return this._mn_obj;
			}
			set
			{
				if ((this._mn_obj != value))
				{
					this.SendPropertyChanging();
					this._mn_obj = value;
					this.SendPropertyChanged("mn_obj");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_den", DbType="DateTime NOT NULL")]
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
					this.SendPropertyChanging();
					this._den = value;
					this.SendPropertyChanged("den");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cas_zn", DbType="DateTime NOT NULL")]
		public System.DateTime cas_zn
		{
			get
			{
				return this._cas_zn;
			}
			set
			{
				if ((this._cas_zn != value))
				{
					this.SendPropertyChanging();
					this._cas_zn = value;
					this.SendPropertyChanged("cas_zn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_stav", DbType="Int NOT NULL")]
		public int stav
		{
			get
			{
				return this._stav;
			}
			set
			{
				if ((this._stav != value))
				{
					this.SendPropertyChanging();
					this._stav = value;
					this.SendPropertyChanged("stav");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_term_id", DbType="Int")]
		public System.Nullable<int> term_id
		{
			get
			{
				return this._term_id;
			}
			set
			{
				if ((this._term_id != value))
				{
					if (this._Jed_druhy1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._term_id = value;
					this.SendPropertyChanged("term_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_webkont_id", DbType="Int")]
		public System.Nullable<int> webkont_id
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydaud", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get
			{
				return this._Jed_druhy.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_druhy.Entity = null;
						previousValue.Jed_jedvydauds.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydauds.Add(this);
						this._druh_id = value.druh_id;
					}
					else
					{
						this._druh_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvydaud1", Storage="_Jed_druhy1", ThisKey="term_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy1
		{
			get
			{
				return this._Jed_druhy1.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy1.Entity;
				if (((previousValue != value) 
							|| (this._Jed_druhy1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_druhy1.Entity = null;
						previousValue.Jed_jedvydauds1.Remove(this);
					}
					this._Jed_druhy1.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydauds1.Add(this);
						this._term_id = value.druh_id;
					}
					else
					{
						this._term_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvydaud", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla
		{
			get
			{
				return this._Jed_jedla.Entity;
			}
			set
			{
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_jedla.Entity = null;
						previousValue.Jed_jedvydauds.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydauds.Add(this);
						this._jedlo_id = value.jedlo_id;
					}
					else
					{
						this._jedlo_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_jedla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvydaud", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_jedvydauds.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydauds.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_webkont_Jed_jedvydaud", Storage="_Jed_webkont", ThisKey="webkont_id", OtherKey="webkont_id", IsForeignKey=true)]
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
						previousValue.Jed_jedvydauds.Remove(this);
					}
					this._Jed_webkont.Entity = value;
					if ((value != null))
					{
						value.Jed_jedvydauds.Add(this);
						this._webkont_id = value.webkont_id;
					}
					else
					{
						this._webkont_id = default(Nullable<int>);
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
