/*
 * Shows one object in a property grid inside a resizable window. The grid changes the object
 * directly, so edits apply whether the user presses OK or Cancel; the same object is also in Tag.
 * OK and Cancel set DialogResult without any check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Okno s property gridom na úpravu jedného objektu; po OK je objekt v <see cref="Control.Tag"/>.
    /// </summary>
    public class ObjectPropertyEditor : Form
    {
        /// <summary>
        /// Cancel is kept as a field so CancelEnabled can switch it on and off after construction.
        /// </summary>
        private readonly Button btnCancel = new Button() { Text = "Zrušiť", DialogResult = DialogResult.Cancel };

        public ObjectPropertyEditor(object value)
        {
            Tag = value;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 400);
            System.Windows.Forms.PropertyGrid grid = new System.Windows.Forms.PropertyGrid() { SelectedObject = value };
            grid.SetBounds(8, 8, 384, 350);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            // Both buttons are anchored bottom right: OK spans 224–304 and Cancel spans 312–392,
            // leaving an 8-pixel margin in the 400 width.
            btnOk.SetBounds(224, 366, 80, 26);
            btnCancel.SetBounds(312, 366, 80, 26);
            btnOk.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { grid, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Dá sa zmeny zrušiť.</summary>
        public bool CancelEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }
    }
}
