/*
 * Maps one row of the dbo.Jed_receptsurovkart table for LINQ to SQL. The row links a
 * Jed_receptsuroviny row to a Jed_karty row through the composite key surov_id plus karta_id, and
 * carries an order value poradie and a decimal koef. Each scalar setter ignores an equal value;
 * otherwise it runs its partial Changing hook, raises PropertyChanging, stores the value, raises
 * PropertyChanged and runs its Changed hook, so a DataContext can record the original state first.
 * The two association setters move this object between the parents' Jed_receptsurovkarts
 * collections and copy the parent's id into the key field. Once an association holds a value, its
 * id column changes only through that association.
 */
namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptsurovkart")]
	public partial class Jed_receptsurovkart : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance. An empty property name in PropertyChanging means the whole
		/// object is about to change, so one args object serves every property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _surov_id;
		
		private int _karta_id;
		
		private int _poradie;
		
		private decimal _koef;
		
		private EntityRef<Jed_karty> _Jed_karty;
		
		private EntityRef<Jed_receptsuroviny> _Jed_receptsuroviny;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// These calls do nothing unless another part of this partial class implements them. A
		/// Changing hook receives the new value while the field still holds the old one.
		/// </summary>
		partial void OnCreated();
		partial void Onsurov_idChanging(int value);
		partial void Onsurov_idChanged();
		partial void Onkarta_idChanging(int value);
		partial void Onkarta_idChanged();
		partial void OnporadieChanging(int value);
		partial void OnporadieChanged();
		partial void OnkoefChanging(decimal value);
		partial void OnkoefChanged();
		#endregion
		
		public Jed_receptsurovkart()
		{
			// Default EntityRef values are unloaded and unassigned, so the id setters accept
			// changes until an association is set or loaded.
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_receptsuroviny = default(EntityRef<Jed_receptsuroviny>);
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_surov_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Once the Jed_receptsuroviny reference is loaded or assigned, that
					// association owns the id. Changing it here would leave the id and the
					// referenced entity disagreeing, so the setter throws.
					if (this._Jed_receptsuroviny.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onsurov_idChanging(value);
					this.SendPropertyChanging();
					this._surov_id = value;
					this.SendPropertyChanged("surov_id");
					this.Onsurov_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_karta_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int karta_id
		{
			get
			{
				return this._karta_id;
			}
			set
			{
				if ((this._karta_id != value))
				{
					if (this._Jed_karty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onkarta_idChanging(value);
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
					this.Onkarta_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_poradie", DbType="Int NOT NULL")]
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
					this.OnporadieChanging(value);
					this.SendPropertyChanging();
					this._poradie = value;
					this.SendPropertyChanged("poradie");
					this.OnporadieChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(13,4) keeps four decimal places and at most nine integer digits. For example,
		/// 123456789.1234 fits but 1234567890 does not, and this setter checks neither.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_koef", DbType="Decimal(13,4) NOT NULL")]
		public decimal koef
		{
			get
			{
				return this._koef;
			}
			set
			{
				if ((this._koef != value))
				{
					this.OnkoefChanging(value);
					this.SendPropertyChanging();
					this._koef = value;
					this.SendPropertyChanged("koef");
					this.OnkoefChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_receptsurovkart", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty
		{
			get
			{
				return this._Jed_karty.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty.Entity;
				// The second test lets a first assignment run even when old and new are both null.
				// For a fresh object, setting Jed_karty = null still marks the reference as
				// assigned and sets karta_id to 0.
				if (((previousValue != value) 
							|| (this._Jed_karty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the removal. If removing from the
						// parent's collection calls back into this setter with null, previousValue
						// already equals value and the reference counts as assigned, so that call
						// returns without repeating the work.
						this._Jed_karty.Entity = null;
						previousValue.Jed_receptsurovkarts.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						value.Jed_receptsurovkarts.Add(this);
						// Writes the backing field directly, because the karta_id setter would
						// throw now that the reference counts as assigned.
						this._karta_id = value.karta_id;
					}
					else
					{
						this._karta_id = default(int);
					}
					this.SendPropertyChanged("Jed_karty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptsurovkart", Storage="_Jed_receptsuroviny", ThisKey="surov_id", OtherKey="surov_id", IsForeignKey=true)]
		public Jed_receptsuroviny Jed_receptsuroviny
		{
			get
			{
				return this._Jed_receptsuroviny.Entity;
			}
			set
			{
				Jed_receptsuroviny previousValue = this._Jed_receptsuroviny.Entity;
				if (((previousValue != value) 
							|| (this._Jed_receptsuroviny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_receptsuroviny.Entity = null;
						previousValue.Jed_receptsurovkarts.Remove(this);
					}
					this._Jed_receptsuroviny.Entity = value;
					if ((value != null))
					{
						value.Jed_receptsurovkarts.Add(this);
						this._surov_id = value.surov_id;
					}
					else
					{
						this._surov_id = default(int);
					}
					this.SendPropertyChanged("Jed_receptsuroviny");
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
	}
}
#pragma warning restore 1591
