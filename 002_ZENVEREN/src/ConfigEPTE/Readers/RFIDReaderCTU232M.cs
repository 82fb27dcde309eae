/*
 * Reads card frames from a serial reader that ends each frame with a zero byte, and reports them
 * to subscribers. Five bytes of each valid frame become a 10-digit hex code, which is prefixed
 * with "00" and raised through ReadCodeEvent; any other frame goes to ReadEventFail. Start opens
 * the port and hooks DataReceived. Repeats of the same raw frame within one second are dropped
 * using LastReadedCard and LastReadedCardTime. SetSignal raises RTS or DTR for SignalDuration
 * seconds, and a Windows Forms timer clears them through TimerEnd.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;


using ZENVEREN.Classes.Manager;
using System.Diagnostics;
using Tools.ComponentModel.Design;
using System.ComponentModel;
using ZENVEREN.ConfigEPTE.Messages;

using DataTransfer.Classes.Global;
using DataTransfer.Classes.Data;

namespace ZENVEREN.ConfigEPTE.Readers
{
    public class RFIDReaderCTU232M : BaseReader, IReader, ICloneable
    {
        #region + Constants +
        private const string CategoryReader = "1. Snímač"; 
        #endregion

        #region + Fields +
        /// <summary>
        /// Defaults for a newly added reader: active, 9600 baud, port 0 (which ControlSettings
        /// rejects while the reader is active) and a 3-second signal.
        /// </summary>
        private bool active = true, started;
        private string name = "Snímač";
        private int speed = 9600, port;
        private ReaderType readerType = ReaderType.RFIDCTU232M;
        private DataTransfer.Classes.Global.DefaultReader reason;
        private Direction direction = Direction.UserSelect;
        private SignalType signal;
        private int signalDuration = 3;

        /// <summary>
        /// Times the RTS/DTR signal raised by SetSignal; Start attaches its Tick handler and Stop
        /// detaches it.
        /// </summary>
        [Browsable(false),
        XmlIgnore()]
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public event ReadHandler ReadCodeEvent;
        public event ReadFailHandler ReadEventFail;
        /// <summary>
        /// Raw text and time of the last accepted frame, used to drop the same card read again
        /// within one second. The time starts at its default minimum, so the first frame always
        /// passes.
        /// </summary>
        private string lastReadedCard="";
        private DateTime lastReadedCardTime;
        #endregion

        #region + Constructors +
       
        #endregion

        #region + Properties +

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Typ snímača"),
        Description("Aky typ pripojeného snímača sa používa."),
        OrderProperty(1),
        ReadOnly(true)]
        public string TypeName
        {
            get { return EnumTypeConverter.GetDescription(readerType); }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Aktívny"),
        Description("Či sa snímač má používať."),
        OrderProperty(2)]
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        [XmlIgnore(),
        Browsable(false)]
        public bool Started
        {
            get { return started; }
            set { started = value; }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Názov snímača"),
        Description(""),
        OrderProperty(4)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Rýchlosť portu"),
        Description(""),
        OrderProperty(6)]
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Komunikačný port"),
        Description(""),
        OrderProperty(5)]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        
        [Browsable(false),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Typ snímača"),
        Description(""),
        OrderProperty(3)]
        public ReaderType ReaderType
        {
            get { return readerType; }
            set { readerType = value; }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Funkcia"),
        Description("Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na \"nedefinovaná\", zoberie sa funkcia z aktuálne stlačeného tlačidla."),
        OrderProperty(7)]
        public DataTransfer.Classes.Global.DefaultReader Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Predvolený smer pri snímnutí týmto snímačom. Ak je nastavený na \"nedefinovaný\", zoberie sa smer z aktuálne stlačeného tlačidla."),
        Description(""),
        OrderProperty(8)]
        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }   

        [Browsable(true),
        Category(RFIDReaderCTU232M.CategoryReader),
        DisplayName("Signál pri identifikácii"),
        Description("Využíva sa najmä pri výdajovom jedálenskom terminále, kde sa indikuje ak daný stravník ma pridelené jedlo."),
        OrderProperty(9)]
        public SignalType Signal
        {
            get { return signal; }
            set
            {
                signal = value;
            }
        }

        [Browsable(true),
      Category(RFIDReaderCTU232M.CategoryReader),
      DisplayName("Dĺžka signálu pri identifikácii (sekundy)"),
      Description("Ako dlho má byť daný signál zopnutý."),
      OrderProperty(9)]
        public int SignalDuration
        {
            get { return signalDuration; }
            set
            {
                // Non-positive values are ignored and the previous duration is kept, so
                // SetSignal's interval stays above zero.
                if (value > 0)
                {
                    signalDuration = value;
                }
            }
        }

        /// <summary>
        /// Reads and writes the live port directly, so it works only after Start has created the
        /// port; it is excluded from XML.
        /// </summary>
        [Browsable(false),
        XmlIgnore()]
        public bool RTSEnable { get => serialPort.RtsEnable; set => serialPort.RtsEnable = value; }

        #endregion

        #region + Trace +
        /// <summary>
        /// Shared by every RFIDReaderCTU232M instance. It uses the same configuration name,
        /// MySource, as RFIDReader's source, so it picks up the same configured listeners.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("MySource");

        [Browsable(false),
        XmlIgnore()]
        public static TraceSource TraceSource
        {
            get { return RFIDReaderCTU232M.traceSource; }
            set { RFIDReaderCTU232M.traceSource = value; }
        }

        /// <summary>
        /// Excluded from XML because these two properties hold runtime duplicate-read state, not
        /// settings.
        /// </summary>
        [Browsable(false),
        XmlIgnore()]
        public string LastReadedCard
        {
            get { return lastReadedCard; }
            set { lastReadedCard = value; }
        }

        [Browsable(false),
        XmlIgnore()]
        public DateTime LastReadedCardTime
        {
            get { return lastReadedCardTime; }
            set { lastReadedCardTime = value; }
        }
        #endregion

        private SerialPort serialPort;

        #region +  Public methods + 

        #region +  ICloneable Members +
        /// <summary>
        /// Shallow copy: the clone shares the serial port, the timer and the current event
        /// subscribers with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region +  IReader Members +
        /// <summary>
        /// The port is created on the first call and then reused. Handlers are attached only when
        /// the port was closed, so repeated Start calls do not subscribe twice. ReadExisting first
        /// discards bytes received before the handler existed.
        /// </summary>
        public void Start()
        {
            if (serialPort == null)
            {
                serialPort = new SerialPort("COM" + Port.ToString(), speed, System.IO.Ports.Parity.None, 8);
            }
            // ReadLine reads up to a zero byte and returns the text before it.
            serialPort.NewLine = "\0";
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
                serialPort.ReadExisting();
                serialPort.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
                timer.Tick += new EventHandler(timer_Tick);
            }
        }

        /// <summary>
        /// Runs on the serial port's worker thread. Any exception is traced, stored as an
        /// OnCodeSubscribe message and shown. This includes a ReadLine that finds no terminator
        /// within the 2000 ms timeout and an exception thrown by a subscriber.
        /// </summary>
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                Manager.MManS.messageCollection.DeleteMessages(ErrorType.OnCodeSubscribe);

                serialPort.ReadTimeout = 2000;
                // Code page 1250 decodes the line here and is used again below to turn it back
                // into bytes for the frame check.
                serialPort.Encoding = Encoding.GetEncoding(1250);
                string readedValue = serialPort.ReadLine();
                // Anything left after the terminator is discarded, so one event handles one frame.
                serialPort.DiscardInBuffer();

                // The raw line is compared, not the decoded code, so the same frame arriving again
                // within one second is ignored silently. The remembered frame is updated before
                // validation, so an invalid frame also starts a new one-second window.
                if (readedValue == this.lastReadedCard && (DateTime.Now - this.lastReadedCardTime) <= TimeSpan.FromSeconds(1))
                {
                    return;
                }
                else
                {
                    this.lastReadedCard = readedValue;
                    this.lastReadedCardTime = DateTime.Now;
                }


                // The trace lists the byte values; for example, bytes 10 and 255 give "(10)(255)".
                Byte[] bytes = serialPort.Encoding.GetBytes(readedValue);
                String result = "";
                for (int i = 0; i < bytes.Length; i++)
                {
                    result += "(" + bytes[i].ToString() + ")";
                }

                RFIDReaderCTU232M.TraceSource.TraceData(TraceEventType.Information, 0, "Nacitane data z portu " + this.port.ToString(), readedValue, result, " Nazov snimaca: " + this.Name);
                // The line is cleared, so a frame that fails the check below leaves an empty code,
                // which then fails the length test.
                readedValue = "";
                string hexByte = "";
                // A usable frame is 11 bytes long with the value 11 in its second byte. Bytes 3 to
                // 7 each become two hex digits, zero-padded; for example, 0x0A gives "0a". Five
                // bytes make 10 characters.
                if (bytes.Length == 11 && bytes[1] == 0b1011)
                {
                    for (int i = 3; i < 8; i++)
                    {
                        hexByte = Convert.ToString(bytes[i], 16);
                        if (hexByte.Length == 1)
                            hexByte = "0" + hexByte;
                        readedValue += hexByte;
                    }
                }

                // For example, "0a" becomes "0A".
                readedValue = readedValue.ToUpper();


                // Without ReadCodeEvent subscribers nothing is raised after the trace.
                if (ReadCodeEvent != null)
                {
                    // Only the 10-character result of a matching frame passes, and "00" in front
                    // makes it 12 characters; for example, "0A1B2C3D4E" gives "000A1B2C3D4E".
                    if (readedValue.Length == 10)
                    {
                        readedValue = "00" + readedValue;
                        ReadCodeEvent(this, new ReadCodeEventArgs() { Code = readedValue, Reader = this });
                    }
                    else
                    {
                        this.ReadEventFail(this, new ReadCodeFailEventArgs() { Code = readedValue, Reader = this, Exception = new Exception("Zle načítaná karta. Skúste znovu.") });
                    }
                }
            }
            catch (Exception ex)
            {
                RFIDReaderCTU232M.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri načítaní kódu zo snímača " + this.Name + " na porte " + this.port.ToString() + " nastala neočakávana chyba.", TraceEventType.Error, ErrorType.OnCodeSubscribe, ex));
                Manager.MManS.ShowErrorMessages();
            }

        }

        /// <summary>
        /// Needs the port created by Start; detaches both handlers and clears any signal still
        /// raised.
        /// </summary>
        public void Stop()
        {
            serialPort.Close();
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(sp_DataReceived);
            timer.Tick -= new EventHandler(timer_Tick);
            TimerEnd();
        }

        #endregion

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Rejects only an active reader with port 0 or below; inactive readers pass.
        /// </summary>
        public void ControlSettings()
        {
            if (this.Port <= 0 && Active)
                throw new Exception("Snímač " + this.name + " na porte " + this.port + " má nastavený nulový alebo záporný port.");
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.TimerEnd();
        }

        /// <summary>
        /// Clears both lines and stops the timer, ending whichever signal SetSignal raised.
        /// </summary>
        private void TimerEnd()
        {
            serialPort.RtsEnable = false;
            serialPort.DtrEnable = false;
            timer.Stop();
        }

        /// <summary>
        /// Stopping first restarts the signal window on every identification. The interval is
        /// seconds times 1000; for example, 3 gives 3000 ms. Only the line named by Signal is
        /// raised, and with None the timer stays stopped.
        /// </summary>
        public void SetSignal()
        {
            timer.Stop();
            timer.Interval = this.SignalDuration * 1000;
            if (this.Signal != SignalType.None)
            {
                serialPort.RtsEnable = this.Signal == SignalType.RTS;
                serialPort.DtrEnable = this.Signal == SignalType.DTR;
                timer.Start();
            }
        }

        #endregion
    }
}
