using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Tasks;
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
    /// The main window: the device list with add-device by address, and for the selected device
    /// the controls its UI factory gives (control, channels, properties) and its links with the
    /// link editors, for a camera or an iTach its properties page; the scene list with its members
    /// and response editors; the Events and Timers
    /// scripts with the parameter control of each trigger, condition and action.
    /// </summary>
    public class MainForm : Form
    {
        private readonly IGallalixCore _core;

        private readonly DeviceGrid _devices = new DeviceGrid { Dock = DockStyle.Fill };
        private readonly InsteonAddressEdit _address = new InsteonAddressEdit { Dock = DockStyle.Fill };
        private readonly TabControl _deviceTabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ListBox _links = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended };
        private readonly Panel _linkEditor = new Panel { Dock = DockStyle.Bottom, Height = 140 };

        private readonly SceneList _scenes = new SceneList { Dock = DockStyle.Fill };
        private readonly ListBox _members = new ListBox { Dock = DockStyle.Fill };

        private readonly ListBox _scripts = new ListBox { Dock = DockStyle.Fill };
        private readonly ListBox _items = new ListBox { Dock = DockStyle.Fill };
        private readonly Panel _parameters = new Panel { Dock = DockStyle.Bottom, Height = 160 };
        private ScriptingParametersControl _parameterControl;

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
        /// The link editor of each responder link type.
        /// </summary>
        private static readonly Dictionary<Type, Func<LinkEditControl>> LinkEditors = new Dictionary<Type, Func<LinkEditControl>>
        {
            { typeof(DimmableLightingLink), () => new LinkDimmableLightingEdit() },
            { typeof(SwitchedLightingLink), () => new LinkSwitchedLightingEdit() },
            { typeof(TemperatureControlLink), () => new LinkTemperatureEdit() },
            { typeof(LockingLink), () => new LockingLinkEdit() },
        };

        public MainForm(IGallalixCore core)
        {
            _core = core;
            Text = "Home";
            Width = 1100;
            Height = 720;

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(Page("Devices", DevicesPage()));
            tabs.TabPages.Add(Page("Scenes", ScenesPage()));
            tabs.TabPages.Add(Page("Events and Timers", ScriptsPage()));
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
            TableLayoutPanel add = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 32, ColumnCount = 2 };
            add.Controls.Add(_address, 0, 0);
            add.Controls.Add(Button("Add device", AddDevice_Click), 1, 0);
            Panel list = new Panel();
            list.Controls.Add(_devices);
            list.Controls.Add(add);
            list.Controls.Add(IPDeviceButtons());
            return Split(list, _deviceTabs, 430);
        }

        private void LoadDevices()
        {
            BindingList<DL_DeviceInfo> rows = new BindingList<DL_DeviceInfo>();
            lock (_core.ActiveDevices.SyncRoot)
            {
                foreach (IGallalixDevice device in _core.ActiveDevices.Values)
                {
                    DL_DeviceInfo row = new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), device);
                    row.Groups = new BindingList<DL_DeviceGroupInfo>(device.GetChannels().Select(c => new DL_DeviceGroupInfo(c)).ToList());
                    rows.Add(row);
                }
            }
            // The devices on the IP network: the cameras and the iTachs.
            foreach (IDevice device in GenericDeviceManager.Cameras.Cast<IDevice>().Concat(GenericDeviceManager.ITachs))
                rows.Add(new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), device) { Groups = new BindingList<DL_DeviceGroupInfo>() });
            _devices.BindToDataSource(rows);
        }

        private void Core_ActiveDeviceListChanged(object sender, ActiveDeviceListChangedEventArgs e)
        {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(LoadDevices));
        }

        private void AddDevice_Click(object sender, EventArgs e)
        {
            if (_address.ValidAddress)
                _core.QueueBackgroundTask(new AutoCreateDeviceTask(_address.Address), TaskPriority.High);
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
            if (control != null)
            {
                control.SetDevice(device);
                DirectControlUI buttons = control as DirectControlUI;
                if (buttons != null)
                    buttons.Channel = _devices.SelectedChannel ?? device.GetChannels().FirstOrDefault();
                _deviceTabs.TabPages.Add(Page("Control", control));
            }
            DeviceChannels channels = factory.GetDeviceChannelsControl();
            if (channels != null)
            {
                channels.SetDevice(device);
                _deviceTabs.TabPages.Add(Page("Channels", channels));
            }
            DevicePropertiesBase properties = factory.GetDevicePropertiesUI();
            if (properties != null)
            {
                properties.SetDevice(device);
                _deviceTabs.TabPages.Add(Page("Properties", properties));
            }
            else
            {
                DevicePropertiesControl propertiesControl = factory.GetDevicePropertiesControl();
                if (propertiesControl != null)
                {
                    propertiesControl.SetDevice(device);
                    _deviceTabs.TabPages.Add(Page("Properties", propertiesControl));
                }
            }

            _links.Items.Clear();
            foreach (GallalixLink link in _core.GetLinksForDevice(device))
                _links.Items.Add(new Item<GallalixLink>(link, LinkEditControl.FormatLinkInfo(link)));
            Panel links = new Panel();
            links.Controls.Add(WithButtons(_links, Button("Save link", SaveLink_Click), Button("Edit selected links...", EditLinks_Click)));
            links.Controls.Add(_linkEditor);
            _deviceTabs.TabPages.Add(Page("Links", links));
        }

        /// <summary>
        /// The pages of the device shown let it go before they are dropped, so none that the window
        /// disposes is left listening to the device (under Mono its handler throws on the core's
        /// thread and the device's later listeners miss the event).
        /// </summary>
        private void ReleaseDevice()
        {
            foreach (Control page in _deviceTabs.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.Cast<Control>()))
            {
                if (page is DeviceControlBase)
                    ((DeviceControlBase)page).SetDevice(null);
                else if (page is DevicePropertiesBase)
                    ((DevicePropertiesBase)page).SetDevice(null);
            }
            _deviceTabs.TabPages.Clear();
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
            if (link != null && LinkEditors.TryGetValue(link.GetType(), out create))
            {
                LinkEditControl editor = create();
                editor.SetLink(link);
                editor.Dock = DockStyle.Fill;
                _linkEditor.Controls.Add(editor);
            }
        }

        /// <summary>
        /// The editor writes into the link when it loses the focus (to this button); the link
        /// is then saved to its responder channel.
        /// </summary>
        private void SaveLink_Click(object sender, EventArgs e)
        {
            foreach (ResponderLink link in SelectedResponderLinks().Take(1))
                link.Responder.SaveLink(link);
        }

        private void EditLinks_Click(object sender, EventArgs e)
        {
            List<ResponderLink> links = SelectedResponderLinks().ToList();
            using (MultiLinkEdit edit = new MultiLinkEdit())
            {
                edit.SetLinks(links);
                if (edit.ShowDialog(this) == DialogResult.OK)
                    foreach (ResponderLink link in links)
                        link.Responder.SaveLink(link);
            }
        }
        #endregion

        #region Scenes
        private Control ScenesPage()
        {
            Control scenes = WithButtons(_scenes,
                Button("New", delegate { _scenes.CreateNewScene(null); }),
                Button("Remove", delegate { _scenes.RemoveSelectedScenes(); }),
                Button("Copy", delegate { _scenes.CopySelectedSceneToClipboard(); }),
                Button("Paste", delegate { _scenes.PasteSceneFromClipboard(); }));
            return Split(scenes, WithButtons(_members, Button("Response...", EditResponse_Click)), 500);
        }

        private void ShowMembers()
        {
            _members.Items.Clear();
            Scene scene = _scenes.SelectedScene;
            if (scene != null)
                foreach (SceneMember member in scene.GetAllMembers())
                    _members.Items.Add(new Item<SceneMember>(member, member.MemberName));
        }

        private void EditResponse_Click(object sender, EventArgs e)
        {
            Item<SceneMember> member = _members.SelectedItem as Item<SceneMember>;
            SceneResponseEditor editor = member == null ? null : MeltaLiaManager.Instance.GetResponseEditor(member.Value.GroupType);
            if (editor == null)
                return;
            using (editor)
            {
                editor.SetMember(_scenes.SelectedScene, member.Value);
                if (editor.ShowDialog(this) == DialogResult.OK)
                    editor.SaveResponse();
            }
        }
        #endregion

        #region Events and Timers
        private Control ScriptsPage()
        {
            Panel items = new Panel();
            items.Controls.Add(WithButtons(_items, Button("Apply", ApplyParameters_Click)));
            items.Controls.Add(_parameters);
            return Split(_scripts, items, 400);
        }

        private void LoadScripts()
        {
            _scripts.Items.Clear();
            foreach (Script script in ScriptManager.Instance.GetAllScripts())
                _scripts.Items.Add(new Item<Script>(script, script.Name));
        }

        private void ShowItems()
        {
            _items.Items.Clear();
            Item<Script> script = _scripts.SelectedItem as Item<Script>;
            if (script == null)
                return;
            IEnumerable<ScriptingItem> items = script.Value.GetTriggers().Cast<ScriptingItem>()
                .Concat(script.Value.GetConditions()).Concat(script.Value.GetActions());
            foreach (ScriptingItem item in items)
                _items.Items.Add(new Item<ScriptingItem>(item, item.DisplayName));
        }

        private void ShowParameters()
        {
            _parameters.Controls.Clear();
            _parameterControl = null;
            Item<ScriptingItem> item = _items.SelectedItem as Item<ScriptingItem>;
            Func<ScriptingParametersControl> create;
            if (item != null && ParameterControls.TryGetValue(item.Value.GetType(), out create))
            {
                _parameterControl = create();
                _parameterControl.Dock = DockStyle.Fill;
                _parameters.Controls.Add(_parameterControl);
                _parameterControl.SetValues(item.Value);
            }
        }

        private void ApplyParameters_Click(object sender, EventArgs e)
        {
            Item<ScriptingItem> item = _items.SelectedItem as Item<ScriptingItem>;
            if (item != null && _parameterControl != null)
                _parameterControl.GetValues(item.Value);
        }
        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            SaveCameras();
            _core.ActiveDeviceListChanged -= Core_ActiveDeviceListChanged;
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
            LoadDevices();
        }

        private void AddITach_Click(object sender, EventArgs e)
        {
            ITach iTach = new ITach { ID = GenericDeviceManager.ITachs.Select(i => i.ID).DefaultIfEmpty().Max() + 1 };
            iTach.DisplayName = "iTach " + iTach.ID;
            GenericDeviceManager.ITachs.Add(iTach);
            new ITachList().SaveData();
            LoadDevices();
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
            LoadDevices();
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
