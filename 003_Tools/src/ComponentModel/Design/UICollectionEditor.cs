/*
 * Replaces the standard collection editor dialog with a CollectionPropertyEditorControl. EditValue
 * opens it modally and returns its Tag only when the user confirms with OK. The other overrides
 * only delegate to CollectionEditor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Tools.ComponentModel.Design
{
    public class UICollectionEditor : CollectionEditor
    {
        public UICollectionEditor(Type type) :
            base(type)
        {            
        }

        /// <summary>
        /// Builds the control from the current value, context and provider, then blocks in
        /// ShowDialog until it closes. Any result other than OK, such as Cancel, returns the value
        /// it was given unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
            object value)
        {            
            CollectionPropertyEditorControl cpe = new CollectionPropertyEditorControl(value, context, provider);
            cpe.ShowDialog();

            if (cpe.DialogResult == DialogResult.OK)
            {
                value = cpe.Tag;
            }

            return value;
        }

        protected override void CancelChanges()
        {
            base.CancelChanges();
        }

        protected override Object[] GetItems(Object editValue)
        {
            return base.GetItems(editValue);
        }

        protected override System.Collections.IList GetObjectsFromInstance(Object instance)
        {
            return base.GetObjectsFromInstance(instance);
        }
    }
}
