using System;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Druh atribútu, ktorý sa nastavuje za behu cez <see cref="DynamicAttributeManager"/>.
    /// Mená bez prípony "Attribute" sú iné mená tej istej hodnoty.
    /// </summary>
    public enum DynamicAttributeType
    {
        BrowsableAttribute,
        ReadOnlyAttribute,
        DefaultValueAttribute,
        IgnoreDefaultValueAttribute,
        DisplayNameAttribute,
        DescriptionAttribute,
        CategoryAttribute,
        ContextMenuAttribute,
        /// <summary>Pevný zoznam hodnôt (hodnota je <see cref="ListPropertyAttribute"/>).</summary>
        ListPropertyAttribute,
        /// <summary>Zoznam na výber (hodnota je List&lt;ExpandableComboBoxItem&gt;).</summary>
        ListBindableAttribute,
        /// <summary>Povolené hodnoty enumu (hodnota je List&lt;Enum&gt;), číta ich <see cref="EnumTypeConverter"/>.</summary>
        Values,

        Browsable = BrowsableAttribute,
        DynamicBrowsable = BrowsableAttribute,
        ReadOnly = ReadOnlyAttribute,
        Readonly = ReadOnlyAttribute,
        DefaultValue = DefaultValueAttribute,
        DisplayName = DisplayNameAttribute,
        ContextMenu = ContextMenuAttribute,
        ListAttribute = ListPropertyAttribute,
        Type = ListBindableAttribute,
        Editor = ListBindableAttribute,
        ComboBoxValue = ListBindableAttribute,
        BindingList = ListBindableAttribute,
    }
}
