#region Using

using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using DataTransfer.Classes.Global;
using System.Net;
using System.Net.Sockets;
using System.IO.Ports;

using Tools.ComponentModel.Design;
using Tools.Security.Cryptography;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

#endregion

namespace Comm
{
    /// <summary>
    /// Predstavuje komunikačný protokol medzi PC a dochádzkovým čipovým terminálom.
    /// </summary>
    public class EECP
    {
        #region Variables

#if DEBUG
        /// <summary>
        /// Read timeout per reciev one byte in miliseconds
        /// </summary>
        private int readTimeout = 5000;
#else
        private int readTimeout = 5000;
#endif

        public const int TpcIpPort = 21209;
        /// <summary>
        /// IP adresa dátového terminálu
        /// </summary>
        private string deviceIpAddress = "0.0.0.0";

        public string DeviceIpAddress
        {
            get
            {
                return deviceIpAddress;
            }
            set
            {
                deviceIpAddress = value;
            }
        }


        /// <summary>
        /// Delimiter between commands
        /// </summary>
        private const char Delimiter = '\r';

        /// <summary>
        /// Port of serial port
        /// </summary>
        private SerialPort port;

        /// <summary>
        /// Communication type
        /// </summary>
        private CommunicationType communicationType;

        /// <summary>
        /// Soc client
        /// </summary>
        private Socket socClient;

        /// <summary>
        /// Verzia komunikačnejho protokolu. 
        /// </summary>
        private EECPVersion version;
        /// <summary>
        /// Liecencia terminálu. 
        /// </summary>
        private Licence licence;
        /// <summary>
        /// Nastavenie pripojenia na dátový terminál.
        /// </summary>
        private IPEndPoint remoteEndPoint;


        /// <summary>
        /// maximálny pocet opätovných pokusv na pripojenie k zariadeniu.
        /// </summary>
        private int tryToConnectNo = 5;

        public int TryToConnectNo
        {
            get
            {
                return tryToConnectNo;
            }
            set
            {
                tryToConnectNo = value;
            }
        }

