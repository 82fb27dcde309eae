using System;
using DataTransfer.Classes.Import;

namespace DataTransfer.Classes.Export
{
    /// <summary>
    /// Export kariet zamestnancov do súboru XML.
    /// </summary>
    public class PersonCardsExport : IExport
    {
        public PersonCardsExport()
        {
        }

        public bool Export(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet zamestnancov do súboru XML ešte nie je implementovaný.");
        }

        public bool EndExport(DataImportEventArgs e)
        {
            throw new NotImplementedException("Export kariet zamestnancov do súboru XML ešte nie je implementovaný.");
        }
    }
}
