using System.Collections.Generic;
using System.Linq;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Kolekcia tlačidiel ovládacieho panela (aj záložiek snímania, ktoré nesú ButtonCollection).
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(ButtonCollection))]
    public class ToolBarButtonCollection : List<ToolBarButton>
    {
        /// <summary>
        /// Prvé tlačidlo daného typu, alebo null.
        /// </summary>
        public ToolBarButton GetItem(ToolBarButton.Type type)
        {
            return this.FirstOrDefault(x => x.ToolBarType == type);
        }

        /// <summary>
        /// Zoradí tlačidlá podľa poradia (Order).
        /// </summary>
        public new void Sort()
        {
            List<ToolBarButton> sorted = this.OrderBy(x => x.Order).ToList();
            Clear();
            AddRange(sorted);
        }
    }
}
