/*
 * Shared enumerations for licence level, calendar access, transport type, passage direction, EECP
 * protocol version and SaldoType, several with alias members reusing another member's value.
 */
using System.ComponentModel;

namespace Comm
{
    public enum Licence
    {
        None = 0,
        Basic = 1,
        Extended = 2
    }

    public enum CalendarAcces
    {
        NotAllowed = 0,
        Allowed = 1
    }

    enum CommunicationType
    {
        SerialPort = 0,
        TcpIp = 1
    }

    public enum Direction
    {
        Into = 1,
        OutOf = 2,
        Undefined = 3
    }

    /// <summary>
    /// Versions are stored as 1000 plus the minor number, so 1.2 is 1002; undetermined is 999999,
    /// while default(EECPVersion) is V0, not None.
    /// </summary>
    public enum EECPVersion
    {
        [Description("Nezistené")]
        None = 999999,
        [Description("0")]
        V0 = 0,
        [Description("1.1")]
        V1_1 = 1001,
        [Description("1.2")]
        V1_2 = 1002,
        [Description("1.3")]
        V1_3 = 1003,
        [Description("1.4")]
        V1_4 = 1004,
        [Description("1.5")]
        V1_5 = 1005,
        [Description("1.6")]
        V1_6 = 1006,

        /// <summary>
        /// Ver1_0x aliases share the V1_x values, so one value may print under either name.
        /// </summary>
        [Description("1.2")]
        Ver1_02 = V1_2,
        [Description("1.3")]
        Ver1_03 = V1_3,
        [Description("1.5")]
        Ver1_05 = V1_5,
        [Description("1.6")]
        Ver1_06 = V1_6
    }

    public enum SaldoType
    {
        None = 0,
        Actual = 1,
        Unactual = 2,
        NonActive = None
    }

}
