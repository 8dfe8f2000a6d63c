/*
 * Drives the main window on the running core as a user would. Each test activates devices by
 * address through the shared fixture, opens MainForm with a device selected in its DeviceGrid, and
 * picks a page of the device tab control by its caption. It then clicks or fills a control found
 * by name, and checks the result on the device itself rather than in the UI. Status reads one
 * status byte over the network, and Table reads a device's link table back. Every window is waited
 * on after each UI step, then closed and disposed before the test ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Main;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.X10;
using ZennoNor.X10.UIElements;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The main window's Devices page on the running core, as a user drives it: the devices
    /// 85.00.01 to 85.00.0A of stubs/Gateway/network.xml answer through the gateway stand-in.
    /// </summary>
    [Collection("Core")]
    public class MainWindowDeviceTests
    {
        /// <summary>
        /// The shared core fixture of the "Core" collection. Tests get devices by address through
        /// it: Active for a device in use, and Device for a lookup that the removal test expects to
        /// return null.
        /// </summary>
        readonly CoreFixture f;

        public MainWindowDeviceTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Returns the first control of type T anywhere under parent, found through
        /// MeltaLiaGatewayTests.All. First throws when there is none, so a missing control fails
        /// the test here.
        /// </summary>
        static T Find<T>(Control parent) where T : Control
        {
            return MeltaLiaGatewayTests.All<T>(parent).First();
        }

        /// <summary>
        /// The main window, with the device (if any) selected in its list.
        /// </summary>
        MainForm Window(IGallalixDevice device)
        {
            var window = new MainForm(f.Core);
            // The form is shown before anything is selected, so its controls exist when DeviceGrid
            // is looked up below.
            window.Show();
            MeltaLiaGatewayTests.Wait();
            // The add-device tests pass null, which leaves the list's selection as the window set
            // it.
            if (device != null)
                Find<DeviceGrid>(window).SetSelectedDevice(device);
            // This second wait comes before any caller looks through the device pages, so the
            // pages it searches belong to the device just selected.
            MeltaLiaGatewayTests.Wait();
            return window;
        }

        /// <summary>
        /// The control of the selected device's page of that name, which the user has chosen.
        /// </summary>
        static T Page<T>(MainForm window, string name) where T : Control
        {
            // The device tab control is recognised as the one that holds a "Links" page. Single
            // throws if no tab control, or more than one, has such a page. The next Single also
            // throws unless exactly one tab bears the caption asked for.
            TabControl pages = MeltaLiaGatewayTests.All<TabControl>(window).Single(t => t.TabPages.Cast<TabPage>().Any(p => p.Text == "Links"));
            pages.SelectedTab = pages.TabPages.Cast<TabPage>().Single(p => p.Text == name);
            MeltaLiaGatewayTests.Wait();
            // The control is searched for only inside the chosen tab, so a control of the same
            // type on another page is never returned.
            return Find<T>(pages.SelectedTab);
        }

        static Button Button(Control parent, string name)
        {
            // Matches by control Name, not by caption, through all nested controls, and exactly
            // one match is required.
            return MeltaLiaTests.Find<Button>(parent, name);
        }

        /// <summary>
        /// The device's answer to a status request: Command2 0 its load level, 1 a keypad's LED
        /// bits, 3 a fan controller's fan level.
        /// </summary>
        static byte Status(IGallalixDevice device, byte command2)
        {
            // The message goes to and from the device's own address, and the command2 argument
            // selects which status the reply carries.
            SendMessageResult result = GallalixCore.IGallalix.SendGallalixMessage(new GallalixMessage(device.Address, device.Address, new GallalixMessageFlags(5), 0x19, command2));
            // A failed send fails the test here, so no stale reply byte is ever returned.
            Assert.True(result.Success);
            return result.Reply.Command2;
        }

        /// <summary>
        /// The records in use of the device's link table, read from the device again.
        /// </summary>
        static string[] Table(IGallalixDevice device)
        {
            // The table is read from the device first, so the records reflect what the device
            // holds now. A failed read fails the test.
            Assert.True(device.DatabaseManager.SyncDatabaseFromDevice(true, false, false));
            // Records are compared by their text, which begins with address, group and record
            // control, e.g. "Address: 85.00.01 Group: 01 Record Control: 0xE2".
            return device.DatabaseManager.GetAllInUseRecords().Select(r => r.Record.ToString()).ToArray();
        }

        [Fact]
        public void DirectControlPageSwitchesTheLamp()
        {
            IGallalixDevice lamp = f.Active("85.00.06");
            using (MainForm window = Window(lamp))
            {
                Button(Page<LampLincDirectControl>(window, "Direct control"), "_btnTurnOn").PerformClick();
                // The click sends asynchronously, so the load level is polled until it reads 0xFF
                // rather than checked once.
                CameraITachTouchLincTests.WaitFor(() => Status(lamp, 0) == 0xFF, "the lamp on");
                window.Close();
            }
        }

        [Fact]
        public void RemoteShowsBothItsPropertiesPages()
        {
            IGallalixDevice remote = f.Active("85.00.08");
            using (MainForm window = Window(remote))
            {
                // The short Properties tab and the All properties tab of the same remote hold
                // different control classes. IsType requires the exact class, not a derived one.
                Assert.IsType<ControLincPropertiesMini>(Page<DevicePropertiesBase>(window, "Properties"));
                Assert.IsType<ControlLincProperties>(Page<DevicePropertiesControl>(window, "All properties"));
                window.Close();
            }
        }

        [Fact]
        public void FanControllerPageDimsTheLightAndSetsTheFanSpeed()
        {
            IGallalixDevice fan = f.Active("85.00.01");
            using (MainForm window = Window(fan))
            {
                FanLincControlMini control = Page<FanLincControlMini>(window, "Control");
                Button(control, "btnFastOn").PerformClick();
                // Status 0 reads the light level: 0xFF after fast on. After one dim step it must
                // read 0xF7, which is 8 below full, so this check depends on the fast-on step
                // before it.
                CameraITachTouchLincTests.WaitFor(() => Status(fan, 0) == 0xFF, "the light fast on");
                Button(control, "btnDim").PerformClick();
                CameraITachTouchLincTests.WaitFor(() => Status(fan, 0) == 0xF7, "the light a step dimmer");
                Button(control, "btnMedium").PerformClick();
                // Status 3 reads the fan level, compared against FanSpeed.Medium's byte value.
                CameraITachTouchLincTests.WaitFor(() => Status(fan, 3) == (byte)FanSpeed.Medium, "the fan at medium");
                window.Close();
            }
        }

        [Fact]
        public void KeypadButtonChosenOnTheChannelsPageLightsItsLed()
        {
            IGallalixDevice keypad = f.Active("85.00.02");
            // Channels are matched by Name, which must be unique among the keypad's channels.
            IGallalixChannel buttonC = keypad.GetChannels().Single(c => c.Name == "Button C");
            using (MainForm window = Window(keypad))
            {
                // The channel chosen on the Channels page must carry over to the Control page,
                // which is opened only afterwards. Assert.Same requires the very same channel
                // object.
                Page<DeviceChannels>(window, "Channels").SetCurrentChannel(buttonC);
                DirectControlUI buttons = Page<DirectControlUI>(window, "Control");
                Assert.Same(buttonC, buttons.Channel);
                Button(buttons, "_btnTurnOn").PerformClick();
                // Status 1 returns the LED bits, and the wait needs exactly 0x04. Any other lit
                // LED therefore also keeps the condition false.
                CameraITachTouchLincTests.WaitFor(() => Status(keypad, 1) == 0x04, "the LED of button C");
                window.Close();
            }
        }

        [Fact]
        public void PropertiesPagesShowWhatTheirWriteReadsBack()
        {
            // The same refresh check runs for both devices, each in its own window.
            foreach (string address in new[] { "85.00.06", "85.00.07" })
            {
                var device = (ConfigurableDevice)f.Active(address);
                using (MainForm window = Window(device))
                {
                    DevicePropertiesBase page = Page<DevicePropertiesBase>(window, "Properties");
                    Label stamp = MeltaLiaTests.Find<Label>(page, "lblTimestamp");
                    DateTime before = device.LastProperiesUpdate;
                    // The one-second sleep makes the refreshed time differ visibly from the last
                    // one, since the check needs a strictly later time and the label shows
                    // seconds.
                    Thread.Sleep(1000);
                    Button(page, "btnRefresh").PerformClick();
                    // Both conditions must hold together: the device's update time has moved, and
                    // the label shows that exact time. In the format, hh with tt gives a 12-hour
                    // clock with AM/PM.
                    CameraITachTouchLincTests.WaitFor(() => device.LastProperiesUpdate > before
                        && stamp.Text == string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", device.LastProperiesUpdate), address + " shows the time of the read");
                    window.Close();
                }
            }

            // An IOLinc without a prescaler whose delay is past the longest choice shows that choice.
            var io = (IOLinc)f.Active("85.00.0A");
            // The delay is set on the device object before the window opens, so the Properties
            // page reads this value when it is built.
            io.MomentaryDelay = 255;
            using (MainForm window = Window(io))
            {
                Assert.Equal("25 seconds", MeltaLiaTests.Find<ComboBox>(Page<DevicePropertiesBase>(window, "Properties"), "cbxDuration").Text);
                window.Close();
            }
        }

        [Fact]
        public void AddDeviceKeepsTheLinksOfTheDeviceAndOfTheGateway()
        {
            // The gateway is used as a device so that its own link table can be read too.
            var modem = (IGallalixDevice)f.Core.GetCurrentGateway();
            f.WaitForTasks();
            // The gateway's table is taken after pending tasks finish, so links from earlier work
            // are already in the before-list.
            string[] modemBefore = Table(modem);
            using (MainForm window = Window(null))
            {
                // With no device selected, the address box and the Add device button are found by
                // type and caption on the whole window.
                Find<InsteonAddressEdit>(window).SetAddress(GallalixAddress.FromString("85.00.03"));
                MeltaLiaGatewayTests.All<Button>(window).Single(b => b.Text == "Add device").PerformClick();
                // Adding runs as core tasks, and waiting for them ensures the links exist before
                // either table is read.
                f.WaitForTasks();
                window.Close();
            }
            // Only the first 48 characters of each record are compared. That is "Address: " (9) +
            // address (8) + " Group: " (8) + group (2) + " Record Control: " (17) + "0xA2" (4) =
            // 48, so the Data fields are ignored. Both sides are sorted, so table order does not
            // matter.
            Assert.Equal(new[] { "Address: 11.22.33 Group: 01 Record Control: 0xA2", "Address: 85.00.01 Group: 01 Record Control: 0xE2" },
                Table(f.Device("85.00.03")).Select(r => r.Substring(0, 48)).OrderBy(r => r));
            // The gateway must keep every earlier record and gain exactly one, for 85.00.03,
            // compared in full including its Data bytes.
            Assert.Equal(modemBefore.Concat(new[] { "Address: 85.00.03 Group: 01 Record Control: 0xE2 Data1: 0x03 Data2: 0x1F Data3: 0x01" }).OrderBy(r => r),
                Table(modem).OrderBy(r => r));
        }

        [Fact]
        public void X10ModuleAddedAsThePickedKindTakesItsCodeAndSwitches()
        {
            using (MainForm window = Window(null))
            {
                Find<InsteonAddressEdit>(window).SetAddress(GallalixAddress.FromString("85.00.04"));
                // The kind list is recognised by its first item, "Ask the device". Choosing "X10
                // Device" must make the add create an X10Device.
                ComboBox kind = MeltaLiaGatewayTests.All<ComboBox>(window).Single(c => c.Items.Count > 0 && Equals(c.Items[0], "Ask the device"));
                kind.SelectedItem = kind.Items.Cast<object>().Single(i => i.ToString() == "X10 Device");
                MeltaLiaGatewayTests.All<Button>(window).Single(b => b.Text == "Add device").PerformClick();
                // No WaitForTasks is used here, so the device must already exist when the click
                // returns.
                var x10 = Assert.IsType<X10Device>(f.Device("85.00.04"));
                MeltaLiaGatewayTests.Wait();
                // The new device is selected explicitly so that its own Control page is shown.
                Find<DeviceGrid>(window).SetSelectedDevice(x10);
                MeltaLiaGatewayTests.Wait();
                X10DirectControl control = Page<X10DirectControl>(window, "Control");
                // House D and unit 7 set on the page must become the device's X10HouseCode and
                // X10UnitCode. The sink is registered for that address, so if the page did not
                // write the codes back, the sink would hear nothing.
                MeltaLiaTests.Find<X10HouseCodeSelector>(control, "houseCodeSelector").SelectedHouseCode = X10HouseCodes.FromString("D");
                MeltaLiaTests.Find<X10UnitCodeSelector>(control, "unitCodeSelector").SelectedUnitCode = X10UnitCodes.FromString("7");
                var sink = new DeviceFamilyTests.Sink();
                // The sink is registered after the codes are set and before On is sent, so it
                // hears only what follows this test's commands.
                GallalixCore.IX10.RegisterNotificationSink(new X10Address(x10.X10HouseCode, x10.X10UnitCode), sink);
                Button(control, "btnOn").PerformClick();
                // A status request follows the On click, and the 200 ms sleep gives the reply time
                // to arrive. The sink must then have heard exactly one message, StatusIsOn.
                Assert.True(x10.SendMessage(X10Commands.StatusRequest));
                Thread.Sleep(200);
                GallalixCore.IX10.UnregisterNotificationSink(sink);
                Assert.Equal(new[] { X10Commands.StatusIsOn }, sink.Heard);
                window.Close();
            }
        }

        [Fact]
        public void ListKeepsItsRowsAsDevicesComeAndGo()
        {
            IGallalixDevice keypad = f.Active("85.00.02");
            // 85.00.09 starts inactive, so its row can appear only while the window is open.
            f.Core.DeactivateDevice(GallalixAddress.FromString("85.00.09"), false);
            using (MainForm window = Window(keypad))
            {
                RadGridView view = MeltaLiaTests.Find<RadGridView>(Find<DeviceGrid>(window), "rgvDeviceList2");
                GridViewRowInfo row = view.Rows.Single(r => r.Cells["Tag"].Value == keypad);
                // The expanded state is what the list must keep while another device comes and
                // goes.
                row.IsExpanded = true;
                IGallalixDevice lamp = f.Active("85.00.09");
                MeltaLiaGatewayTests.Wait();
                // Activating a device while the window is open must add its row, and deactivating
                // it must remove the row.
                Assert.Contains(view.Rows, r => r.Cells["Tag"].Value == lamp);
                f.Core.DeactivateDevice(lamp.Address, false);
                MeltaLiaGatewayTests.Wait();
                Assert.DoesNotContain(view.Rows, r => r.Cells["Tag"].Value == lamp);

                // The keypad's row must be the same object and still expanded, with one child row
                // per channel in channel order by DisplayName. Exactly one Spacer column may
                // remain in the child template.
                Assert.Same(row, view.Rows.Single(r => r.Cells["Tag"].Value == keypad));
                Assert.True(row.IsExpanded);
                Assert.Equal(keypad.GetChannels().Select(c => c.DisplayName), row.ChildRows.Select(c => (string)c.Cells["NameInDeviceList"].Value));
                Assert.Single(view.Templates[0].Columns, c => c.Name == "Spacer");
                window.Close();
            }
        }

        [Fact]
        public void RightClickOnADeviceOffersToRemoveIt()
        {
            IGallalixDevice lamp = f.Active("85.00.09");
            using (MainForm window = Window(lamp))
            {
                DeviceGrid grid = Find<DeviceGrid>(window);
                var view = (DataGridView)MeltaLiaTests.Find<RadGridView>(grid, "rgvDeviceList2");
                // Each displayed row's Tag holds its GridViewRowInfo, whose Tag cell is the
                // device.
                DataGridViewRow shown = view.Rows.Cast<DataGridViewRow>().Single(r => r.Tag is GridViewRowInfo && ((GridViewRowInfo)r.Tag).Cells["Tag"].Value == lamp);
                // Cell 3 of the lamp's row is targeted, and the press lands 5 pixels in from the
                // cell's top-left corner so it falls inside the cell.
                Rectangle cell = view.GetCellDisplayRectangle(3, shown.Index, false);
                // OnMouseDown is protected, so it is invoked by reflection to deliver a single
                // right-button press with no wheel delta.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 5, cell.Y + 5, 0) });
                // A right click on a device row must switch the grid's context menu to
                // DeviceMenuStrip.
                Assert.Same(grid.DeviceMenuStrip, grid.ContextMenuStrip);

                // The message box that Delete opens is answered No while the using block is
                // active. The assertions below expect the device removed after that answer.
                using (CameraITachTouchLincTests.Answer("MessageBoxForm", box => box.DialogResult = DialogResult.No))
                    grid.DeviceMenuStrip.Items["deleteToolStripMenuItem"].PerformClick();
                MeltaLiaGatewayTests.Wait();
                // The device must be gone from the core, and its row from the grid.
                Assert.Null(f.Device("85.00.09"));
                Assert.DoesNotContain(view.Rows.Cast<DataGridViewRow>(), r => r.Tag is GridViewRowInfo && ((GridViewRowInfo)r.Tag).Cells["Tag"].Value == lamp);
                window.Close();
            }
        }

        [Fact]
        public void PagesOfTheDeviceLeftAreDisposedWithTheFocusInThem()
        {
            IGallalixDevice lamp = f.Active("85.00.06");
            IGallalixDevice fan = f.Active("85.00.01");
            using (MainForm window = Window(lamp))
            {
                LampLincDirectControl direct = Page<LampLincDirectControl>(window, "Direct control");
                // Focus is put on a button inside the lamp's page before another device is
                // selected. That page must still be disposed even though it held the active
                // control.
                window.ActiveControl = Button(direct, "_btnTurnOn");
                Find<DeviceGrid>(window).SetSelectedDevice(fan);
                MeltaLiaGatewayTests.Wait();
                Assert.True(direct.IsDisposed);
                window.Close();
            }
        }

        /// <summary>
        /// A device renamed on its Properties page, and a group given a name (as a TouchLinc's room
        /// names its group), show their names in the device list at once.
        /// </summary>
        [Fact]
        public void NamesChangedShowInTheListAtOnce()
        {
            // The lamp 88.00.01 and the keypad's Button D have their names changed. Both names are
            // emptied again at the end, because the core is shared with later tests.
            IGallalixDevice lamp = f.Active("88.00.01");
            IGallalixChannel buttonD = f.Active("85.00.02").GetChannels().Single(c => c.Name == "Button D");
            using (MainForm window = Window(lamp))
            {
                RadGridView view = MeltaLiaTests.Find<RadGridView>(Find<DeviceGrid>(window), "rgvDeviceList2");
                TextBox name = MeltaLiaTests.Find<TextBox>(Page<DevicePropertiesControl>(window, "Properties"), "_txtDeviceName");
                // Typing in the name box, with no button pressed, must reach the row's Name cell
                // after one wait.
                name.Text = "Porch lamp";
                buttonD.UserName = "Kitchen (room)";
                MeltaLiaGatewayTests.Wait();
                Assert.Contains("Porch lamp", view.Rows.Select(r => (string)r.Cells["Name"].Value));
                // Channel names show in the rows of the child template, whose data items are
                // DL_DeviceGroupInfo.
                Assert.Contains("Kitchen (room)", view.MasterTemplate.Templates[0].Rows.Select(r => ((DL_DeviceGroupInfo)r.DataBoundItem).NameInDeviceList));
                // The chained assignment empties both names in one statement.
                name.Text = buttonD.UserName = string.Empty;
                window.Close();
            }
        }

        [Fact]
        public void ThermostatPageClaimsNoFailureBeforeItsStatusWasRead()
        {
            IGallalixDevice thermostat = f.Active("85.00.05");
            using (MainForm window = Window(thermostat))
            {
                // Opening the page must not put any text containing "Failed" in lblStatus before a
                // status read has finished.
                Assert.DoesNotContain("Failed", MeltaLiaTests.Find<Label>(Page<ThermostatControlMini>(window, "Control"), "lblStatus").Text);
                window.Close();
            }
        }
    }
}
