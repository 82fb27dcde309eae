/*
 * Displays one releasable kind as a selectable button. It stores the kind's id and activation time
 * and mirrors its name, detail, time and selection into the XAML elements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ZENVEREN.TerminalEat {
	public partial class btnReleasableKind {

		private int kindId;
		private DateTime activateTime = DateTime.MinValue;
		private bool selected;
		
		public btnReleasableKind() {
			this.InitializeComponent();
		}

		public string KindName {
			get { return txtKindName.Text; }
			set { txtKindName.Text = value; }
		}

		public int KindId {
			get { return kindId; }
			set { kindId = value; }
		}

		public DateTime ActivateTime {
			get { return activateTime; }
			set {
				activateTime = value;
				// An unset time (DateTime.MinValue) shows as blank; otherwise it shows as hours
				// and minutes, for example 11:30.
				txtKindActiveTime.Text = activateTime == DateTime.MinValue ? "" : activateTime.ToString("HH:mm");
			}
		}

		public bool Selected {
			get { return selected; }
			set {
				selected = value;
				// Hidden rather than Collapsed keeps the check mark's space, so the layout does
				// not shift when toggled.
				imgChecked.Visibility = selected ? Visibility.Visible : Visibility.Hidden;
			}
		}

		public string Detail {
			get { return txtKindDetail.Text; }
			set { txtKindDetail.Text = value; }
		}
	}
}
