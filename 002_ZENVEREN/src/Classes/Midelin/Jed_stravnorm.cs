/*
 * Maps a row of dbo.Jed_stravnorm for LINQ to SQL. It is a link row whose composite key strav_id
 * plus norm_id pairs one Jed_stravnici with one Jed_normy. Each id can be set directly only while
 * its association is unset. Setting Jed_normy or Jed_stravnici instead moves this row between the
 * parents' Jed_stravnorms collections and copies the parent's id. Setters skip equal values and
 * raise PropertyChanging before the store and PropertyChanged after it, so a DataContext can track
 * the change.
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravnorm")]
	public class Jed_stravnorm : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _strav_id;
		
		private int _norm_id;
		
		private EntityRef<Jed_normy> _Jed_normy;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
        public Jed_stravnorm()
		{
			this._Jed_normy = default(EntityRef<Jed_normy>);
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_strav_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int strav_id
		{
			get
			{
				return this._strav_id;
			}
			set
			{
				if ((this._strav_id != value))
				{
					// Throws once the Jed_stravnici reference is loaded or assigned, because the
					// key would then no longer match the referenced entity. Change Jed_stravnici
					// instead.
					if (this._Jed_stravnici.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_norm_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int norm_id
		{
			get
			{
				return this._norm_id;
			}
			set
			{
				if ((this._norm_id != value))
				{
					if (this._Jed_normy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._norm_id = value;
					this.SendPropertyChanged("norm_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_normy_Jed_stravnorm", Storage="_Jed_normy", ThisKey="norm_id", OtherKey="norm_id", IsForeignKey=true)]
		public Jed_normy Jed_normy
		{
			get
			{
				return this._Jed_normy.Entity;
			}
			set
			{
				Jed_normy previousValue = this._Jed_normy.Entity;
				// A first assignment proceeds even when old and new are both null. It marks the
				// reference as assigned and leaves norm_id at 0.
				if (((previousValue != value) 
							|| (this._Jed_normy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means a call back into this setter
						// with null finds previousValue equal to value, and so does nothing.
						this._Jed_normy.Entity = null;
						previousValue.Jed_stravnorms.Remove(this);
					}
					this._Jed_normy.Entity = value;
					if ((value != null))
					{
						value.Jed_stravnorms.Add(this);
						// The backing field is written directly because the norm_id setter would
						// throw now that the reference is assigned. When value is null the key
						// becomes 0.
						this._norm_id = value.norm_id;
					}
					else
					{
						this._norm_id = default(int);
					}
					this.SendPropertyChanged("Jed_normy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravnorm", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
		public Jed_stravnici Jed_stravnici
		{
			get
			{
				return this._Jed_stravnici.Entity;
			}
			set
			{
				Jed_stravnici previousValue = this._Jed_stravnici.Entity;
				if (((previousValue != value) 
							|| (this._Jed_stravnici.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_stravnici.Entity = null;
						previousValue.Jed_stravnorms.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravnorms.Add(this);
						this._strav_id = value.strav_id;
					}
					else
					{
						this._strav_id = default(int);
					}
					this.SendPropertyChanged("Jed_stravnici");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised with the shared empty-name args, meaning the whole row is about to change.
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
	}
}
#pragma warning restore 1591
