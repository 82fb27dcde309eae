/*
 * Drives an RS-485 bus over a serial port, framing outgoing commands and parsing incoming packets,
 * each checked with a CRC-16. Outgoing commands go through SendCommandTimeout, which writes a
 * frame and blocks in ReceiveAnswer on answerReceived. The port's DataReceived handler parses each
 * packet and passes it to ReadCode or ReadCommand on a new thread. Bus485_ReadCommand, subscribed
 * in the constructor, stores the answer and signals the waiting sender while DriverWaitForAnswer
 * is set, with LockAnswer guarding the hand-over. Initialize must run before any command, because
 * it creates serialPort.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Devices.Bus485
{
    public class Bus485
    {
        /// <summary>
        /// Command number used for login; SendCommandTimeout masks its frame in debug logs and does
        /// not re-login when it is the login command itself that gets status 9.
        /// </summary>
        private const int LoginCommandNo = 178;

        SarahSerialPort serialPort;

        public SarahSerialPort SerialPort
        {
            get { return serialPort; }
            set { serialPort = value; }
        }

        /// <summary>
        /// Replaced by the constructor argument; only its ReadTimeout is read here, by
        /// Initialize(Device).
        /// </summary>
        Bus485Config config = new Bus485Config();

        /// <summary>
        /// Subscribing Bus485_ReadCommand here is what lets SendCommandTimeout receive answers;
        /// without it ReadCommand would have no handler to fill DeviceAnswer.
        /// </summary>
        public Bus485(Bus485Config config)
        {
            ReadCommand += Bus485_ReadCommand;
            Config = config;
        }

        public Bus485Config Config
        {
            get { return config; }
            set { config = value; }
        }

        Device deviceSetting;

        public Device DeviceSettings
        {
            get { return deviceSetting; }
            set { deviceSetting = value; }
        }

        /// <summary>
        /// Password used for the automatic re-login when a device replies with status 9; SendCard,
        /// ClearAllCards and a successful Login overwrite it.
        /// </summary>
        string lastPassword = "1234";

        public string LastPassword
        {
            get { return lastPassword; }
            set { lastPassword = value; }
        }

        /// <summary>
        /// Throws when the device or its Rs232 settings are missing; otherwise opens nothing, it
        /// only builds the port from the configured port number, baud rate and Config.ReadTimeout.
        /// </summary>
        public void Initialize(Device deviceSettings)
        {
            DeviceSettings = deviceSettings;

            if (DeviceSettings == null || DeviceSettings.Rs232 == null)
            {
                throw new Exception("Zariadenie 'Zbernica 485' nie je nakonfigurované.");
            }

            Initialize(DeviceSettings.Rs232.Port, DeviceSettings.Rs232.BaudRate, Config.ReadTimeout);
        }

        /// <summary>
        /// Builds the port name from the number, e.g. 3 gives "COM3", with 8 data bits, no parity
        /// and one stop bit, and hooks the receive handler; the port is opened later by OpenPort
        /// calls.
        /// </summary>
        public void Initialize(int port, int speed, int readTimeout)
        {
            serialPort = new SarahSerialPort("COM" + port,
                speed, Parity.None, 8, StopBits.One);

            serialPort.ReadTimeout = readTimeout;
            // Code page 1250 applies only to text operations on the port; the byte reads and
            // writes used here do not go through it.
            serialPort.Encoding = Encoding.GetEncoding(1250);

            serialPort.DataReceived += serialPort_DataReceived;
        }

        private void ComClearButffer()
        {
            serialPort.OpenPort();
            serialPort.DiscardInBuffer();
            serialPort.ClosePort();
        }

        /// <summary>
        /// Reads one packet byte by byte with ReadByte, so each call blocks up to ReadTimeout per
        /// byte and ends with a TimeoutException if the frame is cut short.
        /// </summary>
        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            List<int> nullbytes = new List<int>();
            List<int> inData = new List<int>();

            try
            {
                int? adr = null;
                int? len = null;
                int? cmd = null;
                List<int> data = new List<int>();
                int? status = null;
                int? packetStarts = null;
                int? packetEnds = null;
                inData = new List<int>();
                int readByte;

                while (true)
                {
                    readByte = serialPort.ReadByte();

                    // Zero bytes before the first real byte are counted and skipped, so line noise
                    // does not become the address; after the first byte a zero is kept as data.
                    if (readByte == 0 && inData.Count == 0)
                    {
                        nullbytes.Add(0);
                        continue;
                    }

                    inData.Add(readByte);

                    // Frame layout is address, length, command, length minus 6 data bytes, status,
                    // CRC high byte, CRC low byte; the length counts the whole frame, e.g. length
                    // 13 gives 7 data bytes and 3+7+1+2 = 13 bytes in all.
                    if (adr == null)
                    {
                        adr = readByte;
                    }
                    else if (len == null)
                    {
                        len = readByte;
                    }
                    else if (cmd == null)
                    {
                        cmd = readByte;
                    }
                    else if (data.Count < (len - 3 - 3))
                    {
                        data.Add(readByte);
                    }
                    else if (status == null)
                    {
                        status = readByte;
                    }
                    else if (packetStarts == null)
                    {
                        packetStarts = readByte;
                    }
                    else
                    {
                        // Reached only on the final byte, which is kept in readByte and becomes
                        // the CRC low byte.
                        break;
                    }
                }

                packetEnds = readByte;

                bool ok = false;

                // The CRC covers every received byte except the last two, so it includes address,
                // length, command, data and status.
                byte[] crc = new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(
                  inData.GetRange(0, inData.Count - 2).Select(x => (byte)x).ToArray());

                // BitConverter gives the low byte first on little-endian machines, so crc[0] must
                // match the last byte and crc[1] the one before it, which is the high-byte-first
                // order SendCommandTimeout also writes.
                if (crc.Length == 2 && crc[0] == packetEnds && crc[1] == packetStarts)
                {
                    ok = true;
                }
                else
                    ok = false;

                if (!ok)
                {
                    // Dropping buffered input after a bad CRC lets the next read start at a fresh
                    // packet instead of mid-frame.
                    serialPort.DiscardInBuffer();

                    GlobalDataTransfer.HandleMessage(string.Format("Nesprávny packet: {0}", string.Join(",", inData.Select(x => x.ToString()).ToArray())), System.Diagnostics.TraceEventType.Information);

                    // Setting adr back to null makes every dispatch branch below skip, so a bad
                    // packet is only logged.
                    adr = null;
                    len = null;
                    cmd = null;
                    data = new List<int>();
                    status = null;
                    packetStarts = null;
                    packetEnds = null;
                    inData = new List<int>();
                }

                // Command 19 from a non-broadcast address is a card read; it is accepted only with
                // status 255 and exactly 7 data bytes, anything else is logged as a bad read.
                if (adr != null && adr != 255 && cmd == 19 && (status != 255 || data.Count != 7))
                {
                    GlobalDataTransfer.HandleMessage(string.Format("485 bus: Nesprávne snímanie kartou: {0}", string.Join(",", inData.Select(x => x.ToString()).ToArray())), System.Diagnostics.TraceEventType.Information);
                }
                else if (adr != null && adr != 255 && cmd == 19)
                {
                    // When data[2] and data[3] are both zero no event is raised.
                    if (data[2] != 0 || data[3] != 0)
                    {
                        string code = "";
                        // Data bytes 6 down to 2 become ten lower-case hex digits, e.g. data[2..6]
                        // = 12,34,56,78,9A gives "9a78563412", the reverse of the order SendCard
                        // encodes.
                        for (int i = 6; i >= 2; i--)
                        {
                            code += string.Format("{0:x2}", (data[i]));
                        }

                        if (this.ReadCode != null)
                        {
                            if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                                GlobalDataTransfer.HandleMessage("Invoke read code event", System.Diagnostics.TraceEventType.Information);

                            // The event runs on its own thread, so this handler returns without
                            // waiting for subscribers.
                            new Thread(new ParameterizedThreadStart(this.ReadCodeThread)).Start(
                                new ReadCodeEventArgs() { Address = adr.Value, Code = code });
                        }
                    }
                }
                else if (adr != null && adr != 255)
                {
                    // ReadCommand always has at least the constructor's subscription unless it is
                    // removed, so the logging branch below is reached only in that case.
                    if (this.ReadCommand != null)
                    {
                        if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                            GlobalDataTransfer.HandleMessage("Invoke read command event", System.Diagnostics.TraceEventType.Information);

                        new Thread(new ParameterizedThreadStart(this.ReadCommandThread)).Start(
                      new ReadCommandEventArgs() { Address = adr.Value, Command = cmd.Value, Status = status.Value, Data = data });
                    }
                    else
                    {
                        GlobalDataTransfer.HandleMessage(string.Format("Dáta od zariadenia na 485 zbernici: {0}", string.Join(",", inData.Select(x => x.ToString()).ToArray())), System.Diagnostics.TraceEventType.Information);
                    }
                }
                else if (adr != null)
                {
                    // Packets from address 255 are only logged and never raised as events.
                    GlobalDataTransfer.HandleMessage(string.Format("Bus 485 - Broadcast packet: {0}", string.Join(",", inData.Select(x => x.ToString()).ToArray())), System.Diagnostics.TraceEventType.Information);
                }
            }
            catch (Exception ex)
            {
                // A timeout after nothing but leading zero bytes is reported only when a debugger
                // is attached or debug mode is on; every other exception goes to the global
                // handler.
                if (nullbytes.Count > 0 && inData.Count <= 0 && ex.GetType() == typeof(TimeoutException))
                {
                    if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                    {
                        ex = new MessageException("Prišli len nulové byty, takže boli tieto byty ignorovane. Typ TimeoutException=" + (ex.GetType() == typeof(TimeoutException)).ToString(), System.Diagnostics.TraceEventType.Information, true, ex);
                        GlobalDataTransfer.HandleException(ex);
                    }
                }
                else
                {
                    GlobalDataTransfer.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Thread entry point for ReadCommand; the object is cast back to the event arguments
        /// created in the receive handler.
        /// </summary>
        public void ReadCommandThread(object e)
        {
            this.ReadCommand(this, e as ReadCommandEventArgs);
        }


        public void ReadCodeThread(object e)
        {
            this.ReadCode(this, e as ReadCodeEventArgs);
        }


        public enum InitialCrcValue { Zeros, NonZero1 = 0xffff, NonZero2 = 0x1D0F }

        /// <summary>
        /// Table-driven CRC-16 computed most significant bit first; the constructor fills a
        /// 256-entry table once and ComputeChecksum then processes one byte per table lookup.
        /// </summary>
        public class Crc16Ccitt
        {
            /// <summary>
            /// 4129 is 0x1021, the CCITT polynomial.
            /// </summary>
            const ushort poly = 4129;

            ushort initialValue;

            ushort[] table = new ushort[256];

            /// <summary>
            /// Each step shifts the running value left by 8 and XORs in the table entry picked by
            /// the top byte XOR the next input byte; the index always falls in 0..255 because crc
            /// is 16 bits.
            /// </summary>
            public ushort ComputeChecksum(byte[] bytes)
            {
                ushort crc = this.initialValue;
                for (int i = 0; i < bytes.Length; ++i)
                {
                    crc = (ushort)((crc << 8) ^ this.table[((crc >> 8) ^ (0xff & bytes[i]))]);
                }
                return crc;
            }

            /// <summary>
            /// Returns the two CRC bytes in BitConverter order; both senders and receivers here
            /// rely on that order when placing the bytes.
            /// </summary>
            public byte[] ComputeChecksumBytes(byte[] bytes)
            {
                ushort crc = ComputeChecksum(bytes);
                return BitConverter.GetBytes(crc);
            }

            /// <summary>
            /// For each byte value i, shifts i&lt;&lt;8 through eight rounds, XORing in the
            /// polynomial whenever the top bit is set, which gives the CRC of that single byte from
            /// a zero start.
            /// </summary>
            public Crc16Ccitt(InitialCrcValue initialValue)
            {
                this.initialValue = (ushort)initialValue;
                ushort temp, a;
                for (int i = 0; i < this.table.Length; ++i)
                {
                    temp = 0;
                    a = (ushort)(i << 8);
                    for (int j = 0; j < 8; ++j)
                    {
                        if (((temp ^ a) & 0x8000) != 0)
                        {
                            temp = (ushort)((temp << 1) ^ poly);
                        }
                        else
                        {
                            temp <<= 1;
                        }
                        a <<= 1;
                    }
                    this.table[i] = temp;
                }
            }
        }

        /// <summary>
        /// Values sent as the single parameter of command 112 by SetOutput; CommunicationTest uses
        /// five of them.
        /// </summary>
        public enum DeviceIOType
        {         
            FrontKey_I = 0,
            IO1_IO = 1,
            LEDGreen_O = 2,
            LEDRed_O = 3,
            Buzzer_O = 4,
            Relay_O = 5,
            LEDBlue_O = 6,
            TamperSwitch_I = 7,
            IO2_IO = 8,
            IO3_IO = 9,
            IO4_IO = 10,
            IO5_IO = 11,
            IO6_IO = 12,
        }


        /// <summary>
        /// Čakať na odpoveď zariadenia
        /// </summary>
        AutoResetEvent answerReceived = new AutoResetEvent(false);

        /// <summary>
        /// Auto-reset, so each Set releases exactly one WaitOne in ReceiveAnswer and then returns
        /// to unsignaled.
        /// </summary>
        public AutoResetEvent AnswerReceived
        {
            get { return answerReceived; }
            set { answerReceived = value; }
        }

        /// <summary>
        /// Pre multivlakna
        /// </summary>
        object lockAnswer = new object();

        public object LockAnswer
        {
            get { return lockAnswer; }
            set { lockAnswer = value; }
        }

        ReadCommandEventArgs deviceAnswer;

        public ReadCommandEventArgs DeviceAnswer
        {
            get { return deviceAnswer; }
            set { deviceAnswer = value; }
        }

        /// <summary>
        /// True only while ReceiveAnswer is waiting; Bus485_ReadCommand drops answers that arrive
        /// when it is false.
        /// </summary>
        bool driverWaitForAnswer;

        public bool DriverWaitForAnswer
        {
            get { return driverWaitForAnswer; }
            set { driverWaitForAnswer = value; }
        }

        /// <summary>
        /// This blocks for up to ReadTimeout until Bus485_ReadCommand stores an answer and signals
        /// answerReceived. The answer is taken and cleared under LockAnswer so a late response cannot be
        /// handed to the next command. The result is null on timeout.
        /// </summary>
        ReadCommandEventArgs ReceiveAnswer()
        {
            try
            {
                // Raising the flag before waiting is what makes Bus485_ReadCommand accept the
                // answer instead of logging it as a late response.
                DriverWaitForAnswer = true;
                int timeout = serialPort.ReadTimeout;
                answerReceived.WaitOne(timeout);

                ReadCommandEventArgs tmp = null;
                lock (LockAnswer)
                {
                    tmp = this.DeviceAnswer;
                    DriverWaitForAnswer = false;
                    this.DeviceAnswer = null;
                }
                return tmp;
            }
            finally
            {
                // Clears the flag even if the wait or the hand-over throws, so a later answer is
                // not taken for this command.
                DriverWaitForAnswer = false;
            }
        }

        public delegate void ReadCodeEventHandler(object sender, ReadCodeEventArgs e);

        public event ReadCodeEventHandler ReadCode;

        public class ReadCodeEventArgs : EventArgs
        {
            public string Code { get; set; }
            public int Address { get; set; }
        }

        public delegate void ReadCommandEventHandler(object sender, ReadCommandEventArgs e);

        public event ReadCommandEventHandler ReadCommand;

        /// <summary>
        /// Checks the flag once without the lock and again inside it, because ReceiveAnswer may
        /// clear it under the lock after a timeout between the two checks.
        /// </summary>
        private void Bus485_ReadCommand(object sender, ReadCommandEventArgs e)
        {
            if (DriverWaitForAnswer)
            {
                lock (LockAnswer)
                {
                    if (!DriverWaitForAnswer)
                    {
                        GlobalDataTransfer.HandleMessage(string.Format("Bus 485 - timeouted2 command response: {1},{2},{0},{3}", string.Join(",", e.Data.Select(x => x.ToString()).ToArray()), e.Address, e.Command, e.Status), System.Diagnostics.TraceEventType.Information);
                        return;
                    }

                    if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                        GlobalDataTransfer.HandleMessage(string.Format("Prisla odpoved cmd={0}, adr:{1}, status:{3}, data: {2}", e.Command, e.Address, GlobalClass.Join(e.Data.Select(x => x.ToString()).ToList(), ","), e.Status), System.Diagnostics.TraceEventType.Information);

                    // Storing the answer before Set lets ReceiveAnswer read it as soon as WaitOne
                    // returns.
                    this.DeviceAnswer = e;
                    answerReceived.Set();
                }
            }
            else
            {
                GlobalDataTransfer.HandleMessage(string.Format("Bus 485 - timeouted command response: {1},{2},{0},{3}", string.Join(",", e.Data.Select(x => x.ToString()).ToArray()), e.Address, e.Command, e.Status), System.Diagnostics.TraceEventType.Information);
            }
        }

        

        /// <summary>
        /// Status 255 is the only value treated as success, both here and in ThrowException.
        /// </summary>
        public class ReadCommandEventArgs : EventArgs
        {
            public int Address { get; set; }
            public int Command { get; set; }
            public int Status { get; set; }
            public List<int> Data { get; set; }

            public bool IsSuccessStatus
            {
                get
                {
                    return Status == 255;
                }
            }
        }

        private bool SendBoolCommand(int address, int command, params int[] parameters)
        {
            return SendBoolCommandTimeout(address, command, null, parameters);
        }

        /// <summary>
        /// Returns false when no answer came in the retry window and logs and returns false for a
        /// non-255 status; other errors arrive as exceptions from SendCommandTimeout.
        /// </summary>
        private bool SendBoolCommandTimeout(int address, int command, int? timeout, params int[] parameters)
        {
            ReadCommandEventArgs ret;

            ret = SendCommandTimeout(address, command, timeout, parameters);

            if (ret == null)
            {
                return false;
            }

            if (!ret.IsSuccessStatus)
            {
                GlobalDataTransfer.HandleMessage(string.Format("Bus 485 - bad command status received: {1},{2},{0},{3}", string.Join(",", ret.Data.Select(x => x.ToString()).ToArray()), ret.Address, ret.Command, ret.Status), System.Diagnostics.TraceEventType.Information);
                return false;
            }
            return true;
        }
        
        private ReadCommandEventArgs SendCommand(int address, int command, params int[] parameters)
        {
            return SendCommandTimeout(address, command, null, parameters);
        }

        /// <summary>
        /// Builds the frame, then resends it up to count times until an answer arrives, re-logging
        /// in on status 9 and waiting out status 5; it returns the answer with status 255, returns
        /// null if nothing answers and throws on other statuses.
        /// </summary>
        private ReadCommandEventArgs SendCommandTimeout(int address, int command, int? timeout, params int[] parameters)
        {
            if (parameters == null)
            {
                parameters = new int[0];
            }

            List<byte> sendData = new List<byte>();

            sendData.Add((byte)address);
            // The length byte counts the whole outgoing frame: address, length, command,
            // parameters and two CRC bytes, e.g. two parameters give 7.
            sendData.Add((byte)(3 + parameters.Length + 2));
            sendData.Add((byte)(command));
            sendData.AddRange(parameters.Select(x => (byte)x));

            byte[] crc = new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(sendData.ToArray());

            if (crc.Length != 2)
                throw new Exception("Bad CRC length.");

            // High CRC byte first, matching the order the receive handler checks.
            sendData.Add(crc[1]);
            sendData.Add(crc[0]);

            ReadCommandEventArgs ret = null;
            // A per-call timeout replaces the port timeout only for this call; the finally block
            // puts the old value back.
            int oldPortTimeout = serialPort.ReadTimeout;
            try
            {
                if (timeout != null)
                    serialPort.ReadTimeout = timeout.Value;

                serialPort.OpenPort();

                DateTime? waitStarted = null;

                // Retries are spread over about 1.5 seconds with a floor of three tries, e.g.
                // ReadTimeout 500 gives 3 tries and 100 gives 15.
                int count = 1500 / serialPort.ReadTimeout;

                if (count < 3)
                {
                    count = 3;
                }

                for (int i = 0; i < count; i++)
                {
                    if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                        GlobalDataTransfer.HandleMessage(string.Format("Posiela sa prikaz {0}x, cmd={1}, data: {2}", i, command, command == LoginCommandNo ? "***" : GlobalClass.Join(sendData.Select(x => x.ToString()).ToList(), ",")), System.Diagnostics.TraceEventType.Information);

                    serialPort.Write(sendData.ToArray(), 0, sendData.Count);
                    ret = ReceiveAnswer();
                    if (ret != null)
                    {
                        // Status 9 on any command but login clears LoginStatus, logs in again with
                        // LastPassword and resends; the login itself goes through this same
                        // method, and a failed login throws the status 9 message.
                        if (ret.Status == 9 && command != LoginCommandNo)
                        {
                            LoginStatus = false;
                            if (Login(address, LastPassword))
                                continue;
                            else
                                ThrowException(ret);
                        }
                        else if (ret.Status == 5 && command == ClearAllCardsCommand && parameters.Count() <= 2)
                        {
                            // For the clear-all command with at most two parameters, as
                            // ClearAllCards sends, a status 5 reply is rewritten to 255 and
                            // returned as success.
                            ret.Status = 255;
                            return ret;
                        }
                        else if (ret.Status == 5)
                        {
                            // Status 5 on other commands starts a wait of up to 20 seconds from
                            // the first such reply, polling once per second before ThrowException
                            // ends it.
                            if (waitStarted == null)
                                waitStarted = DateTime.Now;

                            DateTime now = DateTime.Now;
                            if ((now - waitStarted.Value).TotalSeconds > 20)
                                ThrowException(ret);
                            Thread.Sleep(1000);
                            // Resetting the counter means the loop continues from i = 2, so the
                            // retry count alone never ends a busy wait; only the 20-second limit
                            // does.
                            i = 1;
                            continue;
                        }
                        else
                        {
                            ThrowException(ret);
                        }
                        // Reached only for status 255, since ThrowException throws for every other
                        // status.
                        return ret;
                    }
                    if (i > -1)
                    {
                        if (System.Diagnostics.Debugger.IsAttached || GlobalDataTransfer.IsDebugMode)
                            GlobalDataTransfer.HandleMessage(string.Format("Neprišla odpoveď {0}x, príkaz sa posiela opäť.", i), System.Diagnostics.TraceEventType.Information);
                    }
                }
            }
            finally
            {
                // Restored only when a timeout was passed, as only then was the port value
                // changed.
                if (timeout != null)
                    serialPort.ReadTimeout = oldPortTimeout;
            }

            return null;
        }

        /// <summary>
        /// Maps a device status to an exception with a message for that status; 255 returns
        /// normally and an unlisted status throws a generic message with the number.
        /// </summary>
        void ThrowException(ReadCommandEventArgs ret)
        {
            if (ret == null)
                throw new Exception("Zariadenie neodpovedalo správne.");
            switch (ret.Status)
            {
                case 9:
                    throw new Exception("Na zariadenie sa nepodarilo prihlásiť a pre vykonanie operácie je to potrebné. Skontroľujte prosím prístupové heslo.");
                case 1:
                    throw new Exception(string.Format("Chyba parity pri komunikácii.", ret.Status));
                case 2:
                    throw new Exception(string.Format("Parameter nemá povolený rozsah.", ret.Status));
                case 3:
                    throw new Exception(string.Format("Nesprávny počet parametrov pri komunikácii.", ret.Status));
                case 4:
                    throw new Exception(string.Format("Nesprávny parameter pri komunikácii.", ret.Status));
                case 5:
                    throw new Exception(string.Format("Zariadenie je zaneprázdnené.", ret.Status));
                case 34:
                    throw new Exception(string.Format("Zariadenie neprijalo ACK.", ret.Status));
                case 7:
                    throw new Exception(string.Format("Zariadenie prijalo komunikáciu, ale z naznámych príčin nedokáže príkaz spracovať.", ret.Status));
                case 10:
                    throw new Exception(string.Format("Žiadna karta.", ret.Status));
                case 24:
                    throw new Exception(string.Format("Nesprávny formát dát.", ret.Status));
                case 25:
                    throw new Exception(string.Format("Problém prenosu dát. Komunikácia je rušená.", ret.Status));
                case 30:
                    throw new Exception(string.Format("Zariadenie prestalo čakať na odpoveď od počítača.", ret.Status));
                case 22:
                    throw new Exception(string.Format("Zariadenie prestalo čakať na počítač, ktorý ho má kontaktovať pre pokračovanie operácie.", ret.Status));
                case 255:
                    break;
                default:
                    throw new Exception(string.Format("Neznámy stav zariadenia {0}.", ret.Status));
            }
        }

        /// <summary>
        /// Sends command 112 with the output's enum value as the only parameter.
        /// </summary>
        public bool SetOutput(int address, DeviceIOType type)
        {
            return SendBoolCommand(address, 112, (int)type);
        }

        private const int ClearAllCardsCommand = 34;

        /// <summary>
        /// Sends one card record of eight parameters: item number as two bytes, five card code
        /// bytes and one permission byte.
        /// </summary>
        public bool SendCard(int address, string cardCode, bool accessControl, bool accessBlockade, bool alarmSystem, bool externalDeviceControl, bool master, bool instaler, int itemNo, string password)
        {
            // LastPassword is stored before validation, so an automatic re-login during this send
            // uses it even when the card code is rejected later.
            LastPassword = password;

            // An empty code returns false without sending; a non-empty code that is not ten
            // characters once trimmed throws FormatException.
            if (string.IsNullOrEmpty(cardCode))
            {
                return false;
            }

            if (string.IsNullOrEmpty(cardCode) || cardCode.Trim().Length != 10)
            {
                throw new FormatException(string.Format("Formát kódu karty '{0}' je nesprávny. Karta má mať 10 znakov.", cardCode));
            }

            cardCode = cardCode.Trim().ToUpper();

            List<int> parameters = new List<int>();

            //Poradové číslo
            parameters.Add((itemNo) % 256);
            // Item number is sent low byte first, e.g. 300 gives 44 then 1.
            parameters.Add((itemNo) / 256);

            //Kód karty
            for (int i = 4; i >= 0; i--)
            {
                // Hex pairs are taken from the end of the code, so "9A78563412" is sent as
                // 12,34,56,78,9A.
                parameters.Add(Convert.ToInt32(cardCode.Substring(i * 2, 2), 16));
            }

            //Povolenia
            parameters.Add((accessControl ? 1 : 0) +
                (accessBlockade ? 2 : 0) +
                (alarmSystem ? 4 : 0) +
                (externalDeviceControl ? 8 : 0) +
                (master ? 16 : 0) +
                (instaler ? 32 : 0));

            // The eight parameters keep this send out of the two-parameter busy shortcut in
            // SendCommandTimeout, so a status 5 reply is waited out.
            return SendBoolCommand(address, ClearAllCardsCommand, parameters.ToArray());
        }

        public bool ClearAllCards(int address, string password)
        {
            LastPassword = password;

            // The two 0xff parameters make a busy reply count as success in SendCommandTimeout.
            return SendBoolCommandTimeout(address, ClearAllCardsCommand, null, 0xff, 0xff);
        }

        bool loginStatus;

        public bool LoginStatus
        {
            get { return loginStatus; }
            set { loginStatus = value; }
        }

        /// <summary>
        /// Sends the password characters as parameter values and records the result in LoginStatus;
        /// LastPassword changes only when the login succeeds.
        /// </summary>
        public bool Login(int address, string password)
        {
            List<int> pass = new List<int>();

            if (!string.IsNullOrEmpty(password))
            {
                foreach (var item in password)
                {
                    pass.Add(item);
                }
            }
            // A trailing zero ends the password, so a null or empty password sends that zero
            // alone.
            pass.Add(0);

            if (SendBoolCommand(address, LoginCommandNo, pass.ToArray()))
            {
                this.LoginStatus = true;
                this.LastPassword = password;
            }
            else
                this.LoginStatus = false;

            return LoginStatus;
        }

        /// <summary>
        /// LoginStatus is cleared before sending, so it reads false even when command 214 fails.
        /// </summary>
        public bool Logout(int address)
        {
            LoginStatus = false;
            return SendBoolCommand(address, 214);
        }

        /// <summary>
        /// Switches buzzer, relay and blue, green and red LEDs in that order and stops at the first
        /// output that fails; a device error status arrives as an exception instead of false.
        /// </summary>
        internal bool CommunicationTest(int address, bool closePort)
        {
            try
            {
                if (SetOutput(address, DeviceIOType.Buzzer_O))
                    if (SetOutput(address, DeviceIOType.Relay_O))
                        if (SetOutput(address, DeviceIOType.LEDBlue_O))
                            if (SetOutput(address, DeviceIOType.LEDGreen_O))
                                if (SetOutput(address, DeviceIOType.LEDRed_O))
                                    return true;
                return false;
            }
            finally
            {
                // The port is closed on request even when a command threw.
                if (closePort)
                    this.serialPort.ClosePort();
            }
        }
    }
}
