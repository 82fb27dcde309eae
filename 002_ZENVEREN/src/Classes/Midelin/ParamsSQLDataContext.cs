/*
 * Holds the SQL Server connection settings that EatConfig edits in its property grid and
 * serializes to XML, and turns them into a connection string through SqlConnectionStringBuilder.
 * The password is kept inside one PasswordValue as the output of CheckPointSecurity.CryptCode.
 * Password carries that stored form to and from XML. EncryptPassword and the PasswordValue
 * property are XmlIgnore and serve the grid and GetConnectionString. ConnectionString gives the
 * usable string, while ConnectionStringCrypted and ToString give a display copy with the password
 * masked.
 */
using System;
using System.ComponentModel;
using Tools.Security.Cryptography;
using Tools.ComponentModel.Design;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace ZENVEREN.Classes.Midelin
{
    public class ParamsSQLDataContext : ICloneable
    {
        public ParamsSQLDataContext()
        {
            // The field initializer has already built passwordValue before this body runs, so the
            // flag can be cleared here.
            passwordValue.RequireOldPassword = false;
        }

        string dataSource = "";
        [Browsable(true), DisplayName("Server")]
        [Description("Názov SQL servera.")]
        [OrderProperty(10)]
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        string initialCatalog = "";
        [DisplayName("Databáza")]
        [Description("Názov databázy.")]
        [Browsable(true)]
        [OrderProperty(20)]
        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }

        bool integratedSecurity = false;
        [OrderProperty(30)]
        [DisplayName("Ingetrovaná security")]
        [Browsable(true)]
        [Description("Ak používate integrované prihlasovanie sa na SQL server, prihlásite sa pod kontom operačného systému.")]
        public bool IntegratedSecurity
        {
            get { return integratedSecurity; }
            set { integratedSecurity = value; }
        }

        string userId = "";
        [OrderProperty(40)]
        [DisplayName("Užívateľ")]
        [Browsable(true)]
        [Description("Meno úžívateľa.")]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// The stored default is CryptCode("admin"), not the plain text, so every reader of
        /// passwordValue.Password sees the CryptCode form.
        /// </summary>
        PasswordValue passwordValue = new PasswordValue(new PasswordValue.CryptPasswordHandler(CheckPointSecurity.CryptCode), CheckPointSecurity.CryptCode("admin"), false);

        [OrderProperty(50)]
        [Browsable(false)]
        public string Password
        {
            get { return passwordValue.Password; }
            // Takes a value already in stored form and wraps it in a fresh PasswordValue with the
            // same crypt handler.
            set { passwordValue = new PasswordValue(new PasswordValue.CryptPasswordHandler(CheckPointSecurity.CryptCode), value, false); }
        }

        [XmlIgnore]
        [Browsable(false)]
        [OrderProperty(60)]
        [DisplayName("Heslo")]
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [PasswordPropertyText(true)]
        public string EncryptPassword
        {
            // Reverses the stored form with DecryptCode. The setter does the opposite, so a value
            // set here reads back unchanged.
            get { return CheckPointSecurity.DecryptCode(passwordValue.Password); }
            set { passwordValue.Password = CheckPointSecurity.CryptCode(value); }
        }

        /// <summary>
        /// Exposes the shared PasswordValue object to the grid and is not serialized, so the
        /// password reaches XML only through Password.
        /// </summary>
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [Browsable(true)]
        [XmlIgnore]
        [DisplayName("Heslo")]
        [OrderProperty(80)]
        public PasswordValue PasswordValue
        {
            get { return passwordValue; }
            set { passwordValue = value; }
        }

        /// <summary>
        /// A value of 0 or less is never written to the builder (see GetConnectionString), which
        /// leaves the driver default in place.
        /// </summary>
        int connectionTimeout = 10;
        [Browsable(true)]
        [DisplayName("Timeout (s)")]
        [Description("Maximálny čas čakania na pripojenie (v sekundách). Ak nastavíte 0, hodnotu nastaví driver.")]
        [OrderProperty(100)]
        public int ConnectionTimeout
        {
            get { return connectionTimeout; }
            set { connectionTimeout = value; }
        }

        string port = "";
        [OrderProperty(300)]
        [DisplayName("Port")]
        [Description("Číslo portu, cez ktorý sa bude na server pristupovať.")]
        [Browsable(true)]
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        string protocol = "";
        [Browsable(true)]
        [DisplayName("Protokol")]
        [Description("Protokol, ktorý sa použije na prístup k SQL serveru (napr.: tcp,np,lpc).")]
        [OrderProperty(400)]
        public string Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        bool encrypt = false;
        [Browsable(true)]
        [DisplayName("Šifrovať komunikáciu")]
        [Description("Či sa použije SSL šifrovanie pre komunikáciu medzi servorom a klientom.")]
        [OrderProperty(430)]
        public bool Encrypt
        {
            get { return encrypt; }
            set { encrypt = value; }
        }

        bool trustServerCertificate = false;
        [Browsable(true)]
        [DisplayName("Dôveruj certifikátu servera")]
        [Description("Konumikačný kanál bude šifrovať spojenie bez toho, aby overil dôveryhodnosť certifikátu servera.")]
        [OrderProperty(440)]
        public bool TrustServerCertificate
        {
            get { return trustServerCertificate; }
            set { trustServerCertificate = value; }
        }


        [OrderProperty(500)]
        [DisplayName("ConnectionString")]
        [Description("")]
        [XmlIgnore]
        [ReadOnly(true)]
        [Browsable(true)]
        public string ConnectionStringCrypted
        {
            get { return GetConnectionString(false); }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string ConnectionString
        {
            get { return GetConnectionString(true); }
        }

        private string GetConnectionString(bool encryptPassword)
        {
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();

            // Builds "protocol:server, port" and leaves out empty parts. For example, Protocol
            // "tcp", DataSource "srv" and Port "1433" give "tcp:srv, 1433", and an empty Protocol
            // and Port give just "srv".
            connectionString.DataSource = string.Format("{0}{1}{2}", string.IsNullOrEmpty(Protocol) ? "" : Protocol + ":", DataSource, string.IsNullOrEmpty(Port) ? "" : ", " + Port);
            connectionString.InitialCatalog = InitialCatalog;
            connectionString.IntegratedSecurity = IntegratedSecurity;
            if (!IntegratedSecurity)
            {
                connectionString.UserID = UserId;
                // When encryptPassword is true it uses the decrypted password. Otherwise it uses
                // one '*' per character, so an 8-character password shows as "********".
                connectionString.Password = encryptPassword ? EncryptPassword : "".PadLeft(EncryptPassword.Length, '*');
            }
            if (ConnectionTimeout > 0) connectionString.ConnectTimeout = ConnectionTimeout;
            // Both keys are set only when at least one flag is on, so with both off neither
            // appears in the resulting string.
            if (Encrypt || TrustServerCertificate)
            {
                connectionString.Encrypt = Encrypt;
                connectionString.TrustServerCertificate = TrustServerCertificate;
            }
            return connectionString.ToString();
        }

        public override string ToString()
        {
            // Uses the masked form so the grid and any text output never show the real password.
            return GetConnectionString(false);            
        }

        #region ICloneable Members

        public object Clone()
        {
            ParamsSQLDataContext clone = MemberwiseClone() as ParamsSQLDataContext;
            // MemberwiseClone would leave both copies sharing one PasswordValue, so the clone gets
            // its own instance and changing its password leaves the original untouched.
            clone.passwordValue = new PasswordValue();
            clone.passwordValue.RequireOldPassword = passwordValue.RequireOldPassword;
            clone.passwordValue.Password = passwordValue.Password;
            return clone;
        }

        #endregion
    }
}
