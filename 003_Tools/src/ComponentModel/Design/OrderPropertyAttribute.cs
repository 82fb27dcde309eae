using System;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Pri vytvarani noveho prosterdia da nastavit poradie
    /// Vytvorený pre ExpandableProperties pri nastavonvaní poradia vykresľovania v PropertiGrid
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OrderPropertyAttribute : Attribute
    {
        /// <summary>
        /// Not Visible = -2<br/>
        /// Few Used = -1<br/>
        /// Commonly Used = 0<br/>
        /// Require Modification = 1<br/>
        /// </summary>
        /// <param name="order"></param>
        public OrderPropertyAttribute(int order)
        {
            // No range is enforced. The ExpandableObject comparer treats properties without this
            // attribute as 999 and sorts in ascending order, so lower values show first and ties
            // keep no fixed order.
            this.order = order;
        }

        /// <summary>
        /// Not Visible = -2<br/>
        /// Few Used = -1<br/>
        /// Commonly Used = 0<br/>
        /// Require Modification = 1<br/>
        /// </summary>
        private int order = 999;
        /// <summary>
        /// orders should be negative (less than 0) for all casual members, and zero for those 
        /// that are typically changed by the user. Non-browsable members can use the value 
        /// DesignOrder.NotVisible.<br/><br/>
        /// 
        /// Not Visible = -2<br/>
        /// Few Used = -1<br/>
        /// Commonly Used = 0<br/>
        /// Require Modification = 1<br/>
        /// 
        /// </summary>
        public int Order
        {
            get { return order; }
            set { order = value; }
        }
    }
}
