/*
 * Maps rows of dbo.Jed_uhrady and dbo.Jed_uziv for LINQ to SQL, each as a partial class. A
 * Jed_uhrady row holds three foreign ids kept in step with the Jed_druhy, Jed_sklhl and
 * Jed_stravnici associations, and owns a Jed_jeduhrs collection. A Jed_uziv row owns
 * Jed_jedlistoks and Jed_sklhls collections. The collections are EntitySets whose add and remove
 * callbacks set or clear the child's back-reference, while the single-reference setters maintain
 * the parent's matching collection, so both ends stay consistent from either side. These columns
 * omit UpdateCheck, so the default Always applies and their original values take part in the
 * concurrency check on update.
 */
#pragma warning disable 1591

namespace ZENVEREN.Classes.Midelin
{
	using System;
	using System.ComponentModel;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	/// <summary>
	/// Úhrady (platby) stravníka: stĺpce a väzby, ktoré menujú ostatné mapované tabuľky.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_uhrady")]
	public partial class Jed_uhrady : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _uhrada_id;
		private int _druh_id;
		private int _doklad_id;
		private int _strav_id;
		private EntitySet<Jed_jeduhr> _Jed_jeduhrs;
		private EntityRef<Jed_druhy> _Jed_druhy;
		private EntityRef<Jed_sklhl> _Jed_sklhl;
		private EntityRef<Jed_stravnici> _Jed_stravnici;

		public Jed_uhrady()
		{
			// Adding a Jed_jeduhr raises PropertyChanging on this object and then sets the child's
			// Jed_uhrady to this. Removing does the same but sets it to null.
			this._Jed_jeduhrs = new EntitySet<Jed_jeduhr>(e => { this.SendPropertyChanging(); e.Jed_uhrady = this; }, e => { this.SendPropertyChanging(); e.Jed_uhrady = null; });
		}

