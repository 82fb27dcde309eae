/*
 * Maps rows of dbo.Jed_jedskup for LINQ to SQL: each row only pairs a Jed_jedla row with a
 * Jed_skupiny row, and the two ids are its whole composite key. Each id is backed both by an int
 * field and by an EntityRef to the parent entity. Assigning a parent copies its id into the key
 * field and moves this row between the parents' Jed_jedskups collections. Once a reference is set,
 * the id setters refuse further changes. Changes raise PropertyChanging and PropertyChanged around
 * each write.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedskup")]
	public partial class Jed_jedskup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every PropertyChanging call; the empty name gives no particular property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedlo_id;
		
		private int _skup_id;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_skupiny> _Jed_skupiny;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		public Jed_jedskup()
		{
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_skupiny = default(EntityRef<Jed_skupiny>);
			OnCreated();
		}
		
		/// <summary>
		/// Key part pointing at a Jed_jedla row; with skup_id it identifies the row, and no other
		/// column exists.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public int jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				if ((this._jedlo_id != value))
				{
					// After the parent is loaded or assigned, the key must follow that entity, so
					// setting the id by hand throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._Jed_jedla.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skup_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		public int skup_id
		{
			get
			{
				return this._skup_id;
			}
			set
			{
				if ((this._skup_id != value))
				{
					// Same guard for the group side: once Jed_skupiny is set, skup_id can only
					// change by assigning another Jed_skupiny.
					if (this._Jed_skupiny.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._skup_id = value;
					this.SendPropertyChanged("skup_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedskup", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla
		{
			get
			{
				return this._Jed_jedla.Entity;
			}
			set
			{
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				// Proceeds on a real change, or on the first assignment while nothing has been
				// loaded or assigned, even if that assignment is null.
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_jedla.Entity = null;
						previousValue.Jed_jedskups.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_jedskups.Add(this);
						// Written to the field, bypassing the guarded setter; a Jed_jedla with
						// jedlo_id 12 leaves 12 here, and null leaves 0.
						this._jedlo_id = value.jedlo_id;
					}
					else
					{
						this._jedlo_id = default(int);
					}
					this.SendPropertyChanged("Jed_jedla");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_jedskup", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_skupiny.Entity = null;
						// The old group loses this row only after the reference is cleared, so
						// both sides agree once the step ends.
						previousValue.Jed_jedskups.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_jedskups.Add(this);
						// Key copied from the new group, or reset to 0 below when the group is
						// null.
						this._skup_id = value.skup_id;
					}
					else
					{
						this._skup_id = default(int);
					}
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
				// Raised before any field changes, so a listener can still see the old values.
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
