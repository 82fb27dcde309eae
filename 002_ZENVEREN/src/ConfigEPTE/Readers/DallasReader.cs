/*
 * Reads card codes from a serial port, passes them to subscribers, and can pulse the RTS or DTR
 * line as a signal after a read. Start creates and opens the SerialPort and hooks sp_DataReceived
 * and timer_Tick. Each received line is traced. A 10-character code is padded to 12 and raised
 * through ReadCodeEvent, and any other length goes to ReadEventFail. SetSignal raises the chosen
 * line and starts the timer, whose tick drops both lines through TimerEnd, and Stop closes the
 * port and unhooks both handlers. serialPort exists only after Start, so Start must run before
 * Stop, SetSignal or RTSEnable.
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
    /// Snímač, ktorý využíva čítačku čipových kariet Dallas.
    /// </summary>
    public class DallasReader : BaseReader, IReader, ICloneable
    {
        #region Fields

        private const string CategoryReader = "1. Snímač";
        private bool active = true;
        private string name = "Snímač";
        private int speed = 9600;
        private ReaderType readerType = ReaderType.Dallas;
        private DataTransfer.Classes.Data.Direction direction = Direction.UserSelect;
        private int signalDuration = 3;
        /// <summary>
        /// Subscriber lists behind ReadCodeEvent and ReadEventFail, kept as fields so
        /// sp_DataReceived can test them for null and invoke them directly.
        /// </summary>
        private ReadHandler _readHandler;
        private ReadFailHandler _readFailHandler;
        
        /// <summary>
        /// Created by the first Start from port and speed and reused afterwards, so Port or Speed
        /// changed later do not reach an already created port object.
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

        #endregion

        public event ReadHandler ReadCodeEvent { add { _readHandler = (ReadHandler)System.Delegate.Combine(_readHandler, value); } remove { _readHandler = (ReadHandler)System.Delegate.Remove(_readHandler, value); } }
        public event ReadFailHandler ReadEventFail { add { _readFailHandler = (ReadFailHandler)System.Delegate.Combine(_readFailHandler, value); } remove { _readFailHandler = (ReadFailHandler)System.Delegate.Remove(_readFailHandler, value); } }


        #region Properties

        /// <summary>
        /// CategoryName pripojeného snímača.
        /// </summary>
        [Category(CategoryReader)]
        [DisplayName("Typ snímača")]
        [ReadOnlyAttribute(true)]
        [DescriptionAttribute("Aky typ pripojeného snímača sa používa.")]
        [Browsable(true)]
        [OrderProperty(1)]
        public string TypeName
        {
            // Read-only grid text from EnumTypeConverter.GetDescription for the current
            // readerType, which defaults to ReaderType.Dallas.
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

        /// <summary>
        /// Rýchlost komunikácie.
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
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(5)]
        [DisplayName("Komunikačný port")]
        [DescriptionAttribute("")]
        public int Port
        {
            get { return port; }
            set
            {
                port = value;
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

        /// <summary>
        /// Pevný dôvod snímania.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(7)]
        [DisplayName("Funkcia")]
        [DescriptionAttribute("Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na \"nedefinovaná\", zoberie sa funkcia z aktuálne stlačeného tlačidla.")]
        public DataTransfer.Classes.Global.DefaultReader Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Pevný smer snímania.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(8)]
        [DisplayName("Predvolený smer pri snímnutí týmto snímačom. Ak je nastavený na \"nedefinovaný\", zoberie sa smer z aktuálne stlačeného tlačidla.")]
        [DescriptionAttribute("")]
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
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(9)]
        [DisplayName("Signál pri identifikácii")]
        [DescriptionAttribute("Využíva sa najmä pri výdajovom jedálenskom terminále, kde sa indikuje ak daný stravník ma pridelené jedlo.")]
        public SignalType Signal
        {
            get { return signal; }
            set { signal = value; }
        }

        /// <summary>
        /// Dĺžka trvania signálu.
        /// </summary>
        [Browsable(true)]
        [Category(CategoryReader)]
        [OrderProperty(9)]
        [DisplayName("Dĺžka signálu pri identifikácii (sekundy)")]
        [DescriptionAttribute("Ako dlho má byť daný signál zopnutý.")]
        public int SignalDuration
        {
            get { return signalDuration; }
            set
            {
                // Zero or negative values are ignored and the previous duration stays, so
                // SetSignal never gets a non-positive interval; the default is 3 seconds.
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
            // Static, so one trace source is shared by every DallasReader; assigning replaces it
            // for all instances.
            get { return DallasReader.traceSource; }
            set { DallasReader.traceSource = value; }
        }

        #endregion


        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same SerialPort and timer objects and starts with
            // the same subscribers, while port, speed and the other value fields are copied.
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Začne načítavať data.
        /// </summary>
        public void Start()
        {
            if (serialPort == null)
            {
                // Port number 3 gives the name "COM3"; no parity and 8 data bits, with stop bits
                // left at the SerialPort default.
                serialPort = new SerialPort("COM" + port.ToString(), speed, Parity.None, 8);
            }
            // Carriage return ends each code for ReadLine in sp_DataReceived; the terminator is
            // not part of the returned string.
            serialPort.NewLine = (((char)13).ToString());

            // Handlers are attached only while the port is closed, so calling Start on an already
            // open port does not subscribe them twice.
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
				// is removed as soon as new data arrives.
				Manager.MManS.messageCollection.DeleteMessages(ErrorType.OnCodeSubscribe);
				// Runs on the SerialPort event thread and blocks until a carriage return arrives.
				string code = serialPort.ReadLine();
				// Builds a trace string of character codes, e.g. "AB" becomes "(65)(66)", so
				// non-printable characters show in the log.
				int[] ints = Array.ConvertAll<char, int>(code.ToCharArray(), new Converter<char, int>(Convert.ToInt32));
				string charCodes = "";
				for (int i = 0; i < ints.Length; i++)
				{
					charCodes += "(" + ints[i].ToString() + ")";
				}
				TraceSource.TraceData(TraceEventType.Information, 0, "Nacitane data z portu " + port.ToString(), code, charCodes, " Nazov snimaca: " + Name);
				// Without a ReadCodeEvent subscriber the line is only traced and neither event is
				// raised, even for a wrong length.
				if (_readHandler != null)
				{
					// Only a 10-character line counts as a card: "1234567890" is passed on as
					// "001234567890".
					if (code.Length == 10)
					{
						code = "00" + code;
						_readHandler(this, new ReadCodeEventArgs { Code = code, Reader = this });
					}
					else
					{
						// Any other length, an empty line included, goes to ReadEventFail with a
						// message asking the user to try again.
						_readFailHandler(this, new ReadCodeFailEventArgs { Code = code, Reader = this, Exception = new Exception("Zle načítaná karta. Skúste znovu.") });
					}
				}

			}
			catch (Exception ex)
			{
				// Failures in reading or in a subscriber's handler land here: they are traced,
				// recorded as an OnCodeSubscribe message and shown.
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

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Kontroluje nastavenie.
        /// 
        /// </summary>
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

        /// <summary>
        /// Ends a pulse by dropping both lines, whichever one SetSignal raised.
        /// </summary>
        private void TimerEnd()
        {
            serialPort.RtsEnable = false;
            serialPort.DtrEnable = false;
            timer.Stop();
        }

        /// <summary>
        /// Zadá daný signál pri snímnutí.
        /// </summary>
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
    }
}
