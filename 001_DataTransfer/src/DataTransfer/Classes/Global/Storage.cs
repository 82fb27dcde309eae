using System;
using System.IO;
using DataTransfer.Classes.Import;
using Tools.Xml.Serialization;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Nízkoúrovňová záloha: každé importované dáta sa uložia do súboru v adresári zálohy,
    /// skôr ako sa exportujú.
    /// </summary>
    public class Storage
    {
        public Storage()
        {
        }

        /// <summary>
        /// Adresár zálohy ("Backup" v dátovom adresári).
        /// </summary>
        public static DirectoryInfo BackupPath
        {
            get { return new DirectoryInfo(Path.Combine(Transfer.AppDataPath.FullName, "Backup")); }
        }

        /// <summary>
        /// Uloží dáta importu do súboru "&lt;typ&gt;_yyMMdd_HHmmss_fff.xml".
        /// </summary>
        public bool SaveData(DataImportEventArgs e)
        {
            DirectoryInfo dir = BackupPath;
            if (!dir.Exists)
                dir.Create();
            string fileName = Path.Combine(dir.FullName, e.TypeOfData.Name + "_" + DateTime.Now.ToString("yyMMdd_HHmmss_fff") + ".xml");
            Serialization.Serialize(e.Data, e.TypeOfData).Save(fileName);
            return true;
        }
    }
}