        /// <summary>
        /// cas, na ktory sa pri opakovanom pokuse o pripojenie caka.
        /// </summary>
        private int sleepBetweenConnect = 60 * 1000;
        public int SleepBetweenConnect
        {
            get
            {
                return sleepBetweenConnect;
            }
            set
            {
                sleepBetweenConnect = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Konštruktor triedy pre komunikačný protokol cez sériový port.
        /// </summary>
        /// <param name="portNo">Sériový port terminálu, na ktorom je terminál pripojený</param>
        /// <param name="baudRate">Prenosová rýchlosť</param>
        public EECP(int portNo, int baudRate)
        {
            communicationType = CommunicationType.SerialPort;
            port = new SerialPort("COM" + portNo, baudRate, Parity.None, 8, StopBits.One);
            port.ReadTimeout = readTimeout;
            port.NewLine = Delimiter.ToString();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public EECP(int tpcIpPort, string deviceIpAddress, int timeOut)
        {
            this.deviceIpAddress = deviceIpAddress;
            communicationType = CommunicationType.TcpIp;
            SetTcpIpSettings(tpcIpPort, deviceIpAddress);
            socClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socClient.ReceiveTimeout = timeOut;
        }
        #endregion

        #region Properties

        /// <summary>
        /// To indicate connection.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (this.communicationType == CommunicationType.SerialPort)
                {
                    if (port == null)
                        return false;
                    else
                        return port.IsOpen;
                }
                else if (this.communicationType == CommunicationType.TcpIp)
                {
                    if (socClient == null)
                        return false;
                    else
                        return socClient.Connected;
                }

                return false;
            }
        }

        /// <summary>
        /// Get version of protocol
        /// </summary>
        public EECPVersion Version
        {
            get
            {
                return version;
            }
        }

        public Licence Licence
        {
            get
            {
                return licence;
            }
        }

        /// <summary>
        /// Get required version of protocol (1.6)
        /// </summary>
        public EECPVersion VersionRequired
        {
            get
            {
                return EECPVersion.V1_6;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Write data to port + delimiter.
        /// </summary>
        /// <param name="data"></param>
        private void WriteData(string data)
        {
            try
            {
                if (this.communicationType == CommunicationType.SerialPort)
                {
                    if (!port.IsOpen)
                        port.Open();

                    port.Write(data);
                    port.Write(Delimiter.ToString());
                }
                else if (this.communicationType == CommunicationType.TcpIp)
                {
                    if (!socClient.Connected)
                    {
                        System.Net.NetworkInformation.Ping ping = new Ping();
                        PingReply replyPing = ping.Send(this.deviceIpAddress);
                        int i = 0;
                        while (true)
                        {
                            i++;
                            try
                            {
                                socClient.Connect(remoteEndPoint);
                                // connect successful
                                break;
                            }
                            catch (SocketException exc)
                            {
                                if (exc.SocketErrorCode == SocketError.ConnectionRefused && exc.ErrorCode == 10061 &&
                                    replyPing.Status == IPStatus.Success && i <= this.TryToConnectNo)
                                {
                                    GlobalDataTransfer.HandleMessage("Ping na zariadenie pracuje, avsak pripojenie nie je mozne. Cakam...", TraceEventType.Information);
                                    System.Threading.Thread.Sleep(this.SleepBetweenConnect);
                                    continue;
                                }
                                else
                                {
                                    throw new Exception("Nepodarilo sa pripojiť na zariadenie (zariadenie: " + remoteEndPoint.Address.ToString() +
                                       ", port: " + remoteEndPoint.Port.ToString() + ").", exc);
                                }
                            }
                        }
                    }
                    Byte[] sendBytes = Encoding.ASCII.GetBytes(data + Delimiter.ToString());
                    socClient.Send(sendBytes);
                }
            }
            catch (SocketException exc)
            {
                throw new Exception("Nepodarilo sa pripojiť na zariadenie (zariadenie: " + remoteEndPoint.Address.ToString() + 
                    ", port: " + remoteEndPoint.Port.ToString() + ").", exc);
            }
        }

        /// <summary>
        /// Read response from data terminal (true or false)
        /// </summary>
        /// <returns></returns>
        private bool ReadBoolAnswer()
        {
            if (this.communicationType == CommunicationType.SerialPort)
            {
                string s = port.ReadLine();
                if (s == '1'.ToString())
                    return true;
                else
                    return false;
            }
            else if (this.communicationType == CommunicationType.TcpIp)
            {
                byte[] data = new byte[2];
                socClient.Receive(data);
                if (data[1] != Delimiter)
                    throw new Exception("Nebol prijatý správny delimiter. Prijaté dva bajty:" + data[0] +
                        " a " + data[1] + ".");
                if (data[0] == 49)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Read response from data terminal (string + delimiter)
        /// </summary>
        /// <returns></returns>
        private string ReadLineAnswer()
        {
            if (this.communicationType == CommunicationType.SerialPort)
            {
                return port.ReadLine();
            }
            else if (this.communicationType == CommunicationType.TcpIp)
            {
                string response = "";
                while (true)
                {
                    byte[] b = new byte[1];
                    if (socClient.Receive(b) == 0)
                        throw new Exception("Zariadenie ukončilo spojenie pred prijatím delimitera.");
                    if (b[0] == Delimiter)
                        break;

                    response += Convert.ToString((char)b[0]);
                }
                return response;
            }
            return null;
        }
         

        /// <summary>
        /// Open port.
        /// </summary>
        public void PortOpen()
        {
            try
            {
                if (this.communicationType == CommunicationType.SerialPort)
                    port.Open();
                else if (this.communicationType == CommunicationType.TcpIp)
                {
                    socClient.Connect(remoteEndPoint);
                }
            }
            catch(SocketException exc)
            {
                throw new Exception("Nepodarilo sa pripojiť na zariadenie (zariadenie: " +
                    remoteEndPoint.Address.ToString() + ", port: " + remoteEndPoint.Port.ToString() + ").", exc);
            }
        }

        /// <summary>
        /// Close port.
        /// </summary>
        public void PortClose()
        {
            if (this.communicationType == CommunicationType.SerialPort)
                port.Close();
        }

        public void PortDisconnect()
        {
            if (this.communicationType == CommunicationType.TcpIp)
            {
                socClient.Shutdown(SocketShutdown.Both);
            }
        }

        public void SetTcpIpSettings(int tpcIpPort, string deviceIpAddress)
        {
            UInt16 port = Convert.ToUInt16(tpcIpPort.ToString(), 10);
            IPAddress address = IPAddress.Parse(deviceIpAddress);
            remoteEndPoint = new IPEndPoint(address, port);
        }
        #endregion

        #region Events

        public delegate bool ReceiveRecordFromDevice(string rec, DateTime time);
        public event ReceiveRecordFromDevice ReceiveRecord;
        #endregion

        #region Communication

        public bool SetDateTime(DateTime dateTime)
        {
            try
            {
                WriteData("SetDate " + dateTime.ToString("yyyyMMdd"));
                bool success = ReadBoolAnswer();

                if (success)
                {
                    WriteData("SetTime " + dateTime.ToString("HHmmss"));
                    return ReadBoolAnswer();
                }

                throw new Exception("Na termináli Cipherlab 5100 sa nepodarilo nastaviť čas.");
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Restart device.
        /// </summary>
        public bool Restart()
        {
            try
            {
                WriteData("Restart");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Login to device.
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool Login(string password)
        {
            try
            {
                if (this.communicationType == CommunicationType.SerialPort)
                {
                    if (!port.IsOpen)
                        this.PortOpen();

                    // Vycištovanie bufferu v prípade, že si sériový port
                    // myslel poslané väčšie množstvo dát.
                    port.DiscardInBuffer();
                }

                WriteData("Login " + password);
                bool login = ReadBoolAnswer();

                if (login)
                {
                    string val = GetVersionProtokol(false);
                    int version = 0;
                    if (!int.TryParse(val, out version))
                        throw new Exception("Nesprávna verzia komunikačného protokolu '" + val + "'. Požadovaná verzia komunikačného protokolu: '" +
                            VersionRequired + "'.");

                    this.version = (EECPVersion)version;


                    if (this.version == EECPVersion.V1_1)
                    {
                        this.Logout();
                        throw new Exception("Zariadenie nepodporuje komunikačný protokol v1.1, so zariadením nie je možné komunikovať.");
                    }
                    else if (this.version < EECPVersion.V1_3 || this.version > this.VersionRequired)
                    {
                        this.Logout();
                        throw new Exception("Nesprávna verzia komunikačného protokolu '" + (int)this.version + "'. Požadovaná verzia komunikačného protokolu: '" +
                            VersionRequired.GetDescription() +"' a nizsia." );
                    }

                    int licence = 0;
                    string licResponse = this.GetLicence(false);
                    if(int.TryParse(licResponse, out licence))
                        this.licence = (Licence)licence;
                    
                    return true;
                }
                else
                    return false;
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Logout from device.
        /// </summary>
        /// <returns></returns>
        public bool Logout()
        {
            try
            {
                WriteData("Logout");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Communication test.
        /// </summary>
        /// <returns></returns>
        public bool CommunicationTest(bool closePort)
        {
            Login("Test");
            
            if (closePort)
            {
                if (this.communicationType == CommunicationType.TcpIp)
                    socClient.Close();
                else
                    this.PortClose();
             }            
            return true;
        }

        /// <summary>
        /// Get count of records.
        /// </summary>
        /// <returns></returns>
        public int GetRecordsCount(int companyId)
        {
            int result;
            try
            {
                WriteData(string.Format("GetRecordsCount{0}", Version > EECPVersion.V1_3 ? " " + GetCompanyId(companyId, licence) : ""));
                result = int.Parse(ReadLineAnswer());
            }
            finally
            {
                PortClose();
            }
            return result;
        }

        /// <summary>
        /// Get Count of all records in database.
        /// </summary>
        /// <returns></returns>
        public int GetAllRecordsCount()
        {
            try
            {
                WriteData(string.Format(Version > EECPVersion.V1_3 ? "GetAllRecordsCount" : "GetRecordsCount"));
                return int.Parse(ReadLineAnswer());
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Get version of communication protocol.
        /// </summary>
        /// <param name="close">To indicate, if close device</param>
        /// <returns></returns>
        public string GetVersionProtokol(bool close)
        {
            try
            {
                WriteData("GetVersion 2");
                return ReadLineAnswer();
            }
            finally
            {
                if (close)
                    PortClose();
            }
        }

        /// <summary>
        /// Get licence of device.
        /// </summary>
        /// <param name="close">To indicate, if close device</param>
        /// <returns></returns>
        public string GetLicence(bool close)
        {
            try
            {
                WriteData("GetLicence");
                return ReadLineAnswer();
            }
            finally
            {
                if (close)
                    PortClose();
            }
        }

        /// <summary>
        /// Get one recrod.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Record GetRecord(int index, DateTime time, int companyId)
        {
            try
            {
                WriteData(string.Format("GetRecord {0}{1}", Version > EECPVersion.V1_3 ? GetCompanyId(companyId, licence).ToString() : "", index));
                string stringRecord = ReadLineAnswer();

                if (stringRecord != null && stringRecord.Trim() == "0")
                    return null;

                // save backup
                if (ReceiveRecord != null && !ReceiveRecord(stringRecord, time))
                    throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");

                return Record.ConvertStringToRecord(stringRecord, version);
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete records.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool DeleteRecords(int count, int companyId)
        {
            try
            {
                WriteData(string.Format("DeleteRecords {0}{1}", Version > EECPVersion.V1_3 ? GetCompanyId(companyId, licence).ToString() : "", count));

                string answer;
                do
                {
                    answer = ReadLineAnswer();
                    if (string.IsNullOrEmpty(answer))
                        throw new Exception("Preručené vymazávanie kariet konkrétnej spoločnosti. Zariadenie odpovedalo prázdnou odpoveďou.");
                }
                // if callback delete message (company deleting), continue...
                while (answer.IndexOf('R') >= 0);    
                    
                if (answer.Trim() == '1'.ToString())    
                    return true;
                else
                    return false;
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete all records.
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllRecords()
        {
            try
            {
                WriteData("DeleteAllRecords");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete one card.
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public bool DeleteCard(string card)
        {
            try
            {
                WriteData("DeleteCard " + card);
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete all cards.
        /// </summary>
        /// <returns></returns>
        public bool DeleteCards(int companyId)
        {
            if (this.Licence != Licence.Extended)
                return this.DeleteAllCards();

            try
            {
                WriteData(string.Format("{1}{0}", Version > EECPVersion.V1_3 ? " " + GetCompanyId(companyId, licence): "", 
                    Version > EECPVersion.V1_3 ? "DeleteCards" : "DeleteAllCards"));

                string answer;
                do
                {
                    answer = ReadLineAnswer();

                    // Terminal should send some answer (callback or 1 - success).
                    if (string.IsNullOrEmpty(answer))
                        throw new Exception("Prerušené vymazávanie kariet konkrétnej spoločnosti. Zariadenie odpovedalo prázdnou odpoveďou.");
                }
                // If callback delete message was sended, continue...
                while (answer.IndexOf('R') >= 0);  

                if (answer.Trim() == '1'.ToString())    // success
                    return true;
                else
                    return false;
            }
            finally
            {
                PortClose();
                
            }
        }

        public bool DeleteAllCards()
        {
            try
            {
                WriteData("DeleteAllCards");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        public bool AddCard(List<Card> cards, int cardsCompanyId)
        {
            try
            {
                if (!DeleteCards(cardsCompanyId))
                    throw new Exception("Pri exportovaní kariet sa nepodarilo vymazať pôvodné karty v terminále.");

                bool result = true;
                foreach (Card card in cards)
                    if (!AddCard(card, false))
                        result = false;

                return result;
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Add card.
        /// </summary>
        /// <param name="card"></param>
        /// <param name="closePort"></param>
        /// <returns></returns>
        private bool AddCard(Card card, bool closePort)
        {
            try
            {
                if (card.SaldoType != SaldoType.NonActive && this.Licence == Licence.Basic)
                    throw new Exception("Operáciu nie je možné vykonať. Terminál so základnou licenciou nepodporuje zobrazenie salda zamestnancov. Vypnite zobrazovanie salda v nastaveniach DataReader-u.");

                if (card.Relay > 0 && this.Licence == Licence.Basic)
                    throw new Exception("Operáciu nie je možné vykonať. Terminál so základnou licenciou nepodporuje otváranie . Vypnite zobrazovanie salda v nastaveniach DataReader-u.");

                WriteData("AddCard " + card.GetString(version));
                return ReadBoolAnswer();
            }
            finally
            {
                if (closePort)
                    PortClose();
            }
        }

        public bool AddCalendars(List<Calendar> calendars)
        {
            try
            {
                bool result = true;
                foreach (Calendar calendar in calendars)
                    if (!AddCalendar(calendar, false))
                        result = false;

                return result;
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Add calendar.
        /// </summary>
        /// <param name="calendar"></param>
        /// <param name="closePort"></param>
        /// <returns></returns>
        private bool AddCalendar(Calendar calendar, bool closePort)
        {
            try
            {
                WriteData("AddCalendar " + calendar.GetString(version));
                return ReadBoolAnswer();
            }
            finally
            {
                if (closePort)
                    PortClose();
            }
        }

        /// <summary>
        /// Delete calendar.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DeleteCalendar(int id, CalendarAcces acces)
        {
            try
            {
                MessageBox.Show("Urobit konverziu z INT na char");
                WriteData("DeleteCalendar " + id.ToString() + acces.ToString());
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete all Calendars
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllCalendars()
        {
            try
            {
                WriteData("DeleteAllCalendars");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Add config.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool AddConfig(string key, string value)
        {
            try
            {
                WriteData("AddConfig " + key + "=" + value);
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Add config.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool AddConfig(string text)
        {
            try
            {
                WriteData("AddConfig " + text);
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Delete config.
        /// </summary>
        /// <returns></returns>
        public bool DeleteConfig()
        {
            try
            {
                WriteData("DeleteConfig");
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Open or close virtual relay.
        /// </summary>
        /// <param name="automaticRelayInt"></param>
        /// <returns></returns>
        public bool OpenVirtualRelay(int automaticRelayInt)
        {
            try
            {
                var relaysHex = CheckPointSecurity.ConvertToHexString(automaticRelayInt);
                WriteData("SetRelay " + relaysHex[1].ToString());
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        /// <summary>
        /// Init database.
        /// </summary>
        /// <returns></returns>
        public bool InitDatabase(string database)
        {
            try
            {
               
                WriteData("Init " + database);
                return ReadBoolAnswer();
            }
            finally
            {
                PortClose();
            }
        }

        #endregion

        /// <summary>
        /// Convert companyId number to char.
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        internal static char GetCompanyId(int companyId, Licence licence)
        {
            if(companyId != 0 && licence == Licence.Basic)
                throw new Exception("Operáciu nie je možné vykonať. Terminál so základnou licenciou nepodporuje viacej firiem. Identifikačné číslo firmy musí byť 0.");

            if (companyId < 0 || companyId > 200)
                throw new Exception(string.Format("Identifikačné číslo ({0}) spoločnosti je mimo rozsah. Povolený rozsah je 0-200", companyId));

            return (char)(companyId + '0');
        }

        /// <summary>
        /// Convert companyId char to number.
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        internal static int GetCompanyId(char companyId, Licence licence)
        {
            if(companyId != '0' && licence == Licence.Basic)
                throw new Exception("Operáciu nie je možné vykonať. Terminál so základnou licenciou nepodporuje viacej firiem. Identifikačné číslo firmy musí byť 0.");

            int id = companyId - '0';
            if (id != 0 && licence == Licence.Basic)
                throw new Exception("Operáciu nie je možné vykonať. Terminál so základnou licenciou nepodporuje viacej firiem. Identifikačné číslo firmy musí byť 0.");

            return id;
        }
    }
}
