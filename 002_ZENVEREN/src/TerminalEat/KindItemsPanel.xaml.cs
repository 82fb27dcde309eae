/*
 * Builds a strip of meal kind buttons from GlobalMidelin.ReleasableKinds and keeps one of them
 * selected. InitializeItemsPanel replaces all the buttons and gives each a cycling background
 * image. It hides the strip when there is at most one kind and hooks each button's MouseUp to a
 * handler that selects only the clicked button and plays the button sound.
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

namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Panel druhov jedla
    /// </summary>
    public partial class KindItemsPanel : UserControl
    {
        /// <summary>
        /// Zoznam buttonov druhov jedla
        /// </summary>
        List<btnKindItem> kindItemsButtons = new List<btnKindItem>();
        /// <summary>
        /// Zoznam obrazkov pozadi
        /// </summary>
        List<string> kindItemsImages = new List<string>();

        /// <summary>
        /// Konstruktor
        /// </summary>
        public KindItemsPanel()
        {
            InitializeComponent();

            // Background images are assigned in this order, starting again from the first once all
            // six are used.
            kindItemsImages.Add("../Images/btn_kind_item_green.png");
            kindItemsImages.Add("../Images/btn_kind_item_brown.png");
            kindItemsImages.Add("../Images/btn_kind_item_purple.png");
            kindItemsImages.Add("../Images/btn_kind_item_darkBlue.png");
            kindItemsImages.Add("../Images/btn_kind_item_softBlue.png");
            kindItemsImages.Add("../Images/btn_kind_item_yellow.png");
        }

        /// <summary>
        /// Inicializuje panel druhov jedla
        /// </summary>
        public void InitializeItemsPanel()
        {
            // Old buttons are removed so that repeated calls rebuild the strip instead of
            // appending to it.
            KindItemsBtns.Children.Clear();
            MidelinDataContext midelinDataSource = new MidelinDataContext();

            foreach (ReleasableKind kind in GlobalMidelin.ReleasableKinds)
            {
                // The child count before adding is the new button's position, so the seventh kind
                // (count 6) gets 6 % 6 = 0, the green image again.
                btnKindItem btnKind = new btnKindItem()
                {
                    Margin = new Thickness(5, 0, 5, -5),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Active = true,
                    KindName = kind.Name,
                    Visibility = Visibility.Visible,
                    ImageSource = kindItemsImages[KindItemsBtns.Children.Count % kindItemsImages.Count()],
                    JedDruh = kind.JedDruh,
                };
                KindItemsBtns.Children.Add(btnKind);
            }

            // With zero or one kind there is nothing to choose, so the strip is collapsed.
            if (KindItemsBtns.Children.Count <= 1)
            {
                KindItemsBtns.Visibility = Visibility.Collapsed;
            }
            else
            {
                KindItemsBtns.Visibility = Visibility.Visible;
            }

            foreach (object child in KindItemsBtns.Children)
            {
                if (child is btnKindItem)
                {
                    ((btnKindItem)child).MouseUp += new MouseButtonEventHandler(KindItemsPanel_MouseUp);
                }
            }     
        }

        void KindItemsPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            foreach (btnKindItem btnKind in KindItemsBtns.Children)
            {
                // Every button is reassigned, so the previous selection is cleared and only the
                // clicked one stays selected, and the sound plays once per click.
                btnKind.Selected = (sender == btnKind);
                if (btnKind.Selected == true)
                {
                    GlobalMidelin.OnPlaySound(ConfigEPTE.SoundType.PressButton);
                }   
            }

        }
    }
}
