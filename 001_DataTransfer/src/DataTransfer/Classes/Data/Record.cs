using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DataTransfer.Classes.Global;
using Tools.Security.Cryptography;

namespace DataTransfer.Classes.Data
{
    /// <summary>
    /// Jedno snímanie karty, ktoré sa prenáša od importéra k exportéru.
    /// </summary>
    [Serializable]
    public class Record
    {
        string code;
        DateTime time;
        Direction direction = Direction.Undefined;
        int functionNo;
        string deviceName;
        DeviceType deviceType;
        int zoneNo;
        int defaultZoneNoPermission;
        RecordParameters parameters = new RecordParameters();

        public Record()
        {
        }

        /// <summary>
        /// Konštruktor záznamu z externého zariadenia. Číslo funkcie je hodnota dôvodu.
        /// </summary>
        public Record(string code, DateTime time, Direction direction, DefaultReader reason, string deviceName, DeviceType deviceType, int zoneNo, int defaultZoneNoPermission)
        {
            this.code = code;
            this.time = time;
            this.direction = direction;
            this.functionNo = (int)reason;
            this.deviceName = deviceName;
            this.deviceType = deviceType;
            this.zoneNo = zoneNo;
            this.defaultZoneNoPermission = defaultZoneNoPermission;
        }

        /// <summary>
        /// Kód karty.
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Kód karty zašifrovaný tak, ako je uložený v dochádzke.
        /// </summary>
        [XmlIgnore]
        public string CryptedCode
        {
            get { return CheckPointSecurity.CryptCode(code); }
        }

        /// <summary>
        /// Čas snímania.
        /// </summary>
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }

        /// <summary>
        /// Smer prechodu.
        /// </summary>
        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Číslo funkcie (tlačidla, snímača) zdrojového zariadenia.
        /// </summary>
        public int FunctionNo
        {
            get { return functionNo; }
            set { functionNo = value; }
        }

        /// <summary>
        /// Názov zariadenia, z ktorého záznam prišiel (prázdny = zdroj úlohy).
        /// </summary>
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        /// <summary>
        /// Typ zariadenia, z ktorého záznam prišiel.
        /// </summary>
        public DeviceType DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }

        /// <summary>
        /// Zóna (bit relé), do ktorej snímač púšťa; 0 = bez kontroly zóny.
        /// </summary>
        public int ZoneNo
        {
            get { return zoneNo; }
            set { zoneNo = value; }
        }

        /// <summary>
        /// Povolené zóny pre kartu, ktorá nemá vlastné nastavenie.
        /// </summary>
        public int DefaultZoneNoPermission
        {
            get { return defaultZoneNoPermission; }
            set { defaultZoneNoPermission = value; }
        }

        /// <summary>
        /// Používateľské parametre záznamu (napr. EmployeeId, SCCResult).
        /// </summary>
        public RecordParameters Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }

    /// <summary>
    /// Parameter záznamu: meno a hodnota ako text.
    /// </summary>
    [Serializable]
    public class RecordParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Používateľské parametre záznamu.
    /// </summary>
    [Serializable]
    public class RecordParameters : List<RecordParameter>
    {
        /// <summary>
        /// Hodnota parametra alebo null, ak parameter nie je.
        /// </summary>
        public string this[string name]
        {
            get
            {
                RecordParameter p = Find(x => x.Name == name);
                return p == null ? null : p.Value;
            }
        }

        public void Add(string name, object value)
        {
            Add(name, value, false);
        }

        /// <summary>
        /// Pridá parameter; ak už je a overwrite, prepíše jeho hodnotu.
        /// </summary>
        public void Add(string name, object value, bool overwrite)
        {
            RecordParameter p = Find(x => x.Name == name);
            if (p == null)
                Add(new RecordParameter() { Name = name, Value = value == null ? null : value.ToString() });
            else if (overwrite)
                p.Value = value == null ? null : value.ToString();
        }
    }

    /// <summary>
    /// Zoznam snímaní.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://wellarex.com/schemas/EntryPoint/1.0/Records.xsd")]
    public class RecordCollection : List<Record>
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
