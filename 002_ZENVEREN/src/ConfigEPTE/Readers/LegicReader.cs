/*
 * Reads card codes from a serial port as length-prefixed frames, passes them to subscribers
 * through ReadCodeEvent, and can pulse the RTS or DTR line as a signal. Start creates the
 * SerialPort once, sets a one-byte event threshold and a 2-second read timeout, opens the port and
 * hooks sp_DataReceived and timer_Tick. sp_DataReceived reads byte by byte until the frame length
 * given by the fifth byte is complete. It strips a leading and a trailing '#', traces the frame
 * and raises the event. SetSignal and the timer drive the pulse, and Stop closes the port and
 * unhooks both handlers; Start must run first, because serialPort is created there.
 */
using System;
using System.Collections.Generic;
using ZENVEREN.ConfigEPTE;
using System.Diagnostics;
using ZENVEREN.Classes.Manager;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using System.Xml.Serialization;
using System.ComponentModel;
using DataTransfer.Classes.Data;
using Microsoft.NetEnterpriseServers;
using ZENVEREN.ConfigEPTE.Messages;
using Tools.ComponentModel.Design;

namespace ZENVEREN.ConfigEPTE.Readers
{
    /// <summary>
    /// Snímač, ktorý využíva čítačku kariet Legic.
    /// </summary>
    public class LegicReader : BaseReader, IReader, ICloneable
    {
        private const string CategoryReader = "1. Snímač";
        private bool active = true;
        private string name = "Snímač";
        private int speed = 9600;
        private ReaderType readerType = ReaderType.RFIDLegic;
        private DataTransfer.Classes.Data.Direction direction = Direction.UserSelect;
        private int signalDuration = 3;
        /// <summary>
        /// Subscriber lists behind ReadCodeEvent and ReadEventFail, filled by the explicit event
        /// accessors so sp_DataReceived can test for null and invoke directly.
        /// </summary>
        private ReadHandler _readHandler;
        private ReadFailHandler _readFailHandler;

        /// <summary>
        /// Created by the first Start from port and speed and then reused, so later Port or Speed
        /// changes do not reach an existing port object.
        /// </summary>
        SerialPort serialPort = null;
        /// <summary>
        /// Times the signal pulse: SetSignal sets its interval and starts it, and its Tick ends the
        /// pulse through TimerEnd.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        bool started = false;
        int port;
        DataTransfer.Classes.Global.DefaultReader reason;
        SignalType signal;

        public event ReadHandler ReadCodeEvent { add { _readHandler = (ReadHandler)System.Delegate.Combine(_readHandler, value); } remove { _readHandler = (ReadHandler)System.Delegate.Remove(_readHandler, value); } }
        public event ReadFailHandler ReadEventFail { add { _readFailHandler = (ReadFailHandler)System.Delegate.Combine(_readFailHandler, value); } remove { _readFailHandler = (ReadFailHandler)System.Delegate.Remove(_readFailHandler, value); } }


        #region Properties


        /// <summary>
        /// Rýchlosť komunikácie.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(6)]
        [DisplayName("Rýchlosť portu")]
        [DescriptionAttribute("")]
        public int Speed
        {
            get { return speed; }
            set
            {
                speed = value;
            }
        }


        /// <summary>
        /// Port.
        /// </summary>
        [DescriptionAttribute("")]
        [DisplayName("Komunikačný port")]
        [Category(CategoryReader)]
        [OrderProperty(5)]
        [Browsable(true)]
        public int Port
        {
            get { return port; }
            set
            {
                port = value;
            }
        }


        /// <summary>
        /// Pevný dôvod snímania.
        /// </summary>
        [Category(CategoryReader)]
        [OrderProperty(7)]
        [DisplayName("Funkcia")]
        [DescriptionAttribute("Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na \"nedefinovaná\", zoberie sa funkcia z aktuálne stlačeného tlačidla.")]
        [Browsable(true)]
        public DataTransfer.Classes.Global.DefaultReader Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Pevný smer snímania.
        /// </summary>
        [Category(CategoryReader)]
        [OrderProperty(8)]
        [DisplayName("Predvolený smer pri snímnutí týmto snímačom. Ak je nastavený na \"nedefinovaný\", zoberie sa smer z aktuálne stlačeného tlačidla.")]
        [DescriptionAttribute("")]
        [Browsable(true)]
        public DataTransfer.Classes.Data.Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// RTS Enable.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool RTSEnable
        {
            // Goes straight to serialPort, which exists only after Start has run.
            get { return serialPort.RtsEnable; }
            set { serialPort.RtsEnable = value; }
        }

