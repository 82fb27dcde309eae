/*
 * Holds the settings for an ODBC connection to SQL Server and builds the ODBC connection string
 * from them. The properties are edited in a property grid, and those not marked XmlIgnore are
 * written by XmlSerializer. The password lives in a single PasswordValue, stored in encrypted
 * form, which Password, EncryptPassword and PasswordValue all read or replace. GetConnectionString
 * joins the fields in a fixed order and is reached through two read-only properties: one carries
 * the decrypted password for connecting, the other the encrypted text for display.
 */
using Tools.ComponentModel.Design;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ZENVEREN.Classes.Midelin
{
    /// <summary>
    /// Nastavenia protokolu ODBC a pripojenie na databázu.
    /// </summary>
    public class ParamsODBCDataContext
    {
        private string dataSource = "";
        private string initialCatalog = "";
        /// <summary>
        /// Default kept when a saved configuration has no Driver value, since XmlSerializer builds
        /// the object through this constructor and overwrites only the properties it finds.
        /// </summary>
        private string driver = "SQL Server Native Client 10.0"; 
        private bool integratedSecurity;
        private string userId = "";
        private PasswordValue passwordValue;

        public ParamsODBCDataContext()
        {
            // Starts with a default password that has already been passed through CryptCode, and
            // hands CryptCode itself to PasswordValue as its first argument. RequireOldPassword is
            // turned off only here; the Password setter builds a fresh PasswordValue and does not
            // repeat this step.
            passwordValue = new PasswordValue(Tools.Security.Cryptography.CheckPointSecurity.CryptCode, Tools.Security.Cryptography.CheckPointSecurity.CryptCode("admin"), false);
            passwordValue.RequireOldPassword = false;
        }

        /// <summary>
        /// IP adresa, alebo názov servera.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Server")]
        [Description("Názov SQL servera.")]
        [OrderProperty(10)]
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        /// <summary>
        /// Catalog - typicky sa dá použiť na výber aktuálnej databázy na SQL servery.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Databáza")]
        [Description("Názov databázy.")]
        [OrderProperty(20)]
        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }

        /// <summary>
        /// Driver na komunikáciu s SQL serverom.
        /// </summary>
        [Description("SQL klient driver")]
        [DisplayName("SQL klient driver")]
        [Browsable(true)]
        [OrderProperty(23)]
        public string Driver
        {
            get { return driver; }
            set { driver = value; }
        }

        [Browsable(true)]
        [DisplayName("Ingetrovaná security")]
        [Description("Ak používate integrované prihlasovanie sa na SQL server, prihlásite sa pod kontom operačného systému.")]
        [OrderProperty(30)]
        public bool IntegratedSecurity
        {
            get { return integratedSecurity; }
            set { integratedSecurity = value; }
        }

        /// <summary>
        /// Užívateľské meno pre pripojenie.
        /// </summary>
        [Description("Meno úžívateľa.")]
        [DisplayName("Užívateľ")]
        [Browsable(true)]
        [OrderProperty(40)]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Carries the stored, encrypted text as is. It is hidden from the grid but is not
        /// XmlIgnore, so it is the form that is saved to and restored from XML. Its setter replaces
        /// the whole PasswordValue instead of changing its Password.
        /// </summary>
        [Browsable(false)]
        [OrderProperty(50)]
        public string Password
        {
            get { return passwordValue.Password; }
            set { passwordValue = new PasswordValue(Tools.Security.Cryptography.CheckPointSecurity.CryptCode, value, false); }
        }

        /// <summary>
        /// Heslo pre pripojenie.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [DisplayName("Heslo")]
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [PasswordPropertyText(true)]
        [OrderProperty(60)]
        public string EncryptPassword
        {
            // The getter returns the decrypted password and the setter encrypts plain text before
            // storing it. Both work on the same stored value that Password exposes.
            get { return Tools.Security.Cryptography.CheckPointSecurity.DecryptCode(passwordValue.Password); }
            set { passwordValue.Password = Tools.Security.Cryptography.CheckPointSecurity.CryptCode(value); }
        }

        /// <summary>
        /// The object the property grid edits for the password; because it is XmlIgnore, its
        /// content is persisted only through Password.
        /// </summary>
        [Description("Heslo pre prístup užívateľa k databáze.")]
        [XmlIgnore]
        [DisplayName("Heslo")]
        [Browsable(true)]
        [OrderProperty(80)]
        public PasswordValue PasswordValue
        {
            get { return passwordValue; }
            set { passwordValue = value; }
        }

        private bool encrypt;
        [DisplayName("Šifrovať komunikáciu")]
        [Browsable(true)]
        [Description("Či sa použije SSL šifrovanie pre komunikáciu medzi servorom a klientom.")]
        [OrderProperty(430)]
        public bool Encrypt
        {
            get { return encrypt; }
            set { encrypt = value; }
        }

        private bool trustServerCertificate;
        [Browsable(true)]
        [DisplayName("Dôveruj certifikátu servera")]
        [Description("Konumikačný kanál bude šifrovať spojenie bez toho, aby overil dôveryhodnosť certifikátu servera.")]
        [OrderProperty(440)]
        public bool TrustServerCertificate
        {
            get { return trustServerCertificate; }
            set { trustServerCertificate = value; }
        }

        /// <summary>
        /// Shows the connection string in the grid with the password still encrypted, so the plain
        /// password is not displayed; ReadOnly and XmlIgnore keep it out of editing and saving.
        /// </summary>
        [Description("")] 
        [DisplayName("ConnectionString")]
        [Browsable(true)]
        [OrderProperty(500)]
        [ReadOnly(true)]
        [XmlIgnore]
        public string ConnectionStringCrypted
        {
            get { return GetConnectionString(false); }
        }

        /// <summary>
        /// The string to connect with, carrying the decrypted password; it is hidden from the grid
        /// and not serialized.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string ConnectionString
        {
            get { return GetConnectionString(true); }
        }

        /// <summary>
        /// Retazec pre komunikáciu s SQL serverom.
        /// </summary>
        private string GetConnectionString(bool encryptPassword)
        {
            // Example: Driver "SQL Server Native Client 10.0", DataSource "srv" and InitialCatalog
            // "db" give "DRIVER=SQL Server Native Client 10.0;SERVER=srv;DATABASE=db;" plus the
            // fixed APP entry, before the login part is appended. Values are inserted without
            // quoting.
            string connection = string.Format(@"DRIVER={0};SERVER={1};DATABASE={2};APP=lorviTo Jedalen;", Driver, DataSource, InitialCatalog);
            // Integrated security leaves out UID and PWD entirely; otherwise the decrypted
            // password, or for display only the encrypted text, is placed in the string.
            connection += IntegratedSecurity ? "Trusted_Connection=Yes;" : string.Format("UID={0};PWD={1};", UserId, encryptPassword ? EncryptPassword : Password);
            // The two encryption keys are appended only when at least one option is on; with both
            // off they are left out entirely. Example: Encrypt on and TrustServerCertificate off
            // append "Encrypt=yes;TrustServerCertificate=no;".
            if (Encrypt || TrustServerCertificate)
            {
                connection += string.Format("Encrypt={0};TrustServerCertificate={1};", Encrypt ? "yes" : "no", TrustServerCertificate ? "yes" : "no");
            }
            return connection;
        }
    }
}
