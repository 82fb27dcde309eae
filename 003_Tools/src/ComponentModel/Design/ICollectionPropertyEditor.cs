using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Kolekcia, ktorú upravuje <see cref="CollectionPropertyEditorControl"/>.
    /// </summary>
    public interface ICollectionPropertyEditor
    {
        /// <summary>Text okna editora.</summary>
        string FormText { get; }
        /// <summary>Ikona okna editora, číta sa len ak <see cref="IsFormIcon"/>.</summary>
        Icon FormIcon { get; }
        bool IsFormIcon { get; }
        /// <summary>Kópia kolekcie, ktorú editor upravuje.</summary>
        object Copy();
        /// <summary>Overí (a prevezme) upravenú kolekciu; false ju odmietne.</summary>
        bool ControlNewValue(object newValue);
        bool CanAddItem { get; }
        bool CanRemoveItem { get; }
        /// <summary>Vytvorí a pridá novú položku; null, ak ju pridať nemožno.</summary>
        object AddNewItem();
        void DeleteItem(object item);
        /// <summary>Zmena vlastnosti položky v editore.</summary>
        void PropertyValueChanged(object o, PropertyValueChangedEventArgs e);
    }

    /// <summary>
    /// Kolekcia, ktorá pozná svoj editor a text v property gride.
    /// </summary>
    public interface ICollectionPropertyEditorEx : ICollectionPropertyEditor
    {
        string ExpandableString { get; set; }
        CollectionPropertyEditorControl CollectionPropertyEditor { get; set; }
        /// <summary>Volá sa pri otvorení editora.</summary>
        void OnInitForm(CollectionPropertyEditorControl form);
    }

    /// <summary>
    /// Položka kolekcie, ktorá pozná editor, v ktorom sa upravuje.
    /// </summary>
    public interface ICollectionPropertyEditorItem
    {
        CollectionPropertyEditorControl CollectionPropertyEditor { get; set; }
    }
}
