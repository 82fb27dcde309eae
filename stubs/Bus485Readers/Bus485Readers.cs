// Stand-in for the RS-485 bus card readers (the devices that DataTransfer's Bus485 driver talks to):
// answers the bus frames (address, length, command, parameters, CRC16-CCITT high byte first) for
// outputs (112), login (178), logout (214) and card upload/clear (34), and sends card reads (19).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Stubs.Bus485Readers
{
    /// <summary>One reader on the bus.</summary>
    public class Reader
    {
        public int Address { get; set; }
        public string Password { get; set; } = "1234";
        public bool LoggedIn { get; set; }
        /// <summary>Outputs switched on, in order (Bus485.DeviceIOType values: 4 buzzer, 5 relay, ...).</summary>
        public List<int> Outputs { get; } = new List<int>();
        /// <summary>Stored cards: item number → code (10 hex chars) and permission bits.</summary>
        public Dictionary<int, Tuple<string, int>> Cards { get; } = new Dictionary<int, Tuple<string, int>>();
    }

    /// <summary>
    /// Readers on one bus, sitting on the master side of a pseudo-terminal. Addresses not listed
    /// do not answer. Card commands need a login first (status 9 otherwise).
    /// </summary>
    public sealed class Bus485Readers : IDisposable
    {
        const int StatusOk = 255, StatusLogin = 9, StatusBadParameter = 4;
        readonly Pty pty = new Pty();
        readonly Thread thread;
        volatile bool stop;
        readonly List<byte> input = new List<byte>();

        public Bus485Readers(params int[] addresses)
        {
            foreach (int a in addresses)
                Readers[a] = new Reader { Address = a };
            // The program opens "COM" + number; Mono opens that name as a path in the working directory.
            ComPort = 48500 + int.Parse(pty.SlavePath.Substring(pty.SlavePath.LastIndexOf('/') + 1));
            link = System.IO.Path.GetFullPath("COM" + ComPort);
            System.IO.File.Delete(link);
            pty.Link(link);
            thread = new Thread(Run) { IsBackground = true, Name = "Bus485Readers" };
            thread.Start();
        }

        readonly string link;

        public Dictionary<int, Reader> Readers { get; } = new Dictionary<int, Reader>();

        /// <summary>Port number for the program's settings: "COM" + ComPort links to the pseudo-terminal.</summary>
        public int ComPort { get; private set; }

        /// <summary>Path of the serial port the program opens.</summary>
        public string PortPath { get { return pty.SlavePath; } }

        /// <summary>Number of well-formed frames received.</summary>
        public int FramesReceived { get; private set; }

        /// <summary>A card is held to the reader: sends a card-read frame (command 19).</summary>
        public void SwipeCard(int address, string code)
        {
            int[] data = new int[7];
            for (int i = 0; i < 5; i++)
                data[6 - i] = Convert.ToInt32(code.Substring(i * 2, 2), 16);
            Send(address, 19, data, StatusOk);
        }

        void Run()
        {
            byte[] buf = new byte[256];
            while (!stop)
            {
                int n = pty.Read(buf, 100);
                for (int i = 0; i < n; i++)
                    input.Add(buf[i]);
                // frame: address, length (all bytes), command, parameters, CRC high, CRC low
                while (input.Count >= 2 && input.Count >= input[1])
                {
                    int len = input[1];
                    if (len < 5) { input.RemoveAt(0); continue; }
                    byte[] frame = input.Take(len).ToArray();
                    ushort crc = Crc(frame, len - 2);
                    if (frame[len - 2] != (crc >> 8) || frame[len - 1] != (crc & 0xff)) { input.RemoveAt(0); continue; }
                    input.RemoveRange(0, len);
                    FramesReceived++;
                    Handle(frame[0], frame[2], frame.Skip(3).Take(len - 5).Select(x => (int)x).ToArray());
                }
            }
        }

        void Handle(int address, int command, int[] p)
        {
            Reader r;
            lock (Readers)
                if (!Readers.TryGetValue(address, out r))
                    return;
            int status = StatusOk;
            switch (command)
            {
                case 112:
                    if (p.Length == 1) r.Outputs.Add(p[0]); else status = StatusBadParameter;
                    break;
                case 178:
                    string pass = new string(p.TakeWhile(x => x != 0).Select(x => (char)x).ToArray());
                    r.LoggedIn = pass == r.Password;
                    status = r.LoggedIn ? StatusOk : StatusLogin;
                    break;
                case 214:
                    r.LoggedIn = false;
                    break;
                case 34:
                    if (!r.LoggedIn) status = StatusLogin;
                    else if (p.Length == 2 && p[0] == 0xff && p[1] == 0xff) r.Cards.Clear();
                    else if (p.Length == 8)
                        r.Cards[p[0] + 256 * p[1]] = Tuple.Create(string.Concat(p.Skip(2).Take(5).Reverse().Select(x => x.ToString("x2"))), p[7]);
                    else status = StatusBadParameter;
                    break;
                default:
                    status = StatusBadParameter;
                    break;
            }
            Send(address, command, new int[0], status);
        }

        void Send(int address, int command, int[] data, int status)
        {
            List<byte> f = new List<byte> { (byte)address, (byte)(data.Length + 6), (byte)command };
            f.AddRange(data.Select(x => (byte)x));
            f.Add((byte)status);
            ushort crc = Crc(f.ToArray(), f.Count);
            f.Add((byte)(crc >> 8));
            f.Add((byte)(crc & 0xff));
            pty.Write(f.ToArray());
        }

        /// <summary>CRC16-CCITT, polynomial 0x1021, initial value 0, most significant bit first.</summary>
        static ushort Crc(byte[] bytes, int count)
        {
            int crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= bytes[i] << 8;
                for (int b = 0; b < 8; b++)
                    crc = (crc & 0x8000) != 0 ? (crc << 1) ^ 0x1021 : crc << 1;
            }
            return (ushort)crc;
        }

        public void Dispose()
        {
            stop = true;
            thread.Join(2000);
            pty.Dispose();
            System.IO.File.Delete(link);
        }
    }
}
