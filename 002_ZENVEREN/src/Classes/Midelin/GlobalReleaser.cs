using System;
using System.Collections.Generic;
using System.Windows.Media;
using ZENVEREN.ConfigEPTE.Readers;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Výdaj jedál na výdajnom termináli jedálne. Tu sú len jeho stav a udalosti, ktoré používa
    /// obrazovka výdaja; samotný výdaj (snímanie karty, žetóny, voľné jedlá, história, farby)
    /// patrí do issue 10 a dovtedy tieto metódy hlásia NotImplementedException.
    /// </summary>
    public static class GlobalReleaser
    {
        public delegate void ShowTextEventHandler(ShowTextEventArgs e);
        public delegate void ReleasableKindsChangedEventHandler();
        public delegate void TimerReleaseFreeFoodFinishedEventHandler();
        public delegate void ShowedHistoryChangedEventHandler(List<ReleasedFood> releasedFoods);
        public delegate void FoodReleasedEventHandler(int foodId, ReleasableFoodType foodType, int quantity, bool setOrChangeQuantity);

        public static event ShowTextEventHandler ShowText;
        public static event ReleasableKindsChangedEventHandler ReleasableKindsChanged;
        public static event TimerReleaseFreeFoodFinishedEventHandler TimerReleaseFreeFoodFinished;
        public static event ShowedHistoryChangedEventHandler ShowedHistoryChanged;
        public static event FoodReleasedEventHandler FoodReleased;

        /// <summary>
        /// Id výdajného terminálu (Jed_druhy.druh_id), 0 kým nie je inicializovaný.
        /// </summary>
        public static int TerminalId { get; set; }

        /// <summary>
        /// Druhy jedál, ktoré terminál vydáva.
        /// </summary>
        public static List<ReleasableKind> ReleasableKinds { get; set; } = new List<ReleasableKind>();

        /// <summary>
        /// História výdaja a zobrazená strana (od 1).
        /// </summary>
        public static List<ReleasedFood> ReleasedFoods { get; set; } = new List<ReleasedFood>();
        public static int IndexReleasedFoods { get; set; } = 1;

        public static ShowTextEventArgs DefaultMessage { get; set; }

        /// <summary>
        /// Kým je nastavené, snímanie karty sa nespracuje (napr. otvorený výber druhov).
        /// </summary>
        public static bool CodeSubscribeBlocked { get; set; }

        public static bool AllowedEnterToken { get; set; }
        public static bool AllowedFreeFoods { get; set; }
        public static bool AllowNegativeCountFreeFood { get; set; }

        /// <summary>
        /// Práve vydávané voľné jedlo (tlačidlo), alebo null.
        /// </summary>
        public static object SelectedFreeFood { get; set; }

        public static void OnShowText(ShowTextEventArgs e)
        {
            if (ShowText != null) ShowText(e);
        }

        public static void OnReleasableKindsChanged()
        {
            if (ReleasableKindsChanged != null) ReleasableKindsChanged();
        }

        public static void OnInitilizeGlobalReleaser() { throw new NotImplementedException(); }

        public static void OnCodeSubscribe(object sender, ReadCodeEventArgs e) { throw new NotImplementedException(); }

        public static void CheckEnteredToken(string token, FoodReleasableDetail detail) { throw new NotImplementedException(); }

        public static void CheckEnteredUserNo(string userNo, FoodReleasableDetail detail) { throw new NotImplementedException(); }

        public static void ShowReleasedFoods(int index) { throw new NotImplementedException(); }

        public static void StartReleaseFreeFood(object freeFood) { throw new NotImplementedException(); }

        public static void StopReleaseFreeFood() { throw new NotImplementedException(); }

        public static SolidColorBrush GetFoodColor(int? kindId, int foodNo) { throw new NotImplementedException(); }

        public static SolidColorBrush GetUserGroupColor(string userGroup) { throw new NotImplementedException(); }
    }
}
