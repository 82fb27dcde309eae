/*
 * Fills one row of the released-food display from the ReleasedF data object. SetReleasedFood must
 * be called after ReleasedF is assigned, because the setter alone changes nothing on screen.
 * Colours come from EatReleasingConfig strings through GetColorFromString, each with a fixed
 * fallback. Current entries are coloured by warning type, while historical entries share one
 * colour and a wider-margined layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEat {
	public partial class ReleasedFood {
		private Classes.Midelin.ReleasedFood releasedF = new Classes.Midelin.ReleasedFood();

		public ReleasedFood() {
			this.InitializeComponent();
		}

		public Classes.Midelin.ReleasedFood ReleasedF {
			get { return releasedF; }
			set { releasedF = value; }
		}

		public void SetReleasedFood() {
			// A food number of 0 is shown as blank rather than "0".
			txtFoodNo.Text = ReleasedF.FoodNo == 0 ? "" : ReleasedF.FoodNo.ToString();
			txtFoodNo.Foreground = GlobalReleaser.GetFoodColor(ReleasedF.KindId, ReleasedF.FoodNo);
			txtUserGroup.Text = ReleasedF.UserGroup;
			txtUserGroup.Foreground = GlobalReleaser.GetUserGroupColor(ReleasedF.UserGroup);
			// With the user group hidden, the food and user names move to column 1 and span three
			// columns to fill the freed space. Their parents must be Viewbox elements for these
			// calls to reach them.
			if (Manager.Config.EatReleasingConfig.HideUserGroup) {
                txtUserGroup.Visibility = Visibility.Collapsed;
                Grid.SetColumn(txtFoodName.Parent as Viewbox, 1);
                Grid.SetColumn(txtUserName.Parent as Viewbox, 1);
                Grid.SetColumnSpan(txtFoodName.Parent as Viewbox, 3);
                Grid.SetColumnSpan(txtUserName.Parent as Viewbox, 3);
			}
			txtFoodName.Text = ReleasedF.FoodName;
            txtUserName.Text = ReleasedF.UserName;
			// Only current entries are coloured by warning type. A WarningType outside the four
			// handled values leaves the name colours as they were.
			if (ReleasedF.HistoricalType == ReleasedFoodHistoryType.Current) {
                if (ReleasedF.WarningType == ReleasedFoodWarningType.DontOrdered) {
					#region obed, ktorý nie je objednaný
					txtUserName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorDontOrdered, Colors.Red));
					txtFoodName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorDontOrdered, Colors.Red));
					#endregion obed, ktorý nie je objednaný
				}
				else if (ReleasedF.WarningType == ReleasedFoodWarningType.AgainRelease) {
					#region obed, ktorý je objednaný, ale bol zároveň za vydanej
					txtUserName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorAgainRelease, Color.FromRgb(230, 100, 0)));
					txtFoodName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorAgainRelease, Color.FromRgb(230, 100, 0)));
					#endregion obed, ktorý je objednaný, ale bol zároveň za vydanej
                }
                else if (ReleasedF.WarningType == ReleasedFoodWarningType.FreeFoodRelease) {
                    #region obed, ktorý je objenaný, bude vydávaný za poplatok
                    txtUserName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorFreeFoodRelease, Color.FromRgb(0, 150, 200)));
                    txtFoodName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorFreeFoodRelease, Color.FromRgb(0, 150, 200)));
                    #endregion obed, ktorý je objednaný bude vydávaný za poplatok
                }
                else if (ReleasedF.WarningType == ReleasedFoodWarningType.None) {
					#region všetko je ok
					txtUserName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorNormal, Colors.Lime));
					txtFoodName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorNormal, Colors.Lime));
					#endregion všetko je ok
				}
			}
			else if (ReleasedF.HistoricalType == ReleasedFoodHistoryType.Historical) {
				#region historický
				txtUserName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorHistorical, Color.FromRgb(74, 74, 74)));
				txtFoodName.Foreground = new SolidColorBrush(EatReleasingConfig.GetColorFromString(Manager.Config.EatReleasingConfig.ColorHistorical, Color.FromRgb(74, 74, 74)));
				#endregion historický
			}
            // DateTime.MinValue marks an unset release time and is shown blank; any other time
            // shows as, for example, 12:05:09.
            txtFoodRealiseTime.Text = (ReleasedF.ReleaseTime != DateTime.MinValue) ? ReleasedF.ReleaseTime.ToString("HH:mm:ss") : "";
			// Current rows show the background image, sit left-aligned and have a margin of 5.
			// Historical rows show the line image and stretch within a margin of 80 on the left
			// and 100 on the right.
			imgBackground.Visibility = ReleasedF.HistoricalType == ReleasedFoodHistoryType.Current ? Visibility.Visible : Visibility.Collapsed;
			imgBackgroundLine.Visibility = ReleasedF.HistoricalType == ReleasedFoodHistoryType.Historical ? Visibility.Visible : Visibility.Collapsed;
			Margin = ReleasedF.HistoricalType == ReleasedFoodHistoryType.Current ? new Thickness(5) : new Thickness(80, 2, 100, 2);
            HorizontalAlignment = ReleasedF.HistoricalType == ReleasedFoodHistoryType.Current ? HorizontalAlignment.Left : HorizontalAlignment.Stretch;
		}
	}
}
