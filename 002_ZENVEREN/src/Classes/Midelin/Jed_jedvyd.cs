/*
 * Maps each row of table dbo.Jed_jedvyd to an object that a LINQ to SQL data context can load,
 * track and write back. Every column property raises PropertyChanging before and PropertyChanged
 * after a write, and only when the new value differs from the stored one, so the context sees each
 * real edit. Five EntityRef fields link the row to its parents: Jed_druhy twice, Jed_jedla,
 * Jed_jedvyh and Jed_stravnici. Each foreign-key id is kept in step with its parent entity:
 * setting the entity copies the parent's key into the id field, and the id itself can no longer be
 * set once that entity is loaded or assigned.
 */
namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// The row is the child side of all five associations below; its id columns hold the keys of
	/// the parent rows.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedvyd")]
	public class Jed_jedvyd : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// call, so handlers cannot tell from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedvyd_id;
		
		private int _strav_id;
		
		private int _druh_id;
		
		private int _jedlo_id;
		
		private System.DateTime _den;
		
		private int _vydaj;
		
		private System.Nullable<int> _vydaj_id;
		
		private int _mn_obj;
		
		private int _mn_vyd;
		
		private System.DateTime _cas_zn;
		
		private System.Nullable<int> _term_id;
		
		/// <summary>
		/// Parent reached through druh_id; both this field and _Jed_druhy1 point at the same parent
		/// type by its druh_id key.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		/// <summary>
		/// Second link to Jed_druhy, keyed by term_id instead of druh_id, so one row can name two
		/// different Jed_druhy rows.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy1;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_jedvyh> _Jed_jedvyh;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;

		/// <summary>
		/// The database fills this identity key on insert, and AutoSync.OnInsert reads the
		/// generated value back into _jedvyd_id afterwards. UpdateCheck.Never on this and the other
		/// columns keeps them out of concurrency comparison on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(
			Storage="_jedvyd_id", 
			AutoSync=AutoSync.OnInsert, 
			DbType="Int NOT NULL IDENTITY", 
			IsPrimaryKey=true, 
			IsDbGenerated=true, 
			UpdateCheck=UpdateCheck.Never)]
		public int jedvyd_id {
			get {
				return this._jedvyd_id;
			}
			set {
				// Equal values return without notifying, so assigning the current value does not
				// mark the row as changed.
				if ((this._jedvyd_id != value)) {
					this.SendPropertyChanging();
					this._jedvyd_id = value;
					this.SendPropertyChanged("jedvyd_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int strav_id {
			get {
				return this._strav_id;
			}
			set {
				if ((this._strav_id != value)) {
					// Once the Jed_stravnici entity is loaded or assigned, the id may only change
					// through that property; a direct write would leave id and entity disagreeing,
					// so it throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._Jed_stravnici.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int druh_id {
			get {
				return this._druh_id;
			}
			set {
				if ((this._druh_id != value)) {
					// The same guard as for strav_id, here tied to the Jed_druhy reference.
					if (this._Jed_druhy.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int jedlo_id {
			get {
				return this._jedlo_id;
			}
			set {
				if ((this._jedlo_id != value)) {
					if (this._Jed_jedla.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_den", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime den {
			get {
				return this._den;
			}
			set {
				if ((this._den != value)) {
					this.SendPropertyChanging();
					this._den = value;
					this.SendPropertyChanged("den");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vydaj", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int vydaj {
			get {
				return this._vydaj;
			}
			set {
				if ((this._vydaj != value)) {
					this.SendPropertyChanging();
					this._vydaj = value;
					this.SendPropertyChanged("vydaj");
				}
			}
		}

		/// <summary>
		/// Nullable, so a row may have no Jed_jedvyh parent at all.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vydaj_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> vydaj_id {
			get {
				return this._vydaj_id;
			}
			set {
				// The lifted != treats null and a number as different and two nulls as equal, so
				// changing from null to 5 notifies while null to null does nothing.
				if ((this._vydaj_id != value)) {
					if (this._Jed_jedvyh.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._vydaj_id = value;
					this.SendPropertyChanged("vydaj_id");
				}
			}
		}

		/// <summary>Mnozstvi uvedeneho jidla v objednavce</summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_obj", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int mn_obj {
			get {
				return this._mn_obj;
			}
			set {
				if ((this._mn_obj != value)) {
					this.SendPropertyChanging();
					this._mn_obj = value;
					this.SendPropertyChanged("mn_obj");
				}
			}
		}

		/// <summary>Mnozstvi uvedeneho jidla které se skutečně vydalo.</summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_vyd", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int mn_vyd {
			get {
				return this._mn_vyd;
			}
			set {
				if ((this._mn_vyd != value)) {
					this.SendPropertyChanging();
					this._mn_vyd = value;
					this.SendPropertyChanged("mn_vyd");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cas_zn", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime cas_zn {
			get {
				return this._cas_zn;
			}
			set {
				if ((this._cas_zn != value)) {
					this.SendPropertyChanging();
					this._cas_zn = value;
					this.SendPropertyChanged("cas_zn");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_term_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> term_id {
			get {
				return this._term_id;
			}
			set {
				if ((this._term_id != value)) {
					// term_id is guarded by the second Jed_druhy reference, _Jed_druhy1, not by
					// _Jed_druhy.
					if (this._Jed_druhy1.HasLoadedOrAssignedValue) {
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._term_id = value;
					this.SendPropertyChanged("term_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvyd", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy {
			get {
				return this._Jed_druhy.Entity;
			}
			set {
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// The second test lets the assignment go ahead even when the value equals the
				// current entity, as long as the reference has never been loaded or assigned;
				// after it runs, the reference counts as assigned.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					// The row is first detached from the old parent: the reference is cleared,
					// then the row is taken out of that parent's Jed_jedvyds collection, before
					// the new parent is set.
					if ((previousValue != null)) {
						this._Jed_druhy.Entity = null;
						previousValue.Jed_jedvyds.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null)) {
						// The row joins the new parent's collection, and the parent's key is
						// copied into druh_id so the column written to the database matches the
						// entity.
						value.Jed_jedvyds.Add(this);
						this._druh_id = value.druh_id;
					}
					else {
						// Clearing the parent sets druh_id to 0, because this column is a
						// non-nullable int.
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedvyd1", Storage="_Jed_druhy1", ThisKey="term_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy1 {
			get {
				return this._Jed_druhy1.Entity;
			}
			set {
				Jed_druhy previousValue = this._Jed_druhy1.Entity;
				if (((previousValue != value) 
							|| (this._Jed_druhy1.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Jed_druhy1.Entity = null;
						// This association uses the parent's Jed_jedvyds1 collection, which keeps
						// it apart from the druh_id link that uses Jed_jedvyds.
						previousValue.Jed_jedvyds1.Remove(this);
					}
					this._Jed_druhy1.Entity = value;
					if ((value != null)) {
						value.Jed_jedvyds1.Add(this);
						// The parent's druh_id key goes into term_id; for example, a parent with
						// druh_id 7 gives term_id 7.
						this._term_id = value.druh_id;
					}
					else {
						// Here clearing gives null, not 0, because term_id is nullable.
						this._term_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_druhy1");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedvyd", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla {
			get {
				return this._Jed_jedla.Entity;
			}
			set {
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Jed_jedla.Entity = null;
						previousValue.Jed_jedvyds.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null)) {
						value.Jed_jedvyds.Add(this);
						// The same steps as for Jed_druhy: jedlo_id takes the parent's key, or 0
						// when the parent is cleared.
						this._jedlo_id = value.jedlo_id;
					}
					else {
						this._jedlo_id = default(int);
					}
					this.SendPropertyChanged("Jed_jedla");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedvyh_Jed_jedvyd", Storage="_Jed_jedvyh", ThisKey="vydaj_id", OtherKey="vydaj_id", IsForeignKey=true)]
		public Jed_jedvyh Jed_jedvyh {
			get {
				return this._Jed_jedvyh.Entity;
			}
			set {
				Jed_jedvyh previousValue = this._Jed_jedvyh.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedvyh.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Jed_jedvyh.Entity = null;
						previousValue.Jed_jedvyds.Remove(this);
					}
					this._Jed_jedvyh.Entity = value;
					if ((value != null)) {
						value.Jed_jedvyds.Add(this);
						this._vydaj_id = value.vydaj_id;
					}
					else {
						// vydaj_id is nullable, so removing the Jed_jedvyh parent leaves it null.
						this._vydaj_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_jedvyh");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvyd", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici {
			get {
				return this._Jed_stravnici.Entity;
			}
			set {
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				if (((previousValue != value) 
							|| (this._Jed_stravnici.HasLoadedOrAssignedValue == false))) {
					this.SendPropertyChanging();
					if ((previousValue != null)) {
						this._Jed_stravnici.Entity = null;
						previousValue.Jed_jedvyds.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null)) {
						value.Jed_jedvyds.Add(this);
						// strav_id follows the assigned Jed_stravnici, or becomes 0 when the
						// parent is set to null.
						this._strav_id = value.strav_id;
					}
					else {
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Each EntityRef starts as its default, with nothing loaded or assigned, so the
		/// foreign-key ids can be set directly on a new row.
		/// </summary>
		public Jed_jedvyd() {
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_druhy1 = default(EntityRef<Jed_druhy>);
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_jedvyh = default(EntityRef<Jed_jedvyh>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
		}

		/// <summary>
		/// Both raisers are virtual, so a derived class can change how or whether notifications go
		/// out.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				// A new PropertyChangedEventArgs is built for each call, carrying the name passed
				// in by the setter.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
