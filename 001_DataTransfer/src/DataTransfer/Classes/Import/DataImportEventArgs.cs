using System;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Argumenty udalostí importu: dáta, ich typ, správca úlohy a čas importu.
    /// </summary>
    public class DataImportEventArgs : EventArgs
    {
        object data;
        Type typeOfData;
        TaskManager taskManager;
        DateTime timeOfImport;

        public DataImportEventArgs(object data, Type typeOfData, TaskManager taskManager, DateTime timeOfImport)
        {
            this.data = data;
            this.typeOfData = typeOfData;
            this.taskManager = taskManager;
            this.timeOfImport = timeOfImport;
        }

        /// <summary>
        /// Prenášané dáta (RecordCollection alebo PersonCardCollection).
        /// </summary>
        public object Data
        {
            get { return data; }
        }

        /// <summary>
        /// Typ prenášaných dát.
        /// </summary>
        public Type TypeOfData
        {
            get { return typeOfData; }
        }

        /// <summary>
        /// Správca úlohy, ktorá dáta prenáša.
        /// </summary>
        public TaskManager TaskManager
        {
            get { return taskManager; }
            set { taskManager = value; }
        }

        /// <summary>
        /// Čas importu.
        /// </summary>
        public DateTime TimeOfImport
        {
            get { return timeOfImport; }
        }

        /// <summary>
        /// Vráti identifikátor prenášaných dát.
        /// </summary>
        public object GetDataId()
        {
            if (data is RecordCollection)
                return ((RecordCollection)data).Id;
            if (data is PersonCardCollection)
                return ((PersonCardCollection)data).Id;
            return null;
        }
    }

    /// <summary>
    /// Argumenty udalostí importu z externého zariadenia.
    /// </summary>
    public class ExternDataImportEventArgs : DataImportEventArgs
    {
        public ExternDataImportEventArgs(object data, Type typeOfData, DateTime timeOfImport, TaskManager taskManager)
            : base(data, typeOfData, taskManager, timeOfImport)
        {
        }

        /// <summary>
        /// Dáta sú zoznam osôb.
        /// </summary>
        public bool IsPersonCollectionData
        {
            get { return TypeOfData == typeof(PersonCardCollection); }
        }

        /// <summary>
        /// Dáta sú zoznam snímaní.
        /// </summary>
        public bool IsRecordCollectionData
        {
            get { return TypeOfData == typeof(RecordCollection); }
        }
    }
}
