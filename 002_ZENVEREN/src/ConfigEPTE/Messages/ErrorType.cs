/*
 * Lists the areas a terminal message can come from, and gives each one a Slovak text for users in
 * a Description attribute. The members have no explicit values, so they are numbered 0 to 33 in
 * the order they are declared, and that order is alphabetical. Inserting a new member anywhere
 * except at the end changes the number of every member after it. The warning list window prints a
 * message's area with ToString. It therefore shows the member name, not the Description text.
 */
using System.ComponentModel;

namespace ZENVEREN.ConfigEPTE.Messages
{
    /// <summary>
    /// Oblasť, z ktorej správa pochádza. Správy sa podľa nej zlučujú a mažú; popis sa zobrazuje
    /// na obrazovke pri kritickej chybe.
    /// </summary>
    public enum ErrorType
    {
        [Description("Chyba pri pridaní jedla")]
        AddFood,
        [Description("Chyba pri objednávaní jedál")]
        CheckAndMakeOrders,
        [Description("Výpadok spojenia s databázou")]
        ConnectionFail,
        [Description("Chyba pri zisťovaní uzamknutia dňa")]
        DayLocked,
        [Description("Chyba pri zatváraní jedálne")]
        DisposeEatPanel,
        [Description("Chyba pri exporte snímaní")]
        ExportRecords,
        [Description("Chyba tlačidla druhu jedla")]
        FoodKindBtn,
        [Description("Chyba pri načítaní jedálneho lístka")]
        GetMenu,
        [Description("Chyba pri načítaní cien")]
        GetPrices,
        /// <summary>
        /// Its text is a general unexpected-error label rather than the name of one specific area.
        /// </summary>
        [Description("Neočakávaná chyba")]
        IllegitimacyError,
        [Description("Chyba pri importe kariet")]
        ImportCards,
        [Description("Chyba pri inicializácii nástrojov jedálne")]
        InitializeEatTools,
        [Description("Chyba pri inicializácii snímania")]
        InitializeGlobalEP,
        [Description("Chyba pri inicializácii jedálne")]
        InitializeGlobalMidelin,
        [Description("Chyba pri načítaní povolených druhov jedál")]
        LoadAllowedKinds,
        [Description("Chyba pri načítaní tlačidla")]
        LoadButton,
        [Description("Chyba pri načítaní nastavení")]
        LoadConfig,
        [Description("Chyba snímača")]
        LoadReader,
        [Description("Chyba pri načítaní zvuku")]
        LoadSound,
        [Description("Chyba lokálnej databázy")]
        LocalConnection,
        [Description("Chyba položky menu")]
        MenuItem,
        [Description("Chyba pri spracovaní karty")]
        OnCodeSubscribe,
        [Description("Chyba pri prehrávaní zvuku")]
        PlaySound,
        [Description("Chyba pri výdaji jedla")]
        ReleasingFood,
        [Description("Chyba košíka")]
        ShoppingCart,
        [Description("Chyba klávesovej skratky")]
        ShortCut,
        [Description("Chyba pri zobrazení detailu jedla")]
        ShowFoodDetail,
        [Description("Chyba pri zobrazení snímania")]
        ShowReadingInfo,
        [Description("Chyba pri zobrazení textu")]
        ShowText,
        [Description("Chyba pri spustení importu a exportu")]
        StartImportExport,
        [Description("Chyba pri vypnutí snímača")]
        StopReader,
        [Description("Chyba časovača nečinnosti")]
        TimerIdleness,
        [Description("Chyba pri obnove aktuálneho dňa")]
        TimerRefreshActualDay,
        /// <summary>
        /// This is the last member, with value 33. Adding new members after it is the only way to
        /// keep every existing number the same.
        /// </summary>
        [Description("Chyba pri reštarte jedálne")]
        TimerRestartEatTerminal
    }
}
