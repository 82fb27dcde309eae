namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Režim panela objednávania: ponuka jedál alebo košík.
    /// </summary>
    public enum EatControlPanelMode
    {
        Order,
        Basket
    }

    /// <summary>
    /// Tlačidlo prepínania režimu panela objednávania.
    /// </summary>
    public enum ControlButtonType
    {
        Order,
        Basket
    }

    /// <summary>
    /// Typ dňa v kalendári jedálne.
    /// </summary>
    public enum SpecialDayType
    {
        None,
        Holiday,
        NoEat,
        Own,
        Saturday,
        Sunday
    }

    /// <summary>
    /// Spôsob výdaja jedla.
    /// </summary>
    public enum ReleasableFoodType
    {
        Card,
        Normal,
        Free,
        /// <summary>
        /// Objednané (platené) jedlo, ktoré sa vydáva aj po zadaní kódu: to isté ako Normal
        /// (tlačidlo Normal je označené ako klikateľné, klik otvára zadanie kódu pri Payment).
        /// </summary>
        Payment = Normal
    }

    /// <summary>
    /// Zobrazená história výdaja: aktuálne alebo staršie výdaje.
    /// </summary>
    public enum ReleasedFoodHistoryType
    {
        Current,
        Historical
    }

    /// <summary>
    /// Upozornenie pri výdaji jedla.
    /// </summary>
    public enum ReleasedFoodWarningType
    {
        None,
        DontOrdered,
        AgainRelease,
        FreeFoodRelease
    }
}
