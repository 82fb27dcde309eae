/*
 * Maps one row of dbo.Jed_receptsuroviny for LINQ to SQL: a database-generated surov_id, three
 * fixed-width text columns and an optional recept_id. Two child sets, Jed_receptpotravs and
 * Jed_receptsurovkarts, hold rows whose surov_id matches this one. The constructor wires each set
 * to attach and detach callbacks that point the child's Jed_receptsuroviny at this row or clear
 * it. Each column setter does nothing when the value is unchanged and otherwise runs the Changing
 * hook, PropertyChanging, the store, PropertyChanged and the Changed hook, in that order.
 */
namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptsuroviny")]
	public partial class Jed_receptsuroviny : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging call; the empty name tells listeners only that some
		/// property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _surov_id;
		
		private string _surov_kod;
		
		private string _nazov;
		
		/// <summary>
		/// Nullable column with no object reference in this class, so its setter has no reference
		/// check and can change it freely.
		/// </summary>
		private System.Nullable<int> _recept_id;
		
		private string _mj;
		
		/// <summary>
		/// Created once in the constructor; the collection properties return these same objects for
		/// the row's whole life, because their setters only Assign contents.
		/// </summary>
		private EntitySet<Jed_receptpotrav> _Jed_receptpotravs;
		
		private EntitySet<Jed_receptsurovkart> _Jed_receptsurovkarts;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onsurov_idChanging(int value);
		partial void Onsurov_idChanged();
		partial void Onsurov_kodChanging(string value);
		partial void Onsurov_kodChanged();
		partial void OnnazovChanging(string value);
		partial void OnnazovChanged();
		partial void Onrecept_idChanging(System.Nullable<int> value);
		partial void Onrecept_idChanged();
		partial void OnmjChanging(string value);
		partial void OnmjChanged();
		#endregion
		
		public Jed_receptsuroviny()
		{
			this._Jed_receptpotravs = new EntitySet<Jed_receptpotrav>(new Action<Jed_receptpotrav>(this.attach_Jed_receptpotravs), new Action<Jed_receptpotrav>(this.detach_Jed_receptpotravs));
			this._Jed_receptsurovkarts = new EntitySet<Jed_receptsurovkart>(new Action<Jed_receptsurovkart>(this.attach_Jed_receptsurovkarts), new Action<Jed_receptsurovkart>(this.detach_Jed_receptsurovkarts));
			OnCreated();
		}

		/// <summary>
		/// Identity key: 0 on a new object until the database assigns it and AutoSync.OnInsert
		/// copies it back after insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int surov_id
		{
			get
			{
				return this._surov_id;
			}
			set
			{
				if ((this._surov_id != value))
				{
					this.Onsurov_idChanging(value);
					this.SendPropertyChanging();
					this._surov_id = value;
					this.SendPropertyChanged("surov_id");
					this.Onsurov_idChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(12) is fixed-width, so SQL Server pads shorter values with spaces, and a value read
		/// back can differ from the string that was stored; CanBeNull=false marks the column as
		/// required.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_kod", DbType="Char(12) NOT NULL", CanBeNull=false)]
		public string surov_kod
		{
			get
			{
				return this._surov_kod;
			}
			set
			{
				// String != compares contents, so assigning an equal string from another instance
				// raises no events.
				if ((this._surov_kod != value))
				{
					this.Onsurov_kodChanging(value);
					this.SendPropertyChanging();
					this._surov_kod = value;
					this.SendPropertyChanged("surov_kod");
					this.Onsurov_kodChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(100) here and Char(4) on mj follow the same fixed-width padding rule as surov_kod.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_nazov", DbType="Char(100) NOT NULL", CanBeNull=false)]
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
					this.OnnazovChanging(value);
					this.SendPropertyChanging();
					this._nazov = value;
					this.SendPropertyChanged("nazov");
					this.OnnazovChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_recept_id", DbType="Int")]
		public System.Nullable<int> recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				// Lifted comparison: null against null counts as equal and raises nothing, while
				// null to a number, or a number to null, counts as a change.
				if ((this._recept_id != value))
				{
					this.Onrecept_idChanging(value);
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
					this.Onrecept_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_mj", DbType="Char(4) NOT NULL", CanBeNull=false)]
		public string mj
		{
			get
			{
				return this._mj;
			}
			set
			{
				if ((this._mj != value))
				{
					this.OnmjChanging(value);
					this.SendPropertyChanging();
					this._mj = value;
					this.SendPropertyChanged("mj");
					this.OnmjChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptpotrav", Storage="_Jed_receptpotravs", ThisKey="surov_id", OtherKey="surov_id")]
		public EntitySet<Jed_receptpotrav> Jed_receptpotravs
		{
			get
			{
				return this._Jed_receptpotravs;
			}
			set
			{
				// Assign replaces the contents of the existing set, so the attach/detach callbacks
				// stay in effect for the new items.
				this._Jed_receptpotravs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptsurovkart", Storage="_Jed_receptsurovkarts", ThisKey="surov_id", OtherKey="surov_id")]
		public EntitySet<Jed_receptsurovkart> Jed_receptsurovkarts
		{
			get
			{
				return this._Jed_receptsurovkarts;
			}
			set
			{
				this._Jed_receptsurovkarts.Assign(value);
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

		/// <summary>
		/// Called by the set when a Jed_receptpotrav is added; pointing its Jed_receptsuroviny at
		/// this row keeps the child's side of the link in step.
		/// </summary>
		private void attach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = this;
		}
		
		/// <summary>
		/// Called on removal from the set; the child's Jed_receptsuroviny is cleared to null.
		/// </summary>
		private void detach_Jed_receptpotravs(Jed_receptpotrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = null;
		}
		
		/// <summary>
		/// Same pairing for Jed_receptsurovkarts: adding a child points it at this row, and
		/// removing one clears its reference.
		/// </summary>
		private void attach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = this;
		}
		
		private void detach_Jed_receptsurovkarts(Jed_receptsurovkart entity)
		{
			this.SendPropertyChanging();
			entity.Jed_receptsuroviny = null;
		}
	}
}
#pragma warning restore 1591
