/*
 * Maps each row of the dbo.Jed_stavdod table to a tracked LINQ to SQL object that belongs to one
 * Jed_karty row through karta_id and may belong to one Jed_sklpol row through the nullable
 * polozka_id. It owns a collection of Jed_sklvazb rows keyed by stavdod_id. Setters raise
 * PropertyChanging and PropertyChanged around each real change, and the reference setters and
 * collection callbacks keep the keys, the references and the other side's collections in
 * agreement.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stavdod")]
	public class Jed_stavdod : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name args, so notifying a change does not allocate.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _stavdod_id;
		
		private int _sklad_id;
		
		private int _karta_id;
		
		private System.Nullable<int> _polozka_id;
		
		private decimal _mn_akt;
		
		private decimal _cena_nak;
		
		private System.DateTime _dat_nak;
		
		private System.Nullable<System.DateTime> _dat_zark;

		/// <summary>
		/// Filled with Jed_sklvazb rows whose stavdod_id matches this row's; adding or removing an
		/// item runs the attach or detach method below.
		/// </summary>
		private EntitySet<Jed_sklvazb> _Jed_sklvazbs;

		private EntityRef<Jed_karty> _Jed_karty;

		private EntityRef<Jed_sklpol> _Jed_sklpol;

		/// <summary>
		/// This event notifies trackers that the value of a column in the row is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// This event notifies trackers that the value of a property in the row has just changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
    
		/// <summary>
		/// Default instance constructor.
		/// </summary>
		public Jed_stavdod()
		{
			this._Jed_sklvazbs = new EntitySet<Jed_sklvazb>(new Action<Jed_sklvazb>(this.attach_Jed_sklvazbs),
				new Action<Jed_sklvazb>(this.detach_Jed_sklvazbs));
			this._Jed_karty = default(EntityRef<Jed_karty>);
			this._Jed_sklpol = default(EntityRef<Jed_sklpol>);
		}
		
		/// <summary>
		/// The database assigns this identity value on insert, and AutoSync reads it back
		/// afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_stavdod_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int stavdod_id
		{
			get
			{
				return this._stavdod_id;
			}
			set
			{
				if ((this._stavdod_id != value))
				{
					this.SendPropertyChanging();
					this._stavdod_id = value;
					this.SendPropertyChanged("stavdod_id");
				}
			}
		}
		
		/// <summary>
		/// Plain column with no reference object in this class, so setting it is never blocked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_sklad_id", DbType="Int NOT NULL")]
		public int sklad_id
		{
			get
			{
				return this._sklad_id;
			}
			set
			{
				if ((this._sklad_id != value))
				{
					this.SendPropertyChanging();
					this._sklad_id = value;
					this.SendPropertyChanged("sklad_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_karta_id", DbType="Int NOT NULL")]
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
					// Once Jed_karty has been loaded or assigned, the key cannot change on its
					// own, because the key and the reference would then disagree; assign Jed_karty
					// instead.
					if (this._Jed_karty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._karta_id = value;
					this.SendPropertyChanged("karta_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_polozka_id", DbType="Int")]
		public System.Nullable<int> polozka_id
		{
			get
			{
				return this._polozka_id;
			}
			set
			{
				if ((this._polozka_id != value))
				{
					// Same lock as for karta_id, tied to the Jed_sklpol reference.
					if (this._Jed_sklpol.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._polozka_id = value;
					this.SendPropertyChanged("polozka_id");
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) holds up to 11 digits before the point and 4 after; a value with more
		/// decimal places is rounded by the database when stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_mn_akt", DbType="Decimal(15,4) NOT NULL")]
		public decimal mn_akt
		{
			get
			{
				return this._mn_akt;
			}
			set
			{
				if ((this._mn_akt != value))
				{
					this.SendPropertyChanging();
					this._mn_akt = value;
					this.SendPropertyChanged("mn_akt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_cena_nak", DbType="Decimal(15,4) NOT NULL")]
		public decimal cena_nak
		{
			get
			{
				return this._cena_nak;
			}
			set
			{
				if ((this._cena_nak != value))
				{
					this.SendPropertyChanging();
					this._cena_nak = value;
					this.SendPropertyChanged("cena_nak");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_nak", DbType="DateTime NOT NULL")]
		public System.DateTime dat_nak
		{
			get
			{
				return this._dat_nak;
			}
			set
			{
				if ((this._dat_nak != value))
				{
					this.SendPropertyChanging();
					this._dat_nak = value;
					this.SendPropertyChanged("dat_nak");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_dat_zark", DbType="DateTime")]
		public System.Nullable<System.DateTime> dat_zark
		{
			get
			{
				return this._dat_zark;
			}
			set
			{
				if ((this._dat_zark != value))
				{
					this.SendPropertyChanging();
					this._dat_zark = value;
					this.SendPropertyChanged("dat_zark");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stavdod_Jed_sklvazb", Storage="_Jed_sklvazbs", ThisKey="stavdod_id", OtherKey="stavdod_id")]
		public EntitySet<Jed_sklvazb> Jed_sklvazbs
		{
			get
			{
				return this._Jed_sklvazbs;
			}
			set
			{
				this._Jed_sklvazbs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_karty_Jed_stavdod", Storage="_Jed_karty", ThisKey="karta_id", OtherKey="karta_id", IsForeignKey=true)]
		public Jed_karty Jed_karty
		{
			get
			{
				return this._Jed_karty.Entity;
			}
			set
			{
				Jed_karty previousValue = this._Jed_karty.Entity;
				// Passes on the first assignment even when it is null, so the reference becomes
				// marked and karta_id is locked from then on.
				if (((previousValue != value) 
							|| (this._Jed_karty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove because Remove may run a callback on the Jed_karty
						// side that assigns null back here; with the reference already null, that
						// nested call does nothing.
						this._Jed_karty.Entity = null;
						previousValue.Jed_stavdods.Remove(this);
					}
					this._Jed_karty.Entity = value;
					if ((value != null))
					{
						value.Jed_stavdods.Add(this);
						this._karta_id = value.karta_id;
					}
					else
					{
						// karta_id cannot be null, so removing the card sets the key to 0 rather
						// than null.
						this._karta_id = default(int);
					}
					this.SendPropertyChanged("Jed_karty");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklpol_Jed_stavdod", Storage="_Jed_sklpol", ThisKey="polozka_id", OtherKey="polozka_id", IsForeignKey=true)]
		public Jed_sklpol Jed_sklpol
		{
			get
			{
				return this._Jed_sklpol.Entity;
			}
			set
			{
				Jed_sklpol previousValue = this._Jed_sklpol.Entity;
				if (((previousValue != value) 
							|| (this._Jed_sklpol.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_sklpol.Entity = null;
						previousValue.Jed_stavdods.Remove(this);
					}
					this._Jed_sklpol.Entity = value;
					if ((value != null))
					{
						value.Jed_stavdods.Add(this);
						// Writes the field directly to get past the lock in the polozka_id setter;
						// an item with polozka_id 12 gives 12, and null gives a null key.
						this._polozka_id = value.polozka_id;
					}
					else
					{
						this._polozka_id = default(Nullable<int>);
					}
					this.SendPropertyChanged("Jed_sklpol");
				}
			}
		}
		
		/// <summary>
		/// Virtual hook; does nothing when no one subscribes.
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
		/// Runs when a Jed_sklvazb is added to the collection and points that item's Jed_stavdod
		/// reference at this row.
		/// </summary>
		private void attach_Jed_sklvazbs(Jed_sklvazb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stavdod = this;
		}
		
		/// <summary>
		/// Runs on removal; the item's reference setter then clears its key on that side.
		/// </summary>
		private void detach_Jed_sklvazbs(Jed_sklvazb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stavdod = null;
		}
	}
}
