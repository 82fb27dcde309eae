/*
 * Password-change dialog. The constructor receives the current password, and on OK the dialog
 * checks the typed old password against it and checks that the new password matches its repeat.
 * Only when both checks pass does it store the new password as a string in Tag and close with
 * DialogResult.OK. The caller reads Tag after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DataTransfer.Forms
{
    /// <summary>
    /// Zmena hesla: dostane súčasné heslo, nové heslo vráti v Tag.
    /// </summary>
    public class frmChangePassword : Form
    {
        private string currentPassword;
        private Label lblOld;
        private Label lblNew;
        private Label lblRepeat;
        private TextBox txtOld;
        private TextBox txtNew;
        private TextBox txtRepeat;
        private Button btnOk;
        private Button btnCancel;

        public frmChangePassword(string currentPassword)
        {
            // A null current password is treated as empty.
            this.currentPassword = currentPassword ?? "";
            InitializeComponent();
            // Bez súčasného hesla sa staré heslo nezadáva.
            txtOld.Enabled = this.currentPassword != "";
        }

        /// <summary>
        /// Overí súčasné heslo a zhodu nového hesla s potvrdením; nové heslo dá do Tag.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // When the current password is empty, txtOld is disabled and stays empty, so this
            // check passes.
            if (txtOld.Text != currentPassword)
            {
                MessageBox.Show("Zadané súčasné heslo nie je správne.", "Zmena hesla", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An empty new password is accepted as long as the repeat is also empty.
            if (txtNew.Text != txtRepeat.Text)
            {
                MessageBox.Show("Nové heslo a jeho potvrdenie sa nezhodujú.", "Zmena hesla", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // btnOk has no DialogResult set in the designer, so a failed check above leaves the
            // dialog open. Only this path closes it with OK.
            this.Tag = txtNew.Text;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblOld = new Label();
            this.lblNew = new Label();
            this.lblRepeat = new Label();
            this.txtOld = new TextBox();
            this.txtNew = new TextBox();
            this.txtRepeat = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblOld.Location = new Point(12, 15);
            this.lblOld.Size = new Size(110, 20);
            this.lblOld.Text = "Súčasné heslo:";
            this.lblNew.Location = new Point(12, 41);
            this.lblNew.Size = new Size(110, 20);
            this.lblNew.Text = "Nové heslo:";
            this.lblRepeat.Location = new Point(12, 67);
            this.lblRepeat.Size = new Size(110, 20);
            this.lblRepeat.Text = "Potvrdenie hesla:";
            this.txtOld.Location = new Point(128, 12);
            this.txtOld.Name = "txtOld";
            this.txtOld.Size = new Size(144, 20);
            this.txtOld.UseSystemPasswordChar = true;
            this.txtNew.Location = new Point(128, 38);
            this.txtNew.Name = "txtNew";
            this.txtNew.Size = new Size(144, 20);
            this.txtNew.UseSystemPasswordChar = true;
            this.txtRepeat.Location = new Point(128, 64);
            this.txtRepeat.Name = "txtRepeat";
            this.txtRepeat.Size = new Size(144, 20);
            this.txtRepeat.UseSystemPasswordChar = true;
            this.btnOk.Location = new Point(116, 98);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 98);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Zrušiť";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 133);
            this.Controls.AddRange(new Control[] { this.lblOld, this.lblNew, this.lblRepeat, this.txtOld, this.txtNew, this.txtRepeat, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmChangePassword";
            this.Text = "Zmena hesla";
            this.ResumeLayout(false);
        }
    }
}
