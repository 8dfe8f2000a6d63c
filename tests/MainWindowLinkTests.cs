using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Main;
using ZennoNor.MeltaLia;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The main window's Links page on the lamp 86.00.01 of stubs/Gateway/network.xml, linked to
    /// the modem (record 0 at 0FF8: A2 01 11.22.33 FF).
    /// </summary>
    [Collection("Core")]
    public class MainWindowLinkTests
    {
        readonly CoreFixture f;

        public MainWindowLinkTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// The lamp's own link shows with its editor; set to Off and saved, it is written to the
        /// device, and stays there when the core links the device to the gateway again, as at a
        /// start.
        /// </summary>
        [Fact]
        public void SavedLinkIsWrittenToTheDeviceAndKeptWhenTheGatewayIsLinkedAgain()
        {
            IGallalixDevice lamp = f.Active("86.00.01");
            GallalixMemoryAddress data1 = new GallalixMemoryAddress(0x0FF8 + 5);
            using (var window = new MainForm(f.Core))
            {
                window.Show();
                MeltaLiaGatewayTests.Wait();
                DeviceGrid grid = MeltaLiaGatewayTests.All<DeviceGrid>(window).Single();
                grid.SetSelectedDevice(lamp);
                MeltaLiaGatewayTests.Wait();
                TabPage page = MeltaLiaGatewayTests.All<TabControl>(window).SelectMany(t => t.TabPages.Cast<TabPage>()).Single(p => p.Text == "Links");
                ((TabControl)page.Parent).SelectedTab = page;
                ListBox links = MeltaLiaGatewayTests.All<ListBox>(page).Single();
                links.SelectedIndex = 0;
                RadioButton off = MeltaLiaTests.Find<RadioButton>(page, "_rdoOff");
                off.Checked = true;
                off.Focus();
                // The editor writes into the link as the focus leaves it for the button.
                Button save = MeltaLiaGatewayTests.All<Button>(page).Single(b => b.Text == "Save link");
                save.Focus();
                save.PerformClick();
                f.WaitForTasks();
                Assert.Equal("Controller: 11.22.33 All devices, Responder: 86.00.01 Generic Device, Group: 01, Level: Off", links.Items[0].ToString());
                grid.Focus();
                window.Close();
            }
            Assert.Equal(0x00, GallalixCore.IGallalix.ReadByte(lamp.Address, data1).Value);

            lamp.OnCurrentGatewayChanged(f.Core.GetCurrentGateway(), true);
            f.WaitForTasks();
            Assert.Equal(0x00, GallalixCore.IGallalix.ReadByte(lamp.Address, data1).Value);
        }
    }
}
