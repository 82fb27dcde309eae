/*
 * Three property-grid editors. Each one returns Modal, so the grid shows an ellipsis button that
 * opens a dialog through EditValue. The beep editor builds its dialog in code and returns the
 * typed text only when OK is pressed. The database editor opens its form only for a
 * ParamsSQLDataContext value. The data-transfer editor edits the shared transfer configuration.
 * The last two return the value they were given unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Editor zvuku pípania ("frekvencia/dĺžka, ..."): text s tlačidlom na vyskúšanie.
    /// </summary>
    public class UIBeepEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button, and that button calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form() { Text = "Zvuk", FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                // A null or non-string value starts the box with empty text, because of the as
                // cast and the ?? operator.
                TextBox txtBeep = new TextBox() { Text = value as string ?? "" };
                System.Windows.Forms.Button btnPlay = new System.Windows.Forms.Button() { Text = "Prehrať" };
                System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button() { Text = "OK", DialogResult = DialogResult.OK };
                System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button() { Text = "Zrušiť", DialogResult = DialogResult.Cancel };
                form.ClientSize = new System.Drawing.Size(340, 72);
                txtBeep.SetBounds(8, 8, 324, 20);
                btnPlay.SetBounds(8, 38, 75, 26);
                btnOk.SetBounds(176, 38, 75, 26);
                btnCancel.SetBounds(257, 38, 75, 26);
                // Each click starts its own thread that runs RunBeep with the current text. This
                // keeps the dialog responsive while the sound plays.
                btnPlay.Click += delegate { new System.Threading.Thread(TerminalEPTE.Window1.RunBeep).Start(txtBeep.Text); };
                form.Controls.AddRange(new Control[] { txtBeep, btnPlay, btnOk, btnCancel });
                // Enter triggers OK and Escape triggers Cancel. Both buttons carry a DialogResult,
                // so either one closes the dialog without a click handler.
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                // Cancel, Escape or closing the window returns the original value, so the property
                // stays as it was.
                return form.ShowDialog() == DialogResult.OK ? txtBeep.Text : value;
            }
        }
    }

    /// <summary>
    /// Editor pripojenia na databázu (okno nastavenia pripojenia).
    /// </summary>
    public class UIDatabaseConnectionStringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Any other type, including null, skips the dialog completely.
            if (value is ParamsSQLDataContext)
                using (Forms.SettingMidelinDataContext form = new Forms.SettingMidelinDataContext((ParamsSQLDataContext)value))
                    form.ShowDialog();
            // The same instance is returned, so the grid gets no new reference. Changes count only
            // if the form changes this object in place.
            return value;
        }
    }

    /// <summary>
    /// Editor vlastného dátového toku terminálu: otvorí okno nastavení DataTransfer na jeho
    /// konfigurácii.
    /// </summary>
    public class UIOwnDataTransfer : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Samostatné nastavenia (-setup) ešte nemajú načítanú konfiguráciu prenosu.
            using (DataTransfer.Forms.Config.Config form = new DataTransfer.Forms.Config.Config(DataTransfer.Classes.Transfer.ConfigS ?? new DataTransfer.Classes.Transfer().Config))
                form.ShowDialog();
            // The value is never replaced here. The dialog works on the transfer configuration
            // object instead.
            return value;
        }
    }
}
