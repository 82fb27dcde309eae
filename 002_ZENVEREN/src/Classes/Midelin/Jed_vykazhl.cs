/*
 * Maps one row of dbo.Jed_vykazhl for LINQ to SQL and holds the Jed_vykazstrav rows that share its
 * vykhl_id. Every column setter follows one order: skip equal values, run the partial Changing
 * hook, raise PropertyChanging, store, raise PropertyChanged, then run the partial Changed hook. A
 * change tracker listening to this object depends on PropertyChanging firing before the field is
 * written. The child set's attach and detach callbacks raise PropertyChanging here and point each
 * added child back at this row, or each removed child at null.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_vykazhl")]
	public partial class Jed_vykazhl : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging event,
		/// so nothing is allocated per change. Listeners learn only that something on this object
		/// is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the identity key. It stays 0 on a new object until an insert copies
		/// back the value the database generated.
		/// </summary>
		private int _vykhl_id;
		
		private System.DateTime _dat_vyt;
		
		private string _mesiac;
		
		private System.DateTime _dat_vyst;
		
		private System.Nullable<int> _vyt_id;
		
		private string _vytvoril;
		
		private string _mena;
		
		/// <summary>
		/// This and the other decimal fields map to Decimal(13,4) columns, which hold at most 9
		/// digits before the point and 4 after it. The database rounds extra decimals, such as
		/// 1.23456 to 1.2346, and rejects values above 999999999.9999 on submit.
		/// </summary>
		private decimal _cena_poc;
		
		private decimal _cena_norma;
		
		private decimal _cena_rezia;
		
		private decimal _cena_uhrady;
		
		private decimal _cena_konc;
		
		private decimal _cena_popl;
		
		private decimal _cena_poplw;
		
		private decimal _cena_soc;
		
		private decimal _cena_zam;
		
		/// <summary>
		/// Created once in the constructor and never replaced, because the property setter only
		/// copies items into it.
		/// </summary>
		private EntitySet<Jed_vykazstrav> _Jed_vykazstravs;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// A call to a partial method that no part of this class implements is removed, so these
		/// hooks cost nothing unless defined elsewhere. Changing hooks get the new value while the
		/// field still holds the old one.
		/// </summary>
		partial void OnCreated();
		partial void Onvykhl_idChanging(int value);
		partial void Onvykhl_idChanged();
		partial void Ondat_vytChanging(System.DateTime value);
		partial void Ondat_vytChanged();
		partial void OnmesiacChanging(string value);
		partial void OnmesiacChanged();
		partial void Ondat_vystChanging(System.DateTime value);
		partial void Ondat_vystChanged();
		partial void Onvyt_idChanging(System.Nullable<int> value);
		partial void Onvyt_idChanged();
		partial void OnvytvorilChanging(string value);
		partial void OnvytvorilChanged();
		partial void OnmenaChanging(string value);
		partial void OnmenaChanged();
		partial void Oncena_pocChanging(decimal value);
		partial void Oncena_pocChanged();
		partial void Oncena_normaChanging(decimal value);
		partial void Oncena_normaChanged();
		partial void Oncena_reziaChanging(decimal value);
		partial void Oncena_reziaChanged();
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
		#endregion
		
		public Jed_vykazhl()
		{
			// Passing attach and detach here keeps each child's back-reference in step whenever
			// items are added to or removed from the set.
			this._Jed_vykazstravs = new EntitySet<Jed_vykazstrav>(new Action<Jed_vykazstrav>(this.attach_Jed_vykazstravs), new Action<Jed_vykazstrav>(this.detach_Jed_vykazstravs));
			OnCreated();
		}
		
		/// <summary>
		/// UpdateCheck.Never on every column keeps them all out of optimistic concurrency checks,
		/// so an update is not rejected if the row changed in the database meanwhile. IsDbGenerated
		/// and AutoSync.OnInsert let the database assign this key and copy it back after insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vykhl_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int vykhl_id
		{
			get
			{
				return this._vykhl_id;
			}
			set
			{
				// Equal values return at once, so assigning the current value raises no events and
				// does not mark the object modified.
				if ((this._vykhl_id != value))
				{
					this.Onvykhl_idChanging(value);
					// Raised before the write so a change tracker can still capture the original
					// value; raising it afterwards would lose that value.
					this.SendPropertyChanging();
					this._vykhl_id = value;
					// PropertyChanged names the property, unlike PropertyChanging, so bound
					// listeners can refresh just this one.
					this.SendPropertyChanged("vykhl_id");
					this.Onvykhl_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_vyt", DbType="DateTime NOT NULL")]
		public System.DateTime dat_vyt
		{
			get
			{
				return this._dat_vyt;
			}
			set
			{
				if ((this._dat_vyt != value))
				{
					this.Ondat_vytChanging(value);
					this.SendPropertyChanging();
					this._dat_vyt = value;
					this.SendPropertyChanged("dat_vyt");
					this.Ondat_vytChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(20) is fixed width in SQL Server, so text read back is padded with trailing spaces
		/// to 20 characters. The exact != in the setter treats "ab" and its padded form as
		/// different.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mesiac", DbType="Char(20) NOT NULL", CanBeNull=false)]
		public string mesiac
		{
			get
			{
				return this._mesiac;
			}
			set
			{
				if ((this._mesiac != value))
				{
					this.OnmesiacChanging(value);
					this.SendPropertyChanging();
					this._mesiac = value;
					this.SendPropertyChanged("mesiac");
					this.OnmesiacChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vyt_id", DbType="Int")]
		public System.Nullable<int> vyt_id
		{
			get
			{
				return this._vyt_id;
			}
			set
			{
				// For Nullable<int>, != is true when exactly one side is null or the numbers
				// differ (null vs 5, 3 vs 5), and false for null vs null.
				if ((this._vyt_id != value))
				{
					this.Onvyt_idChanging(value);
					this.SendPropertyChanging();
					this._vyt_id = value;
					this.SendPropertyChanged("vyt_id");
					this.Onvyt_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vytvoril", DbType="Char(30) NOT NULL", CanBeNull=false)]
		public string vytvoril
		{
			get
			{
				return this._vytvoril;
			}
			set
			{
				if ((this._vytvoril != value))
				{
					this.OnvytvorilChanging(value);
					this.SendPropertyChanging();
					this._vytvoril = value;
					this.SendPropertyChanged("vytvoril");
					this.OnvytvorilChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(4) NOT NULL: a longer value or a null fails when the row is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mena", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string mena
		{
			get
			{
				return this._mena;
			}
			set
			{
				if ((this._mena != value))
				{
					this.OnmenaChanging(value);
					this.SendPropertyChanging();
					this._mena = value;
					this.SendPropertyChanged("mena");
					this.OnmenaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_poc", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_norma", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_rezia", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_uhrady", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_konc", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_popl", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_poplw", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_soc", DbType="Decimal(13,4) NOT NULL")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_zam", DbType="Decimal(13,4) NOT NULL")]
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
		/// Links the children whose vykhl_id equals this row's vykhl_id. There is no IsForeignKey
		/// here, so the key column lives on Jed_vykazstrav.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazhl_Jed_vykazstrav", Storage="_Jed_vykazstravs", ThisKey="vykhl_id", OtherKey="vykhl_id")]
		public EntitySet<Jed_vykazstrav> Jed_vykazstravs
		{
			get
			{
				return this._Jed_vykazstravs;
			}
			set
			{
				// Assign fills the existing set instead of replacing the field, so the set built
				// in the constructor, with its callbacks, stays in place.
				this._Jed_vykazstravs.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Does nothing when no handler is attached. It is protected virtual, so a subclass can
		/// intercept it.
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
		/// Called by the set when a child is added. PropertyChanging first marks this parent as
		/// changing, then the child's Jed_vykazhl is pointed here.
		/// </summary>
		private void attach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_vykazhl = this;
		}
		
		/// <summary>
		/// The reverse of attach: the child's reference is cleared to null.
		/// </summary>
		private void detach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_vykazhl = null;
		}
	}
}
