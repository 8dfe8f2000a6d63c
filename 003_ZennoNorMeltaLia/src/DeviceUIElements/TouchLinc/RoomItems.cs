/*
 * Lets the user choose which scenes, events, devices and cameras belong to one room of a TouchLinc
 * configuration, and edit their order, display names, icons and button behaviour in a Telerik
 * grid. Loading adds the room's stored items as included rows. A scene entry that repeats the
 * previous device or scene row's id is nested under that row in a child template. The scenes,
 * events, devices and cameras not yet in the room are then appended as excluded rows. Cell clicks,
 * checkbox changes and small popup forms edit the rows, and _btnTypeMap holds each id's button
 * type for those popups. Done writes every included row to the configuration, updates scene
 * membership on devices, and saves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZennoNor.MeltaLia.Properties;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.TouchLinc;
using ZennoNor.Logging;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Data;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    /// <summary>
    /// This form lists the devices, scenes, events and cameras that can be assigned to a specific room.
    /// </summary>
    public class RoomItems : RadForm
    {
        private static readonly ILog _log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Threshold for the camera warning in radGridView_Items_ValueChanged. Once 6 or more
        /// top-level rows are included, checking a camera tells the user that only the first 6
        /// buttons will be shown.
        /// </summary>
        private const int MAX_ITEMS_CAMERA_ROOM = 6;

        /// <summary>
        /// Room configuration that is read at load and written by SaveConfig; every room lookup in
        /// this form is scoped by _roomId.
        /// </summary>
        private TouchLincConfig _config;
        /// <summary>
        /// Device whose Address is added to included scenes and removed from dropped ones, and
        /// whose channel names are renamed. btnSave_Click raises Modified on it when it is not
        /// null.
        /// </summary>
        private IGallalixDevice _device;
        private string _roomId = null;
        /// <summary>
        /// Sort direction shared with the Common sort helpers by ref. After an Order sort, the
        /// reordering controls are shown only while it is true.
        /// </summary>
        private bool _orderDesc;
        /// <summary>
        /// Set to true by btnSave_Click just before closing, so code holding this form can tell a
        /// saved close from Cancel or the window close box.
        /// </summary>
        public bool _saving = false;

        /// <summary>
        /// Button type per device or scene id. It is seeded from the room's stored nodes, set to
        /// Toggle when a row is checked, and overwritten when a settings popup closes. The popups
        /// index it directly, so an id must have been seeded or checked before its Info cell is
        /// clicked.
        /// </summary>
        private Dictionary<string, Common.ButtonType> _btnTypeMap;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Button btnSetOrder;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        /// <summary>
        /// Main grid. Top-level rows hold one item each. The child template, gridViewTemplate1,
        /// holds the extra button rows for the same id, with the columns ButtonType, Name, Order
        /// and Id.
        /// </summary>
        public Telerik.WinControls.UI.RadGridView _grid;
        private Telerik.WinControls.UI.GridViewTemplate gridViewTemplate1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        public RoomItems(TouchLincConfig config, string roomId, IGallalixDevice device)
        {
            InitializeComponent();

            _config = config;
            _roomId = roomId;
            _device = device;

            // The room node must exist and carry a name attribute. Its line breaks become spaces
            // so the window title stays on one line.
            XmlNode roomNode = _config.GetRoom(_roomId);
            this.Text = "Items for room: " + roomNode.Attributes["name"].Value.Replace("\n", " ");

            // Runs before the grid is filled, because the settings popups opened from Info cells
            // read this map.
            InitButtonTypeMap();
            // Row drags go through this service; the handler renumbers the Order column after the
            // drop lands.
            Telerik.WinControls.RadDragDropService dragDropService = this._grid.GridViewElement.GetService<Telerik.WinControls.RadDragDropService>();
            dragDropService.PreviewDragDrop += new EventHandler<RadDropEventArgs>(dragDropService_PreviewDragDrop);
            
        }

        /// <summary>
        /// Fills the grid, then sizes the rows, including child rows added during loading. It then
        /// hides Move Up and Move Down until the user sorts by Order.
        /// </summary>
        private void AddRoomDeviceForm_Load(object sender, EventArgs e)
        {
            LoadItems();
            SetRowHeight();
            DisableOrdering();
        }

        /// <summary>
        /// Builds _btnTypeMap from the room's device nodes and then its scene nodes. The btn
        /// attribute is compared as decimal text with each ButtonAttribute value cast to int; a
        /// missing or unmatched attribute leaves Toggle. Later nodes overwrite earlier ones. If a
        /// scene shares an id with a device, or an id repeats, the last node read decides the
        /// entry.
        /// </summary>
        private void InitButtonTypeMap()
        {
            _btnTypeMap = new Dictionary<string, Common.ButtonType>();

            {
                string deviceId;
                Common.ButtonType buttonType;
                foreach (XmlNode node in _config.GetRoomDevices(_roomId))
                {
                    deviceId = node.Attributes["id"].Value;
                    buttonType = Common.ButtonType.Toggle;
                    if (node.Attributes["btn"] != null)
                    {
                        if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.Toggle).ToString())
                        {
                            buttonType = Common.ButtonType.Toggle;
                        }
                        else if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.OnOnly).ToString())
                        {
                            buttonType = Common.ButtonType.OnOnly;
                        }
                        else if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.OffOnly).ToString())
                        {
                            buttonType = Common.ButtonType.OffOnly;
                        }
                    }
                    // Indexer assignment, so a repeated id replaces the earlier entry instead of
                    // throwing.
                    _btnTypeMap[deviceId] = buttonType;
                }
            }
            {
                string sceneId;
                Common.ButtonType buttonType;
                foreach (XmlNode node in _config.GetRoomScenes(_roomId))
                {
                    sceneId = node.Attributes["id"].Value;
                    buttonType = Common.ButtonType.Toggle;
                    if (node.Attributes["btn"] != null)
                    {
                        if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.Toggle).ToString())
                        {
                            buttonType = Common.ButtonType.Toggle;
                        }
                        else if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.OnOnly).ToString())
                    {
                            buttonType = Common.ButtonType.OnOnly;
                    }
                        else if (node.Attributes["btn"].Value == ((int)TouchLincConfig.ButtonAttribute.OffOnly).ToString())
                        {
                            buttonType = Common.ButtonType.OffOnly;
                        }
                    }
                    _btnTypeMap[sceneId] = buttonType;
                }
            }
        }
        /// <summary>
        /// Adds or replaces the entry for id. Called when a row is checked and when a settings
        /// popup closes.
        /// </summary>
        private void SetButtonTypeMap(string id, Common.ButtonType buttonType)
        {
            _btnTypeMap[id] = buttonType;
        }

        /// <summary>
        /// Adds one row per stored room item in ascending Order, each marked included, then appends
        /// excluded rows for everything else and scrolls to the top. prevRowId holds the id of the
        /// last top-level device or scene row. A scene item whose id matches it becomes a child row
        /// under that parent instead of a new top-level row. Event and camera rows leave prevRowId
        /// unchanged.
        /// </summary>
        private void LoadItems()
        {
            List<TouchLincItem> roomItems = _config.GetRoomItems(_roomId);
            Common.SortItemListByOrder(roomItems);

            bool included = true;
            string prevRowId = null;
            foreach (TouchLincItem item in roomItems)
            {
                byte[] bytes = TouchLincIcons.GetIconBytes(item.Icon);

                if (item.ItemType == TouchLincItemType.Event)
                {
                    // Event ids are script ids, and uint.Parse throws on text that is not a
                    // non-negative whole number. A missing script leaves the Name2 column empty.
                    Script script = ScriptManager.Instance.GetScript(uint.Parse(item.Id));
                    string scriptName = script == null ? null : script.Name;
                    // Positional values follow the master column order: Id, Include, Name, Name2,
                    // Room, Type, Icon, IconFileName, Order, then Info, OnLevel, RampRate,
                    // GroupId, ButtonType and DeviceSubType.
                    _grid.Rows.Add(item.Id, included, item.Name, scriptName, /* Room */ null, item.ItemType, bytes, item.Icon, item.Order);
                    // With null, SetInfoColumn works on the grid's current row, not necessarily
                    // the row just added. It changes that row only when its HierarchyLevel is 1.
                    SetInfoColumn(null);
                }
                else if (item.ItemType == TouchLincItemType.Device)
                {
                    // With no btn attribute the type is Toggle; otherwise the stored integer is
                    // cast straight to ButtonAttribute.
                    TouchLincConfig.ButtonAttribute buttonAttribute = TouchLincConfig.ButtonAttribute.Toggle;
                    if (item.Btn != null)
                    {
                        buttonAttribute = (TouchLincConfig.ButtonAttribute)int.Parse(item.Btn);
                    }

                    // For FanLinc
                    int responderGroupId = 0;
                    // int.TryParse of null yields 0 and false, so a node without responderGroupId
                    // is looked up with group 0.
                    int.TryParse(item.Node.Attributes["responderGroupId"] != null
                       ? item.Node.Attributes["responderGroupId"].Value : null, out responderGroupId);

                    // The returned device is dereferenced for OnLevel, RampRate and GroupId, so
                    // every stored device item must resolve here.
                    TouchLincDevice device = _config.GetRoomDevice2(_roomId, item.Id, responderGroupId);
                    
                    // Name2 gets the live device's display name, or null when the address is not
                    // among the active devices.
                    var insteonDevice = GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)item.Id);
                    string deviceName = insteonDevice == null ? null : insteonDevice.DisplayName;
                    string locationRoom = Common.GetLocationRoom(item.Id);
                    _grid.Rows.Add(item.Id, included, item.Name, deviceName, locationRoom, item.ItemType, bytes, item.Icon, item.Order, null,
                        device.OnLevel, device.RampRate, device.GroupId, buttonAttribute,
                        Common.GetDeviceSubTypeKeyForGrid(responderGroupId));
                    SetInfoColumn(null);

                    // Lets a following scene entry with this same id nest under this device row.
                    prevRowId = item.Id;
                }
                else if (item.ItemType == TouchLincItemType.Camera)
                {
                    // A camera that GenericDeviceManager no longer knows gets no row, so
                    // SaveConfig never writes it for this room.
                    int cameraId = Convert.ToInt32(item.Id);
                    Camera cameraDevice = GenericDeviceManager.FindCamera(cameraId);
                    if (cameraDevice != null)
                    {
                        // Unlike the other types, Name holds the camera's display name and Name2
                        // holds the stored item name.
                        _grid.Rows.Add(item.Id, included, cameraDevice.DisplayName, item.Name, null, item.ItemType, bytes, item.Icon, item.Order);
                        SetInfoColumn(null);
                    }
                }
                else if (item.ItemType == TouchLincItemType.Scene)
                {
                    // Starts at the enum value for 0 when btn is absent. The next branch repeats
                    // the parse when btn is present, so the result is the same either way.
                    TouchLincConfig.ButtonAttribute buttonAttribute = (TouchLincConfig.ButtonAttribute)(item.Btn == null ? 0 : int.Parse(item.Btn));
                    if (item.Btn != null)
                    {
                        buttonAttribute = (TouchLincConfig.ButtonAttribute)int.Parse(item.Btn);
                    }
                    // Second and later button entries of the same id go to the child template,
                    // whose column order is ButtonType, Name, Order, Id.
                    if (prevRowId == item.Id)
                    {
                        ((GridViewTemplate)_grid.MasterTemplate).Templates[0].Rows.Add(new object[]{
                            buttonAttribute,
                            item.Name,
                            item.Order,
                            item.Id
                            });
                    }
                    else
                    {
                        // Scene rows carry GroupId. RemoveUnusedScenes relies on it to find scenes
                        // loaded from the room, and name edits use it to rename the device
                        // channel.
                        _grid.Rows.Add(item.Id, included, item.Name, item.Name, null, item.ItemType, bytes, item.Icon, item.Order, null, null, null,
                            item.GroupId, buttonAttribute);
                        SetInfoColumn(null);
                        prevRowId = item.Id;
                    }
                }
            }

            // Excluded rows follow in this order: scenes, events, devices, cameras. None of them
            // gets an Order value.
            LoadUncheckScenes();
            LoadUncheckEvents();
            LoadUncheckDevices();
            LoadUncheckCameras();
            // Scrolls only when at least one row was added.
            if (_grid.Rows.Count > 0)
            {
                _grid.TableElement.ScrollToRow(0);
            }
        }

        /// <summary>
        /// Adds an excluded row for each known camera that the room does not list yet.
        /// </summary>
        private void LoadUncheckCameras()
        {
            foreach (Camera phc in GenericDeviceManager.Cameras)
            {
                string id = phc.ID.ToString();
                if (_config.GetRoomCamera(_roomId, id) == null)
                {
                    // Uses the same line-break and decode formatting as name edits, so loaded
                    // names look like edited ones.
                    string name = Common.XmlDecode(Common.InsertLineBreaks(phc.DisplayName).Replace("&#x0a;", "\n"));
                    var pXml = _config.GetCamera(id, false);
                    var icon = pXml == null ? null : pXml.GetAttribute("icon");
                    if (string.IsNullOrEmpty(icon)) icon = "icn-dvc-ipcam";
                    byte[] bytes = TouchLincIcons.GetIconBytes("icn-dvc-ipcam");
                    // Only the first eight columns are filled. Order stays null until the row is
                    // checked, and the icon shown and stored is the fixed camera icon.
                    _grid.Rows.Add(id, false, name, phc.DisplayName, phc.Room, TouchLincItemType.Camera, bytes,
                        "icn-dvc-ipcam");
                    SetInfoColumn(null);
                }
            }
        }
        /// <summary>
        /// Adds excluded device rows for active devices that pass Common.ShouldIncludeDevice and
        /// are not yet in the room.
        /// </summary>
        private void LoadUncheckDevices()
        {
            foreach (IGallalixDevice insteonDevice in GallalixCore.IGallalixCore.ActiveDevices.Values)
            {
                if (!Common.ShouldIncludeDevice(insteonDevice)) continue;

                string id = insteonDevice.Address.Address;
                var fanLinc = insteonDevice as ZennoNor.Gallalix.Devices.FanLinc;
                // Ordinary devices are looked up without a responder group. A FanLinc is checked
                // per group, 1 for its light and 2 for its fan motor, so it can give zero, one or
                // two rows.
                if(fanLinc == null) // Other devices
                {
                    XmlNode xmlNode = _config.GetRoomDevice(_roomId, id);
                    if (xmlNode == null)
                    {
                        AddUncheckedDeviceToGrid(insteonDevice, DeviceSubType.None, null);
                    }
                }
                else // FanLinc
                {
                    if (_config.GetRoomDevice2(_roomId, id, 1) == null)
                    {
                        AddUncheckedDeviceToGrid(insteonDevice, DeviceSubType.FanLincLight, "icn-dvc-bulb");
                    }
                    if (_config.GetRoomDevice2(_roomId, id, 2) == null)
                    {
                        AddUncheckedDeviceToGrid(insteonDevice, DeviceSubType.FanLincMotor, null);
                    }
                }
            }
        }
        /// <summary>
        /// Builds one excluded device row. The icon comes from a stored node for this id and
        /// responder group when there is one. Otherwise the icon file is matched to
        /// defaultIconName, which falls back to the display name. Name gets " (Light)" or " (Fan)"
        /// for FanLinc parts and is given line breaks, while Name2 keeps the raw display name for
        /// the tooltip.
        /// </summary>
        private void AddUncheckedDeviceToGrid(IGallalixDevice insteonDevice, DeviceSubType deviceSubType, string defaultIconName)
        {
            if (String.IsNullOrEmpty(defaultIconName)) defaultIconName = insteonDevice.DisplayName;
            string defaultIcon = TouchLincIcons.DeviceIcon.GetIconFileFromName(defaultIconName);
            string id = insteonDevice.Address.Address;
            XmlNode xmlNode = _config.GetXmlNodeByDeviceId(id, Common.GetResponderGroupId(deviceSubType));
            // A stored node must carry an icon attribute.
            string icon = xmlNode == null ? defaultIcon : xmlNode.Attributes["icon"].Value;
            byte[] bytes = TouchLincIcons.GetIconBytes(icon);
            string locationRoom = Common.GetLocationRoom(id);
            string name = insteonDevice.DisplayName;

            if (deviceSubType == DeviceSubType.FanLincLight)
            {
                name += " (Light)";
            }
            else if (deviceSubType == DeviceSubType.FanLincMotor)
            {
                name += " (Fan)";
            }

            name = Common.XmlDecode(Common.InsertLineBreaks(name).Replace("&#x0a;", "\n"));

            string onlevelDefault = null;
            // Fan motor rows start with OnLevel "Medium", which FormatOnLevelForXml passes through
            // unchanged on save.
            if (deviceSubType == DeviceSubType.FanLincMotor)
            {
                onlevelDefault = "Medium";
            }
            
            // ButtonType gets Common.ButtonType.Toggle here, while loaded rows hold
            // ButtonAttribute values. GetButtonAttribute compares names as text, so both forms are
            // read the same way.
            _grid.Rows.Add(id, false, name, insteonDevice.DisplayName, locationRoom, TouchLincItemType.Device,
                bytes, icon, null, null, onlevelDefault, null, null, Common.ButtonType.Toggle, Common.GetDeviceSubTypeKeyForGrid(deviceSubType));
            SetInfoColumn(null);
        }
        /// <summary>
        /// Adds an excluded row for each script that the room does not list as an event. Name and
        /// icon come from the stored event node when one exists, otherwise from the formatted
        /// script name and the generic icon.
        /// </summary>
        private void LoadUncheckEvents()
        {
            ReadOnlyCollection<Script> scripts = ScriptManager.Instance.GetAllScripts();
            foreach (Script s in scripts)
            {
                string id = s.ID.ToString();
                XmlNode xmlRoomEvent = _config.GetRoomEvent(_roomId, id);
                XmlNode xmlEvent = _config.GetEvent(id);
                if (xmlRoomEvent == null)
                {
                    // script.Name is read below, so Common.GetScript must find every script that
                    // GetAllScripts returned.
                    Script script = Common.GetScript(uint.Parse(id));
                    string name = null;
                    // A stored event node must carry both name and icon attributes.
                    if (xmlEvent == null)
                    {
                        name = Common.XmlDecode(Common.InsertLineBreaks(script.Name).Replace("&#x0a;", "\n"));
                    }
                    else
                    {
                        name = xmlEvent.Attributes["name"].Value;
                    }
                    string scriptName = script.Name;
                    string icon =  (xmlEvent == null) ? TouchLincIcons.GENERIC_ICON_NAME : xmlEvent.Attributes["icon"].Value;
                    byte[] bytes = TouchLincIcons.GetIconBytes(icon);
                    _grid.Rows.Add(id, false, name, scriptName,/*room*/ null, TouchLincItemType.Event, bytes, icon);
                    SetInfoColumn(null);
                }
            }
        }
        /// <summary>
        /// Adds an excluded row for each scene not in the room. Unlike the other loaders, it fills
        /// named cells through AddNew and writes Info directly as "Button(Toggle)". It leaves
        /// GroupId empty, which keeps these rows out of RemoveUnusedScenes.
        /// </summary>
        private void LoadUncheckScenes()
        {
            string id,name,icon;
            foreach (Scene scene in SceneManager.Instance.GetAllScenes())
            {
                XmlNode node = _config.GetScene(scene.ID.ToString());
                name = scene.Name;
                if (node != null)
                {
                    XmlNode xmlName = node.Attributes["name"];
                    name = xmlName.Value;
                }
                // The icon comes from the stored scene node, which must then carry an icon
                // attribute, or falls back to the generic icon.
                icon = (node == null) ? TouchLincIcons.GENERIC_ICON_NAME : node.Attributes["icon"].Value;
                byte[] bytes = TouchLincIcons.GetIconBytes(icon);


                XmlNode xmlRoomScene = _config.GetRoomScene(_roomId, scene.ID.ToString());
                if (xmlRoomScene == null)
                {
                    GridViewRowInfo row = _grid.Rows.AddNew();
                    row.Cells["Id"].Value = scene.ID;
                    row.Cells["Include"].Value = false;
                    row.Cells["Name"].Value = scene.Name;
                    row.Cells["Name2"].Value = scene.Name;
                    row.Cells["Type"].Value = TouchLincItemType.Scene;
                    row.Cells["ButtonType"].Value = Common.ButtonType.Toggle;
                    row.Cells["Icon"].Value = bytes;
                    row.Cells["IconFileName"].Value = icon;
                    row.Cells["Info"].Value = string.Format("Button({0})", Common.ButtonType.Toggle);
                }
            }
        }
        /// <summary>
        /// The configuration is written before Modified is raised, so listeners see the saved
        /// state. An exception from SaveConfig leaves the form open with _saving false.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveConfig();
            if (_device != null) _device.RaiseEvent(DeviceEvent.Modified);
            _saving = true;
            this.Close();
        }
        /// <summary>
        /// Writes each included top-level row, in grid order, through the config's Save and AddRoom
        /// calls, after CacheRoomNodes. Each included row's Order cell must hold an integer; an
        /// empty cell becomes "" and int.Parse throws. Child rows take the numbers after their
        /// parent, not their own Order cells: a parent at 3 with two children writes 3, 4 and 5.
        /// Scenes found in SceneManager get this form's device as controller and responder, and
        /// each one is pushed to devices once after the loop.
        /// </summary>
        private void SaveConfig()
        {
            _config.CacheRoomNodes(_roomId);

            List<Scene> sceneList = new List<Scene>();
            foreach (GridViewRowInfo row in _grid.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Include"].Value) == true)
                {
                    _grid.TableElement.ScrollToRow(row);
                    string id = Convert.ToString(row.Cells["Id"].Value);
                    string name = Convert.ToString(row.Cells["Name"].Value);
                    string icon = Convert.ToString(row.Cells["IconFileName"].Value);
                    int order = int.Parse(Convert.ToString(row.Cells["Order"].Value));

                    if (row.Cells["Type"].Value.ToString() == TouchLincItemType.Device.ToString())
                    {  
                        // GroupId is a byte when set, so text above 255 makes byte.Parse throw.
                        byte? groupId = row.Cells["GroupId"].Value == null ? null
                            : (byte?)(byte.Parse(row.Cells["GroupId"].Value.ToString()));

                        // 0 for ordinary devices; FanLinc parts map their subtype key to a
                        // responder group.
                        int responderGroupId = 0;
                        if (row.Cells["DeviceSubType"].Value != null)
                            responderGroupId = Common.GetResponderGroupId(row.Cells["DeviceSubType"].Value.ToString());

                        string onLevel = FormatOnLevelForXml(row.Cells["OnLevel"]);
                        string rampRate = FormatRampRateForXml(row.Cells["RampRate"]);

                        _config.SaveDevice(id, icon, name, responderGroupId);

                        TouchLincConfig.ButtonAttribute button = GetButtonAttribute(row);
                        _config.AddRoomDevice(_roomId, id, button, name, onLevel, rampRate, order++, groupId, responderGroupId);

                        // Child rows share the parent's id, group, on-level and ramp rate and
                        // differ only in name and button type.
                        foreach (GridViewRowInfo childRow in row.ChildRows)
                        {
                            name = Convert.ToString(childRow.Cells["Name"].Value);
                            button = GetButtonAttribute(childRow);
                            _config.AddRoomDevice(_roomId, id, button, name, onLevel, rampRate, order++, groupId, responderGroupId);
                        }

                    }
                    else if (row.Cells["Type"].Value.ToString() == TouchLincItemType.Event.ToString())
                    {
                        _config.SaveEvent(id, name, icon);
                        _config.AddRoomEvent(_roomId, id, order);
                    }
                    else if (row.Cells["Type"].Value.ToString() == TouchLincItemType.Camera.ToString())
                    {
                        _config.SaveCamera(int.Parse(id), icon);
                        _config.AddRoomCamera(_roomId, id, order);
                    }
                    else if (row.Cells["Type"].Value.ToString() == TouchLincItemType.Scene.ToString())
                    {
                        // The returned TouchLincScene supplies the id and GroupId for the device's
                        // scene membership. GroupId.Value throws when it has no value.
                        TouchLincScene scene = _config.SaveScene(id, Common.InsertLineBreaks(name), icon);

                        TouchLincConfig.ButtonAttribute button = GetButtonAttribute(row);
                        _config.AddRoomScene(_roomId, id, name, button, order++);

                        foreach (GridViewRowInfo childRow in row.ChildRows)
                        {
                            name = Convert.ToString(childRow.Cells["Name"].Value);
                            button = GetButtonAttribute(childRow);
                            _config.AddRoomScene(_roomId, id, Common.InsertLineBreaks(name), button, order++);
                        }

                        Scene iScene = SceneManager.Instance.GetScene(uint.Parse(scene.Id));
                        if (iScene != null)
                        {
                            iScene.AddMember(new SceneMember(_device.Address, scene.GroupId.Value, true, true)
                            {
                                IsController = true,
                                IsResponder = true,
                            });
                            // A scene is collected once, so SaveToDevices runs once for it.
                            if (!sceneList.Contains(iScene)) sceneList.Add(iScene);
                        }

                    }
                } 
            }

            // Included scenes are pushed first, then unchecked scenes are cleaned up, and the
            // configuration file is saved last.
            foreach (Scene s in sceneList) s.SaveToDevices();
            RemoveUnusedScenes();

            _config.Save();
        }
        /// <summary>
        /// Removes this form's device from each scene row that is now unchecked and has a GroupId.
        /// Only scenes loaded from the room carry GroupId, so scenes that were never included are
        /// left alone. The SceneMember is built only to get the MemberID that RemoveMember takes.
        /// The scene is then pushed to its remaining devices.
        /// </summary>
        private void RemoveUnusedScenes()
        {
            foreach (GridViewRowInfo row in _grid.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Include"].Value) == false
                    && Convert.ToString(row.Cells["Type"].Value) == TouchLincItemType.Scene.ToString()
                    && row.Cells["GroupId"].Value != null)
                {
                    string id = Convert.ToString(row.Cells["Id"].Value);
                    Scene s = SceneManager.Instance.GetScene(uint.Parse(id));
                    if (s != null)
                    {
                        byte groupId = byte.Parse(row.Cells["GroupId"].Value.ToString());
                        SceneMember member = new SceneMember(_device.Address, groupId, false, true)
                        {
                            IsController = true,
                            IsResponder = true
                        };
                        string memberId = member.MemberID;

                        // Remove the current device from the scene
                        s.RemoveMember(memberId, true);

                        // Update other devices in the scene
                        s.SaveToDevices();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the ButtonType cell to a ButtonAttribute by comparing its text with the
        /// Common.ButtonType names. The cell may therefore hold either enum or a string such as
        /// "OnOnly". Any other value, including an empty cell, throws.
        /// </summary>
        public TouchLincConfig.ButtonAttribute GetButtonAttribute(GridViewRowInfo row)
        {
            if (Convert.ToString(row.Cells["ButtonType"].Value) == Common.ButtonType.Toggle.ToString())
                return TouchLincConfig.ButtonAttribute.Toggle;
            else if (Convert.ToString(row.Cells["ButtonType"].Value) == Common.ButtonType.OnOnly.ToString())
                return TouchLincConfig.ButtonAttribute.OnOnly;
            else if (Convert.ToString(row.Cells["ButtonType"].Value) == Common.ButtonType.OffOnly.ToString())
                return TouchLincConfig.ButtonAttribute.OffOnly;
            else
                throw new Exception("GetButtonType(GridViewRowInfo row)");
        }
        
        /// <summary>
        /// Returns null for an empty cell or "On". Otherwise it returns the text with "%" removed:
        /// "75%" gives "75", and "Medium" stays "Medium".
        /// </summary>
        public string FormatOnLevelForXml(GridViewCellInfo cell)
        {
            if (cell.Value != null && cell.Value.Equals("On") == false)
                return cell.Value.ToString().Replace("%", "");
            else
                return null;
        }

        /// <summary>
        /// Only string values are read; any other type, or an empty string, returns null. The text,
        /// with "0x" removed, is parsed as hex into a byte. 31 (0x1F) also returns null. Any other
        /// value is written back as uppercase hex without padding: "0x1c" gives "0x1C" and "0x05"
        /// gives "0x5". Text that is not hex, or is above 0xFF, throws.
        /// </summary>
        public string FormatRampRateForXml(GridViewCellInfo cell)
        {
            if (string.IsNullOrEmpty(cell.Value as string)) return null;

            byte rampRate = Convert.ToByte(cell.Value.ToString().Replace("0x", ""), 16);

            if (rampRate == 31) return null;
            else return string.Format("0x{0:X}", rampRate);
        }

        /// <summary>
        /// Closes without writing anything, and _saving stays false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sets 45-pixel rows for the master view and for each child-template row that exists now.
        /// Child rows added later need another call.
        /// </summary>
        private void SetRowHeight()
        {
            _grid.TableElement.RowHeight = 45;
            GridViewTemplate template1 = (GridViewTemplate)((GridViewTemplate)this._grid.MasterTemplate).Templates[0];

            for (int i = 0; i < template1.Rows.Count; i++)
            {
                template1.Rows[i].Height = 45;
            }
        }

        /// <summary>
        /// The chained assignment sets AllowRowReorder and both buttons' visibility together. It
        /// then recenters the button panel: with a form Width of 900 and a panel width of 415, Left
        /// becomes (900 - 415) / 2 = 242.
        /// </summary>
        private void EnableOrdering()
        {
            btnDown.Visible = btnUp.Visible = _grid.AllowRowReorder = true;
            this.tableLayoutPanel1.Left = (this.Width - this.tableLayoutPanel1.Width) / 2;
        }

        /// <summary>
        /// Same as EnableOrdering, but with the buttons hidden and row dragging turned off.
        /// </summary>
        private void DisableOrdering()
        {
            btnDown.Visible = btnUp.Visible = _grid.AllowRowReorder = false;
            this.tableLayoutPanel1.Left = (this.Width - this.tableLayoutPanel1.Width) / 2;
        }

        /// <summary>
        /// A click on a top-level column header sorts through the Common helpers, since the grid's
        /// own sorting is off. Text columns sort by string and disable ordering; Order sorts by
        /// number and enables ordering only when _orderDesc comes back true. A click on the Icon
        /// cell of an included row opens the icon picker. A click on the Info cell of an included
        /// device or scene opens its settings popup, which needs CurrentCell for its position.
        /// </summary>
        private void radGridView_Items_CellClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 &&
                e.Row is GridViewTableHeaderRowInfo &&
                e.Row.HierarchyLevel == 0)
            {
                if (e.Column.Name == "Include" ||
                    e.Column.Name == "Id" ||
                    e.Column.Name == "Name" ||
                    e.Column.Name == "Type" ||
                    e.Column.Name == "Room")
                {
                    Common.SortGridByString(_grid, e.Column.Name, ref _orderDesc);
                    DisableOrdering();
                    SetImageArrows(e.Column.Name, _orderDesc);
                }
                else if (e.Column.Name == "Order")
                {
                    Common.SortGridByNumber(_grid, e.Column.Name, ref _orderDesc);
                    if (_orderDesc)
                        EnableOrdering();
                    else
                        DisableOrdering();
                    SetImageArrows(e.Column.Name, _orderDesc);
                }
            }
            else if (e.RowIndex >= 0 && e.Column.Name == "Icon" &&
                !(e.Row is GridViewTableHeaderRowInfo) &&
                e.Row.Cells["Include"].Value.Equals(true))
            {
                ShowIconForm(e);
            }
            else if (e.RowIndex >= 0 && !(e.Row is GridViewTableHeaderRowInfo) &&
                      e.Column.Name == "Info" &&
                      e.Row.Cells["Include"].Value.Equals(true) &&
                      _grid.CurrentCell != null)
            {
                if (Convert.ToString(e.Row.Cells["Type"].Value) == TouchLincItemType.Device.ToString())
                    ShowSettingsForm(e);
                else if (Convert.ToString(e.Row.Cells["Type"].Value) == TouchLincItemType.Scene.ToString())
                    ShowSceneSettingsForm(e);
                    
            }
        }

        /// <summary>
        /// Opens the scene button popup beside the current cell, preset from _btnTypeMap. The popup
        /// is modeless, so its result is read in FormClosing: the choice goes to the map, to the
        /// row's ButtonType cell as text, and to the Info column. The handler runs on any kind of
        /// close.
        /// </summary>
        private void ShowSceneSettingsForm(GridViewCellEventArgs e)
        {
            string id = Convert.ToString(e.Row.Cells["id"].Value);

            SceneInfoSettings form = new SceneInfoSettings();

            form.Location = this._grid.CurrentCell.PointToScreen(_grid.CurrentCell.Location);

            form.SetValue(_btnTypeMap[id]);
            form.Show(this);
            
            form.FormClosing += (param0, param1) =>
            {                                             
                SetButtonTypeMap(id, form.SelectedButtonType);
                e.Row.Cells["ButtonType"].Value = form.SelectedButtonType.ToString();
                SetInfoColumn(e.Row);
            };

        }
        /// <summary>
        /// Opens the device popup beside the current cell, preset from the row's OnLevel and
        /// RampRate and the mapped button type. DeviceSubType is set before InitializeControls
        /// runs. Ramp rate can be edited only when Common.SupportsRampRate allows it for this id.
        /// On close, the selections go back into hidden cells and Info is rebuilt.
        /// </summary>
        private void ShowSettingsForm(GridViewCellEventArgs e)
        {
            GridViewRowInfo editingRow = e.Row;
            string id = Convert.ToString(e.Row.Cells["Id"].Value);
            var device = GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)id);
            
            DeviceInfoSettings form = new DeviceInfoSettings(device);
            if (e.Row.Cells["DeviceSubType"].Value != null)
                form.DeviceSubType = Common.GetDeviceSubType(e.Row.Cells["DeviceSubType"].Value.ToString());
            form.InitializeControls();

            form.Location = this._grid.CurrentCell.PointToScreen(_grid.CurrentCell.Location);
            object onlevel = e.Row.Cells["OnLevel"].Value;
            object ramprate = e.Row.Cells["RampRate"].Value;
            form.SetValue(onlevel, ramprate, _btnTypeMap[id]);

            form.cbxRampRate.Enabled = Common.SupportsRampRate(Convert.ToString(e.Row.Cells["Id"].Value));
            
            form.Show(this);
            form.FormClosing += (param0, param1) =>
            {
                string location = "";
                if (device != null)
                {
                    location = device.Location;
                }
                // RampRate is stored as "0x" plus uppercase hex, so an integral selection of 28
                // becomes "0x1C", which FormatRampRateForXml and SetInfoColumn parse back. OnLevel
                // loses its "%"; a null selection keeps the old value.
                e.Row.Cells["RampRate"].Value = string.Format("0x{0:X}", form.cbxRampRate.SelectedValue);
                if (form.cbxOnLevel.SelectedValue != null)
                {
                    e.Row.Cells["OnLevel"].Value = form.cbxOnLevel.SelectedValue.ToString().Replace("%", "");
                    onlevel = e.Row.Cells["OnLevel"].Value;
                }

                SetButtonTypeMap(id, form.SelectedButtonType);
                
                // editingRow was taken from e.Row when the popup opened, so the update lands on
                // that row even if the current row has changed.
                editingRow.Cells["ButtonType"].Value = form.SelectedButtonType.ToString();
                SetInfoColumn(editingRow);
            };
            
        }

        /// <summary>
        /// Rebuilds the Info text for row, or for the current row when row is null, and only when
        /// its HierarchyLevel is 1. Scenes show text like "Button(Toggle)". Devices show button, id
        /// and on-level, plus ramp rate except for FanLinc motors. An empty OnLevel reads "On" and
        /// a numeric one gets "%". An empty RampRate reads "Instant", and a hex value becomes
        /// GallalixRampRate's friendly name. Events show when the script last ran, or nothing if it
        /// is missing. Other types get an empty string.
        /// </summary>
        private void SetInfoColumn(GridViewRowInfo row)
        {
            if (row == null)
            {
                row = _grid.CurrentRow;
            }

            if (row != null && row.HierarchyLevel == 1)
            {
                string id = Convert.ToString(row.Cells["id"].Value);
                object btn = Convert.ToString(row.Cells["ButtonType"].Value);
                string type = Convert.ToString(row.Cells["Type"].Value);
                string info = "";

                if (type == "Scene")
                {
                    info = string.Format("Button({0})", btn);
                }
                else if (type == "Device")
                {
                    TouchLincDevice device = _config.GetRoomDevice2(_roomId, id);

                    string onLevel;
                    // The as string cast makes a non-string OnLevel count as empty, so it shows as
                    // "On".
                    if (string.IsNullOrEmpty(row.Cells["OnLevel"].Value as string)) { onLevel = "On"; }
                    else { onLevel = row.Cells["OnLevel"].Value.ToString(); }
                    if (Common.IsNumeric(onLevel)) { onLevel += "%"; }

                    string rampRate;
                    if (string.IsNullOrEmpty(row.Cells["RampRate"].Value as string)) { rampRate = "Instant"; }
                    else { rampRate = GallalixRampRate.GetFriendlyName(byte.Parse(row.Cells["RampRate"].Value.ToString().Replace("0x", ""), NumberStyles.HexNumber)); }

                    DeviceSubType deviceSubType = DeviceSubType.None;
                    if (row.Cells["DeviceSubType"].Value != null)
                        deviceSubType = Common.GetDeviceSubType(row.Cells["DeviceSubType"].Value.ToString());
                    if (deviceSubType == DeviceSubType.FanLincMotor)
                    {
                        info = string.Format("Button({0}), Id({1})\nOnLevel({2})", btn, id, onLevel);
                    }
                    else
                    {
                        info = string.Format("Button({0}), Id({1})\nOnLevel({2}), RampRate({3})", btn, id, onLevel, rampRate);
                    }
                }
                else if (type == "Event")
                {
                    TouchLincEvent evnt = _config.Event(id);
                    Script script = ScriptManager.Instance.GetScript(uint.Parse(id));
                    if (script != null)
                    {
                        info = string.Format("Last Ran({0})", script.LastExecuted);
                    }
                }
                row.Cells["Info"].Value = info;
            }
        }

        /// <summary>
        /// Picks device, scene or all icons by row type and shows the picker modally, 250 pixels
        /// above the mouse. _CurrentIconFile is cleared first, so null afterwards means nothing was
        /// picked, and the row is left unchanged.
        /// </summary>
        private void ShowIconForm(GridViewCellEventArgs e)
        {
            SelectIconImageForm fIp;
            if (Convert.ToString(e.Row.Cells["Type"].Value) == TouchLincItemType.Device.ToString())
                fIp = new SelectIconImageForm(SelectIconImageForm.IconType.Devices);
            else if (Convert.ToString(e.Row.Cells["Type"].Value) == TouchLincItemType.Scene.ToString())
                fIp = new SelectIconImageForm(SelectIconImageForm.IconType.Scenes);
            else
                fIp = new SelectIconImageForm(SelectIconImageForm.IconType.All);

            fIp.Top = Control.MousePosition.Y - 250;
            fIp.Left = Control.MousePosition.X;
            fIp._CurrentIconFile = null;
            fIp.ShowDialog(this);

            if (fIp._CurrentIconFile != null)
            {
                SetIconImage(fIp._CurrentIconFile);
            }
        }

        /// <summary>
        /// Puts the up arrow on the sorted column when desc is true and the down arrow otherwise,
        /// and clears every other header image.
        /// </summary>
        private void SetImageArrows(string columnName, bool desc)
        {
            foreach (GridViewColumn col in _grid.Columns)
            {
                if (col.Name == columnName)
                {
                    col.HeaderImage = (desc ? Resources.up_9 : Resources.down_9);
                    continue;
                }
                col.HeaderImage = null;
            }
        }
        private void SetButtonTypeRows(string id, bool toggle, bool onOnly, bool offOnly)
        {
            int toggleOrder = 0;
            for (int i = 0; i < _grid.Rows.Count; i++)
            {
                if (Convert.ToString(_grid.Rows[i].Cells["Id"].Value) == id)
                {
                    if (toggle)
                    {
                        _grid.Rows[i].Cells["ButtonType"].Value = TouchLincConfig.ButtonAttribute.Toggle;
                    }
                    else if (onOnly)
                    {
                        _grid.Rows[i].Cells["ButtonType"].Value = TouchLincConfig.ButtonAttribute.OnOnly;
                    }
                    else if (offOnly)
                    {
                        _grid.Rows[i].Cells["ButtonType"].Value = TouchLincConfig.ButtonAttribute.OffOnly;
                    }

                    toggleOrder = Convert.ToInt32(_grid.Rows[i].Cells["Order"].Value);
                    for (int j = 0; j < _grid.Templates[0].Rows.Count; j++)
                    {
                        if (Convert.ToString(_grid.Templates[0].Rows[j].Cells["Id"].Value) == id)
                        {
                            _grid.Templates[0].Rows.RemoveAt(j);
                            --j;
                        }
                    }
                    if (toggle)
                    {
                        if (onOnly)
                        {
                            int order = ++toggleOrder;
                            _grid.Templates[0].Rows.Add(new object[] { TouchLincConfig.ButtonAttribute.OnOnly, _grid.CurrentRow.Cells["Name"].Value, order, id });
                        }
                        if (offOnly)
                        {
                            int order = ++toggleOrder;
                            _grid.Templates[0].Rows.Add(new object[] { TouchLincConfig.ButtonAttribute.OffOnly, _grid.CurrentRow.Cells["Name"].Value, order, id });
                        }
                    }
                    else if (onOnly)
                    {
                        if (offOnly)
                        {
                            int order = ++toggleOrder;
                            _grid.Templates[0].Rows.Add(new object[] { TouchLincConfig.ButtonAttribute.OffOnly, _grid.CurrentRow.Cells["Name"].Value, order, id });
                        }
                    }
                    SetRowHeight();
                    break;
                }
            }
        }
        /// <summary>
        /// Writes to the grid's current row. IconFileName is what SaveConfig stores, while Icon
        /// holds the image bytes that are shown.
        /// </summary>
        private void SetIconImage(string file)
        {
            _grid.CurrentRow.Cells["Icon"].Value = TouchLincIcons.GetIconBytes(file); ;
            _grid.CurrentRow.Cells["IconFileName"].Value = file;
        }

        /// <summary>
        /// May be called from a thread-pool thread after a drag, so it re-posts itself to the UI
        /// thread with BeginInvoke and returns. Included rows are numbered 1, 2, 3 in their present
        /// grid order, with children right after their parent, and excluded rows are cleared. For
        /// example, A with one child, excluded B, then C gives A=1, child=2, B=null, C=3. The grid
        /// is then sorted by Order with desc false going in, and reordering is turned on.
        /// </summary>
        private void SetOrdering()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThreadStart(SetOrdering));
                return;
            }
            int i = 0;
            foreach (GridViewRowInfo row in _grid.Rows)
            {
                if (row.Cells["Include"].Value.Equals(true))
                {
                    row.Cells["Order"].Value = ++i;
                    string id = row.Cells["Id"].Value.ToString();

                    foreach (GridViewRowInfo childRow in row.ChildRows)
                    {
                        childRow.Cells["Order"].Value = ++i;
                    }
                }
                else
                {
                    row.Cells["Order"].Value = null;
                }
            }
            bool desc = false;
            Common.SortGridByNumber(_grid, "Order", ref desc);
            EnableOrdering();
        }

        /// <summary>
        /// Fires before the drop completes, so renumbering waits 500 ms on a thread-pool thread and
        /// then calls SetOrdering, which switches back to the UI thread.
        /// </summary>
        private void dragDropService_PreviewDragDrop(object sender, RadDropEventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((param0) =>
            {
                System.Threading.Thread.Sleep(500);
                SetOrdering();
            });

        }
        /// <summary>
        /// Asks first, because SetOrdering replaces every Order value with the rows' present
        /// positions.
        /// </summary>
        private void btnSetOrder_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Reorder items to the current appearance?", "Confirm",
               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SetOrdering();
            }
        }

        /// <summary>
        /// Returns the highest Order among included rows and their children. It returns 0 when
        /// nothing is included, and an empty Order counts as 0.
        /// </summary>
        private int GetMaxOrder()
        {
            int currentOrder = 0;
            int newOrder;
            foreach (GridViewRowInfo row in _grid.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Include"].Value) == true)
                {
                    newOrder = Convert.ToInt32(row.Cells["Order"].Value);
                    if (newOrder > currentOrder)
                        currentOrder = newOrder;

                    foreach (GridViewRowInfo childRow in row.ChildRows)
                    {
                        newOrder = Convert.ToInt32(childRow.Cells["Order"].Value);
                        if (newOrder > currentOrder)
                            currentOrder = newOrder;
                    }
                }
            }
            return currentOrder;
        }

        /// <summary>
        /// When a Name cell changes on a row that has a GroupId, the formatted name with the row's
        /// type in brackets, such as "Kitchen (Scene)", is passed to Common.UpdateChannelName for
        /// _device and that group.
        /// </summary>
        private void radGridView_Items_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                string name = Common.XmlDecode(Common.InsertLineBreaks(Convert.ToString(e.Row.Cells["Name"].Value)).Replace("&#x0a;", "\n"));

                if (e.Row.Cells["GroupId"] != null && e.Row.Cells["GroupId"].Value != null)
                {
                    byte groupId = byte.Parse(e.Row.Cells["GroupId"].Value.ToString());

                    name += " (" + e.Row.Cells["Type"].Value + ")";
                    Common.UpdateChannelName(_device, groupId, name);
                }
            }

        }
        /// <summary>
        /// On level-1 rows, hovering over Name shows Name2, the source item's own name. Hovering
        /// over Info on a device or scene says what clicking it does.
        /// </summary>
        private void radGridView_Items_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridCellElement)
            {
                GridCellElement cell = (GridCellElement)sender;

                if (cell != null && cell.ColumnInfo != null && cell.RowInfo.HierarchyLevel == 1)
                {
                    if (cell.ColumnInfo.Name == "Name")
                    {
                        e.ToolTipText = Convert.ToString(cell.RowInfo.Cells["Name2"].Value);
                    }
                    else if (cell.ColumnInfo.Name == "Info")
                    {
                        if (Convert.ToString(cell.RowInfo.Cells["Type"].Value) == TouchLincItemType.Device.ToString())
                        {
                            e.ToolTipText = string.Format("Click here to change settings for device {0}", cell.RowInfo.Cells["Id"].Value);
                        }
                        else if (Convert.ToString(cell.RowInfo.Cells["Type"].Value) == TouchLincItemType.Scene.ToString())
                        {
                            e.ToolTipText = string.Format("Click here to change settings for scene {0}", cell.RowInfo.Cells["Name"].Value);
                        }
                    }
                }
            }
        }
        private void radGridView_Items_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            // Line breaks become spaces so the name is edited on one line; _grid_CellEndEdit puts
            // breaks back afterwards.
            if (e.Column.Name == "Name")
            {
                e.ActiveEditor.Value = Convert.ToString(e.Row.Cells["Name"].Value).Replace("\n", " ");
                return; // Done
            }

            // For an included device's Info cell, opens the device popup without a subtype. On
            // close it writes a Room/OnLevel/RampRate summary into that cell and updates the
            // hidden OnLevel and RampRate cells and the button-type map. Unlike ShowSettingsForm,
            // it leaves the ButtonType cell unchanged.
            if (e.RowIndex >= 0 && !(e.Row is GridViewTableHeaderRowInfo) &&
                e.Column.Name == "Info" &&
                Convert.ToString(e.Row.Cells["Type"].Value) == TouchLincItemType.Device.ToString() &&
                e.Row.Cells["Include"].Value.Equals(true))
            {
                string id = Convert.ToString(e.Row.Cells["Id"].Value);
                var device = GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)id);

                DeviceInfoSettings form = new DeviceInfoSettings(device);
                form.Location = this._grid.CurrentCell.PointToScreen(_grid.CurrentCell.Location);
                object onlevel = e.Row.Cells["OnLevel"].Value;
                object ramprate = e.Row.Cells["RampRate"].Value;
                form.SetValue(onlevel, ramprate, _btnTypeMap[id]);
                form.cbxRampRate.Enabled = Common.SupportsRampRate(Convert.ToString(e.Row.Cells["Id"].Value));

                form.Show(this);

                form.FormClosing += (param0, param1) =>
                {
                    string location = (device == null) ? "" : device.Location;
                    _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Format("Room: {0} \nOnLevel: {1} RampRate: {2}", location, form.cbxOnLevel.Text, form.cbxRampRate.Text);
                    e.Row.Cells["OnLevel"].Value = form.cbxOnLevel.SelectedValue.ToString().Replace("%", "");
                    e.Row.Cells["RampRate"].Value = string.Format("0x{0:X}", form.cbxRampRate.SelectedValue);
                    SetButtonTypeMap(id, form.SelectedButtonType);
                };
            }
        }
        /// <summary>
        /// Name edits on level-1 rows are cancelled unless the row is included.
        /// </summary>
        private void radGridView_Items_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            if (e.Row.HierarchyLevel == 1 && e.Column.Name == "Name")
            {
                e.Cancel = !e.Row.Cells["Include"].Value.Equals(true);
            }
        }

        /// <summary>
        /// Moves the first selected row up and renumbers all rows, so Order follows the new
        /// positions.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (_grid.SelectedRows != null && _grid.SelectedRows.Count > 0)
            {
                GridViewRowInfo row = _grid.SelectedRows[0];
                Common.MoveGridRowUp(this._grid, row.Index);
                _grid.TableElement.EnsureRowVisible(row);
                SetOrdering();
            }
            else
            {
                MessageBox.Show("Please select a row.");
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click; it scrolls to the moved row instead of using EnsureRowVisible.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (_grid.SelectedRows != null && _grid.SelectedRows.Count > 0)
            {
                GridViewRowInfo row = _grid.SelectedRows[0];
                Common.MoveGridRowDown(this._grid, row.Index);
                _grid.TableElement.ScrollToRow(row);
                SetOrdering();
            }
            else
            {
                MessageBox.Show("Please select a row.");
            }
        }

        /// <summary>
        /// Runs for every grid editor value change but acts only on checkbox editors, against the
        /// current row. Include is written at once, so the counts below already see the new state.
        /// Checking a device or scene resets its button type to Toggle. Checking a camera warns
        /// when 6 or more rows are included. If another camera is already included, the check is
        /// reverted and no Order is given. Any other checked row gets GetMaxOrder plus 1.
        /// </summary>
        private void radGridView_Items_ValueChanged(object sender, EventArgs e)
        {
            RadCheckBoxEditor editor = sender as RadCheckBoxEditor;
            if (editor != null)
            {
                GridViewDataRowInfo row = this._grid.CurrentRow as GridViewDataRowInfo;
                bool value = Convert.ToBoolean(editor.Value);
                row.Cells["Include"].Value = value;
                if (value)
                {
                    if (Convert.ToString(row.Cells["Type"].Value) == TouchLincItemType.Device.ToString() ||
                        Convert.ToString(row.Cells["Type"].Value) == TouchLincItemType.Scene.ToString())
                    {
                        SetButtonTypeMap(Convert.ToString(row.Cells["Id"].Value), Common.ButtonType.Toggle);
                        row.Cells["ButtonType"].Value = TouchLincConfig.ButtonAttribute.Toggle;
                    }
                    else if (Convert.ToString(row.Cells["Type"].Value) == TouchLincItemType.Camera.ToString())
                    {
                        if (MAX_ITEMS_CAMERA_ROOM <= GetCheckItemsCount())
                        {
                            MessageBox.Show(string.Format("When a room has a camera, only the first {0} buttons will be shown.", MAX_ITEMS_CAMERA_ROOM)
                                , "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        if (GetCheckCamersCount() > 1) // Only one camera button
                        {
                            MessageBox.Show(string.Format("Only one camera can be added in a room.", MAX_ITEMS_CAMERA_ROOM)
                                , "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            row.Cells["Include"].Value = false;
                            return;
                        }
                    }
                    row.Cells["Order"].Value = GetMaxOrder() + 1;
                }
                else
                {
                    // Unchecking clears the group's channel name, drops the row's Order and child
                    // rows, and closes the gap. For example, unchecking a row at 3 with two
                    // children at 4 and 5 moves a row at 6 down to 3.
                    ResetTouchLincChannelName(row.Cells["groupId"].Value);

                    int currentOrder = Convert.ToInt32(row.Cells["Order"].Value);
                    row.Cells["Order"].Value = null;
                    // Counted before the loop below removes the child rows.
                    int rowRemoveCount = row.ChildRows.Count + 1;
                    // Walks by index and steps back after each removal, so the row that slides
                    // into the freed slot is not skipped.
                    for (int i = 0; i < _grid.Templates[0].Rows.Count; i++)
                    {
                        if (Convert.ToString(_grid.Templates[0].Rows[i].Cells["Id"].Value) == Convert.ToString(row.Cells["Id"].Value))
                        {
                            _grid.Templates[0].Rows.RemoveAt(i);
                            --i;
                        }
                    }
                    foreach (GridViewRowInfo r in _grid.Rows)
                    {
                        if (Convert.ToBoolean(r.Cells["Include"].Value) == true)
                        {
                            if (Convert.ToInt32(r.Cells["Order"].Value) > currentOrder)
                            {
                                r.Cells["Order"].Value = Convert.ToInt32(r.Cells["Order"].Value) - rowRemoveCount;
                            }
                            foreach(GridViewRowInfo childRow in r.ChildRows)
                            {
                                if (Convert.ToInt32(childRow.Cells["Order"].Value) > currentOrder)
                                {
                                    childRow.Cells["Order"].Value = Convert.ToInt32(childRow.Cells["Order"].Value) - rowRemoveCount;
                                }
                            }
                        }
                    }
                }
                // Refreshes Info for the changed row, whether it was checked or unchecked.
                SetInfoColumn(row);
            }
        }
        /// <summary>
        /// Counts included top-level rows only; child button rows are not counted.
        /// </summary>
        private int GetCheckItemsCount()
        {
            int cnt = 0;
            foreach (GridViewRowInfo r in _grid.Rows)
            {
                if (Convert.ToBoolean(r.Cells["Include"].Value) == true)
                {
                    cnt++;
                }
            }
            return cnt;
        }
        /// <summary>
        /// bool.Parse needs "True" or "False", so every row's Include must be set, as the loaders
        /// do.
        /// </summary>
        private int GetCheckCamersCount()
        {
            int cnt = 0;
            foreach (GridViewRowInfo r in _grid.Rows)
            {
                if(bool.Parse(Convert.ToString(r.Cells["Include"].Value)) == true && Convert.ToString(r.Cells["Type"].Value) == TouchLincItemType.Camera.ToString())
                {
                    cnt++;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Shows the hand cursor over the Icon cells and the device or scene Info cells of included
        /// rows, and the arrow over excluded rows. Other cells of included rows keep whichever
        /// cursor was last set.
        /// </summary>
        private void radGridView_Items_CellMouseMove(object sender, MouseEventArgs e)
        {
            if (sender is GridDataCellElement)
            {
                GridDataCellElement cell = (GridDataCellElement)sender;
                if (cell.RowInfo.Cells["Include"] != null &&
                    cell.RowInfo.Cells["Include"].Value.Equals(true)
                    )
                {
                    if (cell.ColumnInfo.Name == "Icon" ||
                        (cell.ColumnInfo.Name == "Info" &&
                        (Convert.ToString(cell.RowInfo.Cells["Type"].Value) == TouchLincItemType.Device.ToString()
                          || Convert.ToString(cell.RowInfo.Cells["Type"].Value) == TouchLincItemType.Scene.ToString()))
                         )
                    {
                        this.Cursor = Cursors.Hand;
                    }
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }
            }
        }

        /// <summary>
        /// Hides the expander on rows without child rows, so only parents with extra button rows
        /// can be expanded.
        /// </summary>
        private void radGridView_Items_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            GridGroupExpanderCellElement eleGroupExpander = e.CellElement as GridGroupExpanderCellElement;
            if (eleGroupExpander != null && e.RowIndex >= 0)
            {
                if (eleGroupExpander.RowInfo.HasChildRows() == true)
                {
                    eleGroupExpander.Expander.Visibility = ElementVisibility.Visible;
                }
                else
                {
                    eleGroupExpander.Expander.Visibility = ElementVisibility.Hidden;
                }
            }
        }

        /// <summary>
        /// After a Name edit, replaces the typed text with the line-broken, decoded form that the
        /// Name column holds.
        /// </summary>
        private void _grid_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                // InsertLineBreaks marks breaks as "&#x0a;". These become real newlines before the
                // text is XML-decoded.
                string name = Common.XmlDecode(Common.InsertLineBreaks(Convert.ToString(e.Row.Cells["Name"].Value)).Replace("&#x0a;", "\n"));
                e.Row.Cells["Name"].Value = name;
            }
        }
        /// <summary>
        /// Does nothing for a null cell or for text that is not a byte, such as "300". Otherwise
        /// the config resets that group's channel name.
        /// </summary>
        private void ResetTouchLincChannelName(object groupIdCellValue)
        {
            if (groupIdCellValue != null)
            {
                byte groupId = 0;
                if (byte.TryParse(groupIdCellValue.ToString(), out groupId))
                {
                    _config.ResetTouchLincChannelName(groupId);
                }
            }
        }

        /// <summary>
        /// Disposes the form's components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The child template's columns are ButtonType, Name, Order and Id,
        /// matching the arrays added in LoadItems, and it sorts by Order. The master column order
        /// matches the positional Rows.Add calls. Grid sorting and grouping are off, so header
        /// clicks sort through the Common helpers. The relation's parent and child column names
        /// come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn12 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn13 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn14 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn15 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn16 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn17 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewRelation gridViewRelation1 = new Telerik.WinControls.UI.GridViewRelation();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomItems));
            this.gridViewTemplate1 = new Telerik.WinControls.UI.GridViewTemplate();
            this._grid = new Telerik.WinControls.UI.RadGridView();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnSetOrder = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gridViewTemplate1
            // 
            this.gridViewTemplate1.AllowAddNewRow = false;
            this.gridViewTemplate1.AllowCellContextMenu = false;
            this.gridViewTemplate1.AllowColumnHeaderContextMenu = false;
            this.gridViewTemplate1.AllowDeleteRow = false;
            this.gridViewTemplate1.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.HeaderText = "Button Type";
            gridViewTextBoxColumn1.Name = "ButtonType";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn2.HeaderText = "Name";
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn3.HeaderText = "Order";
            gridViewTextBoxColumn3.Name = "Order";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn3.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn4.HeaderText = "Id";
            gridViewTextBoxColumn4.IsVisible = false;
            gridViewTextBoxColumn4.Name = "Id";
            this.gridViewTemplate1.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4});
            this.gridViewTemplate1.EnableAlternatingRowColor = true;
            this.gridViewTemplate1.EnableGrouping = false;
            this.gridViewTemplate1.EnableSorting = false;
            sortDescriptor1.PropertyName = "Order";
            this.gridViewTemplate1.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            // 
            // _grid
            // 
            this._grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grid.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._grid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._grid.Location = new System.Drawing.Point(8, 8);
            this._grid.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this._grid.MasterTemplate.AllowAddNewRow = false;
            this._grid.MasterTemplate.AllowCellContextMenu = false;
            this._grid.MasterTemplate.AllowColumnChooser = false;
            this._grid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this._grid.MasterTemplate.AllowColumnReorder = false;
            this._grid.MasterTemplate.AllowDeleteRow = false;
            this._grid.MasterTemplate.AllowDragToGroup = false;
            this._grid.MasterTemplate.AllowRowReorder = true;
            this._grid.MasterTemplate.AutoGenerateColumns = false;
            this._grid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn5.HeaderText = "";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.Name = "Id";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.FormatString = "";
            gridViewCheckBoxColumn1.HeaderText = "Include";
            gridViewCheckBoxColumn1.Name = "Include";
            gridViewCheckBoxColumn1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewCheckBoxColumn1.Width = 51;
            gridViewTextBoxColumn6.FormatString = "";
            gridViewTextBoxColumn6.HeaderText = "Name (18 characters max)";
            gridViewTextBoxColumn6.Name = "Name";
            gridViewTextBoxColumn6.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn6.Width = 159;
            gridViewTextBoxColumn7.AllowResize = false;
            gridViewTextBoxColumn7.HeaderText = "";
            gridViewTextBoxColumn7.IsVisible = false;
            gridViewTextBoxColumn7.Name = "Name2";
            gridViewTextBoxColumn7.ReadOnly = true;
            gridViewTextBoxColumn7.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn7.Width = 100;
            gridViewTextBoxColumn8.HeaderText = "Room";
            gridViewTextBoxColumn8.Name = "Room";
            gridViewTextBoxColumn8.ReadOnly = true;
            gridViewTextBoxColumn8.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn8.Width = 153;
            gridViewTextBoxColumn9.AllowResize = false;
            gridViewTextBoxColumn9.HeaderText = "Type";
            gridViewTextBoxColumn9.Name = "Type";
            gridViewTextBoxColumn9.ReadOnly = true;
            gridViewTextBoxColumn9.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn9.Width = 55;
            gridViewImageColumn1.AllowResize = false;
            gridViewImageColumn1.HeaderText = "Icon";
            gridViewImageColumn1.Name = "Icon";
            gridViewImageColumn1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewImageColumn1.Width = 77;
            gridViewTextBoxColumn10.HeaderText = "";
            gridViewTextBoxColumn10.IsVisible = false;
            gridViewTextBoxColumn10.Name = "IconFileName";
            gridViewTextBoxColumn10.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn11.AllowResize = false;
            gridViewTextBoxColumn11.HeaderText = "Order";
            gridViewTextBoxColumn11.Name = "Order";
            gridViewTextBoxColumn11.ReadOnly = true;
            gridViewTextBoxColumn11.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn11.Width = 51;
            gridViewTextBoxColumn12.AllowSort = false;
            gridViewTextBoxColumn12.DisableHTMLRendering = false;
            gridViewTextBoxColumn12.FormatString = "";
            gridViewTextBoxColumn12.HeaderText = "Info";
            gridViewTextBoxColumn12.Name = "Info";
            gridViewTextBoxColumn12.ReadOnly = true;
            gridViewTextBoxColumn12.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn12.Width = 291;
            gridViewTextBoxColumn13.HeaderText = "";
            gridViewTextBoxColumn13.IsVisible = false;
            gridViewTextBoxColumn13.Name = "OnLevel";
            gridViewTextBoxColumn13.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn13.Width = 54;
            gridViewTextBoxColumn14.HeaderText = "";
            gridViewTextBoxColumn14.IsVisible = false;
            gridViewTextBoxColumn14.Name = "RampRate";
            gridViewTextBoxColumn14.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn15.HeaderText = "";
            gridViewTextBoxColumn15.IsVisible = false;
            gridViewTextBoxColumn15.Name = "GroupId";
            gridViewTextBoxColumn15.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn16.HeaderText = "";
            gridViewTextBoxColumn16.IsVisible = false;
            gridViewTextBoxColumn16.Name = "ButtonType";
            gridViewTextBoxColumn16.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn16.Width = 51;
            gridViewTextBoxColumn17.HeaderText = "";
            gridViewTextBoxColumn17.IsVisible = false;
            gridViewTextBoxColumn17.Name = "DeviceSubType";
            gridViewTextBoxColumn17.Width = 46;
            this._grid.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn5,
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewTextBoxColumn8,
            gridViewTextBoxColumn9,
            gridViewImageColumn1,
            gridViewTextBoxColumn10,
            gridViewTextBoxColumn11,
            gridViewTextBoxColumn12,
            gridViewTextBoxColumn13,
            gridViewTextBoxColumn14,
            gridViewTextBoxColumn15,
            gridViewTextBoxColumn16,
            gridViewTextBoxColumn17});
            this._grid.MasterTemplate.EnableAlternatingRowColor = true;
            this._grid.MasterTemplate.EnableGrouping = false;
            this._grid.MasterTemplate.EnableSorting = false;
            this._grid.MasterTemplate.Templates.AddRange(new Telerik.WinControls.UI.GridViewTemplate[] {
            this.gridViewTemplate1});
            this._grid.Name = "_grid";
            this._grid.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            gridViewRelation1.ChildColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation1.ChildColumnNames")));
            gridViewRelation1.ChildTemplate = this.gridViewTemplate1;
            gridViewRelation1.ParentColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation1.ParentColumnNames")));
            gridViewRelation1.ParentTemplate = this._grid.MasterTemplate;
            this._grid.Relations.AddRange(new Telerik.WinControls.UI.GridViewRelation[] {
            gridViewRelation1});
            this._grid.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this._grid.ShowGroupPanel = false;
            this._grid.Size = new System.Drawing.Size(872, 447);
            this._grid.TabIndex = 9;
            this._grid.Text = " ";
            this._grid.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.radGridView_Items_ViewCellFormatting);
            this._grid.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.radGridView_Items_CellBeginEdit);
            this._grid.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Items_CellEditorInitialized);
            this._grid.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this._grid_CellEndEdit);
            this._grid.ValueChanged += new System.EventHandler(this.radGridView_Items_ValueChanged);
            this._grid.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Items_CellClick);
            this._grid.CellMouseMove += new Telerik.WinControls.UI.CellMouseMoveEventHandler(this.radGridView_Items_CellMouseMove);
            this._grid.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Items_CellValueChanged);
            this._grid.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.radGridView_Items_ToolTipTextNeeded);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(3, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(82, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Done";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(91, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Location = new System.Drawing.Point(32, 466);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.Size = new System.Drawing.Size(70, 17);
            this.chkSelectAll.TabIndex = 5;
            this.chkSelectAll.Text = "Select All";
            this.chkSelectAll.UseVisualStyleBackColor = true;
            this.chkSelectAll.Visible = false;
            // 
            // btnSetOrder
            // 
            this.btnSetOrder.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSetOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetOrder.Location = new System.Drawing.Point(172, 3);
            this.btnSetOrder.Name = "btnSetOrder";
            this.btnSetOrder.Size = new System.Drawing.Size(75, 23);
            this.btnSetOrder.TabIndex = 6;
            this.btnSetOrder.Text = "Reorder";
            this.btnSetOrder.UseVisualStyleBackColor = true;
            this.btnSetOrder.Click += new System.EventHandler(this.btnSetOrder_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.Location = new System.Drawing.Point(253, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.TabIndex = 7;
            this.btnUp.Text = "Move Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.Location = new System.Drawing.Point(334, 3);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(78, 23);
            this.btnDown.TabIndex = 8;
            this.btnDown.Text = "Move Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnSave, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDown, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSetOrder, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnUp, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(215, 460);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(415, 29);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // RoomItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(889, 494);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._grid);
            this.Controls.Add(this.chkSelectAll);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RoomItems";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Room Items";
            this.Load += new System.EventHandler(this.AddRoomDeviceForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
