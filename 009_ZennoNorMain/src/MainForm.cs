using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Logging;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.EventsAndTimers;
using ZennoNor.MeltaLia.EventsAndTimers.ActionsUI;
using ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI;
using ZennoNor.MeltaLia.EventsAndTimers.TriggersUI;
using ZennoNor.MeltaLia.LinksUI;
using ZennoNor.Settings;
using ZennoNor.TouchLinc;

namespace ZennoNor.Main
{
    /// <summary>
    /// The main window: the device list with add-device by address (the kind asked of the device or
    /// picked from the catalogue), its menu and the camera and iTach buttons, and for the selected
    /// device the controls its UI factory gives (control, direct control, channels, properties) and
    /// its links with the link editors, for a camera or an iTach its properties page; the scene list
    /// with its members and response editors; the Events and Timers scripts with their items and
    /// the parameter control of each trigger, condition and action; the live logs, the mail account
    /// and sending the logs.
    /// </summary>
    public class MainForm : Form
    {
        private readonly IGallalixCore _core;

        private readonly DeviceGrid _devices = new DeviceGrid { Dock = DockStyle.Fill };
        private readonly InsteonAddressEdit _address = new InsteonAddressEdit { Dock = DockStyle.Fill };
        private readonly ComboBox _deviceType = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly BindingList<DL_DeviceInfo> _deviceRows = new BindingList<DL_DeviceInfo>();
        private readonly TabControl _deviceTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ListBox _links = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, HorizontalScrollbar = true };
        private readonly Panel _linkEditor = new Panel { Dock = DockStyle.Bottom, Height = 140 };

        private readonly SceneList _scenes = new SceneList { Dock = DockStyle.Fill };
        private readonly SceneMembersGrid _members = new SceneMembersGrid { Dock = DockStyle.Fill };
        private readonly DeviceSelectionList _sceneDevices = new DeviceSelectionList { MultiSelect = false };
        private readonly TextBox _sceneName = new TextBox { Width = 140 };
        private Scene _shownScene;

