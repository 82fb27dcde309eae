using System;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes
{
    /// <summary>
    /// Prepojenie DataReader-a s externým programom (ZENVEREN), ktorý dodá importér a exportér.
    /// </summary>
    public class ExternDeviceManager
    {
        /// <summary>
        /// DataReader beží v programe ZENVEREN.
        /// </summary>
        public static bool ExternZENVEREN { get; set; }

        /// <summary>
        /// Importér externého programu.
        /// </summary>
        public static IExternImporter ExternImporter { get; set; }

        /// <summary>
        /// Exportér externého programu.
        /// </summary>
        public static IExternExporter ExternExporter { get; set; }

        /// <summary>
        /// Nastaví importér a exportér externého programu.
        /// </summary>
        public static void InitExternExportImport(IExternImporter importer, IExternExporter exporter)
        {
            ExternImporter = importer;
            ExternExporter = exporter;
        }

        /// <summary>
        /// Spustí server DataReader-a (bez okna).
        /// </summary>
        public static void RunServer()
        {
            Server.RunServer(false);
        }

        /// <summary>
        /// Vykoná úlohy, ktorých výstupom je externé zariadenie, s daným exportérom.
        /// </summary>
        public void Import(IExternExporter exporter)
        {
            throw new NotImplementedException("Import do externého zariadenia ešte nie je implementovaný.");
        }

        /// <summary>
        /// Vykoná úlohy, ktorých vstupom je externé zariadenie, s daným importérom.
        /// </summary>
        public void Export(IExternImporter importer)
        {
            throw new NotImplementedException("Export z externého zariadenia ešte nie je implementovaný.");
        }
    }
}
