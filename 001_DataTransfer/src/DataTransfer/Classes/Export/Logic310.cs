using System;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export kariet a času do terminálu Logic 310.
    /// </summary>
    public class Logic310 : IExport
    {
        public Logic310()
        {
        }

        public bool Export(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet a času do terminálu Logic 310 ešte nie je implementovaný.");
        }

        public bool EndExport(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet a času do terminálu Logic 310 ešte nie je implementovaný.");
        }
    }
}
