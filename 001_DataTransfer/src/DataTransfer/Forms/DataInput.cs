/*
 * Modal WinForms dialog with a label, a NumericUpDown and OK/Cancel buttons. The caller sets it up
 * with InitInput, shows it, and reads InputIntValue once the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataTransfer.Forms
{
    /// <summary>
    /// Dialóg na zadanie celého čísla v rozsahu.
    /// </summary>
    public class DataInput : Form
    {
        private Label lblText;
        private NumericUpDown numValue;
        /// <summary>
        /// Both buttons carry a DialogResult, so clicking either one closes the dialog with that
        /// result.
        /// </summary>
        private Button btnOk;
        private Button btnCancel;

        public DataInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zadaná hodnota.
        /// </summary>
        public int InputIntValue
        {
            // NumericUpDown.Value is a decimal. The cast drops any fraction.
            get { return (int)numValue.Value; }
        }

        /// <summary>
        /// Nastaví nadpis, text výzvy, rozsah a počiatočnú hodnotu.
        /// </summary>
        public void InitInput(string caption, string text, int min, int max, int value)
        {
            this.Text = caption;
            lblText.Text = text;
            numValue.Minimum = min;
            numValue.Maximum = max;
            // Clamped because setting Value outside Minimum..Maximum throws. For example, min 1,
            // max 10 and value 15 give 10.
            numValue.Value = Math.Max(min, Math.Min(max, value));
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.numValue = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblText.Location = new Point(12, 12);
            this.lblText.Size = new Size(260, 20);
            this.numValue.Location = new Point(12, 38);
            this.numValue.Size = new Size(260, 20);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(116, 70);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 70);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Zrušiť";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 105);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.numValue);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "DataInput";
            this.ResumeLayout(false);
        }
    }
}
