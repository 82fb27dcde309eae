using System;
using System.ServiceModel;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Klient vzdialeného servera DataReader (WCF, net.tcp) podľa nastavení zariadenia WDevice.
    /// </summary>
    public class Client
    {
        ChannelFactory<IPacket> factory;
        IPacket packet;

        public Client(Device device)
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = 5000000;
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            binding.OpenTimeout = TimeSpan.FromSeconds(device.OpenTimeout);
            binding.SendTimeout = TimeSpan.FromSeconds(device.SendTimeout);
            binding.ReceiveTimeout = TimeSpan.FromSeconds(device.ReceiveTimeout);
            binding.CloseTimeout = TimeSpan.FromSeconds(device.CloseTimeout);
            factory = new ChannelFactory<IPacket>(binding, new EndpointAddress(ServerConfig.GetUrlAddress(device.ServerIP, device.ServerPort)));
            packet = factory.CreateChannel();
        }

        /// <summary>
        /// Overí spojenie; vráti verziu servera.
        /// </summary>
        public string TestCommunication()
        {
            return packet.TestCommunication();
        }

        public bool ExportData(string taskName, WDataImportEventArgs e)
        {
            return packet.ExportData(taskName, e);
        }

        public bool EndExport(string taskName, object id)
        {
            return packet.EndExport(taskName, id);
        }

        /// <summary>
        /// Zatvorí spojenie (pri chybe ho preruší).
        /// </summary>
        public void Close()
        {
            try
            {
                factory.Close();
            }
            catch (Exception)
            {
                factory.Abort();
            }
        }
    }
}
