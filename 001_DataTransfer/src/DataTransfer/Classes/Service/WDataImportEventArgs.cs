using System;
using DataTransfer.Classes.Data;
using System.Xml.Serialization;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Reprezentuje prenos záznamov nad protokolom WCF.
    /// </summary>
    [Serializable]
    public class WDataImportEventArgs
    {
        /// <summary>
        /// Konštruktor triedy.
        /// </summary>
        /// <param name="data">Údaje, ktoré je treba preniesť.</param>
        /// <param name="typeOfData">Typ údajov, ktoré je treba preniesť.</param>
        /// <param name="timeOfImport">Čas komunikácie.</param>
        public WDataImportEventArgs(object data, Type typeOfData, DateTime timeOfImport)
		{
  
            // Only these exact types match. For any other type both collections stay null.
            if (typeOfData == typeof(RecordCollection))
                recordCollection = data as RecordCollection;
            else if (typeOfData == typeof(PersonCardCollection))
                personCardCollection = data as PersonCardCollection;

            this.timeOfImport = timeOfImport;
		}

        RecordCollection recordCollection;
        /// <summary>
        /// Zoznam záznamov.
        /// </summary>
        public RecordCollection RecordCollection
        {
            get { return recordCollection; }
            set { recordCollection = value; }
        }

        PersonCardCollection personCardCollection;
        /// <summary>
        /// Zoznam osôb.
        /// </summary>
        public PersonCardCollection PersonCardCollection
        {
            get { return personCardCollection; }
            set { personCardCollection = value; }
        }

        /// <summary>
        /// Vráti identifikátor prenášaných údajov.
        /// </summary>
        /// <returns>Identifikátor prenášaných údajov.</returns>
        public object GetId()
        {
            // Records take precedence over person cards.
            if (recordCollection != null)
                return RecordCollection.Id;
            if (personCardCollection != null)
                return PersonCardCollection.Id;
            return null;
        }
        
        /// <summary>
        /// Nastaví identifikátor prenášaných údajov.
        /// </summary>
        /// <param name="id">Identifikátor prenášaných údajov.</param>
        internal void SetId(object id)
        {
            // Same precedence as GetId, with records first. When neither collection is set,
            // nothing changes.
            if (recordCollection != null)
                recordCollection.Id = id;
            else
                if (personCardCollection != null)
                    personCardCollection.Id = id;
        }

        /// <summary>
        /// This Id is separate from the collection Ids, and SetId does not change it.
        /// </summary>
        object id;
        /// <summary>
        /// Identifikátor prenášaných údajov.
        /// </summary>
        public object Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// XmlSerializer skips this property, so after XML serialization it holds the default
        /// DateTime.
        /// </summary>
        DateTime timeOfImport;
        /// <summary>
        /// Čas prenosu (komunikácie).
        /// </summary>
        [XmlIgnore]
        public DateTime TimeOfImport
        {
            get { return timeOfImport; }
            set { timeOfImport = value; }
        }

      internal object GetData()
      {
          // Person cards take precedence here, the reverse of GetId. This matters only when both
          // collections are set.
          if (PersonCardCollection != null)
              return PersonCardCollection;
          return RecordCollection;
      }

    }
}
