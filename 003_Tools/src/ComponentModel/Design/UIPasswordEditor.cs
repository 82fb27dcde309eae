/*
 * Edits a PasswordValue in a modal dialog. EditValue opens PasswordForm, whose OK handler checks
 * the old password when one is required and checks that the new password matches its confirmation.
 * Only then does the form close with OK, and EditValue stores the new password after passing it
 * through the value's Crypt. The same PasswordValue object is changed in place and returned; on
 * Cancel it stays unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Zmena hesla <see cref="PasswordValue"/> v property gride: staré heslo (ak sa vyžaduje), nové heslo a jeho potvrdenie.
    /// </summary>
    public class UIPasswordEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            PasswordValue password = value as PasswordValue;
            // Any value that is not a PasswordValue is returned unchanged, and no dialog is shown.
            if (password == null)
                return value;
            using (PasswordForm form = new PasswordForm(password))
            {
                if (form.ShowDialog() == DialogResult.OK)
                    password.Password = password.Crypt(form.NewPassword);
            }
            return password;
        }

        /// <summary>
        /// Okno zmeny hesla.
        /// </summary>
        public class PasswordForm : Form
        {
            private readonly PasswordValue password;
            public readonly TextBox TxtOldPassword = new TextBox();
            public readonly TextBox TxtNewPassword = new TextBox();
            public readonly TextBox TxtRepeatPassword = new TextBox();
            public readonly Button BtnOk = new Button();

            public PasswordForm(PasswordValue password)
            {
                this.password = password;
                Text = "Zmena hesla";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = false;
                ClientSize = new Size(300, 140);
                // y is the top of the next row; each AddRow adds 30. With an old-password row the
                // rows sit at 12, 42 and 72 and the buttons at 110; without it the rows sit at 12
                // and 42 and the buttons at 80.
                int y = 12;
                if (password.RequireOldPassword)
                    AddRow("Staré heslo:", TxtOldPassword, ref y);
                AddRow("Nové heslo:", TxtNewPassword, ref y);
                AddRow("Potvrdenie:", TxtRepeatPassword, ref y);
                Button btnCancel = new Button() { Text = "Zrušiť", DialogResult = DialogResult.Cancel, Location = new Point(212, y + 8) };
                BtnOk.Text = "OK";
                BtnOk.Location = new Point(130, y + 8);
                BtnOk.Click += BtnOk_Click;
                Controls.Add(BtnOk);
                Controls.Add(btnCancel);
                AcceptButton = BtnOk;
                CancelButton = btnCancel;
            }

            /// <summary>Nové heslo, ako ho zadal užívateľ.</summary>
            public string NewPassword
            {
                get { return TxtNewPassword.Text; }
            }

            private void AddRow(string label, TextBox textBox, ref int y)
            {
                Controls.Add(new Label() { Text = label, Location = new Point(12, y + 3), AutoSize = true });
                // Every row masks its input, including the old password.
                textBox.UseSystemPasswordChar = true;
                textBox.Location = new Point(110, y);
                textBox.Width = 178;
                Controls.Add(textBox);
                y += 30;
            }

            private void BtnOk_Click(object sender, EventArgs e)
            {
                // The old password is checked first, then the confirmation; each failure shows a
                // warning and leaves the form open with the fields as typed.
                if (password.RequireOldPassword && !password.VerifiPassword(TxtOldPassword.Text))
                    MessageBox.Show(this, "Staré heslo nie je správne.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (TxtNewPassword.Text != TxtRepeatPassword.Text)
                    MessageBox.Show(this, "Nové heslo a jeho potvrdenie sa nezhodujú.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    DialogResult = DialogResult.OK;
            }
        }
    }
}
