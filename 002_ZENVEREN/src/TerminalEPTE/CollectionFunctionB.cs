/*
 * Groups FunctionButton controls: releasing the left mouse button on an enabled member raises
 * Click with it, then marks only that button selected, and GetSelectedButton reports it.
 */
using System.Collections.Generic;

namespace ZENVEREN.TerminalEPTE
{
    public class CollectionFunctionB : System.Collections.Generic.List<FunctionButton>
    {
        // Delegát
        public delegate void ClickHandler(FunctionButton functionButton);

        // Událost
        public event ClickHandler Click = null;


        /// <summary>
        /// No handler is removed first, so a button added twice is subscribed twice and each
        /// release runs the handler twice; base AddRange or Insert add no handler.
        /// </summary>
        public void Add(FunctionButton functionButton)
        {
            functionButton.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(functionButton_MouseLeftButtonUp);
            base.Add(functionButton);
        }

        private void functionButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A disabled button is ignored completely: no Click is raised and the selection stays
            // as it was.
            if (!((FunctionButton)sender).Enabled)
                return;
            // Click runs before the selection loop, so a listener calling GetSelectedButton still
            // sees the previously selected button, or null.
            if (Click != null)
                Click((FunctionButton)sender);
            foreach (FunctionButton tbs in this)
                tbs.Selected = (tbs == ((FunctionButton)sender));
        }

        /// <summary>
        /// najde selectnuty button
        /// </summary>
        /// <returns>FunctionButton</returns>
        public FunctionButton GetSelectedButton()
        {
            // Returns the first selected button in list order, or null when none is selected or
            // the list is empty.
            foreach (FunctionButton fb in this)
            {
                if (fb.Selected)
                    return fb;
            }
            return null;
        }

        public void DeselectAll()
        {
            foreach (FunctionButton fb in this)
                fb.Selected = false;
        }
    }
}
