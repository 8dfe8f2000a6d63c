/*
 * A WinForms user control that edits a TouchLinc configuration held in a TouchLincConfig object.
 * On Load it creates a TouchLincSyncManager for the current device, gets the config from it, and
 * fills three places from that config's XML: the name box, a flat Rooms grid, and a two-level
 * Devices grid where each device row has one child row per room. Most edits are written straight
 * back into _config and saved at once. SaveRooms writes every room row back from the grid and is
 * called by buttons, drag-drop, device change, sync and the timer callback. Work that starts off
 * the UI thread is sent back to it with BeginInvoke. Almost every handler uses _config, which is
 * only set when Load ran with a non-null InsteonDevice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ZennoNor.MeltaLia.DeviceUIElements.TouchLinc;
using ZennoNor.MeltaLia.Properties;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Logging;
using ZennoNor.TouchLinc;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Localization;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Properties panel for one device; the base class supplies InsteonDevice, Device and the
    /// OnDeviceChanging hook that this class overrides.
    /// </summary>
    public class TouchLincPropertiesMini : InsteonDevicePropertiesBase
    {
        /// <summary>
        /// Grid localization provider that replaces only the text of the grid's new-row prompt, so
        /// users see how to add a room.
        /// </summary>
        public class CustomLocalizationProvider : RadGridLocalizationProvider
        {
            public override string GetLocalizedString(string id)
            {
                switch (id)
                {
                    case "AddNewRowString":
                        return "<<--------------------------------------------- Enter new Room name and hit Enter or Tab";
                    default:
                        break;
                }
                // Every other id falls through to the standard grid text.
                return base.GetLocalizedString(id);
            }
        }

        #region Private Member Variables

        /// <summary>
        /// Created in Load; the reset and sync buttons use it, so it stays null when no device was
        /// present at load time.
        /// </summary>
        private TouchLincSyncManager touchLincSyncManager;
        private static readonly ILog _log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Config model shared by every handler; it is null until Load has run with a device, and
        /// only SaveRooms checks for that.
        /// </summary>
        private TouchLincConfig _config;
        /// <summary>
        /// Kept in a field so a click on the control itself can close the last device icon picker.
        /// </summary>
        private SelectIconImageForm _selectIconImageForm;
        /// <summary>
        /// Sort direction passed by ref to the Common sort helpers; one flag serves the Name,
        /// Buttons and Order columns.
        /// </summary>
        private bool _orderDesc;
        /// <summary>
        /// Index of the current Rooms row, updated on row change and used to scroll back there
        /// after rooms are rebound.
        /// </summary>
        private int _currentRowIndex;

        #endregion

        #region AutoSave Callbacks

        /// <summary>
        /// Has the state-object signature of a timer or pool callback, so it can run off the UI
        /// thread; SaveRooms moves itself onto the UI thread.
        /// </summary>
        public void SaveTimerCallback(object state)
        {
            SaveRooms();
        }

        #endregion

        #region UI Managemment

        /// <summary>
        /// This method updates the Save button with the last save date/time.
        /// </summary>
        /// <param name="value">last save date/time.</param>
        private void UpdateSaveLabel(object value)
        {
            // Off the UI thread the method queues itself with the same value and returns; the
            // second call then sets the label. Concatenating with "" turns a null value into an
            // empty label.
            if (InvokeRequired)
            {
                BeginInvoke(new WaitCallback(UpdateSaveLabel), new[] {value});
            }
            else
            {
                lblLastSave.Text = "" + value;
            }
        }

        /// <summary>
        /// This method is called to process any changes before moving to a new device
        /// </summary>
        protected override void OnDeviceChanging()
        {
            // It is too late to save via UI events.  Comboboxes have they selected item set to null at this point.  So the
            // value we want to save is lost.  Need to do this until we can figure out a better way.
            SaveRooms();
        }

        #endregion

        /// <summary>
        /// Setting CurrentProvider is a process-wide static, so the custom new-row text applies to
        /// every RadGridView, not just these grids. The Alerts page is taken out of the page view,
        /// so its grid is not shown even though its handlers stay wired.
        /// </summary>
        public TouchLincPropertiesMini()
        {
            InitializeComponent();
            LocalizationProvider<RadGridLocalizationProvider>.CurrentProvider = new CustomLocalizationProvider();
            radPageView1.Pages.Remove(radPageViewPage_Alerts);
        }

        /// <summary>
        /// With no InsteonDevice nothing is loaded and _config stays null.
        /// </summary>
        private void TouchLincProperties_Load(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                touchLincSyncManager = new TouchLincSyncManager(InsteonDevice);
                _config = touchLincSyncManager.GetConfig();

                // Turn off redraw in UI
                NativeMethods.LockWindowUpdate(Handle);
                SuspendLayout();
                radGridView_Rooms.SuspendLayout();
                radGridView_Devices.SuspendLayout();

                LoadInfo(true);

                // Turn on refresh and refresh UI
                radGridView_Rooms.ResumeLayout();
                radGridView_Devices.ResumeLayout();
                ResumeLayout(true);
                NativeMethods.LockWindowUpdate(IntPtr.Zero);
            }
        }

        #region TouchLinc Config Loading/Binding

        /// <summary>
        /// firstTime true binds the name and rooms as well as devices; false rebinds only the
        /// device tree. When the config file does not exist it is created and the method returns
        /// with the grids left empty.
        /// </summary>
        private void LoadInfo(bool firstTime)
        {
            try
            {
                lblReset.Text = string.Format("Deletes all {0} Links and configuration.", Device.DisplayName);

                //Create new config XML file if not set
                if (!_config.FileExists)
                {
                    _config.Create();
                    return;
                }

                //Get data
                if (firstTime)
                {
                    LoadGeneral();
                    LoadRooms();
                }

                // Runs on every call because rooms or devices may have changed in dialogs since
                // the last load.
                LoadDevices(); //even if not first time, some devices might have been deleted

                //Remove any devices not in master device list
                RemoveDevicesNotInDeviceList();

                // Rows added by binding get their height set again here.
                SetRowHeight();
            }
            catch (Exception exc)
            {
                // Any failure while binding, such as a missing XML attribute, ends up here as a
                // warning box instead of reaching the Load handler.
                _log.Error("Exception in LoadInfo()", exc);
                MessageBox.Show("Unable to load TouchLinc configuration.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LoadGeneral()
        {
            BindGeneralInfoFromXml();
        }

        private void ClearRooms()
        {
            radGridView_Rooms.Rows.Clear();
        }

        /// <summary>
        /// Rooms are cleared before binding so a reload does not duplicate rows, and a drag-drop
        /// handler is attached each time this runs.
        /// </summary>
        private void LoadRooms()
        {
            ClearRooms();
            BindRoomDataFromXml();
            CreateDragDropService();
        }

        private void EnableOrdering()
        {
            // Drag reordering and the Up/Down buttons are switched on and off together.
            radGridView_Rooms.AllowRowReorder = btnDown.Enabled = btnUp.Enabled = true;
        }

        private void DisableOrdering()
        {
            radGridView_Rooms.AllowRowReorder = btnDown.Enabled = btnUp.Enabled = false;
        }

        /// <summary>
        /// Child rows are removed first, then the child template's rows, then the device rows.
        /// </summary>
        private void ClearDevices()
        {
            foreach (var grandParentRow in radGridView_Devices.Rows)
            {
                for (int j = 0; j < grandParentRow.ChildRows.Count; j++)
                {
                    grandParentRow.ChildRows.RemoveAt(j);
                }
            }
            radGridView_Devices.MasterTemplate.Templates[0].Rows.Clear();
            radGridView_Devices.Rows.Clear();
        }

        private void LoadDevices()
        {
            ClearDevices();
            BindDeviceDataFromXml();
        }


        private void CreateDragDropService()
        {
            // Uses the grid's drag-drop service so room reorders by drag can be caught.
            RadDragDropService service = radGridView_Rooms.GridViewElement.GetService<RadDragDropService>();
            service.PreviewDragDrop += new EventHandler<RadDropEventArgs>(dragDropService_PreviewDragDrop);
        }

        /// <summary>
        /// The handler runs before the drop has finished, so a pool thread waits 500 ms before
        /// renumbering and saving. Both calls marshal with BeginInvoke from that thread, so they
        /// are queued in this order: renumbering first, then the save that reads the new Order
        /// values.
        /// </summary>
        private void dragDropService_PreviewDragDrop(object sender, RadDropEventArgs e)
        {
            //save room ordering in grid
            ThreadPool.QueueUserWorkItem(delegate
            { Thread.Sleep(500); SetRoomOrdering(); SaveRooms(); });
        }

        /// <summary>
        /// Adds one Rooms row per room node, sorted by the order attribute. The name, id, icon and
        /// order attributes must exist; a missing one throws and is reported by LoadInfo.
        /// </summary>
        private void BindRoomDataFromXml()
        {
            XmlNodeList roomNodes = _config.Rooms;
            _config.SortByOrder(ref roomNodes);

            foreach (XmlNode roomNode in roomNodes)
            {
                // Stored names carry line breaks as "&#x0a;" text. The grid shows them as spaces.
                string name = roomNode.Attributes["name"].Value.Replace("&#x0a;", " ");
                string roomId = roomNode.Attributes["id"].Value;
                // groupId is optional and stays null when absent.
                string scene = roomNode.Attributes["groupId"] == null ? null : roomNode.Attributes["groupId"].Value;
                byte[] imageBytes = TouchLincIcons.GetIconBytes(roomNode.Attributes["icon"].Value);

                // Values go in the Rooms grid's column order from InitializeComponent: RoomId,
                // GroupId, Name, Icon, Order. A stored group id is parsed as a byte, so anything
                // above 255 throws.
                radGridView_Rooms.Rows.Add(new object[] {
                    roomId,
                    scene == null ? null : (object)byte.Parse(scene),
                    name,
                    imageBytes,
                    roomNode.Attributes["order"].Value });

                // The row just added is the last one; its Tag keeps the room id and the Icon cell
                // Tag keeps the icon file name, which SaveRooms later reads back.
                GridViewRowInfo row = radGridView_Rooms.Rows[radGridView_Rooms.Rows.Count - 1];
                row.Tag = roomId;
                row.Cells["Icon"].Tag = roomNode.Attributes["icon"].Value;
            }

            // Buttons counts come from the XML, not from the grid.
            UpdateRoomDeviceCount();
            radGridView_Rooms.TableElement.ScrollToRow(_currentRowIndex);
        }

        /// <summary>
        /// For each device node, scans every RoomDevices entry whose id equals the device id. The
        /// first match adds the device row and each match adds a room child row. A device with no
        /// matching entry, or one that GetActiveDevice does not return, gets no row.
        /// </summary>
        private void BindDeviceDataFromXml()
        {
            GridViewTemplate template = radGridView_Devices.MasterTemplate.Templates[0];
            // Device ids that already have a master row in this pass.
            List<String> devicesAdded = new List<string>();
                                  
            foreach (XmlNode roomDeviceNode in _config.Devices)
            {
                string id = roomDeviceNode.Attributes["id"].Value;
                string iconFile = roomDeviceNode.Attributes["icon"].Value;
                string parentRoomId = null;
                foreach (XmlNode parentRoomNode in _config.RoomDevices)
                {
                    string roomId = parentRoomNode.Attributes["id"].Value;
                    // Skips an entry whose id equals the one just handled: for ids X, X, Y the
                    // second X is skipped, though an X after Y would be handled again.
                    if (parentRoomId != roomId)
                    {
                        // A device no longer active gets no row; the next save purges it.
                        if (roomId == id && GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress) id) != null)
                        {
                            XmlNode roomNode = parentRoomNode.ParentNode;

                            if (!devicesAdded.Contains(id)) // This is to avoid adding a device twice to the grid.
                            {
                                devicesAdded.Add(id);
                                IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress) id);
                                string scName = device.DisplayName;
                                byte[] deviceImageBytes = TouchLincIcons.GetIconBytes(iconFile);
                                // Values map to DeviceId, Name (display name), hidden Name2
                                // (default name), Icon and Address.
                                radGridView_Devices.Rows.Add(new object[] {id, scName, device.DefaultName, deviceImageBytes, id});

                                GridViewRowInfo deviceGridRow =
                                    radGridView_Devices.Rows[radGridView_Devices.Rows.Count - 1];
                                deviceGridRow.Tag = id;
                                deviceGridRow.Cells["Icon"].Tag = iconFile;
                            }

                            byte[] imageBytes = TouchLincIcons.GetIconBytes(roomNode.Attributes["icon"].Value);

                            // The room child is added through the child template and is then found
                            // as the last child of the last device row, so it belongs under the
                            // device row added most recently.
                            template.Rows.Add(new object[] {id, imageBytes, roomNode.Attributes["name"].Value});
                            GridViewRowCollection rows =
                                radGridView_Devices.Rows[radGridView_Devices.Rows.Count - 1].ChildRows;
                            GridViewRowInfo roomGridRow = rows[rows.Count - 1];
                            roomGridRow.Tag = roomNode.Attributes["id"].Value;
                            roomGridRow.Cells["Icon"].Tag = roomNode.Attributes["icon"].Value;
                            roomGridRow.Height = 45; //set room height in child row of device tree
                        }
                        parentRoomId = roomId;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the stored TouchLinc name in the text box.
        /// </summary>
        private void BindGeneralInfoFromXml()
        {
            txtTouchLincName.Text = _config.TouchLincName;
        }

        /// <summary>
        /// Rows in both grids get 45 px. Child template rows are set one by one because the table
        /// RowHeight is not applied to them here.
        /// </summary>
        private void SetRowHeight()
        {
            radGridView_Rooms.TableElement.RowHeight = 45;
            radGridView_Devices.TableElement.RowHeight = 45;
            GridViewTemplate gridInside = radGridView_Devices.MasterTemplate.Templates[0];
            for (int i = 0; i < gridInside.Rows.Count; i++)
            {
                gridInside.Rows[i].Height = 45;
            }
        }

        #endregion

        #region Util

        /// <summary>
        /// Reads the whole file into a buffer sized to its length in a single Read call;
        /// FileMode.Open throws when the file is missing.
        /// </summary>
        private byte[] GetImageBytes(string imageName)
        {
            using (FileStream fs = new FileStream(imageName, FileMode.Open))
            {
                byte[] imageBytes = new byte[fs.Length];
                fs.Read(imageBytes, 0, imageBytes.Length);
                return imageBytes;
            }
        }

        /// <summary>
        /// The cell's ImageKey holds the state: "-" means expanded. A click on "-" switches to "+"
        /// and returns false (collapse), anything else switches to "-" and returns true.
        /// </summary>
        private bool ToggleExpand(GridHeaderIndentCellElement cell)
        {
            bool expanded;
            Bitmap bitmap;
            if (cell.ImageKey == "-")
            {
                expanded = false;
                bitmap = new Bitmap(TouchLincIcons.PlusImage);
                cell.ImageKey = "+";
            }
            else
            {
                expanded = true;
                bitmap = new Bitmap(TouchLincIcons.MinusImage);
                cell.ImageKey = "-";
            }
            cell.BackgroundImage = bitmap;
            return expanded;
        }

        #endregion

        #region Button Events

        /// <summary>
        /// The designer makes this button invisible; when it is used, a save error is logged and
        /// shown instead of thrown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveRooms();
                MessageBox.Show("Configuration Saved Successfully", "Saved Successfully", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
            catch (Exception exc)
            {
                _log.Error("Exception in SaveRooms", exc);
                MessageBox.Show("Error while saving: " + exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Also hidden in the designer; it rebinds only the device tree from the config.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            LoadInfo(false);
        }

        #endregion

        #region radGridView Events

        /// <summary>
        /// Updates the matching room row's image and icon-file Tag, then writes the icon to the
        /// config and saves once per matching row.
        /// </summary>
        private void SetIconImageRoom(string roomId, string file)
        {
            foreach (GridViewRowInfo row in radGridView_Rooms.Rows)
            {
                if (row.Cells["roomId"].Value.ToString() == roomId)
                {
                    row.Cells["Icon"].Value = TouchLincIcons.GetIconBytes(file);
                    row.Cells["Icon"].Tag = file;

                    _config.UpdateRoomIcon(roomId, file);
                    _config.Save();
                }
            }
        }

        /// <summary>
        /// Changes every device row whose Tag equals the id and updates the config without saving;
        /// the caller saves after the room rows are updated too.
        /// </summary>
        private void SetIconImageDevice(string deviceId, string file)
        {
            foreach (GridViewRowInfo row in radGridView_Devices.Rows)
            {
                if (row.Tag.ToString() == deviceId)
                {
                    row.Cells["Icon"].Value = TouchLincIcons.GetIconBytes(file);
                    row.Cells["Icon"].Tag = file;
                }
            }
            _config.UpdateDeviceIcon(deviceId, file);
        }

        /// <summary>
        /// Header clicks sort: Name as text, Buttons and Order as numbers. Drag and the Up/Down
        /// buttons stay on only when Order is sorted and _orderDesc comes back true, so a manual
        /// move always happens in the order that SetRoomOrdering writes back.
        /// </summary>
        private void radGridView_Rooms_CellClick(object sender, GridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 && e.Row is GridViewTableHeaderRowInfo)
            {
                if (e.Column.Name == "Name")
                {
                    Common.SortGridByString(radGridView_Rooms, e.Column.Name, ref _orderDesc);
                    SetImageArrows(e.Column.Name, _orderDesc);
                    DisableOrdering();
                }
                else if (e.Column.Name == "Buttons")
                {
                    Common.SortGridByNumber(radGridView_Rooms, e.Column.Name, ref _orderDesc);
                    SetImageArrows(e.Column.Name, _orderDesc);
                    DisableOrdering();
                }
                else if (e.Column.Name == "Order")
                {
                    Common.SortGridByNumber(radGridView_Rooms, e.Column.Name, ref _orderDesc);
                    SetImageArrows(e.Column.Name, _orderDesc);
                    if (_orderDesc)
                    {
                        EnableOrdering();
                    }
                    else
                    {
                        DisableOrdering();
                    }
                }
            }
            else
            {
                // A click on a room's Icon cell opens a modal picker placed 250 px above the
                // pointer; a null file afterwards means nothing was chosen.
                if (e.RowIndex >= 0 && e.Column.Name == "Icon")
                {
                    SelectIconImageForm selectIconImageForm = new SelectIconImageForm(SelectIconImageForm.IconType.Rooms);
                    selectIconImageForm.Top = MousePosition.Y - 250;
                    selectIconImageForm.Left = MousePosition.X;
                    selectIconImageForm.ShowDialog(this);
                    if (selectIconImageForm._CurrentIconFile != null)
                    {
                        SetIconImageRoom(e.Row.Cells["RoomId"].Value.ToString(), selectIconImageForm._CurrentIconFile);
                    }
                }
            }
        }

        /// <summary>
        /// Only the sorted column gets an arrow: up_9 when descending, down_9 otherwise. All other
        /// header images are cleared.
        /// </summary>
        private void SetImageArrows(string columnName, bool desc)
        {
            foreach (GridViewColumn column in radGridView_Rooms.Columns)
            {
                if (column.Name == columnName)
                {
                    column.HeaderImage = desc ? Resources.up_9 : Resources.down_9;
                }
                else
                {
                    column.HeaderImage = null;
                }
            }
        }


        /// <summary>
        /// Off the UI thread it queues itself and returns at once, so the renumbering happens
        /// later. On the UI thread it numbers rows 1..n in their shown order, for example three
        /// rows after a drag get 1, 2, 3; child rows are numbered the same way inside each parent.
        /// </summary>
        private void SetRoomOrdering()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ThreadStart(SetRoomOrdering));
                return;
                
            }

            for (int i = 0; i < radGridView_Rooms.Rows.Count; i++)
            {
                radGridView_Rooms.Rows[i].Cells["Order"].Value = i + 1;
                for (int j = 0; j < radGridView_Rooms.Rows[i].ChildRows.Count; j++)
                {
                    radGridView_Rooms.Rows[i].ChildRows[j].Cells["Order"].Value = j + 1;
                }
            }
        }

        /// <summary>
        /// Runs before a typed room is committed. A full config cancels with a message, and an
        /// empty name cancels silently. A name over 18 characters is cut to its first 18 after a
        /// notice, so a 20-character name keeps 18.
        /// </summary>
        private void radGridView_Rooms_UserAddingRow(object sender, GridViewRowCancelEventArgs e)
        {
            if (!_config.HasMoreGroups())
            {
                MessageBox.Show("Cannot add more devices/rooms/scenes. Maximum capacity reached!", "Info",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }
            string name = (string) e.Rows[0].Cells["Name"].Value;
            if (string.IsNullOrEmpty(name))
            {
                e.Cancel = true;
                return;
            }
            if (name.Length > 18)
            {
                MessageBox.Show("Room name must be length of " + 18 + " or less.");
                e.Rows[0].Cells["Name"].Value = name.Substring(0, 18);
            }
        }

        /// <summary>
        /// Only top-level rows become rooms. The icon is picked from the name, the id is the next
        /// free id, and Order is the row count, which already includes the new row, so the room
        /// goes last. The room is added to the config with no group id and saved, then the device
        /// channel for its group is named after the room with " (room)" added. Any error is shown
        /// and logged, and row heights are reset either way.
        /// </summary>
        private void radGridView_Rooms_UserAddedRow(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.Parent == null)
                {
                    string name = e.Row.Cells["Name"].Value.ToString();
                    string iconFile = TouchLincIcons.RoomIcon.GetIconFileFromName(name);
                    e.Row.Cells["Icon"].Tag = iconFile;
                    e.Row.Cells["Icon"].Value = TouchLincIcons.GetIconImage(iconFile);
                    e.Row.Cells["Buttons"].Value = 0;
                    e.Row.Cells["RoomId"].Value = e.Row.Tag = GetNewRoomId();
                    e.Row.Cells["Order"].Value = radGridView_Rooms.Rows.Count;
                    TouchLincRoom room = _config.AddRoom(e.Row.Cells["RoomId"].Value + "", null, name, iconFile,
                                                         radGridView_Rooms.Rows.Count);
                    _config.Save();
                    if (InsteonDevice != null)
                    {
                        Common.UpdateChannelName(InsteonDevice, room.GroupId.Value,
                                                     name.Replace("\n", " ") + " (room)");
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _log.Error(exc.Message);
            }
            SetRowHeight();
        }

        /// <summary>
        /// The grid's own delete is always cancelled; DeleteRoom asks for confirmation and removes
        /// the selected row itself.
        /// </summary>
        private void radGridView_Rooms_UserDeletingRow(object sender, GridViewRowCancelEventArgs e)
        {
            DeleteRoom();
            e.Cancel = true;
        }

        /// <summary>
        /// Returns the largest RoomId in the grid plus one, as text: ids 1, 4, 2 give "5", and an
        /// empty grid gives "1".
        /// </summary>
        private string GetNewRoomId()
        {
            int roomId = 0;
            foreach (GridViewRowInfo row in radGridView_Rooms.Rows)
            {
                int id = Convert.ToInt32(row.Cells["RoomId"].Value);
                if (roomId < id)
                {
                    roomId = id;
                }
            }
            return ((1) + roomId).ToString();
        }

        /// <summary>
        /// The header indent cell of the Devices grid becomes a clickable "+" toggle, but only when
        /// the plus image file exists; otherwise the grid's default cell is kept.
        /// </summary>
        private void radGridView_Devices_CreateCell(object sender, GridViewCreateCellEventArgs e)
        {
            if (e.CellType.Name == "GridHeaderIndentCellElement")
            {
                var cell = new GridHeaderIndentCellElement(e.Column, e.Row);
                if (File.Exists(TouchLincIcons.PlusImage))
                {
                    var bitmap = new Bitmap(TouchLincIcons.PlusImage);
                    cell.BackgroundImage = bitmap;
                    cell.Click += expandCollapseCell_Click;
                    e.CellElement = cell;
                    e.CellElement.ImageKey = "+";
                }
            }
           
        }

        /// <summary>
        /// One toggle expands or collapses every device row at once, following the state returned
        /// by ToggleExpand.
        /// </summary>
        private void expandCollapseCell_Click(object sender, EventArgs e)
        {
            GridHeaderIndentCellElement cell = sender as GridHeaderIndentCellElement;
            bool expand = ToggleExpand(cell);
            foreach (GridViewRowInfo row in radGridView_Devices.Rows)
            {
                row.IsExpanded = expand;
            }
        }

        /// <summary>
        /// Header command cells have row index -1 and are ignored. The room's items dialog works on
        /// the shared config, and the device tree is rebound only when that dialog reports it
        /// saved. Counts and Order numbers are refreshed in any case.
        /// </summary>
        private void radGridView_Rooms_CommandCellClick(object sender, EventArgs e)
        {
            GridCommandCellElement cell = sender as GridCommandCellElement;
            if (cell.RowIndex == -1)
            {
                return;
            }
            GridViewRowInfo currentGridRow = radGridView_Rooms.Rows[cell.RowIndex];
            string roomId = radGridView_Rooms.Rows[cell.RowIndex].Cells["RoomId"].Value.ToString();
            RoomItems roomItems = new RoomItems(_config, roomId, InsteonDevice);
            roomItems.ShowDialog(this);
            if (roomItems._saving)
            {
                LoadInfo(false); //Reload in case Room was changed
            }
            UpdateRoomDeviceCount();

            SetRoomOrdering();
        }

        /// <summary>
        /// Returns the Tag of each given row, in row order, duplicates included.
        /// </summary>
        private List<string> GetAllDeviceInRoom(GridViewChildRowCollection rows)
        {
            List<string> devices = new List<string>();
            foreach (GridViewRowInfo row in rows)
            {
                devices.Add(row.Tag.ToString());
            }
            return devices;
        }

        /// <summary>
        /// Adds a device row only when the address is an active device; the icon file is chosen
        /// from its display name and the next row number is passed as the last value.
        /// </summary>
        private void AddNewDeviceRow(string deviceAddress)
        {
            IGallalixDevice device =
               GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(deviceAddress));
            if (device != null)
            {

                string scName = device.DisplayName;
                string iconFile = TouchLincIcons.DeviceIcon.GetIconFileFromName(scName);
                byte[] imgBytes = TouchLincIcons.GetIconBytes(iconFile);
                radGridView_Devices.Rows.Add(new object[] {device.Address.Address, imgBytes, scName, device.Address.Address, radGridView_Devices.Rows.Count + 1});
                GridViewRowInfo row = radGridView_Devices.Rows[radGridView_Devices.Rows.Count - 1];
                row.Tag = deviceAddress;
                row.Cells["Icon"].Tag = iconFile;
            }
        }

        /// <summary>
        /// Acts only on Icon cells of data rows at hierarchy level 1. The chosen icon goes to
        /// matching device rows, to matching room child rows, and to the config, which is saved
        /// once at the end.
        /// </summary>
        private void radGridView_Devices_CellClick(object sender, GridViewCellEventArgs e)
        {
            if (e.Row.HierarchyLevel == 1 && e.RowIndex >= 0 && e.Column.Name == "Icon" && !(e.Row is GridViewTableHeaderRowInfo))
            {
                _selectIconImageForm = new SelectIconImageForm(SelectIconImageForm.IconType.Devices);
                _selectIconImageForm.Top = MousePosition.Y - 250;
                _selectIconImageForm.Left = MousePosition.X;
                _selectIconImageForm._CurrentIconFile = null;
                _selectIconImageForm.ShowDialog(this);
                if (_selectIconImageForm._CurrentIconFile != null)
                {
                    SetIconImageDevice(e.Row.Tag.ToString(), _selectIconImageForm._CurrentIconFile);
                    UpdateRoomDeviceIcon(e.Row.Tag.ToString(), _selectIconImageForm._CurrentIconFile);
                    _config.Save();
                }
            }
        }

        /// <summary>
        /// Searches the child rows under every room for the device id and updates the image and
        /// icon-file Tag of each match.
        /// </summary>
        private void UpdateRoomDeviceIcon(string deviceId, string iconFileName)
        {
            foreach (GridViewRowInfo roomRow in radGridView_Rooms.Rows)
            {
                foreach (GridViewRowInfo deviceRow in roomRow.ChildRows)
                {
                    if (deviceRow.Tag.ToString() == deviceId)
                    {
                        deviceRow.Cells["Icon"].Value = TouchLincIcons.GetIconImage(iconFileName);
                        deviceRow.Cells["Icon"].Tag = iconFileName;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the name box into the config without saving it.
        /// </summary>
        public void SaveGeneralInfoXmlNodes()
        {
            _config.TouchLincName = txtTouchLincName.Text;
        }

        /// <summary>
        /// Does nothing before Load has set a config, and moves to the UI thread first when called
        /// from elsewhere. Each room row is written from its Tag id, its Name, the icon file in the
        /// Icon cell Tag and its Order parsed as a byte, so an order above 255 throws. The group id
        /// passed is null. The file is saved once after all rows.
        /// </summary>
        public void SaveRooms()
        {
            if (_config == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(SaveRooms));
                return;
            }
            foreach (GridViewRowInfo root in radGridView_Rooms.Rows)
            {
                string roomId = root.Tag.ToString();
                string name = "" + root.Cells["Name"].Value;
                string icon = root.Cells["Icon"].Tag.ToString();
                string order = root.Cells["order"].Value.ToString();

                _config.SaveRoom(roomId, null, name, icon, byte.Parse(order));
            }
            _config.Save();
        }

        /// <summary>
        /// This updates the xml nodes with rooms from the grid
        /// Should only be called from the UI thread.
        /// </summary>
        public void SaveRoomXmlNodes()
        {
            // The rooms element is emptied and rebuilt from the grid. Unlike SaveRooms, the
            // GroupId cell is kept here and nothing is saved to disk.
            _config.ClearXmlElements("rooms");
            foreach (GridViewRowInfo root in radGridView_Rooms.Rows)
            {
                string roomId = root.Tag.ToString();
                string name = "" + root.Cells["Name"].Value;
                string icon = root.Cells["Icon"].Tag.ToString();
                string order = root.Cells["order"].Value.ToString();
                byte? scene = null;
                if (root.Cells["GroupId"].Value != null)
                {
                    scene = Convert.ToByte(root.Cells["GroupId"].Value);
                }

                _config.AddRoom(roomId, scene, name, icon, byte.Parse(order));
            }
        }

        /// <summary>
        /// Removes the first device row with that address; the break leaves the loop at once,
        /// before the changed collection is enumerated again.
        /// </summary>
        private void DeleteDeviceRowFromDeviceGrid(string address)
        {
            foreach (GridViewRowInfo gridRow in radGridView_Devices.Rows)
            {
                if (address == gridRow.Tag.ToString())
                {
                    radGridView_Devices.Rows.Remove(gridRow);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets each room's Buttons cell to the number of child nodes its XML room node has, stored
        /// as text.
        /// </summary>
        private void UpdateRoomDeviceCount()
        {
            foreach (GridViewRowInfo root in radGridView_Rooms.Rows)
            {
                
                string roomId = ""+ root.Cells["RoomId"].Value;
                XmlNode room = _config.GetRoom(roomId);
                root.Cells["Buttons"].Value =
                    ""+ room.ChildNodes.Count;
            }
        }

        private void radGridView_Rooms_UserDeletedRow(object sender, GridViewRowEventArgs e)
        {
          
        }

        /// <summary>
        /// Collects each distinct Tag of room child rows, in the order first seen.
        /// </summary>
        private List<string> GetAllDeviceIdsInUse()
        {
            List<string> deviceIdsInUse = new List<string>();
            foreach (GridViewRowInfo root in radGridView_Rooms.Rows)
            {
                foreach (GridViewRowInfo child in root.ChildRows)
                {
                    if (!deviceIdsInUse.Contains(child.Tag.ToString()))
                        deviceIdsInUse.Add(child.Tag.ToString());
                }
            }
            return deviceIdsInUse;
        }

        /// <summary>
        /// Checks each room child row against the Common device list, shows a notice for each one
        /// not found there and recounts after each notice.
        /// </summary>
        private void RemoveDevicesNotInDeviceList()
        {
            foreach (GridViewRowInfo root in radGridView_Rooms.Rows)
            {
                for (int i = 0; i < root.ChildRows.Count; i++)
                {
                    if (
                        !Common.DeviceIsInHouseLincList(root.ChildRows[i].Tag.ToString()))
                    {
                        MessageBox.Show(string.Format("{0} - {1} no longer exists in device list so it will be removed from TouchLinc.", root.ChildRows[i].Cells["Name"].Value, root.ChildRows[i].Cells["Address"].Value));
                        UpdateRoomDeviceCount();
                    }
                }
            }
            radGridView_Rooms.Refresh();
        }

        /// <summary>
        /// A click on the control closes the device icon picker if one was opened.
        /// </summary>
        private void TouchLincProperties_Click(object sender, EventArgs e)
        {
            if (_selectIconImageForm != null)
            {
                _selectIconImageForm.Close();
            }
        }

        #endregion

        /// <summary>
        /// After confirmation, the device links are reset through the sync manager, and the Common
        /// room data, both grids and the config are cleared. The device's channel user names are
        /// emptied, then everything is reloaded as a first load. The notice says the device itself
        /// changes only after a later save to it.
        /// </summary>
        private void radButton1_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(string.Format("Are you sure you want to reset {0}?", Device.DisplayName), "Warning",
                                                  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes)
            {
                touchLincSyncManager.GetLinks().ResetAll();
                MessageBox.Show("You must save to TouchLinc for changes to take effect on TouchLinc.");
                Common.ClearRoomWithDevices();
                ClearDevices();
                ClearRooms();
                _config.Clear();
                if (InsteonDevice != null)
                {
                    foreach (IGallalixChannel channel in InsteonDevice.GetChannels())
                    {
                        channel.UserName = string.Empty;
                    }
                }
                LoadInfo(true);
            }
        }

        /// <summary>
        /// The update dialog is modal and is disposed once it closes.
        /// </summary>
        private void btnUpdateApp_Click(object sender, EventArgs e)
        {
            using (UpdateForm updateForm = new UpdateForm(new TouchLincUpdater(), InsteonDevice))
            {
                updateForm.ShowDialog(TopLevelControl);
            }
        }

        private void radPageViewPage_General_MouseEnter(object sender, EventArgs e)
        {
        }

        private void radGridView_Devices_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Inside each room, only the first child row with that address is renamed.
        /// </summary>
        private void UpdateRoomDeviceName(string deviceAddress, string newName)
        {
            foreach (GridViewRowInfo row in radGridView_Rooms.Rows)
            {
                foreach (GridViewRowInfo childRow in row.ChildRows)
                {
                    if ("" + childRow.Cells["Address"].Value == deviceAddress)
                    {
                        childRow.Cells["Device"].Value = newName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Compares and rewrites the Room cell of device rows, and only for device rows that have
        /// child rows.
        /// </summary>
        private void UpdateDeviceRoomName(string oldName, string newName)
        {
            foreach (GridViewRowInfo row in radGridView_Devices.Rows)
            {
                foreach (GridViewRowInfo child in row.ChildRows)
                {
                    if ("" + row.Cells["Room"].Value == oldName)
                    {
                        row.Cells["Room"].Value = newName;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For Name cells at hierarchy level 1 the tooltip shows the hidden Name2 cell.
        /// </summary>
        private void radGridView_Devices_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridCellElement)
            {
                GridCellElement cell = (GridCellElement)sender;
                if (cell != null && cell.ColumnInfo != null && cell.RowInfo.HierarchyLevel == 1 && cell.ColumnInfo.Name == "Name")
                {
                    e.ToolTipText = "" + cell.RowInfo.Cells["Name2"].Value;
                }
            }
        }

        /// <summary>
        /// A room name edit is saved to the config at once. When the row has a group id, that
        /// channel is renamed too, with line breaks made spaces: "Kitchen\nEast" becomes "Kitchen
        /// East (room)". An empty GroupId cell leaves the channel untouched.
        /// </summary>
        private void radGridView_Rooms_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name" && e.RowIndex >= 0)
            {
                string roomId = "" + e.Row.Cells["RoomId"].Value;
                string name = "" + e.Value;
                byte? groupId = null;
                if (!string.IsNullOrEmpty("" + e.Row.Cells["GroupId"].Value))
                {
                    groupId = byte.Parse("" + e.Row.Cells["GroupId"].Value);
                }
                _config.UpdateRoomName(roomId, name);
                _config.Save();
                name += " (room)";
                if (groupId.HasValue)
                {
                    Common.UpdateChannelName(InsteonDevice, groupId.Value, name.Replace("\n", " "));
                }
            }
        }

        #region Editor Showing/Shown

        /// <summary>
        /// The editor shows stored line breaks as spaces while a room name is edited.
        /// </summary>
        private void radGridView_Rooms_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                e.ActiveEditor.Value = ("" + e.Row.Cells["Name"].Value).Replace("\n", " ");
            }
        }

        /// <summary>
        /// Same as for rooms: device names are edited on one line.
        /// </summary>
        private void radGridView_Devices_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                e.ActiveEditor.Value = ("" + e.Row.Cells["Name"].Value).Replace("\n", " ");
            }
        }

        #endregion

        #region Move Up/Down
        /// <summary>
        /// Moves the first selected room up. On the UI thread SetRoomOrdering and SaveRooms run at
        /// once, so the new order is numbered and saved before scrolling back to the moved row.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (radGridView_Rooms.SelectedRows != null && radGridView_Rooms.SelectedRows.Count > 0)
            {
                GridViewRowInfo row = radGridView_Rooms.SelectedRows[0];
                Common.MoveGridRowUp(radGridView_Rooms, row.Index);
                SetRoomOrdering();
                SaveRooms();
                radGridView_Rooms.TableElement.ScrollToRow(row);
            }
            else
                MessageBox.Show("Please select a row.");
        }

        /// <summary>
        /// Mirror of Move Up for the first selected room.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (radGridView_Rooms.SelectedRows != null && radGridView_Rooms.SelectedRows.Count > 0)
            {
                GridViewRowInfo row = radGridView_Rooms.SelectedRows[0];
                Common.MoveGridRowDown(radGridView_Rooms, row.Index);
                SetRoomOrdering();
                SaveRooms();
                radGridView_Rooms.TableElement.ScrollToRow(row);
            }
            else
                MessageBox.Show("Please select a row.");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteRoom();
        }

        /// <summary>
        /// After confirmation, removes the selected room and closes the gap in Order: deleting
        /// order 2 of 1..4 turns 3 and 4 into 2 and 3. The renumbered values live only in the grid
        /// until the next SaveRooms writes them. The room is removed from the config and saved, and
        /// the device tree is rebound from the config. BeginUpdate and EndUpdate wrap all this so
        /// the grid redraws once.
        /// </summary>
        private void DeleteRoom()
        {
            if (radGridView_Rooms.SelectedRows != null && radGridView_Rooms.SelectedRows.Count > 0)
            {
                GridViewRowInfo rowInfo = radGridView_Rooms.SelectedRows[0];
                if (MessageBox.Show(string.Format("Are you sure you want to delete {0} room?", rowInfo.Cells["Name"].Value), "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) ==
                    DialogResult.Yes)
                {
                    radGridView_Rooms.TableElement.BeginUpdate();
                    string roomId = rowInfo.Cells["RoomId"].Value.ToString();
                    int rowOrder = Convert.ToInt32(radGridView_Rooms.Rows[rowInfo.Index].Cells["Order"].Value);
                    radGridView_Rooms.Rows.RemoveAt(rowInfo.Index);
                    foreach (GridViewRowInfo info in radGridView_Rooms.Rows)
                    {
                        if (Convert.ToInt32(info.Cells["Order"].Value) > rowOrder)
                        {
                            info.Cells["Order"].Value = Convert.ToInt32(info.Cells["Order"].Value) - 1;
                        }
                    }
                    _config.RemoveRoom(roomId);
                    _config.Save();
                    LoadDevices();
                    radGridView_Rooms.TableElement.EndUpdate();

                    if (InsteonDevice != null)
                    {
                        // Lets other listeners know the device's in-use list changed.
                        InsteonDevice.RaiseEvent(DeviceEvent.InUseListChanged);
                    }
                }
            }
        }
        #endregion

        #region Pages Events

        private void radPageView1_SelectedPageChanged(object sender, EventArgs e)
        {
            // Move and delete buttons are shown only when the selected page has TabIndex 1.
            btnUp.Visible = btnDown.Visible = btnDelete.Visible = radPageView1.SelectedPage.TabIndex == 1;
        }

        #endregion

        /// <summary>
        /// Leaving the name box cuts the name to 15 characters and saves it each time.
        /// </summary>
        private void txtTouchLincName_Leave(object sender, EventArgs e)
        {
            if (txtTouchLincName.Text.Length > 15)
            {
                MessageBox.Show("TouchLinc Name maximum length is 15.");
                txtTouchLincName.Text = txtTouchLincName.Text.Substring(0, 15);
            }
            _config.TouchLincName = txtTouchLincName.Text;
            _config.Save();
        }

        /// <summary>
        /// Shared by both grids: a hand cursor over Icon cells shows that a click opens the icon
        /// picker.
        /// </summary>
        private void radGridView_CellMouseMove(object sender, MouseEventArgs e)
        {
            if (sender != null && sender is GridDataCellElement)
            {
                GridDataCellElement element = (GridDataCellElement)sender;
                if (element.ColumnInfo != null && element.ColumnInfo.Name == "Icon")
                {
                    Cursor = Cursors.Hand;
                }
                else
                {
                    Cursor = Cursors.Arrow;
                }
            }
        }

        private void radGridView_Rooms_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
        {
            if (e.CurrentRow != null)
            {
                _currentRowIndex = e.CurrentRow.Index;
            }
        }

        /// <summary>
        /// Subscribes for extended replies before sending, so a fast reply is not missed. The
        /// message goes from the gateway's own device to this device, with a 14-byte data block
        /// whose second byte is set.
        /// </summary>
        private void btnGetIP_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
                gateway.OnGallalixExtendedMessageReceived += gateway_OnInsteonExtendedMessageReceived;
                GallalixExtendedMessage message = new GallalixExtendedMessage(gateway.GetGatewayDevice().Address, InsteonDevice.Address, new GallalixMessageFlags(0x15), 0x2E, 0x01)
                                                     {Data = new byte[14]};
                message.Data[1] = 0x01;
                GallalixCore.IGallalix.SendGallalixMessage(message, 1);
            }
        }

        void gateway_OnInsteonExtendedMessageReceived(object sender, GallalixExtendedMessageEventArgs e)
        {
            // Only a reply with the same command bytes as the request is handled. Data bytes 2 to
            // 5 are shown as four dot-separated numbers, and the handler then unsubscribes; other
            // messages leave it subscribed.
            if (e.Message.Command1 == 0x2e && e.Message.Command2 == 0x1)
            {
                MessageBox.Show(string.Format("{0}.{1}.{2}.{3}", e.Message.Data[2], e.Message.Data[3], e.Message.Data[4],
                                              e.Message.Data[5]));                
                IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
                gateway.OnGallalixExtendedMessageReceived -= gateway_OnInsteonExtendedMessageReceived;
            }
        }

        private void btnWifiUpload_Click(object sender, EventArgs e)
        {
            // SaveRooms is handed to the sync manager as the save step it invokes.
            touchLincSyncManager.Synchronize(TopLevelControl,new MethodInvoker(SaveRooms));
        }

        #region Alert Settings

        /// <summary>
        /// Devices that already have alerts are listed first with Include checked. Then come active
        /// devices that Common.ShouldIncludeDevice accepts and that have no alert, with Include
        /// unchecked. Any error is logged and shown.
        /// </summary>
        private void LoadAlerts()
        {
            try
            {
                radGridView_Alerts.Rows.Clear();
                bool include = true;
                foreach (XmlNode alert in _config.GetUniqueAlerts())
                {
                    string id = alert.Attributes["id"].Value;
                    IGallalixDevice device =
                        GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress) id);
                    if (device != null)
                    {
                        radGridView_Alerts.Rows.Add(new object[] {include, device.Room, device.DisplayName, device.Address.Address});
                    }
                }

                foreach (IGallalixDevice insteonDevice in GallalixCore.IGallalixCore.ActiveDevices.Values)
                {
                    if (Common.ShouldIncludeDevice(insteonDevice))
                    {
                        string id = insteonDevice.Address.Address;
                        XmlNode aNode = _config.GetXmlNodeByDeviceId(id);
                        string name = Common.XmlDecode(Common.InsertLineBreaks(insteonDevice.DisplayName).Replace("&#x0a;", "\n"));
                        string room = insteonDevice.DisplayName;
                        if (!_config.HasAlert(id))
                        {
                            radGridView_Alerts.Rows.Add(new object[] {false, insteonDevice.Room, insteonDevice.DisplayName, insteonDevice.Address.Address});
                        }
                    }
                }
                if(radGridView_Alerts.Rows.Count > 0)
                {
                    radGridView_Alerts.TableElement.ScrollToRow(0);
                }
            }
            catch (Exception exc)
            {
                _log.Error("Exception in LoadAlerts()", exc);
                MessageBox.Show(exc.Message);
            }
        }

        private void radGridView_Alerts_CommandCellClick(object sender, EventArgs e)
        {
            OpenAlertsSettings();
        }

        /// <summary>
        /// Opens alert settings for the current row's Id, and the Alerts grid is reloaded whenever
        /// those settings are saved.
        /// </summary>
        private void OpenAlertsSettings()
        {
            if (radGridView_Alerts.CurrentRow.Index >= 0)
            {
                AlertSettings alertSettings = new AlertSettings("" + radGridView_Alerts.CurrentRow.Cells["Id"].Value, _config);
                alertSettings.OnSave += () => LoadAlerts();
                alertSettings.ShowDialog();
            }
        }

        /// <summary>
        /// Unchecking Include deletes that device's alerts from the config; checking it opens the
        /// settings dialog instead of adding anything directly.
        /// </summary>
        private void radGridView_Alerts_ValueChanged(object sender, EventArgs e)
        {
            RadCheckBoxEditor editor = sender as RadCheckBoxEditor;
            if (editor != null)
            {
                var row = radGridView_Alerts.CurrentRow;
                var val = Convert.ToBoolean(editor.Value);
                var id = "" + radGridView_Alerts.CurrentRow.Cells["Id"].Value;
                if (!val)
                {
                    _config.RemoveAlertsById(id);
                }
                else
                {
                    OpenAlertsSettings();
                }
            }
        }

        /// <summary>
        /// The edited name is put back into its stored form: line breaks are inserted, "&amp;#x0a;"
        /// becomes a newline, and the text is XML-decoded.
        /// </summary>
        private void radGridView_Rooms_CellEndEdit(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                string roomName = Common.XmlDecode(Common.InsertLineBreaks("" + e.Row.Cells["Name"].Value).Replace("&#x0a;", "\n"));
                e.Row.Cells["Name"].Value = roomName;
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _groupBox;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage_General;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage_Rooms;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage_Devices;
        private Telerik.WinControls.UI.RadPageView radPageView1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTouchLincName;
        private System.Windows.Forms.TextBox txtTouchLincName;
        private Telerik.WinControls.UI.RadGridView radGridView_Devices;
        private Telerik.WinControls.UI.GridViewTemplate gridViewTemplate3;
        private Telerik.WinControls.UI.RadGridView radGridView_Rooms;
        private Telerik.WinControls.UI.RadButton radButton1;
        private System.Windows.Forms.Label lblReset;
        private System.Windows.Forms.Button btnUpdateApp;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblLastSave;
        private System.Windows.Forms.Button btnWifiUpload;
        private Telerik.WinControls.UI.RadPageViewPage radPageViewPage_Alerts;
        public Telerik.WinControls.UI.RadGridView radGridView_Alerts;

        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The column Names set here ("RoomId", "GroupId", "Name", "Icon", "Order",
        /// "Buttons", "Name2", "Address", "Id") are the keys the handlers use, and the Rooms column
        /// order is what BindRoomDataFromXml's value arrays follow. gridViewTemplate3 is the room
        /// child template of the Devices grid, joined by the DeviceRoom relation. The Save and Undo
        /// buttons and the last-save label start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn2 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewRelation gridViewRelation1 = new Telerik.WinControls.UI.GridViewRelation();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchLincPropertiesMini));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn3 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn1 = new Telerik.WinControls.UI.GridViewCommandColumn();
            Telerik.WinControls.UI.GridViewRelation gridViewRelation2 = new Telerik.WinControls.UI.GridViewRelation();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn12 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn13 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn14 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCommandColumn gridViewCommandColumn2 = new Telerik.WinControls.UI.GridViewCommandColumn();
            this.gridViewTemplate3 = new Telerik.WinControls.UI.GridViewTemplate();
            this.radGridView_Devices = new Telerik.WinControls.UI.RadGridView();
            this.radGridView_Rooms = new Telerik.WinControls.UI.RadGridView();
            this.radGridView_Alerts = new Telerik.WinControls.UI.RadGridView();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this.radPageView1 = new Telerik.WinControls.UI.RadPageView();
            this.radPageViewPage_General = new Telerik.WinControls.UI.RadPageViewPage();
            this.radButton1 = new Telerik.WinControls.UI.RadButton();
            this.lblReset = new System.Windows.Forms.Label();
            this.btnUpdateApp = new System.Windows.Forms.Button();
            this.lblTouchLincName = new System.Windows.Forms.Label();
            this.txtTouchLincName = new System.Windows.Forms.TextBox();
            this.radPageViewPage_Rooms = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPageViewPage_Devices = new Telerik.WinControls.UI.RadPageViewPage();
            this.radPageViewPage_Alerts = new Telerik.WinControls.UI.RadPageViewPage();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lblLastSave = new System.Windows.Forms.Label();
            this.btnWifiUpload = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Rooms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Alerts)).BeginInit();
            this._groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).BeginInit();
            this.radPageView1.SuspendLayout();
            this.radPageViewPage_General.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).BeginInit();
            this.radPageViewPage_Rooms.SuspendLayout();
            this.radPageViewPage_Devices.SuspendLayout();
            this.radPageViewPage_Alerts.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridViewTemplate3
            // 
            this.gridViewTemplate3.AllowAddNewRow = false;
            this.gridViewTemplate3.AllowCellContextMenu = false;
            this.gridViewTemplate3.AllowColumnHeaderContextMenu = false;
            this.gridViewTemplate3.AllowDeleteRow = false;
            this.gridViewTemplate3.AllowEditRow = false;
            this.gridViewTemplate3.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "DeviceId";
            gridViewTextBoxColumn1.HeaderText = "";
            gridViewTextBoxColumn1.IsVisible = false;
            gridViewTextBoxColumn1.Name = "DeviceId";
            gridViewImageColumn1.FieldName = "Icon";
            gridViewImageColumn1.HeaderText = "";
            gridViewImageColumn1.Name = "Icon";
            gridViewImageColumn1.Width = 40;
            gridViewTextBoxColumn2.FieldName = "Room";
            gridViewTextBoxColumn2.HeaderText = "Room";
            gridViewTextBoxColumn2.Name = "Room";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 350;
            this.gridViewTemplate3.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewImageColumn1,
            gridViewTextBoxColumn2});
            this.gridViewTemplate3.EnableAlternatingRowColor = true;
            this.gridViewTemplate3.ReadOnly = true;
            // 
            // radGridView_Devices
            // 
            this.radGridView_Devices.AutoGenerateHierarchy = true;
            this.radGridView_Devices.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.radGridView_Devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView_Devices.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radGridView_Devices.Location = new System.Drawing.Point(0, 0);
            this.radGridView_Devices.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.radGridView_Devices.MasterTemplate.AllowAddNewRow = false;
            this.radGridView_Devices.MasterTemplate.AllowCellContextMenu = false;
            this.radGridView_Devices.MasterTemplate.AllowColumnChooser = false;
            this.radGridView_Devices.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView_Devices.MasterTemplate.AllowColumnReorder = false;
            this.radGridView_Devices.MasterTemplate.AllowDeleteRow = false;
            this.radGridView_Devices.MasterTemplate.AllowDragToGroup = false;
            this.radGridView_Devices.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn3.FieldName = "DeviceId";
            gridViewTextBoxColumn3.FormatString = "";
            gridViewTextBoxColumn3.HeaderText = "";
            gridViewTextBoxColumn3.IsVisible = false;
            gridViewTextBoxColumn3.Name = "DeviceId";
            gridViewTextBoxColumn3.Width = 47;
            gridViewTextBoxColumn4.FormatString = "";
            gridViewTextBoxColumn4.HeaderText = "Name";
            gridViewTextBoxColumn4.Name = "Name";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.Width = 375;
            gridViewTextBoxColumn5.HeaderText = "Name";
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.Name = "Name2";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.Width = 122;
            gridViewImageColumn2.AllowResize = false;
            gridViewImageColumn2.FormatString = "";
            gridViewImageColumn2.HeaderText = "Icon";
            gridViewImageColumn2.Name = "Icon";
            gridViewImageColumn2.Width = 71;
            gridViewTextBoxColumn6.FieldName = "Address";
            gridViewTextBoxColumn6.FormatString = "";
            gridViewTextBoxColumn6.HeaderText = "Id";
            gridViewTextBoxColumn6.Name = "Address";
            gridViewTextBoxColumn6.ReadOnly = true;
            gridViewTextBoxColumn6.Width = 199;
            this.radGridView_Devices.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewImageColumn2,
            gridViewTextBoxColumn6});
            this.radGridView_Devices.MasterTemplate.EnableAlternatingRowColor = true;
            this.radGridView_Devices.MasterTemplate.EnableGrouping = false;
            this.radGridView_Devices.MasterTemplate.Templates.AddRange(new Telerik.WinControls.UI.GridViewTemplate[] {
            this.gridViewTemplate3});
            this.radGridView_Devices.Name = "radGridView_Devices";
            this.radGridView_Devices.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            gridViewRelation1.ChildColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation1.ChildColumnNames")));
            gridViewRelation1.ChildTemplate = this.gridViewTemplate3;
            gridViewRelation1.ParentColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation1.ParentColumnNames")));
            gridViewRelation1.ParentTemplate = this.radGridView_Devices.MasterTemplate;
            gridViewRelation1.RelationName = "DeviceRoom";
            this.radGridView_Devices.Relations.AddRange(new Telerik.WinControls.UI.GridViewRelation[] {
            gridViewRelation1});
            this.radGridView_Devices.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.radGridView_Devices.ShowGroupPanel = false;
            this.radGridView_Devices.Size = new System.Drawing.Size(684, 307);
            this.radGridView_Devices.TabIndex = 2;
            this.radGridView_Devices.Text = " ";
            this.radGridView_Devices.CreateCell += new Telerik.WinControls.UI.GridViewCreateCellEventHandler(this.radGridView_Devices_CreateCell);
            this.radGridView_Devices.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Devices_CellEditorInitialized);
            this.radGridView_Devices.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Devices_CellClick);
            this.radGridView_Devices.CellMouseMove += new Telerik.WinControls.UI.CellMouseMoveEventHandler(this.radGridView_CellMouseMove);
            this.radGridView_Devices.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Devices_CellValueChanged);
            this.radGridView_Devices.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.radGridView_Devices_ToolTipTextNeeded);
            // 
            // radGridView_Rooms
            // 
            this.radGridView_Rooms.AllowDrop = true;
            this.radGridView_Rooms.BackColor = System.Drawing.SystemColors.Control;
            this.radGridView_Rooms.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.radGridView_Rooms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView_Rooms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radGridView_Rooms.Location = new System.Drawing.Point(0, 0);
            this.radGridView_Rooms.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.radGridView_Rooms.MasterTemplate.AllowCellContextMenu = false;
            this.radGridView_Rooms.MasterTemplate.AllowColumnChooser = false;
            this.radGridView_Rooms.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView_Rooms.MasterTemplate.AllowColumnReorder = false;
            this.radGridView_Rooms.MasterTemplate.AllowDragToGroup = false;
            this.radGridView_Rooms.MasterTemplate.AllowRowReorder = true;
            this.radGridView_Rooms.MasterTemplate.AutoGenerateColumns = false;
            this.radGridView_Rooms.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn7.AllowResize = false;
            gridViewTextBoxColumn7.FieldName = "RoomId";
            gridViewTextBoxColumn7.FormatString = "";
            gridViewTextBoxColumn7.HeaderText = "";
            gridViewTextBoxColumn7.IsVisible = false;
            gridViewTextBoxColumn7.Name = "RoomId";
            gridViewTextBoxColumn7.Width = 47;
            gridViewTextBoxColumn8.FormatString = "";
            gridViewTextBoxColumn8.HeaderText = "GroupId";
            gridViewTextBoxColumn8.IsVisible = false;
            gridViewTextBoxColumn8.Name = "GroupId";
            gridViewTextBoxColumn8.Width = 46;
            gridViewTextBoxColumn9.FormatString = "";
            gridViewTextBoxColumn9.HeaderText = "TouchLinc Room";
            gridViewTextBoxColumn9.Name = "Name";
            gridViewTextBoxColumn9.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn9.Width = 186;
            gridViewImageColumn3.AllowResize = false;
            gridViewImageColumn3.FormatString = "";
            gridViewImageColumn3.HeaderText = "Icon";
            gridViewImageColumn3.Name = "Icon";
            gridViewImageColumn3.Width = 65;
            gridViewTextBoxColumn10.FieldName = "Order";
            gridViewTextBoxColumn10.FormatString = "";
            gridViewTextBoxColumn10.HeaderText = "Order";
            gridViewTextBoxColumn10.Name = "Order";
            gridViewTextBoxColumn10.ReadOnly = true;
            gridViewTextBoxColumn10.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn10.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn10.Width = 62;
            gridViewTextBoxColumn11.FormatString = "";
            gridViewTextBoxColumn11.HeaderText = "Buttons";
            gridViewTextBoxColumn11.Name = "Buttons";
            gridViewTextBoxColumn11.ReadOnly = true;
            gridViewTextBoxColumn11.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gridViewTextBoxColumn11.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn11.Width = 62;
            gridViewCommandColumn1.DefaultText = "Edit/View Room Items";
            gridViewCommandColumn1.FormatString = "";
            gridViewCommandColumn1.HeaderText = "";
            gridViewCommandColumn1.Name = "btnAddDevice";
            gridViewCommandColumn1.StretchVertically = false;
            gridViewCommandColumn1.UseDefaultText = true;
            gridViewCommandColumn1.Width = 293;
            this.radGridView_Rooms.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn7,
            gridViewTextBoxColumn8,
            gridViewTextBoxColumn9,
            gridViewImageColumn3,
            gridViewTextBoxColumn10,
            gridViewTextBoxColumn11,
            gridViewCommandColumn1});
            this.radGridView_Rooms.MasterTemplate.EnableAlternatingRowColor = true;
            this.radGridView_Rooms.MasterTemplate.EnableGrouping = false;
            this.radGridView_Rooms.MasterTemplate.EnableSorting = false;
            this.radGridView_Rooms.Name = "radGridView_Rooms";
            this.radGridView_Rooms.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            gridViewRelation2.ChildColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation2.ChildColumnNames")));
            gridViewRelation2.ParentColumnNames = ((System.Collections.Specialized.StringCollection)(resources.GetObject("gridViewRelation2.ParentColumnNames")));
            gridViewRelation2.ParentTemplate = this.radGridView_Rooms.MasterTemplate;
            gridViewRelation2.RelationName = "RoomDevice";
            this.radGridView_Rooms.Relations.AddRange(new Telerik.WinControls.UI.GridViewRelation[] {
            gridViewRelation2});
            this.radGridView_Rooms.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.radGridView_Rooms.ShowGroupPanel = false;
            this.radGridView_Rooms.Size = new System.Drawing.Size(684, 307);
            this.radGridView_Rooms.TabIndex = 0;
            this.radGridView_Rooms.Text = " ";
            this.radGridView_Rooms.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Rooms_CellEditorInitialized);
            this.radGridView_Rooms.CellEndEdit += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Rooms_CellEndEdit);
            this.radGridView_Rooms.CurrentRowChanged += new Telerik.WinControls.UI.CurrentRowChangedEventHandler(this.radGridView_Rooms_CurrentRowChanged);
            this.radGridView_Rooms.UserAddingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.radGridView_Rooms_UserAddingRow);
            this.radGridView_Rooms.UserAddedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridView_Rooms_UserAddedRow);
            this.radGridView_Rooms.UserDeletingRow += new Telerik.WinControls.UI.GridViewRowCancelEventHandler(this.radGridView_Rooms_UserDeletingRow);
            this.radGridView_Rooms.UserDeletedRow += new Telerik.WinControls.UI.GridViewRowEventHandler(this.radGridView_Rooms_UserDeletedRow);
            this.radGridView_Rooms.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Rooms_CellClick);
            this.radGridView_Rooms.CellMouseMove += new Telerik.WinControls.UI.CellMouseMoveEventHandler(this.radGridView_CellMouseMove);
            this.radGridView_Rooms.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Rooms_CellValueChanged);
            this.radGridView_Rooms.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.radGridView_Rooms_CommandCellClick);
            // 
            // radGridView_Alerts
            // 
            this.radGridView_Alerts.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.radGridView_Alerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView_Alerts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radGridView_Alerts.Location = new System.Drawing.Point(0, 0);
            this.radGridView_Alerts.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.radGridView_Alerts.MasterTemplate.AllowAddNewRow = false;
            this.radGridView_Alerts.MasterTemplate.AllowCellContextMenu = false;
            this.radGridView_Alerts.MasterTemplate.AllowColumnChooser = false;
            this.radGridView_Alerts.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView_Alerts.MasterTemplate.AllowColumnReorder = false;
            this.radGridView_Alerts.MasterTemplate.AllowDeleteRow = false;
            this.radGridView_Alerts.MasterTemplate.AllowDragToGroup = false;
            this.radGridView_Alerts.MasterTemplate.AutoGenerateColumns = false;
            this.radGridView_Alerts.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.FormatString = "";
            gridViewCheckBoxColumn1.HeaderText = "Include";
            gridViewCheckBoxColumn1.Name = "Include";
            gridViewCheckBoxColumn1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewCheckBoxColumn1.Width = 51;
            gridViewTextBoxColumn12.HeaderText = "Room";
            gridViewTextBoxColumn12.Name = "Room";
            gridViewTextBoxColumn12.ReadOnly = true;
            gridViewTextBoxColumn12.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn12.Width = 216;
            gridViewTextBoxColumn13.FormatString = "";
            gridViewTextBoxColumn13.HeaderText = "Name";
            gridViewTextBoxColumn13.Name = "Name";
            gridViewTextBoxColumn13.ReadOnly = true;
            gridViewTextBoxColumn13.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn13.Width = 219;
            gridViewTextBoxColumn14.HeaderText = "Id";
            gridViewTextBoxColumn14.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn14.Name = "Id";
            gridViewTextBoxColumn14.ReadOnly = true;
            gridViewTextBoxColumn14.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            gridViewTextBoxColumn14.Width = 73;
            gridViewCommandColumn2.DefaultText = "Messages";
            gridViewCommandColumn2.HeaderText = "";
            gridViewCommandColumn2.Name = "Messages";
            gridViewCommandColumn2.UseDefaultText = true;
            gridViewCommandColumn2.Width = 109;
            this.radGridView_Alerts.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn12,
            gridViewTextBoxColumn13,
            gridViewTextBoxColumn14,
            gridViewCommandColumn2});
            this.radGridView_Alerts.MasterTemplate.EnableAlternatingRowColor = true;
            this.radGridView_Alerts.Name = "radGridView_Alerts";
            this.radGridView_Alerts.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.radGridView_Alerts.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.radGridView_Alerts.ShowGroupPanel = false;
            this.radGridView_Alerts.Size = new System.Drawing.Size(684, 307);
            this.radGridView_Alerts.TabIndex = 10;
            this.radGridView_Alerts.Text = " ";
            this.radGridView_Alerts.ValueChanged += new System.EventHandler(this.radGridView_Alerts_ValueChanged);
            this.radGridView_Alerts.CommandCellClick += new Telerik.WinControls.UI.CommandCellClickEventHandler(this.radGridView_Alerts_CommandCellClick);
            // 
            // _groupBox
            // 
            this._groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._groupBox.Controls.Add(this.radPageView1);
            this._groupBox.Location = new System.Drawing.Point(0, 0);
            this._groupBox.Name = "_groupBox";
            this._groupBox.Size = new System.Drawing.Size(711, 372);
            this._groupBox.TabIndex = 1;
            this._groupBox.TabStop = false;
            this._groupBox.Text = "TouchLinc Properties";
            // 
            // radPageView1
            // 
            this.radPageView1.AutoSize = true;
            this.radPageView1.BackColor = System.Drawing.SystemColors.Control;
            this.radPageView1.Controls.Add(this.radPageViewPage_General);
            this.radPageView1.Controls.Add(this.radPageViewPage_Rooms);
            this.radPageView1.Controls.Add(this.radPageViewPage_Devices);
            this.radPageView1.Controls.Add(this.radPageViewPage_Alerts);
            this.radPageView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPageView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radPageView1.Location = new System.Drawing.Point(3, 16);
            this.radPageView1.Name = "radPageView1";
            this.radPageView1.SelectedPage = this.radPageViewPage_Rooms;
            this.radPageView1.Size = new System.Drawing.Size(705, 353);
            this.radPageView1.TabIndex = 0;
            this.radPageView1.Text = "radPageView1";
            this.radPageView1.SelectedPageChanged += new System.EventHandler(this.radPageView1_SelectedPageChanged);
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).StripButtons = ~Telerik.WinControls.UI.StripViewButtons.None;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ShowItemCloseButton = false;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).ShowHorizontalLine = false;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.radPageView1.GetChildAt(0))).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            // 
            // radPageViewPage_General
            // 
            this.radPageViewPage_General.AutoSize = true;
            this.radPageViewPage_General.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.radPageViewPage_General.Controls.Add(this.radButton1);
            this.radPageViewPage_General.Controls.Add(this.lblReset);
            this.radPageViewPage_General.Controls.Add(this.btnUpdateApp);
            this.radPageViewPage_General.Controls.Add(this.lblTouchLincName);
            this.radPageViewPage_General.Controls.Add(this.txtTouchLincName);
            this.radPageViewPage_General.Location = new System.Drawing.Point(10, 35);
            this.radPageViewPage_General.Name = "radPageViewPage_General";
            this.radPageViewPage_General.Size = new System.Drawing.Size(684, 307);
            this.radPageViewPage_General.Text = "General";
            this.radPageViewPage_General.MouseEnter += new System.EventHandler(this.radPageViewPage_General_MouseEnter);
            // 
            // radButton1
            // 
            this.radButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radButton1.ForeColor = System.Drawing.Color.Red;
            this.radButton1.Location = new System.Drawing.Point(6, 56);
            this.radButton1.Name = "radButton1";
            this.radButton1.RootElement.ForeColor = System.Drawing.Color.Red;
            this.radButton1.Size = new System.Drawing.Size(106, 24);
            this.radButton1.TabIndex = 2;
            this.radButton1.Text = "Reset";
            this.radButton1.Click += new System.EventHandler(this.radButton1_Click);
            // 
            // lblReset
            // 
            this.lblReset.AutoSize = true;
            this.lblReset.Location = new System.Drawing.Point(122, 62);
            this.lblReset.Name = "lblReset";
            this.lblReset.Size = new System.Drawing.Size(27, 13);
            this.lblReset.TabIndex = 1;
            this.lblReset.Text = "This";
            // 
            // btnUpdateApp
            // 
            this.btnUpdateApp.Location = new System.Drawing.Point(6, 90);
            this.btnUpdateApp.Name = "btnUpdateApp";
            this.btnUpdateApp.Size = new System.Drawing.Size(106, 24);
            this.btnUpdateApp.TabIndex = 3;
            this.btnUpdateApp.Text = "Install App";
            this.btnUpdateApp.UseVisualStyleBackColor = true;
            this.btnUpdateApp.Click += new System.EventHandler(this.btnUpdateApp_Click);
            // 
            // lblTouchLincName
            // 
            this.lblTouchLincName.AutoSize = true;
            this.lblTouchLincName.Location = new System.Drawing.Point(3, 20);
            this.lblTouchLincName.Name = "lblTouchLincName";
            this.lblTouchLincName.Size = new System.Drawing.Size(137, 13);
            this.lblTouchLincName.TabIndex = 1;
            this.lblTouchLincName.Text = "TouchLinc displayed name:";
            // 
            // txtTouchLincName
            // 
            this.txtTouchLincName.Location = new System.Drawing.Point(155, 17);
            this.txtTouchLincName.Name = "txtTouchLincName";
            this.txtTouchLincName.Size = new System.Drawing.Size(150, 20);
            this.txtTouchLincName.TabIndex = 0;
            this.txtTouchLincName.Leave += new System.EventHandler(this.txtTouchLincName_Leave);
            // 
            // radPageViewPage_Rooms
            // 
            this.radPageViewPage_Rooms.Controls.Add(this.radGridView_Rooms);
            this.radPageViewPage_Rooms.Location = new System.Drawing.Point(10, 35);
            this.radPageViewPage_Rooms.Name = "radPageViewPage_Rooms";
            this.radPageViewPage_Rooms.Size = new System.Drawing.Size(684, 307);
            this.radPageViewPage_Rooms.Text = "Rooms";
            // 
            // radPageViewPage_Devices
            // 
            this.radPageViewPage_Devices.Controls.Add(this.radGridView_Devices);
            this.radPageViewPage_Devices.Location = new System.Drawing.Point(10, 35);
            this.radPageViewPage_Devices.Name = "radPageViewPage_Devices";
            this.radPageViewPage_Devices.Size = new System.Drawing.Size(684, 307);
            this.radPageViewPage_Devices.Text = "Devices";
            // 
            // radPageViewPage_Alerts
            // 
            this.radPageViewPage_Alerts.Controls.Add(this.radGridView_Alerts);
            this.radPageViewPage_Alerts.Location = new System.Drawing.Point(10, 35);
            this.radPageViewPage_Alerts.Name = "radPageViewPage_Alerts";
            this.radPageViewPage_Alerts.Size = new System.Drawing.Size(684, 307);
            this.radPageViewPage_Alerts.Text = "Alerts";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSave.Location = new System.Drawing.Point(473, 378);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(108, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save Changes";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(597, 378);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Undo Changes";
            this.toolTip1.SetToolTip(this.btnCancel, "Undo changes from last save");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(118, 378);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(90, 23);
            this.btnUp.TabIndex = 6;
            this.btnUp.Text = "Move Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(224, 378);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(90, 23);
            this.btnDown.TabIndex = 7;
            this.btnDown.Text = "Move Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(330, 378);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete Room";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblLastSave
            // 
            this.lblLastSave.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLastSave.AutoSize = true;
            this.lblLastSave.Location = new System.Drawing.Point(618, 377);
            this.lblLastSave.Name = "lblLastSave";
            this.lblLastSave.Size = new System.Drawing.Size(31, 13);
            this.lblLastSave.TabIndex = 10;
            this.lblLastSave.Text = "        ";
            this.lblLastSave.Visible = false;
            // 
            // btnWifiUpload
            // 
            this.btnWifiUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnWifiUpload.Location = new System.Drawing.Point(12, 378);
            this.btnWifiUpload.Name = "btnWifiUpload";
            this.btnWifiUpload.Size = new System.Drawing.Size(90, 23);
            this.btnWifiUpload.TabIndex = 11;
            this.btnWifiUpload.Text = "Save && Sync";
            this.btnWifiUpload.UseVisualStyleBackColor = true;
            this.btnWifiUpload.Click += new System.EventHandler(this.btnWifiUpload_Click);
            // 
            // TouchLincPropertiesMini
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.btnWifiUpload);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblLastSave);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this._groupBox);
            this.Name = "TouchLincPropertiesMini";
            this.Size = new System.Drawing.Size(714, 411);
            this.Load += new System.EventHandler(this.TouchLincProperties_Load);
            this.Click += new System.EventHandler(this.TouchLincProperties_Click);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Rooms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Alerts)).EndInit();
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radPageView1)).EndInit();
            this.radPageView1.ResumeLayout(false);
            this.radPageView1.PerformLayout();
            this.radPageViewPage_General.ResumeLayout(false);
            this.radPageViewPage_General.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radButton1)).EndInit();
            this.radPageViewPage_Rooms.ResumeLayout(false);
            this.radPageViewPage_Devices.ResumeLayout(false);
            this.radPageViewPage_Alerts.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
