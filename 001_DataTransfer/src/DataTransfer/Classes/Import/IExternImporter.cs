/*
 * Contract for external-device importers: the three ExternDataImportEventHandler events plus the
 * same IsData, EndImport and ImportData(condition) members as IWImport, with a settable
 * TaskManager.
 */
using System.Data.SqlClient;
using System.Xml.Serialization;
using Comm;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Odbc;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes.Import
{
    public interface IExternImporter
    {
        TaskManager TaskManager { get; set; }
        /// <summary>
        /// Overloaded: this form returns bool, the condition form returns WDataImportEventArgs.
        /// </summary>
        bool ImportData();
        event ExternDataImportEventHandler SaveDataToStorage;
        event ExternDataImportEventHandler ExportData;
        event ExternDataImportEventHandler EndExport;

        bool IsData();
        bool EndImport(object id);
        WDataImportEventArgs ImportData(object condition);
    }
}
