/*
 * Export and EndExport pairs returning bool, one for regular and one for external import event
 * arguments.
 */
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    public interface IExport
    {
        bool Export(DataImportEventArgs e);
        bool EndExport(DataImportEventArgs e);
    }

    public interface IExternExporter
    {
        bool Export(ExternDataImportEventArgs e);
        bool EndExport(ExternDataImportEventArgs e);
    }
}
