/*
 * Keeps the buttons of one screen as a list and supplies what a collection editor needs: adding
 * with the next Identifier and Order, deleting, copying, and checking the edited list before it is
 * accepted. Clone and Copy give a new list of cloned buttons, so value edits on the copy do not
 * reach the original buttons. Sort puts the buttons in Order sequence.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tools.ComponentModel.Design;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Zoznam tlačidiel.
    /// </summary>
    public class ButtonCollection : List<Button>, ICloneable, ICollectionPropertyEditor
    {
        #region Cloneable Members

        public object Clone()
        {
            ButtonCollection newButtons = new ButtonCollection();
            foreach (Button btn in this)
            {
                newButtons.Add((Button)btn.Clone());
            }

            return newButtons;
        }

        #endregion

        #region ICollectionPropertyEditor Members

        public object AddNewItem()
        {
            // The cap counts every button in this list, whatever its Group. At eight buttons the
            // user is told, and null is returned instead of a new item.
            if (this.Count >= 8)
            {
                System.Windows.Forms.MessageBox.Show("Nepodarilo sa pridať tlačidlo.\nMaximálny počet tlačidiel v skupine je 8.", "Nepodarilo sa pridať tlačidlo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return null;
            }

            // Example: Orders 1, 3, 2 and Identifiers 1, 2, 5 give the new button Order 4 and
            // Identifier 6. On an empty list both start from 0 and become 1. Gaps in either
            // sequence are not filled.
            int maxOrder = 0;
            Button btn = new Button();

            foreach (Button item in this)
            {
                if (item.Order > maxOrder)
                    maxOrder = item.Order;
            }

            int maxIdentifier = 0;

            foreach (Button item in this)
            {
                if (item.Identifier > maxIdentifier)
                    maxIdentifier = item.Identifier;
            }
            btn.Identifier = maxIdentifier + 1;

            btn.Order = maxOrder + 1;
            // The button is added before it is returned, so the caller gets an item that is
            // already in the list.
            this.Add(btn);

            return btn;
        }

        public bool CanAddItem
        {
            get { return true; }
        }

        public bool CanRemoveItem
        {
            get { return true; }
        }

        /// <summary>
        /// For each button, any other button with the same Order and Group brings up a Yes/No
        /// prompt, and that answer is returned at once, so Yes accepts the list without checking
        /// the remaining captions. An empty caption rejects the list after an OK message. Example:
        /// two group-1 buttons both with Order 2, answered No, return false.
        /// </summary>
        public bool ControlNewValue(object newValue)
        {
            foreach (Button item1 in (ButtonCollection)newValue)
            {
                foreach (Button item2 in (ButtonCollection)newValue)
                {
                    // This is a reference comparison: a button is not matched against itself, but
                    // two distinct objects with equal values are.
                    if (item1 != item2)
                    {
                        if (item1.Order == item2.Order && item1.Group == item2.Group)
                        {
                            DialogResult result = MessageBox.Show("Niektoré tlačidla v rovnakej skupine majú rovnaké poradové čísla.\nMôže to spôsobiť nekorektné zobrazenie tlačidiel. Pokračovať?", "Overenie poradových čísiel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                return true;
                            }
                            else if (result == DialogResult.No)  
                            {
                                return false;
                            }
                        }
                    }
                    
                }

                // Only the empty string is caught here. The check runs for each button after its
                // pair search, so an empty caption on a later button is reached only if no earlier
                // duplicate prompt has returned.
                if (item1.Text == "")
                {
                    DialogResult result = MessageBox.Show("Niektoré tlačidla nemajú vyplnený text. Vyplnte ho, prosím.", "Overenie textu", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    if (result == DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public object Copy()
        {
            return this.Clone();
        }

        public void DeleteItem(object item)
        {
            this.Remove((Button)item);
        }

        public System.Drawing.Icon FormIcon
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string FormText
        {
            get { return "Nastavenia tlačidiel"; }
        }

        public bool IsFormIcon
        {
            get { return false; }
        }

        public void Sort()
        {
            // Example: Orders 3, 1, 2 become 1, 2, 3. Group is ignored, and List.Sort is not
            // stable, so buttons with equal Order may swap places.
            Sort(Compare);
        }

        private int Compare(Button btn1, Button btn2)
        {
            if (btn1.Order > btn2.Order)
                return 1;
            else if (btn1.Order < btn2.Order)
                return -1;
            else
                return 0;
        }
        #endregion

        #region ICollectionPropertyEditor Members


        public void PropertyValueChanged(object o, PropertyValueChangedEventArgs e)
        {
            
        }

        #endregion
    }
}
