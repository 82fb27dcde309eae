using System.Windows.Forms;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;

namespace CommIGuard
{
    /// <summary>
    /// Undefined is 3, not 0, so a field left at its default value 0 matches none of these members.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Prichádzajúci
        /// </summary>
        Into = 1,
        /// <summary>
        /// Odchádzajúci
        /// </summary>
        OutOf = 2,
        /// <summary>
        /// Nedefinovaný
        /// </summary>
        Undefined = 3
    }
}
