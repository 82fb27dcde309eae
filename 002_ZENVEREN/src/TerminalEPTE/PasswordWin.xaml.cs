/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout and adds no
 * other behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;
using ZENVEREN.Classes.Manager;

namespace ZENVEREN.TerminalEPTE
{
    public partial class PasswordWin : UserControl
    {
        public PasswordWin()
        {
            InitializeComponent();
        }
    }
}
