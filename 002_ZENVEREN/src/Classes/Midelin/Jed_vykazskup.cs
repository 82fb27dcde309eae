/*
 * Maps one row of dbo.Jed_vykazskup for LINQ to SQL. It has two sets of Jed_vykazstrav children,
 * both joined on vykskup_id, and one Jed_skupiny reference through skup_id. Scalar setters use the
 * skip-equal, Changing, store, Changed order. skup_id also refuses to change once the reference is
 * loaded or assigned, which keeps the key and the reference from disagreeing. Setting Jed_skupiny
 * moves this row between parents' Jed_vykazskups collections and copies the parent's skup_id into
 * the key field.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_vykazskup")]
	public partial class Jed_vykazskup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _vykskup_id;
		
		/// <summary>
		/// A plain NOT NULL int with no association declared in this class, so nothing here fills
		/// it. It stays 0 unless set.
		/// </summary>
		private int _vykhl_id;
		
		private System.Nullable<int> _skup_id;
		
		private string _skup_text;
		
		private int _skup_typ;
		
		private int _skup_sys;
		
		private EntitySet<Jed_vykazstrav> _Jed_vykazstravs;
		
		private EntitySet<Jed_vykazstrav> _Jed_vykazstravs1;
		
		private EntityRef<Jed_skupiny> _Jed_skupiny;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onvykskup_idChanging(int value);
		partial void Onvykskup_idChanged();
		partial void Onvykhl_idChanging(int value);
		partial void Onvykhl_idChanged();
		partial void Onskup_idChanging(System.Nullable<int> value);
		partial void Onskup_idChanged();
		partial void Onskup_textChanging(string value);
		partial void Onskup_textChanged();
		partial void Onskup_typChanging(int value);
		partial void Onskup_typChanged();
		partial void Onskup_sysChanging(int value);
		partial void Onskup_sysChanged();
		#endregion
		
		public Jed_vykazskup()
		{
			// Both sets join on vykskup_id, but their callbacks set different back-references on
			// the child, Jed_vykazskup and Jed_vykazskup1.
			this._Jed_vykazstravs = new EntitySet<Jed_vykazstrav>(new Action<Jed_vykazstrav>(this.attach_Jed_vykazstravs), new Action<Jed_vykazstrav>(this.detach_Jed_vykazstravs));
			this._Jed_vykazstravs1 = new EntitySet<Jed_vykazstrav>(new Action<Jed_vykazstrav>(this.attach_Jed_vykazstravs1), new Action<Jed_vykazstrav>(this.detach_Jed_vykazstravs1));
			// A default EntityRef has no loaded or assigned value, so skup_id can be set freely
			// until the reference is loaded or assigned.
			this._Jed_skupiny = default(EntityRef<Jed_skupiny>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vykskup_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.Onvykskup_idChanging(value);
					this.SendPropertyChanging();
					this._vykskup_id = value;
					this.SendPropertyChanged("vykskup_id");
					this.Onvykskup_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_vykhl_id", DbType="Int NOT NULL")]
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
					this.Onvykhl_idChanging(value);
					this.SendPropertyChanging();
					this._vykhl_id = value;
					this.SendPropertyChanged("vykhl_id");
					this.Onvykhl_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_id", DbType="Int")]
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
					// Once the reference holds a value, changing the raw key would let it point at
					// a different parent than skup_id, so this throws. Change Jed_skupiny instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_skup_text", DbType="Char(30) NOT NULL", CanBeNull=false)]
		public string skup_text
		{
			get
			{
				return this._skup_text;
			}
			set
			{
				if ((this._skup_text != value))
				{
					this.Onskup_textChanging(value);
					this.SendPropertyChanging();
					this._skup_text = value;
					this.SendPropertyChanged("skup_text");
					this.Onskup_textChanged();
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
					this.Onskup_typChanging(value);
					this.SendPropertyChanging();
					this._skup_typ = value;
					this.SendPropertyChanged("skup_typ");
					this.Onskup_typChanged();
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
					this.Onskup_sysChanging(value);
					this.SendPropertyChanging();
					this._skup_sys = value;
					this.SendPropertyChanged("skup_sys");
					this.Onskup_sysChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazskup_Jed_vykazstrav", Storage="_Jed_vykazstravs", ThisKey="vykskup_id", OtherKey="vykskup_id")]
		public EntitySet<Jed_vykazstrav> Jed_vykazstravs
		{
			get
			{
				return this._Jed_vykazstravs;
			}
			set
			{
				this._Jed_vykazstravs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_vykazskup_Jed_vykazstrav1", Storage="_Jed_vykazstravs1", ThisKey="vykskup_id", OtherKey="vykskup_id")]
		public EntitySet<Jed_vykazstrav> Jed_vykazstravs1
		{
			get
			{
				return this._Jed_vykazstravs1;
			}
			set
			{
				this._Jed_vykazstravs1.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_vykazskup", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				// Runs on a real change, and also when nothing is loaded or assigned yet, so
				// assigning null to a fresh object still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove so that a call back into this setter with null
						// finds the entity already null and the check fails, which ends the
						// recursion.
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_vykazskups.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_vykazskups.Add(this);
						// Writes the field, not skup_id, because that setter would now throw. For
						// example, a parent with skup_id 7 sets _skup_id to 7 with no skup_id
						// event.
						this._skup_id = value.skup_id;
					}
					else
					{
						this._skup_id = default(Nullable<int>);
					}
					// Only the Jed_skupiny event is raised, though skup_id may have changed too.
					this.SendPropertyChanged("Jed_skupiny");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
		
		private void attach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			// Marks this row as changing, then points the child's Jed_vykazskup here.
			this.SendPropertyChanging();
			entity.Jed_vykazskup = this;
		}
		
		private void detach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_vykazskup = null;
		}
		
		private void attach_Jed_vykazstravs1(Jed_vykazstrav entity)
		{
			// Same as attach_Jed_vykazstravs, but for the second association, through the child's
			// Jed_vykazskup1.
			this.SendPropertyChanging();
			entity.Jed_vykazskup1 = this;
		}
		
		private void detach_Jed_vykazstravs1(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_vykazskup1 = null;
		}
	}
}
