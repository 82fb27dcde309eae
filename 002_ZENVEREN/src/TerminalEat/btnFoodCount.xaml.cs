/*
 * Button showing one releasable food's number and remaining count, kept current through the static
 * GlobalReleaser.FoodReleased event. The owner sets KindId and then calls SetDetail, which copies
 * a FoodReleasableDetail into the properties in an order the setters depend on and chooses a
 * background image. Release events matching this button's FoodId and FoodType either replace or
 * decrease the count, and write it back into the shared detail object. The subscription made in
 * the constructor lasts until DeconnectGlobalReleaser_FoodReleased is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZENVEREN.Classes.Midelin;

namespace ZENVEREN.TerminalEat
{
    public partial class btnFoodCount : UserControl
    {
        private int kindId;
        private int foodNo;
        private int foodId;
        private int foodCount;
        private ReleasableFoodType foodType;
        private FoodReleasableDetail foodDetail;
        /// <summary>
        /// Held until FoodColor is assigned. The initializer itself does not apply it to txtfoodNo.
        /// </summary>
        private SolidColorBrush foodColor=new SolidColorBrush(Color.FromArgb(255,74,74,74));

        public btnFoodCount()
        {
            this.InitializeComponent();
            GlobalReleaser.FoodReleased += new GlobalReleaser.FoodReleasedEventHandler(GlobalReleaser_FoodReleased);
        }

        public int KindId
        {
            get { return this.kindId; }
            set { this.kindId = value; }
        }

        public int FoodNo
        {
            get { return this.foodNo; }
            set
            {
                this.foodNo = value;
                // Reads FoodType, so FoodType must be set first. Worked example: 3 with Free shows
                // "3v:", and 3 with Normal shows "3:".
                txtfoodNo.Text = this.foodNo.ToString() + (this.FoodType == ReleasableFoodType.Free ? "v:" : ":");
            }
        }

        public int FoodId
        {
            get { return this.foodId; }
            set { this.foodId = value; }
        }

        public int FoodCount
        {
            get { return this.foodCount; }
            set {
                this.foodCount = value; 
                this.txtfoodCount.Text = this.foodCount.ToString();
            }
        }

        public ReleasableFoodType FoodType
        {
            get { return this.foodType; }
            set
            {
                this.foodType = value; 
            }
        }

        public SolidColorBrush FoodColor
        {
            get { return this.foodColor; }
            set
            {
                this.foodColor = value;
                this.txtfoodNo.Foreground = this.foodColor;
            }
        }

        public FoodReleasableDetail FoodDetail
        {
            get
            {
                return this.foodDetail;
            }
            set
            {
                this.foodDetail = value;
            }
        }

        public void SetDetail(FoodReleasableDetail foodDetail)
        {
            this.FoodDetail = foodDetail;
            // FoodType is assigned before FoodNo so the label suffix uses the new type.
            this.FoodType = this.FoodDetail.FoodType;
            this.FoodNo = this.FoodDetail.FoodNo;
            this.FoodCount = this.FoodDetail.FoodCount;
            // KindId must already be set, since the colour lookup reads it here.
            this.FoodColor = GlobalReleaser.GetFoodColor(this.KindId, this.FoodDetail.FoodNo);
            this.FoodId = this.FoodDetail.FoodId;
            // The normal background appears only for Normal food when token entry is allowed and
            // FoodId is non-zero. The free background needs only Free type and a non-zero FoodId.
            this.imgFoodNormalBackground.Visibility = (this.FoodType == ReleasableFoodType.Normal && GlobalReleaser.AllowedEnterToken==true && this.FoodId != 0) ? Visibility.Visible : Visibility.Hidden;
            this.imgFoodFreeBackground.Visibility = (this.FoodType == ReleasableFoodType.Free && this.FoodId != 0) ? Visibility.Visible : Visibility.Hidden;
        }

        // for refreshing
        private void GlobalReleaser_FoodReleased(int foodId, ReleasableFoodType foodType, int quantity, bool setOrChangeQuantity)
        {
            // Both id and type must match, so Normal and Free entries with the same FoodId are
            // updated separately.
            if (this.FoodId == foodId && this.FoodType == foodType)
            {
                if (setOrChangeQuantity == true)
                {
                    this.FoodCount = quantity;
                }
                else
                {
                    // Worked example: count 5 with quantity 2 and setOrChangeQuantity false gives
                    // 3. With true, the count becomes 2.
                    this.FoodCount = this.FoodCount - quantity;
                }
                // FoodDetail must have been set through SetDetail before a matching event arrives.
                // The write-back keeps other holders of the same detail object in step.
                this.FoodDetail.FoodCount = this.FoodCount;
            }
        }

        public void DeconnectGlobalReleaser_FoodReleased()
        {
            GlobalReleaser.FoodReleased -= new GlobalReleaser.FoodReleasedEventHandler(this.GlobalReleaser_FoodReleased);
        }
    }
}
