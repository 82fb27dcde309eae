/*
 * Base for transfer tests. Each instance picks a unique temporary folder, points the static
 * Transfer.AppDataPath at it, and builds devices and tasks in its own Config. Folder devices get
 * subfolders of it, which WriteCards fills and ReadRecords reads; Dispose deletes the whole tree.
 */
using System;
using System.IO;
using System.Linq;
using DataTransfer.Classes;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Tools.Xml.Serialization;

namespace EPTE.Tests.DataTransfer
{
    /// <summary>
    /// A configuration in a temporary data folder (backups go to its "Backup"), with helpers that
    /// add devices pointed at 127.0.0.1 stand-ins or at folders, and tasks between them.
    /// </summary>
    public abstract class TransferSetup : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "dt-" + Guid.NewGuid().ToString("N"));
        protected readonly Config Config = new Config();

        protected TransferSetup()
        {
            // AppDataPath is static, so every instance re-points it at its own folder.
            Transfer.AppDataPath = new DirectoryInfo(Dir);
        }

        public virtual void Dispose()
        {
            // The folder may not exist if no folder device was ever created.
            if (Directory.Exists(Dir))
                Directory.Delete(Dir, true);
        }

        protected Device Add(DeviceType type, string name)
        {
            Device d = Config.DeviceCollection.Add(new Device(), true);
            d.DeviceType = type;
            d.Name = name;
            return d;
        }

        protected Device Tcp(DeviceType type, string name, int port)
        {
            Device d = Add(type, name);
            d.ConnectionType = ConnectionType.TpcIp;
            d.TcpIp.TcpIpAddress = "127.0.0.1";
            d.TcpIp.TcpIpPort = port;
            return d;
        }

        protected Device Folder(DeviceType type, string name)
        {
            Device d = Add(type, name);
            d.ConnectionType = ConnectionType.File;
            // CreateDirectory also creates Dir when it is missing, and it returns an existing
            // folder unchanged; FullName keeps the path absolute.
            d.DirOrFile.Path = Directory.CreateDirectory(Path.Combine(Dir, name)).FullName;
            return d;
        }

        protected Task Task(TaskType type, Device source, Device destination)
        {
            // The collection gives the task its Id, which is used in the name. TaskType is set
            // before the devices, since a change of type can clear DeviceSource.
            Task t = Config.TaskCollection.Add(new Task(Config.DeviceCollection), true);
            t.Name = "Úloha " + t.Id;
            t.TaskType = type;
            t.DeviceSource = source;
            t.DeviceDestination = destination;
            return t;
        }

        protected static string[] Files(Device folder, string pattern)
        {
            return Directory.GetFiles(folder.DirOrFile.Path, pattern);
        }

        /// <summary>Records of all XML records files in the folder.</summary>
        protected static RecordCollection ReadRecords(Device folder)
        {
            RecordCollection all = new RecordCollection();
            // Files are read in name order, and a folder with no matching file gives an empty
            // collection.
            foreach (string f in Files(folder, "zaznamy_*.xml").OrderBy(x => x))
                all.AddRange((RecordCollection)Serialization.Deserialize(f, typeof(RecordCollection)));
            return all;
        }

        protected static PersonCardCollection Persons(params string[] nameCodes)
        {
            PersonCardCollection pcc = new PersonCardCollection();
            foreach (string nc in nameCodes)
            {
                // Each argument is "name=code[,code…]": e.g. "A=1,2" gives an active card A with
                // codes 1 and 2 and Access.Manager, numbered by its position from 1.
                string[] p = nc.Split('=');
                PersonCodeCollection codes = new PersonCodeCollection();
                codes.AddRange(p[1].Split(',').Select(c => new PersonCode { Code = c }));
                pcc.Add(new PersonCard(codes, p[0], Access.Manager, pcc.Count + 1) { Actived = true });
            }
            return pcc;
        }

        protected static void WriteCards(Device folder, PersonCardCollection persons)
        {
            // Always written as karty.xml, replacing an earlier file there.
            Serialization.Serialize(persons, typeof(PersonCardCollection)).Save(Path.Combine(folder.DirOrFile.Path, "karty.xml"));
        }
    }
}
