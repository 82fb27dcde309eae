/*
 * Data-layer enumerations for balance type, access rights, passage direction and card subscription
 * results.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using Comm;
using Tools.ComponentModel.Design;
using System.Data.SqlClient;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes.Data
{
    #region ExternDevice
    public enum SaldoType
    {
        None = 0,
        Actual = 1,
        Unactual = 2
    }
    #endregion

    /// <summary>
    /// Values 1, 4 and 8 are distinct bits; ALLOW is an alias of Manager, so both read back as 1.
    /// </summary>
    public enum Access
    {
        Manager = 1,
        Timed = 4,
        Denied = 8,
        ALLOW = Manager
    }

    /// <summary>
    /// Into, OutOf and Undefined keep the numbers used by Comm.Direction; UserSelect adds 4.
    /// </summary>
    public enum Direction
    {
        [Description("Príchod")]
        Into = 1,
        [Description("Odchod")]
        OutOf = 2,
        [Description("Nedefinovaný")]
        Undefined = 3,
        /// <summary>
        /// Smer zvolí používateľ tlačidlom na termináli (ZENVEREN).
        /// </summary>
        [Description("Volí používateľ")]
        UserSelect = 4
    }

    public enum SubscribeCodeOperationResultType
    {
        None = 0,
        /// <summary>
        /// SubscribeFailed shares 0 with None, so the two cannot be told apart.
        /// </summary>
        SubscribeFailed = None,
        SubscribeKnownCard = 1,
        SubscribeUnknownCard = 2
    }
}
