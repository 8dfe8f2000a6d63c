/*
 * Checks the settings store on its own. A new file is saved with a save hook, backed up and
 * reopened, and a node's children and typed values are added, found and removed. Missing or
 * unreadable files and unparsable values fall back to defaults. Each test opens its own settings
 * file through Open, and the _keep handle taken at construction is disposed when each test ends.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly IDisposable _keep = TestEnvironment.KeepSettings();

        public void Dispose()
        {
            _keep.Dispose();
        }

        /// <summary>
        /// Opens the program's settings file in the test data folder, written with the given text
        /// first, or removed when the text is null.
        /// </summary>
        static string Open(string text)
        {
            Assert.NotNull(TestEnvironment.DataDir);
            string file = SLSettings.GetDefaultSettingsFileName();
            // The file is deleted first so no test starts from an earlier test's settings.
            // File.Delete does nothing when the file is absent.
            File.Delete(file);
            if (text != null)
                File.WriteAllText(file, text);
            SLSettings.Open(file);
            return file;
        }

        [Fact]
        public void SettingsFileSavesAndReopens()
        {
            string file = Open(null);
            ISettingNode device = SLSettings.GetNodeAt("gallalix/active_devices").AddChild("device");
            device.SetStringValue("gallalixID", "1A.2B.3C");
            device.SetValue<byte>("category", 1);
            // The SaveSettings event is raised on save, so the house name it writes ends up in the
            // file. The handler is removed in finally so it cannot run during other tests.
            EventHandler saving = (s, e) => SLSettings.GetNodeAt("house").SetStringValue("name", "Home");
            SLSettings.SaveSettings += saving;
            try
            {
                Assert.True(SLSettings.Save(true));
                // After two saves a settings file already existed at the second save, and the test
                // expects the .back.xml copy beside it.
                Assert.True(SLSettings.Save(true));
            }
            finally { SLSettings.SaveSettings -= saving; }
            Assert.True(File.Exists(Path.Combine(TestEnvironment.DataDir, "Settings", "HouseLinc.settings.back.xml")));
            Assert.True(SLSettings.CreateSettingsBase(true));
            Assert.True(File.Exists(SLSettings.GetSettingsBaseFileName()));

            SLSettings.Open(file);
            // After reopening, the root carries version 2.0 even though the test never set it.
            Assert.Equal("2.0", SLSettings.SettingsRoot.GetStringValue("version"));
            ISettingNode loaded = Assert.Single(SLSettings.GetNodeAt("gallalix/active_devices", false).GetChildren("device"));
            Assert.Equal("1A.2B.3C", loaded.GetStringValue("gallalixID"));
            Assert.Equal(1, loaded.GetValue<byte>("category"));
            Assert.Equal("Home", SLSettings.GetNodeAt("house", false).GetStringValue("name"));
        }

        /// <summary>
        /// A device's database node as GallalixDatabase.Save rewrites it: old records go, the
        /// other children and the typed values stay.
        /// </summary>
        [Fact]
        public void NodesAddFindAndRemoveChildren()
        {
            Open(null);
            // GetNodeAt without a flag creates the whole path when it is missing.
            ISettingNode database = SLSettings.GetNodeAt("gallalix/active_devices/device/database");
            for (int i = 0; i < 4; i++)
                database.AddChild("record").SetValue<int>("sequence", i);
            database.GetFirstChild("readResumeData", true).SetValue<byte>("sequence", 9);
            database.SetValue<DatabaseStatus>("lastStatus", DatabaseStatus.PendingSynch);
            database.SetValue<byte>("sequence", 5);

            // Removing the second record leaves sequences 0, 2 and 3, in that order.
            database.RemoveChild(database.GetChildren("record")[1]);
            Assert.Equal(new[] { 0, 2, 3 }, database.GetChildren("record").Select(r => r.GetValue<int>("sequence")));
            // RemoveAllChildren with a name removes only children of that name, so readResumeData
            // and the node's own values survive.
            database.RemoveAllChildren("record");
            Assert.Empty(database.GetChildren("record"));
            Assert.Equal(9, database.GetFirstChild("readResumeData", false).GetValue<byte>("sequence"));
            Assert.Equal(DatabaseStatus.PendingSynch, database.GetValue<DatabaseStatus>("lastStatus"));

            database.RemoveValue("lastStatus");
            // After lastStatus is removed, only the node's own sequence value is left.
            // RemoveAllChildren without a name then clears every child and every value.
            Assert.Equal(new[] { "sequence" }, database.GetAllValuesAsString().Keys);
            database.RemoveAllChildren();
            Assert.Null(database.GetFirstChild("readResumeData", false));
            Assert.Empty(database.GetAllValuesAsString());
        }

        [Fact]
        public void MissingOrBadSettingsGiveDefaults()
        {
            // One text has the wrong root element and the other is cut-off XML. Both open without
            // throwing, leave no gallalix node, and report version 2.0.
            foreach (string text in new[] { "<notsettings/>", "<settings" })
            {
                Open(text);
                Assert.Null(SLSettings.GetNodeAt("gallalix", false));
                Assert.Equal("2.0", SLSettings.SettingsVersion);
            }

            ISettingNode performance = SLSettings.GetNodeAt("performance/hops", false);
            Assert.Null(performance);
            // With false, a missing node gives null; without the flag, the node is created.
            performance = SLSettings.GetNodeAt("performance");
            performance.SetStringValue("startHop", "many");
            // "many" is not a byte, so the given default 3 comes back, or 0 when no default is
            // given. Missing values give their defaults the same way.
            Assert.Equal(3, performance.GetValue<byte>("startHop", 3));
            Assert.Equal(0, performance.GetValue<byte>("startHop"));
            Assert.Equal(7, performance.GetValue<int>("firmwareRetry", 7));
            Assert.Equal("none", performance.GetStringValue("rcpt", "none"));
            Assert.Empty(performance.GetChildren("channel"));
        }
    }
}
