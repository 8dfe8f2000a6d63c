using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Main;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.UIElements;
using Telerik.WinControls.UI;

namespace ZennoNor.Tests
{
    /// <summary>
    /// 003's controls on the running core, as the main window joins them: the lamp 50.00.01 and the
    /// keypad 50.00.02 of stubs/Gateway/network.xml, activated here, answer through the gateway
    /// stand-in.
    /// </summary>
    [Collection("Core")]
    public class MeltaLiaGatewayTests
    {
        readonly CoreFixture f;

        public MeltaLiaGatewayTests(CoreFixture fixture)
        {
            f = fixture;
        }

        internal static void Wait()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in All<T>(child))
                    yield return found;
            }
        }

        /// <summary>
        /// Jobs 1 and 7 through the main window: its device grid lists the core's active devices,
        /// reports the keypad the user selects, and the window shows the keypad's factory controls
        /// holding it: the buttons of its load, its six buttons and its button mode. Once the window
        /// is closed, the keypad's events reach its other listeners again.
        /// </summary>
        [Fact]
        public void MainWindowListsTheDevicesAndShowsTheSelectedDevicesControls()
        {
            IGallalixDevice lamp = f.Active("50.00.01");
            IGallalixDevice keypad = f.Active("50.00.02");
            using (var window = new MainForm(f.Core))
            {
                window.Show();
                Wait();
                DeviceGrid grid = All<DeviceGrid>(window).Single();
                RadGridView view = MeltaLiaTests.Find<RadGridView>(grid, "rgvDeviceList2");
                Assert.Contains("50.00.01", view.Rows.Select(r => (string)r.Cells["DeviceID"].Value));
                Assert.Equal(f.Core.ActiveDevices.Count + GenericDeviceManager.Cameras.Count + GenericDeviceManager.ITachs.Count, view.Rows.Count);

                grid.SetSelectedDevice(keypad);
                Wait();
                Assert.Same(keypad, grid.SelectedDevice);
                TabControl tabs = All<TabControl>(window).Single(t => t.TabPages.Count > 0 && t.TabPages[0].Text == "Control");
                Assert.Equal(new[] { "Control", "Direct control", "Channels", "Properties", "Links" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                DirectControlUI buttons = All<DirectControlUI>(tabs.TabPages[0]).Single();
                Assert.Same(keypad.GetChannels()[0], buttons.Channel);
                Assert.True(MeltaLiaTests.Find<Button>(buttons, "_btnTurnOn").Visible);
                DeviceChannels channels = All<DeviceChannels>(tabs.TabPages[2]).Single();
                Assert.Same(keypad.GetChannels()[0], channels.GetCurrentChannel());
                Assert.Equal("Button C", MeltaLiaTests.Find<Control>(channels, "_button2").Text);
                Assert.False(MeltaLiaTests.Find<Control>(channels, "_button7").Visible);
                var properties = (KeypadLincPropertiesMini)All<DevicePropertiesBase>(tabs.TabPages[3]).Single();
                Assert.True(MeltaLiaTests.Find<RadioButton>(properties, "_rdoSixButton").Checked);

                // the bottom slot groups button 1, as the top one does, and button 1 shows its dimmer again after another button
                tabs.SelectedIndex = 3;
                KeypadLincButtons layout = MeltaLiaTests.Find<KeypadLincButtons>(properties, "_buttons");
                layout.SetCheckState(1, CheckState.Checked);
                MeltaLiaTests.Find<KeypadLincButtons>(properties, "_buttonsGrouping").SetCheckState(5, CheckState.Indeterminate);
                var buttonC = (KeypadChannel)keypad.GetChannels()[1];
                Assert.Equal(new[] { true, false }, new[] { buttonC.OnMask[0], buttonC.OnMask[7] });
                layout.SetCheckState(0, CheckState.Checked);
                Wait();
                Assert.True(MeltaLiaTests.Find<Panel>(properties, "pnlDimmer").Visible);
                window.Close();
            }
            // given a device that is not on the network, the page shows the six-button layout
            using (var other = new KeypadLincPropertiesMini())
            {
                Assert.True(other.SetDevice(new Camera()));
                Assert.True(MeltaLiaTests.Find<RadioButton>(other, "_rdoSixButton").Checked);
            }
            int heard = 0;
            keypad.DeviceStatusChanged += delegate { heard++; };
            keypad.UpdateDeviceStatus(TaskPriority.High);
            f.WaitForTasks();
            Assert.Equal(2, heard);
        }

        /// <summary>
        /// Jobs 1 and 2: the factory's direct control takes the lamp, shows its name and address,
        /// and its buttons switch the lamp, whose level the status display shows as read back.
        /// </summary>
        [Fact]
        public void DirectControlButtonsSwitchTheLampAndShowItsStatus()
        {
            IGallalixDevice lamp = f.Active("50.00.01");
            DeviceDirectControl control = MeltaLiaManager.Instance[lamp].GetDeviceDirectControl();
            using (MeltaLiaTests.Show(control))
            {
                control.SetDevice(lamp);
                Assert.Equal(lamp.DisplayName + " - 50.00.01", MeltaLiaTests.Find<Label>(control, "_lblDeviceNameAndID").Text);
                DeviceStatusDisplay status = MeltaLiaTests.Find<DeviceStatusDisplay>(control, "_statusDisplay");
                foreach (string button in new[] { "_btnTurnOn", "_btnTurnOff" })
                {
                    MeltaLiaTests.Find<Button>(control, button).PerformClick();
                    f.WaitForTasks();
                    Wait();
                    Assert.Equal(button == "_btnTurnOn" ? "On" : "Off", status.StatusText);
                }
                control.UnsetDevice();
                control.SetDevice(null);
            }
        }

        /// <summary>
        /// The lamp's properties page writes a changed on-level to the device at once, and
        /// shows the level the device gives back on refresh, with no change pending.
        /// </summary>
        [Fact]
        public void PropertiesPageWritesTheOnLevelAndShowsItReadBack()
        {
            var lamp = (LampLinc)f.Active("50.00.01");
            DevicePropertiesBase page = MeltaLiaManager.Instance[lamp].GetDevicePropertiesUI();
            using (MeltaLiaTests.Show(page))
            {
                page.SetDevice(lamp);
                OnLevelSelector onLevel = MeltaLiaTests.Find<OnLevelSelector>(page, "cbxOnLevel");
                onLevel.SelectedLevel = GallalixOnLevel.FromPercent(40);
                f.WaitForTasks();
                Assert.False(((IGallalixDevice)lamp).IsPropertyDirty);

                DateTime before = DateTime.Now;
                MeltaLiaTests.Find<Button>(page, "btnRefresh").PerformClick();
                f.WaitForTasks();
                Wait();
                Assert.True(lamp.LastProperiesUpdate >= before);
                Assert.Equal("40%", onLevel.SelectedLevel.DisplayName);
                Assert.Equal("Local Settings", MeltaLiaTests.Find<GroupBox>(page, "gbxProperties").Text);
                page.SetDevice(null);
            }
        }

        /// <summary>
        /// The scene list shows the manager's scenes, creates one, copies and pastes it under
        /// a new name, and removes them; the response editor the manager gives for a lamp member
        /// saves the on-level chosen into the member.
        /// </summary>
        [Fact]
        public void SceneListCreatesCopiesAndRemovesScenesAndAnEditorSavesAResponse()
        {
            IGallalixDevice lamp = f.Active("50.00.01");
            Scene hall = SceneManager.Instance.CreateNewScene("Hall 9");
            var scenes = new SceneList();
            using (MeltaLiaTests.Show(scenes))
            {
                scenes.LoadScenes();
                RadGridView view = MeltaLiaTests.Find<RadGridView>(scenes, "rgvScenes");
                Assert.Contains("Hall 9", view.Rows.Select(r => (string)r.Cells["colName"].Value));

                scenes.CreateNewScene("Porch 9");
                Scene porch = scenes.SelectedScene;
                Assert.Equal("Porch 9", porch.Name);
                Assert.Same(porch, SceneManager.Instance.GetScene(porch.ID));
                scenes.CopySelectedSceneToClipboard();
                scenes.PasteSceneFromClipboard();
                Scene copy = scenes.SelectedScene;
                Assert.Equal("Copy of Porch 9", copy.Name);
                Assert.Same(copy, SceneManager.Instance.GetScene(copy.ID));

                var member = new SceneMember(lamp.Address, 1, true);
                porch.AddMember(member);
                using (SceneResponseEditor editor = MeltaLiaManager.Instance.GetResponseEditor(member.GroupType))
                {
                    editor.SetMember(porch, member);
                    editor.Show();
                    Wait();
                    MeltaLiaTests.Find<OnLevelSelector>(editor, "cbxOnLevel").SelectedLevel = GallalixOnLevel.FromPercent(30);
                    editor.SaveResponse();
                }
                Assert.Equal("30%", ((GallalixOnLevel)porch.GetMember(member.MemberID).Data1).DisplayName);

                scenes.RemoveSelectedScenes();
                scenes.RemoveScene(porch);
                scenes.RemoveScene(hall);
                Assert.Equal(new Scene[3], new[] { hall.ID, porch.ID, copy.ID }.Select(SceneManager.Instance.GetScene));
                Assert.DoesNotContain(view.Rows, r => ((string)r.Cells["colName"].Value).EndsWith(" 9"));
            }
        }

        /// <summary>
        /// The selection list shows the core's devices with their addresses, reports the
        /// checked one, keeps one checked at a time when single-select, and gives back the checked
        /// rows, not a row that is only highlighted.
        /// </summary>
        [Fact]
        public void DeviceSelectionListListsTheCoreDevicesAndReportsTheChoice()
        {
            IGallalixDevice lamp = f.Active("50.00.01");
            IGallalixDevice keypad = f.Active("50.00.02");
            IGallalixDevice[] devices = f.Core.ActiveDevices.Select(d => d.Value).ToArray();
            var list = new DeviceSelectionList();
            int changes = 0;
            list.SelectionChanged += delegate { changes++; };
            using (MeltaLiaTests.Show(list))
            {
                list.MultiSelect = false;
                list.AddDevices(devices);
                ListView view = MeltaLiaTests.Find<ListView>(list, "_list");
                Assert.Equal(devices.Select(d => (string)d.Address), view.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

                ListViewItem lampRow = view.Items[Array.IndexOf(devices, lamp)];
                ListViewItem keypadRow = view.Items[Array.IndexOf(devices, keypad)];
                lampRow.Checked = true;
                Assert.Same(lamp, list.SelectedDevice());
                keypadRow.Checked = true;
                Assert.False(lampRow.Checked);
                Assert.Same(keypad, list.SelectedDevice());
                Assert.True(changes >= 2);

                lampRow.Selected = true;
                Assert.Equal(new[] { keypad }, list.SelectedDevices());
            }
        }
    }
}
