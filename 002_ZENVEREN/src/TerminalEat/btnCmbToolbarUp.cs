/*
 * WPF control that draws the face of the food-kind picker: a text block with names, and two arrows
 * stacked on the right, all scaled by a Viewbox. The text blocks are public so the owner sets the
 * names and swaps visibility between the two arrows. Only the down arrow is visible at first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZENVEREN.TerminalEat
{
    /// <summary>
    /// Tlačidlo rozbaľovania výberu vydávaných druhov jedál: názvy zvolených druhov a šípka
    /// (otočená, keď je výber otvorený).
    /// </summary>
    public class btnCmbToolbarUp : UserControl
    {
        public readonly TextBlock txtFoodNames = new TextBlock() { Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center };
        public readonly TextBlock arrowDown = new TextBlock() { Text = "▼", Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center };
        public readonly TextBlock arrowDownFliped = new TextBlock() { Text = "▲", Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Hidden };

        public btnCmbToolbarUp()
        {
            Grid arrows = new Grid();
            arrows.Children.Add(arrowDown);
            arrows.Children.Add(arrowDownFliped);
            DockPanel panel = new DockPanel() { Background = Brushes.Transparent };
            DockPanel.SetDock(arrows, Dock.Right);
            // The arrows are added first so their right dock applies. The names, added last, fill
            // the remaining space because DockPanel's LastChildFill is true by default.
            panel.Children.Add(arrows);
            panel.Children.Add(txtFoodNames);
            Content = new Viewbox() { Child = panel };
        }
    }
}
