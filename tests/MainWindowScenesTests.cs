using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Main;
using ZennoNor.MeltaLia;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The main window's Scenes page on the running core, with the lamp 87.00.01 and the switch
    /// 87.00.02 of stubs/Gateway/network.xml, whose link tables start empty.
    /// </summary>
    [Collection("Core")]
    public class MainWindowScenesTests
    {
        readonly CoreFixture f;

        public MainWindowScenesTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// The records on the device that name the other device, read back from the device.
        /// </summary>
        static string[] Links(IGallalixDevice device, IGallalixDevice other)
        {
            Assert.True(device.DatabaseManager.ReadDatabaseFromDevice(true));
            return device.DatabaseManager.GetAllInUseRecords().Select(r => r.Record)
                .Where(r => r.DeviceID == other.Address).Select(r => r.RecordControl.Controller ? "controller" : "responder").OrderBy(r => r).ToArray();
        }

        /// <summary>
        /// Two devices checked in the page's device list and added join a new scene, named in the
        /// page's box, as controller and responder, and the page writes the scene's links into both
        /// devices; the scene takes a new name, a paste with nothing copied does nothing, and
        /// removing the scene takes the links out again.
        /// </summary>
        [Fact]
        public void TheSceneReachesItsDevicesAndLeavesThemWhenRemoved()
        {
            IGallalixDevice lamp = f.Active("87.00.01"), button = f.Active("87.00.02");
            using (var window = new MainForm(f.Core))
            {
                window.Show();
                MeltaLiaGatewayTests.All<Control>(window).OfType<TabControl>().First().SelectedIndex = 1;
                MeltaLiaGatewayTests.Wait();
                SceneList scenes = MeltaLiaGatewayTests.All<Control>(window).OfType<SceneList>().Single();
                ListView devices = MeltaLiaTests.Find<ListView>(MeltaLiaGatewayTests.All<Control>(window).OfType<DeviceSelectionList>().Single(), "_list");
                Button add = MeltaLiaGatewayTests.All<Control>(window).OfType<Button>().Single(b => b.Text == "Add to scene");
                Action<string> click = text => MeltaLiaGatewayTests.All<Button>(scenes.Parent).Single(b => b.Text == text).PerformClick();
                TextBox name = MeltaLiaGatewayTests.All<TextBox>(scenes.Parent).Single();
                name.Text = "Porch 17";
                click("New");
                foreach (IGallalixDevice device in new[] { lamp, button })
                {
                    devices.Items.Cast<ListViewItem>().Single(i => i.Tag == device).Checked = true;
                    add.PerformClick();
                }
                f.WaitForTasks();
                Assert.Equal(new[] { "controller", "responder" }, Links(lamp, button));
                Assert.Equal(new[] { "controller", "responder" }, Links(button, lamp));

                name.Text = "Porch 18";
                click("Rename");
                Assert.Equal("Porch 18", scenes.SelectedScene.Name);
                Clipboard.Clear();
                click("Paste");
                Assert.Single(SceneManager.Instance.GetAllScenes(), s => s.Name.StartsWith("Porch"));
                click("Remove");
                f.WaitForTasks();
                Assert.Empty(Links(lamp, button));
                Assert.Empty(Links(button, lamp));
            }
        }
    }
}
