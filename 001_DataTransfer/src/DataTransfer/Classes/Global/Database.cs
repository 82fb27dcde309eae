/*
 * Holds SQL Server connection settings edited in a property grid and turns them into a SqlClient
 * connection string. GetConnectionString composes the builder values. ConnectionString carries the
 * real password, while ConnectionStringCrypted masks it with asterisks for display. The password
 * lives in a PasswordValue whose stored form goes through CheckPointSecurity.CryptCode, and
 * EncryptPassword reads it back through DecryptCode. Refresh hides the user and password
 * properties from the grid while integrated security is on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Data.SqlClient;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;
using Tools.Security.Cryptography;
using System.Drawing.Design;

namespace DataTransfer.Classes.Global
{
    [Serializable]
    public class Database : ExpandableObject, IDynamicAttributeManager, System.ICloneable
    {
        private string dataSource = "";
        private string initialCatalog ="";
        private bool integratedSecurity= false;
        private string userId = "";
        /// <summary>
        /// The PasswordValue gets CryptCode as its handler and an initial value that has already
        /// passed through CryptCode.
        /// </summary>
        private PasswordValue passwordValue = 
            new PasswordValue(new PasswordValue.CryptPasswordHandler(CheckPointSecurity.CryptCode), CheckPointSecurity.CryptCode("admin"), false);
        private int connectionTimeout = 30;
        private string port = "";
        private string protocol = "";
        private bool sslEncrypt;
        private bool trustServerCertificate;

        public Database()
        {
            // Lets the password be replaced without entering the old one. Refresh then sets
            // initial grid visibility; since integratedSecurity starts false, the user and
            // password fields start visible.
            passwordValue.RequireOldPassword = false;
            Refresh();
        }


        [OrderProperty(10)]
        [Browsable(true)]
        [DisplayName("Server")]
        [Description("Názov SQL servera.")]
        public string DataSource
        {
            set { this.dataSource = value; }
            get { return this.dataSource; }
        }

        [DisplayName("Databáza")]
        [Browsable(true)]
        [OrderProperty(20)]
        [Description("Názov databázy.")]
        public string InitialCatalog
        {
            set { this.initialCatalog = value; }
            get { return this.initialCatalog; }
        }

        [Browsable(true)]
        [OrderProperty(30)]
        [DisplayName("Ingetrovaná security")]
        [Description("Ak používate integrované prihlasovanie sa na SQL server, prihlásite sa pod kontom operačného systému.")]
        public bool IntegratedSecurity
        {
            // Grid visibility of the credential properties changes only when Refresh runs, and
            // this setter does not call it.
            set 
            { 
                this.integratedSecurity = value;
            }
            get { return this.integratedSecurity; }
        }

        [Description("Meno úžívateľa.")]
        [Browsable(true)]
        [DisplayName("Užívateľ")]
        [OrderProperty(40)]
        public string UserId
        {
            set { this.userId = value; }
            get { return this.userId; }
        }

        /// <summary>
        /// This is the form that gets serialized. Its getter returns the stored value as is, and
        /// its setter replaces the whole PasswordValue instead of changing the existing one.
        /// </summary>
        [Browsable(false)]
        [OrderProperty(50)]
        public string Password
        {
            set { this.passwordValue = new PasswordValue( new PasswordValue.CryptPasswordHandler(CheckPointSecurity.CryptCode), value, false);}
            get { return this.passwordValue.Password;}
        }

        /// <summary>
        /// The getter returns the stored value passed through DecryptCode, and the setter passes
        /// its input through CryptCode before storing it. It is excluded from XML, so only Password
        /// is saved.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [DisplayName("Heslo")]
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [PasswordPropertyText(true)]
        [OrderProperty(60)]
        public string EncryptPassword
        {
            set { this.passwordValue.Password = CheckPointSecurity.CryptCode(value); }
            get { return CheckPointSecurity.DecryptCode(this.passwordValue.Password); }
        }

        [DisplayName("Heslo")]
        [Browsable(true)]
        [XmlIgnore]
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [OrderProperty(80)]
        [Editor(typeof(UIPasswordEditor), typeof(UITypeEditor))]
        public PasswordValue PasswordValue
        {
            get { return this.passwordValue; }
            set { this.passwordValue = value; }
        }

        [Description("Maximálny čas čakania na pripojenie (v sekundách). Ak nastavíte 0, hodnotu nastaví driver.")]
        [Browsable(true)]
        [DisplayName("Timeout (s)")]
        [OrderProperty(100)]
        public int ConnectionTimeout
        {
            set { this.connectionTimeout = value; }
            get { return this.connectionTimeout; }
        }

        [DisplayName("Port")]
        [Browsable(true)]
        [OrderProperty(300)]
        [Description("Číslo portu, cez ktorý sa bude na server pristupovať.")]
        public string Port
        {
            set { this.port = value; }
            get { return this.port; }
        }

        [Browsable(true)]
        [OrderProperty(400)]
        [DisplayName("Protokol")]
        [Description("Protokol, ktorý sa použije na prístup k SQL serveru (napr.: tcp,np,lpc).")]
        public string Protocol 
        {
            set { this.protocol = value; } 
            get { return this.protocol; }
        }

        [Browsable(true)]
        [Description("Či sa použije SSL šifrovanie pre komunikáciu medzi servorom a klientom.")]
        [OrderProperty(430)]
        [DisplayName("Šifrovať komunikáciu")]
        public bool Encrypt
        {
            set 
            {
                this.sslEncrypt = value;
            }
            get { return this.sslEncrypt; }
        }

        [DisplayName("Dôveruj certifikátu servera")]
        [Description("Konumikačný kanál bude šifrovať spojenie bez toho, aby overil dôveryhodnosť certifikátu servera.")]
        [OrderProperty(440)]
        [Browsable(true)]
        public bool TrustServerCertificate
        {
            set 
            { 
                this.trustServerCertificate = value;
            }
            get { return this.trustServerCertificate; }
        }

        [Browsable(true)]
        [Description("")]
        [OrderProperty(500)]
        [ReadOnly(true)]
        [XmlIgnore]
        [DisplayName("ConnectionString")]
        public string ConnectionStringCrypted
        {
            get { return this.GetConnectionString(false); }
        }

        [XmlIgnore]
        [Browsable(false)]
        public string ConnectionString
        {
            get { return this.GetConnectionString(true); }
        }

        /// <summary>
        /// Builds the string with SqlConnectionStringBuilder. With encryptPassword true the
        /// EncryptPassword value goes in; with false, one asterisk per character does, so a
        /// six-character password shows as six asterisks.
        /// </summary>
        private string GetConnectionString(bool encryptPassword)
        {
            SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder();
            // Protocol becomes a colon prefix and Port a suffix after a comma and space. For
            // example, Protocol "tcp", DataSource "srv" and Port "1433" give "tcp:srv, 1433",
            // while an empty protocol and port leave just "srv".
            connection.DataSource = string.Format("{0}{1}{2}", 
                (string.IsNullOrEmpty(this.Protocol)? "" : this.Protocol + ":"), 
                this.DataSource, 
                (string.IsNullOrEmpty(this.Port)? "" :", " + this.Port));
            connection.InitialCatalog = this.InitialCatalog;
            connection.IntegratedSecurity = this.IntegratedSecurity;
            // With integrated security, the user id and password are left out of the string
            // entirely.
            if (!this.IntegratedSecurity)
            {
                connection.UserID = this.UserId;
                connection.Password = encryptPassword? this.EncryptPassword : "".PadLeft(this.EncryptPassword.Length, '*');
            }
            // Zero or a negative value leaves the builder's own default timeout in place.
            if (this.ConnectionTimeout > 0)
                connection.ConnectTimeout = this.ConnectionTimeout;

            // When both flags are false neither keyword is written, so the builder's defaults
            // apply.
            if (this.Encrypt || this.TrustServerCertificate)
            {
                connection.Encrypt = this.Encrypt;
                connection.TrustServerCertificate = this.TrustServerCertificate;
            }
           
            return connection.ToString();
        }

        #region IDynamicAttributeManager Members

        private DynamicAttributeManager dynamicAttributeManager = new DynamicAttributeManager();

        [Browsable(false)]
        [XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager
        {
            get
            {
                return dynamicAttributeManager;
            }
            set
            {
                dynamicAttributeManager = value;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public System.Windows.Forms.PropertyGrid PropertyGrid
        {
            set
            {
                this.propertyGrid = value;
            }
            get
            {
                return this.propertyGrid;
            }
        }

        System.Windows.Forms.PropertyGrid propertyGrid;

        /// <summary>
        /// Makes UserId, EncryptPassword and PasswordValue browsable only when integrated security
        /// is off. The dynamicAttributeManager field initializer runs before any constructor body,
        /// so the call from the constructor finds it ready.
        /// </summary>
        public void Refresh()
        {
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "UserId", !this.integratedSecurity);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "EncryptPassword", !this.integratedSecurity);
            dynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, this, "PasswordValue", !this.integratedSecurity);
        }

        #endregion
        #region ICloneable Members

        public Database Copy()
        {
            return (Database)Clone();
        }

        /// <summary>
        /// This is a shallow copy: the clone shares the same PasswordValue, DynamicAttributeManager
        /// and PropertyGrid references. Changing PasswordValue.Password on one therefore affects
        /// both, while assigning Password or PasswordValue replaces the instance on that object
        /// only.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
