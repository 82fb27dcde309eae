using System;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Objekt, ktorého vlastnosti majú atribúty nastavované za behu.
    /// </summary>
    public interface IDynamicAttributeManager
    {
        /// <summary>Správca dynamických atribútov objektu.</summary>
        DynamicAttributeManager DynamicAttributeManager { get; }

        /// <summary>Property grid, ktorý objekt práve zobrazuje.</summary>
        System.Windows.Forms.PropertyGrid PropertyGrid { get; set; }

        /// <summary>Nastaví atribúty podľa aktuálnych hodnôt.</summary>
        void Refresh();
    }
}
