/*
 * Windows Forms editors for the toolbar tabs in settings. ToolBarConfigControl shows a
 * ToolBarButton's name, shortcut, visibility and default flag, and it writes every change straight
 * back into the attached button. AttendanceControl adds a URL box that is data-bound to the
 * button's Setting object. ReadingConfigControl adds a FunctionButtonsEditor. SetToolBarButton is
 * the way to attach a button: it fills the controls first and attaches the button last, so filling
 * the controls does not write anything back. FunctionButtonsEditor lists a ButtonCollection's
 * buttons in a property grid and passes each edit to the collection.
 */
using System;
using System.Windows.Forms;
using ZENVEREN.ConfigEPTE;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;

namespace ZENVEREN.Forms
{
    /// <summary>
    /// Nastavenie jednej záložky ovládacieho panela: názov, klávesová skratka, viditeľnosť
    /// a predvolená záložka.
    /// </summary>
    public class ToolBarConfigControl : UserControl
    {
        private readonly TextBox txtName = new TextBox();
        private readonly TextBox txtShortCut = new TextBox();
        private readonly CheckBox chbVisible = new CheckBox();
        private readonly CheckBox chbDefault = new CheckBox();
        private ToolBarButton toolBarButton;
        /// <summary>
        /// Current shortcut. Keys.None means there is no shortcut and is shown as empty text.
        /// </summary>
        private Keys shortCut = Keys.None;

        /// <summary>
        /// Zmena príznaku predvolenej záložky.
        /// </summary>
        public event EventHandler DefaultChanged;

        public ToolBarConfigControl()
        {
            Label lblName = new Label() { Text = "Názov:", AutoSize = true, Location = new System.Drawing.Point(0, 3) };
            Label lblShortCut = new Label() { Text = "Klávesová skratka:", AutoSize = true, Location = new System.Drawing.Point(0, 55) };
            txtName.SetBounds(3, 20, 261, 20);
            txtShortCut.SetBounds(3, 72, 261, 20);
            // The box is read-only so typing does not insert characters. The KeyDown handler
            // stores the key combination instead.
            txtShortCut.ReadOnly = true;
            txtShortCut.KeyDown += txtShortCut_KeyDown;
            chbVisible.Text = "Zobraziť";
            chbVisible.SetBounds(3, 100, 200, 20);
            chbDefault.Text = "Predvolená záložka";
            chbDefault.SetBounds(3, 124, 200, 20);
            // This handler is subscribed before the write-back handler for IsDefault below. When
            // DefaultChanged fires, the attached button still has its old IsDefault value. The
            // event also fires when code sets the check, for example through IsDefault or
            // SetToolBarButton.
            chbDefault.CheckedChanged += delegate { if (DefaultChanged != null) DefaultChanged(this, EventArgs.Empty); };
            // Each write-back handler checks toolBarButton first. Changes made while no button is
            // attached affect only the controls.
            txtName.TextChanged += delegate { if (toolBarButton != null) toolBarButton.Name = txtName.Text; };
            chbVisible.CheckedChanged += delegate { if (toolBarButton != null) toolBarButton.Visible = chbVisible.Checked; };
            chbDefault.CheckedChanged += delegate { if (toolBarButton != null) toolBarButton.IsDefault = chbDefault.Checked; };
            Controls.AddRange(new Control[] { lblName, txtName, lblShortCut, txtShortCut, chbVisible, chbDefault });
        }

        /// <summary>
        /// Upravovaná záložka.
        /// </summary>
        public ToolBarButton ToolBarButton
        {
            get { return toolBarButton; }
            // The setter attaches a button without loading its values into the controls. Later
            // edits will overwrite that button's fields with whatever the controls show.
            set { toolBarButton = value; }
        }

        public string ToolBarButtonName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        public Keys ShortCut
        {
            get { return shortCut; }
            set
            {
                shortCut = value;
                txtShortCut.Text = value == Keys.None ? "" : value.ToString();
                // Unlike the other fields, the shortcut is written back here in the setter, not in
                // a control event.
                if (toolBarButton != null) toolBarButton.ShortCut = value;
            }
        }

        public bool IsDefault
        {
            get { return chbDefault.Checked; }
            // Setting this changes the check, which raises DefaultChanged and, when a button is
            // attached, writes IsDefault to it.
            set { chbDefault.Checked = value; }
        }

        /// <summary>
        /// Začiarknutie viditeľnosti záložky.
        /// </summary>
        public CheckBox ChbVisible
        {
            get { return chbVisible; }
        }

