/*
 * Publishes Packet as the IPacket service at one address and keeps at most one host in a static
 * field. Start reuses that host while the URL is unchanged and opens it if it is not already
 * opened or opening. A different URL destroys the host and builds a new one. The constructor
 * chooses the binding from the address scheme, adds metadata and fault-detail behaviors, and opens
 * the host when asked. Stop and DestroyService close the host and clear the field.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Windows.Forms;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Server na verejnu komunikaciu.
    /// </summary>
    public class ServerServiceHost: ServiceHost
    {
        /// <summary>
        /// This is the single host shared by Start, Stop and DestroyService.
        /// </summary>
        static ServerServiceHost serverService;
        string initAddress = "";
        /// <summary>
        /// Konštruktor triedy.
        /// </summary>
        /// <param name="endPointAddress">Url adresa servera.</param>
        /// <param name="openImmediate">Indikuje, či sa má server okamžite spustiť.</param>
        public ServerServiceHost(string endPointAddress, bool openImmediate): base(typeof(Packet), new Uri(string.IsNullOrEmpty(endPointAddress) ? ServerConfig.URLDefault : endPointAddress))
        {
            // An empty address falls back to URLDefault here as well as in the base call. This
            // keeps InitAddress, the endpoint and the base address identical.
            if (string.IsNullOrEmpty(endPointAddress))
                endPointAddress = ServerConfig.URLDefault;

            InitAddress = endPointAddress;

            Uri uri = new Uri(endPointAddress);

            // The scheme is matched by case-sensitive prefix: net.tcp uses an unsecured TCP
            // binding with a raised message size and maximum reader quotas. http uses
            // WSHttpBinding, net.pipe uses a named-pipe binding, and anything else throws before
            // the host opens.
            if (endPointAddress.StartsWith("net.tcp"))
            {
                NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.None); // nastvane SecuMode.Transport potrebuje spravnu certifikačnú autoritu
                // prilis velke buffre kvoli synchronizacii rozsiahleho logu
                tcpBinding.MaxReceivedMessageSize = 5000000;
                // silne komprimovane prenasa xml dokumenty, co zabezpeci systemovne Max "quota"
                tcpBinding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                AddServiceEndpoint(typeof(IPacket), tcpBinding, uri);
            }
            else
                if (endPointAddress.StartsWith("http"))
            {
                AddServiceEndpoint(typeof(IPacket), new WSHttpBinding(), uri);
            }
            else 
            {
                if (endPointAddress.StartsWith("net.pipe"))
                {
                    AddServiceEndpoint(typeof(IPacket), new NetNamedPipeBinding(), uri);
                }
                else 
                {
                    throw new Exception("Nepovolena adresa. Adresa musi začítanť niektorým z nasledujúceho: 'net.tcp' alebo 'http' alebo 'net.pipe'.");
                }
            }

            // Metadata publishing over HTTP GET is turned off.
            ServiceMetadataBehavior serviceBehaviour = new ServiceMetadataBehavior();
            serviceBehaviour.HttpGetEnabled = false;
            this.Description.Behaviors.Add(serviceBehaviour);

            // Exception details are enabled whether or not the behavior already exists, so faults
            // sent to clients carry the messages built by Packet.ThrowEx.
            var debugBehavior = Description.Behaviors.Find<ServiceDebugBehavior>();
            if (debugBehavior == null)
                this.Description.Behaviors.Add(new ServiceDebugBehavior(){IncludeExceptionDetailInFaults = true});
            else
                if (!debugBehavior.IncludeExceptionDetailInFaults)
                    debugBehavior.IncludeExceptionDetailInFaults = true;


            try
            {
                // A port already in use is reported with its host and port. Any other exception
                // from Open propagates unchanged.
                if (openImmediate)
                    this.Open();
            }
            catch (AddressAlreadyInUseException)
            {
                throw new Exception(string.Format("Na adrese '{0}:{1}' je už spustený iný server. Skontrolujte, či nie je aplikácia spustená viacej razy, prípadne či na danom porte nie je spustená iná aplikácia.", uri.Host, uri.Port));
            }


        }

        /// <summary>
        /// Adresa servera.
        /// </summary>
        public string InitAddress
        {
            get { return initAddress; }
            set { initAddress = value; }
        }

        /// <summary>
        /// Service servera.
        /// </summary>
        private static ServerServiceHost ServerService
        {
            get { return serverService; }
            set { serverService = value; }
        }

        /// <summary>
        /// Spustenie servera.
        /// </summary>
        /// <param name="serverUrl">Url adresa servera.</param>
        public static void Start(string serverUrl)
        {
            if (serverService != null && serverService.InitAddress != serverUrl)
                DestroyService();

            if (ServerService == null)
                ServerService = new ServerServiceHost(serverUrl, true);
            else
                if (ServerService.State != CommunicationState.Opened
                && ServerService.State != CommunicationState.Opening)
                    ServerService.Open();
        }

        /// <summary>
        /// Zastavenie servera.
        /// </summary>
        internal static void Stop()
        {
            if (ServerService != null)
                DestroyService();
        }

        /// <summary>
        /// Zrušenie servera.
        /// </summary>
        internal static void DestroyService()
        {
            // Errors from Close are logged, not thrown. If Close throws, the field is not cleared
            // and still holds the old host.
            try
            {
                if (ServerService != null)
                {
                    if (ServerService.State == CommunicationState.Opened
                    || ServerService.State == CommunicationState.Opening)
                        ServerService.Close();
                    ServerService = null;
                }
            }
            catch (Exception e)
            {
                GlobalDataTransfer.HandleException(e, false);
            }
        }

        /// <summary>
        /// Vráti Url adresu servera.
        /// </summary>
        public static string GetUrlAddress(string serverIp, int port)
        {
            // This returns the same string as ServerConfig.GetUrlAddress for the same host and
            // port.
            return string.Format("net.tcp://{0}:{1}/iKelp/DataReaderServer", serverIp, port);
        }
    }

}
