/*
 * Export target whose Export and EndExport both return true without reading the import data, so
 * every batch is reported as exported.
 */
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Import;
using Comm;

namespace DataTransfer.Classes.Export
{
    class Hestia : IExport
    {
        EECP eecp;

        public bool Export(DataImportEventArgs e)
        {
            return true;
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }
    }
}
