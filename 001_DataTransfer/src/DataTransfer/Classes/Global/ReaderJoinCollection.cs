/*
 * Maps reader identificators of a source device to those of a destination device.
 * GetReaderJoinCollection builds the map by pairing readers whose DefaultReader is equal.
 * ConvertReader looks up a source identificator by its ToString value and returns the first
 * matching destination.
 */
using System.Collections.Generic;

namespace DataTransfer.Classes.Global
{
    public class ReaderJoinCollection : List<ReaderJoin>
    {
        /// <summary>
        /// Max poc tlačidiel.
        /// </summary>
        public const int MaxReaders = 19;

        public ReaderJoin Add(ReaderJoin item)
        {
            base.Add(item);
            return item;
        }

        public object ConvertReader(Reader importReader)
        {
            if (importReader == null)
                return null;
            return ConvertReader(importReader.Identificator);
        }

        /// <summary>
        /// Returns null both when nothing matches and when the matching join has no destination.
        /// Because comparison uses ToString, an int 5 and a string "5" match.
        /// </summary>
        public object ConvertReader(object importIdentificator)
        {
            if (importIdentificator == null)
                return null;
            
            foreach (ReaderJoin rj in this)
            {
                if (rj.SourceIdentificator.ToString() == importIdentificator.ToString())
                    return rj.DestinationIdentificator;
            }
            return null;
        }

        /// <summary>
        /// Yields one join per source reader, in source order, paired with the first destination
        /// reader whose DefaultReader is equal, or with null if there is none. For example, source
        /// id 2 and destination id 7 sharing a DefaultReader give the join 2 to 7. Any null device
        /// or reader list gives an empty collection.
        /// </summary>
        public static ReaderJoinCollection GetReaderJoinCollection(Device sourceDevice, Device destinationDevice)
        {
            ReaderJoinCollection rjc = new ReaderJoinCollection();
            if (sourceDevice != null && sourceDevice.DeviceReaders != null && 
                destinationDevice != null && destinationDevice.DeviceReaders != null)
            {
                foreach (Reader r in sourceDevice.DeviceReaders)
                {
                    object o = null;
                    foreach (Reader r2 in destinationDevice.DeviceReaders)
                    {
                        if (r.DefaultReader == r2.DefaultReader)
                        {
                            o = r2.Identificator;
                            break;
                        }
                    }
                    rjc.Add(new ReaderJoin(r.Identificator, o)); 
                }
                
            }
            return rjc;
        }
    }
}
