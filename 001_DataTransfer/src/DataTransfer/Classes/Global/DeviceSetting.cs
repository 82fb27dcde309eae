/*
 * Configuration enumerations for default reader category, connection kind, device kind and task
 * kind; each member carries a Description text, and Browsable marks which ones an attribute-aware
 * editor may show or hide. Several members are aliases that reuse another member's number, so they
 * add names but no new values.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using Tools.ComponentModel.Design;
using System.Windows.Forms;
using Comm;
using DataTransfer.Classes.Global;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using Tools;

namespace DataTransfer.Classes.Global
{
    #region Default settings
    /// <summary>
    /// Values run contiguously from 0 to 19; None (0) is also the default of an uninitialized
    /// field.
    /// </summary>
    public enum DefaultReader
    {
        [Description("Nedefinovaná")]
        None = 0,
        [Description("Do/Z práce")]
        Do_Z_Prace = 1,
        [Description("Strava")]
        Strava = 2,
        [Description("Služobne")]
        Sluzobne = 3,
        [Description("Súkromne")]
        Sukromne = 4,
        [Description("Dovolenka")]
        Dovolenka = 5,
        [Description("Iné")]
        Ine = 6,
        [Description("Náhradné voľno")]
        Nahradne_volno = 7,
        [Description("Presun")]
        Presun = 8,
        [Description("Nadčas")]
        Nadcas = 9,
        [Description("OČR")]
        OCR = 10,
        [Description("Paragraf")]
        Paragraf = 11,
        [Description("Príchod")]
        Prichod = 12,
        [Description("Odchod")]
        Odchod = 13,
        [Description("Choroba")]
        Choroba = 14,
        [Description("Dvere")]
        Dvere = 15,
        [Description("Služobná cesta")]
        Sluzobna_cesta = 16,
        [Description("Vyšetrenie")]
        Vysetrenie = 17,
        [Description("Sprevádzanie")]
        Sprevadzanie = 18,
        [Description("Spravádzanie ZPS")]
        SprevadzanieZPS = 19
    }
    #endregion

    /// <summary>
    /// All five members are Browsable(true), so none is hidden by that attribute.
    /// </summary>
    public enum ConnectionType
    {
        [Browsable(true)]
        [Description("Neurčené")]
        None = 0,
        [Description("Sériový port")]
        [Browsable(true)]
        SerialPort = 1,
        [Browsable(true)]
        [Description("Adresár")]
        File = 2,
        [Browsable(true)]
        [Description("Databáza")]
        Database = 3,
        [Description("TCP/IP")]
        [Browsable(true)]
        TpcIp = 4
    }

    /// <summary>
    /// Number 12 is skipped, so (DeviceType)12 is not a defined member. Activity.BelongInComboItem
    /// allows OpenRelay targets only for EECPReader, Logic310 and Bus485, and ServerTaskOrActivity
    /// targets only for WDevice without WClient.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// None has DefaultValue(0), matching its own number.
        /// </summary>
        [Description("Nedefinované")]
        [DefaultValue(0)]
        None = 0,
        [Description("CipherLab 5100")]
        EECPReader = 1,
        [Description("Súbor CPT1")]
        CPT1Reader = 2,
        [Description("Súbor DataImporter")]
        [Browsable(false)]
        DataImporterFile = 3,
        [Description("Logic 310")]
        Logic310 = 4,
        [Browsable(false)]
        [Description("Dochádzka DB")]
        CheckPointDB = 5,
        [Description("Cenerátor času")]
        [Browsable(false)]
        DateTimeGenerator = 6,
        [Browsable(false)]
        [Description("Obnovenie zo zálohy")]
        Storage = 7,
        [Browsable(true)]
        [Description("Zam. karty (xml)")]
        PersonalCardsReader = 8,
        [Description("Externý vstup")]
        [Browsable(true)]
        ExternDevice = 9,
        [Browsable(true)]
        [Description("iGuard")]
        IGuard = 10,
        [Browsable(true)]
        [Description("Vzdialený DR server")]
        WDevice = 11,
        [Description("Snímania (xml)")]
        [Browsable(true)]
        RecordsReader = 13,
        [Browsable(true)]
        [Description("Zbernica 485 so snímačmi")]
        Bus485 = 14,
        [Browsable(false)]
        [Description("Terminál EPTE")]
        EPTE_terminal = 15,
        /// <summary>
        /// Alias of Bus485 (14), hidden and with the same Description, so a switch can list only
        /// one of the two names as a case.
        /// </summary>
        [Browsable(false)]
        [Description("Zbernica 485 so snímačmi")]
        ZENVERENBus485Free = Bus485
    }

    public enum TaskType
    {
        [Description("Import snímaní")]
        Records = 0,
        [Description("Export kariet")]
        PersonCards = 1,
        [Description("Nastavenie času")]
        SetDateTime = 2,

        /// <summary>
        /// Import and Record alias Records (0) and Person aliases PersonCards (1); all three are
        /// hidden, leaving three distinct values.
        /// </summary>
        [Browsable(false), Description("Import snímaní")]
        Import = Records,
        [Browsable(false), Description("Import snímaní")]
        Record = Records,
        [Browsable(false), Description("Export kariet")]
        Person = PersonCards
    }
}
