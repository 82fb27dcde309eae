namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Podrobnosti o možnosti odklikávat jídla
    /// </summary>
    public class FoodReleasableDetail
    {
        /// <summary>
        /// Číslo odklikávacího objektu
        /// </summary>
        private int foodNo = 0;

        /// <summary>
        /// Číslo odklikávacího objektu
        /// </summary>
        public int FoodNo
        {
            get { return foodNo; }
            set { foodNo = value; }
        }
        /// <summary>
        /// Typ odklikávacího objektu
        /// </summary>
        private ReleasableFoodType foodType = ReleasableFoodType.Card;

        /// <summary>
        /// Typ odklikávacího objektu
        /// </summary>
        public ReleasableFoodType FoodType
        {
            // A new detail is of type Card until FoodType is changed.
            get { return foodType; }
            set { foodType = value; }
        }
        /// <summary>
        /// Objednané množství jídla
        /// </summary>
        private int foodCount = 0;

        /// <summary>
        /// Objednané množství jídla
        /// </summary>
        public int FoodCount
        {
            // FoodCount is the ordered quantity and starts at 0.
            get { return foodCount; }
            set { foodCount = value; }
        }

        /// <summary>
        /// Id jídla
        /// </summary>
        private int foodId = 0;

        /// <summary>
        /// Id jídla
        /// </summary>
        public int FoodId
        {
            // FoodId is separate from FoodNo; both start at 0.
            get { return foodId; }
            set { foodId = value; }
        }
    }
}
