using System;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export kariet a času do terminálu CipherLab 5100 (EECP).
    /// </summary>
    public class EECPReader : IExport
    {
        public EECPReader()
        {
        }

        public bool Export(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet a času do terminálu CipherLab 5100 (EECP) ešte nie je implementovaný.");
        }

        public bool EndExport(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet a času do terminálu CipherLab 5100 (EECP) ešte nie je implementovaný.");
        }
    }
}
