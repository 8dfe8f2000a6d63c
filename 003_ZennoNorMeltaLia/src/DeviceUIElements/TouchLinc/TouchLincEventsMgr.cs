/*
 * Builds and edits the list of script events shown for one room in a TouchLinc configuration.
 * LoadEvents fills the grid first with the room's configured events, which are checked and carry
 * their stored order, then with every other script, unchecked and without an order. The cell
 * handlers keep the Order column consistent while rows are checked and unchecked, and let the user
 * rename events and pick icons. Save writes only the checked rows back to the shared
 * TouchLincConfig, which the caller passes in and which is also used by other code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Telerik.WinControls.UI;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using System.Windows.Forms;
using ZennoNor.MeltaLia.Properties;
using ZennoNor.Logging;
using ZennoNor.TouchLinc;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public partial class TouchLincEventsMgr : UserControl
    {
        /// <summary>
        /// Sort direction for header-click sorting; it is passed by ref to the Common sort helpers
        /// so it persists between clicks.
        /// </summary>
        private bool _orderDesc = false;
        private TouchLincConfig _config;
        private string _roomId;
        /// <summary>
        /// Set to true once LoadEvents has finished filling the grid.
        /// </summary>
        public bool _activate = false;

        #region Initialization...
        /// <summary>
        /// Only stores the config and room id; the grid is filled later by the Load event.
        /// </summary>
        public TouchLincEventsMgr(TouchLincConfig config, string id)
        {
            InitializeComponent();
            _config = config;
            _roomId = id;
        }

        private void TouchLincEventsMgr_Load(object sender, EventArgs e)
        {
            LoadEvents();
        }

        public void LoadEvents()
        {
            // First pass: events already assigned to this room, put in the order given by their
            // order attributes.
            List<XmlNode> roomEvents = _config.GetRoomEvents(_roomId);
            Common.SortXmlNodeByOrder(roomEvents);

            foreach (XmlNode roomEvent in roomEvents)
            {
                string id = roomEvent.Attributes["id"].Value;
                XmlNode @event = _config.GetEvent(id);
                // A room entry whose event node is missing, or whose id has no script, is skipped
                // and gets no row.
                if (@event != null)
                {
                    string name = @event.Attributes["name"].Value;
                    string icon = @event.Attributes["icon"].Value;
                    int order = int.Parse(roomEvent.Attributes["order"].Value);
                    byte[] iconData = TouchLincIcons.GetIconBytes(icon);
                    
                    Script script = Common.GetScript(uint.Parse(id));
                    if (script != null)
                    {
                        // Cell values follow the designer's column order: Include, Id, Name,
                        // Name2, Icon, Order, IconFileName.
                        radGridView_Events.Rows.Add(true, id, name, script.Name, iconData, order, icon);
                    }
                }
            }

            // Second pass: every script that is not yet in this room gets an unchecked row with no
            // order.
            var scripts = ZennoNor.Gallalix.Scripting.ScriptManager.Instance.GetAllScripts();
            foreach (var script in scripts)
            {
                string id = "" + script.ID;
                XmlNode roomEvent = _config.GetRoomEvent(_roomId, id);
                XmlNode @event = _config.GetEvent(id);
                if (roomEvent == null)
                {
                    Script scriptEvent = Common.GetScript(uint.Parse(id));
                    string name = null;
                    // With no saved event node, the display name comes from the script name with
                    // line breaks inserted, and the icon falls back to the generic one.
                    if (@event == null)
                    {
                        name = Common.InsertLineBreaks(scriptEvent.Name).Replace("&#x0a;", "\n");
                    }
                    else
                    {
                        name = @event.Attributes["name"].Value;
                    }

                    string name2 = scriptEvent.Name;
                    string icon = (@event == null) ? TouchLincIcons.GENERIC_ICON_NAME : @event.Attributes["icon"].Value;
                    byte[] iconData = TouchLincIcons.GetIconBytes(icon);
                    // A null Order keeps these rows out of GetMaxOrder and the renumbering in
                    // CellValueChanged until they are checked.
                    radGridView_Events.Rows.Add(false, id, name, name2, iconData, null, icon);
                }
            }

            // Tall rows leave room for icons and for names spread over several lines.
            radGridView_Events.TableElement.RowHeight = 45;

            if (radGridView_Events.Rows.Count > 0)
            {
                radGridView_Events.Rows[0].IsCurrent = true;
            }

            _activate = true;
        }
        #endregion Initialization...

        /// <summary>
        /// Clearing the room first means rows that are now unchecked lose their room entry, since
        /// only checked rows are added back below.
        /// </summary>
        public void Save()
        {
            _config.ClearRoomEvents(_roomId);

            foreach (GridViewRowInfo row in radGridView_Events.Rows)
            {
                bool include = Convert.ToBoolean(row.Cells["Include"].Value);
                if (include)
                {
                    string id = "" + row.Cells["Id"].Value;
                    string name = "" + row.Cells["Name"].Value;
                    string icon = "" + row.Cells["IconFileName"].Value;
                    int order = Convert.ToInt32(row.Cells["Order"].Value);

                    // Name and icon are stored on the event itself, so they also apply outside
                    // this room; the order is stored on the room entry.
                    _config.UpdateEventIcon(id, icon);
                    _config.UpdateEventName(id, name);
                    _config.AddRoomEvent(_roomId, id, order);
                }
            }
            // Nothing is written to the config's store until this final call.
            _config.Save();
        }

        #region Set Device Tab Ordering
        /// <summary>
        /// Numbers the checked rows 1, 2, 3… in their current grid order and clears the order of
        /// unchecked rows; for example, with rows checked, unchecked, checked the orders become 1,
        /// null, 2.
        /// </summary>
        public void SetOrdering()
        {
            int order = 0;
            foreach (GridViewRowInfo row in radGridView_Events.Rows)
            {
                if (row.Cells["Include"].Value.Equals(true))
                {
                    row.Cells["Order"].Value = ++order;
                }
                else
                {
                    row.Cells["Order"].Value = null;
                }
            }
        }

        /// <summary>
        /// Returns the highest order among checked rows, or 0 when none are checked.
        /// </summary>
        private int GetMaxOrder()
        {
            int maxOrder = 0;
            foreach (GridViewRowInfo row in radGridView_Events.Rows)
            {
                if (Convert.ToBoolean(row.Cells["Include"].Value))
                {
                    int order = Convert.ToInt32(row.Cells["Order"].Value);
                    if (order > maxOrder)
                    {
                        maxOrder = order;
                    }
                }
            }
            return maxOrder;
        }

        /// <summary>
        /// Each assignment raises CellValueChanged, so orders are appended or removed one row at a
        /// time.
        /// </summary>
        public void SelectEvents(bool all)
        {
            foreach (GridViewRowInfo row in radGridView_Events.Rows)
            {
                row.Cells["Include"].Value = all;
            }
        }
        #endregion Device Tab Ordering

        #region Event Handlers
        private void radGridView_Events_CellClick(object sender, GridViewCellEventArgs e)
        {
            // A header click sorts by the clicked column: Include and Name sort as strings, Order
            // sorts as numbers.
            if (e.RowIndex == -1 && e.Row is GridViewTableHeaderRowInfo)
            {
                if (e.Column.Name == "Include" || e.Column.Name == "Name")
                {
                    Common.SortGridByString(radGridView_Events, e.Column.Name, ref _orderDesc);
                }
                else if (e.Column.Name == "Order")
                {
                    Common.SortGridByNumber(radGridView_Events, e.Column.Name, ref _orderDesc);
                }
            }
            else if (e.RowIndex >= 0 && e.Column.Name == "Icon" && !(e.Row is GridViewTableHeaderRowInfo))
            {
                SelectIconImageForm _wnd = new SelectIconImageForm(SelectIconImageForm.IconType.All);
                _wnd.Top = Control.MousePosition.Y - 250;
                _wnd.Left = Control.MousePosition.X;
                // Reset before the dialog so that closing it without a choice leaves the value
                // null and the row unchanged.
                _wnd._CurrentIconFile = null;
                _wnd.ShowDialog(this);

                if (_wnd._CurrentIconFile != null)
                {
                    string id = "" + e.Row.Cells["Id"].Value;
                    SetIconImageDevice(id, _wnd._CurrentIconFile);
                }
            }
            else if (e.RowIndex >= 0 && e.Column.Name == "Up")
            {
                Common.MoveGridRowUp(radGridView_Events, e.RowIndex);
            }
            else if (e.RowIndex >= 0 && e.Column.Name == "Down")
            {
                Common.MoveGridRowDown(radGridView_Events, e.RowIndex);
            }
        }

        /// <summary>
        /// Updates both the displayed image and the stored file name; Save reads only IconFileName.
        /// </summary>
        private void SetIconImageDevice(string deviceId, string file)
        {
            foreach (GridViewRowInfo row in radGridView_Events.Rows)
            {
                if ("" + row.Cells["Id"].Value == deviceId)
                {
                    row.Cells["Icon"].Value = TouchLincIcons.GetIconBytes(file);
                    row.Cells["IconFileName"].Value = file;
                }
            }
        }

        private void radGridView_Events_CellValueChanged(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Include")
            {
                bool include = Convert.ToBoolean(e.Value);
                if (include)
                {
                    // A newly checked row goes to the end, e.g. with orders 1, 2 and 3 taken it
                    // gets 4.
                    radGridView_Events.Rows[e.RowIndex].Cells["Order"].Value = GetMaxOrder() + 1;
                }
                else
                {
                    // Unchecking closes the gap: with orders 1–4 and order 2 removed, 3 becomes 2
                    // and 4 becomes 3. The row itself is already unchecked, so the loop skips it.
                    int order = Convert.ToInt32(radGridView_Events.Rows[e.RowIndex].Cells["Order"].Value);
                    radGridView_Events.Rows[e.RowIndex].Cells["Order"].Value = null;
                    foreach (GridViewRowInfo row in radGridView_Events.Rows)
                    {
                        if (Convert.ToBoolean(row.Cells["Include"].Value) &&
                            Convert.ToInt32(row.Cells["Order"].Value) > order)
                        {
                            row.Cells["Order"].Value = Convert.ToInt32(row.Cells["Order"].Value) - 1;
                        }
                    }
                }
            }
            else if (e.Column.Name == "Name")
            {
                // Reformats the edited name with Common.InsertLineBreaks, turns the "&#x0a;"
                // marker into real newlines, then applies Common.XmlDecode.
                e.Row.Cells["Name"].Value = Common.XmlDecode(Common.InsertLineBreaks(e.Row.Cells["Name"].Value + "").Replace("&#x0a;", "\n"));
            }
        }

        /// <summary>
        /// Hovering over a name shows the script name stored in the hidden Name2 column.
        /// </summary>
        private void radGridView_Events_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            if (sender is GridCellElement)
            {
                GridCellElement cell = (GridCellElement)sender;

                if (cell.ColumnInfo.Name == "Name")
                {
                    e.ToolTipText = "" + cell.RowInfo.Cells["Name2"].Value;
                }
            }
        }

        /// <summary>
        /// The editor shows the name on one line, with newlines turned into spaces; line breaks are
        /// put back by CellValueChanged after the edit.
        /// </summary>
        private void radGridView_Events_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                ((IValueEditor)e.ActiveEditor).Value = (e.Row.Cells["Name"].Value + "").Replace("\n", " ");
            }
        }

        /// <summary>
        /// Names can only be edited on rows whose Include cell is true.
        /// </summary>
        private void radGridView_Events_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            if (e.Column.Name == "Name")
            {
                e.Cancel = !e.Row.Cells["Include"].Value.Equals(true);
            }
        }

        private void radGridView_Events_CreateCell(object sender, GridViewCreateCellEventArgs e)
        {
            if (e.Column is GridViewImageColumn)
            {
                if (e.Column.Name == "Up")
                {
                    e.Row.RowInfo.Cells["Up"].Value = Resources.Arrow_Up_32x32_32;
                }
                else if (e.Column.Name == "Down")
                {
                    e.Row.RowInfo.Cells["Down"].Value = Resources.Arrow_Down_32x32_32;
                }
            }
        }
        #endregion
    }
}
