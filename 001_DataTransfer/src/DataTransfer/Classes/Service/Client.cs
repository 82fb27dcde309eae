using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Zistí, či úloha servera má dáta na vyzdvihnutie.
        /// </summary>
        public bool IsData(string taskName)
        {
            return packet.IsData(taskName);
        }

        /// <summary>
        /// Vyzdvihne dáta úlohy servera; po ich spracovaní treba zavolať EndImport s ich Id.
        /// </summary>
        public WDataImportEventArgs ImportData(string taskName)
        {
            return packet.ImportData(taskName);
        }

        /// <summary>
        /// Potvrdí prevzatie dát, server ich potom zmaže u seba.
        /// </summary>
        public bool EndImport(string taskName, object id)
        {
            return packet.EndImport(taskName, id);
        }

        /// <summary>
        /// Spustí na serveri úlohy a aktivity podľa názvov.
        /// </summary>
        public bool RunTransfer(List<string> taskNames, List<string> activities)
        {
            return packet.RunTransfer(taskNames, activities);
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
