/*
 * Drives an RFID card reader on a serial port and reports each scanned code to subscribers. Start
 * opens the port with ETX as the line terminator and hooks DataReceived. Each frame is traced and
 * checked for the expected 15-character shape. A matching frame is cut to its 10-character card
 * part, prefixed with "00" and raised through ReadCodeEvent; any other frame goes to
 * ReadEventFail. SetSignal raises the RTS or DTR line for SignalDuration seconds, and a Windows
 * Forms timer clears it again through TimerEnd. In develop debug mode a second timer polls a text
 * file and feeds its content in as a read code.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;


using ZENVEREN.Classes.Manager;
using ZENVEREN.Classes.Midelin;
using System.Diagnostics;
using Tools.ComponentModel.Design;
using System.IO;
using ZENVEREN.ConfigEPTE.Messages;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Data;

namespace ZENVEREN.ConfigEPTE.Readers
{
    public class RFIDReader : BaseReader, IReader, ICloneable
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
        private ReaderType readerType = ReaderType.RFID;
        private DataTransfer.Classes.Global.DefaultReader reason;
        private Direction direction = Direction.UserSelect;
        private SignalType signal;
        private int signalDuration = 3;

        /// <summary>
        /// Measures how long the RTS/DTR signal stays raised; Start attaches its Tick handler and
        /// Stop detaches it.
        /// </summary>
        [Browsable(false),
        XmlIgnore()]
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Polling timer for the debug test-code file. StartTestFileCycle creates it once, and it
        /// raises Elapsed on a thread-pool thread.
        /// </summary>
        internal System.Timers.Timer testCodeTimer; 
				
		 /// <summary>
		 /// Path of the file polled for test codes; when empty, the default file under the common
		 /// application data folder is used.
		 /// </summary>
		 internal string testCodeFileName;

        public event ReadHandler ReadCodeEvent;
        public event ReadFailHandler ReadEventFail;
        #endregion

        #region + Constructors +
        public RFIDReader()
        {
        }

        /// <summary>
        /// Signal and SignalDuration are not set here and keep their field defaults.
        /// </summary>
        public RFIDReader(bool active, Direction direction, string name, int port, ReaderType readerType,
            DataTransfer.Classes.Global.DefaultReader reason, int speed)
        {
            Active = active;
            Direction = direction;
            Name = name;
            Port = port;
            ReaderType = readerType;
            Reason = reason;
            Speed = speed;
        } 
        #endregion

        #region + Properties +

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
        DisplayName("Typ snímača"),
        Description("Aky typ pripojeného snímača sa používa."),
        OrderProperty(1),
        ReadOnly(true)]
        public string TypeName
        {
            get { return EnumTypeConverter.GetDescription(readerType); }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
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
        Category(RFIDReader.CategoryReader),
        DisplayName("Názov snímača"),
        Description(""),
        OrderProperty(4)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
        DisplayName("Rýchlosť portu"),
        Description(""),
        OrderProperty(6)]
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
        DisplayName("Komunikačný port"),
        Description(""),
        OrderProperty(5)]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        [Browsable(false),
        Category(RFIDReader.CategoryReader),
        DisplayName("Typ snímača"),
        Description(""),
        OrderProperty(3)]
        public ReaderType ReaderType
        {
            get { return readerType; }
            set { readerType = value; }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
        DisplayName("Funkcia"),
        Description("Predvolená funkcia pri snímnutí týmto snímačom. Ak je nastavená na \"nedefinovaná\", zoberie sa funkcia z aktuálne stlačeného tlačidla."),
        OrderProperty(7)]
        public DataTransfer.Classes.Global.DefaultReader Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
        DisplayName("Predvolený smer pri snímnutí týmto snímačom. Ak je nastavený na \"nedefinovaný\", zoberie sa smer z aktuálne stlačeného tlačidla."),
        Description(""),
        OrderProperty(8)]
        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        [Browsable(true),
        Category(RFIDReader.CategoryReader),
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
        Category(RFIDReader.CategoryReader),
        DisplayName("Dĺžka signálu pri identifikácii (sekundy)"),
        Description("Ako dlho má byť daný signál zopnutý."),
        OrderProperty(9)]
        public int SignalDuration
        {
            get { return signalDuration; }
            // Values of zero or below are ignored and the previous duration is kept, so SetSignal
            // never gives the Windows Forms timer a zero interval, which it would reject.
            set
            {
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
        /// One trace source shared by all RFIDReader instances; its listeners and switch are taken
        /// from the application configuration entry named MySource.
        /// </summary>
        private static TraceSource traceSource = new TraceSource("MySource");

        [Browsable(false),
        XmlIgnore()]
        public static TraceSource TraceSource
        {
            get { return RFIDReader.traceSource; }
            set { RFIDReader.traceSource = value; }
        }
        #endregion

        private SerialPort serialPort;

        #region +  Public methods + 

        #region +  ICloneable Members +
        /// <summary>
        /// Shallow copy: the clone gets its own value fields but shares the serial port, both
        /// timers and the current event subscribers with the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region +  IReader Members +
        /// <summary>
        /// The port is created on the first call and then reused, so a later change to Port or
        /// Speed has no effect on it. The handlers are attached only when the port was closed,
        /// which keeps repeated Start calls from subscribing twice. ReadExisting first drops bytes
        /// that arrived before the handler existed.
        /// </summary>
        public void Start()
        {
            // In develop debug mode, file polling runs alongside the real port and uses the
            // default file path.
            if (GlobalMidelin.IsDevelopDebugMode)
                this.StartTestFileCycle("");
            if (serialPort == null)
            {
                serialPort = new SerialPort("COM" + Port.ToString(), speed, System.IO.Ports.Parity.None, 8);
            }
            // ReadLine returns everything up to, but not including, this terminator.
            serialPort.NewLine = "\u0003";// ETX character;
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
                serialPort.ReadExisting();
                serialPort.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
                timer.Tick += new EventHandler(timer_Tick);
            }
        }

        /// <summary>
        /// Runs on the serial port's worker thread for each batch of received bytes. Earlier
        /// OnCodeSubscribe messages are cleared first. Any exception, whether from reading or from
        /// a subscriber, is then traced, stored as a new OnCodeSubscribe message and shown.
        /// </summary>
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            try
            {
                GlobalMidelin.EventStopwatch.AddEvent("RFIDReader subscribe code start");
                Manager.MManS.messageCollection.DeleteMessages(ErrorType.OnCodeSubscribe);
                string readedValue = serialPort.ReadLine();
                // Whatever followed the first ETX in the buffer is thrown away, so one event
                // yields at most one frame.
                serialPort.DiscardInBuffer();
                // The trace lists each character's code, so control characters become visible; for
                // example, "A1" becomes "(65)(49)".
                int[] charCodes = Array.ConvertAll(readedValue.ToCharArray(), Convert.ToInt32);

                string result = "";
                for (int i = 0; i < charCodes.Length; i++)
                {
                    result += "(" + charCodes[i].ToString() + ")";
                }
                RFIDReader.TraceSource.TraceData(TraceEventType.Information, 0, "Nacitane data z portu " + this.port.ToString(), readedValue, result," Nazov snimaca: "+this.Name);
                // Without ReadCodeEvent subscribers the frame is only traced, and neither event is
                // raised.
                if (ReadCodeEvent != null)
                {
                    // A valid frame is 15 characters and starts with STX (code 2). Example: STX +
                    // ten card characters + four trailing characters leaves the ten card
                    // characters after both removals, and adding "00" gives 12 characters.
                    if (readedValue.Length == 15 && readedValue[0] == 2)
                    {
                        if (readedValue[0] == 2)
                            readedValue = readedValue.Remove(0, 1);
                        // Odstranim posledne 4 znaky s CRC
                        readedValue = readedValue.Remove(10, 4);

                        readedValue = "00" + readedValue;
                        ReadCodeEvent(this, new ReadCodeEventArgs() { Code = readedValue, Reader = this });
                    }
                    else
                    {
                        ReadEventFail(this, new ReadCodeFailEventArgs() { Code = readedValue, Reader = this, Exception = new Exception("Zle načítaná karta. Skúste znovu.") });
                    }
                }
            }
            catch (Exception ex)
            {
                RFIDReader.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.MManS.messageCollection.AddMessage(new ZENVEREN.ConfigEPTE.Messages.Message("Pri načítaní kódu zo snímača " + this.Name + " na porte " + this.port.ToString() + " nastala neočakávana chyba.", TraceEventType.Error, ErrorType.OnCodeSubscribe, ex));
                Manager.MManS.ShowErrorMessages();
            }
        }

        /// <summary>
        /// Only the first call creates and starts the 2-second timer; later calls only change the
        /// polled path.
        /// </summary>
        public void StartTestFileCycle(string path)
        {
            testCodeFileName = path;
            if (testCodeTimer == null)
            {
                testCodeTimer = new System.Timers.Timer(2000);
                testCodeTimer.Elapsed += new ElapsedEventHandler(testCodeTimer_Elapsed);
                testCodeTimer.Start();
            }
        }
        /// <summary>
        /// When the file exists, its whole text is read, the file is deleted and the text is raised
        /// as a successful code exactly as written. The frame check and the "00" prefix used for
        /// serial data are not applied. Deleting the file makes each dropped file count only once.
        /// </summary>
        public void testCodeTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (String.IsNullOrEmpty(testCodeFileName))
                testCodeFileName = System.IO.Path.Combine(
                  Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                  string.Format("lorviTo\\Terminal\\subscribecode.txt", DateTime.Now.ToString("yyMMdd")));
            FileInfo codeFile = new FileInfo(this.testCodeFileName);
            if (codeFile.Exists)
            {
                StreamReader codeReader = codeFile.OpenText();
                string code = codeReader.ReadToEnd();
                codeReader.Close();
                codeFile.Delete();
                TestCode(code, true);
            }
        }

        /// <summary>
        /// Raises one event for a simulated code: ok chooses ReadCodeEvent, otherwise
        /// ReadEventFail. Nothing happens when the chosen event has no subscribers.
        /// </summary>
        public void TestCode(string code, bool ok)
        {
            if (ok)
            {
                if (ReadCodeEvent != null)
                    ReadCodeEvent(this, new ReadCodeEventArgs() { Code = code, Reader = this });            
            }
            else
            {
                if (ReadEventFail != null)
                    ReadEventFail(this, new ReadCodeFailEventArgs() { Code = code, Reader = this, Exception = new Exception("Zle načítaná karta. Skúste znovu.") });
            }
        }
       
        /// <summary>
        /// Needs the port created by Start. Removing a newly built delegate works because delegates
        /// compare by target and method. TimerEnd then clears any signal still raised.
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
        /// Rejects only an active reader with port 0 or below; an inactive reader passes whatever
        /// its port is. ConfigReaderCollection.ControlNewValue calls this and shows the thrown
        /// message.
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
        /// Clears both control lines, so whichever line SetSignal raised goes low, and stops the
        /// timer so it does not fire again.
        /// </summary>
        private void TimerEnd()
        {
            serialPort.RtsEnable = false;
            serialPort.DtrEnable = false;
            timer.Stop();
        }

        /// <summary>
        /// Stopping the timer first restarts the signal window on each call, so a new
        /// identification extends the signal instead of being cut short by the old countdown. The
        /// interval is seconds times 1000; for example, 3 gives 3000 ms. Only the line named by
        /// Signal is raised. With None nothing is raised and the timer stays stopped.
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
