using System;
using System.Drawing;
using Tools.Xml.Serialization;

namespace ZENVEREN.ConfigEPTE
{
    /// <summary>
    /// Štýl terminálu (veľkosť, poloha a stav okna, zobrazenie skratiek) a časy posledného
    /// importu a exportu; ukladá sa do styleEPTE.xml vedľa konfiguračného súboru.
    /// </summary>
    public class Style
    {
        /// <summary>
        /// Zobrazovať klávesové skratky na tlačidlách.
        /// </summary>
        public bool ShowShorCuts { get; set; }

        /// <summary>
        /// Stav okna (hodnota System.Windows.WindowState).
        /// </summary>
        public int WindowState { get; set; }

        public Size Window1Size { get; set; } = new Size(800, 600);

        public Point Window1Location { get; set; } = new Point(0, 0);

        /// <summary>
        /// Čas posledného importu kariet.
        /// </summary>
        public DateTime LastCardsImport { get; set; }

        /// <summary>
        /// Čas posledného exportu snímaní.
        /// </summary>
        public DateTime LastRecordsExport { get; set; }

        /// <summary>
        /// Načíta štýl zo súboru; ak súbor neexistuje, vráti základný štýl.
        /// </summary>
        public static Style Load()
        {
            // ConfigFilePath nastaví aj StyleFilePath.
            string configFile = Config.ConfigFilePath;
            return (Style)Serialization.Deserialize(Config.StyleFilePath, typeof(Style)) ?? new Style();
        }

        /// <summary>
        /// Uloží štýl do súboru.
        /// </summary>
        public void Save()
        {
            string configFile = Config.ConfigFilePath;
            Serialization.Serialize(this, typeof(Style)).Save(Config.StyleFilePath);
        }
    }
}
