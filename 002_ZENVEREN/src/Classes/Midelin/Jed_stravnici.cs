/*
 * Maps one row of the dbo.Jed_stravnici table through LINQ to SQL. Each column property raises
 * change events so a data context can track edits, and the association sets keep each child row's
 * back-reference in step with this parent. Unmapped members are layered on top: a display name, a
 * credit balance read fresh from the database and cached on the instance, an order-eligibility
 * check for a date, a static lookup by code, and cached per-day order sums. Each of these helpers
 * opens its own new MidelinDataContext instead of using the one that loaded the entity. The
 * DispCredit and SumOrdersCounts caches persist until they are reset, so callers must clear them
 * to see later database changes.
 */
#pragma warning disable 1591

namespace ZENVEREN.Classes.Midelin
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Only members carrying Column or Association attributes are persisted; FullName, DispCredit,
	/// SumOrdersCounts, MaxFoodPrice and Code live only in memory.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Jed_stravnici")]
	public class Jed_stravnici : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// listeners learn that something is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Not mapped to any column; MaxFoodPrice only stores and returns it, and it starts at 0.
		/// </summary>
		private decimal maxFoodPrice;

		/// <summary>
		/// Backing fields for the mapped columns. Each Column attribute names its field through
		/// Storage, so LINQ to SQL fills these fields directly when materializing a row, without
		/// running the property setters or raising events.
		/// </summary>
		private int _strav_id;

		private string _cislo;

		private string _meno;

		private string _priez;

		private System.Nullable<int> _adrf_id;

		private bool _web;

		private System.DateTime _dat_nast;

		private System.DateTime _dat_ukonc;

		private System.Nullable<int> _platba_typ;

		private string _ulica;

		private string _mesto;

		private string _psc;

		private int _mn_obj;

		private int _mn_max;

		private int _jedlo_def;

		private int _jedlo_obj;

		private string _kontakt;

		private decimal _uhrad_kred;

		private decimal _uhrad_neuh;

		private decimal _uhrad_neuc;

		private string _pozn;

		private string _ucet_kod;

		private string _ucet_cislo;

		private string _rodc;

		private decimal _min_kred;

		private string _posta;

		private bool _neprihlas;

		private int _strav_typ;

		/// <summary>
		/// Child rows whose strav_id matches this row's strav_id. The constructor creates each set
		/// with attach and detach callbacks.
		/// </summary>
		private EntitySet<Jed_jedvyd> _Jed_jedvyds;

		private EntitySet<Jed_jedvydaud> _Jed_jedvydauds;

		private EntitySet<Jed_jedvydhi> _Jed_jedvydhis;

		private EntitySet<Jed_jedvyh> _Jed_jedvyhs;

		private EntitySet<Jed_stravnorm> _Jed_stravnorms;

		private EntitySet<Jed_stravprop> _Jed_stravprops;

		private EntitySet<Jed_stravweb> _Jed_stravwebs;

		private EntitySet<Jed_uhrady> _Jed_uhradies;

		private EntitySet<Jed_vykazstrav> _Jed_vykazstravs;

		public string FullName
		{
			get
			{
				// The name columns are fixed-width Char(35), so values come back padded with
				// trailing spaces. They are trimmed before being joined, so "A" and "B" give "A B"
				// rather than a padded string.
				return GetUserName(null, meno.Trim(), priez.Trim(), null);
			}
		}

		/// <summary>
		/// A null value means not loaded yet. The DispCredit getter then runs GetDispCredit, which
		/// queries the database and stores the result here. A failed query leaves the field null,
		/// so the next read tries again.
		/// </summary>
		private decimal? dispCredit = null;

		public decimal? DispCredit
		{
			get
			{
				if (!dispCredit.HasValue)
				{
					return GetDispCredit();
				}
				else
				{
					return dispCredit;
				}
			}
			// Setting null forces the next read to query the database again; setting a value makes
			// reads return it without any query.
			set
			{
				dispCredit = value;
			}
		}

		/// <summary>
		/// Cache of order sums, keyed by the pair of kind id and day, filled by GetSumOrdersCount.
		/// It is never invalidated automatically; ClearSumOrdersCount empties it.
		/// </summary>
		private List<SumOrdersCount> sumOrdersCounts = new List<SumOrdersCount>();
		public List<SumOrdersCount> SumOrdersCounts
		{
			get
			{
				return sumOrdersCounts;
			}
			set
			{
				sumOrdersCounts = value;
			}
		}

		
		public decimal MaxFoodPrice
		{
            get
            {
                return maxFoodPrice;
            }
            set
            {
                maxFoodPrice = value;
            }
		}

		/// <summary>
		/// Held in memory only and starts as an empty string rather than null.
		/// </summary>
		private string code = "";
		public string Code
		{
			get { return code; }
			set { code = value; }
		}
		/// <summary>
		/// Re-reads the three balance columns for this strav_id through a fresh context and copies
		/// them onto this instance. It then returns uhrad_kred + uhrad_neuh - uhrad_neuc; for
		/// example 10 + 5 - 3 gives 12. If no row matches, the values already on this instance are
		/// used. Any exception is traced and the result is null.
		/// </summary>
		public decimal? GetDispCredit()
		{
			decimal? creditLeft = null;
			try
			{
				MidelinDataContext midelinDC = new MidelinDataContext();

				var query =
					from x in midelinDC.Jed_stravnicis
					where x.strav_id == this.strav_id
					select new { x.uhrad_kred, x.uhrad_neuc, x.uhrad_neuh };

				var data = query.FirstOrDefault();

				if (data != null)
				{
					// These assignments go through the property setters, so each value that
					// differs raises PropertyChanging and PropertyChanged on this instance.
					uhrad_kred = data.uhrad_kred;
					uhrad_neuc = data.uhrad_neuc;
					uhrad_neuh = data.uhrad_neuh;
				}

				var total = uhrad_kred + uhrad_neuh - uhrad_neuc;
				creditLeft = total;
			}
			catch (Exception e)
			{
				// Logs the exception together with a stack trace captured here in the handler,
				// through the application's shared trace source.
				Tools.TraceS.Trace.TraceData(System.Diagnostics.TraceEventType.Error, 0, e, new System.Diagnostics.StackTrace().ToString());
			}
			// Caches the result for later DispCredit reads. A null result stores null, which
			// leaves the balance unloaded.
			this.DispCredit = creditLeft;
			return creditLeft;
		}

		/// <summary>
		/// Joins, in order, the title before, name, surname and title after, with single spaces
		/// between them. Null or empty parts are skipped, so (null, "A", "B", "x") gives "A B x"
		/// and all-empty input gives "". A whitespace-only part is not skipped, but the final Trim
		/// removes any leading or trailing spaces it leaves.
		/// </summary>
		public static string GetUserName(string title_before, string name, string surname, string title_after)
		{
			var usFullName = new List<string>();
			if (!String.IsNullOrEmpty(title_before))
				usFullName.Add(title_before);
			if (!String.IsNullOrEmpty(name))
				usFullName.Add(name);
			if (!String.IsNullOrEmpty(surname))
				usFullName.Add(surname);
			if (!String.IsNullOrEmpty(title_after))
				usFullName.Add(title_after);

			string userName = String.Join(" ", usFullName.ToArray());
			userName = userName.Trim();

			return userName;
		}

		/// <summary>
		/// Returns false for dates before dat_nast or after dat_ukonc. Only the date part of the
		/// argument is compared, so a dat_nast carrying a time of day would exclude that first
		/// date. Otherwise the special-day type and the jedlo_obj day bits decide the result.
		/// </summary>
		public bool CanUserMakeOrder(DateTime date)
		{
			bool canMake = false;
			if (date.Date < this.dat_nast || date.Date > this.dat_ukonc)
				return canMake;

			MidelinDataContext midelinDC = new MidelinDataContext();

			// Reads the type of special day for this date. Only types 0 to 2 count, and if several
			// rows share the date, the highest type wins; a date without such a row gives 0.
			var specDay =
				(from y in midelinDC.Jed_jedspecdnis
				 where y.den.Date == date.Date && y.den_typ < 3
				 select (int?)y.den_typ).Max() ?? 0;

			// A type-2 special day blocks ordering whatever the day bits say.
			if (specDay == 2)
			{
				canMake = false;
				return canMake;
			}

			// The week number comes from GlobalMidelin.CultureInfo's calendar, with weeks starting
			// on Monday and the first week needing four days. Only its parity is used, so when a
			// year ends in week 53, that week and the next week 1 both read the odd-week half.
			var week = GlobalMidelin.CultureInfo.Calendar.GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
			// jedlo_obj packs two schedules. Bits 0 to 7 of the low 16 bits serve even weeks; for
			// odd weeks, dividing by 65536 shifts the value down 16 bits so the same bit tests
			// read the upper half. In even weeks the upper bits stay in place but are never
			// tested.
			int jedlo_obj = this.jedlo_obj;
			if (week % 2 != 0)
				jedlo_obj = jedlo_obj / 65536;

			// DayOfWeek numbers Sunday as 0; remapping it to 7 gives Monday 1 through Sunday 7.
			var dayOfWeek = (double)GlobalMidelin.CultureInfo.Calendar.GetDayOfWeek(date);
			dayOfWeek = dayOfWeek == 0 ? 7 : dayOfWeek;

			// Selects one bit per weekday: Monday is 1, Wednesday 4, Saturday 32 and Sunday 64.
			// With jedlo_obj = 31 in an even week, Monday to Friday pass and the weekend fails.
			var dayValue = (int)Math.Pow(2, dayOfWeek - 1);
			canMake = ((jedlo_obj & dayValue) == dayValue);

			// On a type-1 special day the weekday bit alone is not enough; bit 128 of the same
			// week half must also be set. For example, 31 fails and 159 (31 + 128) passes.
			if (canMake && specDay == 1)
			{
				dayValue = 128;
				canMake = ((jedlo_obj & dayValue) == dayValue);
			}
			return canMake;
		}

		/// <summary>
		/// Returns the first row whose strav_id appears among Jed_stravprops rows with prop_typ 1
		/// and hodnota equal to code, or null if there is none. The braces only limit the scope of
		/// the context variable; the query still holds that context and runs when FirstOrDefault
		/// executes.
		/// </summary>
		public static Jed_stravnici LoginUser(string code)
		{
			IQueryable<Jed_stravnici> query; 
			{
				var d = new MidelinDataContext();
				// The lambda is translated into one SQL statement with an IN-style subquery rather
				// than being evaluated in memory.
				query = d.Jed_stravnicis.Where(u => Queryable.Contains(from x in d.Jed_stravprops
																		where (x.hodnota == code && x.prop_typ == 1)
																		select x.strav_id, u.strav_id));
			}
			return query.FirstOrDefault();
		}


		/// <summary>
		/// Returns how many orders of kind kindId exist on day, checking SumOrdersCounts before the
		/// database. Entries match on exact DateTime equality, so the same date with and without a
		/// time of day are cached and queried as different keys.
		/// </summary>
		public int GetSumOrdersCount(int kindId, DateTime day)
		{
			MidelinDataContext midelinDC = new MidelinDataContext();


			var countStored = SumOrdersCounts.Where(x => x.KindId == kindId && x.Day == day).Select(x => x.SumCount).FirstOrDefault();

			if (countStored == null)
			{
				// The database sum filters on GlobalMidelin.LogedUser, not on this instance's
				// strav_id. The total and its cache entry therefore belong to the logged-in user.
				countStored = midelinDC.Jed_jedvyds.Where(x => x.den == day
					&& GlobalMidelin.LogedUser.strav_id == x.strav_id
					&& x.druh_id == kindId).Sum(x => (int?)x.mn_obj);

				// No orders give a null sum, which is neither cached nor stored, so the call
				// returns 0 and queries again next time.
				if (countStored != null) SumOrdersCounts.Add(new SumOrdersCount { Day = day, KindId = kindId, SumCount = countStored });
			}
			// The cached or freshly summed value is returned as a plain int.
			if (countStored != null) return (int)countStored;
			return 0;
		}

		/// <summary>
		/// Call this after orders change; otherwise GetSumOrdersCount keeps returning sums cached
		/// earlier on this instance.
		/// </summary>
		public void ClearSumOrdersCount()
		{
			SumOrdersCounts.Clear();
		}

		/// <summary>
		/// Each set is given callbacks that run when a child row is added to or removed from it;
		/// the callbacks keep the child's Jed_stravnici reference pointing at this parent.
		/// </summary>
		public Jed_stravnici()
		{
			this._Jed_jedvyds = new EntitySet<Jed_jedvyd>(new Action<Jed_jedvyd>(this.attach_Jed_jedvyds), new Action<Jed_jedvyd>(this.detach_Jed_jedvyds));
			this._Jed_jedvydauds = new EntitySet<Jed_jedvydaud>(new Action<Jed_jedvydaud>(this.attach_Jed_jedvydauds), new Action<Jed_jedvydaud>(this.detach_Jed_jedvydauds));
			this._Jed_jedvydhis = new EntitySet<Jed_jedvydhi>(new Action<Jed_jedvydhi>(this.attach_Jed_jedvydhis), new Action<Jed_jedvydhi>(this.detach_Jed_jedvydhis));
			this._Jed_jedvyhs = new EntitySet<Jed_jedvyh>(new Action<Jed_jedvyh>(this.attach_Jed_jedvyhs), new Action<Jed_jedvyh>(this.detach_Jed_jedvyhs));
			this._Jed_stravnorms = new EntitySet<Jed_stravnorm>(new Action<Jed_stravnorm>(this.attach_Jed_stravnorms), new Action<Jed_stravnorm>(this.detach_Jed_stravnorms));
			this._Jed_stravprops = new EntitySet<Jed_stravprop>(new Action<Jed_stravprop>(this.attach_Jed_stravprops), new Action<Jed_stravprop>(this.detach_Jed_stravprops));
			this._Jed_stravwebs = new EntitySet<Jed_stravweb>(new Action<Jed_stravweb>(this.attach_Jed_stravwebs), new Action<Jed_stravweb>(this.detach_Jed_stravwebs));
			this._Jed_uhradies = new EntitySet<Jed_uhrady>(new Action<Jed_uhrady>(this.attach_Jed_uhradies), new Action<Jed_uhrady>(this.detach_Jed_uhradies));
			this._Jed_vykazstravs = new EntitySet<Jed_vykazstrav>(new Action<Jed_vykazstrav>(this.attach_Jed_vykazstravs), new Action<Jed_vykazstrav>(this.detach_Jed_vykazstravs));
		}

		/// <summary>
		/// Identity primary key generated by the database. AutoSync.OnInsert copies the new value
		/// back into this property after an insert. UpdateCheck.Never here and on the other columns
		/// leaves these values out of the optimistic concurrency checks on update.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int strav_id
		{
			get
			{
				return this._strav_id;
			}
			set
			{
				// Setters do nothing when the value is unchanged. Otherwise they raise
				// PropertyChanging before the write and PropertyChanged after it, which the
				// pattern repeats for every column.
				if ((this._strav_id != value))
				{
					this.SendPropertyChanging();
					this._strav_id = value;
					this.SendPropertyChanged("strav_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cislo", DbType="Char(13) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string cislo
		{
			get
			{
				return this._cislo;
			}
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
		/// Used trimmed, together with priez, to build FullName.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_meno", DbType="Char(35) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string meno
		{
			get
			{
				return this._meno;
			}
			set
			{
				if ((this._meno != value))
				{
					this.SendPropertyChanging();
					this._meno = value;
					this.SendPropertyChanged("meno");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priez", DbType="Char(35) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string priez
		{
			get
			{
				return this._priez;
			}
			set
			{
				if ((this._priez != value))
				{
					this.SendPropertyChanging();
					this._priez = value;
					this.SendPropertyChanged("priez");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_adrf_id", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> adrf_id
		{
			get
			{
				return this._adrf_id;
			}
			set
			{
				if ((this._adrf_id != value))
				{
					this.SendPropertyChanging();
					this._adrf_id = value;
					this.SendPropertyChanged("adrf_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_web", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool web
		{
			get
			{
				return this._web;
			}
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
		/// Together with dat_ukonc, gives the inclusive date range that CanUserMakeOrder accepts.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_nast", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_nast
		{
			get
			{
				return this._dat_nast;
			}
			set
			{
				if ((this._dat_nast != value))
				{
					this.SendPropertyChanging();
					this._dat_nast = value;
					this.SendPropertyChanged("dat_nast");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dat_ukonc", DbType="DateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public System.DateTime dat_ukonc
		{
			get
			{
				return this._dat_ukonc;
			}
			set
			{
				if ((this._dat_ukonc != value))
				{
					this.SendPropertyChanging();
					this._dat_ukonc = value;
					this.SendPropertyChanged("dat_ukonc");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_platba_typ", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<int> platba_typ
		{
			get
			{
				return this._platba_typ;
			}
			set
			{
				if ((this._platba_typ != value))
				{
					this.SendPropertyChanging();
					this._platba_typ = value;
					this.SendPropertyChanged("platba_typ");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ulica", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ulica
		{
			get
			{
				return this._ulica;
			}
			set
			{
				if ((this._ulica != value))
				{
					this.SendPropertyChanging();
					this._ulica = value;
					this.SendPropertyChanged("ulica");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mesto", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string mesto
		{
			get
			{
				return this._mesto;
			}
			set
			{
				if ((this._mesto != value))
				{
					this.SendPropertyChanging();
					this._mesto = value;
					this.SendPropertyChanged("mesto");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_psc", DbType="Char(5) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string psc
		{
			get
			{
				return this._psc;
			}
			set
			{
				if ((this._psc != value))
				{
					this.SendPropertyChanging();
					this._psc = value;
					this.SendPropertyChanged("psc");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_obj", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int mn_obj
		{
			get
			{
				return this._mn_obj;
			}
			set
			{
				if ((this._mn_obj != value))
				{
					this.SendPropertyChanging();
					this._mn_obj = value;
					this.SendPropertyChanged("mn_obj");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mn_max", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int mn_max
		{
			get
			{
				return this._mn_max;
			}
			set
			{
				if ((this._mn_max != value))
				{
					this.SendPropertyChanging();
					this._mn_max = value;
					this.SendPropertyChanged("mn_max");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_def", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int jedlo_def
		{
			get
			{
				return this._jedlo_def;
			}
			set
			{
				if ((this._jedlo_def != value))
				{
					this.SendPropertyChanging();
					this._jedlo_def = value;
					this.SendPropertyChanged("jedlo_def");
				}
			}
		}

		/// <summary>
		/// Weekly ordering bitmask read by CanUserMakeOrder: the low half serves even weeks and the
		/// half above bit 16 serves odd weeks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jedlo_obj", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int jedlo_obj
		{
			get
			{
				return this._jedlo_obj;
			}
			set
			{
				if ((this._jedlo_obj != value))
				{
					this.SendPropertyChanging();
					this._jedlo_obj = value;
					this.SendPropertyChanged("jedlo_obj");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_kontakt", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string kontakt
		{
			get
			{
				return this._kontakt;
			}
			set
			{
				if ((this._kontakt != value))
				{
					this.SendPropertyChanging();
					this._kontakt = value;
					this.SendPropertyChanged("kontakt");
				}
			}
		}

		/// <summary>
		/// One of the three balance columns combined by GetDispCredit, which adds it to uhrad_neuh
		/// and subtracts uhrad_neuc.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uhrad_kred", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal uhrad_kred
		{
			get
			{
				return this._uhrad_kred;
			}
			set
			{
				if ((this._uhrad_kred != value))
				{
					this.SendPropertyChanging();
					this._uhrad_kred = value;
					this.SendPropertyChanged("uhrad_kred");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uhrad_neuh", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal uhrad_neuh
		{
			get
			{
				return this._uhrad_neuh;
			}
			set
			{
				if ((this._uhrad_neuh != value))
				{
					this.SendPropertyChanging();
					this._uhrad_neuh = value;
					this.SendPropertyChanged("uhrad_neuh");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uhrad_neuc", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal uhrad_neuc
		{
			get
			{
				return this._uhrad_neuc;
			}
			set
			{
				if ((this._uhrad_neuc != value))
				{
					this.SendPropertyChanging();
					this._uhrad_neuc = value;
					this.SendPropertyChanged("uhrad_neuc");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pozn", DbType="Text NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string pozn
		{
			get
			{
				return this._pozn;
			}
			set
			{
				if ((this._pozn != value))
				{
					this.SendPropertyChanging();
					this._pozn = value;
					this.SendPropertyChanged("pozn");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ucet_kod", DbType="Char(4) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ucet_kod
		{
			get
			{
				return this._ucet_kod;
			}
			set
			{
				if ((this._ucet_kod != value))
				{
					this.SendPropertyChanging();
					this._ucet_kod = value;
					this.SendPropertyChanged("ucet_kod");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ucet_cislo", DbType="Char(20) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string ucet_cislo
		{
			get
			{
				return this._ucet_cislo;
			}
			set
			{
				if ((this._ucet_cislo != value))
				{
					this.SendPropertyChanging();
					this._ucet_cislo = value;
					this.SendPropertyChanged("ucet_cislo");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_rodc", DbType="Char(14) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string rodc
		{
			get
			{
				return this._rodc;
			}
			set
			{
				if ((this._rodc != value))
				{
					this.SendPropertyChanging();
					this._rodc = value;
					this.SendPropertyChanged("rodc");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_min_kred", DbType="Decimal(15,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public decimal min_kred
		{
			get
			{
				return this._min_kred;
			}
			set
			{
				if ((this._min_kred != value))
				{
					this.SendPropertyChanging();
					this._min_kred = value;
					this.SendPropertyChanged("min_kred");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_posta", DbType="Char(60) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string posta
		{
			get
			{
				return this._posta;
			}
			set
			{
				if ((this._posta != value))
				{
					this.SendPropertyChanging();
					this._posta = value;
					this.SendPropertyChanged("posta");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_neprihlas", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public bool neprihlas
		{
			get
			{
				return this._neprihlas;
			}
			set
			{
				if ((this._neprihlas != value))
				{
					this.SendPropertyChanging();
					this._neprihlas = value;
					this.SendPropertyChanged("neprihlas");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_strav_typ", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int strav_typ
		{
			get
			{
				return this._strav_typ;
			}
			set
			{
				if ((this._strav_typ != value))
				{
					this.SendPropertyChanging();
					this._strav_typ = value;
					this.SendPropertyChanged("strav_typ");
				}
			}
		}

		/// <summary>
		/// Links by strav_id on both sides. The setter hands the new sequence to Assign on the
		/// existing set rather than replacing the set object, so the attach and detach callbacks
		/// stay wired.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvyd", Storage="_Jed_jedvyds", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_jedvyd> Jed_jedvyds
		{
			get
			{
				return this._Jed_jedvyds;
			}
			set
			{
				this._Jed_jedvyds.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvydaud", Storage="_Jed_jedvydauds", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_jedvydaud> Jed_jedvydauds
		{
			get
			{
				return this._Jed_jedvydauds;
			}
			set
			{
				this._Jed_jedvydauds.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvydhi", Storage="_Jed_jedvydhis", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_jedvydhi> Jed_jedvydhis
		{
			get
			{
				return this._Jed_jedvydhis;
			}
			set
			{
				this._Jed_jedvydhis.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_jedvyh", Storage="_Jed_jedvyhs", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_jedvyh> Jed_jedvyhs
		{
			get
			{
				return this._Jed_jedvyhs;
			}
			set
			{
				this._Jed_jedvyhs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravnorm", Storage="_Jed_stravnorms", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_stravnorm> Jed_stravnorms
		{
			get
			{
				return this._Jed_stravnorms;
			}
			set
			{
				this._Jed_stravnorms.Assign(value);
			}
		}

		/// <summary>
		/// These rows also back the code lookup in LoginUser, which matches prop_typ 1 and hodnota.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravprop", Storage="_Jed_stravprops", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_stravprop> Jed_stravprops
		{
			get
			{
				return this._Jed_stravprops;
			}
			set
			{
				this._Jed_stravprops.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_stravweb", Storage="_Jed_stravwebs", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_stravweb> Jed_stravwebs
		{
			get
			{
				return this._Jed_stravwebs;
			}
			set
			{
				this._Jed_stravwebs.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_uhrady", Storage="_Jed_uhradies", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_uhrady> Jed_uhradies
		{
			get
			{
				return this._Jed_uhradies;
			}
			set
			{
				this._Jed_uhradies.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Jed_stravnici_Jed_vykazstrav", Storage="_Jed_vykazstravs", ThisKey="strav_id", OtherKey="strav_id")]
		public EntitySet<Jed_vykazstrav> Jed_vykazstravs
		{
			get
			{
				return this._Jed_vykazstravs;
			}
			set
			{
				this._Jed_vykazstravs.Assign(value);
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised before each field write so a tracking data context can record the original values
		/// first. It always sends the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike the changing event, this one allocates new arguments naming the changed property.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Runs when a row is added to Jed_jedvyds. It raises PropertyChanging on this parent
		/// first, then points the child's back-reference at this instance.
		/// </summary>
		private void attach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		/// <summary>
		/// Runs when a row is removed from Jed_jedvyds, and clears the child's back-reference after
		/// raising PropertyChanging on this parent.
		/// </summary>
		private void detach_Jed_jedvyds(Jed_jedvyd entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_jedvydauds(Jed_jedvydaud entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_jedvydhis(Jed_jedvydhi entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_jedvyhs(Jed_jedvyh entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_jedvyhs(Jed_jedvyh entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_stravnorms(Jed_stravnorm entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_stravnorms(Jed_stravnorm entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_stravprops(Jed_stravprop entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_stravprops(Jed_stravprop entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_stravwebs(Jed_stravweb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_stravwebs(Jed_stravweb entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		private void attach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		private void detach_Jed_uhradies(Jed_uhrady entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}

		/// <summary>
		/// The same attach pattern, applied to rows added to Jed_vykazstravs.
		/// </summary>
		private void attach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = this;
		}

		/// <summary>
		/// Runs when a row leaves Jed_vykazstravs; the child's Jed_stravnici becomes null.
		/// </summary>
		private void detach_Jed_vykazstravs(Jed_vykazstrav entity)
		{
			this.SendPropertyChanging();
			entity.Jed_stravnici = null;
		}
	}
}
#pragma warning restore 1591
