/*
 * Shows a kind name and places a caller-supplied list of btnFoodCount buttons into the
 * wrpFoodCounts panel. Callers set Foods first, then call ShowBtnsFood.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZENVEREN.TerminalEat
{
    public partial class FoodCounts : UserControl
    {
        /// <summary>
        /// Stays null until Foods is assigned, and ShowBtnsFood enumerates it.
        /// </summary>
        List<btnFoodCount> foods;

        public FoodCounts()
        {
            InitializeComponent();
        }

        public string KindName
        {
            get { return txtKindName.Text; }
            set { txtKindName.Text = value; }
        }

        public List<btnFoodCount> Foods
        {
            get { return foods; }
            set { foods = value; }
        }

        /// <summary>
        /// Appends each button with a 10-pixel left and 5-pixel top margin, without clearing the
        /// panel first.
        /// </summary>
        public void ShowBtnsFood()
        {
            foreach(btnFoodCount item in Foods)
            {
                item.Margin = new Thickness(10, 5, 0, 0);
                wrpFoodCounts.Children.Add(item);
            }
        }
    }
}
