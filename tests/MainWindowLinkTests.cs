using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Main;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.LinksUI;
using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The main window's Links page on the lamps 86.00.01 and 86.00.02 (a dimmer) of
    /// stubs/Gateway/network.xml, linked to the modem (record 0 at 0FF8: A2 01 11.22.33 FF).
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
        /// Shows the window with the device selected in its list and its Links page chosen, the
        /// first link selected.
        /// </summary>
        static TabPage ShowFirstLink(MainForm window, IGallalixDevice device)
        {
            window.Show();
            MeltaLiaGatewayTests.Wait();
            MeltaLiaGatewayTests.All<DeviceGrid>(window).Single().SetSelectedDevice(device);
            MeltaLiaGatewayTests.Wait();
            TabPage page = MeltaLiaGatewayTests.All<TabControl>(window).SelectMany(t => t.TabPages.Cast<TabPage>()).Single(p => p.Text == "Links");
            ((TabControl)page.Parent).SelectedTab = page;
            MeltaLiaGatewayTests.All<ListBox>(page).Single().SelectedIndex = 0;
            return page;
        }

        /// <summary>
        /// The editor writes into the link as the focus leaves its box for the button.
        /// </summary>
        static void SaveLink(TabPage page, Control box)
        {
            box.Focus();
            Button save = MeltaLiaGatewayTests.All<Button>(page).Single(b => b.Text == "Save link");
            save.Focus();
            save.PerformClick();
        }

        /// <summary>
        /// A dimmer's link opens the dimmable editor, which shows its level and ramp rate and
        /// writes the level chosen; once another device is selected, no editor is left.
        /// </summary>
        [Fact]
        public void DimmersLinkTakesALevelAndItsEditorGoesWithTheDevice()
        {
            IGallalixDevice dimmer = f.Active("86.00.02");
            using (var window = new MainForm(f.Core))
            {
                TabPage page = ShowFirstLink(window, dimmer);
                Assert.NotNull(MeltaLiaTests.Find<RampRateSelector>(page, "_rrSelector").SelectedRate);
                OnLevelSelector level = MeltaLiaTests.Find<OnLevelSelector>(page, "_olSelector");
                level.SelectedLevel = GallalixOnLevel.FromPercent(50);
                SaveLink(page, level);
                f.WaitForTasks();
                Assert.Equal(0x7F, GallalixCore.IGallalix.ReadByte(dimmer.Address, new GallalixMemoryAddress(0x0FF8 + 5)).Value);

                DeviceGrid grid = MeltaLiaGatewayTests.All<DeviceGrid>(window).Single();
                grid.SetSelectedDevice(f.Active("86.00.01"));
                MeltaLiaGatewayTests.Wait();
                Assert.Empty(MeltaLiaGatewayTests.All<LinkEditControl>(window));
                grid.Focus();
                window.Close();
            }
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
                TabPage page = ShowFirstLink(window, lamp);
                RadioButton off = MeltaLiaTests.Find<RadioButton>(page, "_rdoOff");
                off.Checked = true;
                SaveLink(page, off);
                f.WaitForTasks();
                Assert.Equal("Controller: 11.22.33 All devices, Responder: 86.00.01 Generic Device, Group: 01, Level: Off", MeltaLiaGatewayTests.All<ListBox>(page).Single().Items[0].ToString());
                MeltaLiaGatewayTests.All<DeviceGrid>(window).Single().Focus();
                window.Close();
            }
            Assert.Equal(0x00, GallalixCore.IGallalix.ReadByte(lamp.Address, data1).Value);

            lamp.OnCurrentGatewayChanged(f.Core.GetCurrentGateway(), true);
            f.WaitForTasks();
            Assert.Equal(0x00, GallalixCore.IGallalix.ReadByte(lamp.Address, data1).Value);
        }
    }
}
