/*
 * Exercises Serialization's XML round trip through temporary files and its version upgrade path.
 * VersionedConfig implements IXmlSerializationUpdate with a fixed chain of steps. The tests check
 * the returned object and the file on disk to see which steps ran and whether the file was
 * rewritten.
 */
using System;
using System.IO;
using Tools.Xml.Serialization;
using Xunit;

namespace EPTE.Tests.Tools
{
    public class SerializationTests
    {
        public class TerminalConfig
        {
            public string Name { get; set; }
            public int Port { get; set; }
        }

        /// <summary>Steps: 1.0 -> 1.1 updates (upper-cases Name), 1.1 -> 2.0 reports BackUp.</summary>
        public class VersionedConfig : IXmlSerializationUpdate
        {
            public string Version { get; set; }
            public string Name { get; set; }
            public string RequestVersion { get { return "2.0"; } }

            public Version GetNewVersion(Version version)
            {
                // Below 1.1 the next step is 1.1, and from 1.1 on it is 2.0; a 1.0 file therefore
                // goes 1.0 -> 1.1 -> 2.0.
                return version < new Version(1, 1) ? new Version(1, 1) : new Version(2, 0);
            }

            public SerializationUpdateStatus Update(Version newVersion)
            {
                // The 2.0 step changes nothing and returns BackUp; only the step to 1.1 alters
                // Name.
                if (newVersion == new Version(2, 0))
                    return SerializationUpdateStatus.BackUp;
                Name = Name.ToUpperInvariant();
                return SerializationUpdateStatus.Updated;
            }
        }

        private static string TempFile()
        {
            // A fresh GUID on each call keeps parallel tests and repeated runs from sharing a
            // file.
            return Path.Combine(Path.GetTempPath(), "epte-ser-" + Guid.NewGuid().ToString("N") + ".xml");
        }

        [Fact]
        public void SerializeToFile_DeserializeBack()
        {
            string path = TempFile();
            Serialization.Serialize(new TerminalConfig { Name = "Vrátnica", Port = 4001 }, typeof(TerminalConfig)).Save(path);
            TerminalConfig back = (TerminalConfig)Serialization.Deserialize(path, typeof(TerminalConfig));
            File.Delete(path);
            Assert.Equal("Vrátnica", back.Name);
            Assert.Equal(4001, back.Port);
            // The file was deleted above, so this checks that a missing file yields null rather
            // than an exception.
            Assert.Null(Serialization.Deserialize(path, typeof(TerminalConfig)));
        }

        private static string Save(string version)
        {
            string path = TempFile();
            Serialization.Serialize(new VersionedConfig { Version = version, Name = "jedáleň" }, typeof(VersionedConfig)).Save(path);
            return path;
        }

        [Fact]
        public void Deserialize_UpgradesVersionedFile()
        {
            // 1.0 -> 1.1 -> 2.0: a step reported Updated, so the file is rewritten
            string path = Save("1.0");
            VersionedConfig c = (VersionedConfig)Serialization.Deserialize(path, typeof(VersionedConfig));
            Assert.Equal("2.0", c.Version);
            // Upper-cased by the 1.0 -> 1.1 step, while Version reads 2.0 after the last step.
            Assert.Equal("JEDÁLEŇ", c.Name);
            Assert.Contains("<Version>2.0</Version>", File.ReadAllText(path));
            File.Delete(path);

            // 1.1 -> 2.0: BackUp alone upgrades the object, the file stays as it was
            path = Save("1.1");
            c = (VersionedConfig)Serialization.Deserialize(path, typeof(VersionedConfig));
            Assert.Equal("2.0", c.Version);
            Assert.Contains("<Version>1.1</Version>", File.ReadAllText(path));
            // No backup copy is written in this case either.
            Assert.False(File.Exists(path + ".bak"));
            File.Delete(path);

            // stored version newer than requested
            path = Save("3.0");
            // 3.0 is above RequestVersion 2.0, and since there is no step down, Deserialize throws
            // with NewestVersion.
            SerializationUpdateException ex = Assert.Throws<SerializationUpdateException>(() => Serialization.Deserialize(path, typeof(VersionedConfig)));
            Assert.Equal(SerializationUpdateError.NewestVersion, ex.SerializationUpdateError);
            File.Delete(path);
        }
    }
}
