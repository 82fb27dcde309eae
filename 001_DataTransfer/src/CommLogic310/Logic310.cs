/*
 * Talks to a Logic 310 terminal over a serial port or a TCP socket by exchanging framed packets:
 * each frame starts with byte 0x81, then the address character, a total-length byte, the command
 * byte, the parameter characters and an XOR checksum. Replies are read as a 3-byte header whose
 * third byte gives the whole length, then a body whose first byte is the reply command. Most
 * setters send one packet and turn the reply into true (0x81) or false (0x8f) through
 * ReadBoolAnswer. Reading movements loops over request (0x82), parse into PacketMove, hand over
 * through events and acknowledge (0x81 "1") until the device reports an empty buffer. The
 * transport type, port or socket, address and timeout are shared by every call, and the socket is
 * connected on demand by the first send.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net;

namespace CommLogic310
{
	public class Logic310
	{
		/// <summary>
		/// SetTerminal sends the enum's numeric value as decimal text, so Latin2 is sent as "0" and
		/// Win1250 as "1".
		/// </summary>
		public enum CodePage { Latin2, Win1250 };

		public const int TpcIpPort = 10001;

		private SerialPort port;
		/// <summary>
		/// Chooses the branch taken in SendPacket, ReceiveBytes, PortOpen, PortClose and
		/// PortDisconnect; both constructors shown set TcpIp.
		/// </summary>
		private CommunicationType communicationType;
		private Socket socClient;
		/// <summary>
		/// Target of every Connect call, and also the source of the address and port quoted in
		/// connection error messages.
		/// </summary>
		private IPEndPoint remoteEndPoint;

		/// <summary>
		/// Milliseconds; applied once as the socket ReceiveTimeout when the socket is created.
		/// </summary>
		private int readTimeout = 5000;
		/// <summary>
		/// Placed as the second byte of every outgoing frame by GetPacket.
		/// </summary>
		private char address = '1';
		/// <summary>
		/// Seconds, compared against elapsed TotalSeconds while ReceiveBytes waits for data.
		/// </summary>
		private int timeout = 4;

		private ProtokolVersion protocolVersion;

		#region Konstruktory

		/// <summary>
		/// Only prepares the endpoint and an unconnected IPv4 TCP socket; the connection is made
		/// later by PortOpen or by the first SendPacket. An unparsable IP string makes
		/// IPAddress.Parse throw here.
		/// </summary>
		public Logic310(int tpcIpPort, string deviceIpAddress, char address, int timeout)
		{
			this.timeout = timeout;
			this.communicationType = CommunicationType.TcpIp;
			this.SetTcpIpSettings(tpcIpPort, deviceIpAddress);
			this.socClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			this.socClient.ReceiveTimeout = this.readTimeout;
			this.address = address;
		}

		/// <summary>
		/// Adress na zariadeni so standartnou adresou.
		/// </summary>
		public Logic310(int tpcIpPort, string deviceIpAddress, int timeout)
		{
			this.timeout = timeout;
			this.communicationType = CommunicationType.TcpIp;
			this.SetTcpIpSettings(tpcIpPort, deviceIpAddress);
			this.socClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			this.socClient.ReceiveTimeout = this.readTimeout;
			this.address = '1';
		}

		/// <summary>
		/// Replaces only remoteEndPoint; the socket object itself is left as it is.
		/// </summary>
		public void SetTcpIpSettings(int tpcIpPort, string deviceIpAddress)
		{
			// Convert.ToUInt16 on the decimal text throws OverflowException for values outside 0
			// to 65535, for example 70000 or -1.
			int port = Convert.ToUInt16(tpcIpPort.ToString(), 10);
			IPAddress ip = IPAddress.Parse(deviceIpAddress);
			remoteEndPoint = new IPEndPoint(ip, port);
		}

		#endregion

		/// <summary>
		/// False when no socket exists; otherwise Socket.Connected, which reflects the state after
		/// the most recent socket operation.
		/// </summary>
		public bool Connected
		{
			get
			{
				if (this.socClient == null)
					return false;
				else
					return this.socClient.Connected;
			}
		}

		public int Timeout
		{
			get { return this.timeout; }
			set { this.timeout = value;  }
		}

		public ProtokolVersion ProtocolVersion
		{
			get { return protocolVersion;}
			set { protocolVersion = value;  }
		}

		#region Metody

		/// <summary>
		/// Socket errors are rewrapped with the endpoint in the message and the original as
		/// InnerException; ReadRecords checks that InnerException type to stop retrying on
		/// communication failures.
		/// </summary>
		private void SendPacket(Packet p)
		{
			try
			{
				// The packet is passed both as receiver and argument; GetPacket builds the frame
				// from the argument.
				byte[] array = p.GetPacket(p,this.address);

				if (this.communicationType == CommunicationType.RS232)
				{
					if (!this.port.IsOpen)
						this.port.Open();

					this.port.Write(array, 0, array.Length);
				}
				else if (this.communicationType == CommunicationType.TcpIp)
				{
					if (!this.socClient.Connected)
						this.socClient.Connect(remoteEndPoint);

					this.socClient.Send(array);
				}
			}
			catch (SocketException ex)
			{
				throw new Exception("Nepodarilo sa pripojiť na zariadenie (zariadenie: " + remoteEndPoint.Address.ToString() + ", port: " + remoteEndPoint.Port.ToString() + ").", ex);
			}
		}

		/// <summary>
		/// Časť prijatie odpovede: 1) Prijateie pevnej dĺžky tela odpovede (3B), 2) Získa sa z neho dĺžky celeho paketu, 
		/// 3) z dĺžky paketu sa získa dĺžka tele paketu a druhé prijatie tela odpovede.
		/// </summary>
		/// <exception cref="Exception">Chyba pri prijímaní paketu od terminálu alebo chyba pri odosielaní nízkoúrovňovej 
		/// zálohy.</exception>
		/// <returns>Vráti prijatý paket.</returns>
		private Packet ReceivePacketData(DateTime time, bool isImportRecord)
		{
			// The header read here is start byte, address and total length; the body length is
			// derived from the third byte.
			int dataLen;
			byte[] data = new byte[3];

			//1) ********************************
			data = this.ReceiveBytes(3);

			//Zaloha
			if (isImportRecord)
				this.CallReceiveEvent(data, time);
			
			//2) *****************************
			if (!data[2].Equals(null))
			{
				// The length counts the whole frame including the 3 header bytes, so a length of
				// 31 leads to reading 28 more bytes; a length of 0 falls back to a fixed 30-byte
				// body.
				dataLen = data[2];
				//Pri skupinovom odoslani prikazu, bude dĺžka 0. Toto je riešenie (toto nastala pri importe kariet).
				if (dataLen == 0)
					data = new byte[30];
				else
					data = new byte[dataLen - 3];
			}
			else
				throw new Exception("Chyba pri citani odpovedi z terminalu. Odpoved neprisla.");

			//3) ****************************
			data = this.ReceiveBytes(data.Length);
			//Zaloha
			if (isImportRecord)
				this.CallReceiveEvent(data, time);

			// Body layout: command byte, parameter characters, then one trailing byte (the
			// checksum position in GetPacket's layout) that is left out of the parameter string.
			int cmd = data[0];
			string param = "";
			for (int i = 1; i < data.Length - 1; i++)
				param += (char)data[i];
			
			// The reply always carries one parameter string, which GetItemsCount and PacketMove
			// index as Parameters[0].
			return new Packet(cmd, param);
		}

		/// <summary>
		/// Čaká čas=timeout, pokiaľ sa nenažívi požadovaný počet bytov.
		/// </summary>
		private byte[] ReceiveBytes(int length)
		{
			// Polls the buffered byte count until at least length bytes are waiting or Timeout
			// seconds have passed since entry, then reads exactly length bytes in one call.
			bool unread = true;
			//Pole, do ktoreho bude ulozene o-koľko bajtov chcem citať.
			byte[] receivedPacket = new byte[length];
			//Čas, kedy sa začala začala čakať odpoveď.
			DateTime time = DateTime.Now;

			//Pokial nenaplnim pole.
			while ((this.communicationType == CommunicationType.RS232 ? this.port.BytesToRead : this.socClient.Available) < receivedPacket.Length && unread != false)
			{
				// With Timeout 4 the exception is thrown on the first check after more than 4
				// seconds, counted from the start of this call, not of the whole exchange.
				if ((DateTime.Now - time).TotalSeconds > this.Timeout)
					throw new Exception("Zariadenie Logic 310 neodpovedalo v stanovenom čase.");
			}

			// The wait loop has already seen at least length bytes buffered before this single
			// read.
			if (this.communicationType == CommunicationType.RS232)
				this.port.Read(receivedPacket, 0, receivedPacket.Length);
			else if (this.communicationType == CommunicationType.TcpIp)
				this.socClient.Receive(receivedPacket);

			return receivedPacket;
		}

		/// <summary>
		/// Odovzdá prijaté byty udalosti ReceivePacket (nízkoúrovňová záloha).
		/// </summary>
		private void CallReceiveEvent(byte[] data, DateTime time)
		{
			// Maps each byte to the char with the same code and replaces NUL characters with '*'
			// before the handler sees them; with no subscriber nothing happens, while a handler
			// returning false aborts the receive with an exception.
			string rec = "";
			foreach (byte b in data)
				rec += ((char)b).ToString();

			if (this.ReceivePacket != null)
				if (!this.ReceivePacket(rec.Replace('\0', (char)42), time))
          throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
		}

		/// <summary>
		/// The reply is read without backup events; any command other than 0x81 or 0x8f raises an
		/// exception.
		/// </summary>
		private bool ReadBoolAnswer()
		{
			Packet answ = this.ReceivePacketData(DateTime.Now, false);
			if (answ.Command == 0x8f)
				return false;
			if (answ.Command == 0x81)
				return true;

			throw new Exception("Z terminálu Logic 310 neprišla odpoveď v spránom formáte (Kód odpovede: " + answ.Command + 
				", parametre: " + answ.Parameters);
		}

		/// <summary>
		/// Always reads with backup enabled, so the raw header and body also reach ReceivePacket
		/// here, including when DeleteRecords discards records. Parsing errors surface as
		/// FormatException from the PacketMove constructor.
		/// </summary>
		private PacketMove ReceivePacketMove(DateTime timeOfRead)
		{
			Packet p = this.ReceivePacketData(timeOfRead, true);
			return new PacketMove(p);
		}

		/// <summary>
		/// Open the port (COM or IP).
		/// </summary>
		public void PortOpen()
		{
			// Explicit open; callers may skip it because SendPacket opens or connects on demand.
			try
			{
				if (this.communicationType == CommunicationType.RS232)
					this.port.Open();
				else if (this.communicationType == CommunicationType.TcpIp)
					this.socClient.Connect(remoteEndPoint);
			}
			catch (SocketException ex)
			{
				throw new Exception("Nepodarilo sa pripojiť na zariadenie (zariadenie: " + remoteEndPoint.Address.ToString() + ", port: " + remoteEndPoint.Port.ToString() + ").", ex);
			}
		}

		/// <summary>
		/// Close the port (COM or IP).
		/// </summary>
		private void PortClose()
		{
			// Only the serial port is closed; for TCP this does nothing, so the socket stays
			// connected across the public commands that call this in their finally blocks.
			if (this.communicationType == CommunicationType.RS232)
				this.port.Close();
		}

		/// <summary>
		/// Shuts down both directions of the TCP connection but does not close or dispose the
		/// socket.
		/// </summary>
		public void PortDisconnect()
		{
			if (this.communicationType == CommunicationType.TcpIp)
				this.socClient.Shutdown(SocketShutdown.Both);
		}
		#endregion

		#region Implementacia rozhraní

		/// <summary>
		/// Receives the raw text of each header and body read during record import; returning false
		/// makes the read throw.
		/// </summary>
		public event ReceivePacketFromDevice ReceivePacket;

		/// <summary>
		/// Receives each converted movement when ReadRecords runs with returnFirst false; returning
		/// false is treated as a failed record.
		/// </summary>
		public event ReceiveRecordFromDevice ReceiveRecord;

		/// <summary>
		/// Raised before each record request with the current record number.
		/// </summary>
		public event StartReadRecordHandler StartReadRecord;

		/// <summary>
		/// Raised after a record that carried a non-NUL post-move character was acknowledged.
		/// </summary>
		public event EndReadRecordHandler EndReadRecord;

		public delegate bool ReceivePacketFromDevice(string rec, DateTime time);
		public delegate bool ReceiveRecordFromDevice(Record rec, DateTime time);
		public delegate void StartReadRecordHandler(int recNo);
		public delegate void EndReadRecordHandler(int recNo, DateTime timeOfImport);
		#endregion

		#region Verejne metody

		/// <summary>
		/// Returns the first accepted record before the closing 0x81 acknowledgement is sent for
		/// it, or null when the buffer is empty.
		/// </summary>
		public Record ReadRecord()
		{
			return this.ReadRecords(DateTime.Now, true);
		}

		/// <summary>
		/// Reads every record and delivers them through ReceiveRecord; any return value is
		/// discarded.
		/// </summary>
		public void ReadRecords(DateTime time)
		{
			this.ReadRecords(time, false);
		}

		public Record ReadRecords(DateTime time, bool returnFirst)
		{
			Record rec;
			/*returnFirst = true => vrati prvy vycitany zaznam.
					*returnFirst = false
					* precita vsetky zaznamy, odovzda ich cez udalost ReceiveRecord
					* a vrati null.
					*/

			try
			{
				// The request parameter is a single character with code 1, used for every 0x82
				// request in this loop.
				string call = ((char)1).ToString();
				int recNo = 1;
				int tryNo = 0;
				while (true)
				{
					try //try na zachytenie chyby, ktora spadne po 5tomu citani te istej zaznamu
					{
						if (this.StartReadRecord != null)
							this.StartReadRecord(recNo);
						//Vyber obsahu
						this.SendPacket(new Packet(0x82, call));
						// Counts requests since the last acknowledged record; it is reset only
						// after an acknowledgement, so it measures consecutive failed attempts for
						// the same record.
						tryNo++;
						//Precitanie odpovede obsahom
						PacketMove packet = this.ReceivePacketMove(time);
						// Only moves with a post-move character other than '0' and a code other
						// than FreeBuffer, DeniedAccess or Violation are delivered; the rest are
						// still acknowledged and skipped.
						if ((packet.PostMove != '0') && (packet.CodeOfMove != PacketMove.CodeMove.FreeBuffer) &&
							(packet.CodeOfMove != PacketMove.CodeMove.DeniedAccess) &&
							(packet.CodeOfMove != PacketMove.CodeMove.Violation))
						{
							//Vratenie prveho vycitaneho zaznamu.
							if (returnFirst) {
								rec = packet.ConvertToRecord();
								return rec;
							}
							//Odovzdanie zaznamu cez udalost ReceiveRecord.
							else
							{
								// ConvertToRecord or a handler returning false both raise an
								// exception that lands in the catch below, which then retries the
								// same record.
								if ((this.ReceiveRecord != null ) && (!this.ReceiveRecord(packet.ConvertToRecord(), time)))
								{
									throw new Exception("Nepodarilo sa prekonvertovať záznam.,Code: " + packet.Code +
										",CodeOfMove: " + packet.CodeOfMove +
										",Command: " + packet.Command +
										",IsCRC: " + packet.IsCRC +
										",Post: " + packet.Post +
										",PostMove: " + packet.PostMove +
										",StateDevice: " + packet.StateDevice +
										",Time: " + packet.Time);
								}
							}
						}

						//Ukončenie komunikácie
						this.SendPacket(new Packet(0x81, "1"));
						// The acknowledgement tells the device the record was taken; tryNo
						// restarts from 0 for the next record.
						tryNo = 0;

						//Nastavenie indexu ďalšieho volania.
						if (packet.PostMove != (char)0x0)
						{
							//Metoda, kedy som precítal zaznam do konca.
							if (this.EndReadRecord != null)
								this.EndReadRecord(recNo, time);
							// The record number advances only when the post-move character is not
							// NUL.
							recNo++;
						}
						// An empty buffer ends the loop after its acknowledgement, so rec becomes
						// null.
						if (packet.CodeOfMove == PacketMove.CodeMove.FreeBuffer)
							break;

						//Malé oneskorenie (inak to vypadalo že dělalo problémy)
						System.Threading.Thread.Sleep(300);
					}
					catch (Exception ex)
					{
						//Komunikacna chyba.
						if (ex.InnerException != null && ex.InnerException.GetType() == typeof(SocketException))
							throw ex;

						//Odchítanie odpovede, 
						try
						{
							//Uzavritie akceptovania kódu.
							if (ex.GetType() == typeof(FormatException))
							{
								// A parse failure is retried once; on the second failed try for
								// the same record it is acknowledged and skipped. Trace: tryNo 1
								// leads to a plain retry, tryNo 2 leads to acknowledge, recNo+1
								// and tryNo 0.
								if (tryNo >= 2 )
								{
									this.SendPacket(new Packet(0x81, "1"));
									recNo++;
									tryNo = 0;
									DataTransfer.Classes.Global.GlobalDataTransfer.HandleException(ex, false, "Pokus o vycitanie záznamu bol realizovaný dva razy.");
								}
								// Continues straight to the next request without the 300 ms pause
								// used below.
								continue;
							}
							else
							{
								// Other errors are logged as warnings with the attempt number and
								// the same record is requested again.
								DataTransfer.Classes.Global.GlobalDataTransfer.HandleException(
									new DataTransfer.Classes.Global.MessageException("Pokus o vyčítanie: " + tryNo, System.Diagnostics.TraceEventType.Warning, true, ex), false);
								// After five consecutive failures for one record the original
								// exception leaves the method.
								if (tryNo == 5)
									throw ex;
							}
						}
						catch (Exception ex2) {
							// The deliberate rethrow from the inner try passes through unchanged;
							// any other error raised while handling, such as a failed
							// acknowledgement, is logged with both exceptions and ends the loop.
							if (ex2 == ex)
								throw;
							DataTransfer.Classes.Global.GlobalDataTransfer.HandleException(ex, false, "Nastala chyba pri odchitení tejto chyby.", ex2);
							break;
						}

						System.Threading.Thread.Sleep(300);
					}
				}

				// Every path out of the loop reaches this point only through break, so the result
				// is null.
				rec = null;
			}
			finally
			{
				// Closes the serial port whether the method returns a record, null or an
				// exception.
				this.PortClose();
			}

			return rec;
		}

		/// <summary>
		/// Runs the same request, parse and acknowledge cycle as ReadRecords count times without
		/// keeping the records; a parse error stops the deletion by throwing, and count of zero or
		/// less sends nothing.
		/// </summary>
		public bool DeleteRecords(int count)
		{
			try
			{
				string call = ((char)1).ToString();
				for (int i = 0; i < count; i++)
				{
					this.SendPacket(new Packet(0x82, call));
					this.ReceivePacketMove(DateTime.Now);
					this.SendPacket(new Packet(0x81, "1"));
				}
				return true;
			}
			finally
			{
				this.PortClose();
			}
		}

		//Vsetky nastavenia Logic310.
		public bool Initialization(Logic310Settings logic310Settings, bool setDateTime, bool setDefaultReaderText)
		{
			// The boolean results of these setters are not checked; Initialization returns true
			// unless one of them throws.
			this.SetAccess(new AccessSettings(logic310Settings.DeniedAccess, logic310Settings.UnknownCard, logic310Settings.AccessWithoutLogin, logic310Settings.DelayClose));

			if (setDateTime)
				this.SetDateTime(System.DateTime.Now);

			this.SetTerminal("00", logic310Settings.ShowName, logic310Settings.ShowDefaultMsg, false, false, false, CodePage.Win1250, false);

			this.SetMessage(MessageNo.DefaultMessage, logic310Settings.DefaultMessage);

			if (setDefaultReaderText)
			{
				this.SetMessage(MessageNo.Reader1, "Príchod");
				this.SetMessage(MessageNo.Reader2, "Odchod");
				this.SetMessage(MessageNo.Reader3, "Strava");
				this.SetMessage(MessageNo.Reader4, "Služobne");
				this.SetMessage(MessageNo.Reader5, "Súkromne");
				this.SetMessage(MessageNo.ReaderInto, "Príchod");
				this.SetMessage(MessageNo.ReaderOuto, "Odchod");
			}
			
			this.SetMessage(MessageNo.UserInfo1, "Neaktuálne saldo");
			this.SetMessage(MessageNo.UserInfo2, "Saldo");
			// The unknown-card message text follows the UnknownCard setting.
			this.SetMessage(MessageNo.UnknownCard, logic310Settings.UnknownCard ? "Zaznam pridany" : "Neznama karta");

			// Goes to the five-value overload as 0, 0, 3, 2, 2.
			this.SetMsgTimeDelay(3, 2, 2);
			// Sends six zero characters with command 0xa3.
			this.SetRelay(0, 0, 0, 0, 0, 0);
			return true;
		}

		/// <summary>
		/// Uses GetItemsCount as a probe, so a failure shows up as an exception rather than false.
		/// Close disposes the socket itself, unlike PortClose.
		/// </summary>
		public bool CommunicationTest(bool closePort)
		{
			this.GetItemsCount(DateTime.Now);

			if (closePort)
				this.socClient.Close();
			return true;
		}

		#region Nastavenia Logic310
		#region Nastavenie
		/// <summary>
		/// Each value is a message slot number, sent as one character in SetMessage.
		/// </summary>
		public enum MessageNo { Reader1 = 0x1d, Reader2 = 0x1e, Reader3 = 0x1f, Reader4 = 0x20, Reader5 = 0x21, ReaderInto = 0x13, ReaderOuto = 0x14, DefaultMessage = 0, UserInfo1 = 24, UserInfo2 = 25, UnknownCard = 17 };

		public bool SetMessage(MessageNo reader, string msg)
		{
			return this.SetMessage(msg, (int)reader);
		}
		public bool SetMessage(string msg, int msgNo)
		{
			try
			{
				// The text is padded with spaces to at least 16 characters (longer text is kept
				// whole) and converted to code page 1250 bytes; the slot number is sent as a
				// single character before it.
				Packet p = new Packet(0x8b, ((char)msgNo).ToString(), ConvertData(msg.PadRight(16, (char)32)));
				p.IsCRC = false;
				this.SendPacket(p);
				return this.ReadBoolAnswer();
			}
			finally
			{
				this.PortClose();
			}
		}

		public bool SetDateTime(DateTime dateTime)
		{
			try
			{
				//Hodnota, vysledok potrebny je v terminalovom formate.
				int day = (int)dateTime.DayOfWeek + 1;
				// The terminal's day numbering starts with Sunday as 1, so DayOfWeek plus one
				// gives Monday 2 and Saturday 7.
				if (dateTime.DayOfWeek == DayOfWeek.Sunday)
					day = 1;

				// Sends fourteen digits in the HHmmssddMMyyyy pattern followed by the day digit,
				// for example a Wednesday ends with "4".
				this.SendPacket(new Packet(0x89, dateTime.ToString("HHmmssddMMyyyy") + day));
				return this.ReadBoolAnswer();
			}
			finally
			{
				this.PortClose();
			}
		}

		public bool SetMsgTimeDelay(int userMsg, int negativeMsg, int functionMsg)
		{
			// The first two slots stay 0; only positions 2 to 4 carry the given delays.
			int[] array = new int[5];
			array[2] = userMsg;
			array[3] = negativeMsg;
			array[4] = functionMsg;

			return this.SetMsgTimeDelay(array);
		}
		public bool SetMsgTimeDelay(params int[] delays)
		{
			try
			{
				string total = "";
				foreach (int number in delays)
					total += ((char)number).ToString();

				// Each delay is sent as one character with that code; GetPacket keeps only the low
				// byte, so 300 would reach the device as 44.
				this.SendPacket(new Packet(0x84, total));
				return this.ReadBoolAnswer();
			}
			finally
			{
				this.PortClose();
			}
		}

		public bool SetRelay(int waitR1, int holdR1, int waitR2, int holdR2, int incomeRelay, int outcomeRelay)
		{
			return this.SendIntCommand(0xa3, waitR1, holdR1, waitR2, holdR2, incomeRelay, outcomeRelay);
		}
		/// <summary>
		/// Switches relay 1 or 2 for the given time; any other relay number throws before anything
		/// is sent.
		/// </summary>
		public bool SetRelay(int releNo, int time)
		{
			if (releNo > 2 || releNo < 1)
				throw new Exception("Nesprávne číslo relé na zopnutie.");

			// The relay number goes out as its digit character (code 49 for 1), the time as a raw
			// character code.
			return this.SendIntCommand(0xa0, releNo.ToString()[0], time);
		}

		/// <summary>
		/// Sends each integer as one character in a packet with the given command and returns the
		/// yes/no reply.
		/// </summary>
		public bool SendIntCommand(int cmd, params int[] delays)
		{
			try
			{
				string total = "";
				foreach (int number in delays)
					total += ((char)number).ToString();

				this.SendPacket(new Packet(cmd, total));
				return this.ReadBoolAnswer();
			}
			finally
			{
				this.PortClose();
			}
		}

		public bool SetTerminal(string prefix, bool showName, bool showDefaultMsg, bool automaticMove, bool relayInto, bool relayOut, CodePage codePage, bool summerWinterTimeAutomatic)
		{
			try
			{
				// Parameter string: a NUL character, five '0'/'1' flags, the code page digit and
				// the last flag, sent with command 0x8a.
				Packet p = new Packet(0x8a, ((char)0).ToString(), (showName ? "1" : "0"), (showDefaultMsg ? "1" : "0"), (automaticMove ? "1" : "0"), (relayInto ? "1" : "0"), (relayOut ? "1" : "0"), ((int)codePage).ToString(), (summerWinterTimeAutomatic ? "1" : "0"));
				this.SendPacket(p);
				return this.ReadBoolAnswer();
			}
			finally
			{
				this.PortClose();
			}
		}


		#endregion


		public int GetItemsCount(DateTime timeOfRead)
		{
			this.SendPacket(new Packet(0x88, ((char)2).ToString()));
			Packet p = this.ReceivePacketData(timeOfRead, false);
			// The count is a little-endian 16-bit value at characters 20 and 21 of the reply; for
			// example 44 and 1 give 44 + 1 * 256 = 300. A shorter reply throws
			// IndexOutOfRangeException.
			return p.Parameters[0][20] + (p.Parameters[0][21]) * 256;
		}

		/// <summary>
		/// Four flags that SetAccess sends as 'A' for true and 'N' for false.
		/// </summary>
		public struct AccessSettings
		{
			public AccessSettings(bool deniedAccess, bool unknownCard, bool accessWithoutLogin, bool delayClose)
			{
				this.deniedAccess = deniedAccess;
				this.unknownCard = unknownCard;
				this.accessWithoutLogin = accessWithoutLogin;
				this.delayClose = delayClose;
			}

			private bool deniedAccess;

			public bool DeniedAccess
			{
				get { return deniedAccess; }
				set { deniedAccess = value; }
			}
			private bool unknownCard;

			public bool UnknownCard
			{
				get { return unknownCard; }
				set { unknownCard = value; }
			}
			private bool accessWithoutLogin;

			public bool AccessWithoutLogin
			{
				get { return accessWithoutLogin; }
				set { accessWithoutLogin = value; }
			}
			private bool delayClose;

			public bool DelayClose
			{
				get { return delayClose; }
				set { delayClose = value; }
			}

			const int Yes = 65;
			const int No = 78;

			public static char GetDeviceChar(Boolean val) { return val ? (char)Yes : (char)No; }
		}

		public bool SetAccess(AccessSettings accessSetings)
		{
			// Four flag characters plus a 0xf0 character with command 0xa8e; this setter does not
			// call PortClose afterwards.
			this.SendPacket(new Packet(0x8e, AccessSettings.GetDeviceChar(accessSetings.DeniedAccess).ToString(),
				AccessSettings.GetDeviceChar(accessSetings.UnknownCard).ToString(),
				AccessSettings.GetDeviceChar(accessSetings.AccessWithoutLogin).ToString(),
				AccessSettings.GetDeviceChar(accessSetings.DelayClose).ToString(),
				((char)0xf0).ToString()));
			return this.ReadBoolAnswer();
		}

		public void AddCards(CardCollection cards)
		{
			this.AddCards(cards, true);
		}

		public void AddCards(CardCollection cards, bool deleteAllBeforeExport)
		{
			try
			{
				// The record count is read first because stored cards are wiped only when no
				// unread movements remain.
				int count = this.GetItemsCount(DateTime.Now);
				// DeleteCards(false) leaves the port open for the card writes that follow.
				if (deleteAllBeforeExport && count == 0)
					this.DeleteCards(false);


				foreach (Card c in cards)
					this.AddCard(c);

				// Cards are still written when count is above zero; the exception comes
				// afterwards, for example with count 3 all cards are sent and the caller then
				// learns the old cards were kept.
				if (count > 0)
					throw new Exception("Zariadenie Logic310 nebolo pred exportom zamestnaneckých kariet vyčítané " + 
						"(počet nevičítaných záznamov v zariadení: " + count + "). " +
						"Z toho dôvodu nemohli byť pred exportom zamestnaneckých kariet vymazané staré zamestnanecké karty.\n" +
						"Odporúča sa zabezpečiť vyčítanie pohybov pred exportom zamestnaneckých kariet.");
			}
			finally
			{
				PortClose();
			}
		}

		/// <summary>
		/// Changes the passed card: a 12-character code is cut to its last 10 characters and the
		/// name is padded or cut to exactly 16, matching the fixed fields of command 0x91.
		/// </summary>
		private bool AddCard(Card c)
		{
			try
			{
				if (c.Code.Length == 12)
					c.Code = c.Code.Substring(2, 10);

				c.Name = c.Name.PadRight(16, ' ').Substring(0, 16);
				// Frame fields: code, two NULs, name in code page 1250, access as a raw character,
				// NUL, note number as a raw character, NUL.
				this.SendPacket(new Packet(0x91, c.Code, ((char)0).ToString(), ((char)0).ToString(), ConvertData(c.Name),
					((char)c.Access).ToString(), ((char)0).ToString(), ((char)c.NoteNo).ToString(), ((char)0).ToString()));
				bool answer = this.ReadBoolAnswer();
				// A negative reply throws, so only a confirmed card goes on to the optional info
				// packet.
				if (!answer)
					throw new Exception("Nepodarilo sa importovať kartu: " + c.Code + ".");

				if (answer && !Object.Equals(c.Info, null))
				{
					// The info string goes out with command 0x95, and its reply decides the card's
					// Export flag.
					string infoStr = c.Info.GetString();
					this.SendPacket(new Packet(0x95, infoStr));
					answer = this.ReadBoolAnswer();
					c.Export = answer;
				}
				return answer;
			}
			finally
			{
				this.PortClose();
			}
		}


		public bool DeleteCards(bool closePort)
		{
			try
			{
				// Sends ten '0' characters with command 0x94.
				this.SendPacket(new Packet(0x94, "0000000000"));
				return this.ReadBoolAnswer();
			}
			finally
			{
				if (closePort)
					this.PortClose();
			}
		}

		internal static string ConvertData(string data)
		{
			// The array starts as the low byte of each character and is then overwritten by the
			// code page 1250 encoder, which produces one byte per character.
			byte[] array = new byte[data.Length];
			int index = 0;
			foreach (char c in data)
				array[index++] = (byte)c;

			int charsUsed;
			int bytesUsed;
			bool completed;

			Encoding converter = Encoding.GetEncoding(1250);
			// Each resulting byte is turned back into the char with the same code, so GetPacket's
			// byte cast sends exactly the encoded value; for example 'č' becomes 0xE8.
			converter.GetEncoder().Convert(data.ToCharArray(), 0, data.Length, array, 0, data.Length, true, out charsUsed, out bytesUsed, out completed);
			string stringBytes = "";
			foreach (byte b in array)
				stringBytes += (char)b;

			return stringBytes;
		}
		#endregion
		#endregion

		/// <summary>
		/// Add hides List.Add and returns the added card so calls can be chained.
		/// </summary>
		public class CardCollection : List<Card>
		{
			public Card Add(Card item)
			{
				base.Add(item);
				return item;
			}
		}

		public class Card
		{
			private string code;
			private int personId;
			private string name;
			private Access access;
			private int noteNo;
			private bool export;

			/// <summary>
			/// True if is card ready to send (from device).
			/// </summary>
			public bool Export
			{
				// Set by AddCard from the reply to the info packet; it keeps its default of false
				// when a card has no Info.
				get { return export; }
				set { export = value; }
			}
			public Card(string code, int personId, string name, Access access, int noteNo)
			{
				this.code = code;
				this.personId = personId;

				Name = name;
				this.access = access;
				this.noteNo = noteNo;
			}

			public string Code
			{
				get { return code; }
				set { code = value; }
			}
			public Access Access
			{
				get { return access; }
				set { access = value; }
			}
			public int NoteNo
			{
				get { return noteNo; }
				set { noteNo = value; }
			}
			public int PersonId
			{
				get { return personId; }
				set { personId = value; }
			}
			public string Name
			{
				get { return name; }
				set { name = value; }
			}

			private CardInfo cardInfo;
			public CardInfo Info
			{
				get { return cardInfo; }
				set { cardInfo = value; }
			}

			public class CardInfo
			{
				public CardInfo(int workTime, string cardCode, DateTime updated, bool unactual)
				{
					// showAtt is created before WorkTime is assigned because the WorkTime setter
					// writes NegativeMark into it.
					this.showAtt = new ShowAttribute();
          this.showAtt.Message = unactual ? 0 : 1;
					this.cardCode = cardCode;
					this.actualization = updated;
					this.WorkTime = workTime;
				}

				private string cardCode;

				public string CardCode
				{
					get { return cardCode; }
					set { cardCode = value; }
				}
				private DateTime actualization;

				public DateTime Actualization
				{
					get { return actualization; }
					set { actualization = value; }
				}

				private int workTime;

				public int WorkTime
				{
					get { return workTime; }
					// The sign of the stored seconds sets NegativeMark on every assignment.
					set
					{
						workTime = value;
						showAtt.NegativeMark = workTime < 0;
					}
				}
				private ShowAttribute showAtt;

				public ShowAttribute ShowAtt
				{
					get { return showAtt; }
					set { showAtt = value; }
				}

				/// <summary>
				/// Turns the working time in seconds into a number written as hours times 100 plus
				/// minutes, then splits it into a low and a high byte. For example 30000 s is 8 h
				/// 20 min, giving 820, so personal is 52 and finance is 3.
				/// </summary>
				public string GetString()
				{
					// A negative time sets the mark and continues with its absolute value; -9000 s
					// becomes 9000 and converts to 230.
					if (this.workTime < 0)
					{
						this.ShowAtt.NegativeMark = true;
						this.workTime = Math.Abs(this.workTime);
					}

					// This overwrites workTime with the converted value.
					if (this.workTime > 0)
						this.workTime = this.workTime / 3600 * 100 + this.workTime % 3600 / 60;
					int personal = this.workTime % 256;
					int finance = (this.workTime - personal) / 256;

					string c = this.cardCode;
					if (c.Length == 12)
						c = c.Remove(0, 2);

					// Result: the 10-character code, the day and month as ddMM, the two time bytes
					// and the packed attribute byte.
					return c + this.actualization.ToString("ddMM") + (char)personal + (char)finance + (char)this.showAtt.ToInt();
				}
			}

			/// <summary>
			/// Display flags that ToInt packs into one attribute byte for the card info packet.
			/// </summary>
			public class ShowAttribute
			{
				private int msg = 0;
				private bool negativeMark = false;

				private int separatorPosition = 2;

				public int SeparatorPosition
				{
					get { return separatorPosition; }
					set { separatorPosition = value; }
				}
				private int separator = 1;

				public int Separator
				{
					get { return separator; }
					set { separator = value; }
				}
				private int postfix = 1;

				public int Postfix
				{
					get { return postfix; }
					set { postfix = value; }
				}

				public int Message
				{
					get { return this.msg; }
					set { this.msg = value; }
				}
				public bool NegativeMark
				{
					get { return this.negativeMark; }
					set { this.negativeMark = value; }
				}

				internal int ToInt()
				{
					// Bit layout: separator position in the lowest bits, separator times 4,
					// postfix times 16, message times 64, negative mark times 128. With the
					// defaults and message 1 this gives 2 + 4 + 16 + 64 = 86, and 214 with the
					// mark set; a field larger than its slot spills into the next one.
					return this.separatorPosition + this.separator * 4 + this.postfix * 16 + this.msg * 64 + (this.negativeMark ? 1 : 0) * 128;
				}
			}
		}

		/// <summary>
		/// Sent as a raw character in the card packet built by AddCard.
		/// </summary>
		public enum Access { Manager = 1, Timed = 4, Denied = 8 };


		#region internal

		/// <summary>
		/// Holds a command number and parameter strings; the strings are joined only when GetPacket
		/// builds the frame.
		/// </summary>
		private class Packet
		{
			private int cmd;
			private string[] parameters;

			private bool isCRC = true;
			#region Konstruktory
			public Packet(int cmd, params string[] parameters)
			{
				this.cmd = cmd;
				this.parameters = parameters;
			}

			/// <summary>
			/// Copies nothing; PacketMove assigns Parameters itself after calling it.
			/// </summary>
			protected Packet(Packet packet)
			{
			}
			#endregion

			#region Properties
			public int Command
			{
				get { return this.cmd; }
				set { this.cmd = value; }
			}
			public string[] Parameters
			{
				get { return parameters; }
				set { parameters = value; }
			}
			public bool IsCRC
			{
				get { return this.isCRC; }
				set { this.isCRC = value; }
			}
			#endregion

			#region Metody
			/// <summary>
			/// Zostaví paket v tvare terminálu: značka 0x81, adresa, dĺžka paketu, príkaz, parametre a CRC.
			/// </summary>
			/// <param name="packet"></param>
			/// <returns></returns>
			public byte[] GetPacket(Packet packet,char address)
			{
				//Vytvorenie a naplnenie parametrov.
				string parameters = "";
				// Length is 5 bytes of framing plus the joined parameters. For SetRelay(1, 5) the
				// frame is 0x81, '1', 0x07, 0xA0, '1', 0x05 and checksum 0x23.
				foreach (string s in packet.Parameters)
					parameters += s;

				//Dĺžka paketu: 4 B hlavička, parametre a 1 B CRC.
				int packetLength = 5 + parameters.Length;

				//Sformátovanie do tvaru terminálu (počiatočná značka, adresa, dĺžka paketu, príkaz, parametre).
				string output = ((char)0x81).ToString() + address + ((char)packetLength).ToString() + ((char)packet.Command).ToString() + parameters;

				//Výpočet CRC (XOR všetkých bajtov).
				byte crcByte = 0;
				// Each char is cast to byte, so only its low 8 bits enter the checksum and the
				// sent frame.
				foreach (char r in output.ToCharArray(0, output.Length))
					crcByte ^= (byte)r;
				//Prida sa CRC kód;
				output += (char)crcByte;

				//Mozno zbytočný preklad.
				byte[] sending = new byte[output.Length];
				// Copies each character's low byte into the outgoing array in frame order.
				int j = 0;
				foreach (char r in output.ToCharArray(0, output.Length))
					sending[j++] = (byte)r;
				return sending;
			}
			#endregion
		}

		#region Class packetMove
		/// <summary>
		/// Parses a movement reply from its single parameter string at fixed offsets: 0 to 9 card
		/// code, 10 move code, 11 post-move character, 12 to 17 HHmmss, 18 to 21 ddMM and 22 to 25
		/// the year.
		/// </summary>
		private class PacketMove : Packet
		{
			private string code;
			private CodeMove codeMove;
			private char postMove;
			private DateTime time;
			private char post;
			private byte stateDevice;

			public PacketMove(Packet packet)
				: base(packet)
			{
				string s = packet.Parameters[0];
				// Keeps the original parameters so error messages can quote the whole record.
				this.Parameters = packet.Parameters;

				try
				{
					// The 10-character code gets a "00" prefix to 12 characters, the reverse of
					// the trimming in AddCard.
					this.code = "00" + s.Substring(0, 10);
					// The move code is the character's numeric value, for example 'I' (0x49) is
					// Into and NUL is FreeBuffer.
					this.codeMove = (CodeMove)(s.Substring(10, 1))[0];
					this.postMove = (s.Substring(11, 1))[0];

					// An 'F' in the hour or year digits marks an unset time; the current time is
					// used instead and a warning is logged.
					if (s.Substring(12, 2).ToUpper().IndexOf('F') < 0 &&
							s.Substring(22, 4).ToUpper().IndexOf('F') < 0)
					{
						int hod = int.Parse(s.Substring(12, 2));
						int min = int.Parse(s.Substring(14, 2));
						int sec = int.Parse(s.Substring(16, 2));
						int day = int.Parse(s.Substring(18, 2));
						int mon = int.Parse(s.Substring(20, 2));
						int year = int.Parse(s.Substring(22, 4));
						this.time = new DateTime(year, mon, day, hod, min, sec);
					}
					else
					{
						this.time = DateTime.Now;
						DataTransfer.Classes.Global.GlobalDataTransfer.HandleMessage("Pri vycitani zaznamu karty: "+ this.code +
						" sa nepodarilo vyčítať čas. Z toho dôvodu bol automaticky dosadený čas: " + 
							this.time.ToString(), System.Diagnostics.TraceEventType.Warning, false);
					}

					this.post = packet.Parameters[0].Substring(22, 1)[0];
					this.stateDevice = (byte)packet.Parameters[0].Substring(21, 1)[0];
				}
				catch (Exception ex)
				{
					// Any failure, including a string too short for these offsets, becomes a
					// FormatException, which ReadRecords retries once and then skips.
					throw new FormatException("Chybný formát prijatého záznamu: " + s, ex);
				}
			}
			#region Properties
			public string Code
			{
				get { return this.code; }
				set { this.code = value; }
			}
			public CodeMove CodeOfMove
			{
                get { return this.codeMove; }
                set { this.codeMove = value; }
			}
			public char PostMove
			{
                get { return this.postMove; }
                set { this.postMove = value; }
			}
			public DateTime Time
			{
                get { return this.time; }
                set { this.time = value; }
			}
			public char Post
			{
                get { return this.post; }
                set { this.post = value; }
			}
			public byte StateDevice
			{
                get { return this.stateDevice; }
                set { this.stateDevice = value; }
			}
			#endregion
			#region Metody
			/// <summary>
			/// Both the direction and the function number come from the move code and the post-move
			/// character; GetFunctionNo may throw, which ReadRecords treats as a failed record.
			/// </summary>
			public Record ConvertToRecord()
			{
				return new Record(this.code, this.time, this.GetDirection(this.codeMove, this.postMove),
					this.GetFunctionNo(this.postMove, this.GetDirection(this.codeMove, this.postMove)), this.postMove);
			}

			/// <summary>
			/// Ak dochadza k vstupu, tak posun je priamo tým smerom. Vsetky (odchody) i ostatné príchody, tak sú
			/// dané druhy podľa dodatku.
			/// </summary>
			/// <param name="postMove"></param>
			/// <param name="direction">Treba vpisat smer pohybu (v pripade, že nedochadza k vstupu, tak coa povedat,
			/// aky druh, z ktorého bude vypočitaný pohyb).</param>
			/// <returns></returns>
			private int GetFunctionNo(char postMove, Direction direction)
			{
				// Maps the post-move character to a function number; characters that carry no
				// function fall back to the numeric value of the direction.
				switch (postMove)
				{
					// Codes 0x44 to 0x48 are passed through unchanged.
					case (char)0x44: return 0x44;
					case (char)0x45: return 0x45;
					case (char)0x46: return 0x46;
					case (char)0x47: return 0x47;
					case (char)0x48: return 0x48;
					// ReadRecords skips records with post-move '0' before converting, so it never
					// reaches this case.
					case (char)0x30: throw new Exception("Načítal sa záznam zisťovania salda neznámou kartou. Tento záznam nie je možné " +
												" spracovať.");
					// Digits '2' to '6' map in reverse order onto 0x48 down to 0x44, while '1' and
					// '7' give 2 and 1.
					case (char)0x31: return 0x02;
					case (char)0x32: return 0x48;
					case (char)0x33: return 0x47;
					case (char)0x34: return 0x46;
					case (char)0x35: return 0x45;
					case (char)0x36: return 0x44;
					case (char)0x37: return 0x01;
					default:
						// Without a usable direction the record cannot be classified, so it is
						// rejected as a format error.
						if (direction == Direction.Undefined)
							throw new FormatException(string.Format("Záznam z Logic310 má neznámy druh pohybu. Kód karty:{0}, čas:{1}, smer:{2}, druh: {4}, dodatok: {3}, cely zaznam: {5}",
								this.code, this.time.ToString("dd.MM.yyyy HH:mm:ss"), this.codeMove, this.post, this.postMove, string.Join("\r", Parameters)));
						return (int)direction;
				}
			}
			/// <summary>
			/// The post-move characters '1' and '7' decide the direction before the move code is
			/// considered.
			/// </summary>
			private Direction GetDirection(CodeMove c, char postMove)
			{
				//Špeciálny prípad: smer je daný dodatkom bez ohľadu na kód pohybu.
				//Kód príchodu bol 0x37 a kód odchodu 0x31
				if (postMove == (char)0x31)
					return Direction.OutOf;
				if (postMove == (char)0x37)
					return Direction.Into;

				// Only plain Into and OutOf codes give a direction; repaired, break and other
				// codes give Undefined.
				switch (c)
				{
					case CodeMove.Into: return Direction.Into;
					case CodeMove.OutOf: return Direction.OutOf;
					default: return Direction.Undefined;
				}
			}
			#endregion

			/// <summary>
			/// Each value is the character code of the move byte in a record; FreeBuffer (NUL)
			/// reports that no records are left.
			/// </summary>
			public enum CodeMove { FreeBuffer = 0, Into = 0x49, OutOf = 0x4f, RepairedInto = 0x69, RepairedOutOf = 0x6f, Break = 0x50,
					RepairBreak = 0x70, AutomaticedMove = 0x61, DeniedMove = 0x4e, Violation = 0x56, UnknownCard = 0x4b, DeniedAccess = 0x44 }

		}
		#endregion
		#endregion
	}
}
