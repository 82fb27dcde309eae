/*
 * Shows a modal window that edits a copy of a collection: the list box shows the copy's items, the
 * property grid shows the selected item, and the add and remove buttons call the copy's own add
 * and delete methods. After each change, FillItems rebuilds the list from the copy, so the list
 * shows what the collection enumerates rather than what the form itself added. OK closes the form
 * with DialogResult.OK only when the original accepts the copy through ControlNewValue. Cancel
 * closes without that check. In both cases the caller finds the edited copy in Tag.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Editor kolekcie <see cref="ICollectionPropertyEditor"/>: zoznam položiek, property grid vybranej položky,
    /// pridanie a odobratie položky. Upravuje kópiu kolekcie; po OK ju kolekcia overí
    /// (<see cref="ICollectionPropertyEditor.ControlNewValue"/>) a upravená kópia je v <see cref="Control.Tag"/>.
    /// </summary>
    public class CollectionPropertyEditorControl : Form
    {
        /// <summary>
        /// The value passed in is only read for the window text and icon, and asked on OK to accept
        /// the copy; every edit goes to collection.
        /// </summary>
        private readonly ICollectionPropertyEditor original;
        private readonly ICollectionPropertyEditor collection;
        public readonly ListBox LstItems = new ListBox();
        public readonly System.Windows.Forms.PropertyGrid PrgItem = new System.Windows.Forms.PropertyGrid();
        public readonly Button BtnAdd = new Button();
        public readonly Button BtnRemove = new Button();
        public readonly Button BtnOk = new Button();

        public CollectionPropertyEditorControl(object value, ITypeDescriptorContext context, IServiceProvider provider)
        {
            original = (ICollectionPropertyEditor)value;
            // Tag is set to the copy before any editing, so the caller can read the edited
            // collection after the dialog closes.
            collection = (ICollectionPropertyEditor)original.Copy();
            Tag = collection;

            Text = String.IsNullOrEmpty(original.FormText) ? "Editor kolekcie" : original.FormText;
            if (original.IsFormIcon)
                Icon = original.FormIcon;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 400);
            MinimizeBox = false;

            LstItems.SetBounds(8, 8, 200, 344);
            LstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // When nothing is selected, SelectedItem is null and the grid is cleared.
            LstItems.SelectedIndexChanged += delegate { PrgItem.SelectedObject = LstItems.SelectedItem; };
            PrgItem.SetBounds(216, 8, 336, 344);
            PrgItem.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PrgItem.PropertyValueChanged += PrgItem_PropertyValueChanged;
            BtnAdd.Text = "Pridať";
            BtnAdd.Enabled = collection.CanAddItem;
            BtnAdd.Click += BtnAdd_Click;
            BtnRemove.Text = "Odobrať";
            BtnRemove.Enabled = collection.CanRemoveItem;
            BtnRemove.Click += BtnRemove_Click;
            BtnOk.Text = "OK";
            BtnOk.Click += BtnOk_Click;
            Button btnCancel = new Button() { Text = "Zrušiť", DialogResult = DialogResult.Cancel };
            int x = 8;
            foreach (Button button in new Button[] { BtnAdd, BtnRemove, BtnOk, btnCancel })
            {
                button.SetBounds(x, 364, 80, 26);
                button.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(button);
                // Each button is 80 wide, so a step of 88 leaves an 8-pixel gap; after Remove the
                // step is 290, which pushes OK and Cancel to the right: Add at 8, Remove at 96, OK
                // at 386, Cancel at 474, ending at 554 inside the 560 client width.
                x += button == BtnRemove ? 290 : 88;
            }
            Controls.Add(LstItems);
            Controls.Add(PrgItem);
            // The Cancel button sets DialogResult itself, so Escape or Cancel closes the window
            // without asking ControlNewValue.
            CancelButton = btnCancel;

            // An extended collection gets a reference to the form and can adjust the public
            // controls before the first fill.
            if (collection is ICollectionPropertyEditorEx)
            {
                (collection as ICollectionPropertyEditorEx).CollectionPropertyEditor = this;
                (collection as ICollectionPropertyEditorEx).OnInitForm(this);
            }
            FillItems(null);
        }

        /// <summary>
        /// Clears and refills the list from the collection and gives each item that supports it a
        /// reference to this editor. It then restores the selection: the given item if there is
        /// one, else the first item, else an empty grid. Changing the selection fires the
        /// SelectedIndexChanged handler, which puts the item into the grid.
        /// </summary>
        private void FillItems(object selected)
        {
            LstItems.Items.Clear();
            foreach (object item in (IEnumerable)collection)
            {
                if (item is ICollectionPropertyEditorItem)
                    (item as ICollectionPropertyEditorItem).CollectionPropertyEditor = this;
                LstItems.Items.Add(item);
            }
            if (selected != null)
                LstItems.SelectedItem = selected;
            else if (LstItems.Items.Count > 0)
                LstItems.SelectedIndex = 0;
            else
                PrgItem.SelectedObject = null;
        }

        /// <summary>
        /// The collection is notified first; the list is then rebuilt so item texts that depend on
        /// the changed property are refreshed, and the same item stays selected.
        /// </summary>
        private void PrgItem_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            collection.PropertyValueChanged(PrgItem.SelectedObject, e);
            FillItems(LstItems.SelectedItem);
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // A null result means the collection could not add an item, and the list is left as it
            // is.
            object item = collection.AddNewItem();
            if (item != null)
                FillItems(item);
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            // Remove does nothing when no item is selected.
            if (LstItems.SelectedItem == null)
                return;
            collection.DeleteItem(LstItems.SelectedItem);
            // After deletion the selection moves to the first remaining item, or the grid is
            // cleared if none remain.
            FillItems(null);
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // If the original rejects the copy, the form stays open with all edits kept.
            if (original.ControlNewValue(collection))
                DialogResult = DialogResult.OK;
        }
    }
}
