/*
 * Lets a property grid pick a file, with a dialog filter taken from the edited property. EditValue
 * reads FileDialogFilterAttribute from the property descriptor and stores its filter in a field.
 * It then calls the base editor, which opens the dialog and calls InitializeDialog, where the
 * stored filter is applied. The field carries state between these two calls and is reset on every
 * EditValue, so one property's filter never carries over to another. UIFolderBrowserEditor adds
 * nothing to FolderNameEditor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Výber súboru v property gride; filter dialógu dáva atribút <see cref="FileDialogFilterAttribute"/> vlastnosti.
    /// </summary>
    public class UIFilenameEditor : FileNameEditor
    {
        /// <summary>Filter dialógu výberu súboru, napr. "Obrázok (*.png)|*.png".</summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class FileDialogFilterAttribute : Attribute
        {
            public FileDialogFilterAttribute(string filter)
            {
                Filter = filter;
            }

            public string Filter { get; private set; }
        }

        private string filter;

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no context or no property descriptor there is no attribute, and filter becomes
            // null.
            FileDialogFilterAttribute attr = context == null || context.PropertyDescriptor == null ? null :
                (FileDialogFilterAttribute)context.PropertyDescriptor.Attributes[typeof(FileDialogFilterAttribute)];
            filter = attr == null ? null : attr.Filter;
            return base.EditValue(context, provider, value);
        }

        protected override void InitializeDialog(OpenFileDialog openFileDialog)
        {
            base.InitializeDialog(openFileDialog);
            // A null filter keeps whatever the base InitializeDialog set.
            if (filter != null)
                openFileDialog.Filter = filter;
        }
    }

    /// <summary>
    /// Výber adresára v property gride.
    /// </summary>
    public class UIFolderBrowserEditor : FolderNameEditor
    {
    }
}
