using System;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export do externého zariadenia.
    /// </summary>
    public class ExternDevice : IExport
    {
        public ExternDevice()
        {
        }

        public bool Export(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export do externého zariadenia ešte nie je implementovaný.");
        }

        public bool EndExport(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export do externého zariadenia ešte nie je implementovaný.");
        }
    }
}
