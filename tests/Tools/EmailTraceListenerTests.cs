/*
 * Checks that EmailTraceListener turns trace events into SMTP mail by receiving that mail on a
 * loopback socket. A Sender instance lives in a separate AppDomain, so its configuration lookup
 * and its tracing run there. The test domain only reads back the configured host:port, binds a
 * TcpListener to that port and runs ReceiveMail twice on a background thread, once per TraceEvent.
 * The listener has to be started before Trace is called, otherwise nothing would accept the
 * connection.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Tools.Diagnostics;
using Xunit;

namespace EPTE.Tests.Tools
{
    /// <summary>
    /// tests/App.config (EPTE.Tests.dll.config) points SmtpClient at 127.0.0.1 and a port where this
    /// test listens with a minimal SMTP receiver (Mono's SmtpClient ignores a configured pickup
    /// directory). The listener runs in a fresh AppDomain with that config file: once System.Web.Services
    /// has run in the test domain (VatCheckTests), Mono's ConfigurationManager no longer shows the file there.
    /// </summary>
    public class EmailTraceListenerTests
    {
        /// <summary>
        /// Deriving from MarshalByRefObject makes the unwrapped instance a proxy, so its methods
        /// run inside the created domain and read that domain's configuration.
        /// </summary>
        public class Sender : MarshalByRefObject
        {
            /// <summary>"host:port" of the configured SMTP server.</summary>
            public string Smtp()
            {
                SmtpNetworkElement network = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network;
                return network.Host + ":" + network.Port;
            }

            public void Trace(string message)
            {
                TraceSource source = new TraceSource("EmailTest", SourceLevels.All);
                source.Listeners.Clear();
                // The options give two recipients with an empty entry between the semicolons, plus
                // a sender and a subject prefix; the test expects one RCPT TO per recipient.
                source.Listeners.Add(new EmailTraceListener("ToAddress='admin@localhost;;ops@localhost' FromAddress='terminal@localhost' SubjectPrefix='[EPTE]'"));
                source.TraceEvent(TraceEventType.Error, 5, message);
                // the form GlobalDataTransfer.HandleMessage traces in
                source.TraceEvent(TraceEventType.Error, 6, "{0} ({1})", message, "C:");
            }
        }

        /// <summary>
        /// Plays the server side of one SMTP session: it greets with 220, answers commands with
        /// 250, collects message lines after DATA up to the lone dot, and returns the whole
        /// transcript when QUIT arrives or the client closes.
        /// </summary>
        private static string ReceiveMail(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // A stalled client makes ReadLine fail after 10 seconds instead of blocking this
                // thread indefinitely.
                client.ReceiveTimeout = 10000;
                StreamReader r = new StreamReader(client.GetStream(), Encoding.ASCII);
                StreamWriter w = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                StringBuilder mail = new StringBuilder();
                w.WriteLine("220 localhost");
                for (string line; (line = r.ReadLine()) != null; )
                {
                    mail.AppendLine(line);
                    if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                    {
                        w.WriteLine("354 end with .");
                        while ((line = r.ReadLine()) != null && line != ".")
                            mail.AppendLine(line);
                    }
                    // After a data block, line holds the terminating dot, so this check fails and
                    // the 250 below acknowledges the message.
                    if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                    {
                        w.WriteLine("221 bye");
                        break;
                    }
                    w.WriteLine("250 OK");
                }
                return mail.ToString();
            }
        }

        [Fact]
        public void TraceEvent_SendsMail()
        {
            // Passing the current setup information gives the new domain the same base directory
            // and configuration file as the test domain.
            AppDomain domain = AppDomain.CreateDomain("EmailTraceListenerTests", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Sender sender = (Sender)domain.CreateInstanceAndUnwrap(typeof(Sender).Assembly.FullName, typeof(Sender).FullName);
                // Only the port part of "host:port" is used, because the listener always binds to
                // loopback.
                string[] smtp = sender.Smtp().Split(':');
                TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(smtp[1]));
                listener.Start();
                try
                {
                    string mail = null, formatted = null;
                    // Two accepts in sequence, one for each TraceEvent in Sender.Trace;
                    // IsBackground keeps a hung receiver from holding the process open.
                    Thread receiver = new Thread(() => { mail = ReceiveMail(listener); formatted = ReceiveMail(listener); }) { IsBackground = true };
                    receiver.Start();

                    sender.Trace("Disk full");

                    // Join gives up after 10 seconds and fails the test rather than hanging; both
                    // mails must have arrived by then.
                    Assert.True(receiver.Join(10000), "no mail arrived");
                    Assert.Contains("RCPT TO:<admin@localhost>", mail);
                    Assert.Contains("RCPT TO:<ops@localhost>", mail);
                    Assert.Contains("Subject: [EPTE] Error Disk full", mail);

                    string[] lines = mail.Replace("\r", "").Split('\n');
                    // The body starts after the first empty line following the DATA command, that
                    // is after the headers; it is base64 and runs until QUIT.
                    int bodyStart = Array.IndexOf(lines, "", Array.IndexOf(lines, "DATA")) + 1;
                    string body = Encoding.UTF8.GetString(Convert.FromBase64String(string.Concat(lines.Skip(bodyStart).TakeWhile(l => l != "QUIT"))));
                    // The body opens with the message text, followed by the event id 5 on the next
                    // line.
                    Assert.StartsWith("Disk full\nId = 5", body);
                    Assert.Contains("TraceInfo", body);
                    Assert.Contains("Subject: [EPTE] Error Disk full (C:)", formatted);
                }
                finally
                {
                    listener.Stop();
                }
            }
            finally
            {
                // Unloading in finally discards the domain and its configuration even when an
                // assertion fails.
                AppDomain.Unload(domain);
            }
        }
    }
}
