/*
 * Maps each row of the dbo.Jed_receptnutric table to an object for LINQ to SQL, with one property
 * per column and an optional reference to a Jed_recepty row through recept_id. Each column setter
 * runs the same sequence: return if the value is unchanged, call the partial Changing hook, raise
 * PropertyChanging, store the field, raise PropertyChanged with the property name, then call the
 * partial Changed hook. recept_id adds one step before that sequence. Once the Jed_recepty
 * reference has been loaded or assigned, recept_id can change only through the Jed_recepty
 * property. That setter rewrites the key and moves this object between the Jed_receptnutrics
 * collections of the old and new parents.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_receptnutric")]
	public partial class Jed_receptnutric : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name is passed to every PropertyChanging
		/// call. Listeners learn that the entity is about to change, but not which property, and no
		/// new args object is allocated per call.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _nutric_id;

		/// <summary>
		/// Foreign key to Jed_recepty. The Jed_recepty setter writes this field directly, so it can
		/// change without recept_id's hooks or events firing.
		/// </summary>
		private System.Nullable<int> _recept_id;

		private System.Nullable<int> _jedlo_id;

		private int _skup_sys;

		private System.Nullable<decimal> _energet1;

		private System.Nullable<decimal> _energet2;

		private System.Nullable<decimal> _bielkoviny;

		private System.Nullable<decimal> _tuky;

		private System.Nullable<decimal> _kyselina;

		private System.Nullable<decimal> _sacharidy;

		private System.Nullable<decimal> _vlaknina;

		private System.Nullable<decimal> _vapnik;

		private System.Nullable<decimal> _zelezo;

		private System.Nullable<decimal> _vitamina;

		private System.Nullable<decimal> _vitaminb1;

		private System.Nullable<decimal> _vitaminb2;

		private System.Nullable<decimal> _vitaminc;

		private System.Nullable<decimal> _vitamine;

		private System.Nullable<decimal> _hporcie;

		private System.Nullable<decimal> _hmasa;

		private System.Nullable<decimal> _hstavy;

		/// <summary>
		/// Holds the referenced Jed_recepty. Its HasLoadedOrAssignedValue flag decides whether
		/// recept_id may still be set directly.
		/// </summary>
		private EntityRef<Jed_recepty> _Jed_recepty;

		#region Extensibility Method Definitions
		/// <summary>
		/// These partial hooks have no body here. Where no other part of the class implements one,
		/// C# removes the calls to it, so each property's Changing and Changed hooks cost nothing
		/// until someone implements them.
		/// </summary>
		partial void OnLoaded();
		partial void OnValidate(global::System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void Onnutric_idChanging(int value);
		partial void Onnutric_idChanged();
		partial void Onrecept_idChanging(global::System.Nullable<int> value);
		partial void Onrecept_idChanged();
		partial void Onjedlo_idChanging(global::System.Nullable<int> value);
		partial void Onjedlo_idChanged();
		partial void Onskup_sysChanging(int value);
		partial void Onskup_sysChanged();
		partial void Onenerget1Changing(global::System.Nullable<decimal> value);
		partial void Onenerget1Changed();
		partial void Onenerget2Changing(global::System.Nullable<decimal> value);
		partial void Onenerget2Changed();
		partial void OnbielkovinyChanging(global::System.Nullable<decimal> value);
		partial void OnbielkovinyChanged();
		partial void OntukyChanging(global::System.Nullable<decimal> value);
		partial void OntukyChanged();
		partial void OnkyselinaChanging(global::System.Nullable<decimal> value);
		partial void OnkyselinaChanged();
		partial void OnsacharidyChanging(global::System.Nullable<decimal> value);
		partial void OnsacharidyChanged();
		partial void OnvlakninaChanging(global::System.Nullable<decimal> value);
		partial void OnvlakninaChanged();
		partial void OnvapnikChanging(global::System.Nullable<decimal> value);
		partial void OnvapnikChanged();
		partial void OnzelezoChanging(global::System.Nullable<decimal> value);
		partial void OnzelezoChanged();
		partial void OnvitaminaChanging(global::System.Nullable<decimal> value);
		partial void OnvitaminaChanged();
		partial void Onvitaminb1Changing(global::System.Nullable<decimal> value);
		partial void Onvitaminb1Changed();
		partial void Onvitaminb2Changing(global::System.Nullable<decimal> value);
		partial void Onvitaminb2Changed();
		partial void OnvitamincChanging(global::System.Nullable<decimal> value);
		partial void OnvitamincChanged();
		partial void OnvitamineChanging(global::System.Nullable<decimal> value);
		partial void OnvitamineChanged();
		partial void OnhporcieChanging(global::System.Nullable<decimal> value);
		partial void OnhporcieChanged();
		partial void OnhmasaChanging(global::System.Nullable<decimal> value);
		partial void OnhmasaChanged();
		partial void OnhstavyChanging(global::System.Nullable<decimal> value);
		partial void OnhstavyChanged();
		#endregion

		/// <summary>
		/// Starts with an EntityRef that has nothing loaded or assigned, so recept_id stays
		/// directly settable until Jed_recepty is touched. OnCreated runs last, after that setup.
		/// </summary>
		public Jed_receptnutric()
		{
			this._Jed_recepty = default(EntityRef<Jed_recepty>);
			OnCreated();
		}

		/// <summary>
		/// The database generates this identity key on insert, and AutoSync.OnInsert makes LINQ to
		/// SQL read the new value back into _nutric_id afterwards. UpdateCheck.Never, as on every
		/// column here, keeps the column's original value out of the concurrency check on update
		/// and delete.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nutric_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int nutric_id
		{
			get
			{
				return this._nutric_id;
			}
			set
			{
				// Because of this inequality guard, assigning the current value raises no events
				// and calls no hooks. The same guard opens every setter below.
				if ((this._nutric_id != value))
				{
					this.Onnutric_idChanging(value);
					// PropertyChanging is raised before the field is written, so a listener can
					// still read the old value.
					this.SendPropertyChanging();
					this._nutric_id = value;
					this.SendPropertyChanged("nutric_id");
					this.Onnutric_idChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recept_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> recept_id
		{
			get
			{
				return this._recept_id;
			}
			set
			{
				if ((this._recept_id != value))
				{
					// If the reference is already loaded or assigned, changing the key alone would
					// leave it disagreeing with the referenced object. The setter therefore throws
					// before any hook or event runs, and the parent has to be changed through
					// Jed_recepty instead. Setting the same value passes silently because of the
					// guard above.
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

		/// <summary>
		/// Unlike recept_id, this key has no association in this class. Its setter never throws,
		/// and nothing keeps it in line with another object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> jedlo_id
		{
			get
			{
				return this._jedlo_id;
			}
			set
			{
				if ((this._jedlo_id != value))
				{
					this.Onjedlo_idChanging(value);
					this.SendPropertyChanging();
					this._jedlo_id = value;
					this.SendPropertyChanged("jedlo_id");
					this.Onjedlo_idChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skup_sys", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int skup_sys
		{
			get
			{
				return this._skup_sys;
			}
			set
			{
				if ((this._skup_sys != value))
				{
					this.Onskup_sysChanging(value);
					this.SendPropertyChanging();
					this._skup_sys = value;
					this.SendPropertyChanged("skup_sys");
					this.Onskup_sysChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(10,1) keeps one digit after the point. energet2 uses the same type, while the
		/// columns from bielkoviny to vitamine use Decimal(9,3).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_energet1", DbType="Decimal(10,1)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> energet1
		{
			get
			{
				return this._energet1;
			}
			set
			{
				// Lifted != on Nullable<decimal> treats null to null as unchanged and null to 0 as
				// a change. Decimal equality ignores scale, so setting 2.50 over 2.5 is skipped
				// and the field keeps 2.5.
				if ((this._energet1 != value))
				{
					this.Onenerget1Changing(value);
					this.SendPropertyChanging();
					this._energet1 = value;
					this.SendPropertyChanged("energet1");
					this.Onenerget1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_energet2", DbType="Decimal(10,1)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> energet2
		{
			get
			{
				return this._energet2;
			}
			set
			{
				if ((this._energet2 != value))
				{
					this.Onenerget2Changing(value);
					this.SendPropertyChanging();
					this._energet2 = value;
					this.SendPropertyChanged("energet2");
					this.Onenerget2Changed();
				}
			}
		}
		
		/// <summary>
		/// Decimal(9,3) allows six digits before the point and three after. 999999.999 fits, but
		/// 1000000 is too large for the column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bielkoviny", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> bielkoviny
		{
			get
			{
				return this._bielkoviny;
			}
			set
			{
				if ((this._bielkoviny != value))
				{
					this.OnbielkovinyChanging(value);
					this.SendPropertyChanging();
					this._bielkoviny = value;
					this.SendPropertyChanged("bielkoviny");
					this.OnbielkovinyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tuky", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> tuky
		{
			get
			{
				return this._tuky;
			}
			set
			{
				if ((this._tuky != value))
				{
					this.OntukyChanging(value);
					this.SendPropertyChanging();
					this._tuky = value;
					this.SendPropertyChanged("tuky");
					this.OntukyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kyselina", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> kyselina
		{
			get
			{
				return this._kyselina;
			}
			set
			{
				if ((this._kyselina != value))
				{
					this.OnkyselinaChanging(value);
					this.SendPropertyChanging();
					this._kyselina = value;
					this.SendPropertyChanged("kyselina");
					this.OnkyselinaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_sacharidy", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> sacharidy
		{
			get
			{
				return this._sacharidy;
			}
			set
			{
				if ((this._sacharidy != value))
				{
					this.OnsacharidyChanging(value);
					this.SendPropertyChanging();
					this._sacharidy = value;
					this.SendPropertyChanged("sacharidy");
					this.OnsacharidyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vlaknina", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vlaknina
		{
			get
			{
				return this._vlaknina;
			}
			set
			{
				if ((this._vlaknina != value))
				{
					this.OnvlakninaChanging(value);
					this.SendPropertyChanging();
					this._vlaknina = value;
					this.SendPropertyChanged("vlaknina");
					this.OnvlakninaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vapnik", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vapnik
		{
			get
			{
				return this._vapnik;
			}
			set
			{
				if ((this._vapnik != value))
				{
					this.OnvapnikChanging(value);
					this.SendPropertyChanging();
					this._vapnik = value;
					this.SendPropertyChanged("vapnik");
					this.OnvapnikChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_zelezo", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> zelezo
		{
			get
			{
				return this._zelezo;
			}
			set
			{
				if ((this._zelezo != value))
				{
					this.OnzelezoChanging(value);
					this.SendPropertyChanging();
					this._zelezo = value;
					this.SendPropertyChanged("zelezo");
					this.OnzelezoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vitamina", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vitamina
		{
			get
			{
				return this._vitamina;
			}
			set
			{
				if ((this._vitamina != value))
				{
					this.OnvitaminaChanging(value);
					this.SendPropertyChanging();
					this._vitamina = value;
					this.SendPropertyChanged("vitamina");
					this.OnvitaminaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vitaminb1", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vitaminb1
		{
			get
			{
				return this._vitaminb1;
			}
			set
			{
				if ((this._vitaminb1 != value))
				{
					this.Onvitaminb1Changing(value);
					this.SendPropertyChanging();
					this._vitaminb1 = value;
					this.SendPropertyChanged("vitaminb1");
					this.Onvitaminb1Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vitaminb2", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vitaminb2
		{
			get
			{
				return this._vitaminb2;
			}
			set
			{
				if ((this._vitaminb2 != value))
				{
					this.Onvitaminb2Changing(value);
					this.SendPropertyChanging();
					this._vitaminb2 = value;
					this.SendPropertyChanged("vitaminb2");
					this.Onvitaminb2Changed();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vitaminc", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vitaminc
		{
			get
			{
				return this._vitaminc;
			}
			set
			{
				if ((this._vitaminc != value))
				{
					this.OnvitamincChanging(value);
					this.SendPropertyChanging();
					this._vitaminc = value;
					this.SendPropertyChanged("vitaminc");
					this.OnvitamincChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_vitamine", DbType="Decimal(9,3)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> vitamine
		{
			get
			{
				return this._vitamine;
			}
			set
			{
				if ((this._vitamine != value))
				{
					this.OnvitamineChanging(value);
					this.SendPropertyChanging();
					this._vitamine = value;
					this.SendPropertyChanged("vitamine");
					this.OnvitamineChanged();
				}
			}
		}

		/// <summary>
		/// Decimal(10,0) holds whole numbers only. hmasa and hstavy below share this type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hporcie", DbType="Decimal(10,0)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> hporcie
		{
			get
			{
				return this._hporcie;
			}
			set
			{
				if ((this._hporcie != value))
				{
					this.OnhporcieChanging(value);
					this.SendPropertyChanging();
					this._hporcie = value;
					this.SendPropertyChanged("hporcie");
					this.OnhporcieChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hmasa", DbType="Decimal(10,0)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> hmasa
		{
			get
			{
				return this._hmasa;
			}
			set
			{
				if ((this._hmasa != value))
				{
					this.OnhmasaChanging(value);
					this.SendPropertyChanging();
					this._hmasa = value;
					this.SendPropertyChanged("hmasa");
					this.OnhmasaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hstavy", DbType="Decimal(10,0)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> hstavy
		{
			get
			{
				return this._hstavy;
			}
			set
			{
				if ((this._hstavy != value))
				{
					this.OnhstavyChanging(value);
					this.SendPropertyChanging();
					this._hstavy = value;
					this.SendPropertyChanged("hstavy");
					this.OnhstavyChanged();
				}
			}
		}

		/// <summary>
		/// The association joins recept_id here to Jed_recepty.recept_id. IsForeignKey marks this
		/// side as the one that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_recepty_Jed_receptnutric", Storage="_Jed_recepty", ThisKey="recept_id", OtherKey="recept_id", IsForeignKey=true)]
		public Jed_recepty Jed_recepty
		{
			get
			{
				return this._Jed_recepty.Entity;
			}
			set
			{
				Jed_recepty previousValue = this._Jed_recepty.Entity;
				// The second condition lets an assignment through even when value equals
				// previousValue, as long as nothing was loaded or assigned yet. For example,
				// assigning null to a new object still marks the reference as assigned and sets
				// _recept_id to null.
				if (((previousValue != value) 
							|| (this._Jed_recepty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If Remove calls back into this
						// setter, previousValue then reads null and the detach does not run twice.
						this._Jed_recepty.Entity = null;
						previousValue.Jed_receptnutrics.Remove(this);
					}
					this._Jed_recepty.Entity = value;
					if ((value != null))
					{
						// Adding this object to the new parent's collection keeps both sides in
						// step without a separate call.
						value.Jed_receptnutrics.Add(this);
						// Copies the parent's key straight into the field, skipping the recept_id
						// setter and its throw. For example, a parent whose recept_id is 7 leaves
						// this.recept_id at 7.
						this._recept_id = value.recept_id;
					}
					else
					{
						// With no parent, the key becomes null, which the nullable Int column can
						// store.
						this._recept_id = default(Nullable<int>);
					}
					// Only a Jed_recepty change is announced. No recept_id event is raised, even
					// though the key changed along with the reference.
					this.SendPropertyChanged("Jed_recepty");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a subclass can replace or extend the notification. It does nothing when
		/// there are no subscribers.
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
				// A new PropertyChangedEventArgs is built on each call, carrying the name string
				// passed by the setter. Listeners that filter by name rely on that string matching
				// the property.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
