using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DataTransfer.Classes.Data
{
    /// <summary>
    /// Kód (identifikátor) karty osoby.
    /// </summary>
    [Serializable]
    public class PersonCode
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Zoznam kódov osoby.
    /// </summary>
    [Serializable]
    public class PersonCodeCollection : List<PersonCode>
    {
    }

    /// <summary>
    /// Osoba s jej kartami, ako sa exportuje do terminálov.
    /// </summary>
    [Serializable]
    public class PersonCard
    {
        PersonCodeCollection personCodeCollection = new PersonCodeCollection();

        public PersonCard()
        {
        }

        public PersonCard(PersonCodeCollection personCodeCollection, string name, Access access, int personId)
        {
            this.personCodeCollection = personCodeCollection;
            Name = name;
            Access = access;
            PersonId = personId;
        }

        /// <summary>
        /// Kódy kariet osoby.
        /// </summary>
        public PersonCodeCollection PersonCodeCollection
        {
            get { return personCodeCollection; }
            set { personCodeCollection = value; }
        }

        public string Name { get; set; }
        public Access Access { get; set; }
        public int PersonId { get; set; }
        public bool Actived { get; set; }
        public int CompanyId { get; set; }
        public string DoorNo { get; set; }
        /// <summary>
        /// Telefónna linka (klapka).
        /// </summary>
        public string Extension { get; set; }
        public int Saldo { get; set; }
        public SaldoType SaldoType { get; set; }
        /// <summary>
        /// Čas, ku ktorému platí saldo.
        /// </summary>
        public DateTime Updated { get; set; }
        /// <summary>
        /// Povolené relé (zóny) osoby ako bity.
        /// </summary>
        public int VirtualRelay { get; set; }
    }

    /// <summary>
    /// Zoznam osôb.
    /// </summary>
    [Serializable]
    public class PersonCardCollection : List<PersonCard>
    {
        object id;

        /// <summary>
        /// Identifikátor prenášaných údajov (pre potvrdenie prenosu).
        /// </summary>
        [XmlIgnore]
        public object Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
