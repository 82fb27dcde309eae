/*
 * Maps one row of dbo.Jed_receptskup for LINQ to SQL; the row links a Jed_recepty row to a
 * Jed_skupiny row. Its primary key is the pair recept_id and skup_id, and each half is also a
 * foreign key with its own object reference. The reference setters keep the key in step and move
 * this row between the parents' Jed_receptskups collections. The key setters refuse direct changes
 * once the matching reference is set. Every setter notifies in the same order: Changing hook,
 * PropertyChanging, store, PropertyChanged, Changed hook.
 */
namespace ZENVEREN.Classes.Midelin {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptskup")]
	public partial class Jed_receptskup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _recept_id;
		
		private int _skup_id;
		
		private System.Data.Linq.EntityRef<Jed_recepty> _Jed_recepty;
		
		private System.Data.Linq.EntityRef<Jed_skupiny> _Jed_skupiny;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onrecept_idChanging(int value);
		partial void Onrecept_idChanged();
		partial void Onskup_idChanging(int value);
		partial void Onskup_idChanged();
		#endregion
		
		public Jed_receptskup()
		{
			this._Jed_recepty = default(System.Data.Linq.EntityRef<Jed_recepty>);
			this._Jed_skupiny = default(System.Data.Linq.EntityRef<Jed_skupiny>);
			OnCreated();
		}

		/// <summary>
		/// One half of a two-column primary key with skup_id. Neither half is generated by the
		/// database, so both values come from code, set directly or copied in by assigning the
		/// references.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_recept_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Once Jed_recepty is loaded or assigned, changing recept_id directly throws
					// ForeignKeyReferenceAlreadyHasValueException; assign a different Jed_recepty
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never, Storage="_skup_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptskup", Storage="_Jed_recepty", ThisKey="recept_id", OtherKey="recept_id", IsForeignKey=true)]
		public Jed_recepty Jed_recepty
		{
			get
			{
				return this._Jed_recepty.Entity;
			}
			set
			{
				Jed_recepty previousValue = this._Jed_recepty.Entity;
				// Runs for a new parent, or for a reference never loaded or assigned. The old
				// parent loses this row from Jed_receptskups, the new one gains it, and recept_id
				// is copied over. For example, a Jed_recepty with recept_id 7 sets recept_id to 7,
				// while null sets it to 0.
				if (((previousValue != value) 
							|| (this._Jed_recepty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove, so a re-entrant null assignment made while the
						// old collection updates finds nothing left to change.
						this._Jed_recepty.Entity = null;
						previousValue.Jed_receptskups.Remove(this);
					}
					this._Jed_recepty.Entity = value;
					if ((value != null))
					{
						value.Jed_receptskups.Add(this);
						// Set through the field because the recept_id setter would now throw.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_skupiny_Jed_receptskup", Storage="_Jed_skupiny", ThisKey="skup_id", OtherKey="skup_id", IsForeignKey=true)]
		public Jed_skupiny Jed_skupiny
		{
			get
			{
				return this._Jed_skupiny.Entity;
			}
			set
			{
				Jed_skupiny previousValue = this._Jed_skupiny.Entity;
				// Same steps for the group side: skup_id follows the assigned Jed_skupiny, or
				// becomes 0 when it is set to null.
				if (((previousValue != value) 
							|| (this._Jed_skupiny.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_skupiny.Entity = null;
						previousValue.Jed_receptskups.Remove(this);
					}
					this._Jed_skupiny.Entity = value;
					if ((value != null))
					{
						value.Jed_receptskups.Add(this);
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
