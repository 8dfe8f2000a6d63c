using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Main;
using ZennoNor.TouchLinc;
using Telerik.WinControls.UI;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The cameras and iTachs through the main window's buttons under its device list.
    /// </summary>
    [Collection("Core")]
    public class CameraITachWindowTests
    {
        readonly CoreFixture f;

        public CameraITachWindowTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// The row of the device, if one is given, is the only one selected in the window's list, and
        /// the button is clicked.
        /// </summary>
        static void Click(Form window, string button, IDevice device = null)
        {
            if (device != null)
            {
                RadGridView grid = MeltaLiaTests.Find<RadGridView>(window, "rgvDeviceList2");
                grid.ClearSelection();
                grid.Rows.Single(r => r.Cells["Tag"].Value == device).IsSelected = true;
            }
            MeltaLiaGatewayTests.All<Button>(window).First(b => b.Text == button).PerformClick();
        }

        /// <summary>
        /// A camera is added to the settings' cameras node and an iTach to the iTach list file, each
        /// listed at once; the iTach is removed; the camera's settings as its page left them are
        /// saved when the window closes, and the camera is removed in the next.
        /// </summary>
        [Fact]
        public void MainWindowAddsKeepsAndRemovesACameraAndAnITach()
        {
            string iTachs = Path.Combine(TestEnvironment.DataDir, "ITachs.xml");
            Camera camera;
            using (TestEnvironment.KeepSettings())
            {
                using (var window = new MainForm(f.Core))
                {
                    window.Show();
                    Click(window, "Add camera");
                    Click(window, "Add iTach");
                    camera = GenericDeviceManager.Cameras.Last();
                    ITach iTach = GenericDeviceManager.ITachs.Single();
                    Assert.Contains("name=\"" + iTach.DisplayName + "\"", File.ReadAllText(iTachs));
                    camera.Url = "http://127.0.0.1/snapshot.jpg";
                    camera.Model = "Network camera";
                    Click(window, "Remove camera or iTach", iTach);
                    Assert.Empty(GenericDeviceManager.ITachs);
                    Assert.DoesNotContain("<ITach ", File.ReadAllText(iTachs));
                    window.Close();
                }
                Assert.Equal(new[] { camera.DisplayName, "http://127.0.0.1/snapshot.jpg", "Network camera" },
                    new[] { "name", "url", "model" }.Select(SettingsHelper.INSTANCE.GetCamera(camera.ID.ToString()).GetStringValue));

                using (var window = new MainForm(f.Core))
                {
                    window.Show();
                    Click(window, "Remove camera or iTach", camera);
                    window.Close();
                }
                Assert.DoesNotContain(camera, GenericDeviceManager.Cameras);
                Assert.Null(SettingsHelper.INSTANCE.GetCamera(camera.ID.ToString()));
            }
        }
    }
}
