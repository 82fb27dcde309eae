namespace ZENVEREN.ConfigEPTE.Readers
{
    /// <summary>
    /// Udalosť prečítania kódu snímačom.
    /// </summary>
    public delegate void ReadHandler(object sender, ReadCodeEventArgs e);

    /// <summary>
    /// Udalosť chybného prečítania kódu snímačom.
    /// </summary>
    public delegate void ReadFailHandler(object sender, ReadCodeFailEventArgs e);

    /// <summary>
    /// Snímač kariet, ktorý spúšťa a zastavuje ReaderManager.
    /// </summary>
    public interface IReader
    {
        bool Active { get; set; }
        bool Started { get; set; }
        string Name { get; set; }
        ReaderType ReaderType { get; set; }
        DataTransfer.Classes.Global.DefaultReader Reason { get; set; }
        DataTransfer.Classes.Data.Direction Direction { get; set; }
        void Start();
        void Stop();
        void ControlSettings();
        event ReadHandler ReadCodeEvent;
        event ReadFailHandler ReadEventFail;
    }
}
