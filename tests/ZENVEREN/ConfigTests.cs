/*
 * Tests Config.Load and Save on a new temp folder per test, which Dispose deletes. A missing file
 * gives defaults that come back unchanged after a save and load. A file with an older Version is
 * upgraded in memory on load, while the file on disk is left untouched and no .bak is written.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZENVEREN.ConfigEPTE;

namespace EPTE.Tests.ZENVEREN
{
    public class ConfigTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "epte-config-" + Guid.NewGuid().ToString("N"));
        private string file => Path.Combine(folder, "configEPTE.xml");

        public ConfigTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        [Fact]
        public void MissingFileGivesDefaultsThatSaveAndLoadBack()
        {
            Config config = Config.Load(file);
            Assert.Single(config.ReaderColl);
            Assert.Equal(ReaderType.RFID, config.ReaderColl[0].ReaderType);
            Assert.NotNull(config.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading));

            config.AttendanceConfig.TerminalName = "Vrátnica";
            config.Save(file);

            Config loaded = Config.Load(file);
            Assert.Equal("Vrátnica", loaded.AttendanceConfig.TerminalName);
            Assert.Equal(config.AttendanceConfig.ToolBarCollection.Count, loaded.AttendanceConfig.ToolBarCollection.Count);
            // After reloading, the Reading button's Setting is a collection of 4 items.
            Assert.Equal(4, ((ToolBarButtonCollection)loaded.AttendanceConfig.ToolBarCollection.GetItem(ToolBarButton.Type.Reading).Setting).Count);
        }

        [Fact]
        public void OldVersionIsUpgradedOnLoadAndTheFileStays()
        {
            Config.Load(file).Save(file);
            File.WriteAllText(file, File.ReadAllText(file).Replace("<Version>1.6.0.0</Version>", "<Version>0.0.2.0</Version>"));

            Config loaded = Config.Load(file);

            // the upgrade steps report BackUp, and only an Updated step rewrites the file
            Assert.Equal("1.6.0.0", loaded.Version);
            Assert.Contains("<Version>0.0.2.0</Version>", File.ReadAllText(file));
            Assert.False(File.Exists(file + ".bak"));
        }
    }
}
