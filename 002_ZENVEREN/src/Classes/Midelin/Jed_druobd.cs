/*
 * Maps rows of the dbo.Jed_druobd table for LINQ to SQL, with a foreign key druh_id that points at
 * a Jed_druhy parent. Each setter ignores a value equal to the current one. Otherwise it raises
 * PropertyChanging, stores the value, then raises PropertyChanged, so a DataContext can track
 * edits. The Jed_druhy reference setter rewrites druh_id, and once that reference is loaded or
 * assigned, the druh_id setter refuses changes.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_druobd")]
	public class Jed_druobd : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance serves every PropertyChanging call. Its empty name says only that
		/// this object will change, and it costs no allocation per edit.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _druobd_id;
		
		private int _druh_id;
		
		private System.DateTime _od;
		
		private System.DateTime _do;
		
		private int _cislo;
		
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		public Jed_druobd()
		{
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
		}

		/// <summary>
		/// The database creates this identity key, and AutoSync.OnInsert reads it back after
		/// insert, so a new object holds 0 until submitted. UpdateCheck.Never, used on every column
		/// here, keeps them all out of optimistic concurrency checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druobd_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int druobd_id
		{
			get { return this._druobd_id; }
			set
			{
				if ((this._druobd_id != value))
				{
					this.SendPropertyChanging();
					this._druobd_id = value;
					this.SendPropertyChanged("druobd_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_druh_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int druh_id
		{
			get { return this._druh_id; }
			set
			{
				if ((this._druh_id != value))
				{
					// Changing the raw key while a parent object is loaded or assigned would make
					// the two disagree, so it throws; assign Jed_druhy instead.
					if (this._Jed_druhy.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._druh_id = value;
					this.SendPropertyChanged("druh_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_od", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime od
		{
			get { return this._od; }
			set
			{
				if ((this._od != value))
				{
					this.SendPropertyChanging();
					this._od = value;
					this.SendPropertyChanged("od");
				}
			}
		}
		
		/// <summary>
		/// The column is named do, a C# keyword, so the property needs the @ prefix while Name
		/// keeps the SQL column name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="do", Storage="_do", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime @do
		{
			get { return this._do; }
			set
			{
				if ((this._do != value))
				{
					this.SendPropertyChanging();
					this._do = value;
					this.SendPropertyChanged("do");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cislo", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int cislo
		{
			get { return this._cislo; }
			set
			{
				if ((this._cislo != value))
				{
					this.SendPropertyChanging();
					this._cislo = value;
					this.SendPropertyChanged("cislo");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_druobd", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get { return this._Jed_druhy.Entity; }
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The reference is cleared before removing this object from the old parent's
					// collection. If that removal sets this property back to null, the check above
					// sees no change and does not recurse.
					if ((previousValue != null))
					{
						this._Jed_druhy.Entity = null;
						previousValue.Jed_druobds.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						value.Jed_druobds.Add(this);
						// The key is copied straight into the field because the druh_id setter
						// would now throw. For example, a parent with druh_id 7 sets 7 here, and
						// assigning null resets it to 0.
						this._druh_id = value.druh_id;
					}
					else
					{
						this._druh_id = default(int);
					}
					this.SendPropertyChanged("Jed_druhy");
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
