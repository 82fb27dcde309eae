/*
 * Drives the food-ordering terminal's main panel. It reacts to static GlobalMidelin events,
 * marshalling each handler onto the UI thread when raised elsewhere. It keeps the kinds column's
 * width, height and scroll buttons in step with how much of its content fits. It also keeps the
 * status line's message, which reverts to GlobalMidelin.DefaultMessage when a timed message
 * expires. It shows or hides the food-detail overlay. Panel layout state is shared through the
 * programicChange flag, which ScrollChanged sets and SizeChanged, ShowedFoodsChanged and
 * initialization clear.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ZENVEREN.Classes;
using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Messages;
using System.Windows.Forms.Integration;
using Manager = ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEat {
	public partial class EatPanel : UserControl {

		/// <summary>
		/// Display time in milliseconds for a non-default message whose Time is 0.
		/// </summary>
		internal Int32 timerIntervalDefault = 4000;
		/// <summary>
		/// Guards the kinds column while it is resized for scrolling; see
		/// kindsScrollViewer_ScrollChanged.
		/// </summary>
		private Boolean programicChange = false;
		/// <summary>
		/// A Windows Forms timer raises Tick through the UI thread's message loop, so
		/// timerShowText_Tick can call ShowText without marshalling.
		/// </summary>
		private System.Windows.Forms.Timer timerShowText = new System.Windows.Forms.Timer();

		//****************************************************************
		public EatPanel() {
			// The panel is driven entirely by GlobalMidelin's static events and by button MouseUp
			// handlers wired here.
			this.InitializeComponent();
			this.Loaded += new RoutedEventHandler(EatPanel_Loaded);
			this.SizeChanged += new SizeChangedEventHandler(EatPanel_SizeChanged);
			GlobalMidelin.CodeSubscribe += new GlobalMidelin.CodeSubscribeEventHandler(GlobalMidelin_CodeSubscribe);
			GlobalMidelin.FoodChanged += new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
			GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
			GlobalMidelin.ShowText += new GlobalMidelin.ShowTextEventHandler(GlobalMidelin_ShowText);
			timerShowText.Tick += new EventHandler(timerShowText_Tick);
			warningBackground.MouseUp += new MouseButtonEventHandler(warningBackground_MouseUp);
			GlobalMidelin.ShowFoodDetail += new GlobalMidelin.ShowFoodDetailEventHandler(GlobalMidelin_ShowFoodDetail);
			foodDetail.btnRecCancelFood.MouseUp += new MouseButtonEventHandler(btnCancelFoodDetail_MouseUp);
			GlobalMidelin.GlobalMidelinInitialized += new GlobalMidelin.GlobalMidelinInitializedEventHandler(GlobalMidelin_GlobalMidelinInitialized);
			this.btnScrollDown.MouseUp += new MouseButtonEventHandler(btnScrollDown_MouseUp);
			this.btnScrollUp.MouseUp += new MouseButtonEventHandler(btnScrollUp_MouseUp);
		}

		private void btnScrollUp_MouseUp(object sender, MouseButtonEventArgs e) {
			// Scrolls back by the average button height, e.g. 600 px of buttons over 10 children
			// gives a 60 px step, so one click moves about one kind.
			ItemsScrollViewer kindsScrollViewer = GlobalMidelin.ItemsScrollViewers.Where(x => x.Ident == "KindsScrollViewer").FirstOrDefault();
			if(kindsScrollViewer != null)
				kindsScrollViewer.ScrollToVerticalOffset(kindsScrollViewer.VerticalOffset - KindItemsPanel.KindItemsBtns.ActualHeight/KindItemsPanel.KindItemsBtns.Children.Count);
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
		}
		private void btnScrollDown_MouseUp(object sender, MouseButtonEventArgs e) {
			// Same step as btnScrollUp_MouseUp but forward; ScrollToVerticalOffset clamps the
			// offset to the scrollable range.
			ItemsScrollViewer kindsScrollViewer = GlobalMidelin.ItemsScrollViewers.Where(x => x.Ident == "KindsScrollViewer").FirstOrDefault();
			if(kindsScrollViewer != null)
				kindsScrollViewer.ScrollToVerticalOffset(kindsScrollViewer.VerticalOffset + KindItemsPanel.KindItemsBtns.ActualHeight/KindItemsPanel.KindItemsBtns.Children.Count);
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
		}

		private void EatPanel_Loaded(object sender, RoutedEventArgs e) {
			// Builds the version as Major.Minor.Build.Revision of the executing assembly, e.g.
			// 1.2.3.4.
			this.EatCalendarPanel.txtVersion.Text = "www.canteen-vendor.example " + "   ver.: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build + "." + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;

			// The handler is attached before initialization is requested, so layout changes caused
			// by initializing the kinds list already reach kindsScrollViewer_ScrollChanged.
			ItemsScrollViewer kindsScrollViewer = GlobalMidelin.ItemsScrollViewers.Where(x=>x.Ident == "KindsScrollViewer").FirstOrDefault();
			if(kindsScrollViewer != null)
				kindsScrollViewer.ScrollChanged += new ScrollChangedEventHandler(kindsScrollViewer_ScrollChanged);
			GlobalMidelin.OnInitilizeGlobalMidelin();
		}

		//*******************************************************************
		private void kindsScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e) {
			// Content overflowing (ScrollableHeight not 0) switches the column into scroll mode;
			// content fitting again switches it back.
			ItemsScrollViewer kindsScrollViewer = sender as ItemsScrollViewer;
			if(kindsScrollViewer != null) {
				if(kindsScrollViewer.ScrollableHeight != 0) {
					if(ScrollBarKindItems.Visibility == Visibility.Collapsed && programicChange == false) {
						// Shrinking by 60 px makes room for the scroll buttons; a panel under 60
						// px would get a negative Height, which WPF rejects.
						if(KindItemsPanel.ActualHeight < 60)
							return;

						// Resizing the panel raises ScrollChanged again. The flag stops that
						// nested call from re-entering either branch, so the bar stays shown until
						// SizeChanged, ShowedFoodsChanged or GlobalMidelinInitialized clear the
						// flag.
						programicChange = true;
						// Top alignment keeps the first kind at the top of the shortened viewport
						// before it is scrolled to the top.
						this.KindItemsPanel.KindItemsBtns.VerticalAlignment = VerticalAlignment.Top;
						this.KindItemsPanel.Height = this.KindItemsPanel.ActualHeight - 60;

						ScrollBarKindItems.Visibility = Visibility.Visible;
						kindsScrollViewer.ScrollToTop();
					}
				} else	if(ScrollBarKindItems.Visibility == Visibility.Visible && programicChange == false) {
					programicChange = false;

					// NaN is WPF's Auto height, so the column grows back to fit its content once
					// the scroll bar is hidden.
					KindItemsPanel.Height = double.NaN;

					this.ScrollBarKindItems.Visibility = Visibility.Collapsed;
				} //Koniec else
			} //Koniec if(kindsScrollViewer != null) {		
		}

		//*******************************************************************
		void GlobalMidelin_GlobalMidelinInitialized() {
			// Selects the first kind button so a kind is active right after the list is built.
			KindItemsPanel.InitializeItemsPanel();
			if(this.KindItemsPanel.KindItemsBtns.Children.Count > 0) {
				if(this.KindItemsPanel.KindItemsBtns.Children[0] is btnKindItem) {
					(this.KindItemsPanel.KindItemsBtns.Children[0] as btnKindItem).Selected = true;
				}
			}
			// A collapsed kinds list gets zero width; otherwise the column takes the width of
			// sirkaPanela.
			if(this.KindItemsPanel.KindItemsBtns.Visibility == Visibility.Collapsed)
				this.KindItemsPanel.Width = 0;
			else
				this.KindItemsPanel.Width = sirkaPanela.ActualWidth;

			// Clearing the flag lets the next overflow check run with the freshly built list.
			programicChange = false;
		}	

		//*******************************************************************
		void GlobalMidelin_ShowedFoodsChanged(object sender) {
			// The status line is refreshed first; ManageTextToShow marshals through ShowText
			// itself.
			ManageTextToShow();

			if(this.Dispatcher.CheckAccess()) {
				// In basket mode, or with no kinds shown, the column is hidden and scroll mode
				// fully reset so it starts clean when it reappears.
				if(GlobalMidelin.ShowedEatControlPanel == EatControlPanelMode.Basket || this.KindItemsPanel.KindItemsBtns.Visibility == Visibility.Collapsed) {
					this.KindItemsPanel.Width = 0;
					this.ScrollBarKindItems.Visibility = Visibility.Collapsed;
					KindItemsPanel.Height = double.NaN;

					programicChange = false;
				} else {
					this.KindItemsPanel.Width = sirkaPanela.ActualWidth;
				}
			}
			else {
				// Re-runs this same handler synchronously on the UI thread when the event was
				// raised on another thread.
				this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged), sender);
			}
		}
		//*******************************************************************
		void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e) {
			// A changed order can alter which warning applies, so the status text is recomputed.
			ManageTextToShow();

			GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 1");
		}
		/// <summary>
		/// Nastavuje text do pruhu.
		/// </summary>
		public void ManageTextToShow() {
			try {
				// Earlier status-line errors are cleared first, so the ShowErrorMessages call at
				// the end reflects only this pass.
				Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ShowText);

				#region Default test
				// Checks run in priority order. With no user, pending changes ask for
				// identification, else the default identification message. With a user and
				// changes, the order is an unorderable meal, then the credit minimum, then a
				// prompt to confirm. Without changes, the order is the credit minimum, then
				// missing self-ordering rights, then a logged-in notice.
				if(GlobalMidelin.LogedUser == null) {
					if(GlobalMidelin.EatChanges.Count > 0) {
						this.ShowText(new ShowTextEventArgs() { IsDefault = true,  Message = "Identifikovaním potvrdíte zmeny!", TextType = TraceEventType.Information });
					} else {
						// The default is reset to the identification message so timed messages
						// revert to it while nobody is logged in.
						GlobalMidelin.DefaultMessage = GlobalMidelin.defaultMessageIdent;
						this.ShowText(GlobalMidelin.DefaultMessage);
					}
				//Ak je typ jedla nedostupny vypise jeho nazov
				} else if (GlobalMidelin.EatChanges.Count > 0){
					// OrderBy is stable in LINQ, so sorting by MenuNo then by Day yields the
					// earliest day first and, within a day, the lowest menu number.
					EatChange unorderableChange = GlobalMidelin.EatChanges.Where(x => x.CanOrderThis == false).OrderBy(x => x.MenuNo).OrderBy(x => x.Day).FirstOrDefault();
					if(unorderableChange != null) {
						// Time -1 keeps this warning on screen with no revert timer until another
						// message replaces it.
						this.ShowText(new ShowTextEventArgs() { Message = "Jedlo: " + unorderableChange.JedJedlo.Jed_druhy.nazov.Trim() + " č." + unorderableChange.MenuNo + " na deň " + unorderableChange.Day.ToString("dd.MM.yyyy") + " nie je možné objednať!", TextType = TraceEventType.Warning, Time = -1 });
					//Nie je mozne objednat jedla kredit by klesol pod minimum
					} else if(GlobalMidelin.CheckMinUserCredit()) {
						this.ShowText(new ShowTextEventArgs() { Message = "Nie je možné objednať jedlá. Kredit by klesol pod minimálnu hodnotu.", TextType = TraceEventType.Warning, IsDefault = true });
					} else {
						this.ShowText(new ShowTextEventArgs() { Message = "Identifikovaním potvrdíte zmeny!", TextType = TraceEventType.Information, IsDefault = true });
					}

				//Nie je mozne objednat jedla kredit by klesol pod minimum
				} else if(GlobalMidelin.CheckMinUserCredit()) {
					this.ShowText(new ShowTextEventArgs() { Message = "Nie je možné objednať jedlá. Kredit by klesol pod minimálnu hodnotu.", TextType = TraceEventType.Warning, IsDefault = true });


				//Ak uživateľ nemoze samostatne prihlasovat jedla
				} else if(GlobalMidelin.LogedUser.neprihlas == true) {
					// This warning uses the default 4000 ms; the DefaultMessage set next is what
					// the timer then restores, so the line falls back to the logged-in text.
					this.ShowText(new ShowTextEventArgs() { Message = "Nemáte oprávnenie samostatne prihlasovať a odhlasovať jedlá!", TextType = TraceEventType.Warning });
					GlobalMidelin.DefaultMessage = new ShowTextEventArgs() { Message = "Užívateľ prihlásený", IsDefault = true };
				} else
					this.ShowText(new ShowTextEventArgs() { Message = "Užívateľ prihlásený", IsDefault = true });

				#endregion												
			} catch(Exception e) {
				// Any failure is traced and queued as a ShowText error rather than thrown to the
				// event source.
				Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, e);
				Manager.Manager.MManS.messageCollection.AddMessage(new ConfigEPTE.Messages.Message("Pri zobrazovaní textu v riadku objednávacieho terminálu nastala neočakávaná chyba (" + e.Message + ").", TraceEventType.Error, ErrorType.ShowText, e));
			}

			Manager.Manager.MManS.ShowErrorMessages();
		}


		//*******************************************************************
		void GlobalMidelin_CodeSubscribe(object sender, CodeSubscribeEventArgs e) {

			// Ignored while no user is logged in; otherwise the user panel gets the name and id
			// from the event.
			if(GlobalMidelin.LogedUser != null) {
				if(this.Dispatcher.CheckAccess()) {
					this.UserPanel.FullName = e.FullName;
					this.UserPanel.UserId = e.UserId;
				} else {
					this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalMidelin.CodeSubscribeEventHandler(GlobalMidelin_CodeSubscribe), sender, e);
				}
			}
		}

		//*******************************************************************
		private void EatPanel_SizeChanged(object sender, SizeChangedEventArgs e) {
			// Resynchronizes column width with the new panel size, as in initialization.
			if(this.KindItemsPanel.KindItemsBtns.Visibility == Visibility.Collapsed)
				this.KindItemsPanel.Width = 0;
			else
				this.KindItemsPanel.Width = sirkaPanela.ActualWidth;

			// Leaving scroll mode and restoring Auto height lets the next ScrollChanged decide
			// afresh whether the resized column overflows.
			if(ScrollBarKindItems.Visibility == Visibility.Visible) {
				programicChange = false;
				ScrollBarKindItems.Visibility = Visibility.Collapsed;
				KindItemsPanel.Height = double.NaN;
			}
		} // Koniec void EatPanel_SizeChanged(object sender, SizeChangedEventArgs e) {

		//*******************************************************************
		public void ShowText(ShowTextEventArgs e) {
			try {
				// Off the UI thread the call is re-dispatched synchronously; on it, the text is
				// applied directly.
				if(this.txtInfo.Dispatcher.CheckAccess()) {
					Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ShowText);

					// Any pending revert is cancelled so an older timer cannot overwrite the new
					// message.
					timerShowText.Stop();
					// A default message is remembered and gets no timer, so it stays until
					// replaced.
					if(e.IsDefault == true)
						GlobalMidelin.DefaultMessage = e;

					//Pruh testmode
					if(e.TextType == TraceEventType.Warning || Manager.Manager.Config.EatConfig.TestMode) {
						txtInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 0, 0));
					} else {
						txtInfo.Foreground = new SolidColorBrush(Color.FromArgb(255, 128, 194, 255));
					}

					txtInfo.Text = Manager.Manager.Config.EatConfig.TestMode ? e.Message + " (testovací režim)" : e.Message;

					if(e.IsDefault == false) {
						// Time 0 uses timerIntervalDefault, a positive Time is taken as
						// milliseconds (e.g. 2500 reverts after 2.5 s), and -1 starts no timer.
						// Other negative values keep the previous interval.
						if(e.Time == 0) {
							timerShowText.Interval = this.timerIntervalDefault;
						} else if(e.Time > 0) {
							timerShowText.Interval = e.Time;
						}

						if(e.Time != -1) {
							timerShowText.Start();
						}
					}
				} else {
					this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalReleaser.ShowTextEventHandler(ShowText), e);
				}
			} catch(Exception ex) {
				Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
				Manager.Manager.MManS.messageCollection.AddMessage(new ConfigEPTE.Messages.Message("Pri zobrazovaní textu v riadku objednávacieho terminálu nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ErrorType.ShowText, ex));
			}

			Manager.Manager.MManS.ShowErrorMessages();
		}
		//*******************************************************************
		void GlobalMidelin_ShowText(ShowTextEventArgs  e) {
			// Forwards the global event to ShowText, which handles thread marshalling.
			this.ShowText(e);
		}

		//*******************************************************************
		void timerShowText_Tick(object sender, EventArgs e) {
			// Stopped first so the revert happens once; ShowText would also stop it.
			timerShowText.Stop();
			this.ShowText(GlobalMidelin.DefaultMessage);
		}

		//*******************************************************************
		void warningBackground_MouseUp(object sender, MouseButtonEventArgs e) {
			// The sound plays on every tap, but the overlay closes only when the detail is open.
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
			if(this.foodDetail.Visibility == Visibility.Visible) {
				this.foodDetail.Visibility = Visibility.Hidden;
				this.warningBackground.Visibility = Visibility.Hidden;
			}
		}
		//*******************************************************************
		void btnCancelFoodDetail_MouseUp(object sender, MouseButtonEventArgs e) {
			GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
			// Closing the detail counts as activity, so the idleness timer restarts.
			GlobalMidelin.ReStartTimerIdleness();
			this.foodDetail.Visibility = Visibility.Hidden;
			this.warningBackground.Visibility = Visibility.Hidden;
		}
					 
		//*******************************************************************
		private void GlobalMidelin_ShowFoodDetail(ShowFoodDetailEventArgs e) {
			try {
				if(this.Dispatcher.CheckAccess()) {
					// Shows the detail overlay with the dimmed background behind it and restarts
					// the idleness timer.
					Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ShowFoodDetail);
					GlobalMidelin.ReStartTimerIdleness();

					this.foodDetail.Visibility = Visibility.Visible;
					this.warningBackground.Visibility = Visibility.Visible;

					this.foodDetail.txtDetailTitle.Text = e.Title;
					// Price is appended only when the configuration allows prices and the price is
					// non-zero.
					if(Manager.Manager.Config.EatConfig.ShowOnlyHowManyFoodCanOrder == false && e.Price != 0) {
						this.foodDetail.txtDetailTitle.Text += "  Cena: " + e.Price.ToString() + " €";
					}
					this.foodDetail.txtDetailName.Text = e.Name;
					// Each of the warning, allergen and detail sections is shown only when its
					// text is non-empty. A null text throws here and is caught below as a
					// ShowFoodDetail error.
					this.foodDetail.txtDetailWarningTitle.Visibility = e.WarningText.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailWarning.Visibility = e.WarningText.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailWarning.Text = e.WarningText;

					this.foodDetail.txtDetailAlergTitle.Visibility = e.Alergeny.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailAlerg.Visibility = e.Alergeny.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailAlerg.Text = e.Alergeny;

					this.foodDetail.txtDetailDetailTitle.Visibility = e.Detail.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailDetail.Visibility = e.Detail.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
					this.foodDetail.txtDetailDetail.Text = e.Detail;
				} else {
					this.txtInfo.Dispatcher.Invoke(DispatcherPriority.Normal, new GlobalMidelin.ShowFoodDetailEventHandler(GlobalMidelin_ShowFoodDetail), e);
				}
			} catch(Exception ex) {
				Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
				Manager.Manager.MManS.messageCollection.AddMessage(new ConfigEPTE.Messages.Message("Pri zobrazovaní datajlu jedla nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ErrorType.ShowFoodDetail, ex));
			}
			Manager.Manager.MManS.ShowErrorMessages();
		}

	} //koniec partial class EatPanel : UserControl
	//**************************************************************************

	public class EatMenu {
		/// <summary>
		/// All four values are strings, so price and ordered state are held as display text, not
		/// numbers.
		/// </summary>
		public string KindName { get; set; }
		public string KindPrice { get; set; }
		public string MenuText { get; set; }
		public string Ordered { get; set; }
	}

}
