/*
 * Shows one btnReleasableKind per entry of GlobalReleaser.ReleasableKinds and keeps each button's
 * Selected state in step with the matching kind's Checked flag. Initialize rebuilds the buttons
 * from the global list. A click toggles a single kind, while the select-all and select-none
 * buttons set every kind. The close button only raises ReleasableKindsPanelClosed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;

namespace ZENVEREN.TerminalEat {
	public partial class ReleasableKindsPanel {

		public ReleasableKindsPanel() {
			this.InitializeComponent();
			btnSelectAll.MouseUp += new MouseButtonEventHandler(btnSelectAll_MouseUp);
			btnSelectNone.MouseUp += new MouseButtonEventHandler(btnSelectNone_MouseUp);
			btnClose.MouseUp += new MouseButtonEventHandler(btnClose_MouseUp);
		}

		#region public delegáty

		public delegate void ReleasableKindsPanelClosedEventHandler();

		#endregion public delegáty

		#region public eventy

		public event ReleasableKindsPanelClosedEventHandler ReleasableKindsPanelClosed;

		#endregion public eventy

		#region public metódy

		/// <summary>
		/// Zoznam druhov na vydávanie
		/// </summary>
		public void Initialize() {
			ReleasableKinds.Children.Clear();
			string s;
			btnReleasableKind btn;
			// Detail lists each food number above zero, with "v" appended for Free foods,
			// separated by commas. It stays empty when the kind allows all food numbers or has no
			// details.
			foreach (ReleasableKind rk in GlobalReleaser.ReleasableKinds) {
				s = "";
				if (rk.FoodReleasableDetails != null && rk.AllowedAllFoodsNo == false) {
					foreach (FoodReleasableDetail frd in rk.FoodReleasableDetails) {
						if (frd.FoodNo > 0) {
							s += frd.FoodNo.ToString();
							s += frd.FoodType == ReleasableFoodType.Free ? "v" : "";
							s += ", ";
						}
					}
					// Drops the trailing comma: foods 2 and 5 (Free) build "2, 5v, ", which is
					// trimmed to "2, 5v".
					if (s.Trim().Length > 1 && s.Trim()[s.Trim().Length - 1] == ',') {
						s = s.Trim().Remove(s.Trim().Length - 1);
					}
				}
				btn = new btnReleasableKind() { Margin = new Thickness(10), KindName = rk.Name, ActivateTime = rk.ActivateTime, KindId = rk.KindId, Selected = rk.Checked, Detail = s };
				ReleasableKinds.Children.Add(btn);
			}
			// Handlers are attached only to the freshly created buttons, and Clear has already
			// removed the previous ones, so repeated Initialize calls leave one handler per
			// visible button.
			foreach (object o in ReleasableKinds.Children) {
				if (o is btnReleasableKind) {
					((btnReleasableKind)o).MouseUp += new MouseButtonEventHandler(ReleasableKindsPanel_MouseUp);
				}
			}
		}

		/// <summary>
		/// Every child is cast to btnReleasableKind, so the container must hold only those buttons.
		/// Both the buttons and the global kinds are set, so the two stay in agreement.
		/// </summary>
		public void ChangeAllKinds(bool status) {
			foreach (object o in ReleasableKinds.Children) {
				((btnReleasableKind)o).Selected = status;
			}
			foreach (ReleasableKind rk in GlobalReleaser.ReleasableKinds) {
				rk.Checked = status;
			}
		}
		#endregion public metódy

		#region private metódy

		private void ReleasableKindsPanel_MouseUp(object sender, MouseButtonEventArgs e) {
			if (sender is btnReleasableKind) {
				GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
				foreach (object o in ReleasableKinds.Children) {
					// Toggles the clicked button and copies its new state to the first kind with
					// the same KindId.
					if ((btnReleasableKind)o == (btnReleasableKind)sender) {
						((btnReleasableKind)o).Selected = !(((btnReleasableKind)o).Selected);
						foreach (ReleasableKind rk in GlobalReleaser.ReleasableKinds) {
							if (rk.KindId == ((btnReleasableKind)o).KindId) {
								rk.Checked = ((btnReleasableKind)o).Selected;
								break;
							}
						}
						break;
					}
				}
			}
		}
		#endregion private metódy

		#region eventhandlery

		private void btnSelectAll_MouseUp(object sender, MouseButtonEventArgs e) {
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
			ChangeAllKinds(true);
		}

		private void btnSelectNone_MouseUp(object sender, MouseButtonEventArgs e) {
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
			ChangeAllKinds(false);
		}

		private void btnClose_MouseUp(object sender, MouseButtonEventArgs e) {
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
			if (ReleasableKindsPanelClosed != null) {
                ReleasableKindsPanelClosed();
            }
		}
		#endregion eventhandlery
	}
}
