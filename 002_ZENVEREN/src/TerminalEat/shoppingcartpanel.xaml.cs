/*
 * Shows a summary of pending meal order changes and hides itself when there are none. The
 * constructor subscribes to two static GlobalMidelin events, and both handlers redraw through
 * ShowShoppingCartPanel, which totals quantity increases and decreases in GlobalMidelin.EatChanges
 * and writes them into two text blocks. Two mouse handlers either discard every pending change or
 * open the basket view. Redraw errors go to the shared message collection under
 * ErrorType.ShoppingCart, which each redraw clears first.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using ZENVEREN.ConfigEPTE;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;
using ZENVEREN.ConfigEPTE.Messages;

namespace ZENVEREN.TerminalEat
{
    public partial class shoppingCartPanel : UserControl
    {
        public shoppingCartPanel()
        {
            InitializeComponent();
            // Because the panel subscribes here, it redraws on food changes without any caller
            // invoking ShowShoppingCartPanel.
            GlobalMidelin.FoodChanged += new GlobalMidelin.FoodChangedEventHandler(GlobalMidelin_FoodChanged);
            GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
        }

        #region "Delegates"
        private void GlobalMidelin_ShowedFoodsChanged(object sender)
        {
            this.ShowShoppingCartPanel();
        }

        private void GlobalMidelin_FoodChanged(object sender, FoodChangedEventArgs e)
        {
            ShowShoppingCartPanel();
            ZENVEREN.Classes.Midelin.GlobalMidelin.EventStopwatch.AddEvent("FoodChanged 5");
        }
        #endregion "Delegates"

        #region void ShowShoppingCartPanel()
        public void ShowShoppingCartPanel()
        {
            try
            {
                // Old ShoppingCart messages are removed first, so the call at the end shows only
                // errors from this redraw.
                ZENVEREN.Classes.Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ShoppingCart);
                this.Visibility = GlobalMidelin.EatChanges.Count > 0 ? Visibility.Visible : Visibility.Hidden;
                txtShoppingCart1.Text = "";
                txtShoppingCart2.Text = "";

                if (GlobalMidelin.EatChanges.Count > 0)
                {
                    // Example: an item going from OldQuantity 1 to Quantity 3 adds 2 here, and one
                    // going from 2 to 0 adds 2 to unsubscribed. Unchanged entries add to neither
                    // sum but still count toward the change total below.
                    int? subscribed = GlobalMidelin.EatChanges.Where(x => x.Quantity > x.OldQuantity).Sum(x => x.Quantity - x.OldQuantity);
                    int? unsubscribed = GlobalMidelin.EatChanges.Where(x => x.Quantity < x.OldQuantity).Sum(x => x.OldQuantity - x.Quantity);

                    // If both sums are positive, one short combined label is used. If only one is
                    // positive, that one gets a longer label. If neither is, the first text stays
                    // empty.
                    if (subscribed > 0 && unsubscribed > 0)
                    {
                        txtShoppingCart1.Text = "prihl: " + subscribed.ToString() + " odhl: " + unsubscribed.ToString();
                    }
                    else
                    {
                        if (subscribed > 0)
                        {
                            txtShoppingCart1.Text = "prihlásených: " + subscribed.ToString();
                        }
                        else if(unsubscribed>0)
                        {
                            txtShoppingCart1.Text = "odhlásených: " + unsubscribed.ToString();
                        }
                    }

                    txtShoppingCart2.Text = "zmeny: " + GlobalMidelin.EatChanges.Count.ToString();

                    // The price is appended only for a logged-in user and when the configuration
                    // does not limit the display to counts.
                    if (GlobalMidelin.LogedUser != null && !ZENVEREN.Classes.Manager.Manager.Config.EatConfig.ShowOnlyHowManyFoodCanOrder)
                    {
                        // AwayFromZero rounds a midpoint such as 2.125 to 2.13, where the default
                        // banker's rounding would give 2.12.
                        txtShoppingCart2.Text += " (" + Math.Round(GlobalMidelin.EatChanges.Sum(y => y.ItemPrice), 2, MidpointRounding.AwayFromZero).ToString() + " €)";
                    }
                }
            }
            catch (Exception ex)
            {
                ZENVEREN.Classes.Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                ZENVEREN.Classes.Manager.Manager.MManS.messageCollection.AddMessage(new Message("Pri zobrazovaní stavu košíka na hlavnom okne nastala neočakávaná chyba (" + ex.Message + ").", TraceEventType.Error, ErrorType.ShoppingCart, ex));
            }
            // This sits outside the try so that errors added in the catch are still shown.
            ZENVEREN.Classes.Manager.Manager.MManS.ShowErrorMessages();
        }
        #endregion "void ShowShoppingCartPanel()"

        #region shoppingCartCancelRectangle_MouseUp
        private void shoppingCartCancelRectangle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);

            // The panel is not redrawn directly here after the changes are cleared.
            GlobalMidelin.EatChanges.Clear();
            GlobalMidelin.RefreshKinds(null);
        }
        #endregion "shoppingCartCancelRectangle_MouseUp"

        #region shoppingCartRectangle_MouseUp
        private void shoppingCartRectangle_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GlobalMidelin.OnPlaySound(SoundType.PressButton);

            GlobalMidelin.OnShowEatControl(EatControlPanelMode.Basket);
        }
        #endregion "shoppingCartRectangle_MouseUp"
    }
}
