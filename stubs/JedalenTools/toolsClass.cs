// Stand-in for the COM server "jedalen.toolsClass" (Visual FoxPro canteen tools driven over ODBC),
// which cannot be had here (no COM on Mono). Only the members GlobalMidelin calls exist; their
// working stand-in belongs to issue 9, until then each call throws NotImplementedException.
using System;

namespace jedalen
{
    public class toolsClass
    {
        /// <summary>Test spojenia; "" = OK, inak text chyby.</summary>
        public object testconnection(string provider, string connectionString) { throw new NotImplementedException(); }

        /// <summary>Inicializácia pre terminál; "" = OK.</summary>
        public object initialize(string provider, string connectionString, string database, int terminalId) { throw new NotImplementedException(); }

        /// <summary>Pridá objednávku do fronty; "" = OK.</summary>
        public object addorder(int kindId, DateTime day, int menuNo, int? quantity) { throw new NotImplementedException(); }

        /// <summary>Uloží objednávky z fronty stravníkovi; "" = OK.</summary>
        public object saveorders(int userId) { throw new NotImplementedException(); }

        /// <summary>Vyprázdni frontu objednávok; "" = OK.</summary>
        public object clearorders() { throw new NotImplementedException(); }

        /// <summary>Normovaná cena druhu jedla v deň pre stravníka.</summary>
        public object getnormprice(int kindId, DateTime day, int userId) { throw new NotImplementedException(); }

        public void Destroy() { throw new NotImplementedException(); }
    }
}
