using System;
using System.IO;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Import;
using Tools.Xml.Serialization;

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

        /// <summary>
        /// Zapíše osoby s kartami do súboru "karty_yyMMdd_HHmmss.xml" v adresári zariadenia.
        /// </summary>
        public bool Export(DataImportEventArgs e)
        {
            DirectoryInfo dir = new DirectoryInfo(e.TaskManager.Task.DeviceDestination.DirOrFile.Path);
            if (!dir.Exists)
                dir.Create();
            Serialization.Serialize(e.Data, typeof(PersonCardCollection)).Save(Path.Combine(dir.FullName, "karty_" + e.TimeOfImport.ToString("yyMMdd_HHmmss") + ".xml"));
            return true;
        }

        public bool EndExport(DataImportEventArgs e)
        {
            return true;
        }
    }
}
