/*
 * Event data for a changed food order, pairing the EatChange with the food item it affects.
 */
using System;

namespace ZENVEREN.Classes.Midelin
{
    public class FoodChangedEventArgs : EventArgs
    {
        EatChange eatChange;
        public EatChange EatChange
        {
            get { return eatChange; }
            set { eatChange = value; }
        }
        Jed_jedla jedlo;

        public Jed_jedla Jedlo
        {
            get { return jedlo; }
            set { jedlo = value; }
        }
    }
}
