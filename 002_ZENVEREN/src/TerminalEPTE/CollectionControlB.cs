/*
 * Keeps ToolbarButtonUp controls as one selection group: releasing the left mouse button on any
 * member marks only that button selected, then raises Click with it.
 */
using System.Collections.Generic;

namespace ZENVEREN.TerminalEPTE
{
    class CollectionControlB : System.Collections.Generic.List<ToolbarButtonUp>
    {
        // Delegát
        public delegate void ClickHandler(ToolbarButtonUp toolbarButtonUp);

        // Událost
        public event ClickHandler Click = null;


        /// <summary>
        /// Hides List.Add, so buttons added through a List&lt;ToolbarButtonUp&gt; reference,
        /// AddRange or Insert get no handler. Removing the handler before adding it means a button
        /// added twice still raises Click only once per release.
        /// </summary>
        public void Add(ToolbarButtonUp toolbarButtonUp)
        {
            toolbarButtonUp.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(toolbarButtonUp_MouseLeftButtonUp);
            toolbarButtonUp.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(toolbarButtonUp_MouseLeftButtonUp);
            base.Add(toolbarButtonUp);
        }

        private void toolbarButtonUp_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            foreach (ToolbarButtonUp tbs in this)
                tbs.Selected = (tbs == ((ToolbarButtonUp)sender));
            if (Click != null)
                Click((ToolbarButtonUp)sender);
        }

        public void DeselectAll()
        {
            foreach (ToolbarButtonUp tb in this)
                tb.Selected = false;
        }
    }
}
