/*
 * Maps one row of dbo.Jed_webkont for LINQ to SQL, with the same setter sequence: equality guard,
 * Changing hook, PropertyChanging, store, PropertyChanged, Changed hook. Two EntitySet collections
 * hold child rows that link back through webkont_id. The constructor wires each collection to
 * attach and detach handlers. Adding a child points its Jed_webkont at this object, and removing a
 * child sets that reference to null.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_webkont")]
	public partial class Jed_webkont : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging raise; its empty name does not say which property is
		/// changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Identity key, 0 until the row is inserted. The child rows in both collections match it
		/// through their webkont_id.
		/// </summary>
		private int _webkont_id;
		
		private int _webkont_typ;
		
		private string _email;
		
		private string _heslo;
		
		private bool _akt;
		
		private string _nazov;
		
		private bool _heslo_cry;
		
		private string _ident;
		
		/// <summary>
		/// Child collections. Each one calls back into this class whenever an entity is added or
		/// removed.
		/// </summary>
		private EntitySet<Jed_jedvydaud> _Jed_jedvydauds;
		
		private EntitySet<Jed_stravweb> _Jed_stravwebs;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks; calls to any hook left unimplemented are removed by the language.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void Onwebkont_idChanging(int value);
    partial void Onwebkont_idChanged();
    partial void Onwebkont_typChanging(int value);
    partial void Onwebkont_typChanged();
    partial void OnemailChanging(string value);
    partial void OnemailChanged();
    partial void OnhesloChanging(string value);
    partial void OnhesloChanged();
    partial void OnaktChanging(bool value);
    partial void OnaktChanged();
    partial void OnnazovChanging(string value);
    partial void OnnazovChanged();
    partial void Onheslo_cryChanging(bool value);
    partial void Onheslo_cryChanged();
    partial void OnidentChanging(string value);
    partial void OnidentChanged();
    #endregion
		
		/// <summary>
		/// The handlers are bound before OnCreated runs, so a hook implementation already sees
		/// working collections.
		/// </summary>
		public Jed_webkont()
		{
			this._Jed_jedvydauds = new EntitySet<Jed_jedvydaud>(new Action<Jed_jedvydaud>(this.attach_Jed_jedvydauds), new Action<Jed_jedvydaud>(this.detach_Jed_jedvydauds));
			this._Jed_stravwebs = new EntitySet<Jed_stravweb>(new Action<Jed_stravweb>(this.attach_Jed_stravwebs), new Action<Jed_stravweb>(this.detach_Jed_stravwebs));
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this value, and it is read back after insert because of
		/// AutoSync.OnInsert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_webkont_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int webkont_id
		{
			get
			{
				return this._webkont_id;
			}
			set
			{
				// Setting the value already held raises nothing. A different value runs the full
				// hook and event sequence.
				if ((this._webkont_id != value))
				{
					this.Onwebkont_idChanging(value);
					this.SendPropertyChanging();
					this._webkont_id = value;
					this.SendPropertyChanged("webkont_id");
					this.Onwebkont_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_webkont_typ", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int webkont_typ
		{
			get
			{
				return this._webkont_typ;
			}
			set
			{
				if ((this._webkont_typ != value))
				{
					this.Onwebkont_typChanging(value);
					this.SendPropertyChanging();
					this._webkont_typ = value;
					this.SendPropertyChanged("webkont_typ");
					this.Onwebkont_typChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(50) is fixed width, so values read back are padded with spaces. An unpadded string
		/// then compares as different under ordinal !=.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.OnemailChanging(value);
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
					this.OnemailChanged();
				}
			}
		}
		
		/// <summary>
		/// Also a fixed-width Char column; the same padding applies.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_heslo", DbType="Char(128) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string heslo
		{
			get
			{
				return this._heslo;
			}
			set
			{
				if ((this._heslo != value))
				{
					this.OnhesloChanging(value);
					this.SendPropertyChanging();
					this._heslo = value;
					this.SendPropertyChanged("heslo");
					this.OnhesloChanged();
				}
			}
		}
		
		/// <summary>
		/// Bit NOT NULL maps to bool, which is false on a new object.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nazov", DbType="Char(35) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_heslo_cry", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool heslo_cry
		{
			get
			{
				return this._heslo_cry;
			}
			set
			{
				if ((this._heslo_cry != value))
				{
					this.Onheslo_cryChanging(value);
					this.SendPropertyChanging();
					this._heslo_cry = value;
					this.SendPropertyChanged("heslo_cry");
					this.Onheslo_cryChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ident", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ident
		{
			get
			{
				return this._ident;
			}
			set
			{
				if ((this._ident != value))
				{
					this.OnidentChanging(value);
					this.SendPropertyChanging();
					this._ident = value;
					this.SendPropertyChanged("ident");
					this.OnidentChanged();
				}
			}
		}
		
		/// <summary>
		/// No IsForeignKey here, so this class is the parent side. Children whose webkont_id equals
		/// this row's webkont_id belong to the set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_webkont_Jed_jedvydaud", Storage="_Jed_jedvydauds", ThisKey="webkont_id", OtherKey="webkont_id")]
		public EntitySet<Jed_jedvydaud> Jed_jedvydauds
		{
			get
			{
				return this._Jed_jedvydauds;
			}
			set
			{
				// Assign replaces the contents of the existing EntitySet instead of swapping the
				// instance, so the attach and detach handlers bound in the constructor stay in
				// effect.
				this._Jed_jedvydauds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_webkont_Jed_stravweb", Storage="_Jed_stravwebs", ThisKey="webkont_id", OtherKey="webkont_id")]
		public EntitySet<Jed_stravweb> Jed_stravwebs
		{
			get
			{
				return this._Jed_stravwebs;
			}
			set
			{
				this._Jed_stravwebs.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before a change. Attach and detach also call it, so adding or removing a child
		/// reports this parent as changing.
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
		/// Runs when a Jed_jedvydaud is added to the set. It reports this parent as changing, then
		/// sets the child's Jed_webkont back to this object so both sides agree.
		/// </summary>
		private void attach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_webkont = this;
		}
		
		/// <summary>
		/// Runs on removal and clears the child's back-reference.
		/// </summary>
		private void detach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_webkont = null;
		}
		
		/// <summary>
		/// Same pairing for Jed_stravweb children added to Jed_stravwebs.
		/// </summary>
		private void attach_Jed_stravwebs(Jed_stravweb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_webkont = this;
		}
		
		/// <summary>
		/// Runs when a Jed_stravweb is removed; its Jed_webkont is set to null.
		/// </summary>
		private void detach_Jed_stravwebs(Jed_stravweb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_webkont = null;
		}
	}
}
#pragma warning restore 1591