        /// <summary>
        /// Signál.
        /// </summary>
        [DescriptionAttribute("Využíva sa najmä pri výdajovom jedálenskom terminále, kde sa indikuje ak daný stravník ma pridelené jedlo.")]
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(9)]
        [DisplayName("Signál pri identifikácii")]
        public SignalType Signal
        {
            get { return signal; }
            set { signal = value; }
        }

        /// <summary>
        /// Dĺžka trvania signálu.
        /// </summary>
        [OrderProperty(9)]
        [DisplayName("Dĺžka signálu pri identifikácii (sekundy)")]
        [DescriptionAttribute("Ako dlho má byť daný signál zopnutý.")]
        [Browsable(true)]
        [Category(CategoryReader)]
        public int SignalDuration
        {
            get { return signalDuration; }
            set
            {
                // Zero or negative values are ignored and the previous duration stays; the default
                // is 3 seconds, which SetSignal turns into 3000 ms.
                if (value > 0)
                {
                    signalDuration = value;
                }
            }
        }

        /// <summary>
        /// Trace Source
        /// </summary>
        private static TraceSource traceSource = new TraceSource("MySource");

        /// <summary>
        /// Trace Source
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public static TraceSource TraceSource
        {
            // Static, so one trace source is shared by every LegicReader; assigning replaces it
            // for all instances.
            get { return LegicReader.traceSource; }
            set { LegicReader.traceSource = value; }
        }

        #endregion

