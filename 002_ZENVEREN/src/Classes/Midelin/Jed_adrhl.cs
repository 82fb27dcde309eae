/*
 * Maps one row of dbo.Jed_adrhl for LINQ to SQL as the parent side of four one-to-many links. Its
 * identity key adr_id is matched against adr_id in Jed_adrad, Jed_adrhi and Jed_sklhl rows, and
 * against adrf_id in Jed_vykazstrav rows. Column setters ignore equal values and raise
 * PropertyChanging and then PropertyChanged for change tracking. Each child collection is an
 * EntitySet whose add and remove handlers set or clear the child's Jed_adrhl reference, so an edit
 * on either side keeps both sides in step.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_adrhl")]
	public class Jed_adrhl : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One arguments object with an empty name serves every PropertyChanging raise, so
		/// listeners learn that something will change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _adr_id;
		
		private string _firma;
		
		private string _ico;
		
		private string _dic;
		
		private string _icdph;
		
		private string _zastupca;

		/// <summary>
		/// Each child set is created in the constructor, so none of them is ever null.
		/// </summary>
		private EntitySet<Jed_adrad> _Jed_adrads;
		
		private EntitySet<Jed_adrhi> _Jed_adrhis;
		
		private EntitySet<Jed_sklhl> _Jed_sklhls;
		
		private EntitySet<Jed_vykazstrav> _Jed_vykazstravs;
		
		public Jed_adrhl()
		{
			this._Jed_adrads = new EntitySet<Jed_adrad>(new Action<Jed_adrad>(this.attach_Jed_adrads), new Action<Jed_adrad>(this.detach_Jed_adrads));
			// For Jed_adrhi rows, attach_Jed_adrhis and Jed_adrhi.Jed_adrhl call each other. That
			// setter stores the parent before adding itself to this set, which ends the exchange
			// after one round.
			this._Jed_adrhis = new EntitySet<Jed_adrhi>(new Action<Jed_adrhi>(this.attach_Jed_adrhis), new Action<Jed_adrhi>(this.detach_Jed_adrhis));
			this._Jed_sklhls = new EntitySet<Jed_sklhl>(new Action<Jed_sklhl>(this.attach_Jed_sklhls), new Action<Jed_sklhl>(this.detach_Jed_sklhls));
			this._Jed_vykazstravs = new EntitySet<Jed_vykazstrav>(new Action<Jed_vykazstrav>(this.attach_Jed_vykazstravs), new Action<Jed_vykazstrav>(this.detach_Jed_vykazstravs));
		}
		
		/// <summary>
		/// This identity key is generated by the database and read back after insert. A Jed_adrhi
		/// attached before this row is inserted copies the unsaved value 0 into its adr_id.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adr_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int adr_id
		{
			get
			{
				return this._adr_id;
			}
			set
			{
				// An equal key returns without raising either event.
				if ((this._adr_id != value))
				{
					this.SendPropertyChanging();
					this._adr_id = value;
					this.SendPropertyChanged("adr_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_firma", DbType="Char(80) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string firma
		{
			get
			{
				return this._firma;
			}
			set
			{
				if ((this._firma != value))
				{
					this.SendPropertyChanging();
					this._firma = value;
					this.SendPropertyChanged("firma");
				}
			}
		}
		
		/// <summary>
		/// A Char(8) column is fixed width, so shorter values are stored with trailing spaces and
		/// read back padded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ico", DbType="Char(8) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ico
		{
			get
			{
				return this._ico;
			}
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
			get
			{
				return this._dic;
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_icdph", DbType="Char(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string icdph
		{
			get
			{
				return this._icdph;
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zastupca", DbType="Char(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string zastupca
		{
			get
			{
				return this._zastupca;
			}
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_adrad", Storage="_Jed_adrads", ThisKey="adr_id", OtherKey="adr_id")]
		public EntitySet<Jed_adrad> Jed_adrads
		{
			get
			{
				return this._Jed_adrads;
			}
			set
			{
				this._Jed_adrads.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_adrhi", Storage="_Jed_adrhis", ThisKey="adr_id", OtherKey="adr_id")]
		public EntitySet<Jed_adrhi> Jed_adrhis
		{
			get
			{
				return this._Jed_adrhis;
			}
			set
			{
				this._Jed_adrhis.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_sklhl", Storage="_Jed_sklhls", ThisKey="adr_id", OtherKey="adr_id")]
		public EntitySet<Jed_sklhl> Jed_sklhls
		{
			get
			{
				return this._Jed_sklhls;
			}
			set
			{
				this._Jed_sklhls.Assign(value);
			}
		}
		
		/// <summary>
		/// This link matches Jed_vykazstrav.adrf_id rather than a column named adr_id, so that
		/// column holds this row's key in those rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_adrhl_Jed_vykazstrav", Storage="_Jed_vykazstravs", ThisKey="adr_id", OtherKey="adrf_id")]
		public EntitySet<Jed_vykazstrav> Jed_vykazstravs
		{
			get
			{
				return this._Jed_vykazstravs;
			}
			set
			{
				// Assign fills the existing set from the given rows instead of replacing the
				// field, so the handlers stay attached.
				this._Jed_vykazstravs.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each attach handler raises PropertyChanging on this parent and then points the added
        /// child at this row through the child's Jed_adrhl property.
        /// </summary>
        private void attach_Jed_adrads(Jed_adrad entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = this;
        }
        /// <summary>
        /// Each detach handler clears the child's Jed_adrhl reference. For a Jed_adrhi row, that
        /// also sets its adr_id to null.
        /// </summary>
        private void detach_Jed_adrads(Jed_adrad entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = null;
        }
        /// <summary>
        /// A Jed_adrhi row reached this way already stores this parent, so its setter takes no
        /// further action.
        /// </summary>
        private void attach_Jed_adrhis(Jed_adrhi entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = this;
        }
        private void detach_Jed_adrhis(Jed_adrhi entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = null;
        }
        private void attach_Jed_sklhls(Jed_sklhl entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = this;
        }
        private void detach_Jed_sklhls(Jed_sklhl entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = null;
        }
        /// <summary>
        /// Jed_vykazstrav rows are joined by adrf_id, but the handler still sets the same Jed_adrhl
        /// reference as the others.
        /// </summary>
        private void attach_Jed_vykazstravs(Jed_vykazstrav entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = this;
        }
        private void detach_Jed_vykazstravs(Jed_vykazstrav entity)
        {
            this.SendPropertyChanging();
            entity.Jed_adrhl = null;
        }

		/// <summary>
		/// With no subscriber, the call does nothing. The method is virtual, so a subclass may
		/// change it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Sends the named property with a new arguments object on every call.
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
