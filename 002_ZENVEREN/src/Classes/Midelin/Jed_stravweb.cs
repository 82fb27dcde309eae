/*
 * Maps a row of dbo.Jed_stravweb for LINQ to SQL. It is a link row whose composite key strav_id
 * plus webkont_id pairs one Jed_stravnici with one Jed_webkont. Each id setter refuses changes
 * once its association is loaded or assigned; after that, the pairing changes only through
 * Jed_stravnici or Jed_webkont. Those association setters move the row between the parents'
 * Jed_stravwebs collections and copy the parent's id into the key field. They raise
 * PropertyChanging first, so a DataContext records the old state.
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravweb")]
	public class Jed_stravweb : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _strav_id;
		
		private int _webkont_id;
		
		private EntityRef<Jed_stravnici> _Jed_stravnici;
		
		private EntityRef<Jed_webkont> _Jed_webkont;
		
        public Jed_stravweb()
		{
			this._Jed_stravnici = default(EntityRef<Jed_stravnici>);
			this._Jed_webkont = default(EntityRef<Jed_webkont>);
		}

		/// <summary>
		/// Both key columns use UpdateCheck.Never, so an update matches the row on its key without
		/// comparing other column values.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_webkont_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int webkont_id
		{
			get
			{
				return this._webkont_id;
			}
			set
			{
				if ((this._webkont_id != value))
				{
					// The guard keeps webkont_id and the referenced Jed_webkont from disagreeing.
					// Setting Jed_webkont updates the field without passing through here.
					if (this._Jed_webkont.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._webkont_id = value;
					this.SendPropertyChanged("webkont_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravweb", Storage="_Jed_stravnici", ThisKey="strav_id", OtherKey="strav_id", IsForeignKey=true)]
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
						previousValue.Jed_stravwebs.Remove(this);
					}
					this._Jed_stravnici.Entity = value;
					if ((value != null))
					{
						value.Jed_stravwebs.Add(this);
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_webkont_Jed_stravweb", Storage="_Jed_webkont", ThisKey="webkont_id", OtherKey="webkont_id", IsForeignKey=true)]
		public Jed_webkont Jed_webkont
		{
			get
			{
				return this._Jed_webkont.Entity;
			}
			set
			{
				Jed_webkont previousValue = this._Jed_webkont.Entity;
				// The HasLoadedOrAssignedValue test lets a first null assignment through. That
				// marks the reference as assigned and sets webkont_id to 0.
				if (((previousValue != value) 
							|| (this._Jed_webkont.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before removal, so a call back into this setter with null sees
						// no change and returns at once.
						this._Jed_webkont.Entity = null;
						previousValue.Jed_stravwebs.Remove(this);
					}
					this._Jed_webkont.Entity = value;
					if ((value != null))
					{
						value.Jed_stravwebs.Add(this);
						// Copies the new parent's webkont_id, so the key follows the parent. For
						// example, assigning a Jed_webkont whose webkont_id is 7 sets this row's
						// webkont_id to 7.
						this._webkont_id = value.webkont_id;
					}
					else
					{
						this._webkont_id = default(int);
					}
					this.SendPropertyChanged("Jed_webkont");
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
