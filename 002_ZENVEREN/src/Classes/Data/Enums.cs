namespace ZENVEREN.Classes.Data
{
    /// <summary>
    /// Pohlavie držiteľa karty (stĺpec cards.sex).
    /// </summary>
    public enum Sex
    {
        Male
    }

    /// <summary>
    /// Typ identifikátora karty (stĺpec idents.type).
    /// </summary>
    public enum IdentType
    {
        RFID
    }
}
