/*
 * Maps one row of dbo.Jed_sklvazb, which links one Jed_sklpol row to one Jed_stavdod row and
 * carries a decimal mn_dod value for that pair. Its primary key is the pair polozka_id and
 * stavdod_id, both also foreign keys and neither generated by the database, so they normally come
 * from assigning the two references. The Jed_sklpol side closes a loop with Jed_sklpol's own
 * callbacks: adding this row to Jed_sklpol.Jed_sklvazbs sets Jed_sklpol here, and setting
 * Jed_sklpol here adds the row to that collection.
 */
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_sklvazb")]
	public partial class Jed_sklvazb : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _polozka_id;
		
		private int _stavdod_id;
		
		private decimal _mn_dod;

		private EntityRef<Jed_sklpol> _Jed_sklpol;
		
		private EntityRef<Jed_stavdod> _Jed_stavdod;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onpolozka_idChanging(int value);
		partial void Onpolozka_idChanged();
		partial void Onstavdod_idChanging(int value);
		partial void Onstavdod_idChanged();
		partial void Onmn_dodChanging(decimal value);
		partial void Onmn_dodChanged();
		#endregion
		
		public Jed_sklvazb()
		{
			this._Jed_sklpol = default(EntityRef<Jed_sklpol>);
			this._Jed_stavdod = default(EntityRef<Jed_stavdod>);
			this.OnCreated();
		}
		
		/// <summary>
		/// Half of the composite primary key, so each pair of polozka_id and stavdod_id can occur
		/// only once in the table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_polozka_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public int polozka_id
		{
			get
			{
				return this._polozka_id;
			}
			set
			{
				if ((this._polozka_id != value))
				{
					// Once Jed_sklpol is loaded or assigned, this key must be changed through that
					// reference, otherwise the exception is thrown.
					if (this._Jed_sklpol.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onpolozka_idChanging(value);
					this.SendPropertyChanging();
					this._polozka_id = value;
					this.SendPropertyChanged("polozka_id");
					this.Onpolozka_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_stavdod_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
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
					if (this._Jed_stavdod.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onstavdod_idChanging(value);
					this.SendPropertyChanging();
					this._stavdod_id = value;
					this.SendPropertyChanged("stavdod_id");
					this.Onstavdod_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_dod", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal mn_dod
		{
			get
			{
				return this._mn_dod;
			}
			set
			{
				if ((this._mn_dod != value))
				{
					this.Onmn_dodChanging(value);
					this.SendPropertyChanging();
					this._mn_dod = value;
					this.SendPropertyChanged("mn_dod");
					this.Onmn_dodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklpol_Jed_sklvazb", Storage="_Jed_sklpol", ThisKey="polozka_id", OtherKey="polozka_id", IsForeignKey=true)]
		public Jed_sklpol Jed_sklpol
		{
			get
			{
				return this._Jed_sklpol.Entity;
			}
			set
			{
				Jed_sklpol previousValue = this._Jed_sklpol.Entity;
				// Also runs when the value is unchanged but the reference was never loaded or
				// assigned, so assigning null to a fresh row still marks it as assigned and zeroes
				// polozka_id.
				if (((previousValue != value) 
							|| (this._Jed_sklpol.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing first matters here: Remove on Jed_sklvazbs runs
						// detach_Jed_sklvazbs in Jed_sklpol, which sets this property to null
						// again. With Entity already null and the reference marked assigned, that
						// nested call sees no change and returns.
						this._Jed_sklpol.Entity = null;
						previousValue.Jed_sklvazbs.Remove(this);
					}
					this._Jed_sklpol.Entity = value;
					if ((value != null))
					{
						// Add runs attach_Jed_sklvazbs, which assigns this property back to value;
						// Entity already equals value, so the nested call exits at once.
						value.Jed_sklvazbs.Add(this);
						// The key is read after Add; for a Jed_sklpol whose identity has not been
						// filled in yet it is 0.
						this._polozka_id = value.polozka_id;
					}
					else
					{
						this._polozka_id = default(int);
					}
					this.SendPropertyChanged("Jed_sklpol");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stavdod_Jed_sklvazb", Storage="_Jed_stavdod", ThisKey="stavdod_id", OtherKey="stavdod_id", IsForeignKey=true)]
		public Jed_stavdod Jed_stavdod
		{
			get
			{
				return this._Jed_stavdod.Entity;
			}
			set
			{
				Jed_stavdod previousValue = this._Jed_stavdod.Entity;
				if (((previousValue != value) 
							|| (this._Jed_stavdod.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_stavdod.Entity = null;
						previousValue.Jed_sklvazbs.Remove(this);
					}
					this._Jed_stavdod.Entity = value;
					if ((value != null))
					{
						value.Jed_sklvazbs.Add(this);
						this._stavdod_id = value.stavdod_id;
					}
					else
					{
						// Clearing Jed_stavdod resets stavdod_id to 0, which also changes this
						// row's primary key.
						this._stavdod_id = default(int);
					}
					this.SendPropertyChanged("Jed_stavdod");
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
