/*
 * Maps each row of the dbo.Jed_skupiny table to an object that LINQ to SQL can load, track and
 * save. Rows form a tree: parent_id points at another row's skup_id, and the Jed_skupiny1
 * reference and the Jed_skupinies collection are the two sides of that link. Seven collections
 * hold rows of other tables whose key matches skup_id. Every setter raises PropertyChanging before
 * it writes and PropertyChanged after, which is how a change tracker learns the row is dirty.
 * Collection callbacks and the reference setter call each other so that both sides of a link stay
 * in step.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_skupiny")]
	public class Jed_skupiny : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call, so a
		/// change does not allocate new event args; listeners learn only that something is about to
		/// change, not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _skup_id;
		
		private System.Nullable<int> _parent_id;
		
		private int _poradie;
		
		private string _kod;
		
		private string _nazov;
		
		private int _wlft;
		
		private int _wrgh;
		
		private int _skup_typ;
		
		private bool _akt;
		
		private int _skup_sys;
		
		private int _farba;

		/// <summary>
		/// Each EntitySet is filled on demand from rows whose key column equals this row's skup_id,
		/// and it runs this class's attach or detach method whenever an item is added or removed.
		/// </summary>
		private EntitySet<Jed_jedskup> _Jed_jedskups;

		private EntitySet<Jed_kartskup> _Jed_kartskups;

		private EntitySet<Jed_normy> _Jed_normies;

		private EntitySet<Jed_receptskup> _Jed_receptskups;

		private EntitySet<Jed_sklstrav> _Jed_sklstravs;

		private EntitySet<Jed_skupiny> _Jed_skupinies;

		private EntitySet<Jed_vykazskup> _Jed_vykazskups;

		/// <summary>
		/// Holds the parent row; it counts as loaded or assigned once it is read or set, even when
		/// set to null.
		/// </summary>
		private EntityRef<Jed_skupiny> _Jed_skupiny1;

		/// <summary>
		/// This event notifies trackers that the value of a column in the row is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// This event notifies trackers that the value of a property in the row has just changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
    
		/// <summary>
		/// Default instance constructor.
		/// </summary>
		public Jed_skupiny()
		{
			// Each set is given its attach and detach callbacks here, so adding an item to a
			// collection also points that item back at this row.
			this._Jed_jedskups = new EntitySet<Jed_jedskup>(new Action<Jed_jedskup>(this.attach_Jed_jedskups),
				new Action<Jed_jedskup>(this.detach_Jed_jedskups));
			this._Jed_kartskups = new EntitySet<Jed_kartskup>(new Action<Jed_kartskup>(this.attach_Jed_kartskups),
				new Action<Jed_kartskup>(this.detach_Jed_kartskups));
			this._Jed_normies = new EntitySet<Jed_normy>(new Action<Jed_normy>(this.attach_Jed_normies),
				new Action<Jed_normy>(this.detach_Jed_normies));
			this._Jed_receptskups = new EntitySet<Jed_receptskup>(new Action<Jed_receptskup>(this.attach_Jed_receptskups),
				new Action<Jed_receptskup>(this.detach_Jed_receptskups));
			this._Jed_sklstravs = new EntitySet<Jed_sklstrav>(new Action<Jed_sklstrav>(this.attach_Jed_sklstravs),
				new Action<Jed_sklstrav>(this.detach_Jed_sklstravs));
			this._Jed_skupinies = new EntitySet<Jed_skupiny>(new Action<Jed_skupiny>(this.attach_Jed_skupinies),
				new Action<Jed_skupiny>(this.detach_Jed_skupinies));
			this._Jed_vykazskups = new EntitySet<Jed_vykazskup>(new Action<Jed_vykazskup>(this.attach_Jed_vykazskups),
				new Action<Jed_vykazskup>(this.detach_Jed_vykazskups));
			this._Jed_skupiny1 = default(EntityRef<Jed_skupiny>);
		}
		
		/// <summary>
		/// The database fills this identity key on insert and AutoSync copies it back after the
		/// insert; UpdateCheck.Never on every column leaves all of them out of the optimistic
		/// concurrency check on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int skup_id
		{
			get
			{
				return this._skup_id;
			}
			set
			{
				// Assigning the value a property already holds raises no events and does not mark
				// the row as changed; every column setter keeps this rule.
				if ((this._skup_id != value))
				{
					this.SendPropertyChanging();
					this._skup_id = value;
					this.SendPropertyChanged("skup_id");
				}
			}
		}
		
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
					// Once the parent reference has been read or assigned, the key can no longer
					// be set on its own, because the key and the reference could then name
					// different rows; change the parent through Jed_skupiny1 instead.
					if (this._Jed_skupiny1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._parent_id = value;
					this.SendPropertyChanged("parent_id");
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
		/// A Char(4) column pads shorter values with spaces, so a code read back from the database
		/// can differ from the string that was stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_kod", DbType="Char(4) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_nazov", DbType="Char(40) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_wlft", DbType="Int NOT NULL")]
		public int wlft
		{
			get
			{
				return this._wlft;
			}
			set
			{
				if ((this._wlft != value))
				{
					this.SendPropertyChanging();
					this._wlft = value;
					this.SendPropertyChanged("wlft");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_wrgh", DbType="Int NOT NULL")]
		public int wrgh
		{
			get
			{
				return this._wrgh;
			}
			set
			{
				if ((this._wrgh != value))
				{
					this.SendPropertyChanging();
					this._wrgh = value;
					this.SendPropertyChanged("wrgh");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_typ", DbType="Int NOT NULL")]
		public int skup_typ
		{
			get
			{
				return this._skup_typ;
			}
			set
			{
				if ((this._skup_typ != value))
				{
					this.SendPropertyChanging();
					this._skup_typ = value;
					this.SendPropertyChanged("skup_typ");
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_sys", DbType="Int NOT NULL")]
		public int skup_sys
		{
			get
			{
				return this._skup_sys;
			}
			set
			{
				if ((this._skup_sys != value))
				{
					this.SendPropertyChanging();
					this._skup_sys = value;
					this.SendPropertyChanged("skup_sys");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_jedskup", Storage="_Jed_jedskups", ThisKey="skup_id", OtherKey="skup_id")]
		public EntitySet<Jed_jedskup> Jed_jedskups
		{
			get
			{
				return this._Jed_jedskups;
			}
			set
			{
				this._Jed_jedskups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_kartskup", Storage="_Jed_kartskups", ThisKey="skup_id", OtherKey="skup_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_normy", Storage="_Jed_normies", ThisKey="skup_id", OtherKey="skup_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_receptskup", Storage="_Jed_receptskups", ThisKey="skup_id", OtherKey="skup_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_sklstrav", Storage="_Jed_sklstravs", ThisKey="skup_id", OtherKey="skup_id")]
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
		
		/// <summary>
		/// Holds the child rows, those whose parent_id equals this row's skup_id; the other side of
		/// the same association is Jed_skupiny1.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_skupiny", Storage="_Jed_skupinies", ThisKey="skup_id", OtherKey="parent_id")]
		public EntitySet<Jed_skupiny> Jed_skupinies
		{
			get
			{
				return this._Jed_skupinies;
			}
			set
			{
				this._Jed_skupinies.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_vykazskup", Storage="_Jed_vykazskups", ThisKey="skup_id", OtherKey="skup_id")]
		public EntitySet<Jed_vykazskup> Jed_vykazskups
		{
			get
			{
				return this._Jed_vykazskups;
			}
			set
			{
				this._Jed_vykazskups.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_skupiny", Storage="_Jed_skupiny1", ThisKey="parent_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny1
		{
			get
			{
				return this._Jed_skupiny1.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny1.Entity;
				// The second test lets a first assignment go through even when it is null, so the
				// reference becomes marked as assigned and parent_id is locked from then on.
				if (((previousValue != value) 
							|| (this._Jed_skupiny1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove because Remove runs
						// detach_Jed_skupinies, which sets this property to null again; by then
						// previous and new value are both null and the reference already counts as
						// assigned, so that nested call does nothing.
						this._Jed_skupiny1.Entity = null;
						previousValue.Jed_skupinies.Remove(this);
					}
					this._Jed_skupiny1.Entity = value;
					if ((value != null))
					{
						// Add runs attach_Jed_skupinies, which assigns this same parent again; the
						// reference already holds it, so the nested call returns at once.
						value.Jed_skupinies.Add(this);
						// The backing field is written directly, which skips the parent_id setter
						// and the exception it would throw now that the reference is set. A parent
						// with skup_id 7 gives parent_id 7, and null gives a null parent_id.
						this._parent_id = value.skup_id;
					}
					else
					{
						this._parent_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_skupiny1");
				}
			}
		}
		
		/// <summary>
		/// Virtual, so a subclass can take over the notification; with no subscribers nothing
		/// happens.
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
		/// Called by the Jed_jedskups set when an item is added; the item's own reference setter
		/// then records this row as its parent. Each of the other attach methods works the same way
		/// for its collection.
		/// </summary>
		private void attach_Jed_jedskups(Jed_jedskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		/// <summary>
		/// Called when an item is removed; setting the item's reference to null also clears its key
		/// on that side.
		/// </summary>
		private void detach_Jed_jedskups(Jed_jedskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
		
		private void attach_Jed_kartskups(Jed_kartskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		private void detach_Jed_kartskups(Jed_kartskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
		
		private void attach_Jed_normies(Jed_normy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		private void detach_Jed_normies(Jed_normy entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
		
		private void attach_Jed_receptskups(Jed_receptskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		private void detach_Jed_receptskups(Jed_receptskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
		
		private void attach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		private void detach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
		
		/// <summary>
		/// The self-referencing collection uses Jed_skupiny1 rather than a Jed_skupiny property,
		/// because on a child row that reference names the parent.
		/// </summary>
		private void attach_Jed_skupinies(Jed_skupiny entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny1 = this;
		}
		
		private void detach_Jed_skupinies(Jed_skupiny entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny1 = null;
		}
		
		private void attach_Jed_vykazskups(Jed_vykazskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = this;
		}
		
		private void detach_Jed_vykazskups(Jed_vykazskup entity)
		{
			this.SendPropertyChanging();
			entity.Jed_skupiny = null;
		}
	}
}
