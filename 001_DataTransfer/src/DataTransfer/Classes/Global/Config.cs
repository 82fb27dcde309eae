using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataTransfer.Classes.Service;
using Tools.Xml.Serialization;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Konfigurácia DataReader-a: zariadenia, úlohy, aktivity a server. Ukladá sa ako XML
    /// do dátového adresára (<see cref="Transfer.AppDataPath"/>).
    /// </summary>
    [XmlRoot("DataReaderConfig")]
    public class Config
    {
        /// <summary>
        /// Názov súboru konfigurácie v dátovom adresári.
        /// </summary>
        public const string ConfigFileName = "DataReader.xml";

        DeviceCollection deviceCollection = new DeviceCollection();
        TaskCollection taskCollection = new TaskCollection();
        ActivityCollection activityCollection = new ActivityCollection();
        ServerConfig serverConfig = new ServerConfig();

        public Config()
        {
            Attach();
        }

        public DeviceCollection DeviceCollection
        {
            get { return deviceCollection; }
            set { deviceCollection = value; }
        }

        public TaskCollection TaskCollection
        {
            get { return taskCollection; }
            set { taskCollection = value; }
        }

        public ActivityCollection ActivityCollection
        {
            get { return activityCollection; }
            set { activityCollection = value; }
        }

        public ServerConfig ServerConfig
        {
            get { return serverConfig; }
            set { serverConfig = value; }
        }

        /// <summary>
        /// Veľkosť okna nastavení; null = predvolená.
        /// </summary>
        public Size? ConfigFormSize { get; set; }

        /// <summary>
        /// Poloha okna nastavení; null = predvolená.
        /// </summary>
        public Point? ConfigFormLocation { get; set; }

        /// <summary>
        /// Heslo pre prístup k nastaveniam.
        /// </summary>
        public string AdminPassword { get; set; }

        /// <summary>
        /// Cesta k súboru konfigurácie.
        /// </summary>
        public static string ConfigFilePath
        {
            get { return Path.Combine(Transfer.AppDataPath.FullName, ConfigFileName); }
        }

        /// <summary>
        /// Prepojí kolekcie s kolekciou zariadení a server s konfiguráciou.
        /// </summary>
        void Attach()
        {
            if (deviceCollection == null)
                deviceCollection = new DeviceCollection();
            foreach (Device device in deviceCollection)
                device.DeviceCollection = deviceCollection;
            if (taskCollection == null)
                taskCollection = new TaskCollection();
            taskCollection.DeviceCollection = deviceCollection;
            if (activityCollection == null)
                activityCollection = new ActivityCollection();
            activityCollection.DeviceCollection = deviceCollection;
            if (serverConfig == null)
                serverConfig = new ServerConfig();
            serverConfig.Config = this;
        }

        /// <summary>
        /// Načíta konfiguráciu zo súboru <see cref="ConfigFilePath"/>; ak súbor nie je, vráti prázdnu.
        /// </summary>
        public static Config Load()
        {
            return Load(ConfigFilePath);
        }

        public static Config Load(string path)
        {
            if (!File.Exists(path))
                return new Config();
            Config config = (Config)Serialization.Deserialize(path, typeof(Config));
            config.Attach();
            return config;
        }

        /// <summary>
        /// Uloží konfiguráciu do súboru <see cref="ConfigFilePath"/>.
        /// </summary>
        public void Save()
        {
            Save(ConfigFilePath);
        }

        public void Save(string path)
        {
            new FileInfo(path).Directory.Create();
            Serialization.Serialize(this, typeof(Config)).Save(path);
        }

        /// <summary>
        /// Skontroluje úlohy, aktivity a zariadenia. Cancel = nastavenia nie sú v poriadku
        /// (príslušné hlásenie už bolo zobrazené).
        /// </summary>
        public DialogResult ControlSettings()
        {
            foreach (Task task in taskCollection)
            {
                if (task.ControlTaskDevices() == DialogResult.Cancel || task.ControlReaderJoinCollection() == DialogResult.Cancel)
                    return DialogResult.Cancel;
            }
            foreach (Activity activity in activityCollection)
            {
                if (activity.ControlActivity() == DialogResult.Cancel)
                    return DialogResult.Cancel;
            }
            foreach (Device device in deviceCollection)
            {
                if (device.ControlReaders() == DialogResult.Cancel)
                    return DialogResult.Cancel;
            }
            return DialogResult.Yes;
        }

        /// <summary>
        /// Ponúkne reštart EECP zariadení so zmenenými nastaveniami. Cancel = používateľ akciu zrušil.
        /// </summary>
        public DialogResult ControlRestartEECPDevice()
        {
            DialogResult ret = DialogResult.No;
            foreach (Device device in deviceCollection)
            {
                DialogResult dr = device.ControlEECPRestart();
                if (dr == DialogResult.Cancel)
                    return DialogResult.Cancel;
                if (dr == DialogResult.Yes)
                    ret = DialogResult.Yes;
            }
            return ret;
        }
    }
}
