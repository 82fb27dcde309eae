// Stand-in for the Logic 310 attendance terminal behind its serial-to-TCP converter (CommLogic310/Logic310.cs frames with XOR CRC).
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
    /// Logic 310 terminal on 127.0.0.1 (free port). A frame is 0x81, address, total length, command,
    /// parameters, CRC (XOR of all bytes before it). Replies carry the same address; 0x81 = accepted,
    /// 0x8f = refused (bad CRC, unknown command or card). It keeps the stored movements (0x82 hands
    /// out the oldest, the acknowledgement 0x81 "1" removes it; an empty buffer answers move code 0),
    /// the count (0x88, chars 20/21 little-endian), the clock (0x89 HHmmssddMMyyyy + weekday),
    /// cards (0x91 add, 0x95 balance, 0x94 delete all), messages (0x8b), terminal (0x8a), delays
    /// (0x84), access (0x8e) and relay settings (0xa3, 0xa0).
    /// </summary>
    public class Logic310Terminal : TcpTerminal
    {
        public class Move
        {
            /// <summary>10-character card code.</summary>
            public string Code;
            /// <summary>Move code: 'I' into, 'O' out of, ...</summary>
            public char MoveCode;
            /// <summary>Supplement (function): '7' arrival, '1' departure, 'D'..'H' reader 1..5.</summary>
            public char PostMove;
            public DateTime Time;
        }

        public class Card
        {
            public string Code, Name, Balance = "";
            public int Access, NoteNo;
        }

        static readonly Encoding Raw = Encoding.GetEncoding(28591);
        readonly object sync = new object();
        Move pending;

        public readonly List<Move> Moves = new List<Move>();
        public readonly List<Card> Cards = new List<Card>();
        public readonly Dictionary<int, string> Messages = new Dictionary<int, string>();
        /// <summary>Last parameters of 0x8a (terminal), 0x84 (delays), 0x8e (access), 0xa3/0xa0 (relays), by command.</summary>
        public readonly Dictionary<int, string> Settings = new Dictionary<int, string>();

        public void AddMove(string code, char moveCode, char postMove, DateTime time)
        {
            lock (sync)
                Moves.Add(new Move { Code = code, MoveCode = moveCode, PostMove = postMove, Time = time });
        }

        static byte[] Read(Socket s, int n)
        {
            byte[] buf = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = s.Receive(buf, got, n - got, SocketFlags.None);
                if (r == 0)
                    throw new SocketException();
                got += r;
            }
            return buf;
        }

        protected override void Serve(Socket s)
        {
            try
            {
                while (true)
                {
                    byte[] head = Read(s, 3);
                    byte[] body = Read(s, head[2] - 3);
                    byte crc = 0;
                    foreach (byte x in head)
                        crc ^= x;
                    for (int i = 0; i < body.Length - 1; i++)
                        crc ^= body[i];
                    string param = Raw.GetString(body, 1, body.Length - 2);
                    byte[] reply;
                    lock (sync)
                        reply = crc != body[body.Length - 1] ? Frame(head[1], 0x8f, "") : Answer(head[1], body[0], param);
                    if (reply != null)
                        s.Send(reply);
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

        static byte[] Frame(byte address, int cmd, string param)
        {
            byte[] f = new byte[5 + param.Length];
            f[0] = 0x81;
            f[1] = address;
            f[2] = (byte)f.Length;
            f[3] = (byte)cmd;
            Raw.GetBytes(param, 0, param.Length, f, 4);
            for (int i = 0; i < f.Length - 1; i++)
                f[f.Length - 1] ^= f[i];
            return f;
        }

        byte[] Answer(byte address, int cmd, string p)
        {
            switch (cmd)
            {
                case 0x82:
                    pending = Moves.Count > 0 ? Moves[0] : null;
                    Move m = pending ?? new Move { Code = "0000000000", MoveCode = '\0', PostMove = '\0', Time = Clock };
                    return Frame(address, 0x82, m.Code + m.MoveCode + m.PostMove + m.Time.ToString("HHmmssddMMyyyy"));
                case 0x81:
                    // acknowledgement of the movement just read: it leaves the buffer, no reply
                    if (pending != null)
                        Moves.Remove(pending);
                    pending = null;
                    return null;
                case 0x88:
                    char[] count = new string('0', 22).ToCharArray();
                    count[20] = (char)(Moves.Count % 256);
                    count[21] = (char)(Moves.Count / 256);
                    return Frame(address, 0x88, new string(count));
                case 0x89:
                    clockOffset = DateTime.ParseExact(p.Substring(0, 14), "HHmmssddMMyyyy", CultureInfo.InvariantCulture) - DateTime.Now;
                    return Frame(address, 0x81, "");
                case 0x8b:
                    Messages[p[0]] = Encoding.GetEncoding(1250).GetString(Raw.GetBytes(p.Substring(1))).TrimEnd();
                    return Frame(address, 0x81, "");
                case 0x91:
                    Cards.RemoveAll(x => x.Code == p.Substring(0, 10));
                    Cards.Add(new Card
                    {
                        Code = p.Substring(0, 10),
                        Name = Encoding.GetEncoding(1250).GetString(Raw.GetBytes(p.Substring(12, 16))).TrimEnd(),
                        Access = p[28],
                        NoteNo = p[30]
                    });
                    return Frame(address, 0x81, "");
                case 0x95:
                    Card c = Cards.Find(x => x.Code == p.Substring(0, 10));
                    if (c == null)
                        return Frame(address, 0x8f, "");
                    c.Balance = p.Substring(10);
                    return Frame(address, 0x81, "");
                case 0x94:
                    Cards.Clear();
                    return Frame(address, 0x81, "");
                case 0x8a:
                case 0x84:
                case 0x8e:
                case 0xa3:
                case 0xa0:
                    Settings[cmd] = p;
                    return Frame(address, 0x81, "");
            }
            return Frame(address, 0x8f, "");
        }
    }
}
