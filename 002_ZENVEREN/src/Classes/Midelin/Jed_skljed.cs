// 
// Toto je zdrojový kód souboru, který byl automaticky vygenerován trasovacím nástrojem SQLMetal.exe
//  Verze nástroje: 9.0.30729.1
// 
// Nezapomeòte, že provedením jakýchkoli zmìn v tomto souboru mohou být
// zmìny také v pøípadì pozdìjšího generování souboru.
// 
namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_skljed")]
	public partial class Jed_skljed : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Required for data binding")]
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Together with _jedlo_id this forms the two-column primary key; each of the two fields is
		/// also a foreign key guarded by its own reference.
		/// </summary>
		private int _doklad_id;
		
		private int _jedlo_id;
		
		private EntityRef<Jed_jedla> _Jed_jedla;
		
		private EntityRef<Jed_sklhl> _Jed_sklhl;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void Ondoklad_idChanging(int value);
    partial void Ondoklad_idChanged();
    partial void Onjedlo_idChanging(int value);
    partial void Onjedlo_idChanged();
    #endregion
		
		/// <summary>
		/// Both references start unassigned, so doklad_id and jedlo_id can be set directly until a
		/// parent is loaded or assigned.
		/// </summary>
		public Jed_skljed()
		{
			this._Jed_jedla = default(EntityRef<Jed_jedla>);
			this._Jed_sklhl = default(EntityRef<Jed_sklhl>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_doklad_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int doklad_id
		{
			get
			{
				return this._doklad_id;
			}
			set
			{
				if ((this._doklad_id != value))
				{
					// Throws once Jed_sklhl is loaded or assigned; after that, change the key by
					// assigning the Jed_sklhl reference.
					if (this._Jed_sklhl.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Ondoklad_idChanging(value);
					this.SendPropertyChanging();
					this._doklad_id = value;
					this.SendPropertyChanged("doklad_id");
					this.Ondoklad_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(UpdateCheck=UpdateCheck.Never, Storage="_jedlo_id", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					// Throws once Jed_jedla is loaded or assigned; after that, change jedlo_id
					// through that reference.
					if (this._Jed_jedla.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.Onjedlo_idChanging(value);
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
					this.Onjedlo_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_jedla_Jed_skljed", Storage="_Jed_jedla", ThisKey="jedlo_id", OtherKey="jedlo_id", IsForeignKey=true)]
		public Jed_jedla Jed_jedla
		{
			get
			{
				return this._Jed_jedla.Entity;
			}
			set
			{
				Jed_jedla previousValue = this._Jed_jedla.Entity;
				if (((previousValue != value) 
							|| (this._Jed_jedla.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Jed_jedla.Entity = null;
						previousValue.Jed_skljeds.Remove(this);
					}
					this._Jed_jedla.Entity = value;
					if ((value != null))
					{
						value.Jed_skljeds.Add(this);
						// The key is written to the field, bypassing the jedlo_id guard; only
						// Jed_jedla is announced.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_sklhl_Jed_skljed", Storage="_Jed_sklhl", ThisKey="doklad_id", OtherKey="doklad_id", IsForeignKey=true)]
		public Jed_sklhl Jed_sklhl
		{
			get
			{
				return this._Jed_sklhl.Entity;
			}
			set
			{
				Jed_sklhl previousValue = this._Jed_sklhl.Entity;
				// Take s.Jed_sklhl = h on a new s. Previous is null, so the block runs and Entity
				// becomes h. h.Jed_skljeds.Add(s) then runs attach_Jed_skljeds, which assigns
				// s.Jed_sklhl = h again. Previous now equals h and the reference is marked
				// assigned, so that nested call does nothing.
				if (((previousValue != value) 
							|| (this._Jed_sklhl.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared first, so the detach callback run by Remove, which
						// sets this reference to null, finds it already null and returns.
						this._Jed_sklhl.Entity = null;
						previousValue.Jed_skljeds.Remove(this);
					}
					this._Jed_sklhl.Entity = value;
					if ((value != null))
					{
						value.Jed_skljeds.Add(this);
						// Copies h.doklad_id as it is now; a parent not yet inserted still holds
						// 0, because its identity comes from the database.
						this._doklad_id = value.doklad_id;
					}
					else
					{
						// doklad_id is a plain int, so detaching leaves 0 in this primary-key
						// column.
						this._doklad_id = default(int);
					}
					this.SendPropertyChanged("Jed_sklhl");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2", Justification="Code is generated by the LINQ to SQL code generator.")]
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2", Justification="Code is generated by the LINQ to SQL code generator.")]
		protected virtual void SendPropertyChanged(String propertyName)
		{
			// Listeners receive the changed property's name; the two reference setters pass
			// Jed_jedla or Jed_sklhl rather than the key names.
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
