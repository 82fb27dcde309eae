/*
 * Groups ToolbarButton controls so that releasing the left mouse button on one marks it as the
 * only selected member, then passes it to Click listeners.
 */
using System.Collections.Generic;

namespace ZENVEREN.TerminalEPTE
{
    public class CollectionExtenededB : System.Collections.Generic.List<ToolbarButton>
    {
        // Delegát
        public delegate void ClickHandler(ToolbarButton toolbarButton);

        // Událost
        public event ClickHandler Click = null;


        /// <summary>
        /// Hides List.Add, so only buttons added through this method get wired; base AddRange or
        /// Insert skip the handler. The -= before += keeps a duplicate add from subscribing twice.
        /// </summary>
        public void Add(ToolbarButton toolbarButton)
        {
            toolbarButton.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(toolbarButton_MouseLeftButtonUp);
            toolbarButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(toolbarButton_MouseLeftButtonUp);
            base.Add(toolbarButton);
        }

        private void toolbarButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            foreach (ToolbarButton tbs in this)
                tbs.Selected = (tbs == ((ToolbarButton)sender));
            if (Click != null)
                Click((ToolbarButton)sender);
        }

        public void DeselectAll()
        {
            foreach (ToolbarButton tb in this)
                tb.Selected = false;
        }
    }
}
