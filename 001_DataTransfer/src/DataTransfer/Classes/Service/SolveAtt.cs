using System;
using System.Collections.Generic;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Časový rozsah snímaní zamestnanca, ktorý treba prepočítať.
    /// </summary>
    public class Data
    {
        public Data(string idEmployeer, DateTime from, DateTime to)
        {
            IdEmployeer = idEmployeer;
            From = from;
            To = to;
        }

        public string IdEmployeer { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }

    /// <summary>
    /// Dáta na prepočet pre jednu databázu a aplikáciu SolveAtt.
    /// </summary>
    public class DataCollection : List<Data>
    {
        public DataCollection(Device device, string appPath)
        {
            Device = device;
            AppPath = appPath;
        }

        public Device Device { get; private set; }
        public string AppPath { get; private set; }
    }

    /// <summary>
    /// Všetky dáta čakajúce na prepočet.
    /// </summary>
    public class DataForSolve : List<DataCollection>
    {
        /// <summary>
        /// Vráti už pridanú kolekciu pre to isté zariadenie a aplikáciu, inak pridá novú.
        /// </summary>
        public new DataCollection Add(DataCollection dataCollection)
        {
            DataCollection dc = Find(x => x.Device.Id == dataCollection.Device.Id && x.AppPath == dataCollection.AppPath);
            if (dc != null)
                return dc;
            base.Add(dataCollection);
            return dataCollection;
        }
    }

    /// <summary>
    /// Prepočet dochádzky aplikáciou SolveAtt.
    /// </summary>
    public static class SolveAtt
    {
        /// <summary>
        /// Dáta zozbierané exportmi do dochádzky, ktoré čakajú na prepočet.
        /// </summary>
        public static DataForSolve DataForSolve { get; set; }
    }
}
