/*
 * Records one pending change to how many portions of a food are ordered for a given day and menu.
 * It also derives the cost of that change from the linked food's price, and carries a flag and
 * message for rejecting the change.
 */
using System;

namespace ZENVEREN.Classes.Midelin
{
    public class EatChange
    {
        /// <summary>
        /// Null means no new quantity has been chosen yet.
        /// </summary>
        private int? quantity = null;
        public int? Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        /// <summary>
        /// The quantity already ordered; ItemPrice charges only the difference from Quantity.
        /// </summary>
        private int oldQuantity = 0;
        public int OldQuantity
        {
            get { return oldQuantity; }
            set { oldQuantity = value; }
        }
        private int kindId = 0;
        public int KindId
        {
            get { return kindId; }
            set { kindId = value; }
        }
        private int? menuId = null;
        public int? MenuId
        {
            get { return menuId; }
            set { menuId = value; }
        }
        private int menuNo = 0;
        public int MenuNo
        {
            get { return menuNo; }
            set { menuNo = value; }
        }
        DateTime day = DateTime.MinValue;
        public DateTime Day
        {
            // Both accessors drop the time of day, so two changes for the same date compare equal
            // whatever time was assigned.
            get { return day.Date; }
            set { day = value.Date; }
        }
        public decimal? UnitPrice
        {
            // With no linked food this is 0, not null, so ItemPrice comes out 0.
            get { return JedJedlo == null ? 0 : JedJedlo.FoodPrice; }
        }
        /// <summary>
        /// Charges only the change in portions, e.g. price 2.50, Quantity 3, OldQuantity 1 gives
        /// 2.50 × 2 = 5.00; a reduction gives a negative amount. Quantity must be set whenever the
        /// price is not null, because .Value on a null Quantity throws.
        /// </summary>
        public decimal ItemPrice
        {
            get
            {
                if (UnitPrice == null)
                    return 0;
                else
                    return (UnitPrice.Value * (this.Quantity.Value - this.OldQuantity));
            }
        }
        private Jed_jedla jedJedlo;
        public Jed_jedla JedJedlo
        {
            get { return jedJedlo; }
            set { jedJedlo = value; }
        }
        bool canOrderThis = true;
        public bool CanOrderThis
        {
            get { return canOrderThis; }
            set { canOrderThis = value; }
        }
        private string errorMsg;
        public string ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }
    }
}
