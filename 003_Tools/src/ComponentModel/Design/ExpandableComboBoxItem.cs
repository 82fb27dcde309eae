using System;
using System.ComponentModel;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// položka s názvom, ktorá sa zobrazuje v rozbaľovacom zozname
    /// </summary>
#if !COMPACTFRAMEWORK
    [Serializable]
#endif
    public class ExpandableComboBoxItem : ExpandableObject
    {
        /// <summary>
        /// name
        /// </summary>
        private string name;

        public ExpandableComboBoxItem() : base()
        {
        }

        /// <summary>
        /// name
        /// </summary>
        [Description("Názov.")]
        [DisplayName("Názov")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// toString, null iba pre potlaceni base metody. Koli FilterComboBox overidom tuto metodu
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return name;
        }
    }
}
