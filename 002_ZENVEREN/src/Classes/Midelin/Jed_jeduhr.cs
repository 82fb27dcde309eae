/*
 * Maps rows of dbo.Jed_jeduhr for LINQ to SQL: each row ties one Jed_uhrady row to one Jed_jedvyh
 * row, the pair being its composite key, and carries a decimal cena. Each link lives both in an
 * int key field and in an EntityRef. Assigning a parent copies its id into the key and moves this
 * row between the parents' Jed_jeduhrs collections, while the id setters throw once a reference is
 * set. Every changing setter raises PropertyChanging first and PropertyChanged after the write.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jeduhr")]
	public partial class Jed_jeduhr : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance; PropertyChanging listeners get an empty property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _uhrada_id;
		
		private int _vydaj_id;
		
		private decimal _cena;
		
		private EntityRef<Jed_jedvyh> _Jed_jedvyh;
		
		private EntityRef<Jed_uhrady> _Jed_uhrady;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		public Jed_jeduhr()
		{
			this._Jed_jedvyh = default(EntityRef<Jed_jedvyh>);
			this._Jed_uhrady = default(EntityRef<Jed_uhrady>);
			OnCreated();
		}
		
		/// <summary>
		/// First half of the composite key, tied to Jed_uhrady by the association below;
		/// UpdateCheck.Never leaves it out of concurrency checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uhrada_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public int uhrada_id
		{
			get
			{
				return this._uhrada_id;
			}
			set
			{
				if ((this._uhrada_id != value))
				{
					// The guard checks the Jed_uhrady reference, not Jed_jedvyh: once that parent
					// is set, uhrada_id follows it and cannot be set by hand.
					if (this._Jed_uhrady.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._uhrada_id = value;
					this.SendPropertyChanged("uhrada_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vydaj_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public int vydaj_id
		{
			get
			{
				return this._vydaj_id;
			}
			set
			{
				if ((this._vydaj_id != value))
				{
					// vydaj_id is guarded by the Jed_jedvyh reference, mirroring the uhrada_id
					// setter's link to Jed_uhrady.
					if (this._Jed_jedvyh.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._vydaj_id = value;
					this.SendPropertyChanged("vydaj_id");
				}
			}
		}
		
		/// <summary>
		/// Decimal(15,4) holds up to 15 digits, 4 after the point; the setter itself does no
		/// rounding or range check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cena", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._cena = value;
					this.SendPropertyChanged("cena");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedvyh_Jed_jeduhr", Storage="_Jed_jedvyh", ThisKey="vydaj_id", OtherKey="vydaj_id", IsForeignKey=true)]
		public Jed_jedvyh Jed_jedvyh
		{
			get
			{
				return this._Jed_jedvyh.Entity;
			}
			set
			{
				Jed_jedvyh previousValue = this._Jed_jedvyh.Entity;
				// Runs on a change of entity, or on the first assignment while nothing has been
				// loaded or assigned, even if that assignment is null.
				if (((previousValue != value) 
							|| (this._Jed_jedvyh.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means the old Jed_jedvyh's
						// collection is updated while this row already points at nothing.
						this._Jed_jedvyh.Entity = null;
						previousValue.Jed_jeduhrs.Remove(this);
					}
					this._Jed_jedvyh.Entity = value;
					if ((value != null))
					{
						value.Jed_jeduhrs.Add(this);
						// Direct field write, since the guarded setter would throw now; a
						// Jed_jedvyh with vydaj_id 5 sets the key to 5, and null below resets it
						// to 0.
						this._vydaj_id = value.vydaj_id;
					}
					else
					{
						this._vydaj_id = default(int);
					}
					this.SendPropertyChanged("Jed_jedvyh");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uhrady_Jed_jeduhr", Storage="_Jed_uhrady", ThisKey="uhrada_id", OtherKey="uhrada_id", IsForeignKey=true)]
		public Jed_uhrady Jed_uhrady
		{
			get
			{
				return this._Jed_uhrady.Entity;
			}
			set
			{
				Jed_uhrady previousValue = this._Jed_uhrady.Entity;
				if (((previousValue != value) 
							|| (this._Jed_uhrady.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_uhrady.Entity = null;
						previousValue.Jed_jeduhrs.Remove(this);
					}
					this._Jed_uhrady.Entity = value;
					if ((value != null))
					{
						value.Jed_jeduhrs.Add(this);
						// Key taken from the new Jed_uhrady; with the vydaj_id from Jed_jedvyh it
						// completes the composite key.
						this._uhrada_id = value.uhrada_id;
					}
					else
					{
						this._uhrada_id = default(int);
					}
					this.SendPropertyChanged("Jed_uhrady");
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
				// Built afresh on each call so the event carries the name of the property that
				// changed.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