        private readonly ListBox _scripts = new ListBox { Dock = DockStyle.Fill };
        private readonly ListBox _items = new ListBox { Dock = DockStyle.Fill };
        private readonly Panel _parameters = new Panel { Dock = DockStyle.Bottom, Height = 160 };
        private ScriptingParametersControl _parameterControl;
        private readonly CheckBox _enabled = new CheckBox { Text = "Enabled", AutoSize = true };
        private readonly ComboBox _sources = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        private readonly ComboBox _kinds = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 240 };
        private readonly TextBox _scriptName = new TextBox { Width = 160 };
        private readonly NumericUpDown _latitude = new NumericUpDown { Minimum = -90, Maximum = 90, DecimalPlaces = 4, Width = 80 };
        private readonly NumericUpDown _longitude = new NumericUpDown { Minimum = -180, Maximum = 180, DecimalPlaces = 4, Width = 80 };

        /// <summary>
        /// The parameter control of each trigger, condition and action type that has one.
        /// </summary>
        private static readonly Dictionary<Type, Func<ScriptingParametersControl>> ParameterControls = new Dictionary<Type, Func<ScriptingParametersControl>>
        {
            { typeof(TimeOfTheDayTrigger), () => new TimeParameterControl() },
            { typeof(SunriseTrigger), () => new SunriseAdjustParameterControl() },
            { typeof(SunsetTrigger), () => new SunsetAdjustParameterControl() },
            { typeof(OnX10Trigger), () => new X10TriggerParameterControl() },
            { typeof(DimmerCondition), () => new OnLevelParametersControl(false) },
            { typeof(RelayCondition), () => new RelayParametersControl() },
            { typeof(ThermostatCondition), () => new ThermostatParametersControl() },
            { typeof(ThermostatFanCondition), () => new ThermostatFanConditionControl() },
            { typeof(ThermostatHumidityCondition), () => new ThermostatHumidityConditionControl() },
            { typeof(ThermostatModeCondition), () => new ThermostatModeConditionControl() },
            { typeof(ThermostatTemperatureCondition), () => new ThermostatTemperatureConditionControl() },
            { typeof(SetTempLincCoolPoint), () => new TempLincCoolPointControl() },
            { typeof(SetTempLincHeatPoint), () => new TempLincHeatPointControl() },
            { typeof(SetTempLincHumidHighPoint), () => new TempLincHumidHighControl() },
            { typeof(SetTempLincHumidLowPoint), () => new TempLincHumidLowControl() },
        };

        /// <summary>
        /// The link editor of each responder link type; a TempLinc's links have their own.
        /// </summary>
        private static readonly Dictionary<Type, Func<LinkEditControl>> LinkEditors = new Dictionary<Type, Func<LinkEditControl>>
        {
            { typeof(DimmableLightingLink), () => new LinkDimmableLightingEdit() },
            { typeof(SwitchedLightingLink), () => new LinkSwitchedLightingEdit() },
            { typeof(TemperatureControlLink), () => new LinkTemperatureEdit() },
            { typeof(LockingLink), () => new LockingLinkEdit() },
            { typeof(ITempLinc), () => new TempLincLinkEdit() },
        };

        public MainForm(IGallalixCore core)
        {
            _core = core;
            Text = "Home";
            Width = 1100;
            Height = 720;

            TabControl tabs = new TabControl { Dock = DockStyle.Fill, AllowDrop = true };
            tabs.DragOver += Tabs_DragOver;
            tabs.TabPages.Add(Page("Devices", DevicesPage()));
            tabs.TabPages.Add(Page("Scenes", ScenesPage()));
            tabs.TabPages.Add(Page("Events and Timers", ScriptsPage()));
            tabs.TabPages.Add(Page("Logs", LogsPage()));
            Controls.Add(tabs);

            _core.ActiveDeviceListChanged += Core_ActiveDeviceListChanged;
            _devices.SelectedItemChanged += delegate { ShowDevice(); };
            _links.SelectedIndexChanged += delegate { ShowLinkEditor(); };
            _scenes.SelectedSceneChanged += delegate { ShowMembers(); };
            _scripts.SelectedIndexChanged += delegate { ShowItems(); };
            _items.SelectedIndexChanged += delegate { ShowParameters(); };

            LoadDevices();
            _scenes.LoadScenes();
            LoadScripts();
        }

        #region Layout helpers
        private static TabPage Page(string text, Control content)
        {
            TabPage page = new TabPage(text);
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            return page;
        }

        private static Button Button(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// A row of buttons under the given content; the two fill the place they are put in.
        /// </summary>
        private static Control WithButtons(Control content, params Control[] buttons)
        {
            Panel panel = new Panel { Dock = DockStyle.Fill };
            FlowLayoutPanel row = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            row.Controls.AddRange(buttons);
            content.Dock = DockStyle.Fill;
            panel.Controls.Add(content);
            panel.Controls.Add(row);
            return panel;
        }

        private static SplitContainer Split(Control left, Control right, int leftWidth)
        {
            // Wide enough for the distance to take before the window docks it.
            SplitContainer split = new SplitContainer { Width = 2000, FixedPanel = FixedPanel.Panel1 };
            split.SplitterDistance = leftWidth;
            left.Dock = DockStyle.Fill;
            right.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(left);
            split.Panel2.Controls.Add(right);
            return split;
        }
        #endregion

        #region Devices
        private Control DevicesPage()
        {
            TableLayoutPanel add = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 32, ColumnCount = 3 };
            add.Controls.Add(_address, 0, 0);
            add.Controls.Add(_deviceType, 1, 0);
            add.Controls.Add(Button("Add device", AddDevice_Click), 2, 0);
            // The kind of a device that doesn't answer (an X10 module) is picked from the catalogue.
            _deviceType.Items.Add("Ask the device");
            foreach (DeviceTypeRecord record in _core.GetAllAvailableDevices())
                _deviceType.Items.Add(new Item<DeviceTypeRecord>(record, record.DisplayName));
            _deviceType.SelectedIndex = 0;
            ContextMenuStrip menu = new ContextMenuStrip();
            // The grid shows the items of a device row by their names.
            menu.Items.Add(new ToolStripMenuItem("Remove device...", null, RemoveDevice_Click, "deleteToolStripMenuItem"));
            _devices.DeviceMenuStrip = menu;
            Panel list = new Panel();
            list.Controls.Add(_devices);
            list.Controls.Add(add);
            list.Controls.Add(IPDeviceButtons());
            return Split(list, _deviceTabs, 430);
        }

        /// <summary>
        /// The grid is bound to the rows once; UpdateDeviceRows changes them.
        /// </summary>
        private void LoadDevices()
        {
            UpdateDeviceRows();
            _devices.BindToDataSource(_deviceRows);
        }

        /// <summary>
        /// Brings the rows in line with the devices listed: the core's active devices and the
        /// devices on the IP network (the cameras and the iTachs). A device gone loses its row and a
        /// new one gets one; the other rows stay as they are, expanded or selected. Each row
        /// follows its device's names.
        /// </summary>
        private void UpdateDeviceRows()
        {
            List<IDevice> devices;
            lock (_core.ActiveDevices.SyncRoot)
                devices = _core.ActiveDevices.Values.Cast<IDevice>().ToList();
            devices.AddRange(GenericDeviceManager.Cameras.Cast<IDevice>().Concat(GenericDeviceManager.ITachs));
            foreach (DL_DeviceInfo row in _deviceRows.Where(r => !devices.Contains(r.Tag)).ToList())
            {
                FollowNames(row.Tag, false);
                _deviceRows.Remove(row);
            }
            foreach (IDevice device in devices.Where(d => !_deviceRows.Any(r => r.Tag == d)).ToList())
            {
                IGallalixDevice gallalix = device as IGallalixDevice;
                DL_DeviceInfo row = gallalix == null ? new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), device)
                    : new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), gallalix);
                row.Groups = GroupRows(device);
                _deviceRows.Add(row);
                FollowNames(device, true);
            }
        }

        private static BindingList<DL_DeviceGroupInfo> GroupRows(IDevice device)
        {
            IGallalixDevice gallalix = device as IGallalixDevice;
            return new BindingList<DL_DeviceGroupInfo>(gallalix == null ? new List<DL_DeviceGroupInfo>()
                : gallalix.GetChannels().Select(c => new DL_DeviceGroupInfo(c)).ToList());
        }

        /// <summary>
        /// A device's row is told of a new name of the device, its room or one of its groups (a
        /// TouchLinc's room), and until the row goes; the device tells it on the core's thread.
        /// </summary>
        private void FollowNames(IDevice device, bool follow)
        {
            IGallalixDevice gallalix = device as IGallalixDevice;
            if (follow)
            {
                device.DisplayNameChanged += Device_NamesChanged;
                device.RoomChanged += Device_NamesChanged;
                if (gallalix != null)
                    gallalix.GroupNameChanged += Device_NamesChanged;
            }
            else
            {
                device.DisplayNameChanged -= Device_NamesChanged;
                device.RoomChanged -= Device_NamesChanged;
                if (gallalix != null)
                    gallalix.GroupNameChanged -= Device_NamesChanged;
            }
        }

        private void Device_NamesChanged(object sender, EventArgs e)
        {
            // A group's new name comes from the group, the others from the device.
            IDevice device = sender as IDevice ?? ((IGallalixChannel)sender).Device;
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate { UpdateDeviceNames(device); }));
        }

        /// <summary>
        /// The row shows the device's names anew, in its place, and its group rows are made anew.
        /// </summary>
        private void UpdateDeviceNames(IDevice device)
        {
            DL_DeviceInfo row = _deviceRows.FirstOrDefault(r => r.Tag == device);
            if (row == null)
                return;
            row.Name = device.DisplayName;
            row.Room = device.Room;
            row.Groups = GroupRows(device);
            _deviceRows.ResetItem(_deviceRows.IndexOf(row));
        }

        private void Core_ActiveDeviceListChanged(object sender, ActiveDeviceListChangedEventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(UpdateDeviceRows));
        }

        /// <summary>
        /// A device that answers is asked who it is; one of the kind picked is made from its
        /// catalogue record (its settings, such as an X10 module's code, are then on its pages).
        /// </summary>
        private void AddDevice_Click(object sender, EventArgs e)
        {
            if (!_address.ValidAddress)
                return;
            Item<DeviceTypeRecord> kind = _deviceType.SelectedItem as Item<DeviceTypeRecord>;
            if (kind == null)
                _core.QueueBackgroundTask(new AutoCreateDeviceTask(_address.Address), TaskPriority.High);
            else
            {
                DeviceCreationResult created = _core.CreateDevice(_address.Address, kind.Value);
                if (created.Success)
                    _core.ActivateDevice(created.Device);
            }
        }

        /// <summary>
        /// Takes the selected devices out of the core's list, and their links out of the other
        /// devices when the user says so.
        /// </summary>
        private void RemoveDevice_Click(object sender, EventArgs e)
        {
            List<IGallalixDevice> devices = _devices.GetSelectedDevices().OfType<IGallalixDevice>().Distinct().ToList();
            if (devices.Count == 0)
                return;
            DialogResult answer = MessageBox.Show(this, string.Format("Remove {0}?\n\nRemove the links to it from the other devices too?",
                string.Join(", ", devices.Select(d => d.DisplayName + " " + d.Address.StringAddress()))), "Remove device", MessageBoxButtons.YesNoCancel);
            if (answer != DialogResult.Cancel)
                foreach (IGallalixDevice device in devices)
                    _core.DeactivateDevice(device.Address, answer == DialogResult.Yes);
        }

        /// <summary>
        /// Shows the controls the selected device's UI factory gives, and its links.
        /// </summary>
        private void ShowDevice()
        {
            ReleaseDevice();
            IDevice selected = _devices.SelectedDevice;
            IGallalixDevice device = selected as IGallalixDevice;
            if (device == null)
            {
                // A camera or an iTach: its properties page alone.
                DevicePropertiesBase page = selected == null ? null : MeltaLiaManager.Instance[selected].GetDevicePropertiesUI();
                if (page != null)
                {
                    page.SetDevice(selected);
                    _deviceTabs.TabPages.Add(Page("Properties", page));
                }
                return;
            }
            DeviceUIFactory factory = MeltaLiaManager.Instance[device];

            DeviceControlBase control = factory.GetDeviceControlUI();
            DirectControlUI buttons = control as DirectControlUI;
            if (control != null)
            {
                control.SetDevice(device);
                if (buttons != null)
                    buttons.Channel = _devices.SelectedChannel ?? device.GetChannels().FirstOrDefault();
                _deviceTabs.TabPages.Add(Page("Control", control));
            }
            DeviceDirectControl direct = factory.GetDeviceDirectControl();
            if (direct != null)
            {
                direct.SetDevice(device);
                _deviceTabs.TabPages.Add(Page("Direct control", direct));
            }
            DeviceChannels channels = factory.GetDeviceChannelsControl();
            if (channels != null)
            {
                channels.SetDevice(device);
                // The channel chosen here is the one the control's buttons drive.
                if (buttons != null)
                    channels.SelectionChanged += delegate { buttons.Channel = channels.GetCurrentChannel() ?? buttons.Channel; };
                _deviceTabs.TabPages.Add(Page("Channels", channels));
            }
            DevicePropertiesBase properties = factory.GetDevicePropertiesUI();
            if (properties != null)
            {
                properties.SetDevice(device);
                _deviceTabs.TabPages.Add(Page("Properties", properties));
            }
            DevicePropertiesControl propertiesControl = factory.GetDevicePropertiesControl();
            if (propertiesControl != null)
            {
                propertiesControl.SetDevice(device);
                _deviceTabs.TabPages.Add(Page(properties == null ? "Properties" : "All properties", propertiesControl));
            }

            _links.Items.Clear();
            _linkEditor.Controls.Clear();
            foreach (GallalixLink link in _core.GetLinksForDevice(device))
                _links.Items.Add(LinkItem(link));
            Panel links = new Panel();
            links.Controls.Add(WithButtons(_links, Button("Save link", SaveLink_Click), Button("Edit selected links...", EditLinks_Click)));
            links.Controls.Add(_linkEditor);
            _deviceTabs.TabPages.Add(Page("Links", links));
        }

        /// <summary>
        /// The pages of the device shown let it go and are disposed, so none is left listening to
        /// the device (under Mono its handler throws on the core's thread and the device's later
        /// listeners miss the event) or working for it. The link list and its editor stay with the
        /// window.
        /// </summary>
        private void ReleaseDevice()
        {
            List<TabPage> pages = _deviceTabs.TabPages.Cast<TabPage>().ToList();
            foreach (Control page in pages.SelectMany(p => p.Controls.Cast<Control>()))
            {
                if (page is DeviceControlBase)
                    ((DeviceControlBase)page).SetDevice(null);
                else if (page is DevicePropertiesBase)
                    ((DevicePropertiesBase)page).SetDevice(null);
                else if (page is DeviceChannels)
                    ((DeviceChannels)page).SetDevice(null);
                else if (page is DeviceDirectControl)
                {
                    ((DeviceDirectControl)page).UnsetDevice();
                    ((DeviceDirectControl)page).SetDevice(null);
                }
            }
            // Under Mono a tab control loses track of its pages when the focus leaves a page that
            // is being removed: the focus, or the active control that a closed dialog left in a
            // page, goes to the device list first.
            if (_deviceTabs.ContainsFocus || _deviceTabs.Contains(_deviceTabs.GetContainerControl().ActiveControl))
                _devices.Select();
            foreach (Control kept in new Control[] { _links, _linkEditor })
                if (kept.Parent != null)
                    kept.Parent.Controls.Remove(kept);
            _deviceTabs.TabPages.Clear();
            foreach (TabPage page in pages)
                page.Dispose();
        }

        private IEnumerable<ResponderLink> SelectedResponderLinks()
        {
            return _links.SelectedItems.Cast<Item<GallalixLink>>().Select(i => i.Value.ResponderLink).Where(l => l != null);
        }

        private void ShowLinkEditor()
        {
            _linkEditor.Controls.Clear();
            ResponderLink link = SelectedResponderLinks().FirstOrDefault();
            Func<LinkEditControl> create;
            if (link != null && LinkEditors.TryGetValue(link.Responder.Device is ITempLinc ? typeof(ITempLinc) : link.GetType(), out create))
            {
                LinkEditControl editor = create();
                editor.Dock = DockStyle.Fill;
                // Added first: a ramp rate list is filled once its handle is made.
                _linkEditor.Controls.Add(editor);
                editor.SetLink(link);
            }
        }

        /// <summary>
        /// The editor writes into the link when it loses the focus (to this button); the link
        /// is then saved to its responder channel and written to the device.
        /// </summary>
        private void SaveLink_Click(object sender, EventArgs e)
        {
            SaveLinks(SelectedResponderLinks().Take(1).ToList());
        }

        /// <summary>
        /// Saves the links to their responder channels, then syncs the link table of each device
        /// whose links changed, as the core does when it creates or deletes a link.
        /// </summary>
        private void SaveLinks(List<ResponderLink> links)
        {
            List<IGallalixDevice> changed = links.Where(l => l.Responder.SaveLink(l)).Select(l => l.Responder.Device).Distinct().ToList();
            foreach (IGallalixDevice device in changed.Where(d => !d.DeviceSleeps()))
                device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
            for (int i = 0; i < _links.Items.Count; i++)
                _links.Items[i] = LinkItem(((Item<GallalixLink>)_links.Items[i]).Value);
            ShowLinkEditor();
        }

        private static Item<GallalixLink> LinkItem(GallalixLink link)
        {
            return new Item<GallalixLink>(link, LinkEditControl.FormatLinkInfo(link));
        }

        private void EditLinks_Click(object sender, EventArgs e)
        {
            List<ResponderLink> links = SelectedResponderLinks().ToList();
            using (MultiLinkEdit edit = new MultiLinkEdit())
            {
                edit.SetLinks(links);
                if (edit.ShowDialog(this) == DialogResult.OK)
                    SaveLinks(links);
            }
        }
        #endregion

        #region Scenes
        private Control ScenesPage()
        {
            Control scenes = WithButtons(_scenes, _sceneName,
                Button("New", delegate { _scenes.CreateNewScene(_sceneName.Text.Trim()); }),
                Button("Rename", RenameScene_Click),
                Button("Remove", delegate { _scenes.RemoveSelectedScenes(); }),
                Button("Copy", delegate { _scenes.CopySelectedSceneToClipboard(); }),
                Button("Paste", Paste_Click));
            _members.GroupChanged += SceneGroup_Changed;
            _members.ChannelsDropped += AddSceneMembers;
            // The page shown lists the devices active now, and the members of those.
            _sceneDevices.VisibleChanged += delegate
            {
                if (!_sceneDevices.Visible)
                    return;
                lock (_core.ActiveDevices.SyncRoot)
                    _sceneDevices.AddDevices(_core.ActiveDevices.Values.ToArray());
                ShowMembers();
            };
            Control choice = WithButtons(_sceneDevices, Button("Add to scene", AddSceneDevice_Click));
            choice.Dock = DockStyle.Bottom;
            choice.Height = 220;
            Panel members = new Panel();
            members.Controls.Add(WithButtons(_members, Button("Response...", EditResponse_Click)));
            members.Controls.Add(choice);
            return Split(scenes, members, 500);
        }

        private static string MemberID(IGallalixChannel channel)
        {
            return string.Format("{0}.{1:X2}", channel.Device.Address.StringAddress(), channel.ChannelID);
        }

        /// <summary>
        /// Shows each device of the selected scene with its groups, those in the scene with their
        /// roles, response and status, which follows the scene's writes to the devices.
        /// </summary>
        private void ShowMembers()
        {
            if (_shownScene != null)
                _shownScene.MemberStatusChanged -= SceneMember_StatusChanged;
            _shownScene = _scenes.SelectedScene;
            BindingList<SL_DeviceInfo> rows = new BindingList<SL_DeviceInfo>();
            if (_shownScene != null)
            {
                _shownScene.MemberStatusChanged += SceneMember_StatusChanged;
                foreach (IGallalixDevice device in _shownScene.GetAllMembers().Select(m => _core.GetActiveDevice(m.MemberAddress)).Where(d => d != null).Distinct())
                {
                    SL_DeviceInfo row = new SL_DeviceInfo(device, true) { Included = true, Groups = new BindingList<SL_DeviceGroupInfo>() };
                    foreach (IGallalixChannel channel in device.GetChannels())
                    {
                        SceneMember member = _shownScene.GetMember(MemberID(channel));
                        SL_DeviceGroupInfo group = new SL_DeviceGroupInfo(member == null ? channel.DisplayName : member.MemberName, channel, true);
                        if (member != null)
                        {
                            group.Included = true;
                            group.IsController = member.IsController;
                            group.IsResponder = member.IsResponder;
                            group.Response = member.GetSettingsDisplay();
                            group.Status = member.Status;
                        }
                        row.Groups.Add(group);
                    }
                    rows.Add(row);
                }
            }
            _members.ShowRows(rows);
        }

        private void SceneMember_StatusChanged(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(ShowMembers));
        }

        /// <summary>
        /// Writes the scene to its devices: links of new and changed members, removals; then shows it.
        /// </summary>
        private void SaveScene(Scene scene)
        {
            scene.SaveToDevices();
            ShowMembers();
        }

        /// <summary>
        /// The channels join the selected scene with the roles their kind allows.
        /// </summary>
        private void AddSceneMembers(IEnumerable<IGallalixChannel> channels)
        {
            Scene scene = _scenes.SelectedScene;
            if (scene == null)
                return;
            foreach (IGallalixChannel channel in channels.Where(c => !scene.ContainsMember(MemberID(c))))
                scene.AddMember(new SceneMember(channel.Device.Address, (byte)channel.ChannelID, true, channel.Device.ChannelCount > 1));
            SaveScene(scene);
        }

        /// <summary>
        /// The device checked in the list joins with its first channel, as a device dragged from
        /// the device list does.
        /// </summary>
        private void AddSceneDevice_Click(object sender, EventArgs e)
        {
            IGallalixDevice device = _sceneDevices.SelectedDevice();
            if (device != null)
                AddSceneMembers(device.GetChannels().Take(1));
        }

        private void SceneGroup_Changed(SL_DeviceGroupInfo group)
        {
            Scene scene = _scenes.SelectedScene;
            if (scene == null)
                return;
            SceneMember member = scene.GetMember(MemberID(group.Tag));
            if (!group.Included)
                scene.RemoveMember(MemberID(group.Tag), false);
            else if (member == null)
                scene.AddMember(new SceneMember(group.Tag.Device.Address, (byte)group.Tag.ChannelID, true, group.Tag.Device.ChannelCount > 1));
            else
            {
                member.IsController = group.IsController;
                member.IsResponder = group.IsResponder;
            }
            SaveScene(scene);
        }

        /// <summary>
        /// The selected scene takes the name in the box, which is written as a member change is.
        /// </summary>
        private void RenameScene_Click(object sender, EventArgs e)
        {
            Scene scene = _scenes.SelectedScene;
            if (scene == null)
                return;
            scene.Name = _sceneName.Text.Trim();
            SaveScene(scene);
        }

        private void Paste_Click(object sender, EventArgs e)
        {
            // Under Mono an empty clipboard gives no data object, where .NET gives an empty one.
            if (Clipboard.GetDataObject() == null)
                return;
            _scenes.PasteSceneFromClipboard();
            if (_scenes.SelectedScene != null)
                SaveScene(_scenes.SelectedScene);
        }

        private void EditResponse_Click(object sender, EventArgs e)
        {
            Scene scene = _scenes.SelectedScene;
            SL_DeviceGroupInfo group = _members.SelectedGroup;
            SceneMember member = scene == null || group == null ? null : scene.GetMember(MemberID(group.Tag));
            SceneResponseEditor editor = member == null ? null : MeltaLiaManager.Instance.GetResponseEditor(member.GroupType);
            if (editor == null)
                return;
            using (editor)
            {
                editor.SetMember(scene, member);
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    editor.SaveResponse();
                    SaveScene(scene);
                }
            }
        }

        /// <summary>
        /// Channels dragged from the device list and held over a page's tab open that page, so they
        /// can be dropped on the scene's members.
        /// </summary>
        private static void Tabs_DragOver(object sender, DragEventArgs e)
        {
            TabControl tabs = (TabControl)sender;
            System.Drawing.Point at = tabs.PointToClient(new System.Drawing.Point(e.X, e.Y));
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(at))
                    tabs.SelectedIndex = i;
        }
        #endregion

        #region Events and Timers
        /// <summary>
        /// The scripts with New, Delete, Test and Enabled, Rename and the location of the sunrise
        /// and sunset triggers; the items of the selected script, with a source node and one of the
        /// kinds it supports to add an item, Remove and Apply; under them the parameter control of
        /// the selected item.
        /// </summary>
        private Control ScriptsPage()
        {
            _scripts.SelectedIndexChanged += delegate { LoadSources(); };
            // The page shown lists the devices active now, as the Scenes page does.
            _sources.VisibleChanged += delegate { if (_sources.Visible) LoadSources(); };
            _sources.SelectedIndexChanged += delegate { ShowKinds(); };
            _enabled.CheckedChanged += delegate
            {
                if (SelectedScript != null)
                    SelectedScript.Enabled = _enabled.Checked;
            };
            ISettingNode location = SLSettings.GetNodeAt("location", true);
            _latitude.Value = location.GetValue<decimal>("latitude", 0m);
            _longitude.Value = location.GetValue<decimal>("longitude", 0m);
            Control scripts = WithButtons(WithButtons(WithButtons(_scripts,
                Button("New", NewScript_Click),
                Button("Delete", DeleteScript_Click),
                Button("Test", delegate { if (SelectedScript != null) SelectedScript.Test(); }),
                _enabled), _scriptName, Button("Rename", RenameScript_Click)),
                new Label { Text = "Latitude, longitude", AutoSize = true }, _latitude, _longitude, Button("Set location", SetLocation_Click));
            Panel items = new Panel();
            items.Controls.Add(WithButtons(_items, _sources, _kinds,
                Button("Add", AddItem_Click), Button("Remove", RemoveItem_Click), Button("Apply", ApplyParameters_Click)));
            items.Controls.Add(_parameters);
            return Split(scripts, items, 400);
        }

        private Script SelectedScript
        {
            get
            {
                Item<Script> script = _scripts.SelectedItem as Item<Script>;
                return script == null ? null : script.Value;
            }
        }

        private void LoadScripts()
        {
            _scripts.Items.Clear();
            foreach (Script script in ScriptManager.Instance.GetAllScripts())
                _scripts.Items.Add(new Item<Script>(script, script.Name));
        }

        private void NewScript_Click(object sender, EventArgs e)
        {
            Script script = ScriptManager.Instance.CreateNewScript();
            ScriptManager.Instance.AddScript(script);
            _scripts.Items.Add(new Item<Script>(script, script.Name));
            _scripts.SelectedIndex = _scripts.Items.Count - 1;
        }

        /// <summary>
        /// The selected script takes the name in the box; it is saved with the scripts.
        /// </summary>
        private void RenameScript_Click(object sender, EventArgs e)
        {
            Script script = SelectedScript;
            string name = _scriptName.Text.Trim();
            if (script == null || name.Length == 0)
                return;
            script.Name = name;
            _scripts.Items[_scripts.SelectedIndex] = new Item<Script>(script, script.Name);
        }

        /// <summary>
        /// The location goes to the settings' "location" node, which the start reads, and to the
        /// clock, which schedules the sunrise and sunset triggers anew.
        /// </summary>
        private void SetLocation_Click(object sender, EventArgs e)
        {
            ISettingNode location = SLSettings.GetNodeAt("location", true);
            location.SetValue("latitude", _latitude.Value);
            location.SetValue("longitude", _longitude.Value);
            ScriptManager.Instance.SetLocationInfo(_latitude.Value, _longitude.Value);
        }

        private void DeleteScript_Click(object sender, EventArgs e)
        {
            if (SelectedScript == null)
                return;
            ScriptManager.Instance.DeleteScript(SelectedScript);
            LoadScripts();
            ShowItems();
        }

        private void ShowItems()
        {
            _items.Items.Clear();
            ShowParameters();
            Item<Script> script = _scripts.SelectedItem as Item<Script>;
            _enabled.Checked = script != null && script.Value.Enabled;
            if (script == null)
                return;
            IEnumerable<ScriptingItem> items = script.Value.GetTriggers().Cast<ScriptingItem>()
                .Concat(script.Value.GetConditions()).Concat(script.Value.GetActions());
            foreach (ScriptingItem item in items)
                _items.Items.Add(new Item<ScriptingItem>(item, item.DisplayName));
        }

        /// <summary>
        /// The nodes an item can be made for: the core's own and the channels of the active devices.
        /// </summary>
        private void LoadSources()
        {
            ScriptManager scripts = ScriptManager.Instance;
            List<IScriptingNode> nodes = new List<IScriptingNode> { scripts.Clock, scripts.Calendar, scripts.X10Scripting, scripts.SystemScripts, scripts.EmailAlert, scripts.GallalixScripting };
            lock (_core.ActiveDevices.SyncRoot)
                nodes.AddRange(_core.ActiveDevices.Values.SelectMany(d => d.GetChannels()).OfType<IScriptingNode>());
            _sources.Items.Clear();
            foreach (IScriptingNode node in nodes)
            {
                IGallalixChannel channel = node as IGallalixChannel;
                string address = channel == null ? string.Empty : channel.Device.Address.StringAddress() + " ";
                _sources.Items.Add(new Item<IScriptingNode>(node, address + node.SourceName.Replace("\r\n", string.Empty)));
            }
            ShowKinds();
        }

        private void ShowKinds()
        {
            _kinds.Items.Clear();
            Item<IScriptingNode> source = _sources.SelectedItem as Item<IScriptingNode>;
            if (source != null)
                foreach (ScriptingItemDescriptor kind in source.Value.GetSupportedScriptingDescriptors() ?? new ScriptingItemDescriptor[0])
                    _kinds.Items.Add(new Item<ScriptingItemDescriptor>(kind, kind.DescriptorType + ": " + kind.DisplayName));
        }

        /// <summary>
        /// Gives the selected script its items as changed, through the core's updates, which register
        /// the triggers anew: the clock takes a trigger's changed time. The list shows the labels
        /// anew, with the given item selected.
        /// </summary>
        private void UpdateItems(Func<IEnumerable<ScriptingItem>, IEnumerable<ScriptingItem>> change, ScriptingItem selected)
        {
            Script script = SelectedScript;
            script.UpdateTriggers(change(script.GetTriggers()).OfType<Trigger>().ToList());
            script.UpdateConditions(change(script.GetConditions()).OfType<Condition>().ToList());
            script.UpdateActions(change(script.GetActions()).OfType<Gallalix.Scripting.Action>().ToList());
            ShowItems();
            _items.SelectedIndex = _items.Items.Cast<Item<ScriptingItem>>().ToList().FindIndex(i => i.Value == selected);
        }

        private void AddItem_Click(object sender, EventArgs e)
        {
            Item<IScriptingNode> source = _sources.SelectedItem as Item<IScriptingNode>;
            Item<ScriptingItemDescriptor> kind = _kinds.SelectedItem as Item<ScriptingItemDescriptor>;
            if (SelectedScript == null || source == null || kind == null)
                return;
            ScriptingItem item = ScriptManager.Instance.CreateDefaultScriptingItem(kind.Value, source.Value);
            UpdateItems(items => items.Concat(new[] { item }), item);
        }

        private void RemoveItem_Click(object sender, EventArgs e)
        {
            Item<ScriptingItem> item = _items.SelectedItem as Item<ScriptingItem>;
            if (item != null)
                UpdateItems(items => items.Where(i => i != item.Value), null);
        }

        /// <summary>
        /// The selected item's parameter control, for a message action the message editor, for a
        /// mail action its fields.
        /// </summary>
        private void ShowParameters()
        {
            _parameters.Controls.Clear();
            _parameterControl = null;
            Item<ScriptingItem> item = _items.SelectedItem as Item<ScriptingItem>;
            Func<ScriptingParametersControl> create;
            SendGallalixAction message = item == null ? null : item.Value as SendGallalixAction;
            if (item != null && ParameterControls.TryGetValue(item.Value.GetType(), out create))
            {
                _parameterControl = create();
                _parameterControl.Dock = DockStyle.Fill;
                _parameters.Controls.Add(_parameterControl);
                _parameterControl.SetValues(item.Value);
            }
            else if (message != null)
                _parameters.Controls.Add(Button("Message...", delegate { EditMessage(message); }));
            else if (item != null && item.Value is EmailAlertAction)
                _parameters.Controls.Add(Fields(item.Value, "Recipient", "CarbonCopy", "Subject", "Body"));
            else if (item != null && item.Value.Descriptor == ScriptingItemDescriptor.Get("SystemMaintenance"))
                _parameters.Controls.Add(Fields(GlobalSettings.Instance, "FullSync", "CreateChangeReport", "ChangeReportEmails"));
        }

        /// <summary>
        /// Fields that no control of the library edits: a mail action's recipients, subject and
        /// body; the system maintenance's options, which are global settings. Each box writes into
        /// its property as it is typed or ticked.
        /// </summary>
        private static Control Fields(object source, params string[] properties)
        {
            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            foreach (string property in properties)
            {
                bool flag = TypeDescriptor.GetProperties(source)[property].PropertyType == typeof(bool);
                Control box = flag ? (Control)new CheckBox { Name = property } : new TextBox { Name = property, Width = 400 };
                box.DataBindings.Add(flag ? "Checked" : "Text", source, property, false, DataSourceUpdateMode.OnPropertyChanged);
                fields.Controls.Add(new Label { Text = property, AutoSize = true });
                fields.Controls.Add(box);
            }
            return fields;
        }

        private void EditMessage(SendGallalixAction message)
        {
            using (CommandEditor editor = new CommandEditor(message.DisplayName, message.MessageHexString))
            {
                if (editor.ShowDialog(this) != DialogResult.OK)
                    return;
                message.MessageHexString = editor.Message;
                UpdateItems(items => items, message);
            }
        }

        /// <summary>
        /// Writes the parameter control's values into the selected item, and gives the script its
        /// items anew, so a trigger runs at its new time.
        /// </summary>
        private void ApplyParameters_Click(object sender, EventArgs e)
        {
            Item<ScriptingItem> item = _items.SelectedItem as Item<ScriptingItem>;
            if (item != null && _parameterControl != null)
                _parameterControl.GetValues(item.Value);
            if (item != null)
                UpdateItems(items => items, item.Value);
        }
        #endregion

        #region Logs
        private readonly BindableAppender _appLog = new BindableAppender();
        private readonly BindableAppenderEx _activity = new BindableAppenderEx();

        /// <summary>
        /// The application log from the chosen level up, and the device activity that the devices
        /// report (room, device, ID, group, command): each appender joins the logging and is bound
        /// to its grid on this thread, until the window closes. The mail account that alerts, change
        /// reports and the log collector send with, and the log collector, started as this program
        /// starts it.
        /// </summary>
        private Control LogsPage()
        {
            _appLog.Configure();
            _activity.Configure();
            _appLog.AttachUI();
            _activity.AttachUI();
            FormClosed += delegate
            {
                log4net.Repository.Hierarchy.Logger root = ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root;
                root.RemoveAppender(_appLog);
                root.RemoveAppender(_activity);
            };

            ComboBox level = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "LevelName" };
            for (int order = 12; order > 0; order--)
                level.Items.Add((LogLevelDescription)order);
            level.SelectedItem = (LogLevelDescription)_appLog.MinLogLevel;
            level.SelectedIndexChanged += delegate { _appLog.MinLogLevel = ((LogLevelDescription)level.SelectedItem).Level; };
            Panel appLog = new Panel();
            appLog.Controls.Add(LogGrid(_appLog, "TimeStamp", "Level", "LoggerName", "RenderedMessage"));
            appLog.Controls.Add(level);

            Control views = Split(appLog, LogGrid(_activity, "Time", "Room", "DeviceName", "DeviceID", "Group", "Command"), 550);
            return WithButtons(views, Button("Mail account...", MailAccount_Click), Button("Send logs...", SendLogs_Click));
        }

        /// <summary>
        /// The appender's entries are known by their properties only once it holds some; Mono's
        /// grid doesn't look for them again when its list changes, so it is bound again until its
        /// columns are.
        /// </summary>
        private static DataGridView LogGrid(IBindingList log, params string[] properties)
        {
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            foreach (string property in properties)
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = property, DataPropertyName = property, HeaderText = property });
            grid.Columns[properties.Length - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.DataSource = log;
            log.ListChanged += delegate
            {
                if (!grid.Columns[0].IsDataBound)
                {
                    grid.DataSource = null;
                    grid.DataSource = log;
                }
            };
            return grid;
        }

        private void MailAccount_Click(object sender, EventArgs e)
        {
            using (MailAccountDialog dialog = new MailAccountDialog())
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// The log collector beside this program; argument 1 tells it that this program started it.
        /// </summary>
        private void SendLogs_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(
                System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HLogCollector.exe"), "1") { UseShellExecute = false });
        }
        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SaveCameras();
            _core.ActiveDeviceListChanged -= Core_ActiveDeviceListChanged;
            foreach (DL_DeviceInfo row in _deviceRows)
                FollowNames(row.Tag, false);
            ReleaseDevice();
            base.OnFormClosed(e);
        }

        #region Cameras and iTachs
        /// <summary>
        /// Under the device list: a camera or an iTach is added, and the selected one removed. The
        /// cameras are the settings' "cameras" node, through the TouchLinc's SettingsHelper; the
        /// iTachs are written to their list file at once.
        /// </summary>
        private Control IPDeviceButtons()
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(Button("Add camera", AddCamera_Click));
            buttons.Controls.Add(Button("Add iTach", AddITach_Click));
            buttons.Controls.Add(Button("Remove camera or iTach", RemoveIPDevice_Click));
            return buttons;
        }

        private void AddCamera_Click(object sender, EventArgs e)
        {
            // The helper checks for the settings file when first used; a first start has none yet.
            SLSettings.Save(true);
            // The camera takes the ID that CreateCamera gives its node.
            Camera camera = new Camera { ID = SettingsHelper.INSTANCE.GetCameraMaxId() + 1 };
            camera.DisplayName = "Camera " + camera.ID;
            SettingsHelper.INSTANCE.CreateCamera(string.Empty, camera.DisplayName, camera.Frequency);
            GenericDeviceManager.Cameras.Add(camera);
            UpdateDeviceRows();
        }

        private void AddITach_Click(object sender, EventArgs e)
        {
            ITach iTach = new ITach { ID = GenericDeviceManager.ITachs.Select(i => i.ID).DefaultIfEmpty().Max() + 1 };
            iTach.DisplayName = "iTach " + iTach.ID;
            GenericDeviceManager.ITachs.Add(iTach);
            new ITachList().SaveData();
            UpdateDeviceRows();
        }

        private void RemoveIPDevice_Click(object sender, EventArgs e)
        {
            Camera camera = _devices.SelectedDevice as Camera;
            ITach iTach = _devices.SelectedDevice as ITach;
            if (camera != null)
            {
                SettingsHelper.INSTANCE.RemoveCamera(camera.ID.ToString());
                GenericDeviceManager.Cameras.Remove(camera);
            }
            else if (iTach != null)
            {
                GenericDeviceManager.ITachs.Remove(iTach);
                new ITachList().SaveData();
            }
            UpdateDeviceRows();
        }

        /// <summary>
        /// Each camera's settings, as its page left them, go to its node: all of them (the model
        /// and its commands too), then address, name and refresh time through the helper, which
        /// saves the settings file.
        /// </summary>
        private static void SaveCameras()
        {
            foreach (Camera camera in GenericDeviceManager.Cameras)
            {
                GenericDeviceSettingsHelper.SaveDevice(SettingsHelper.INSTANCE.GetCamera(camera.ID.ToString()), camera);
                SettingsHelper.INSTANCE.UpdateCamera(camera.ID.ToString(), camera.Url, camera.DisplayName, camera.Frequency);
            }
        }
        #endregion

        /// <summary>
        /// A list entry: the object and the text shown for it.
        /// </summary>
        private class Item<T>
        {
            public readonly T Value;
            private readonly string _text;

            public Item(T value, string text)
            {
                Value = value;
                _text = text;
            }

            public override string ToString()
            {
                return _text;
            }
        }
    }
}
