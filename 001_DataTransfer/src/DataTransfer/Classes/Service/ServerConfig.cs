/*
 * Holds the server settings that are edited in a property grid and saved by XML serialization:
 * whether the server is active, its host and its port. ServerUrl is built from the host and port
 * as a net.tcp address. Setting ServerActive also keeps the linked Config's device list in step:
 * turning it on adds a remote-client device if none exists, and turning it off removes one.
 * Without an assigned Config, only the flag is stored. Clone is shallow, so a copy shares Config,
 * the grid and the attribute manager with the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Classes.Global;
using Tools.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Konfigurácia servera.
    /// </summary>
    public class ServerConfig : ExpandableObject, IDynamicAttributeManager, ICloneable
    {
        /// <summary>
        /// Kategória základného nastavenia.
        /// </summary>
        const string CategoryBasic = "1. Základné";

        /// <summary>
        /// Predvolená adresa actívnej strany servera.
        /// </summary>
        public const string URLDefault = "net.tcp://localhost:21209/iKelp/DataReaderServer";

        /// <summary>
        /// Predvolená IP adresa servera "localhost".
        /// </summary>
        public const string DefaultIP =      "localhost";

        /// <summary>
        /// Predvolený port 21209.
        /// </summary>
        public const int DefaultPort = 21209;

        bool serverActive = false;

        /// <summary>
        /// With the default host and port, GetUrlAddress("localhost", 21209) gives exactly
        /// URLDefault.
        /// </summary>
        string serverIP = DefaultIP;
        int serverPort = DefaultPort;
        Config config;

        /// <summary>
        /// Url adresa actívnej strany servera.
        /// </summary>
        [DisplayName("URL adresa servera")]
        [Description("URL adresa servera. Napríklad \"net.tcp://192.168.1.2:21209/iKelp/DataReaderServer\"")]
        [Browsable(false)]
        [XmlIgnore]
        [OrderProperty(100)]
        [Category(CategoryBasic)]
        public string ServerUrl
        {
            // The URL is rebuilt on every read and is not serialized, because it is fully derived
            // from ServerIP and ServerPort.
            get
            {
                return GetUrlAddress(ServerIP, ServerPort);
            }
        }

        /// <summary>
        /// ServerIP is hidden from the grid but is still written to XML, since it has no XmlIgnore.
        /// </summary>
        [Browsable(false)]
        [Category(CategoryBasic)]
        [Description("IP adresa alebo názov servera, na ktorom je spustený server")]
        [OrderProperty(100)]
        [DisplayName("IP (názov) servera")]
        public string ServerIP
        {
            get { return serverIP; }
            set 
            {
                serverIP = value;
            }
        }

        /// <summary>
        /// No range check is made here; any int is stored and then used in ServerUrl.
        /// </summary>
        [Browsable(true)]
        [Description("Otvorený port, na ktorom je spustený server")]
        [DisplayName("Kominikačný port")]
        [OrderProperty(110)]
        [Category(CategoryBasic)]
        public int ServerPort
        {
            get { return serverPort; }
            set 
            {
                serverPort = value;
            }
        }

        /// <summary>
        /// Či sa bude pri spustení aplikácie spúšťať aj server. Slúži na komunikáciu cez internet.
        /// </summary>
        [OrderProperty(90)]
        [Description("Ak povolíte aktivitu servera, následne sa pri spustení aplikácie s parametrom \"-server\" " +
                    "alebo použitím služby spustí server. Server slúži napríklad na komunikáciu cez internet alebo na spravovanie komunikácie na zbernici.")]
        [DisplayName("Server aktívny")]
        [Browsable(true)]
        [Category(CategoryBasic)]
        public bool ServerActive
        {
            get { return serverActive; }
            set 
            {
                // The flag is stored before the device sync, so it changes even when no Config is
                // attached.
                serverActive = value; 

                if (Config != null)
                {
                    // An empty device collection is created on demand so the lookup and Add below
                    // have a list to work on.
                    if (Config.DeviceCollection == null)
                        Config.DeviceCollection = new DeviceCollection();

                    // A remote client is the first device that is of type WDevice and has WClient
                    // set.
                    var remoteClientDevice = 
                        Config.DeviceCollection.Where(x => x.DeviceType == DeviceType.WDevice && x.WClient).FirstOrDefault();

                    // A device is added only when none exists, so setting true repeatedly never
                    // creates duplicates.
                    if (value && remoteClientDevice == null)
                    {
                        remoteClientDevice = new Device();
                        remoteClientDevice.Name = "Vzdialený klient";
                        remoteClientDevice.WClient = true;
                        remoteClientDevice.DeviceType = DeviceType.WDevice;
                        Config.DeviceCollection.Add(remoteClientDevice, true);
                        return;
                    }

                    // Only the first matching device is removed; any further matches stay in the
                    // collection.
                    if (!value && remoteClientDevice != null)
                    {
                        Config.DeviceCollection.Remove(remoteClientDevice);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Referencia na konfiguráciu.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public Config Config
        {
            get { return config; }
            set { config = value; }
        }

        /// <summary>
        /// Vráti formátovanú adresu.
        /// </summary>
        /// <param name="serverIp"></param>
        /// <param name="port"></param>
        /// <returns>"net.tcp://serverIp:port/iKelp/DataReaderServer"</returns>
        public static string GetUrlAddress(string serverIp, int port)
        {
            return string.Format("net.tcp://{0}:{1}/iKelp/DataReaderServer", serverIp, port);
        }

        /// <summary>
        /// Vráti manažéra atribútov dynamicky dopĺňaných polí.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get { return dynamicAttributeManager; }
            set { dynamicAttributeManager = value; }
        }

        PropertyGrid propertyGrid;
        /// <summary>
        /// Vráti zobrazovač nastavení.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public PropertyGrid PropertyGrid
        {
            get { return propertyGrid; }
            set { propertyGrid = value; }
        }

        /// <summary>
        /// Aktualizuje zobrazenie zobrazovača.
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// Mělká kópia inštancie.
        /// </summary>
        /// <returns>Mělká kópia inštancie.</returns>
        public object Clone()
        { 
            // The copy gets the same references as the original, so changing the copy's Config or
            // DeviceCollection also affects the original's.
            return MemberwiseClone(); 
        }

        /// <summary>
        /// Each new instance creates its own manager here, but instances made by Clone share it.
        /// </summary>
        DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

    }
}
