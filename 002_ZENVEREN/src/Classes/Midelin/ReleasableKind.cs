using System;
using System.Collections.Generic;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Druh jídla, který lze vydávat
    /// </summary>
    public class ReleasableKind
    {
        /// <summary>
        /// Zda je druh jídla zaškrtnutý
        /// </summary>
        private bool cheched = false;

        /// <summary>
        /// Zda je druh jídla zaškrtnutý
        /// </summary>
        public bool Checked
        {
            // Checked is backed by the field cheched and defaults to false.
            get { return cheched; }
            set { cheched = value; }
        }
        /// <summary>
        /// Id druhy jídla
        /// </summary>
        private int kindId = 0;

        /// <summary>
        /// Id druhy jídla
        /// </summary>
        public int KindId
        {
            get { return kindId; }
            set { kindId = value; }
        }
        /// <summary>
        /// Seznam jídel, které je povoleno okdliknout
        /// </summary>
        private List<FoodReleasableDetail> foodReleasableDetails = new List<FoodReleasableDetail>();

        /// <summary>
        /// Seznam jídel, které je povoleno okdliknout
        /// </summary>
        public List<FoodReleasableDetail> FoodReleasableDetails
        {
            // Starts as an empty list; the setter accepts any list, including null, and replaces
            // the shared instance.
            get { return foodReleasableDetails; }
            set { foodReleasableDetails = value; }
        }

        /// <summary>
        /// Zda lze všechna jídla odklikávat
        /// </summary>
        private bool allowedAllFoodsNo = true;

        /// <summary>
        /// Zda lze všechna jídla odklikávat
        /// </summary>
        public bool AllowedAllFoodsNo
        {
            // Defaults to true, so a new kind allows every food until this flag is cleared.
            get { return allowedAllFoodsNo; }
            set { allowedAllFoodsNo = value; }
        }

        /// <summary>
        /// Pořadí v seznamu druů jídel
        /// </summary>
        private int order = 0;

        /// <summary>
        /// Pořadí v seznamu druů jídel
        /// </summary>
        public int Order
        {
            // Order defaults to 0, so kinds that are never given an order tie at the front of an
            // ordering by this value.
            get { return order; }
            set { order = value; }
        }
        
        /// <summary>
        /// Čas kdy je druh jídla aktivovaný manuálně
        /// </summary>
        private DateTime activateTime = DateTime.MinValue;

        /// <summary>
        /// Čas kdy je druh jídla aktivovaný manuálně
        /// </summary>
        public DateTime ActivateTime
        {
            // DateTime.MinValue means the kind has not been activated manually.
            get { return activateTime; }
            set { activateTime = value; }
        }
        /// <summary>
        /// Jméno druhu jídla
        /// </summary>
        private string name = "";

        /// <summary>
        /// Jméno druhu jídla
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Druh jídla
        /// </summary>
        private Jed_druhy jedDruh = new Jed_druhy();

        /// <summary>
        /// Druh jídla
        /// </summary>
        public Jed_druhy JedDruh
        {
            // JedDruh starts as a new empty instance rather than null.
            get { return jedDruh; }
            set { jedDruh = value; }
        }
    }
}