		/// <summary>
		/// Identity assigned by the database and read back on insert. A new object holds 0 until
		/// then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uhrada_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int uhrada_id
		{
			get { return this._uhrada_id; }
			set { if (this._uhrada_id != value) { this.SendPropertyChanging(); this._uhrada_id = value; this.SendPropertyChanged("uhrada_id"); } }
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int NOT NULL")]
		public int druh_id
		{
			get { return this._druh_id; }
			set { if (this._druh_id != value) { this.SendPropertyChanging(); this._druh_id = value; this.SendPropertyChanged("druh_id"); } }
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doklad_id", DbType="Int NOT NULL")]
		public int doklad_id
		{
			get { return this._doklad_id; }
			set { if (this._doklad_id != value) { this.SendPropertyChanging(); this._doklad_id = value; this.SendPropertyChanged("doklad_id"); } }
		}

		/// <summary>
		/// This setter has no association check, so a direct assignment changes strav_id without
		/// touching the Jed_stravnici reference. Assigning Jed_stravnici later overwrites the id
		/// with the parent's strav_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", DbType="Int NOT NULL")]
		public int strav_id
		{
			get { return this._strav_id; }
			set { if (this._strav_id != value) { this.SendPropertyChanging(); this._strav_id = value; this.SendPropertyChanged("strav_id"); } }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uhrady_Jed_jeduhr", Storage="_Jed_jeduhrs", ThisKey="uhrada_id", OtherKey="uhrada_id")]
		public EntitySet<Jed_jeduhr> Jed_jeduhrs
		{
			get { return this._Jed_jeduhrs; }
			// Assign replaces the set's contents with the given items instead of swapping the
			// EntitySet instance, so the callbacks set in the constructor stay in place.
			set { this._Jed_jeduhrs.Assign(value); }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_uhrady", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get { return this._Jed_druhy.Entity; }
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// Runs on a first assignment even when both sides are null. A new object given
				// Jed_druhy = null then has an assigned reference and druh_id 0.
				if (previousValue != value || this._Jed_druhy.HasLoadedOrAssignedValue == false)
				{
					this.SendPropertyChanging();
					// Clearing the reference before removing this object from the old parent's
					// collection makes a re-entrant null assignment from that collection do
					// nothing.
					if (previousValue != null) { this._Jed_druhy.Entity = null; previousValue.Jed_uhradies.Remove(this); }
					this._Jed_druhy.Entity = value;
					if (value != null) { value.Jed_uhradies.Add(this); this._druh_id = value.druh_id; }
					else this._druh_id = default(int);
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_uhrady", Storage="_Jed_sklhl", ThisKey="doklad_id", OtherKey="doklad_id", IsForeignKey=true)]
		public Jed_sklhl Jed_sklhl
		{
			get { return this._Jed_sklhl.Entity; }
			set
			{
				Jed_sklhl previousValue = this._Jed_sklhl.Entity;
				if (previousValue != value || this._Jed_sklhl.HasLoadedOrAssignedValue == false)
				{
					this.SendPropertyChanging();
					if (previousValue != null) { this._Jed_sklhl.Entity = null; previousValue.Jed_uhradies.Remove(this); }
					this._Jed_sklhl.Entity = value;
					// Copies the parent's doklad_id. For example, attaching a Jed_sklhl whose
					// doklad_id is 15 sets this doklad_id to 15, and null sets it to 0.
					if (value != null) { value.Jed_uhradies.Add(this); this._doklad_id = value.doklad_id; }
					else this._doklad_id = default(int);
					this.SendPropertyChanged("Jed_sklhl");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_uhrady", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici
		{
			get { return this._Jed_stravnici.Entity; }
			set
			{
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				if (previousValue != value || this._Jed_stravnici.HasLoadedOrAssignedValue == false)
				{
					this.SendPropertyChanging();
					if (previousValue != null) { this._Jed_stravnici.Entity = null; previousValue.Jed_uhradies.Remove(this); }
					this._Jed_stravnici.Entity = value;
					if (value != null) { value.Jed_uhradies.Add(this); this._strav_id = value.strav_id; }
					else this._strav_id = default(int);
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			// Allocates a new empty-name args object on every call, instead of reusing one static
			// instance as the other mapped classes do.
			if (PropertyChanging != null)
				PropertyChanging(this, new PropertyChangingEventArgs(String.Empty));
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Užívatelia (obsluha) aplikácie jedálne: stĺpce a väzby, ktoré menujú ostatné mapované
	/// tabuľky.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_uziv")]
	public partial class Jed_uziv : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private int _uziv_id;
		private EntitySet<Jed_jedlistok> _Jed_jedlistoks;
		private EntitySet<Jed_sklhl> _Jed_sklhls;

		public Jed_uziv()
		{
			// Each callback raises PropertyChanging on this user first. Adding a child then sets
			// its Jed_uziv to this, and removing sets it to null.
			this._Jed_jedlistoks = new EntitySet<Jed_jedlistok>(e => { this.SendPropertyChanging(); e.Jed_uziv = this; }, e => { this.SendPropertyChanging(); e.Jed_uziv = null; });
			this._Jed_sklhls = new EntitySet<Jed_sklhl>(e => { this.SendPropertyChanging(); e.Jed_uziv = this; }, e => { this.SendPropertyChanging(); e.Jed_uziv = null; });
		}

		/// <summary>
		/// Identity assigned by the database and read back on insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uziv_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int uziv_id
		{
			get { return this._uziv_id; }
			set { if (this._uziv_id != value) { this.SendPropertyChanging(); this._uziv_id = value; this.SendPropertyChanged("uziv_id"); } }
		}

		/// <summary>
		/// OtherKey vyt_id means a Jed_jedlistok belongs to this user when its vyt_id equals
		/// uziv_id. The same column links Jed_sklhls below.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uziv_Jed_jedlistok", Storage="_Jed_jedlistoks", ThisKey="uziv_id", OtherKey="vyt_id")]
		public EntitySet<Jed_jedlistok> Jed_jedlistoks
		{
			get { return this._Jed_jedlistoks; }
			set { this._Jed_jedlistoks.Assign(value); }
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uziv_Jed_sklhl", Storage="_Jed_sklhls", ThisKey="uziv_id", OtherKey="vyt_id")]
		public EntitySet<Jed_sklhl> Jed_sklhls
		{
			get { return this._Jed_sklhls; }
			set { this._Jed_sklhls.Assign(value); }
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if (PropertyChanging != null)
				PropertyChanging(this, new PropertyChangingEventArgs(String.Empty));
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
