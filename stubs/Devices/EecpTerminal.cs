// Stand-in for the CipherLab 5100 attendance terminal speaking the EECP line protocol over TCP (Comm/EECP.cs, Comm/EECPSettings.cs).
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
    /// EECP terminal on 127.0.0.1 (free port). Commands are ASCII lines ending with '\r'; answers are
    /// "1"/"0" or a value line, each ending with '\r'. It keeps records, cards, settings (AddConfig),
    /// relays and a clock, and answers from them. A record is sent as
    /// "yyyyMMddHHmmss function code". Commands other than Login, GetVersion and GetLicence answer
    /// "0" until a Login with <see cref="Password"/> succeeded on that connection.
    /// </summary>
    public class EecpTerminal : TcpTerminal
    {
        public class Record
        {
            public int Company;
            public DateTime Time;
            public int Function;
            public string Code;
        }

        public class Card
        {
            public string Code, Name;
            public int SaldoType, Saldo, Relay, Company;
        }

        readonly object sync = new object();

        public string Password = "admin";
        /// <summary>Protocol version answered to "GetVersion 2" (major * 1000 + minor).</summary>
        public int Version = 1006;
        /// <summary>Licence level answered to "GetLicence": 1 = Basic, 2 = Extended.</summary>
        public int Licence = 1;
        public readonly List<Record> Records = new List<Record>();
        public readonly List<Card> Cards = new List<Card>();
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>Every command line received, in order.</summary>
        public readonly List<string> Commands = new List<string>();
        public int Restarts;
        public string Relays = "";

        public void AddRecord(int company, DateTime time, int function, string code)
        {
            lock (sync)
                Records.Add(new Record { Company = company, Time = time, Function = function, Code = code });
        }

        protected override void Serve(Socket s)
        {
            bool logged = false;
            StringBuilder line = new StringBuilder();
            byte[] b = new byte[1];
            try
            {
                while (s.Receive(b) == 1)
                {
                    if (b[0] == '\n')
                        continue;
                    if (b[0] != '\r')
                    {
                        line.Append((char)b[0]);
                        continue;
                    }
                    string answer;
                    lock (sync)
                    {
                        Commands.Add(line.ToString());
                        answer = Answer(line.ToString(), ref logged);
                    }
                    line.Clear();
                    s.Send(Encoding.ASCII.GetBytes(answer + "\r"));
                }
            }
            catch (Exception)
            {
                // client gone
            }
            finally
            {
                s.Close();
            }
        }

        string Answer(string line, ref bool logged)
        {
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string arg = sp < 0 ? "" : line.Substring(sp + 1);
            switch (cmd)
            {
                case "Login":
                    logged = arg == Password;
                    return logged ? "1" : "0";
                case "GetVersion":
                    return Version.ToString();
                case "GetLicence":
                    return Licence.ToString();
            }
            if (!logged)
                return "0";
            switch (cmd)
            {
                case "Logout":
                    logged = false;
                    return "1";
                case "SetDate":
                    DateTime d = DateTime.ParseExact(arg, "yyyyMMdd", CultureInfo.InvariantCulture);
                    clockOffset = d.Date + Clock.TimeOfDay - DateTime.Now;
                    return "1";
                case "SetTime":
                    TimeSpan t = DateTime.ParseExact(arg, "HHmmss", CultureInfo.InvariantCulture).TimeOfDay;
                    clockOffset = Clock.Date + t - DateTime.Now;
                    return "1";
                case "Restart":
                    Restarts++;
                    logged = false;
                    return "1";
                case "GetAllRecordsCount":
                    return Records.Count.ToString();
                case "GetRecordsCount":
                    return (arg == "" ? Records : OfCompany(arg[0])).Count.ToString();
                case "GetRecord":
                    {
                        List<Record> list = Version > 1003 ? OfCompany(arg[0]) : Records;
                        int i = int.Parse(Version > 1003 ? arg.Substring(1) : arg);
                        if (i < 0 || i >= list.Count)
                            return "0";
                        Record r = list[i];
                        return r.Time.ToString("yyyyMMddHHmmss") + " " + r.Function + " " + r.Code;
                    }
                case "DeleteRecords":
                    {
                        List<Record> list = Version > 1003 ? OfCompany(arg[0]) : Records;
                        int n = int.Parse(Version > 1003 ? arg.Substring(1) : arg);
                        foreach (Record r in list.GetRange(0, Math.Min(n, list.Count)))
                            Records.Remove(r);
                        return "1";
                    }
                case "DeleteAllRecords":
                    Records.Clear();
                    return "1";
                case "AddCard":
                    string[] p = arg.Split(' ');
                    Card c = new Card { Code = p[0], Name = p.Length > 1 ? p[1] : "" };
                    if (p.Length >= 6)
                    {
                        c.SaldoType = int.Parse(p[2]);
                        c.Saldo = int.Parse(p[3]);
                        c.Relay = int.Parse(p[4]);
                        c.Company = int.Parse(p[5]);
                    }
                    Cards.RemoveAll(x => x.Code == c.Code);
                    Cards.Add(c);
                    return "1";
                case "DeleteCards":
                    Cards.RemoveAll(x => x.Company == arg[0] - '0');
                    return "1";
                case "DeleteAllCards":
                    Cards.Clear();
                    return "1";
                case "AddConfig":
                    int eq = arg.IndexOf('=');
                    if (eq <= 0)
                        return "0";
                    Settings[arg.Substring(0, eq)] = arg.Substring(eq + 1);
                    return "1";
                case "SetRelay":
                    Relays = arg;
                    return "1";
            }
            return "0";
        }

        List<Record> OfCompany(char company)
        {
            return Records.FindAll(x => x.Company == company - '0');
        }
    }
}