          /// <summary>
          /// Port 2 gives "COM2" with no parity and 8 data bits. The name and speed are fixed when
          /// the port object is first created, while the threshold, timeout and NewLine below are
          /// set on every call.
          /// </summary>
          public void Start()
        {
            if (serialPort == null)
            {
                serialPort = new SerialPort("COM" + port.ToString(), speed, Parity.None, 8);
            }
            // Raises DataReceived as soon as one byte is waiting, since the handler itself reads
            // the rest of the frame.
            serialPort.ReceivedBytesThreshold = 1;
            // Each ReadByte in sp_DataReceived waits at most 2000 ms; when time runs out the
            // TimeoutException is caught there and the partial frame is dropped.
            serialPort.ReadTimeout = 2000;
            serialPort.NewLine = (((char)13).ToString());

            // Handlers are attached only while the port is closed, so repeated Start calls on an
            // open port do not subscribe them twice.
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
                // Reads and drops whatever is already in the input buffer before the handlers are
                // attached.
                serialPort.ReadExisting();
                //data sa mozu zacat citat asynchronovo
                serialPort.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
                timer.Tick += new EventHandler(timer_Tick);
            }
        }

		/// <summary>
		/// Event, ktorý spracováva načítanie dát.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			try
			{
				// Runs on every received event, so an error message left by an earlier failed read
				// is removed once new data arrives.
				Manager.MManS.messageCollection.DeleteMessages(ErrorType.OnCodeSubscribe);
				string code = "";
				string codeLine = "";
				int codeLenght = 0;
				while (true)
				{
					// Each byte becomes one char of the same numeric value, so codeLine holds
					// exactly one char per received byte.
					byte bajt = (byte)serialPort.ReadByte();
					codeLine += (char)bajt;

					// The fifth byte (index 4) holds the payload length; the four bytes before it
					// stay only in codeLine.
					if (codeLine.Length == 5)
					{
						codeLenght = codeLine[4];
					}
					else if (codeLine.Length > 5)
					{
						// The frame ends after 5 header bytes, the payload and 2 trailing bytes: a
						// length byte of 8 stops the loop at 15 bytes.
						if (codeLine.Length == codeLenght + 5 + 2)
						{
							break;
						}
					}
				}
				// The payload starts right after the length byte, so a length of 8 takes
				// codeLine[5] to codeLine[12]. A length of 0 leaves code empty, and the code[0]
				// test below then throws into the general catch.
				code = codeLine.Substring(5, codeLenght);
				// A single '#' at each end is removed, so "#AB12#" becomes "AB12" and "AB12" stays
				// as it is; a payload of just "#" becomes empty, and the next test throws into the
				// general catch.
				if (code[0] == '#')
				{
					code = code.Substring(1);
				}
				if (code[code.Length - 1] == '#')
				{
					code = code.Substring(0, code.Length - 1);
				}
				// Lists the codes of the whole frame, header and trailing bytes included, e.g.
				// "(35)(65)" for "#A", not just the extracted code.
				int[] ints = Array.ConvertAll<char, int>(codeLine.ToCharArray(), new Converter<char, int>(Convert.ToInt32));
				string charCodes = "";
				for (int i = 0; i < ints.Length; i++)
				{
					charCodes += "(" + ints[i].ToString() + ")";
				}
				TraceSource.TraceData(TraceEventType.Information, 0, string.Format("Nacitane data z portu {0}, kod: '{1}', hrube prijate data v ASCII: '{2}'", port.ToString(), code, charCodes));
				// Every complete frame is raised as a success; this reader does not check the code
				// length.
				if (_readHandler != null)
				{
					_readHandler(this, new ReadCodeEventArgs { Code = code, Reader = this });
				}

			}
			catch (TimeoutException) { }
			catch (Exception ex)
			{
				// Any other failure, including one thrown by a subscriber's handler, is traced,
				// recorded as an OnCodeSubscribe message and shown, while a timeout is swallowed
				// above without a message.
				TraceSource.TraceData(TraceEventType.Error, 0, ex);
				Manager.MManS.messageCollection.AddMessage(new Message("Pri načítaní kódu zo snímača " + Name +
					" na porte " + port + " nastala neočakávana chyba.", TraceEventType.Error, ErrorType.OnCodeSubscribe, ex));
				Manager.MManS.ShowErrorMessages();
			}
		}

		/// <summary>
		/// Ukončí načítavanie dát.
		/// </summary>
		public void Stop()
        {
            // A new delegate for the same method and instance compares equal, so it removes the
            // one added in Start.
            serialPort.Close();
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(sp_DataReceived);
            timer.Tick -= new EventHandler(timer_Tick);
            // Drops RTS and DTR and stops the timer so a pulse in progress ends with the stop.
            TimerEnd();
        }

        [OrderProperty(1)]
        [DisplayName("Typ snímača")]
        [ReadOnlyAttribute(true)]
        [DescriptionAttribute("Aky typ pripojeného snímača sa používa.")]
        [Browsable(true)]
        [Category(CategoryReader)]
        public string TypeName
        {
            // Read-only grid text from EnumTypeConverter.GetDescription for the current
            // readerType, which defaults to ReaderType.RFIDLegic.
            get { return EnumTypeConverter.GetDescription(readerType); }
        }


        /// <summary>
        /// Určuje či je CodeReceiver aktívny.
        /// </summary>
        [OrderProperty(2)]
        [DisplayName("Aktívny")]
        [DescriptionAttribute("Či sa snímač má používať.")]
        [Browsable(true)]
        [Category(CategoryReader)]
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Určuje či je CodeReceiver aktívny.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool Started
        {
            get { return started; }
            set { started = value; }
        }

        /// <summary>
        /// Názov snímača.
        /// </summary>
        [OrderProperty(4)]
        [DisplayName("Názov snímača")]
        [DescriptionAttribute("")]
        [Browsable(true)]
        [Category(CategoryReader)]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }


        [DescriptionAttribute("")]
        [Browsable(false)]
        [Category(CategoryReader)]
        [OrderProperty(3)]
        [DisplayName("Typ snímača")]
        public ReaderType ReaderType
        {
            get { return readerType; }
            set { readerType = value; }
        }

        public void ControlSettings()
        {
            // Only active readers are checked, so an inactive reader may keep port 0, the default
            // of the port field.
            if (Port <= 0 && Active)
            {
                throw new Exception("Snímač " + name + " na porte " + port + " má nastavený nulový alebo záporný port.");
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            TimerEnd();
        }

        private void TimerEnd()
        {
            // Ends a pulse by dropping both lines, whichever one SetSignal raised.
            serialPort.RtsEnable = false;
            serialPort.DtrEnable = false;
            timer.Stop();
        }

        public void SetSignal()
        {
            // Stopping first restarts a pulse still in progress, so each call gets the full
            // duration.
            timer.Stop();
            // Seconds to milliseconds: a duration of 3 gives 3000.
            timer.Interval = (this.SignalDuration * 1000);
            // With SignalType.None neither line is touched and the timer stays stopped.
            if (Signal != SignalType.None)
            {
                // RTS goes high only for SignalType.RTS and DTR only for SignalType.DTR; the other
                // line is set low.
                serialPort.RtsEnable = (Signal == SignalType.RTS);
                serialPort.DtrEnable = (Signal == SignalType.DTR);
                timer.Start();
            }
        }

        public override string ToString()
        {
            return name;
        }
        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same SerialPort and timer objects and starts with
            // the same subscribers, while port, speed and the other value fields are copied.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
