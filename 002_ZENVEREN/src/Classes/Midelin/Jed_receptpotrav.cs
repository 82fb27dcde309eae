/*
 * Maps each row of dbo.Jed_receptpotrav to an object for LINQ to SQL. Each object links one
 * Jed_recepty row through recept_id and one Jed_receptsuroviny row through surov_id, and carries
 * eight non-null Decimal(8,3) columns. Column setters skip unchanged values, then call the
 * Changing hook, raise PropertyChanging, store the field, raise PropertyChanged and call the
 * Changed hook. Each foreign key is tied to its own reference. After that reference is loaded or
 * assigned, the key's setter throws, and the reference setter rewrites the key and moves this
 * object between the parents' Jed_receptpotravs collections.
 */
namespace ZENVEREN.Classes.Midelin
{
	using global::System.Data.Linq;
	using global::System.Data.Linq.Mapping;
	using global::System.Diagnostics;
	using global::System.Reflection;
	using global::System.Runtime.CompilerServices;
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Data;
	using global::System.Linq;
	using global::System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptpotrav")]
	public partial class Jed_receptpotrav : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A single args object with an empty property name serves all PropertyChanging calls.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _potrav_id;

		/// <summary>
		/// Both keys are non-nullable here, so detaching a parent resets the key to 0 rather than
		/// null.
		/// </summary>
		private int _recept_id;

		private int _surov_id;

		private decimal _hruba;

		private decimal _cista;

		private decimal _hrubb;

		private decimal _cistb;

		private decimal _hrubc;

		private decimal _cistc;

		private decimal _hrubd;

		private decimal _cistd;

		/// <summary>
		/// There are two independent references, each guarding its own key: _Jed_receptsuroviny for
		/// surov_id and _Jed_recepty for recept_id.
		/// </summary>
		private EntityRef<Jed_receptsuroviny> _Jed_receptsuroviny;

