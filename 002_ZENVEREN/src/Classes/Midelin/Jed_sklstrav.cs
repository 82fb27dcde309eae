/*
 * Maps one row of dbo.Jed_sklstrav for LINQ to SQL, with change notification for a DataContext.
 * The row references four other rows, each through a scalar key column paired with an EntityRef:
 * doklad_id, druh_id and skup_id are required, while jedlo_id may be null. Assigning a reference
 * copies its key and adds this row to that parent's Jed_sklstravs collection. Once a reference is
 * loaded or assigned, the matching key setter throws instead of letting key and reference drift
 * apart. Unlike Jed_sklpol, this row has no child collections, so the constructor only resets the
 * four references.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_sklstrav")]
	public partial class Jed_sklstrav : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared event-args instance with an empty name: every PropertyChanging raised by this row
		/// reuses it and names no property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _sklstr_id;
		
		private int _doklad_id;
		
		private int _druh_id;
		
		private int _skup_id;
		
		/// <summary>
		/// Nullable because the jedlo_id column allows NULL; it is the only key here that can be
		/// absent.
		/// </summary>
		private System.Nullable<int> _jedlo_id;
		
		private int _pocet;
		
		private System.DateTime _den;
		
		private decimal _cena_norma;
		
		private decimal _cena_rezia;

		/// <summary>
		/// Each EntityRef starts with nothing loaded or assigned; its HasLoadedOrAssignedValue flag
		/// decides whether the matching key setter accepts a direct write.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		private EntityRef<Jed_jedla> _Jed_jedla;

		private EntityRef<Jed_sklhl> _Jed_sklhl;
		
		private EntityRef<Jed_skupiny> _Jed_skupiny;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onsklstr_idChanging(int value);
		partial void Onsklstr_idChanged();
		partial void Ondoklad_idChanging(int value);
		partial void Ondoklad_idChanged();
		partial void Ondruh_idChanging(int value);
		partial void Ondruh_idChanged();
		partial void Onskup_idChanging(int value);
		partial void Onskup_idChanged();
		partial void Onjedlo_idChanging(System.Nullable<int> value);
		partial void Onjedlo_idChanged();
		partial void OnpocetChanging(int value);
		partial void OnpocetChanged();
		partial void OndenChanging(System.DateTime value);
		partial void OndenChanged();
		partial void Oncena_normaChanging(decimal value);
		partial void Oncena_normaChanged();
		partial void Oncena_reziaChanging(decimal value);
		partial void Oncena_reziaChanged();
		#endregion
		
		/// <summary>
		/// The references are reset to their empty default before OnCreated, so the hook sees no
		/// parent loaded or assigned and can still set keys directly.
		/// </summary>
		public Jed_sklstrav()
		{
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_sklhl = default(EntityRef<Jed_sklhl>);
			this._Jed_skupiny = default(EntityRef<Jed_skupiny>);
			this.OnCreated();
		}
		
		/// <summary>
		/// IDENTITY column: the database generates sklstr_id on insert and AutoSync.OnInsert reads
		/// it back, so a new row holds 0 until it is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sklstr_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int sklstr_id
		{
			get
			{
				return this._sklstr_id;
			}
			set
			{
				// Equal values return before any hook or event, so rewriting the current value is
				// never recorded as an edit.
				if ((this._sklstr_id != value))
				{
					this.Onsklstr_idChanging(value);
					this.SendPropertyChanging();
					this._sklstr_id = value;
					this.SendPropertyChanged("sklstr_id");
					this.Onsklstr_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_doklad_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int doklad_id
		{
			get
			{
				return this._doklad_id;
			}
			set
			{
				if ((this._doklad_id != value))
				{
					// The key can move only through Jed_sklhl once that reference holds a value;
					// otherwise doklad_id and the referenced row could name different records.
					if (this._Jed_sklhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Ondoklad_idChanging(value);
					this.SendPropertyChanging();
					this._doklad_id = value;
					this.SendPropertyChanged("doklad_id");
					this.Ondoklad_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int druh_id
		{
			get
			{
				return this._druh_id;
			}
			set
			{
				if ((this._druh_id != value))
				{
					// Same rule for druh_id and Jed_druhy; assigning Jed_druhy instead updates
					// this key without passing through this check.
					if (this._Jed_druhy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Ondruh_idChanging(value);
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
					this.Ondruh_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skup_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				// Nullable comparison: null against null counts as equal and returns early, while
				// null against 5 is a change, so clearing the key raises events like any other
				// edit.
				if ((this._jedlo_id != value))
				{
					if (this._Jed_jedla.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onjedlo_idChanging(value);
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
					this.Onjedlo_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pocet", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int pocet
		{
			get
			{
				return this._pocet;
			}
			set
			{
				if ((this._pocet != value))
				{
					this.OnpocetChanging(value);
					this.SendPropertyChanging();
					this._pocet = value;
					this.SendPropertyChanged("pocet");
					this.OnpocetChanged();
				}
			}
		}
		
		/// <summary>
		/// SQL DateTime stores values only from 1753 on and with about a third of a millisecond of
		/// precision, so finer ticks do not come back unchanged and the default DateTime of year 1
		/// cannot be stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_den", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.OndenChanging(value);
					this.SendPropertyChanging();
					this._den = value;
					this.SendPropertyChanged("den");
					this.OndenChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) allows four decimal places and eleven digits before the point, for example
		/// at most 12345678901.2345; cena_rezia below uses the same type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_norma", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_norma
		{
			get
			{
				return this._cena_norma;
			}
			set
			{
				if ((this._cena_norma != value))
				{
					this.Oncena_normaChanging(value);
					this.SendPropertyChanging();
					this._cena_norma = value;
					this.SendPropertyChanged("cena_norma");
					this.Oncena_normaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_rezia", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_rezia
		{
			get
			{
				return this._cena_rezia;
			}
			set
			{
				if ((this._cena_rezia != value))
				{
					this.Oncena_reziaChanging(value);
					this.SendPropertyChanging();
					this._cena_rezia = value;
					this.SendPropertyChanged("cena_rezia");
					this.Oncena_reziaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklstrav", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get
			{
				return this._Jed_druhy.Entity;
			}
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// Runs on a real change, or on any assignment while nothing is loaded or assigned;
				// in the latter case even setting null on a fresh object resets druh_id to 0 and
				// from then on locks the druh_id setter.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is emptied before Remove, so anything the old parent does
						// in response that sets this property to null meets no change.
						this._Jed_druhy.Entity = null;
						previousValue.Jed_sklstravs.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						// This row joins the new parent's collection first, then takes its druh_id
						// straight into the field, so no druh_id event or hook fires, only the
						// Jed_druhy one.
						value.Jed_sklstravs.Add(this);
						this._druh_id = value.druh_id;
					}
					else
					{
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_sklstrav", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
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
						previousValue.Jed_sklstravs.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_sklstravs.Add(this);
						this._jedlo_id = value.jedlo_id;
					}
					else
					{
						// Clearing Jed_jedla sets jedlo_id to null, not 0, because the key is
						// nullable; the other three references fall back to 0.
						this._jedlo_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_jedla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_sklstrav", Storage="_Jed_sklhl", ThisKey="doklad_id", OtherKey="doklad_id", IsForeignKey=true)]
		public Jed_sklhl Jed_sklhl
		{
			get
			{
				return this._Jed_sklhl.Entity;
			}
			set
			{
				Jed_sklhl previousValue = this._Jed_sklhl.Entity;
				// Same pattern as Jed_druhy: a doklad_id change made here bypasses the doklad_id
				// setter, so its ForeignKeyReferenceAlreadyHasValueException check never applies.
				if (((previousValue != value) 
							|| (this._Jed_sklhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_sklhl.Entity = null;
						previousValue.Jed_sklstravs.Remove(this);
					}
					this._Jed_sklhl.Entity = value;
					if ((value != null))
					{
						value.Jed_sklstravs.Add(this);
						this._doklad_id = value.doklad_id;
					}
					else
					{
						this._doklad_id = default(int);
					}
					this.SendPropertyChanged("Jed_sklhl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_sklstrav", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				// Assigning a Jed_skupiny also moves this row between the Jed_sklstravs
				// collections of the old and new groups, keeping skup_id equal to the new one's
				// key.
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_sklstravs.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_sklstravs.Add(this);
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
		
		/// <summary>
		/// PropertyChanging goes out before any field or reference changes, which each setter above
		/// relies on so a tracker can record the original state.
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
				// A fresh PropertyChangedEventArgs per call carries the name of the property that
				// changed, unlike the shared PropertyChanging instance.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
