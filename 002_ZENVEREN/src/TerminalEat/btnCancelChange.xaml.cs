/*
 * Code-behind of a WPF user control whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEat
{
    public partial class btnCancelChange : UserControl
    {
        public btnCancelChange()
        {
            InitializeComponent();
        }
    }
}
