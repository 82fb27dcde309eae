/*
 * Maps one row of the dbo.Jed_vykazstrav table to an object for LINQ to SQL. Each column sits in a
 * private field behind a property. A setter skips equal values; otherwise it runs the partial
 * Changing hook, raises PropertyChanging, stores the value, raises PropertyChanged and runs the
 * Changed hook. Five EntityRef fields hold parent rows reached through the keys vykhl_id,
 * strav_id, adrf_id and vykskup_id. Their association setters keep the parent's child collection
 * and the key field in step. A key setter throws once its matching parent reference is loaded or
 * assigned, so from then on the key moves only by assigning the parent.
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_vykazstrav")]
	public partial class Jed_vykazstrav : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance is shared by every PropertyChanging raise in the class. Its empty property
		/// name tells listeners only that this object is about to change, not which member.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key field. It stays 0 on a new object until the database assigns the identity
		/// value on insert.
		/// </summary>
		private int _vykstr_id;
		
		private int _vykhl_id;
		
		private System.Nullable<int> _strav_id;
		
		private System.Nullable<int> _adrf_id;
		
		private string _meno;
		
		private string _cislo;
		
		private int _vykskup_id;
		
		private System.Nullable<int> _skup_id;
		
		private decimal _cena_poc;
		
		private decimal _cena_norma;
		
		private decimal _cena_rezia;
		
		private System.Nullable<System.DateTime> _dat_uhrady;
		
		private decimal _cena_uhrady;
		
		private decimal _cena_konc;
		
		private decimal _cena_popl;
		
		private decimal _cena_poplw;
		
		private decimal _cena_soc;
		
		private decimal _cena_zam;
		
		private string _rodc;
		
		private string _adresa;
		
		/// <summary>
		/// Each EntityRef holds a parent that is either loaded lazily or assigned in code. The
		/// default value has neither, and that state is what the key setters and association
		/// setters test through HasLoadedOrAssignedValue.
		/// </summary>
		private EntityRef<Jed_adrhl> _Jed_adrhl;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
		private EntityRef<Jed_vykazhl> _Jed_vykazhl;
		
		private EntityRef<Jed_vykazskup> _Jed_vykazskup;
		
		/// <summary>
		/// A second reference into the same parent table over the same vykskup_id key. It is paired
		/// with the parent's Jed_vykazstravs1 collection instead of Jed_vykazstravs.
		/// </summary>
		private EntityRef<Jed_vykazskup> _Jed_vykazskup1;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks. When no other part of the class implements one, the language drops its calls.
    /// Changing hooks receive the new value before the field is written; Changed hooks run after
    /// PropertyChanged.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void Onvykstr_idChanging(int value);
    partial void Onvykstr_idChanged();
    partial void Onvykhl_idChanging(int value);
    partial void Onvykhl_idChanged();
    partial void Onstrav_idChanging(System.Nullable<int> value);
    partial void Onstrav_idChanged();
    partial void Onadrf_idChanging(System.Nullable<int> value);
    partial void Onadrf_idChanged();
    partial void OnmenoChanging(string value);
    partial void OnmenoChanged();
    partial void OncisloChanging(string value);
    partial void OncisloChanged();
    partial void Onvykskup_idChanging(int value);
    partial void Onvykskup_idChanged();
    partial void Onskup_idChanging(System.Nullable<int> value);
    partial void Onskup_idChanged();
    partial void Oncena_pocChanging(decimal value);
    partial void Oncena_pocChanged();
    partial void Oncena_normaChanging(decimal value);
    partial void Oncena_normaChanged();
    partial void Oncena_reziaChanging(decimal value);
    partial void Oncena_reziaChanged();
    partial void Ondat_uhradyChanging(System.Nullable<System.DateTime> value);
    partial void Ondat_uhradyChanged();
    partial void Oncena_uhradyChanging(decimal value);
    partial void Oncena_uhradyChanged();
    partial void Oncena_koncChanging(decimal value);
    partial void Oncena_koncChanged();
    partial void Oncena_poplChanging(decimal value);
    partial void Oncena_poplChanged();
    partial void Oncena_poplwChanging(decimal value);
    partial void Oncena_poplwChanged();
    partial void Oncena_socChanging(decimal value);
    partial void Oncena_socChanged();
    partial void Oncena_zamChanging(decimal value);
    partial void Oncena_zamChanged();
    partial void OnrodcChanging(string value);
    partial void OnrodcChanged();
    partial void OnadresaChanging(string value);
    partial void OnadresaChanged();
    #endregion
		
		/// <summary>
		/// Starts every parent reference empty and then calls OnCreated, so a hook implementation
		/// sees the references in that state.
		/// </summary>
		public Jed_vykazstrav()
		{
			this._Jed_adrhl = default(EntityRef<Jed_adrhl>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			this._Jed_vykazhl = default(EntityRef<Jed_vykazhl>);
			this._Jed_vykazskup = default(EntityRef<Jed_vykazskup>);
			this._Jed_vykazskup1 = default(EntityRef<Jed_vykazskup>);
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the database supplies this value and it is
		/// read back into the property after the row is inserted. UpdateCheck.Never, used on every
		/// column here, keeps the column out of optimistic concurrency checks on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vykstr_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int vykstr_id
		{
			get
			{
				return this._vykstr_id;
			}
			set
			{
				// Equality guard. Setting 5 when the field already holds 5 raises nothing.
				// Changing 5 to 7 runs Onvykstr_idChanging(7), PropertyChanging, the store,
				// PropertyChanged("vykstr_id") and Onvykstr_idChanged, in that order.
				if ((this._vykstr_id != value))
				{
					this.Onvykstr_idChanging(value);
					this.SendPropertyChanging();
					this._vykstr_id = value;
					this.SendPropertyChanged("vykstr_id");
					this.Onvykstr_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vykhl_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int vykhl_id
		{
			get
			{
				return this._vykhl_id;
			}
			set
			{
				if ((this._vykhl_id != value))
				{
					// Once Jed_vykazhl has been loaded or assigned, editing the raw key throws
					// ForeignKeyReferenceAlreadyHasValueException; assign Jed_vykazhl instead,
					// which writes this field itself. Before that, the key can be set freely.
					if (this._Jed_vykazhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onvykhl_idChanging(value);
					this.SendPropertyChanging();
					this._vykhl_id = value;
					this.SendPropertyChanged("vykhl_id");
					this.Onvykhl_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> strav_id
		{
			get
			{
				return this._strav_id;
			}
			set
			{
				// Nullable comparison: null against 3 counts as unequal and null against null as
				// equal, so clearing a key that is already null does nothing.
				if ((this._strav_id != value))
				{
					// Same rule as vykhl_id, guarded here by the Jed_stravnici reference.
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onstrav_idChanging(value);
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
					this.Onstrav_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adrf_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> adrf_id
		{
			get
			{
				return this._adrf_id;
			}
			set
			{
				if ((this._adrf_id != value))
				{
					// Guarded by Jed_adrhl. The key here is adrf_id, and it is matched against
					// adr_id on the parent.
					if (this._Jed_adrhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onadrf_idChanging(value);
					this.SendPropertyChanging();
					this._adrf_id = value;
					this.SendPropertyChanged("adrf_id");
					this.Onadrf_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(70) is a fixed-width column, so values read back are padded with trailing spaces.
		/// String != is an ordinal comparison, so writing the unpadded text "Jan" over a stored
		/// "Jan" followed by padding counts as a change and raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_meno", DbType="Char(70) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string meno
		{
			get
			{
				return this._meno;
			}
			set
			{
				if ((this._meno != value))
				{
					this.OnmenoChanging(value);
					this.SendPropertyChanging();
					this._meno = value;
					this.SendPropertyChanged("meno");
					this.OnmenoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cislo", DbType="Char(13) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vykskup_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int vykskup_id
		{
			get
			{
				return this._vykskup_id;
			}
			set
			{
				if ((this._vykskup_id != value))
				{
					// Guarded by the Jed_vykazskup reference, following the same rule as vykhl_id.
					if (this._Jed_vykazskup.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onvykskup_idChanging(value);
					this.SendPropertyChanging();
					this._vykskup_id = value;
					this.SendPropertyChanged("vykskup_id");
					this.Onvykskup_idChanged();
				}
			}
		}
		
		/// <summary>
		/// A plain nullable column with no association on this class, so no reference check guards
		/// it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skup_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> skup_id
		{
			get
			{
				return this._skup_id;
			}
			set
			{
				if ((this._skup_id != value))
				{
					this.Onskup_idChanging(value);
					this.SendPropertyChanging();
					this._skup_id = value;
					this.SendPropertyChanged("skup_id");
					this.Onskup_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(13,4) allows at most 9 digits before the point and 4 after, for example
		/// 123456789.1234. The decimal property can hold values the column cannot store as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_poc", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_poc
		{
			get
			{
				return this._cena_poc;
			}
			set
			{
				if ((this._cena_poc != value))
				{
					this.Oncena_pocChanging(value);
					this.SendPropertyChanging();
					this._cena_poc = value;
					this.SendPropertyChanged("cena_poc");
					this.Oncena_pocChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_norma", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_rezia", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
		
		/// <summary>
		/// The one nullable date column. The cena_ amounts are NOT NULL and start at 0 on a new
		/// object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_uhrady", DbType="DateTime", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.DateTime> dat_uhrady
		{
			get
			{
				return this._dat_uhrady;
			}
			set
			{
				if ((this._dat_uhrady != value))
				{
					this.Ondat_uhradyChanging(value);
					this.SendPropertyChanging();
					this._dat_uhrady = value;
					this.SendPropertyChanged("dat_uhrady");
					this.Ondat_uhradyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_uhrady", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_uhrady
		{
			get
			{
				return this._cena_uhrady;
			}
			set
			{
				if ((this._cena_uhrady != value))
				{
					this.Oncena_uhradyChanging(value);
					this.SendPropertyChanging();
					this._cena_uhrady = value;
					this.SendPropertyChanged("cena_uhrady");
					this.Oncena_uhradyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_konc", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_konc
		{
			get
			{
				return this._cena_konc;
			}
			set
			{
				if ((this._cena_konc != value))
				{
					this.Oncena_koncChanging(value);
					this.SendPropertyChanging();
					this._cena_konc = value;
					this.SendPropertyChanged("cena_konc");
					this.Oncena_koncChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_popl", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_popl
		{
			get
			{
				return this._cena_popl;
			}
			set
			{
				if ((this._cena_popl != value))
				{
					this.Oncena_poplChanging(value);
					this.SendPropertyChanging();
					this._cena_popl = value;
					this.SendPropertyChanged("cena_popl");
					this.Oncena_poplChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_poplw", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_poplw
		{
			get
			{
				return this._cena_poplw;
			}
			set
			{
				if ((this._cena_poplw != value))
				{
					this.Oncena_poplwChanging(value);
					this.SendPropertyChanging();
					this._cena_poplw = value;
					this.SendPropertyChanged("cena_poplw");
					this.Oncena_poplwChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_soc", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_soc
		{
			get
			{
				return this._cena_soc;
			}
			set
			{
				if ((this._cena_soc != value))
				{
					this.Oncena_socChanging(value);
					this.SendPropertyChanging();
					this._cena_soc = value;
					this.SendPropertyChanged("cena_soc");
					this.Oncena_socChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena_zam", DbType="Decimal(13,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cena_zam
		{
			get
			{
				return this._cena_zam;
			}
			set
			{
				if ((this._cena_zam != value))
				{
					this.Oncena_zamChanging(value);
					this.SendPropertyChanging();
					this._cena_zam = value;
					this.SendPropertyChanged("cena_zam");
					this.Oncena_zamChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike the Char columns, VarChar(14) is not padded to full width when read back.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rodc", DbType="VarChar(14) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string rodc
		{
			get
			{
				return this._rodc;
			}
			set
			{
				if ((this._rodc != value))
				{
					this.OnrodcChanging(value);
					this.SendPropertyChanging();
					this._rodc = value;
					this.SendPropertyChanged("rodc");
					this.OnrodcChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adresa", DbType="VarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string adresa
		{
			get
			{
				return this._adresa;
			}
			set
			{
				if ((this._adresa != value))
				{
					this.OnadresaChanging(value);
					this.SendPropertyChanging();
					this._adresa = value;
					this.SendPropertyChanged("adresa");
					this.OnadresaChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey adrf_id on this row matches OtherKey adr_id on Jed_adrhl. IsForeignKey marks
		/// this class as the child side.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_vykazstrav", Storage="_Jed_adrhl", ThisKey="adrf_id", OtherKey="adr_id", IsForeignKey=true)]
		public Jed_adrhl Jed_adrhl
		{
			get
			{
				return this._Jed_adrhl.Entity;
			}
			set
			{
				// Reading Entity may trigger a deferred load of the parent if the reference has
				// not been loaded yet.
				Jed_adrhl previousValue = this._Jed_adrhl.Entity;
				// Proceeds when the parent differs, or when nothing has been loaded or assigned
				// yet. That way even a first assignment of null is recorded as an assigned value.
				if (((previousValue != value) 
							|| (this._Jed_adrhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove. If the collection's detach handler sets
						// this property back to null, the re-entered setter finds previousValue
						// null with an assigned value and returns without looping.
						this._Jed_adrhl.Entity = null;
						previousValue.Jed_vykazstravs.Remove(this);
					}
					this._Jed_adrhl.Entity = value;
					if ((value != null))
					{
						// Add runs after Entity already equals value. A handler that assigns this
						// property to the same parent again therefore meets the guard and does
						// nothing.
						value.Jed_vykazstravs.Add(this);
						// Writes the backing field directly, bypassing the adrf_id setter, so no
						// adrf_id events or hooks run and its exception check is skipped. For
						// example, assigning a parent whose adr_id is 12 makes adrf_id 12, and
						// only the Jed_adrhl change events are raised.
						this._adrf_id = value.adr_id;
					}
					else
					{
						// Detaching the parent clears the nullable key to null.
						this._adrf_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_adrhl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_vykazstrav", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_vykazstravs.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_vykazstravs.Add(this);
						// Same sequence as Jed_adrhl. Here the key is copied from the parent's
						// strav_id.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazhl_Jed_vykazstrav", Storage="_Jed_vykazhl", ThisKey="vykhl_id", OtherKey="vykhl_id", IsForeignKey=true)]
		public Jed_vykazhl Jed_vykazhl
		{
			get
			{
				return this._Jed_vykazhl.Entity;
			}
			set
			{
				Jed_vykazhl previousValue = this._Jed_vykazhl.Entity;
				if (((previousValue != value) 
							|| (this._Jed_vykazhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_vykazhl.Entity = null;
						previousValue.Jed_vykazstravs.Remove(this);
					}
					this._Jed_vykazhl.Entity = value;
					if ((value != null))
					{
						value.Jed_vykazstravs.Add(this);
						this._vykhl_id = value.vykhl_id;
					}
					else
					{
						// The key is a non-nullable int, so clearing Jed_vykazhl leaves vykhl_id
						// at 0 rather than null.
						this._vykhl_id = default(int);
					}
					this.SendPropertyChanged("Jed_vykazhl");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazskup_Jed_vykazstrav", Storage="_Jed_vykazskup", ThisKey="vykskup_id", OtherKey="vykskup_id", IsForeignKey=true)]
		public Jed_vykazskup Jed_vykazskup
		{
			get
			{
				return this._Jed_vykazskup.Entity;
			}
			set
			{
				Jed_vykazskup previousValue = this._Jed_vykazskup.Entity;
				if (((previousValue != value) 
							|| (this._Jed_vykazskup.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_vykazskup.Entity = null;
						previousValue.Jed_vykazstravs.Remove(this);
					}
					this._Jed_vykazskup.Entity = value;
					if ((value != null))
					{
						value.Jed_vykazstravs.Add(this);
						this._vykskup_id = value.vykskup_id;
					}
					else
					{
						// As with vykhl_id, clearing the parent leaves vykskup_id at 0.
						this._vykskup_id = default(int);
					}
					this.SendPropertyChanged("Jed_vykazskup");
				}
			}
		}
		
		/// <summary>
		/// Shares vykskup_id with Jed_vykazskup. Assigning either reference overwrites the same key
		/// field, so the last assignment decides its value.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazskup_Jed_vykazstrav1", Storage="_Jed_vykazskup1", ThisKey="vykskup_id", OtherKey="vykskup_id", IsForeignKey=true)]
		public Jed_vykazskup Jed_vykazskup1
		{
			get
			{
				return this._Jed_vykazskup1.Entity;
			}
			set
			{
				Jed_vykazskup previousValue = this._Jed_vykazskup1.Entity;
				if (((previousValue != value) 
							|| (this._Jed_vykazskup1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_vykazskup1.Entity = null;
						// Works on the parent's Jed_vykazstravs1 collection, keeping this
						// association separate from the one under Jed_vykazskup.
						previousValue.Jed_vykazstravs1.Remove(this);
					}
					this._Jed_vykazskup1.Entity = value;
					if ((value != null))
					{
						value.Jed_vykazstravs1.Add(this);
						this._vykskup_id = value.vykskup_id;
					}
					else
					{
						this._vykskup_id = default(int);
					}
					this.SendPropertyChanged("Jed_vykazskup1");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every stored change. A tracking DataContext listens to PropertyChanging to
		/// keep the original values before the first edit, so this call must come before the field
		/// write.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds fresh event args carrying the property name. With no subscribers, nothing
		/// happens.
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
