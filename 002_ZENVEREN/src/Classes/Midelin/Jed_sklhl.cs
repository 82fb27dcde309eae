/*
 * Maps one row of table dbo.Jed_sklhl to an object that LINQ to SQL can query, track and write
 * back, and links it to four child collections and five parent references. Each column setter
 * compares the new value with the stored one. Only when they differ does it run the partial
 * Changing hook, raise PropertyChanging, store the value, raise PropertyChanged and run the
 * Changed hook, so the change tracker and any bound control see every real edit. Parent references
 * and the foreign-key fields they cover share state: assigning a reference writes the key field
 * directly, while setting a guarded key field by hand throws once that reference holds a value.
 * Child collections call back into the attach and detach methods, which set each child's
 * back-reference so both sides stay in step.
 */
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_sklhl")]
	public partial class Jed_sklhl : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared argument object with an empty property name goes out with every
		/// PropertyChanging event, so nothing is allocated per change; the empty name tells
		/// listeners only that something on this entity is about to change.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Required for data binding")]
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key; on a new instance it stays 0 until the database issues the identity on
		/// insert.
		/// </summary>
		private int _doklad_id;
		
		private int _doklad_typ;
		
		/// <summary>
		/// Written by the druh_id setter and also by both the Jed_druhy and Jed_druhy1 reference
		/// setters.
		/// </summary>
		private int _druh_id;
		
		/// <summary>
		/// Null means no Jed_adrhl row is linked; the Jed_adrhl setter writes this field directly.
		/// </summary>
		private System.Nullable<int> _adr_id;
		
		private string _cislo;
		
		private System.DateTime _dat_vyst;
		
		/// <summary>
		/// Null means no Jed_adrhi row is linked; the Jed_adrhi setter writes this field directly.
		/// </summary>
		private System.Nullable<int> _adrhi_id;
		
		private decimal _cena;
		
		private decimal _halvyrov;
		
		private System.DateTime _datt_vyt;
		
		private System.DateTime _datt_upd;
		
		private decimal _cena_preno;
		
		private decimal _cena_rezia;
		
		private decimal _cena_norma;
		
		private decimal _cena_uhra;
		
		private string _text_jed;
		
		/// <summary>
		/// Matched against uziv_id on Jed_uziv, not against a column of the same name.
		/// </summary>
		private int _vyt_id;
		
		private string _cislo_dod;
		
		private int _strav_poc;
		
		/// <summary>
		/// Child collections keyed by doklad_id. They are built once in the constructor with their
		/// attach and detach callbacks, and the field is not reassigned anywhere else in this
		/// class.
		/// </summary>
		private EntitySet<Jed_skljed> _Jed_skljeds;
		
		private EntitySet<Jed_sklpol> _Jed_sklpols;
		
		private EntitySet<Jed_sklstrav> _Jed_sklstravs;
		
		private EntitySet<Jed_uhrady> _Jed_uhradies;
		
		/// <summary>
		/// Parent references start empty. Each is filled by loading or by its property setter, and
		/// its HasLoadedOrAssignedValue flag decides whether the matching key setter still accepts
		/// direct writes.
		/// </summary>
		private EntityRef<Jed_adrhi> _Jed_adrhi;
		
		private EntityRef<Jed_adrhl> _Jed_adrhl;
		
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		/// <summary>
		/// Second reference over the same druh_id key as _Jed_druhy, kept in step with the parent's
		/// Jed_sklhls1 collection instead of Jed_sklhls.
		/// </summary>
		private EntityRef<Jed_druhy> _Jed_druhy1;
		
		private EntityRef<Jed_uziv> _Jed_uziv;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// C# removes calls to a partial method that has no implementing part, so these hooks cost
    /// nothing unless another part of this partial class implements them.
    /// </summary>
    partial void OnLoaded();
    /// <summary>
    /// LINQ to SQL calls OnValidate during SubmitChanges with the pending insert, update or delete
    /// action, and OnLoaded after it builds an instance from a query result.
    /// </summary>
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    /// <summary>
    /// Each Changing hook receives the proposed value before it is stored; an exception thrown
    /// there ends the assignment before any event is raised or any field is written.
    /// </summary>
    partial void Ondoklad_idChanging(int value);
    partial void Ondoklad_idChanged();
    partial void Ondoklad_typChanging(int value);
    partial void Ondoklad_typChanged();
    partial void Ondruh_idChanging(int value);
    partial void Ondruh_idChanged();
    partial void Onadr_idChanging(System.Nullable<int> value);
    partial void Onadr_idChanged();
    partial void OncisloChanging(string value);
    partial void OncisloChanged();
    partial void Ondat_vystChanging(System.DateTime value);
    partial void Ondat_vystChanged();
    partial void Onadrhi_idChanging(System.Nullable<int> value);
    partial void Onadrhi_idChanged();
    partial void OncenaChanging(decimal value);
    partial void OncenaChanged();
    partial void OnhalvyrovChanging(decimal value);
    partial void OnhalvyrovChanged();
    partial void Ondatt_vytChanging(System.DateTime value);
    partial void Ondatt_vytChanged();
    partial void Ondatt_updChanging(System.DateTime value);
    partial void Ondatt_updChanged();
    partial void Oncena_prenoChanging(decimal value);
    partial void Oncena_prenoChanged();
    partial void Oncena_reziaChanging(decimal value);
    partial void Oncena_reziaChanged();
    partial void Oncena_normaChanging(decimal value);
    partial void Oncena_normaChanged();
    partial void Oncena_uhraChanging(decimal value);
    partial void Oncena_uhraChanged();
    partial void Ontext_jedChanging(string value);
    partial void Ontext_jedChanged();
    partial void Onvyt_idChanging(int value);
    partial void Onvyt_idChanged();
    partial void Oncislo_dodChanging(string value);
    partial void Oncislo_dodChanged();
    partial void Onstrav_pocChanging(int value);
    partial void Onstrav_pocChanged();
    #endregion
		
		/// <summary>
		/// Each child set is given this row's attach and detach methods, so Add and Remove on the
		/// set also fix the child's back-reference. OnCreated runs last, so an implementation
		/// already sees initialized collections.
		/// </summary>
		public Jed_sklhl()
		{
			this._Jed_skljeds = new EntitySet<Jed_skljed>(new Action<Jed_skljed>(this.attach_Jed_skljeds), new Action<Jed_skljed>(this.detach_Jed_skljeds));
			this._Jed_sklpols = new EntitySet<Jed_sklpol>(new Action<Jed_sklpol>(this.attach_Jed_sklpols), new Action<Jed_sklpol>(this.detach_Jed_sklpols));
			this._Jed_sklstravs = new EntitySet<Jed_sklstrav>(new Action<Jed_sklstrav>(this.attach_Jed_sklstravs), new Action<Jed_sklstrav>(this.detach_Jed_sklstravs));
			this._Jed_uhradies = new EntitySet<Jed_uhrady>(new Action<Jed_uhrady>(this.attach_Jed_uhradies), new Action<Jed_uhrady>(this.detach_Jed_uhradies));
			// An explicit default leaves each reference neither loaded nor assigned, which keeps
			// the guarded key setters usable until a parent is loaded or set.
			this._Jed_adrhi = default(EntityRef<Jed_adrhi>);
			this._Jed_adrhl = default(EntityRef<Jed_adrhl>);
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_druhy1 = default(EntityRef<Jed_druhy>);
			this._Jed_uziv = default(EntityRef<Jed_uziv>);
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert: the server issues the identity and LINQ to SQL
		/// reads it back into this property after the insert. Every column here uses
		/// UpdateCheck.Never, so no column's original value is compared when an update is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_doklad_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int doklad_id
		{
			get
			{
				return this._doklad_id;
			}
			set
			{
				// An equal value skips the hooks and both events, so the change tracker is not
				// told and the row is not marked changed.
				if ((this._doklad_id != value))
				{
					this.Ondoklad_idChanging(value);
					// PropertyChanging has to come before the store, because the LINQ to SQL
					// change tracker takes its copy of original values on this event; raised after
					// the write, it would record the new value as the original.
					this.SendPropertyChanging();
					this._doklad_id = value;
					this.SendPropertyChanged("doklad_id");
					this.Ondoklad_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_doklad_typ", DbType="Int NOT NULL")]
		public int doklad_typ
		{
			get
			{
				return this._doklad_typ;
			}
			set
			{
				if ((this._doklad_typ != value))
				{
					this.Ondoklad_typChanging(value);
					this.SendPropertyChanging();
					this._doklad_typ = value;
					this.SendPropertyChanged("doklad_typ");
					this.Ondoklad_typChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_druh_id", DbType="Int NOT NULL")]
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
					// Once Jed_druhy is loaded or assigned, a direct druh_id write would leave the
					// reference pointing at another row, so the key may then change only by
					// assigning the reference, and a direct write throws here.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_adr_id", DbType="Int")]
		public System.Nullable<int> adr_id
		{
			get
			{
				return this._adr_id;
			}
			set
			{
				// Lifted comparison on nullable ints: null against null counts as equal and raises
				// nothing, while null against 5, or 5 against null, counts as a change.
				if ((this._adr_id != value))
				{
					// Same guard as druh_id, here for the Jed_adrhl reference.
					if (this._Jed_adrhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onadr_idChanging(value);
					this.SendPropertyChanging();
					this._adr_id = value;
					this.SendPropertyChanged("adr_id");
					this.Onadr_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(12) is fixed length, so SQL Server returns values padded with trailing spaces to 12
		/// characters; "A1" and "A1" followed by ten spaces differ under this test and count as a
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cislo", DbType="Char(12) NOT NULL", CanBeNull=false)]
		public string cislo
		{
			get
			{
				return this._cislo;
			}
			set
			{
				if ((this._cislo != value))
				{
					this.OncisloChanging(value);
					this.SendPropertyChanging();
					this._cislo = value;
					this.SendPropertyChanged("cislo");
					this.OncisloChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_vyst", DbType="DateTime NOT NULL")]
		public System.DateTime dat_vyst
		{
			get
			{
				return this._dat_vyst;
			}
			set
			{
				if ((this._dat_vyst != value))
				{
					this.Ondat_vystChanging(value);
					this.SendPropertyChanging();
					this._dat_vyst = value;
					this.SendPropertyChanged("dat_vyst");
					this.Ondat_vystChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_adrhi_id", DbType="Int")]
		public System.Nullable<int> adrhi_id
		{
			get
			{
				return this._adrhi_id;
			}
			set
			{
				if ((this._adrhi_id != value))
				{
					// Once Jed_adrhi holds a value, adrhi_id can be changed only by assigning that
					// reference.
					if (this._Jed_adrhi.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onadrhi_idChanging(value);
					this.SendPropertyChanging();
					this._adrhi_id = value;
					this.SendPropertyChanged("adrhi_id");
					this.Onadrhi_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) allows 11 digits before the point and 4 after. The setter accepts any
		/// decimal, so the range matters only when the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena
		{
			get
			{
				return this._cena;
			}
			set
			{
				if ((this._cena != value))
				{
					this.OncenaChanging(value);
					this.SendPropertyChanging();
					this._cena = value;
					this.SendPropertyChanged("cena");
					this.OncenaChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(9,4) allows at most 5 digits before the point, so 99999.9999 is the largest
		/// value that fits.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_halvyrov", DbType="Decimal(9,4) NOT NULL")]
		public decimal halvyrov
		{
			get
			{
				return this._halvyrov;
			}
			set
			{
				if ((this._halvyrov != value))
				{
					this.OnhalvyrovChanging(value);
					this.SendPropertyChanging();
					this._halvyrov = value;
					this.SendPropertyChanged("halvyrov");
					this.OnhalvyrovChanged();
				}
			}
		}
		
		/// <summary>
		/// The NOT NULL DateTime columns get default(DateTime) on a new instance, which lies below
		/// the range of SQL datetime, so it has to be set before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_datt_vyt", DbType="DateTime NOT NULL")]
		public System.DateTime datt_vyt
		{
			get
			{
				return this._datt_vyt;
			}
			set
			{
				if ((this._datt_vyt != value))
				{
					this.Ondatt_vytChanging(value);
					this.SendPropertyChanging();
					this._datt_vyt = value;
					this.SendPropertyChanged("datt_vyt");
					this.Ondatt_vytChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_datt_upd", DbType="DateTime NOT NULL")]
		public System.DateTime datt_upd
		{
			get
			{
				return this._datt_upd;
			}
			set
			{
				if ((this._datt_upd != value))
				{
					this.Ondatt_updChanging(value);
					this.SendPropertyChanging();
					this._datt_upd = value;
					this.SendPropertyChanged("datt_upd");
					this.Ondatt_updChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_preno", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena_preno
		{
			get
			{
				return this._cena_preno;
			}
			set
			{
				if ((this._cena_preno != value))
				{
					this.Oncena_prenoChanging(value);
					this.SendPropertyChanging();
					this._cena_preno = value;
					this.SendPropertyChanged("cena_preno");
					this.Oncena_prenoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_rezia", DbType="Decimal(15,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_norma", DbType="Decimal(15,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_uhra", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena_uhra
		{
			get
			{
				return this._cena_uhra;
			}
			set
			{
				if ((this._cena_uhra != value))
				{
					this.Oncena_uhraChanging(value);
					this.SendPropertyChanging();
					this._cena_uhra = value;
					this.SendPropertyChanged("cena_uhra");
					this.Oncena_uhraChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_text_jed", DbType="Text NOT NULL", CanBeNull=false)]
		public string text_jed
		{
			get
			{
				return this._text_jed;
			}
			set
			{
				if ((this._text_jed != value))
				{
					this.Ontext_jedChanging(value);
					this.SendPropertyChanging();
					this._text_jed = value;
					this.SendPropertyChanged("text_jed");
					this.Ontext_jedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vyt_id", DbType="Int NOT NULL")]
		public int vyt_id
		{
			get
			{
				return this._vyt_id;
			}
			set
			{
				if ((this._vyt_id != value))
				{
					// Once Jed_uziv holds a value, vyt_id can be changed only by assigning that
					// reference.
					if (this._Jed_uziv.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onvyt_idChanging(value);
					this.SendPropertyChanging();
					this._vyt_id = value;
					this.SendPropertyChanged("vyt_id");
					this.Onvyt_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Fixed-length Char(30), padded with trailing spaces when read back, like cislo.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cislo_dod", DbType="Char(30) NOT NULL", CanBeNull=false)]
		public string cislo_dod
		{
			get
			{
				return this._cislo_dod;
			}
			set
			{
				if ((this._cislo_dod != value))
				{
					this.Oncislo_dodChanging(value);
					this.SendPropertyChanging();
					this._cislo_dod = value;
					this.SendPropertyChanged("cislo_dod");
					this.Oncislo_dodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_poc", DbType="Int NOT NULL")]
		public int strav_poc
		{
			get
			{
				return this._strav_poc;
			}
			set
			{
				if ((this._strav_poc != value))
				{
					this.Onstrav_pocChanging(value);
					this.SendPropertyChanging();
					this._strav_poc = value;
					this.SendPropertyChanged("strav_poc");
					this.Onstrav_pocChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many link to Jed_skljed rows whose doklad_id equals this doklad_id. The setter
		/// does not replace the field: Assign loads the given items into the existing set, keeping
		/// its attach and detach callbacks.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_skljed", Storage="_Jed_skljeds", ThisKey="doklad_id", OtherKey="doklad_id")]
		public EntitySet<Jed_skljed> Jed_skljeds
		{
			get
			{
				return this._Jed_skljeds;
			}
			set
			{
				this._Jed_skljeds.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_sklpol", Storage="_Jed_sklpols", ThisKey="doklad_id", OtherKey="doklad_id")]
		public EntitySet<Jed_sklpol> Jed_sklpols
		{
			get
			{
				return this._Jed_sklpols;
			}
			set
			{
				this._Jed_sklpols.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_sklstrav", Storage="_Jed_sklstravs", ThisKey="doklad_id", OtherKey="doklad_id")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_uhrady", Storage="_Jed_uhradies", ThisKey="doklad_id", OtherKey="doklad_id")]
		public EntitySet<Jed_uhrady> Jed_uhradies
		{
			get
			{
				return this._Jed_uhradies;
			}
			set
			{
				this._Jed_uhradies.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey=true marks this side as the one holding the key; adrhi_id here matches
		/// adrhi_id on Jed_adrhi.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhi_Jed_sklhl", Storage="_Jed_adrhi", ThisKey="adrhi_id", OtherKey="adrhi_id", IsForeignKey=true)]
		public Jed_adrhi Jed_adrhi
		{
			get
			{
				return this._Jed_adrhi.Entity;
			}
			set
			{
				Jed_adrhi previousValue = this._Jed_adrhi.Entity;
				// Runs when the parent changes, or when the reference was never loaded or
				// assigned. Assigning null to a fresh instance therefore still marks the reference
				// assigned, and from then on the adrhi_id setter throws.
				if (((previousValue != value) 
							|| (this._Jed_adrhi.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove, so a detach callback that sets this
						// reference back to null finds nothing to change.
						this._Jed_adrhi.Entity = null;
						previousValue.Jed_sklhls.Remove(this);
					}
					// Entity is set before Add, so a callback that assigns this same parent back
					// finds the reference already equal and the nested call stops there.
					this._Jed_adrhi.Entity = value;
					if ((value != null))
					{
						value.Jed_sklhls.Add(this);
						// The key is written to the field rather than through adrhi_id, whose
						// setter would throw now that the reference is assigned. Only the
						// Jed_adrhi change is announced, not adrhi_id.
						this._adrhi_id = value.adrhi_id;
					}
					else
					{
						this._adrhi_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_adrhi");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_sklhl", Storage="_Jed_adrhl", ThisKey="adr_id", OtherKey="adr_id", IsForeignKey=true)]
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
						this._Jed_adrhl.Entity = null;
						previousValue.Jed_sklhls.Remove(this);
					}
					this._Jed_adrhl.Entity = value;
					if ((value != null))
					{
						value.Jed_sklhls.Add(this);
						// The key is written to the field, bypassing the adr_id guard; only
						// Jed_adrhl is announced.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklhl", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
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
						previousValue.Jed_sklhls.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						value.Jed_sklhls.Add(this);
						this._druh_id = value.druh_id;
					}
					else
					{
						// druh_id is a plain int, so clearing the reference sets it to 0 rather
						// than to null.
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_sklhl1", Storage="_Jed_druhy1", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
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
						previousValue.Jed_sklhls1.Remove(this);
					}
					this._Jed_druhy1.Entity = value;
					if ((value != null))
					{
						value.Jed_sklhls1.Add(this);
						// This writes the same _druh_id as the Jed_druhy setter, so when both
						// references are assigned, the key holds the druh_id of whichever was set
						// last.
						this._druh_id = value.druh_id;
					}
					else
					{
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uziv_Jed_sklhl", Storage="_Jed_uziv", ThisKey="vyt_id", OtherKey="uziv_id", IsForeignKey=true)]
		public Jed_uziv Jed_uziv
		{
			get
			{
				return this._Jed_uziv.Entity;
			}
			set
			{
				Jed_uziv previousValue = this._Jed_uziv.Entity;
				if (((previousValue != value) 
							|| (this._Jed_uziv.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_uziv.Entity = null;
						previousValue.Jed_sklhls.Remove(this);
					}
					this._Jed_uziv.Entity = value;
					if ((value != null))
					{
						value.Jed_sklhls.Add(this);
						// The key comes from uziv_id on the parent: a Jed_uziv with uziv_id 7 sets
						// vyt_id to 7 without raising a vyt_id event.
						this._vyt_id = value.uziv_id;
					}
					else
					{
						// vyt_id is a plain int, so clearing the reference leaves 0.
						this._vyt_id = default(int);
					}
					this.SendPropertyChanged("Jed_uziv");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2", Justification="Code is generated by the LINQ to SQL code generator.")]
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber the call does nothing.
			if (PropertyChanging != null)
			{
				PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2", Justification="Code is generated by the LINQ to SQL code generator.")]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((PropertyChanged != null))
			{
				// A new argument object per call carries the name. Association setters pass the
				// reference name, so a listener sees Jed_druhy, not druh_id, when the key changes
				// that way.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Jed_skljed is added to Jed_skljeds. It raises PropertyChanging on this
		/// parent and then points the child at this row, and that setter copies doklad_id into the
		/// child.
		/// </summary>
		private void attach_Jed_skljeds(Jed_skljed entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = this;
		}
		
		/// <summary>
		/// Runs on removal; clearing the child's reference also resets its doklad_id to 0.
		/// </summary>
		private void detach_Jed_skljeds(Jed_skljed entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = null;
		}
		
		/// <summary>
		/// Same attach step for Jed_sklpol children.
		/// </summary>
		private void attach_Jed_sklpols(Jed_sklpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = this;
		}
		
		private void detach_Jed_sklpols(Jed_sklpol entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = null;
		}
		
		/// <summary>
		/// Same attach step for Jed_sklstrav children.
		/// </summary>
		private void attach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = this;
		}
		
		private void detach_Jed_sklstravs(Jed_sklstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = null;
		}
		
		/// <summary>
		/// Same attach step for Jed_uhrady children.
		/// </summary>
		private void attach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = this;
		}
		
		/// <summary>
		/// Removal clears the Jed_uhrady child's back-reference.
		/// </summary>
		private void detach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_sklhl = null;
		}
	}
}
#pragma warning restore 1591
