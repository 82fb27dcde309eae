/*
 * Maps rows of dbo.Jed_jedrecept for LINQ to SQL: each row links one Jed_jedla row to one
 * Jed_recepty row, and the two ids form the composite key, with an int poradie column alongside.
 * The link is held twice, as two int key fields and two EntityRef fields. The association setters
 * write the key fields directly and keep each parent's Jed_jedrecepts collection in step, while
 * the key setters refuse a change once a reference is set. Each setter that changes a value raises
 * PropertyChanging before the write and PropertyChanged after it.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedrecept")]
	public partial class Jed_jedrecept : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners learn that the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedlo_id;
		
		private int _recept_id;
		
		private int _poradie;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_recepty> _Jed_recepty;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		public Jed_jedrecept()
		{
			// Both references start empty, so HasLoadedOrAssignedValue is false until a parent is
			// loaded or assigned; OnCreated runs after this and sees that state.
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_recepty = default(EntityRef<Jed_recepty>);
			OnCreated();
		}
		
		/// <summary>
		/// Together with recept_id this forms the composite primary key; UpdateCheck.Never keeps
		/// the column out of the concurrency comparison on update and delete.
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
					// Once Jed_jedla is loaded or assigned, the id comes from that entity, so a
					// direct change throws; change the link through the Jed_jedla property
					// instead.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recept_id", DbType="Int NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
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
					if (this._Jed_recepty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._recept_id = value;
					this.SendPropertyChanged("recept_id");
				}
			}
		}
		
		/// <summary>
		/// Plain data column outside the key; its setter has no reference guard and raises the
		/// events only when the value differs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_poradie", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._poradie = value;
					this.SendPropertyChanged("poradie");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_jedrecept", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla
		{
			get
			{
				return this._Jed_jedla.Entity;
			}
			set
			{
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				// The second test lets the first assignment through even when both the old and new
				// values are null.
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's collection is changed,
						// so during Remove this row already points at no Jed_jedla.
						this._Jed_jedla.Entity = null;
						previousValue.Jed_jedrecepts.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_jedrecepts.Add(this);
						// The backing field is written directly because the jedlo_id setter would
						// throw now that the reference is assigned; a parent with jedlo_id 7 sets
						// the key to 7, and assigning null resets it to 0.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_jedrecept", Storage="_Jed_recepty", ThisKey="recept_id", OtherKey="recept_id", IsForeignKey=true)]
		public Jed_recepty Jed_recepty
		{
			get
			{
				return this._Jed_recepty.Entity;
			}
			set
			{
				Jed_recepty previousValue = this._Jed_recepty.Entity;
				// Same steps as Jed_jedla: detach from the old Jed_recepty's collection, attach to
				// the new one, and copy its recept_id into the key field, or 0 for null.
				if (((previousValue != value) 
							|| (this._Jed_recepty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_recepty.Entity = null;
						previousValue.Jed_jedrecepts.Remove(this);
					}
					this._Jed_recepty.Entity = value;
					if ((value != null))
					{
						value.Jed_jedrecepts.Add(this);
						this._recept_id = value.recept_id;
					}
					else
					{
						this._recept_id = default(int);
					}
					this.SendPropertyChanged("Jed_recepty");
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
				// A new event-args object carrying the property name is built on each call, unlike
				// the shared one used for PropertyChanging.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
