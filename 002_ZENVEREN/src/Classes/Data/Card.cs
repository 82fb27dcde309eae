/*
 * Holds one person's access card: activation flag, identifiers, name, balance date, time and type,
 * door number, phone, allowed zone and a collection of idents. The static Convert method builds a
 * Card from a DataTransfer PersonCard by copying fields across and turning each person code into
 * an RFID ident.
 */
using System;

namespace ZENVEREN.Classes.Data
{
    public class Card
    {
        private bool actived;
        private int extId;
        private int id;
        private DataTransfer.Classes.Data.SaldoType saldoType;
        /// <summary>
        /// Starts as an empty collection so Convert can add idents without a null check, but the
        /// public setter can replace it with anything, including null.
        /// </summary>
        private IdentCollection identCollection = new IdentCollection();
        private Sex sex;
        private string name;
        private DateTime saldoDate;
        private int saldoTime;
        private string doorNo;
        private string phone;
        public bool Actived
        {
            get { return actived; }
            set { actived = value; }
        }
        public int ExtId
        {
            get { return extId; }
            set { extId = value; }
        }
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public Sex Sex
        {
            get { return sex; }
            set { sex = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public DateTime SaldoDate
        {
            get { return saldoDate; }
            set { saldoDate = value; }
        }
        public int SaldoTime
        {
            get { return saldoTime; }
            set { saldoTime = value; }
        }
        public string DoorNo
        {
            get { return doorNo; }
            set { doorNo = value; }
        }
        public string Phone
        {
            get { return phone; }
            set { phone = value; }
        }
        public DataTransfer.Classes.Data.SaldoType SaldoType
        {
            get { return saldoType; }
            set { saldoType = value; }
        }
        public IdentCollection IdentCollection
        {
            get { return identCollection; }
            set { identCollection = value; }
        }
        public int AllowedZone { get; set; }
        /// <summary>
        /// Renames fields while copying: Updated becomes SaldoDate, Saldo becomes SaldoTime,
        /// Extension becomes Phone, PersonId becomes ExtId and VirtualRelay becomes AllowedZone; Id
        /// is never set and stays 0.
        /// </summary>
        public static Card Convert(DataTransfer.Classes.Data.PersonCard personCard)
        {
            Card card = new Card();
            card.Actived = personCard.Actived;
            card.Name = personCard.Name;
            card.SaldoDate = personCard.Updated;
            card.SaldoTime = personCard.Saldo;
            card.SaldoType = personCard.SaldoType;
            card.DoorNo = personCard.DoorNo;
            card.Phone = personCard.Extension;
            card.ExtId = personCard.PersonId;
            card.Sex = Sex.Male; // nastaven pevne na muž
            card.AllowedZone = personCard.VirtualRelay;
            Ident ident;
            // Each person code yields one RFID ident, added in the source order; with no codes the
            // card ends up with an empty ident collection.
            foreach (DataTransfer.Classes.Data.PersonCode personCode in personCard.PersonCodeCollection)
            {
                ident = new Ident();
                ident.Type = IdentType.RFID;
                ident.Code = personCode.Code;
                card.IdentCollection.Add(ident);
            }
            return card;
        }
    }
}
