using System;
using System.Collections.Generic;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Zoznam zariadení konfigurácie.
    /// </summary>
    [Serializable]
    public class DeviceCollection : List<Device>, ICloneable
    {
        public DeviceCollection()
        {
        }

        /// <summary>
        /// Pridá zariadenie do kolekcie.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="addId">Pridať nové Id zariadeniu</param>
        public Device Add(Device device, bool addId)
        {
            if (addId)
                device.Id = NewDeviceId;
            device.DeviceCollection = this;
            Add(device);
            return device;
        }

        /// <summary>
        /// Zistí novú hodnotu id pre zariadenie (maximum + 1).
        /// </summary>
        public int NewDeviceId
        {
            get
            {
                int id = 0;
                foreach (Device device in this)
                {
                    if (device.Id > id)
                        id = device.Id;
                }
                return ++id;
            }
        }

        /// <summary>
        /// Vráti prvé zariadenie s daným id, inak null.
        /// </summary>
        public Device GetDevice(int id)
        {
            foreach (Device device in this)
            {
                if (device.Id == id)
                    return device;
            }
            return null;
        }

        /// <summary>
        /// Kópia kolekcie s kópiami zariadení, ktoré patria do novej kolekcie.
        /// </summary>
        public DeviceCollection Copy()
        {
            DeviceCollection collection = new DeviceCollection();
            foreach (Device device in this)
                collection.Add(device.Copy(), false);
            return collection;
        }

        public object Clone()
        {
            return Copy();
        }
    }
}
