namespace ZENVEREN.ConfigEPTE.Readers
{
    /// <summary>
    /// Výstupný signál sériového portu snímača.
    /// </summary>
    public enum SignalType
    {
        None,
        RTS,
        DTR
    }
}
