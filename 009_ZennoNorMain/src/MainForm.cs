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

namespace ZennoNor.Main
{
    /// <summary>
    /// The main window: the device list with add-device by address (the kind asked of the device or
    /// picked from the catalogue) and its menu, and for the selected device the controls its UI
    /// factory gives (control, direct control, channels, properties) and its links with the
    /// link editors, for a camera or an iTach its properties page; the scene list with its members
    /// and response editors; the Events and Timers
    /// scripts with the parameter control of each trigger, condition and action.
    /// </summary>
    public class MainForm : Form
    {
        private readonly IGallalixCore _core;

        private readonly DeviceGrid _devices = new DeviceGrid { Dock = DockStyle.Fill };
        private readonly InsteonAddressEdit _address = new InsteonAddressEdit { Dock = DockStyle.Fill };
        private readonly ComboBox _deviceType = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly BindingList<DL_DeviceInfo> _deviceRows = new BindingList<DL_DeviceInfo>();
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
        /// new one gets one; the other rows stay as they are, expanded or selected.
        /// </summary>
        private void UpdateDeviceRows()
        {
            List<IDevice> devices;
            lock (_core.ActiveDevices.SyncRoot)
                devices = _core.ActiveDevices.Values.Cast<IDevice>().ToList();
            devices.AddRange(GenericDeviceManager.Cameras.Cast<IDevice>().Concat(GenericDeviceManager.ITachs));
            foreach (DL_DeviceInfo row in _deviceRows.Where(r => !devices.Contains(r.Tag)).ToList())
                _deviceRows.Remove(row);
            foreach (IDevice device in devices.Where(d => !_deviceRows.Any(r => r.Tag == d)).ToList())
            {
                IGallalixDevice gallalix = device as IGallalixDevice;
                DL_DeviceInfo row = gallalix == null ? new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), device)
                    : new DL_DeviceInfo(MeltaLiaManager.Instance[device].GetDeviceIcon(32), gallalix);
                row.Groups = new BindingList<DL_DeviceGroupInfo>(gallalix == null ? new List<DL_DeviceGroupInfo>()
                    : gallalix.GetChannels().Select(c => new DL_DeviceGroupInfo(c)).ToList());
                _deviceRows.Add(row);
            }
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
            foreach (GallalixLink link in _core.GetLinksForDevice(device))
                _links.Items.Add(new Item<GallalixLink>(link, LinkEditControl.FormatLinkInfo(link)));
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
            // is being removed: the focus goes to the device list first.
            if (_deviceTabs.ContainsFocus)
                _devices.Focus();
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
            _core.ActiveDeviceListChanged -= Core_ActiveDeviceListChanged;
            ReleaseDevice();
            base.OnFormClosed(e);
        }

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
