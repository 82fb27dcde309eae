using System;

namespace Comm
{
    /// <summary>
    /// Karta zamestnanca, ktorá sa posiela do terminálu EECP príkazom AddCard.
    /// </summary>
    public class Card
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int CompanyId { get; set; }
        public SaldoType SaldoType { get; set; }
        public int Saldo { get; set; }
        /// <summary>
        /// Povolené relé (bity); 0 = bez relé.
        /// </summary>
        public int Relay { get; set; }

        /// <summary>
        /// Parametre príkazu AddCard oddelené medzerou; saldo, relé a spoločnosť len od verzie 1.4.
        /// </summary>
        public string GetString(EECPVersion version)
        {
            string s = Code + " " + (Name ?? "").Replace(' ', '_');
            if (version > EECPVersion.V1_3)
                s += " " + (int)SaldoType + " " + Saldo + " " + Relay + " " + CompanyId;
            return s;
        }
    }
}
