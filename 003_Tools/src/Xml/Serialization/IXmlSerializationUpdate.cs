using System;

namespace Tools.Xml.Serialization
{
    /// <summary>
    /// Výsledok jedného kroku aktualizácie serializovaného objektu.
    /// </summary>
    public enum SerializationUpdateStatus
    {
        /// <summary>Objekt sa nezmenil, súbor sa neprepíše.</summary>
        NoChanges,
        /// <summary>Objekt sa zmenil, súbor sa prepíše.</summary>
        Updated,
        /// <summary>Objekt sa zmenil tak, že sa pôvodný súbor pred prepísaním zálohuje.</summary>
        BackUp
    }

    /// <summary>
    /// Chyba aktualizácie serializovaného objektu.
    /// </summary>
    public enum SerializationUpdateError
    {
        UpdateFailed,
        NewestVersion,
        UnupdateVersion
    }

    /// <summary>
    /// Objekt, ktorý sa po načítaní postupne aktualizuje zo svojej verzie na požadovanú.
    /// </summary>
    public interface IXmlSerializationUpdate
    {
        /// <summary>Verzia uloženého objektu.</summary>
        string Version { get; set; }
        /// <summary>Požadovaná (aktuálna) verzia.</summary>
        string RequestVersion { get; }
        /// <summary>Nasledujúca verzia po danej; null, ak ďalší krok neexistuje.</summary>
        Version GetNewVersion(Version version);
        /// <summary>Aktualizuje objekt na danú verziu.</summary>
        SerializationUpdateStatus Update(Version newVersion);
    }
}
