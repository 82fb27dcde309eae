using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

#nullable enable

namespace Tools.ComponentModel.Design
{
	public class UIObjectPropertyEditor : UITypeEditor
	{
        /// <summary>
        /// Modal editing is offered only when there is an instance and the property is writable;
        /// otherwise the grid shows no edit button.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {

            // Can we graphically edit the value
            if ((context != null) && (context.Instance != null) && (!context.PropertyDescriptor.IsReadOnly))
            {
                return UITypeEditorEditStyle.Modal;
            }

            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// RefreshProperties.All makes the grid reread every property after an edit, since the
        /// dialog may change nested values.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
        {
            // If, for whatever reason, we can't get and editor service or the type descriptor
            // then fallback to the default edit method.
            if ((context == null) || (provider == null) || (context.Instance == null))
            {
                return base.EditValue(provider, value);
            }

            // Store the value so it can be reverted back to in case
            // things aren't OK
            object? initialValue = value;

            // 'value' to be edited shall be assigned by a clone, if necessary...
            if (value is ICloneable cloneable) value = cloneable.Clone();

            // Cloneable values are edited as a copy, so the original stays untouched unless the
            // dialog ends with OK.
            ObjectPropertyEditor editor = new ObjectPropertyEditor(value);

            // If the value implements the cloneable interface, then activate the cancel ability
            // because if it goes wrong we have a clone to return to
            editor.CancelEnabled = !(value as ICloneable is null);

            // Get the description for it back and set the dialog's caption
            DescriptionAttribute dAttr = (DescriptionAttribute?)context.PropertyDescriptor.Attributes[typeof(DescriptionAttribute)];
            DisplayNameAttribute nAttr = (DisplayNameAttribute?)context.PropertyDescriptor.Attributes[typeof(DisplayNameAttribute)];
            if (nAttr != null)
            {
                editor.Text = nAttr.DisplayName;
            }
            // Only OK takes the result from editor.Tag; any other dialog result returns the value
            // that was passed in.
            if (editor.ShowDialog() == DialogResult.OK)
            {
                initialValue = editor.Tag;
            }

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            editor.Dispose();

            return initialValue;
        }
    }
}
