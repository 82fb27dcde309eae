/*
 * States of the web screen across the attendance, informator and eat-terminal flows. Each member
 * carries a Slovak Description label written without diacritics, which System.ComponentModel can
 * read back.
 */
namespace ZENVEREN.Classes.Manager
{
    /// <summary>
    /// Stav webovej obrazovky (dochádzka, informátor, jedáleň).
    /// </summary>
    public enum WebState
    {
        /// <summary>
        /// Elementary is the first member and has the value 0, so it is also default(WebState).
        /// </summary>
        [System.ComponentModel.Description("Zakladny stav")]
        Elementary,
        [System.ComponentModel.Description("Prihlasuje sa do weboveho prehliadaca Entrypointu")]
        Logining,
        [System.ComponentModel.Description("Prihlasuje sa do dochadzky")]
        LoginingToAttendance,
        [System.ComponentModel.Description("Zobrazujem kalendar")]
        ShowingCalendar,
        [System.ComponentModel.Description("Prihlaseny do dochadzky")]
        LogedToAttendance,
        /// <summary>
        /// LoginigError (spelled as it stands) marks a login failure, and ShowingError marks a
        /// display failure.
        /// </summary>
        [System.ComponentModel.Description("Chyba pri prihlasovani")]
        LoginigError,
        [System.ComponentModel.Description("Chyba pri zobrazovani")]
        ShowingError,
        [System.ComponentModel.Description("Odhlasuje sa")]
        Logouting,
        [System.ComponentModel.Description("Prihlasuje sa do informatora")]
        LoginingToInformator,
        [System.ComponentModel.Description("Prihlaseny do informatora")]
        LogedToInformator,
        [System.ComponentModel.Description("Zobrazujem informatora")]
        ShowingInformator,
        [System.ComponentModel.Description("Zobraz informatora")]
        ConnectingToInformator,
        [System.ComponentModel.Description("Ci je treba sa identifikovat do informatora")]
        IdentifyToInformator,
        /// <summary>
        /// Values are implicit, running from 0 to 13. Inserting a member shifts the numbers of
        /// every member after it, which matters wherever the state is stored as an int.
        /// </summary>
        [System.ComponentModel.Description("Prihlaseny do jedalenskeho terminalu")]
        LogedToEatTerminal
    }
}