        /// <summary>
        /// Zobrazí nastavenia záložky.
        /// </summary>
        public virtual void SetToolBarButton(ToolBarButton toolBarButton)
        {
            // Detaching first stops the setters and handlers below from writing into the
            // previously shown button, or writing the new button's values back into itself. With
            // null the controls keep the old values but nothing is attached.
            this.toolBarButton = null;
            if (toolBarButton == null) return;
            ToolBarButtonName = toolBarButton.Name;
            ShortCut = toolBarButton.ShortCut;
            chbVisible.Checked = toolBarButton.Visible;
            chbDefault.Checked = toolBarButton.IsDefault;
            // The button is attached only after every control shows its values.
            this.toolBarButton = toolBarButton;
        }

        private void txtShortCut_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete a Backspace skratku zrušia.
            ShortCut = e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back ? Keys.None : e.KeyData;
            // KeyData above includes the modifier keys, so pressing Ctrl+F2 stores F2 combined
            // with Control, shown as "F2, Control". Suppressing the key press keeps the keystroke
            // out of the text box.
            e.SuppressKeyPress = true;
        }
    }

    /// <summary>
    /// Nastavenie záložky Dochádzka (adresa webu dochádzky).
    /// </summary>
    public class AttendanceControl : ToolBarConfigControl
    {
        private readonly TextBox txtAdress = new TextBox();

        public AttendanceControl()
        {
            Label lbl = new Label() { Text = "Adresa pre webovú dochádzku:", AutoSize = true, Location = new System.Drawing.Point(0, 168) };
            txtAdress.SetBounds(3, 184, 261, 20);
            Controls.Add(lbl);
            Controls.Add(txtAdress);
        }

        public override void SetToolBarButton(ToolBarButton toolBarButton)
        {
            base.SetToolBarButton(toolBarButton);
            // Clearing the bindings means the box no longer stays bound to the previous tab's
            // Setting object when another button or null is shown.
            txtAdress.DataBindings.Clear();
            // A binding is added only when Setting exists. The binding writes the edited text back
            // into the UrlAdress property of that object.
            if (toolBarButton != null && toolBarButton.Setting != null)
                txtAdress.DataBindings.Add("Text", toolBarButton.Setting, "UrlAdress");
        }
    }

    /// <summary>
    /// Nastavenie záložky snímania s jej funkčnými tlačidlami.
    /// </summary>
    public class ReadingConfigControl : ToolBarConfigControl
    {
        private readonly FunctionButtonsEditor cpecFunctionsButtons = new FunctionButtonsEditor();

        public ReadingConfigControl()
        {
            cpecFunctionsButtons.SetBounds(3, 150, 268, 218);
            cpecFunctionsButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(cpecFunctionsButtons);
        }

        /// <summary>
        /// Editor funkčných tlačidiel záložky.
        /// </summary>
        public FunctionButtonsEditor CpecFunctionsButtons
        {
            get { return cpecFunctionsButtons; }
        }
    }

    /// <summary>
    /// Zoznam funkčných tlačidiel a vlastnosti vybraného tlačidla.
    /// </summary>
    public class FunctionButtonsEditor : UserControl
    {
        private readonly ListBox lstButtons = new ListBox();
        private readonly PropertyGrid prgButton = new PropertyGrid();
        private ButtonCollection collection;

        public FunctionButtonsEditor()
        {
            lstButtons.Dock = DockStyle.Top;
            lstButtons.Height = 80;
            prgButton.Dock = DockStyle.Fill;
            prgButton.ToolbarVisible = false;
            // Selecting an item shows that Button object in the grid, and grid edits change that
            // object directly.
            lstButtons.SelectedIndexChanged += delegate { prgButton.SelectedObject = lstButtons.SelectedItem; };
            // After each grid edit, the collection's PropertyValueChanged receives the edited
            // button and the change arguments.
            prgButton.PropertyValueChanged += (s, e) => { if (collection != null) collection.PropertyValueChanged(prgButton.SelectedObject, e); };
            Controls.Add(prgButton);
            Controls.Add(lstButtons);
        }

        /// <summary>
        /// Zobrazí tlačidlá kolekcie; s copy=true upravuje kópiu kolekcie.
        /// </summary>
        public void SetCollection(ButtonCollection collection, bool copy)
        {
            // The collection must not be null. With copy set to true, every edit goes into the
            // copy returned by Copy, and the passed collection is left unchanged.
            this.collection = copy ? (ButtonCollection)collection.Copy() : collection;
            lstButtons.Items.Clear();
            // Cleared so the grid does not keep showing a button from the previous collection.
            prgButton.SelectedObject = null;
            foreach (ConfigEPTE.Button button in this.collection)
                lstButtons.Items.Add(button);
        }
    }
}
