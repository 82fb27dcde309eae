/*
 * Code-behind of a WPF week-strip control with seven day buttons. The constructor collects the
 * buttons, writes the "today" label and subscribes to two static GlobalMidelin events. When the
 * shown foods change, the strip is re-dated to the week containing GlobalMidelin.ShowedDay, and
 * each day is typed from its special-day records in the database. Every navigation handler goes
 * through ShowNewDay, which stores the shared ShowedDay and then either switches the panel to
 * order mode or refreshes the shown foods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes;

namespace ZENVEREN.TerminalEat
{
    public partial class EatCalendar : UserControl
    {

        /// <summary>
        /// Buttons in display order: the week loop hands them consecutive dates in this order, so
        /// the first entry gets the first day of the week.
        /// </summary>
        private List<btnCalendarDay> calendarDays = new List<btnCalendarDay>();

        public EatCalendar()
        {
            InitializeComponent();
            calendarDays.Add(btnDay1);
            calendarDays.Add(btnDay2);
            calendarDays.Add(btnDay3);
            calendarDays.Add(btnDay4);
            calendarDays.Add(btnDay5);
            calendarDays.Add(btnDay6);
            calendarDays.Add(btnDay7);
            ActualizeDay();
            // All day buttons share one handler, which reads the date stored on whichever button
            // was clicked.
            foreach (var item in calendarDays)
            {
                item.MouseUp += new MouseButtonEventHandler(item_MouseUp);
            }
            GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
            GlobalMidelin.ActualDayChanged += new GlobalMidelin.ActualDayChangedEventHandler(GlobalMidelin_ActualDayChanged);
        }

        private void GlobalMidelin_ShowedFoodsChanged(object sender)
        {
            // A lost connection is swallowed, so the buttons keep whatever dates and types the
            // loop had reached before the failure.
            try
            {
                MidelinDataContext dataContext = new MidelinDataContext();
                DateTime firstDayOfWeek = GlobalMidelin.FirstDayOfWeek(GlobalMidelin.ShowedDay);
                List<Jed_jedspecdni> jedspecdnis = dataContext.Jed_jedspecdnis.Where(y => y.den.Date >= firstDayOfWeek.Date
                    && y.den.Date <= firstDayOfWeek.AddDays(6)).ToList();
                // firstDayOfWeek is advanced after each button, so a week starting on day N fills
                // the seven buttons with days N through N+6.
                foreach (var item in calendarDays)
                {
                    item.Date = firstDayOfWeek;
                    item.Selected = GlobalMidelin.ShowedDay.Date == item.Date.Date;
                    firstDayOfWeek = firstDayOfWeek.AddDays(1);

                    List<Jed_jedspecdni> jedspecdnisThisDay = jedspecdnis.Where(y => y.den.Date == item.Date).ToList();
                    // When a day has several records, type 2 wins over 3, and 3 wins over 1. Days
                    // with no record fall back to the weekend or plain type.
                    if (jedspecdnisThisDay.Any(y => y.den_typ == 2))
                        item.DayType = SpecialDayType.NoEat;
                    else if (jedspecdnisThisDay.Any(y => y.den_typ == 3))
                        item.DayType = SpecialDayType.Own;
                    else if (jedspecdnisThisDay.Any(y => y.den_typ == 1))
                        item.DayType = SpecialDayType.Holiday;
                    else
                    {
                        // Sunday and Saturday both map to SpecialDayType.Saturday.
                        if (item.Date.DayOfWeek == DayOfWeek.Saturday || item.Date.DayOfWeek == DayOfWeek.Sunday)
                            item.DayType = SpecialDayType.Saturday;
                        else
                            item.DayType = SpecialDayType.None;
                    }
                }
            }
            catch (ConnectionLostException) { }
        }

        private void btnPreviousDay_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Steps back a whole week from the shown day, keeping the same weekday.
            ShowNewDay(GlobalMidelin.ShowedDay.AddDays(-7));
        }

        private void btnNextDay_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ShowNewDay(GlobalMidelin.ShowedDay.AddDays(7));
        }

        private void btnCalendar_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void btnClosest_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ShowNewDay(GlobalMidelin.GetClosestDay());
        }

        private void item_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // The sender is the clicked day button, and its Date was set by the last week refresh.
            ShowNewDay(((btnCalendarDay)sender).Date);
        }

        private void btnToday_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // DateTime.Now carries the current time, but the selection check compares only the
            // date part.
            ShowNewDay(DateTime.Now);
        }

        /// <summary>
        /// Plays the button sound first, then stores day as the shared ShowedDay. If the panel is
        /// not in order mode it is switched there; otherwise the foods are refreshed with this
        /// control as the sender.
        /// </summary>
        public void ShowNewDay(DateTime day)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
            GlobalMidelin.ShowedDay = day;
            if (GlobalMidelin.ShowedEatControlPanel != EatControlPanelMode.Order)
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
            else
                GlobalMidelin.RefreshShowedFoods(this);
        }

        private void GlobalMidelin_ActualDayChanged()
        {
            ActualizeDay();
        }

        public void ActualizeDay()
        {
            // Casting DayOfWeek to int gives 0 for Sunday, which lines up with DayNames starting
            // at Sunday. The d.M.yyyy pattern prints day and month without leading zeros.
            txtTodayIs.Text = "dnes: " + GlobalMidelin.CultureInfo.DateTimeFormat.DayNames[(int)DateTime.Now.DayOfWeek] + " " + DateTime.Now.ToString("d.M.yyyy");
        }

        private void btnNext_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // A shown day in the past calls GetClosestDay with no argument. Otherwise it is given
            // the day after the shown one.
            if (GlobalMidelin.ShowedDay < DateTime.Now)
                ShowNewDay(GlobalMidelin.GetClosestDay());
            else
                ShowNewDay(GlobalMidelin.GetClosestDay(GlobalMidelin.ShowedDay.AddDays(1)));
        }
    }
}
