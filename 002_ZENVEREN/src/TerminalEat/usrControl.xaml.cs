/*
 * Shows the signed-in diner's name, an id or meal-count line, and a credit line. The constructor
 * hooks three GlobalMidelin events. Food changes and shown-food changes only recompute the lines
 * through ShowCredit. CodeSubscribe switches the logout controls on sign-in and resets the labels
 * on sign-out, then also calls ShowCredit. ShowCredit has two modes chosen by
 * CYNELIXFoodCounterInfo: meal counts read from CYNELIXDatabase, or money credit less the prices
 * of pending EatChanges. txtUserId is shared, so the id text set by UserId can be overwritten by
 * counter text.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ConfigEPTE = ZENVEREN.ConfigEPTE;
using ZENVEREN.Classes.Manager;
using Manager = ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Interaction logic for usrControl.xaml
    /// </summary>
    public partial class usrControl : UserControl
    {
        /// <summary>
        /// Shown until a diner signs in, and restored by the logout branch of
        /// GlobalMidelin_CodeSubscribe.
        /// </summary>
        private string fullName = "Neprihlásený";
        public string FullName
        {
            get { return fullName; }
            set
            {
                // Trim runs on the incoming value, so a null name throws NullReferenceException.
                fullName = value.Trim();
                txtUserName.Text = fullName;
            }
        }
        private string userId = "";
        public string UserId
        {
            get { return userId; }
            set
            {
                userId = value.Trim();
                // ShowCredit and the logout branch also write txtUserId, so this text can differ
                // from UserId.
                txtUserId.Text = "os.č.: " + userId;
            }
        }
        public usrControl()
        {
            this.InitializeComponent();
            // Assigned through the property because the field initializer alone does not update
            // txtUserName.
            this.FullName = "Neprihlásený";

            GlobalMidelin.FoodChanged += new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
            GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
            GlobalMidelin.CodeSubscribe += new GlobalMidelin.CodeSubscribeEventHandler(GlobalMidelin_CodeSubscribe);
        }
        void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e)
        {
            this.ShowCredit();
            GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 6");
        }
        void GlobalMidelin_CodeSubscribe(object sender, CodeSubscribeEventArgs e)
        {
            // Id visibility is re-read from config on every sign-in or sign-out, not fixed at
            // construction.
            if (Manager.Manager.Config.EatConfig.ShowUserId)
                txtUserId.Visibility = Visibility.Visible;
            else
                txtUserId.Visibility = Visibility.Hidden;

            if (GlobalMidelin.LogedUser != null)
            {
                txtUserCredit.Visibility = System.Windows.Visibility.Visible;
                usrControlLogoutBackground.Visibility = System.Windows.Visibility.Visible;
                usrControlLogout.Visibility = System.Windows.Visibility.Visible;
                usrControlLogoutRectangle.Visibility = System.Windows.Visibility.Visible;
                // Only the sign-in branch sets the name colour; the sign-out branch leaves it as
                // it is.
                txtUserName.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
            }
            else
            {
                this.FullName = "Neprihlásený";
                this.txtUserCredit.Text = "";
                txtUserId.Text = "";
                usrControlLogoutBackground.Visibility = Visibility.Hidden;
                usrControlLogout.Visibility = Visibility.Hidden;
                usrControlLogoutRectangle.Visibility = Visibility.Hidden;
            }
            // Runs in both branches. With no user, ShowCredit changes no label, so the cleared
            // texts stay empty.
            this.ShowCredit();
        }
        private void usrControlLogout_MouseUp(object sender, MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);

            // Labels are not reset here; that happens in the CodeSubscribe handler's sign-out
            // branch.
            GlobalMidelin.LogoutUser(true, false, true);
        }
        void GlobalMidelin_ShowedFoodsChanged(object sender)
        {
            this.ShowCredit();
        }
        /// <summary>
        /// Changes labels only when a user is signed in and DispCredit has a value. Otherwise it
        /// records stopwatch markers and leaves the labels as they were.
        /// </summary>
        public void ShowCredit()
        {
            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 1");
            if (GlobalMidelin.LogedUser != null)
            {
                if (GlobalMidelin.LogedUser.DispCredit != null)
                {
                    if (Manager.Manager.Config.EatConfig.CYNELIXFoodCounterInfo)
                    {
                        GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 2");
                        // Counter mode queries the database on each call, and each subscribed
                        // event triggers a call.
                        CYNELIXDatabase.UserFoodCounter foodCounter = new CYNELIXDatabase().GetUserFoodCounter(GlobalMidelin.LogedUser.cislo);

                        if (foodCounter == null)
                        {
                            txtUserCredit.Text = "";
                            txtUserId.Text = "";
                        }
                        else
                        {
                            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 3");
                            // The range runs from midnight on the first day to midnight on the
                            // last day of the current month, e.g. 1 to 31 for a 31-day month. A
                            // null total counts as 0.
                            int? gainedCounter = new CYNELIXDatabase().GetTotalOrderQuantity(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month)), GlobalMidelin.LogedUser.strav_id);
                            if (gainedCounter == null)
                                gainedCounter = 0;

                            // Adds the net effect of pending changes that carry a Quantity: new
                            // minus old. For example, 1→2 and 1→0 give +1 and -1, a net 0.
                            var changes = GlobalMidelin.EatChanges.Where(x => x.Quantity != null);
                            int s = 0;
                            foreach (var i in changes)
                            {
                                s += i.Quantity.Value - i.OldQuantity;
                            }
                            gainedCounter += s;

                            int nonGainedMeals = foodCounter.NonGainedCount ?? 0;
                            // For example, plan 20, correction 2, gained 15, non-gained 3 gives 20
                            // + 2 - (15 - 3) = 10, and the count is shown green.
                            int foodCount =
                                (foodCounter.FoodPlan ?? 0) +
                                (foodCounter.FoodPlanCorrection ?? 0) -
                                (gainedCounter.Value - nonGainedMeals);
                                
                            SolidColorBrush black = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                            SolidColorBrush red = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                            SolidColorBrush green = new SolidColorBrush(Color.FromArgb(255, 16, 189, 16));
                            SolidColorBrush color = foodCount > 0 ? green : black;
                            SolidColorBrush foodCountColor = black;
                            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 4");
                            
                            // An overdraw moves into the non-gained count. For example, foodCount
                            // -2 with 3 non-gained gives 5 non-gained, foodCount 0, a black count
                            // and a red credit line.
                            if (foodCount < 0)
                            {
                                nonGainedMeals -= foodCount;
                                foodCount = 0;
                                color = black;
                                foodCountColor = red;
                            }
                            txtUserCredit.Text = nonGainedMeals > 0 ? "  netod.: " + nonGainedMeals : "";
                            txtUserId.Text = "možných dot.: " + foodCount;
                            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 5");
                            txtUserCredit.Foreground = foodCountColor;
                            txtUserId.Foreground = color;
                        }
                    }
                    else
                    {
                        GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 6");
                        // Pending item prices are subtracted before rounding to 2 places away from
                        // zero. For example, 10.00 - 2.50 = 7.50, and 12.345 would become 12.35.
                        decimal dispCredit_value = Math.Round(GlobalMidelin.LogedUser.DispCredit.Value - GlobalMidelin.EatChanges.Sum(y => y.ItemPrice), 2, MidpointRounding.AwayFromZero);
                        if (!Manager.Manager.Config.EatConfig.ShowOnlyHowManyFoodCanOrder)
                        {
                            if (Manager.Manager.Config.EatConfig.ShowUserCredit)
                            {
                                // The prefix switches as soon as any change is pending, even one
                                // with price 0.
                                if (GlobalMidelin.EatChanges.Count == 0)
                                {
                                    this.txtUserCredit.Text = "kredit: " + dispCredit_value.ToString() + " €";
                                }
                                else
                                {
                                    this.txtUserCredit.Text = "nový kr.: " + dispCredit_value.ToString() + " €";
                                }
                            }
                            else
                                txtUserCredit.Text = "";
                        }
                        else
                        {
                            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 7");
                            // A limit of -9999 or lower leaves the line blank instead of showing a
                            // count.
                            if (GlobalMidelin.LogedUser.min_kred <= -9999)
                                this.txtUserCredit.Text = "";
                            else if (GlobalMidelin.LogedUser.MaxFoodPrice > 0)
                            {
                                // For example, (7.50 - (-5)) / 4 = 3.125, which shows 3. Casting
                                // truncates toward zero, which equals flooring only for
                                // non-negative values. A negative result such as -1.33 goes
                                // through Math.Floor and shows -2.
                                decimal countOrder = (dispCredit_value - GlobalMidelin.LogedUser.min_kred) / GlobalMidelin.LogedUser.MaxFoodPrice;
                                if (countOrder >= 0)
                                {
                                    this.txtUserCredit.Text = "možných: " + ((int)countOrder).ToString();
                                }
                                else
                                {
                                    this.txtUserCredit.Text = "možných: " + Math.Floor(countOrder).ToString();
                                }
                            }
                            else
                                this.txtUserCredit.Text = "možných: 0";
                        }
                        GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 8");
                        // Money mode resets the credit line to black, then makes it red when
                        // CheckMinUserCredit returns true. Counter mode sets its colours above
                        // instead.
                        this.txtUserCredit.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
                        GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 9");
                        if (GlobalMidelin.CheckMinUserCredit())
                        {
                            this.txtUserCredit.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
                        }
                    }
                }
            }
            GlobalMidelin.EventStopwatch.AddEvent("ShowCredit 100");
        }
    }
}
