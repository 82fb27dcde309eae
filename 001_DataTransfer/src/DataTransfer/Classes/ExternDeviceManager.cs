using System;
using System.Collections.Generic;
using DataTransfer.Classes.Global;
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
        /// Spustí server DataReader-a (bez okna), ak je nastavený server alebo úloha, ktorá ho
        /// vyžaduje; terminál bez nich server nepotrebuje.
        /// </summary>
        public static void RunServer()
        {
            try
            {
                Server.RunServer(false);
            }
            catch (NoServerConfigurationException)
            {
            }
        }

        /// <summary>
        /// Vykoná úlohy, ktorých výstupom je externé zariadenie, s daným exportérom.
        /// </summary>
        public void Import(IExternExporter exporter)
        {
            ExternExporter = exporter;
            RunTasks(task => task.DeviceDestination.DeviceType == DeviceType.ExternDevice);
        }

        /// <summary>
        /// Vykoná úlohy, ktorých vstupom je externé zariadenie, s daným importérom.
        /// </summary>
        public void Export(IExternImporter importer)
        {
            ExternImporter = importer;
            RunTasks(task => task.DeviceSource.DeviceType == DeviceType.ExternDevice);
        }

        /// <summary>
        /// Vykoná aktívne úlohy konfigurácie, ktoré vyhovujú podmienke. Úlohy pre vzdialeného klienta
        /// vykonáva server, keď si klient o dáta povie. Chyby úloh sa ohlásia spolu jednou výnimkou.
        /// </summary>
        void RunTasks(Predicate<Task> belongs)
        {
            List<string> errors = new List<string>();
            foreach (Task task in new Transfer().Config.TaskCollection)
            {
                if (task == null || !task.Active || task.DeviceSource == null || task.DeviceDestination == null
                    || task.DeviceSource.WClient || task.DeviceDestination.WClient || !belongs(task))
                    continue;
                try
                {
                    if (!Transfer.TransferData(task))
                        errors.Add("Úlohu " + task.Name + " sa nepodarilo vykonať.");
                }
                catch (Exception ex)
                {
                    GlobalDataTransfer.HandleException(ex, false, "Chyba pri vykonávaní úlohy " + task.Name + ".");
                    errors.Add("Chyba pri vykonávaní úlohy " + task.Name + ": " + ex.Message);
                }
            }
            if (errors.Count > 0)
                throw new Exception(GlobalClass.Join(errors, " "));
        }
    }
}
