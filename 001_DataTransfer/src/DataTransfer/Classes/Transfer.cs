using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes
{
    /// <summary>
    /// Prenos dát: spúšťa úlohy a aktivity konfigurácie.
    /// </summary>
    public class Transfer
    {
        static DirectoryInfo appDataPath;
        static Config configS;
        Config config;

        public Transfer()
        {
        }

        /// <summary>
        /// Dátový adresár (konfigurácia, zálohy). Predvolený je "DataReader" v spoločných dátach aplikácií.
        /// </summary>
        public static DirectoryInfo AppDataPath
        {
            get
            {
                if (appDataPath == null)
                    appDataPath = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataReader"));
                return appDataPath;
            }
            set { appDataPath = value; }
        }

        /// <summary>
        /// Konfigurácia naposledy načítaná niektorým prenosom (null, kým sa nenačíta).
        /// </summary>
        public static Config ConfigS
        {
            get { return configS; }
            set { configS = value; }
        }

        /// <summary>
        /// Konfigurácia prenosu; pri prvom čítaní sa načíta zo súboru.
        /// </summary>
        public Config Config
        {
            get
            {
                if (config == null)
                {
                    config = Config.Load();
                    configS = config;
                }
                return config;
            }
            set { config = value; }
        }

        /// <summary>
        /// Vykoná úlohy a aktivity podľa názvov. Vráti zoznam chýb (prázdny = úspech).
        /// </summary>
        public List<string> TransferData(List<string> tasks, List<string> activities)
        {
            List<string> errors = new List<string>();
            if (tasks != null)
            {
                foreach (string taskName in tasks)
                {
                    Task task = Config.TaskCollection.Find(x => x != null && x.Name == taskName);
                    if (task == null)
                    {
                        errors.Add("Chyba pri vykonávaní úlohy " + taskName + ": Úloha " + taskName + " neexistuje.");
                        continue;
                    }
                    try
                    {
                        if (!TransferData(task))
                            errors.Add("Chyba pri vykonávaní úlohy " + taskName + ": Úlohu sa nepodarilo vykonať.");
                    }
                    catch (Exception ex)
                    {
                        GlobalDataTransfer.HandleException(ex, false, "Chyba pri vykonávaní úlohy " + taskName + ".");
                        errors.Add("Chyba pri vykonávaní úlohy " + taskName + ": " + ex.Message);
                    }
                }
            }
            RunSolveAtt(errors);
            errors.AddRange(new ActivityManager().RunActivities(Config, activities));
            return errors;
        }

        /// <summary>
        /// Prenesie dáta úlohy od importéra jej vstupu k exportéru jej výstupu.
        /// </summary>
        public static bool TransferData(Task task)
        {
            return new TaskManager(task, new Storage()).TransferData();
        }

        /// <summary>
        /// Spustí prepočet dochádzky (SolveAtt) pre zozbierané dáta; chyby pridá do errors.
        /// </summary>
        public static void RunSolveAtt(List<string> errors)
        {
            if (SolveAtt.DataForSolve == null || SolveAtt.DataForSolve.Count == 0)
                return;
            DataForSolve dataForSolve = SolveAtt.DataForSolve;
            SolveAtt.DataForSolve = null;
            foreach (DataCollection dc in dataForSolve)
            {
                // Argumenty: server a databáza dochádzky, potom za každého zamestnanca "id;od;do".
                StringBuilder args = new StringBuilder();
                args.AppendFormat("\"{0}\" \"{1}\"", dc.Device.Database.DataSource, dc.Device.Database.InitialCatalog);
                foreach (Service.Data d in dc)
                    args.AppendFormat(" {0};{1:yyyy-MM-ddTHH:mm:ss};{2:yyyy-MM-ddTHH:mm:ss}", d.IdEmployeer, d.From, d.To);
                try
                {
                    GlobalDataTransfer.HandleMessage("Spustenie prepočtu dochádzky " + dc.AppPath + ". Počet zamestnancov: " + dc.Count, TraceEventType.Information);
                    using (Process p = Process.Start(new ProcessStartInfo(dc.AppPath, args.ToString()) { UseShellExecute = false, CreateNoWindow = true }))
                    {
                        p.WaitForExit();
                        if (p.ExitCode != 0)
                            errors.Add("Prepočet dochádzky " + dc.AppPath + " skončil s chybou " + p.ExitCode + ".");
                    }
                }
                catch (Exception ex)
                {
                    GlobalDataTransfer.HandleException(ex, false, "Nepodarilo sa spustiť prepočet dochádzky " + dc.AppPath + ".");
                    errors.Add("Nepodarilo sa spustiť prepočet dochádzky " + dc.AppPath + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Existuje aktívna úloha, ktorú musí vykonávať server (vstup zo zbernice 485).
        /// </summary>
        public bool ExistServerTransferTask()
        {
            return Config.TaskCollection.Exists(x => x != null && x.Active && x.DeviceSource != null && x.DeviceSource.DeviceType == DeviceType.Bus485);
        }

        /// <summary>
        /// Spustí úlohy, ktoré vykonáva server.
        /// </summary>
        public void RunServerTransferTask()
        {
            foreach (Task task in Config.TaskCollection)
            {
                if (task != null && task.Active && task.DeviceSource != null && task.DeviceSource.DeviceType == DeviceType.Bus485)
                    TransferData(task);
            }
        }
    }
}
