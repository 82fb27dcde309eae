using System;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Jídlo, které se provede z kartu
    /// </summary>
    public class ReleasedFood
    {
        /// <summary>
        /// Id karty
        /// </summary>
        private int foodNo = 0;
        /// <summary>
        /// Id karty
        /// </summary>
        public int FoodNo
        {
            // FoodNo starts at 0 until assigned.
            get { return foodNo; }
            set { foodNo = value; }
        }

        /// <summary>
        /// Jméno skupiny
        /// </summary>
        private string userGroup = "";

        /// <summary>
        /// Jméno skupiny
        /// </summary>
        public string UserGroup
        {
            // The string properties start as empty strings, not null, until a caller assigns
            // something else.
            get { return userGroup; }
            set { userGroup = value; }
        }
        /// <summary>
        /// Jméno jídla
        /// </summary>
        private string foodName = "";

        /// <summary>
        /// Jméno jídla
        /// </summary>
        public string FoodName
        {
            get { return foodName; }
            set { foodName = value; }
        }
        /// <summary>
        /// Id druhu jídla
        /// </summary>
        private int? kindId = null;

        /// <summary>
        /// Id druhu jídla
        /// </summary>
        public int? KindId
        {
            // KindId stays null until a kind is assigned, so readers must handle a release with no
            // kind.
            get { return kindId; }
            set { kindId = value; }
        }
        /// <summary>
        /// Jméno uživatele
        /// </summary>
        private string userName = "";

        /// <summary>
        /// Jméno uživatele
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        /// <summary>
        /// Id uživatele
        /// </summary>
        private int userId = 0;

        /// <summary>
        /// Id uživatele
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        /// <summary>
        /// Čas výdeje
        /// </summary>
        private DateTime releaseTime = DateTime.MinValue;

        /// <summary>
        /// Čas výdeje
        /// </summary>
        public DateTime ReleaseTime
        {
            // Holds DateTime.MinValue until set, so an unset release time sorts before any real
            // one.
            get { return releaseTime; }
            set { releaseTime = value; }
        }

        /// <summary>
        /// Typ chybové hlášky, pokud se vydej nepovedl nebo je pro něj varování
        /// </summary>
        private ReleasedFoodWarningType warningType = ReleasedFoodWarningType.None;

        /// <summary>
        /// Typ chybové hlášky, pokud se vydej nepovedl nebo je pro něj varování
        /// </summary>
        public ReleasedFoodWarningType WarningType
        {
            // Defaults to None; a value is only present once the release failed or raised a
            // warning.
            get { return warningType; }
            set { warningType = value; }
        }


        /// <summary>
        /// Zda se jedná o historii (vyplněna)
        /// </summary>
        private ReleasedFoodHistoryType historicalType = ReleasedFoodHistoryType.Historical;

        /// <summary>
        /// Zda se jedná o historii (vyplněna)
        /// </summary>
        public ReleasedFoodHistoryType HistoricalType
        {
            // A new instance counts as Historical unless the caller sets another type.
            get { return historicalType; }
            set { historicalType = value; }
        }
    }
}
