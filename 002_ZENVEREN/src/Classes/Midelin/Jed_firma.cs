/*
 * Maps one row of the dbo.Jed_firma table for LINQ to SQL: an identity key, one Bit column, and
 * string columns of fixed Char width or Text, all NOT NULL. The class has no associations, so each
 * property is an independent field behind a setter. Each setter ignores an equal value; otherwise
 * it raises PropertyChanging, stores the value, then raises PropertyChanged with its own name. A
 * DataContext listens to these events to learn which rows changed. Fields start as null strings, 0
 * and false until loaded or set.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_firma")]
	public class Jed_firma : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Every PropertyChanging call uses this one shared instance. The empty name tells
		/// listeners only that this object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _firma_id;
		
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
		
		private bool _dph;
		
		private string _rok;
		
		private string _nastav;
		
		private string _nastavc;
		
		private string _icdph;
		
		private string _webucet;
		
		private string _webheslo;
		
		/// <summary>
		/// Nothing to set up: there are no EntityRef or EntitySet fields, so default field values
		/// are all a new object needs.
		/// </summary>
		public Jed_firma()
		{
		}

		/// <summary>
		/// The database assigns this identity on insert and AutoSync.OnInsert copies it back, so a
		/// new object reads 0 until changes are submitted. Storage names the field, which lets LINQ
		/// to SQL fill it on load without calling the setter or raising events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firma_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int firma_id
		{
			get { return this._firma_id; }
			set
			{
				if ((this._firma_id != value))
				{
					this.SendPropertyChanging();
					this._firma_id = value;
					this.SendPropertyChanged("firma_id");
				}
			}
		}
		
		/// <summary>
		/// Char(70) is fixed width in SQL Server, so a value read back is right-padded with spaces
		/// to 70 characters. A 3-character name therefore returns as 70 characters, and assigning
		/// the unpadded text over it counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firma", DbType="Char(70) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string firma
		{
			get { return this._firma; }
			set
			{
				// Equal strings, including two nulls, skip both events, so assigning the same
				// value again raises nothing.
				if ((this._firma != value))
				{
					this.SendPropertyChanging();
					this._firma = value;
					this.SendPropertyChanged("firma");
				}
			}
		}
		
		/// <summary>
		/// Neither this setter nor any other here checks for null or length. The Char widths and
		/// NOT NULL appear only in the mapping and the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ulica", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ulica
		{
			get { return this._ulica; }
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
		/// Like the other Char columns, psc has a fixed width, here six characters, so shorter
		/// values come back padded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_psc", DbType="Char(6) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string psc
		{
			get { return this._psc; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mesto", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string mesto
		{
			get { return this._mesto; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ico", DbType="Char(10) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ico
		{
			get { return this._ico; }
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
			get { return this._dic; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zastupca", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string zastupca
		{
			get { return this._zastupca; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_banka", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string banka
		{
			get { return this._banka; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ucet", DbType="Char(30) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ucet
		{
			get { return this._ucet; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tel", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string tel
		{
			get { return this._tel; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fax", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string fax
		{
			get { return this._fax; }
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
			get { return this._e_mail; }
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
			get { return this._www; }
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
		/// This is the only data column that is not a string. Bit maps to bool, and false is also
		/// its value before the row is loaded or set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dph", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool dph
		{
			get { return this._dph; }
			set
			{
				if ((this._dph != value))
				{
					this.SendPropertyChanging();
					this._dph = value;
					this.SendPropertyChanged("dph");
				}
			}
		}
		
		/// <summary>
		/// rok is stored as four-character text, not as a number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rok", DbType="Char(4) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string rok
		{
			get { return this._rok; }
			set
			{
				if ((this._rok != value))
				{
					this.SendPropertyChanging();
					this._rok = value;
					this.SendPropertyChanged("rok");
				}
			}
		}
		
		/// <summary>
		/// Text is SQL Server's large-text type and cannot be compared with =, so it could not
		/// appear in an update-check WHERE clause; UpdateCheck.Never keeps it out.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nastav", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string nastav
		{
			get { return this._nastav; }
			set
			{
				if ((this._nastav != value))
				{
					this.SendPropertyChanging();
					this._nastav = value;
					this.SendPropertyChanged("nastav");
				}
			}
		}
		
		/// <summary>
		/// This is the second Text column, and UpdateCheck.Never is needed here for the same
		/// reason.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nastavc", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string nastavc
		{
			get { return this._nastavc; }
			set
			{
				if ((this._nastavc != value))
				{
					this.SendPropertyChanging();
					this._nastavc = value;
					this.SendPropertyChanged("nastavc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_icdph", DbType="Char(16) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string icdph
		{
			get { return this._icdph; }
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_webucet", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string webucet
		{
			get { return this._webucet; }
			set
			{
				if ((this._webucet != value))
				{
					this.SendPropertyChanging();
					this._webucet = value;
					this.SendPropertyChanged("webucet");
				}
			}
		}
		
		/// <summary>
		/// Like the other strings, this Char(40) value is stored as given, with no change made in
		/// the setter.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_webheslo", DbType="Char(40) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string webheslo
		{
			get { return this._webheslo; }
			set
			{
				if ((this._webheslo != value))
				{
					this.SendPropertyChanging();
					this._webheslo = value;
					this.SendPropertyChanged("webheslo");
				}
			}
		}
		
		/// <summary>
		/// Raised from SendPropertyChanging before a value is stored. A DataContext subscribes here
		/// so it can copy the row's original values before the first edit.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This does nothing when no one is subscribed, and it is virtual, so a derived class can
		/// override how notifications are sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call allocates new arguments because each one carries
		/// the property name.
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
#pragma warning restore 1591
