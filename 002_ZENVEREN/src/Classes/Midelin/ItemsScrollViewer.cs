/*
 * A ScrollViewer that registers every instance in a shared list on GlobalMidelin. The list can
 * then be searched later, for example by the string Ident property.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZENVEREN.Classes.Midelin
{
    public class ItemsScrollViewer : ScrollViewer
    {
        public string Ident
        {
            get { return (string)GetValue(IdentProperty); }
            set { SetValue(IdentProperty, value); }
        }

        /// <summary>
        /// Registered as a dependency property, so Ident can be set from XAML or bound; it defaults
        /// to an empty string.
        /// </summary>
        public static readonly DependencyProperty IdentProperty =
         DependencyProperty.Register("Ident", typeof(string),
         typeof(ItemsScrollViewer), new UIPropertyMetadata(""));

        /// <summary>
        /// Each viewer adds itself to GlobalMidelin.ItemsScrollViewers as soon as initialization
        /// begins.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            // During XAML loading BeginInit runs before attributes are applied, so at this point
            // Ident is usually still the default "".
            GlobalMidelin.ItemsScrollViewers.Add(this);
        }
    }
}
