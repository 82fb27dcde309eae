/*
 * Modal login dialog that checks the typed text against the Password object of the configuration
 * it is given. The OK button has no DialogResult of its own, so a click goes to btnOk_Click. That
 * handler sets DialogResult to OK only when the password matches, which closes the dialog. A wrong
 * password shows a warning and keeps the dialog open. Cancel and Escape close it with
 * DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using ZENVEREN.ConfigEPTE;

namespace ZENVEREN.Forms
{
    /// <summary>
    /// Prihlásenie do nastavení heslom z konfigurácie (samostatné spustenie nastavení).
    /// </summary>
    public class PasswordWin : Form
    {
        private readonly Config config;
        /// <summary>
        /// Public, so the caller can read or fill the typed text.
        /// </summary>
        public readonly TextBox TxtPassword = new TextBox();

        public PasswordWin(Config config)
        {
            this.config = config;
            Text = "Prihlásenie do nastavení";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(280, 90);
            Label lbl = new Label() { Text = "Heslo:", AutoSize = true, Location = new System.Drawing.Point(8, 12) };
            TxtPassword.SetBounds(60, 9, 210, 20);
            // Shows masking characters instead of the typed password.
            TxtPassword.UseSystemPasswordChar = true;
            System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button() { Text = "Prihlásiť" };
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button() { Text = "Zrušiť", DialogResult = DialogResult.Cancel };
            btnOk.SetBounds(114, 52, 75, 26);
            btnCancel.SetBounds(195, 52, 75, 26);
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lbl, TxtPassword, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (config.Password.VerifiPassword(TxtPassword.Text))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(this, "Nesprávne heslo.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Selecting the wrong text means the next keystroke replaces it.
            TxtPassword.SelectAll();
        }
    }
}
