namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Nastavenie záložky Informátor.
    /// </summary>
    public class InformatorObject
    {
        /// <summary>
        /// Požadovať identifikáciu užívateľa (napr. kartou).
        /// </summary>
        public bool Identify { get; set; }

        /// <summary>
        /// Adresa webu informátora.
        /// </summary>
        public string UrlAdress { get; set; }
    }

    /// <summary>
    /// Nastavenie záložky Dochádzka.
    /// </summary>
    public class AttendanceObject
    {
        /// <summary>
        /// Adresa webu dochádzky.
        /// </summary>
        public string UrlAdress { get; set; }
    }

    /// <summary>
    /// Zatvorenie hlavného okna terminálu.
    /// </summary>
    public delegate void ClosedWindowHandler();

    /// <summary>
    /// Požiadavka na zobrazenie nastavení; vracia novú konfiguráciu.
    /// </summary>
    public delegate Config ShowSettingsHandler();
}
