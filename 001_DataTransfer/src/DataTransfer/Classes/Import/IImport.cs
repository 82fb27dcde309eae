using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Comm;
using CommLogic310;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Delegát na za znamenanie udalosti exportu dát
    /// </summary>
    /// <param name="e">Argumenty udalosti exportu dát</param>
    /// <returns>Export uspešný</returns>
    public delegate bool DataImportEventHandler(DataImportEventArgs e);
    /// <summary>
    /// Counterpart of DataImportEventHandler for extern devices; the bool reports success.
    /// </summary>
    public delegate bool ExternDataImportEventHandler(ExternDataImportEventArgs e);

    /// <summary>
    /// Rozhranie triedy na import dát
    /// </summary>
    public interface IImport
    {
        /// <summary>
        /// Raises SaveDataToStorage, ExportData and EndExport for the records it reads, and returns
        /// whether the import succeeded.
        /// </summary>
        bool ImportData();
        event DataImportEventHandler SaveDataToStorage;
        event DataImportEventHandler ExportData;
        event DataImportEventHandler EndExport;

    }

    /// <summary>
    /// Pull-style import: ImportData returns a batch, and EndImport(id) confirms that batch.
    /// IPacket exposes the same calls per device name.
    /// </summary>
    public interface IWImport
    {
        WDataImportEventArgs ImportData(object condition);
        bool IsData();
        bool EndImport(object id);
    }
}
