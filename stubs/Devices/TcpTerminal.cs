// Stand-in helper: the TCP side and clock shared by the EECP and Logic 310 terminal stand-ins.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Stubs.Devices
{
    /// <summary>
    /// A terminal listening on 127.0.0.1 (free port), serving each connection on its own thread,
    /// with a clock that can be set.
    /// </summary>
    public abstract class TcpTerminal : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        protected TimeSpan clockOffset;

        protected TcpTerminal()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>The terminal's clock.</summary>
        public DateTime Clock
        {
            get { return DateTime.Now + clockOffset; }
            set { clockOffset = value - DateTime.Now; }
        }

        protected abstract void Serve(Socket s);

        void Accept()
        {
            try
            {
                while (true)
                {
                    Socket s = listener.AcceptSocket();
                    new Thread(() => Serve(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
