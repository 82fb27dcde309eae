using System.Windows;
using System.Windows.Controls;

namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Interaction logic for FoodDetail.xaml
    /// </summary>
    public partial class FoodDetail : UserControl
    {
        /// <summary>
        /// Konštruktor.
        /// </summary>
        public FoodDetail()
        {
            // Named elements from the XAML stay null until this call returns.
            InitializeComponent();
        }
    }
}
