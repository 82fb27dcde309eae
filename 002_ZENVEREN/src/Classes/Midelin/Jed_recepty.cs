/*
 * Maps each row of the dbo.Jed_recepty table to an object for LINQ to SQL, with one property per
 * column and four child collections linked by recept_id. Every column setter raises
 * PropertyChanging before it stores a new value and PropertyChanged after, so a DataContext
 * tracking the object can record its original state and mark it modified. The constructor hooks
 * attach and detach callbacks into each child collection, so adding a child sets its Jed_recepty
 * back-reference and removing one clears it.
 */
#pragma warning disable 1591

namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_recepty")]
	public class Jed_recepty : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is sent for every pending change, so
		/// PropertyChanging listeners learn only that this object is about to change, not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _recept_id;
		
		private string _recept_kod;
		
		private string _nazov;
		
		private int _porcii;
		
		private string _priprava;
		
		private string _url;
		
		private string _kod;
		
		/// <summary>
		/// The four child collections are only created here and in the constructor; their contents
		/// are loaded or assigned through the association properties below.
		/// </summary>
		private EntitySet<Jed_jedrecept> _Jed_jedrecepts;
		
		private EntitySet<Jed_receptnutric> _Jed_receptnutrics;
		
		private EntitySet<Jed_receptpotrav> _Jed_receptpotravs;
		
		private EntitySet<Jed_receptskup> _Jed_receptskups;
		
		public Jed_recepty()
		{
			// Each EntitySet gets an attach and a detach callback, so Add and Remove on the set
			// also update the child's Jed_recepty reference.
			this._Jed_jedrecepts = new EntitySet<Jed_jedrecept>(new Action<Jed_jedrecept>(this.attach_Jed_jedrecepts), new Action<Jed_jedrecept>(this.detach_Jed_jedrecepts));
			this._Jed_receptnutrics = new EntitySet<Jed_receptnutric>(new Action<Jed_receptnutric>(this.attach_Jed_receptnutrics), new Action<Jed_receptnutric>(this.detach_Jed_receptnutrics));
			this._Jed_receptpotravs = new EntitySet<Jed_receptpotrav>(new Action<Jed_receptpotrav>(this.attach_Jed_receptpotravs), new Action<Jed_receptpotrav>(this.detach_Jed_receptpotravs));
			this._Jed_receptskups = new EntitySet<Jed_receptskup>(new Action<Jed_receptskup>(this.attach_Jed_receptskups), new Action<Jed_receptskup>(this.detach_Jed_receptskups));
		}
		
		/// <summary>
		/// The key is an identity column filled by the database; AutoSync.OnInsert reads it back
		/// after insert, so a new, unsaved object holds 0 until changes are submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recept_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				// Events fire only on a real change, so assigning the current value again does not
				// mark the entity as modified.
				if ((this._recept_id != value))
				{
					// PropertyChanging is raised before the field is overwritten, so a tracker can
					// still capture the old state.
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
				}
			}
		}
		
		/// <summary>
		/// Every column, checked one by one, has UpdateCheck.Never, so none of them is compared
		/// with the stored row when an update is sent.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recept_kod", DbType="Char(12) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string recept_kod
		{
			get
			{
				return this._recept_kod;
			}
			set
			{
				if ((this._recept_kod != value))
				{
					this.SendPropertyChanging();
					this._recept_kod = value;
					this.SendPropertyChanged("recept_kod");
				}
			}
		}
		
		/// <summary>
		/// Char columns are fixed-width, so SQL Server pads shorter values with trailing spaces,
		/// and values read back may not compare equal to the unpadded string under the ordinal !=
		/// check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nazov", DbType="Char(80) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_porcii", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int porcii
		{
			get
			{
				return this._porcii;
			}
			set
			{
				if ((this._porcii != value))
				{
					this.SendPropertyChanging();
					this._porcii = value;
					this.SendPropertyChanged("porcii");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priprava", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string priprava
		{
			get
			{
				return this._priprava;
			}
			set
			{
				if ((this._priprava != value))
				{
					this.SendPropertyChanging();
					this._priprava = value;
					this.SendPropertyChanged("priprava");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_url", DbType="Char(100) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				if ((this._url != value))
				{
					this.SendPropertyChanging();
					this._url = value;
					this.SendPropertyChanged("url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kod", DbType="Char(12) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._kod = value;
					this.SendPropertyChanged("kod");
				}
			}
		}
		
		/// <summary>
		/// Children belong to this recipe when their recept_id equals this object's recept_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_jedrecept", Storage="_Jed_jedrecepts", ThisKey="recept_id", OtherKey="recept_id")]
		public EntitySet<Jed_jedrecept> Jed_jedrecepts
		{
			get
			{
				return this._Jed_jedrecepts;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set itself, so
				// the callbacks wired in the constructor stay in effect.
				this._Jed_jedrecepts.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptnutric", Storage="_Jed_receptnutrics", ThisKey="recept_id", OtherKey="recept_id")]
		public EntitySet<Jed_receptnutric> Jed_receptnutrics
		{
			get
			{
				return this._Jed_receptnutrics;
			}
			set
			{
				this._Jed_receptnutrics.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptpotrav", Storage="_Jed_receptpotravs", ThisKey="recept_id", OtherKey="recept_id")]
		public EntitySet<Jed_receptpotrav> Jed_receptpotravs
		{
			get
			{
				return this._Jed_receptpotravs;
			}
			set
			{
				this._Jed_receptpotravs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptskup", Storage="_Jed_receptskups", ThisKey="recept_id", OtherKey="recept_id")]
		public EntitySet<Jed_receptskup> Jed_receptskups
		{
			get
			{
				return this._Jed_receptskups;
			}
			set
			{
				this._Jed_receptskups.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The same empty-name argument object is passed on every call instead of a new one
				// being created.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Unlike PropertyChanging, a new argument object carrying the property name is
				// built for each notification.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_Jed_jedrecepts(Jed_jedrecept entity)
		{
			// Adding a child counts as a change to this parent, so PropertyChanging is raised
			// before the child's back-reference is pointed at this recipe.
			this.SendPropertyChanging();
			entity.Jed_recepty = this;
		}
		
		private void detach_Jed_jedrecepts(Jed_jedrecept entity)
		{
			this.SendPropertyChanging();
			// On removal, the child's back-reference is cleared after the parent raises
			// PropertyChanging, mirroring the attach callback.
			entity.Jed_recepty = null;
		}
		
		private void attach_Jed_receptnutrics(Jed_receptnutric entity)
		{
			this.SendPropertyChanging();
			// The same attach pattern repeats for each of the four child types, each pointing its
			// child's Jed_recepty at this object.
			entity.Jed_recepty = this;
		}
		
		private void detach_Jed_receptnutrics(Jed_receptnutric entity)
		{
			this.SendPropertyChanging();
			entity.Jed_recepty = null;
		}
		
		private void attach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_recepty = this;
		}
		
		private void detach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_recepty = null;
		}
		
		private void attach_Jed_receptskups(Jed_receptskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_recepty = this;
		}
		
		private void detach_Jed_receptskups(Jed_receptskup entity)
		{
			this.SendPropertyChanging();
			// Each detach callback sets the child's Jed_recepty to null.
			entity.Jed_recepty = null;
		}
	}
}
#pragma warning restore 1591
