// Stand-in for the iGuard access terminal's web interface, read out by CommIGuard/Guard.cs over HTTP.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Devices
{
    /// <summary>
    /// iGuard terminal on http://127.0.0.1:port/ (HttpListener). GET /Admins/ex.txt with
    /// Period=Range, DateFrom and DateTo (MM/dd/yyyy) answers the log entries of those days as
    /// "text/plain" CSV lines: "no","code","name","department","terminal","event","MM/dd/yyyy",
    /// "HH:mm:ss","mode","function" (function IN, F1..F4 or OUT). Other requests get 404.
    /// </summary>
    public class IGuardTerminal : IDisposable
    {
        public class Entry
        {
            public string Code, Name, Function;
            public DateTime Time;
        }

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();

        public readonly List<Entry> Entries = new List<Entry>();
        /// <summary>Date range of the last read-out request.</summary>
        public DateTime LastFrom, LastTo;

        public IGuardTerminal()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        /// <summary>Address as GuardSettings.IpAddress takes it (host:port).</summary>
        public string Address
        {
            get { return "127.0.0.1:" + Port; }
        }

        public void Add(string code, string name, DateTime time, string function)
        {
            lock (sync)
                Entries.Add(new Entry { Code = code, Name = name, Time = time, Function = function });
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    HttpListenerResponse resp = ctx.Response;
                    var q = ctx.Request.QueryString;
                    if (ctx.Request.Url.AbsolutePath != "/Admins/ex.txt" || q["Period"] != "Range")
                    {
                        resp.StatusCode = 404;
                        resp.Close();
                        continue;
                    }
                    StringBuilder sb = new StringBuilder();
                    lock (sync)
                    {
                        LastFrom = DateTime.ParseExact(q["DateFrom"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        LastTo = DateTime.ParseExact(q["DateTo"], "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        int no = 0;
                        foreach (Entry e in Entries)
                            if (e.Time.Date >= LastFrom && e.Time.Date <= LastTo)
                                sb.AppendFormat("\"{0}\",\"{1}\",\"{2}\",\"\",\"iGuard\",\"Access\",\"{3}\",\"{4}\",\"Card\",\"{5}\"\r\n",
                                    ++no, e.Code, e.Name, e.Time.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                                    e.Time.ToString("HH:mm:ss", CultureInfo.InvariantCulture), e.Function);
                    }
                    byte[] body = Encoding.ASCII.GetBytes(sb.ToString());
                    resp.ContentType = "text/plain";
                    resp.ContentLength64 = body.Length;
                    resp.OutputStream.Write(body, 0, body.Length);
                    resp.Close();
                }
            }
            catch (Exception)
            {
                // listener stopped
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
