/*
 * Code-behind of a WPF user control with a Selected flag. Setting the flag to true hides the
 * deselected element, and setting it to false shows it again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ZENVEREN.TerminalEat
{
    public partial class btnCancelAllFood : UserControl
    {
        /// <summary>
        /// The initial false value does not run the setter, so the element keeps its XAML
        /// visibility until Selected is first assigned.
        /// </summary>
        bool selected = false;
        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                if (selected)
                    btnCancelAllFoodDeselected.Visibility = Visibility.Hidden;
                else
                    btnCancelAllFoodDeselected.Visibility = Visibility.Visible;
            }
        }
        public btnCancelAllFood()
        {
            InitializeComponent();
        }
    }
}
