/*
 * Shows a settings object in a PropertyGrid inside a resizable dialog with a single OK button. The
 * two subclasses add nothing but a fixed caption and the type of parameter object they accept, and
 * pass both to the base constructor.
 */
using System.Windows.Forms;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.Forms
{
    /// <summary>
    /// Okno nastavenia pripojenia: vlastnosti pripojenia v PropertyGride. Upravuje priamo
    /// objekt nastavení; na disk sa dostane až uložením konfigurácie.
    /// </summary>
    public class SettingDataContextForm : Form
    {
        public readonly PropertyGrid PrgSettings = new PropertyGrid();

        public SettingDataContextForm(string text, object settings)
        {
            Text = text;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(420, 360);
            // The grid ends at x 412 and y 316, which leaves an 8-pixel margin in the 420×360
            // client area and room for the button from y 324 to 350.
            PrgSettings.SetBounds(8, 8, 404, 308);
            // The grid stretches with the form, while the button stays pinned to the bottom-right
            // corner.
            PrgSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PrgSettings.ToolbarVisible = false;
            PrgSettings.SelectedObject = settings;
            System.Windows.Forms.Button btnOk = new System.Windows.Forms.Button() { Text = "OK", DialogResult = DialogResult.OK };
            btnOk.SetBounds(337, 324, 75, 26);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { PrgSettings, btnOk });
            // Esc and Enter both press OK, so the dialog always returns DialogResult.OK.
            AcceptButton = CancelButton = btnOk;
        }
    }

    /// <summary>
    /// Nastavenie pripojenia na SQL databázu jedálne.
    /// </summary>
    public class SettingMidelinDataContext : SettingDataContextForm
    {
        public SettingMidelinDataContext(ParamsSQLDataContext parameters)
            : base("Pripojenie na databázu jedálne", parameters)
        {
        }
    }

    /// <summary>
    /// Nastavenie ODBC pripojenia nástrojov jedálne.
    /// </summary>
    public class SettingODBCDataContext : SettingDataContextForm
    {
        public SettingODBCDataContext(ParamsODBCDataContext parameters)
            : base("Pripojenie nástrojov jedálne (ODBC)", parameters)
        {
        }
    }
}
