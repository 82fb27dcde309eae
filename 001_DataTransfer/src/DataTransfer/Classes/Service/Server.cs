using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;
using DataTransfer.Forms;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Windows.Forms;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Trieda reprezentujúca server.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// A single shared instance, which RunServer creates on first use.
        /// </summary>
        static Server server;
        Transfer transfer;

        /// <summary>
        /// Inštancia servera.
        /// </summary>
    public static Server CurrentServer
    {
        get 
        {
            return server; 
        }
        set
        {
            server = value;
        }
    }

    /// <summary>
    /// Referencia na iKelp.
    /// </summary>
    public Transfer Transfer
    {
        get 
        {
            // Transfer is created lazily on first access.
            if (transfer == null)
                transfer = new Transfer();
            return transfer; 
        }
        set
        {
            transfer = value; 
        }
    }

    /// <summary>
    /// Spustenie servera.
    /// </summary>
    public void StartServer()
    {
        // The WCF host is opened only when the configuration enables it.
        if (Transfer.Config.ServerConfig.ServerActive)
        {
            ServerServiceHost.Start(Transfer.Config.ServerConfig.ServerUrl);
        }
    }

    /// <summary>
    /// Zastavenie servera.
    /// </summary>
    public void StopServer()
    {
        ServerServiceHost.Stop();
    }

    /// <summary>
    /// Spustenie servera.
    /// </summary>
    /// <param name="formContext">True, ak má byť spustené aj okno servera.</param>
    public static void RunServer(bool formContext)
    {
        if (Server.CurrentServer == null)
            Server.CurrentServer = new Server();

        Server.CurrentServer.StartServer();
        bool okState = Server.CurrentServer.Transfer.Config.ServerConfig.ServerActive;

        // ak existuje nejaka transferova uloha, ktora vyzaduje server, je potrebne spustit server bez ohladu na to, ci je server insatve nastaveny alebo nie
        if (Server.CurrentServer.Transfer.ExistServerTransferTask())
        {
            okState = true;
            Server.CurrentServer.Transfer.RunServerTransferTask();
        }

        // This check runs after StartServer, which opened nothing if ServerActive is false.
        if (!okState)
        {
            throw new NoServerConfigurationException("Nie je nakonfigurovaný ani server, ani žiadna úloha, ktorá vyžaduje spustenie servera.");
        }

        if (formContext)
        {
            // Blocks until the server form closes. Without formContext the method returns right
            // after starting.
            Application.Run(new ServerForm());
        }
    }
    }
}
