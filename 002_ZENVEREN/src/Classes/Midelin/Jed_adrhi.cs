/*
 * Maps one row of the dbo.Jed_adrhi table for LINQ to SQL and keeps it linked to two parent rows
 * and a set of child rows. Each column setter ignores equal values and raises PropertyChanging
 * before the field changes and PropertyChanged after it, so a DataContext that tracks the object
 * can record the edit. The two parent references are kept in step with their key fields adr_id and
 * adra_id. Assigning a parent copies that parent's key, and once a parent is loaded or assigned,
 * its key field can no longer be set directly. Child Jed_sklhl rows sit in an EntitySet whose add
 * and remove handlers point each child back at this object.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_adrhi")]
	public class Jed_adrhi : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single instance is shared by every PropertyChanging raise, so the event never names
		/// the property about to change and no arguments object is allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _adrhi_id;
		
		private string _firma;
		
		private string _ulica;
		
		private string _psc;
		
		private string _mesto;
		
		private string _ico;
		
		private string _dic;
		
		private string _zastupca;
		
		private string _banka;
		
		private string _ucet;
		
		private string _tel;
		
		private string _fax;
		
		private string _e_mail;
		
		private string _www;
		
		private string _prevad;
		
		private System.Nullable<int> _adr_id;
		
		private System.Nullable<int> _adra_id;
		
		private string _icdph;

		/// <summary>
		/// Holds the children whose adrhi_id equals this row's key. It is created in the
		/// constructor, so it is never null.
		/// </summary>
		private EntitySet<Jed_sklhl> _Jed_sklhls;

		/// <summary>
		/// An EntityRef with nothing loaded or assigned reports HasLoadedOrAssignedValue as false,
		/// and the setters below depend on that flag.
		/// </summary>
		private EntityRef<Jed_adrad> _Jed_adrad;
		
		private EntityRef<Jed_adrhl> _Jed_adrhl;
		
		public Jed_adrhi()
		{
			// Because both handlers are passed here, each Add or Remove on the set also updates
			// the child's own reference to this object.
			this._Jed_sklhls = new EntitySet<Jed_sklhl>(new Action<Jed_sklhl>(this.attach_Jed_sklhls), new Action<Jed_sklhl>(this.detach_Jed_sklhls));
			this._Jed_adrad = default(EntityRef<Jed_adrad>);
			this._Jed_adrhl = default(EntityRef<Jed_adrhl>);
		}
		
		/// <summary>
		/// The database generates this identity key. AutoSync.OnInsert reads the new value back
		/// after an insert, so a new object holds 0 until it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adrhi_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int adrhi_id
		{
			get
			{
				return this._adrhi_id;
			}
			set
			{
				// An equal value returns at once and raises no events. For the string columns, !=
				// compares content, not references.
				if ((this._adrhi_id != value))
				{
					this.SendPropertyChanging();
					this._adrhi_id = value;
					this.SendPropertyChanged("adrhi_id");
				}
			}
		}
		
		/// <summary>
		/// Every column here uses UpdateCheck.Never, so no column is compared with the stored copy
		/// when an update is checked for conflicts. A Char(80) column is fixed width, so stored
		/// text comes back padded with trailing spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firma", DbType="Char(80) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string firma
		{
			get
			{
				return this._firma;
			}
			set
			{
				if ((this._firma != value))
				{
					this.SendPropertyChanging();
					this._firma = value;
					this.SendPropertyChanged("firma");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ulica", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		/// <summary>
		/// With Char(6), a five-character value written as "ABCDE" is read back as "ABCDE ", and
		/// the setter then counts the unpadded string as a different value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_psc", DbType="Char(6) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mesto", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ico", DbType="Char(8) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dic", DbType="Char(16) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zastupca", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_banka", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ucet", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tel", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fax", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_e_mail", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_www", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_prevad", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string prevad
		{
			get
			{
				return this._prevad;
			}
			set
			{
				if ((this._prevad != value))
				{
					this.SendPropertyChanging();
					this._prevad = value;
					this.SendPropertyChanged("prevad");
				}
			}
		}
		
		/// <summary>
		/// This is the key of the Jed_adrhl parent. Setting null over null raises nothing, because
		/// lifted != treats two nulls as equal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adr_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> adr_id
		{
			get
			{
				return this._adr_id;
			}
			set
			{
				if ((this._adr_id != value))
				{
					// Once the reference holds a loaded or assigned entity, this key could drift
					// from that entity, so changes must go through the Jed_adrhl property, which
					// writes the field itself.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adra_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> adra_id
		{
			get
			{
				return this._adra_id;
			}
			set
			{
				if ((this._adra_id != value))
				{
					// The same guard applies to adra_id, which belongs to the Jed_adrad reference
					// once that reference is loaded or assigned.
					if (this._Jed_adrad.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._adra_id = value;
					this.SendPropertyChanged("adra_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_icdph", DbType="Char(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		/// <summary>
		/// One-to-many link to the Jed_sklhl rows whose adrhi_id equals this row's adrhi_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhi_Jed_sklhl", Storage="_Jed_sklhls", ThisKey="adrhi_id", OtherKey="adrhi_id")]
		public EntitySet<Jed_sklhl> Jed_sklhls
		{
			get
			{
				return this._Jed_sklhls;
			}
			set
			{
				// Assign fills the existing set from the given rows instead of swapping the field,
				// so the handlers set up in the constructor stay attached.
				this._Jed_sklhls.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrad_Jed_adrhi", Storage="_Jed_adrad", ThisKey="adra_id", OtherKey="adra_id", IsForeignKey=true)]
		public Jed_adrad Jed_adrad
		{
			get
			{
				return this._Jed_adrad.Entity;
			}
			set
			{
				Jed_adrad previousValue = this._Jed_adrad.Entity;
				// The body runs when the parent differs or when the reference was never loaded or
				// assigned. That means even a first assignment of null records a value.
				if (((previousValue != value) 
							|| (this._Jed_adrad.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's collection is updated,
						// so any call back into this setter with null finds nothing left to do.
						this._Jed_adrad.Entity = null;
						previousValue.Jed_adrhis.Remove(this);
					}
					this._Jed_adrad.Entity = value;
					if ((value != null))
					{
						value.Jed_adrhis.Add(this);
						// The field is written directly because adra_id's setter would throw now
						// that the reference holds an entity.
						this._adra_id = value.adra_id;
					}
					else
					{
						// A null parent leaves adra_id null too, so the row keeps no key for that
						// parent.
						this._adra_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_adrad");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_adrhi", Storage="_Jed_adrhl", ThisKey="adr_id", OtherKey="adr_id", IsForeignKey=true)]
		public Jed_adrhl Jed_adrhl
		{
			get
			{
				return this._Jed_adrhl.Entity;
			}
			set
			{
				Jed_adrhl previousValue = this._Jed_adrhl.Entity;
				if (((previousValue != value) 
							|| (this._Jed_adrhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Order matters here. Remove runs Jed_adrhl's detach_Jed_adrhis, which
						// sets this property to null again. Because the entity is already null and
						// counts as assigned, that nested call sees no change and returns.
						this._Jed_adrhl.Entity = null;
						previousValue.Jed_adrhis.Remove(this);
					}
					// Storing the new parent before Add works the same way: attach_Jed_adrhis
					// assigns this same parent, and the nested call finds it equal and assigned,
					// so it stops. For example, moving a row from parent A to parent B takes it
					// out of A.Jed_adrhis, puts it in B.Jed_adrhis, and leaves adr_id equal to
					// B.adr_id.
					this._Jed_adrhl.Entity = value;
					if ((value != null))
					{
						value.Jed_adrhis.Add(this);
						// The parent's current key is copied directly, bypassing adr_id's setter,
						// whose guard would throw at this point.
						this._adr_id = value.adr_id;
					}
					else
					{
						this._adr_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_adrhl");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Runs for each row added to Jed_sklhls. It raises PropertyChanging on this object and
        /// then points the child's Jed_adrhi reference here.
        /// </summary>
        private void attach_Jed_sklhls(Jed_sklhl entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhi = this;
        }
        
        /// <summary>
        /// Runs for each row removed from Jed_sklhls and clears the child's Jed_adrhi reference.
        /// </summary>
        private void detach_Jed_sklhls(Jed_sklhl entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhi = null;
        }

		/// <summary>
		/// With no subscriber, the call does nothing. The method is virtual, so a subclass can
		/// change how the notice is sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike PropertyChanging, this notice names the property, and each call creates a new
		/// arguments object.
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
