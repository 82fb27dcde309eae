/*
 * Drives a two-button panel that switches the food terminal between the basket view and the menu
 * view. Button clicks don't change the selection directly; they raise the shared ShowEatControl
 * event, and the handler for that event records the mode on GlobalMidelin, marks the matching
 * button as selected and restarts the idle timer. When the shown foods change, the panel checks
 * again whether the basket may be used without a logged-in user, and forces the menu view when it
 * may not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEat
{
    public partial class ControlPanel : UserControl
    {
        /// <summary>
        /// Buttons that take part in exclusive selection; Initialize fills it with just the basket
        /// and order buttons.
        /// </summary>
        List<btnControl> ControlButons = new List<btnControl>();

        public ControlPanel()
        {
            InitializeComponent();
            Initialize();
            GlobalMidelin.ShowEatControl += new GlobalMidelin.ShowEatControlEventHandler(GlobalMidelin_ShowEatControl); 
            GlobalMidelin.ShowedFoodsChanged += new GlobalMidelin.ShowedFoodChangedEventHandler(GlobalMidelin_ShowedFoodsChanged);
        }

        private void GlobalMidelin_ShowedFoodsChanged(object sender)
        {
            if (GlobalMidelin.LogedUser == null)
            {
                btnBasket.Active = Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser;
                // When orders require a login and no user is logged in, the panel is sent back to
                // the menu view so the disabled basket cannot stay on screen.
                if (!Manager.Config.EatConfig.AllowMakeOrdersWithoutLogedUser)
                    GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
            }
            else
            {
                btnBasket.Active = true;
            }
        }

        public void Initialize()
        {
            btnBasket.Active = true;
            btnBasket.Text1 = "Košík";
            btnBasket.ImageSource = "../Images/btn_control_basket.png";
            btnBasket.Type = ControlButtonType.Basket;
            btnBasket.MouseUp += new MouseButtonEventHandler(btnBasket_MouseUp);

            btnOrder.Active = true;
            btnOrder.Text1 = "Jedálny\nlístok";
            btnOrder.ImageSource = "../Images/btn_control_review.png";
            btnOrder.Type = ControlButtonType.Order;
            btnOrder.MouseUp += new MouseButtonEventHandler(btnOrder_MouseUp);

            ControlButons.Add(btnBasket);
            ControlButons.Add(btnOrder);

            // The menu button starts out selected without raising the event, so
            // ShowedEatControlPanel is not set here.
            btnOrder.Selected = true;
        }

        void item_ChangeControl(btnControl sender)
        {
            if (sender.Active)
            {
                foreach (btnControl control in ControlButons)
                {
                    // Only the sender ends up selected, so the press sound plays once per switch;
                    // nothing changes if the sender is inactive.
                    control.Selected = (sender == control);
                    if(control.Selected)
                        GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
                }
            }
        }

        void btnBasket_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (btnBasket.Active)
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Basket);
        }

        void btnOrder_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (btnOrder.Active)
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
        }

        private void GlobalMidelin_ShowEatControl(EatControlPanelMode eatControlPanel)
        {
            GlobalMidelin.ShowedEatControlPanel = eatControlPanel;

            if (eatControlPanel == EatControlPanelMode.Basket)
                item_ChangeControl(btnBasket);
            else if (eatControlPanel == EatControlPanelMode.Order)
                item_ChangeControl(btnOrder);

            GlobalMidelin.ReStartTimerIdleness();
        }
    }
}
