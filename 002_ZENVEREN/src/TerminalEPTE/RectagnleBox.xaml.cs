/*
 * Code-behind of a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ZENVEREN.TerminalEPTE {
    public partial class RectagnleBox : UserControl {
        public RectagnleBox() {
            InitializeComponent();
        }
    }
}
