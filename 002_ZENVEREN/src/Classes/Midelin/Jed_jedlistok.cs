/*
 * Maps rows of dbo.Jed_jedlistok for LINQ to SQL and links each row to other entities. druh_id and
 * vyt_id are foreign keys to a Jed_druhy parent and a Jed_uziv parent, and an EntitySet holds the
 * Jed_jedla children joined on jedlist_id. Setters raise PropertyChanging and PropertyChanged
 * around each real change so a DataContext can track the row. Each foreign key stays in step with
 * its reference property. The child set's attach and detach callbacks set or clear each child's
 * Jed_jedlistok when the set gains or loses it.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_jedlistok")]
	public class Jed_jedlistok : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _jedlist_id;
		
		private int _druh_id;
		
		private System.DateTime _dat_vyst;
		
		private string _cislo;
		
		private System.DateTime _jed_od;
		
		private System.DateTime _jed_do;
		
		private int _vyt_id;
		
		private string _text_pred;
		
		private string _text_za;
		
		private bool _web;
		
		/// <summary>
		/// Holds the children whose jedlist_id matches this row. The set calls attach_Jed_jedlas on
		/// each add and detach_Jed_jedlas on each remove.
		/// </summary>
		private EntitySet<Jed_jedla> _Jed_jedlas;
		
		private EntityRef<Jed_druhy> _Jed_druhy;
		
		private EntityRef<Jed_uziv> _Jed_uziv;
		
		public Jed_jedlistok()
		{
			// The set is built here with its two callbacks, so it exists before any caller adds
			// children; both references start empty and unloaded.
			this._Jed_jedlas = new EntitySet<Jed_jedla>(new Action<Jed_jedla>(this.attach_Jed_jedlas), new Action<Jed_jedla>(this.detach_Jed_jedlas));
			this._Jed_druhy = default(EntityRef<Jed_druhy>);
			this._Jed_uziv = default(EntityRef<Jed_uziv>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlist_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int jedlist_id
		{
			get { return this._jedlist_id; }
			set
			{
				if ((this._jedlist_id != value))
				{
					this.SendPropertyChanging();
					this._jedlist_id = value;
					this.SendPropertyChanged("jedlist_id");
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
					// Once a Jed_druhy object is loaded or assigned, changing the raw key would
					// contradict it, so this throws ForeignKeyReferenceAlreadyHasValueException;
					// assign Jed_druhy instead. vyt_id follows the same rule with Jed_uziv.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_vyst", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_vyst
		{
			get { return this._dat_vyst; }
			set
			{
				if ((this._dat_vyst != value))
				{
					this.SendPropertyChanging();
					this._dat_vyst = value;
					this.SendPropertyChanged("dat_vyst");
				}
			}
		}
		
		/// <summary>
		/// Unlike the int keys here, cislo is fixed-width Char(12) text, so loaded values come back
		/// space-padded to 12 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cislo", DbType="Char(12) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string cislo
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
		
		/// <summary>
		/// No setter here relates jed_od to jed_do or dat_vyst; each DateTime is stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jed_od", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime jed_od
		{
			get { return this._jed_od; }
			set
			{
				if ((this._jed_od != value))
				{
					this.SendPropertyChanging();
					this._jed_od = value;
					this.SendPropertyChanged("jed_od");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jed_do", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime jed_do
		{
			get { return this._jed_do; }
			set
			{
				if ((this._jed_do != value))
				{
					this.SendPropertyChanging();
					this._jed_do = value;
					this.SendPropertyChanged("jed_do");
				}
			}
		}
		
		/// <summary>
		/// This key into Jed_uziv matches that entity's uziv_id, not a column of the same name, as
		/// the association below declares.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vyt_id", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int vyt_id
		{
			get { return this._vyt_id; }
			set
			{
				if ((this._vyt_id != value))
				{
					if (this._Jed_uziv.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._vyt_id = value;
					this.SendPropertyChanged("vyt_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_text_pred", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string text_pred
		{
			get { return this._text_pred; }
			set
			{
				if ((this._text_pred != value))
				{
					this.SendPropertyChanging();
					this._text_pred = value;
					this.SendPropertyChanged("text_pred");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_text_za", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string text_za
		{
			get { return this._text_za; }
			set
			{
				if ((this._text_za != value))
				{
					this.SendPropertyChanging();
					this._text_za = value;
					this.SendPropertyChanged("text_za");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_web", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool web
		{
			get { return this._web; }
			set
			{
				if ((this._web != value))
				{
					this.SendPropertyChanging();
					this._web = value;
					this.SendPropertyChanged("web");
				}
			}
		}
		
		/// <summary>
		/// The setter does not swap the instance: Assign replaces the set's contents, so the attach
		/// and detach callbacks run for the items it adds and removes.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedlistok_Jed_jedla", Storage="_Jed_jedlas", ThisKey="jedlist_id", OtherKey="jedlist_id")]
		public EntitySet<Jed_jedla> Jed_jedlas
		{
			get { return this._Jed_jedlas; }
			set { this._Jed_jedlas.Assign(value); }
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_druhy_Jed_jedlistok", Storage="_Jed_druhy", ThisKey="druh_id", OtherKey="druh_id", IsForeignKey=true)]
		public Jed_druhy Jed_druhy
		{
			get { return this._Jed_druhy.Entity; }
			set
			{
				Jed_druhy previousValue = this._Jed_druhy.Entity;
				// The setter proceeds on a real change, or on first use while the reference is
				// still unloaded. So even assigning null marks the reference as assigned, and
				// after that the druh_id setter throws.
				if (((previousValue != value) 
							|| (this._Jed_druhy.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before removing this object from the old
						// parent's list. Any reassignment caused by that removal then sees no
						// change and stops.
						this._Jed_druhy.Entity = null;
						previousValue.Jed_jedlistoks.Remove(this);
					}
					this._Jed_druhy.Entity = value;
					if ((value != null))
					{
						value.Jed_jedlistoks.Add(this);
						// The key is copied into the field rather than through druh_id, whose
						// setter would now throw. A parent with druh_id 3 sets 3 here, and null
						// sets 0.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_uziv_Jed_jedlistok", Storage="_Jed_uziv", ThisKey="vyt_id", OtherKey="uziv_id", IsForeignKey=true)]
		public Jed_uziv Jed_uziv
		{
			get { return this._Jed_uziv.Entity; }
			set
			{
				Jed_uziv previousValue = this._Jed_uziv.Entity;
				if (((previousValue != value) 
							|| (this._Jed_uziv.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_uziv.Entity = null;
						previousValue.Jed_jedlistoks.Remove(this);
					}
					this._Jed_uziv.Entity = value;
					if ((value != null))
					{
						value.Jed_jedlistoks.Add(this);
						// The key comes from the parent's uziv_id: a Jed_uziv with uziv_id 12 sets
						// vyt_id to 12, and null resets it to 0.
						this._vyt_id = value.uziv_id;
					}
					else
					{
						this._vyt_id = default(int);
					}
					this.SendPropertyChanged("Jed_uziv");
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
		
		/// <summary>
		/// The set calls this when a Jed_jedla is added. It first raises changing on this parent,
		/// then points the child's Jed_jedlistok here.
		/// </summary>
		private void attach_Jed_jedlas(Jed_jedla entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedlistok = this;
		}
		
		/// <summary>
		/// The set calls this on removal. It raises changing on this parent, then sets the child's
		/// Jed_jedlistok to null.
		/// </summary>
		private void detach_Jed_jedlas(Jed_jedla entity)
		{
			this.SendPropertyChanging();
			entity.Jed_jedlistok = null;
		}
	}
}
#pragma warning restore 1591
