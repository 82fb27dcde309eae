using System.ComponentModel;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Zvuky terminálu (Config: súbory .wav alebo pípanie).
    /// </summary>
    public enum SoundType
    {
        PressButton,
        ReadingOk,
        ReadingError,
        ReadingWarning
    }

    /// <summary>
    /// Obrazovka, ktorá je práve zobrazená. Úvodná obrazovka snímania dochádzky má tri mená
    /// (EntryPoint, Normal, Reading), je to jedna hodnota.
    /// </summary>
    public enum WindowStatus
    {
        EntryPoint,
        Normal = EntryPoint,
        Reading = EntryPoint,
        Attendance,
        Informator,
        EatOrdering,
        EatReleasing,
        Settings
    }

    /// <summary>
    /// Tlačidlo funkcie zobrazuje text alebo obrázok.
    /// </summary>
    public enum ButtonType
    {
        [Description("Text")]
        Text,
        [Description("Obrázok")]
        Image
    }

    /// <summary>
    /// Farby podkladu tlačidla funkcie (obrázky Images/functionBtns/functionBtn*.png).
    /// </summary>
    public enum ButtonColor
    {
        Black, Blue1, Blue2, LightBlue, Blue4, Blue5, Blue6, DarkBlue, Blue8,
        Brown, Brown2, Brown3,
        Green1, Green2, Green3, Green4, Green5, Green6, Green7, Green8, Green,
        Grey1, Grey2, Grey3,
        Orange1, Orange2,
        Pink1, Pink2, Pink3, Pink4,
        Purple1, Purple, Purple3,
        Red, Red2, Red3, Red4, Red5,
        Yellow1, Yellow2, Yellow
    }

    /// <summary>
    /// Typ snímača.
    /// </summary>
    public enum ReaderType
    {
        [Description("RFID snímač")]
        RFID,
        [Description("Dallas snímač")]
        Dallas,
        [Description("RFID snímač CTU232M")]
        RFIDCTU232M,
        [Description("RFID snímač Legic")]
        RFIDLegic,
        [Description("Snímač na zbernici RS485")]
        Bus385Reader
    }
}
