/*
 * Backs one day button of a WPF calendar strip. Setting Date fills the date and two-letter
 * day-name texts, setting DayType picks the background image, and Selected moves the button by
 * changing its bottom margin. Each setter stores its value and updates the visual parts at once,
 * so the display follows the last value assigned.
 */
namespace ZENVEREN.TerminalEat
{
    using ZENVEREN.Classes.Midelin;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;

    public partial class btnCalendarDay : UserControl
    {
        /// <summary>
        /// Until Date is assigned, this code does not fill the date and day-name text blocks.
        /// </summary>
        private DateTime date = DateTime.MinValue;
        private SpecialDayType dayType;
        private bool selected;

        public btnCalendarDay()
        {
            this.InitializeComponent();
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
                if (this.selected)
                {
                    // A selected button gets a 5-unit bottom margin instead of 15, which is 10
                    // units less than an unselected one.
                    this.Margin = new Thickness(0.0, 0.0, 0.0, 5.0);
                }
                else
                {
                    this.Margin = new Thickness(0.0, 0.0, 0.0, 15.0);
                }
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
                // The format "d.M." gives day and month without leading zeros, so 5 March becomes
                // "5.3.".
                this.txtDayDate.Text = this.date.ToString("d.M.");
                // DayNames is indexed by DayOfWeek, where Sunday is 0. Substring(0, 2) needs every
                // day name in GlobalMidelin.CultureInfo to have at least two characters.
                this.txtDayShortcut.Text = GlobalMidelin.CultureInfo.DateTimeFormat.DayNames[(int) this.date.DayOfWeek].Substring(0, 2);
            }
        }

        public SpecialDayType DayType
        {
            get
            {
                return this.dayType;
            }
            set
            {
                this.dayType = value;
                // UriSource has to be set between BeginInit and EndInit, and the image is built
                // only when EndInit runs.
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                if (this.dayType == SpecialDayType.Holiday)
                {
                    image.UriSource = new Uri("../Images/btn_calendar_day_holiday.png", UriKind.Relative);
                }
                else if (this.dayType == SpecialDayType.NoEat)
                {
                    image.UriSource = new Uri("../Images/btn_calendar_day_noEat.png", UriKind.Relative);
                }
                else if (this.dayType == SpecialDayType.Own)
                {
                    image.UriSource = new Uri("../Images/btn_calendar_day_own.png", UriKind.Relative);
                }
                else if (this.dayType == SpecialDayType.None)
                {
                    image.UriSource = new Uri("../Images/btn_calendar_day_none.png", UriKind.Relative);
                }
                else if ((this.dayType == SpecialDayType.Saturday) || (this.dayType == SpecialDayType.Sunday))
                {
                    image.UriSource = new Uri("../Images/btn_calendar_day_weekend.png", UriKind.Relative);
                }
                image.EndInit();
                this.btnDayImage.Source = image;
            }
        }
    }
}