		private EntityRef<Jed_recepty> _Jed_recepty;

		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(global::System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void Onpotrav_idChanging(int value);
		partial void Onpotrav_idChanged();
		partial void Onrecept_idChanging(int value);
		partial void Onrecept_idChanged();
		partial void Onsurov_idChanging(int value);
		partial void Onsurov_idChanged();
		partial void OnhrubaChanging(decimal value);
		partial void OnhrubaChanged();
		partial void OncistaChanging(decimal value);
		partial void OncistaChanged();
		partial void OnhrubbChanging(decimal value);
		partial void OnhrubbChanged();
		partial void OncistbChanging(decimal value);
		partial void OncistbChanged();
		partial void OnhrubcChanging(decimal value);
		partial void OnhrubcChanged();
		partial void OncistcChanging(decimal value);
		partial void OncistcChanged();
		partial void OnhrubdChanging(decimal value);
		partial void OnhrubdChanged();
		partial void OncistdChanging(decimal value);
		partial void OncistdChanged();
		#endregion

		/// <summary>
		/// Both references start empty, so either key may be set directly until its own reference
		/// is loaded or assigned.
		/// </summary>
		public Jed_receptpotrav()
		{
			this._Jed_receptsuroviny = default(EntityRef<Jed_receptsuroviny>);
			this._Jed_recepty = default(EntityRef<Jed_recepty>);
			OnCreated();
		}

		/// <summary>
		/// This identity key is generated by the database and read back into _potrav_id after
		/// insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_potrav_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int potrav_id
		{
			get
			{
				return this._potrav_id;
			}
			set
			{
				if ((this._potrav_id != value))
				{
					this.Onpotrav_idChanging(value);
					this.SendPropertyChanging();
					this._potrav_id = value;
					this.SendPropertyChanged("potrav_id");
					this.Onpotrav_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recept_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				if ((this._recept_id != value))
				{
					// Throws once Jed_recepty is loaded or assigned, so the key cannot drift from
					// the referenced object. Change the parent through the Jed_recepty property
					// instead.
					if (this._Jed_recepty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onrecept_idChanging(value);
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
					this.Onrecept_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_surov_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					// Guarded only by _Jed_receptsuroviny, so surov_id can still be set while only
					// Jed_recepty is loaded, and the other way round.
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
		
		/// <summary>
		/// Decimal(8,3) NOT NULL allows five digits before the point, so 99999.999 is the largest
		/// value the column holds. The a, b, c and d pairs below share this type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hruba", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal hruba
		{
			get
			{
				return this._hruba;
			}
			set
			{
				// decimal is a value type, so this guard is a plain value comparison. 0 and 0.000
				// compare equal and raise nothing.
				if ((this._hruba != value))
				{
					this.OnhrubaChanging(value);
					this.SendPropertyChanging();
					this._hruba = value;
					this.SendPropertyChanged("hruba");
					this.OnhrubaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cista", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cista
		{
			get
			{
				return this._cista;
			}
			set
			{
				if ((this._cista != value))
				{
					this.OncistaChanging(value);
					this.SendPropertyChanging();
					this._cista = value;
					this.SendPropertyChanged("cista");
					this.OncistaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hrubb", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal hrubb
		{
			get
			{
				return this._hrubb;
			}
			set
			{
				if ((this._hrubb != value))
				{
					this.OnhrubbChanging(value);
					this.SendPropertyChanging();
					this._hrubb = value;
					this.SendPropertyChanged("hrubb");
					this.OnhrubbChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cistb", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cistb
		{
			get
			{
				return this._cistb;
			}
			set
			{
				if ((this._cistb != value))
				{
					this.OncistbChanging(value);
					this.SendPropertyChanging();
					this._cistb = value;
					this.SendPropertyChanged("cistb");
					this.OncistbChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hrubc", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal hrubc
		{
			get
			{
				return this._hrubc;
			}
			set
			{
				if ((this._hrubc != value))
				{
					this.OnhrubcChanging(value);
					this.SendPropertyChanging();
					this._hrubc = value;
					this.SendPropertyChanged("hrubc");
					this.OnhrubcChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cistc", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cistc
		{
			get
			{
				return this._cistc;
			}
			set
			{
				if ((this._cistc != value))
				{
					this.OncistcChanging(value);
					this.SendPropertyChanging();
					this._cistc = value;
					this.SendPropertyChanged("cistc");
					this.OncistcChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hrubd", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal hrubd
		{
			get
			{
				return this._hrubd;
			}
			set
			{
				if ((this._hrubd != value))
				{
					this.OnhrubdChanging(value);
					this.SendPropertyChanging();
					this._hrubd = value;
					this.SendPropertyChanged("hrubd");
					this.OnhrubdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cistd", DbType="Decimal(8,3) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal cistd
		{
			get
			{
				return this._cistd;
			}
			set
			{
				if ((this._cistd != value))
				{
					this.OncistdChanging(value);
					this.SendPropertyChanging();
					this._cistd = value;
					this.SendPropertyChanged("cistd");
					this.OncistdChanged();
				}
			}
		}
		
		/// <summary>
		/// The association joins surov_id here to Jed_receptsuroviny.surov_id, with this side
		/// holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_receptsuroviny_Jed_receptpotrav", Storage="_Jed_receptsuroviny", ThisKey="surov_id", OtherKey="surov_id", IsForeignKey=true)]
		public Jed_receptsuroviny Jed_receptsuroviny
		{
			get
			{
				return this._Jed_receptsuroviny.Entity;
			}
			set
			{
				Jed_receptsuroviny previousValue = this._Jed_receptsuroviny.Entity;
				// Passes when the parent differs, or when nothing is loaded or assigned yet. This
				// lets a first assignment of null still mark the reference as assigned.
				if (((previousValue != value) 
							|| (this._Jed_receptsuroviny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means a callback into this setter
						// sees previousValue as null and does not detach twice.
						this._Jed_receptsuroviny.Entity = null;
						previousValue.Jed_receptpotravs.Remove(this);
					}
					this._Jed_receptsuroviny.Entity = value;
					if ((value != null))
					{
						value.Jed_receptpotravs.Add(this);
						// Writes the key field directly, skipping the surov_id setter's throw and
						// events. A parent with surov_id 12 leaves this.surov_id at 12.
						this._surov_id = value.surov_id;
					}
					else
					{
						// With no parent, the non-nullable key falls back to 0.
						this._surov_id = default(int);
					}
					this.SendPropertyChanged("Jed_receptsuroviny");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptpotrav", Storage="_Jed_recepty", ThisKey="recept_id", OtherKey="recept_id", IsForeignKey=true)]
		public Jed_recepty Jed_recepty
		{
			get
			{
				return this._Jed_recepty.Entity;
			}
			set
			{
				// Follows the same steps as Jed_receptsuroviny above, but for recept_id and the
				// Jed_recepty parent's Jed_receptpotravs collection.
				Jed_recepty previousValue = this._Jed_recepty.Entity;
				if (((previousValue != value) 
							|| (this._Jed_recepty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_recepty.Entity = null;
						previousValue.Jed_receptpotravs.Remove(this);
					}
					this._Jed_recepty.Entity = value;
					if ((value != null))
					{
						value.Jed_receptpotravs.Add(this);
						this._recept_id = value.recept_id;
					}
					else
					{
						// recept_id is NOT NULL Int, so clearing the parent sets the key to 0, not
						// null.
						this._recept_id = default(int);
					}
					// Only the Jed_recepty change is announced. No recept_id event fires, even
					// though the key changed with it.
					this.SendPropertyChanged("Jed_recepty");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual hook raised by each setter before its field changes. It does nothing when there
		/// are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Builds new event args with the setter's property name on each call, so listeners can
		/// tell which column changed.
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
