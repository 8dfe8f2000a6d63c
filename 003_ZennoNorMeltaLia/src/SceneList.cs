/*
 * Shows the scenes held by SceneManager.Instance as rows of a Telerik grid, and keeps those rows
 * in step with the manager as scenes are added, removed, renamed or pasted. Each row stores its
 * scene's ID in Tag, and most methods parse that Tag back into an ID to find the matching Scene or
 * row. Each scene shown gets handlers for its name and member events, which rewrite that row's
 * cells through RefreshSceneInfo. Selection changes are raised as SelectedSceneChanged with a
 * scene ID. Dragging a row hands the scene to a drop target, and the clipboard carries a cloned
 * scene.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// User control wrapping one RadGridView; rows, drag state and column sizing all live on that
    /// grid and the fields below.
    /// </summary>
    public class SceneList : UserControl {
        /// <summary>
        /// Position of the last left-button press, used as the origin when testing whether the
        /// mouse has moved far enough to start a drag.
        /// </summary>
        private Point _mouseDownPoint = Point.Empty;
        /// <summary>
        /// Set while rgvScenes_ColumnWidthChanged widens the last column itself, so the width
        /// change it causes does not run the handler again.
        /// </summary>
        bool _selfChange = false;
		/// <summary>
		/// True while DoDragDrop is running, so a press during the drag does not pick a new row to
		/// drag.
		/// </summary>
		bool _dragging = false;
		/// <summary>
		/// Row under the cursor at the last left press outside a drag; null if the press hit a
		/// header or empty space, which blocks a drag.
		/// </summary>
		GridViewRowInfo _rowToDrag = null;

        /// <summary>
        /// Designer container, disposed in Dispose when it exists.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RadGridView rgvScenes;

        /// <summary>
        /// The theme and header height are applied after InitializeComponent has created the grid.
        /// </summary>
        public SceneList() {
            this.InitializeComponent();

            this.rgvScenes.ThemeName = "SldBlueGrid";
            this.rgvScenes.TableElement.TableHeaderHeight = 24;
        }

        /// <summary>
        /// Raised with the ID of the newly selected scene, or with ID 0 once the last row has been
        /// removed.
        /// </summary>
        public event SceneSelectionChangedEventHandler SelectedSceneChanged;

        /// <summary>
        /// Loads every scene from the manager into the grid and makes the first row current and
        /// selected; does nothing if the manager has no scenes.
        /// </summary>
        public void LoadScenes() {
            Scene[] scenes = SceneManager.Instance.GetAllScenes();
            int len = scenes.Length;

            if (len > 0) {
                // BeginUpdate and EndUpdate bracket the bulk add so the grid lays out once instead
                // of once per row.
                this.rgvScenes.TableElement.BeginUpdate();

                foreach (Scene s in scenes) {
                    AddSceneToGrid(s, false);
                }

                if (this.rgvScenes.Rows.Count > 0) {
                    this.rgvScenes.ClearSelection();
                    this.rgvScenes.Rows[0].IsCurrent = true;
                    this.rgvScenes.Rows[0].IsSelected = true;
                }

                this.rgvScenes.TableElement.EndUpdate();
            }
        }

        /// <summary>
        /// Creates a scene through the manager, adds it to the grid as the selected row and raises
        /// SelectedSceneChanged; a null or empty name becomes "New Scene", and a null scene from
        /// the manager leaves the grid unchanged.
        /// </summary>
        public void CreateNewScene(string sceneName) {
            if (string.IsNullOrEmpty(sceneName)) {
                sceneName = "New Scene";
            }

            Scene s = SceneManager.Instance.CreateNewScene(sceneName);

            if (s != null) {
                this.rgvScenes.TableElement.BeginUpdate();

                // The try/finally makes sure EndUpdate runs even if adding the row or a
                // SelectedSceneChanged handler throws.
                try {
                    this.rgvScenes.ClearSelection();

                    AddSceneToGrid(s, true);

                    NotifySelectedSceneChanged();
                }
                finally {
                    this.rgvScenes.TableElement.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Unhooks the scene's events, then finds its row by comparing the parsed Tag with s.ID,
        /// removes the row, moves the selection and removes the scene from the manager; if no row
        /// matches, neither the grid nor the manager changes.
        /// </summary>
        public void RemoveScene(Scene s) {
            if (s != null) {
                s.SceneNameChanged -= new SceneNameChangedEventHandler(OnSceneNameChanged);
                s.SceneMemberChanged -= new SceneMemberChangedEventHandler(OnSceneMemberChanged);

                this.rgvScenes.TableElement.BeginUpdate();

                int sceneID = 0;

                foreach (GridViewRowInfo lvi in this.rgvScenes.Rows) {
                    Int32.TryParse(lvi.Tag.ToString(), out sceneID);

                    if (sceneID == s.ID) {
                        int lastSelectedIndex = lvi.Index;
                        this.rgvScenes.Rows.Remove(lvi);
                        // SetSelectedIndex runs before the manager removal, so the
                        // SelectedSceneChanged it raises names a neighbouring scene.
                        SetSelectedIndex(lastSelectedIndex);
                        SceneManager.Instance.RemoveScene(s.ID);
                        // Break is needed because the row collection has just changed and the
                        // enumeration cannot continue.
                        break;
                    }
                }

                this.rgvScenes.TableElement.EndUpdate();
            }
        }

        /// <summary>
        /// Removes only the first entry of SelectedRows, following the same unhook, remove-row,
        /// reselect, remove-from-manager order as RemoveScene.
        /// </summary>
        public void RemoveSelectedScene() {
            if (this.rgvScenes.SelectedRows.Count > 0) {
                this.rgvScenes.TableElement.BeginUpdate();

                uint sceneID = 0;
                GridViewRowInfo lvi = this.rgvScenes.SelectedRows[0];

                UInt32.TryParse(lvi.Tag.ToString(), out sceneID);
                int lastSelectedIndex = lvi.Index;

                // The manager lookup happens before the row is removed; if it returns null, the
                // row and the manager entry are still removed.
                Scene s = SceneManager.Instance.GetScene(sceneID);

                if (s != null) {
                    s.SceneMemberChanged -= new SceneMemberChangedEventHandler(OnSceneMemberChanged);
                    s.SceneNameChanged -= new SceneNameChangedEventHandler(OnSceneNameChanged);
                }

                this.rgvScenes.Rows.Remove(lvi);
                SetSelectedIndex(lastSelectedIndex);
                SceneManager.Instance.RemoveScene(sceneID);

                this.rgvScenes.TableElement.EndUpdate();
            }
        }

        /// <summary>
        /// Removes every selected row and its scene, then selects the row just above the topmost
        /// removed one.
        /// </summary>
        public void RemoveSelectedScenes() {
            if (this.rgvScenes.SelectedRows.Count > 0) {
                this.rgvScenes.TableElement.BeginUpdate();

                uint sceneID = 0;
                // Starts at the last index and drops to the smallest selected index; for example,
                // with rows 2 and 5 selected it ends at 2, and SetSelectedIndex then selects row
                // 1.
                int lastSelectedIndex = this.rgvScenes.Rows.Count - 1;
                GridViewRowInfo[] selectedRows = this.rgvScenes.SelectedRows.ToArray();

                // Rows are walked from the end of the copied array; the array copy means removals
                // do not change the collection being read.
                for (int i = selectedRows.Length - 1; i >= 0; i--) {
                    if (selectedRows[i].Index < lastSelectedIndex) {
                        lastSelectedIndex = selectedRows[i].Index;
                    }

                    UInt32.TryParse(selectedRows[i].Tag.ToString(), out sceneID);
                    this.rgvScenes.Rows.Remove(selectedRows[i]);
                    SceneManager.Instance.RemoveScene(sceneID);
                }

                SetSelectedIndex(lastSelectedIndex);

                this.rgvScenes.TableElement.EndUpdate();
            }
        }

        /// <summary>
        /// Adds one row holding the scene's name, member count and last-trigger info, with its ID
        /// in Tag, and subscribes to the scene's change events so later edits refresh this row.
        /// With highlight set, the row becomes selected and current.
        /// </summary>
        private void AddSceneToGrid(Scene s, bool highlight) {
            GridViewRowInfo rgvri = this.rgvScenes.Rows.AddNew();

            rgvri.Cells["colName"].Value = s.Name;
            rgvri.Cells["colMembers"].Value = s.MemberCount;
            rgvri.Cells["colTriggered"].Value = s.LastTriggerInfo;
            rgvri.Tag = s.ID;

            s.SceneNameChanged += new SceneNameChangedEventHandler(OnSceneNameChanged);
            s.SceneMemberChanged += new SceneMemberChangedEventHandler(OnSceneMemberChanged);

            if (highlight) {
                rgvri.IsSelected = true;
                this.rgvScenes.CurrentRow = rgvri;
            }
        }

        public int SelectedItemsCount {
            get {
                return this.rgvScenes.SelectedRows.Count;
            }
        }

        /// <summary>
        /// Resolves the first selected row back to a Scene through its Tag; returns null when
        /// nothing is selected, Tag is null or the manager has no scene with that ID. A Tag that
        /// fails to parse is looked up as ID 0.
        /// </summary>
        public Scene SelectedScene {
            get {
                Scene s = null;

                if (this.rgvScenes.SelectedRows.Count > 0) {
                    object tag = this.rgvScenes.SelectedRows[0].Tag;

                    if (tag != null) {
                        uint sceneID = 0;
                        UInt32.TryParse(tag.ToString(), out sceneID);

                        s = SceneManager.Instance.GetScene(sceneID);
                    }
                }

                return s;
            }
        }

        /// <summary>
        /// Selects the row just above a removed row's old index, or row 0 if index 0 was removed,
        /// then raises SelectedSceneChanged. For example, after row 3 of 5 is removed, row 2 is
        /// selected.
        /// </summary>
        private void SetSelectedIndex(int lastSelectedIndex) {
            if (this.rgvScenes.Rows.Count > 0) {
                try {
                    // A NullReferenceException from ClearSelection is swallowed so the reselect
                    // still runs.
                    this.rgvScenes.ClearSelection();
                }
                catch (NullReferenceException) {
                }

                if (lastSelectedIndex == 0) {
                    this.rgvScenes.Rows[0].IsSelected = true;
                }
                else {
                    this.rgvScenes.Rows[lastSelectedIndex - 1].IsSelected = true;
                }

                NotifySelectedSceneChanged();
            }
            else if (this.SelectedSceneChanged != null) {
                // The last scene is gone: listeners are told that none is selected (ID 0).
                this.SelectedSceneChanged(new SceneChangedEventArgs(0));
            }
        }

        /// <summary>
        /// Records the press point and, when no drag is running, the row under the cursor. A press
        /// on a column header switches column auto-sizing off so the user can resize by hand.
        /// </summary>
        private void lvScenes_MouseDown(object sender, MouseEventArgs e) {
	        if (e.Button == MouseButtons.Left) {
                _mouseDownPoint = e.Location;

		        if (!_dragging) {
			        _rowToDrag = null;

			        RadElement element = this.rgvScenes.ElementTree.GetElementAtPoint(e.Location);

                    if (element != null) {
                        if (element is GridHeaderCellElement) {
                            this.rgvScenes.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
                        }
                        else if (element is GridCellElement) {
                            _rowToDrag = ((GridCellElement)element).RowInfo;
                        }
                        else if (element is GridDataRowElement) {
                            _rowToDrag = ((GridDataRowElement)element).RowInfo;
                        }
                    }
		        }                
	        }
        }

        /// <summary>
        /// Clears the drag flag on release; the MouseMove path also clears it once DoDragDrop
        /// returns.
        /// </summary>
        private void rgvScenes_MouseUp(object sender, MouseEventArgs e) {
			_dragging = false;
        }

        /// <summary>
        /// Starts a drag once the left button is held on a row and the cursor has left the system
        /// drag rectangle. The data goes in under the IScriptingNode type key, and the scene comes
        /// from SelectedScene, not from _rowToDrag.
        /// </summary>
        private void rgvScenes_MouseMove(object sender, MouseEventArgs e) {
            try {
	            if (e.Button == MouseButtons.Left) {
		            if (_rowToDrag != null) {
			            if (IsRowDragging(e.Location, _mouseDownPoint)) {                       
                            Scene s = this.SelectedScene;

                            if (s != null) {
                                DataObject dataObject = new DataObject();
                                dataObject.SetData(typeof(IScriptingNode), s);

                                _dragging = true;
                                // DoDragDrop blocks until the drop ends and takes the button
                                // release, so _dragging is cleared after it.
                                this.rgvScenes.DoDragDrop(dataObject, DragDropEffects.All);
                                _dragging = false;
                            }

			            }
		            }
                }
            }
            catch (ObjectDisposedException) {
            }
        }

        /// <summary>
        /// Returns false only while the cursor stays within SystemInformation.DragSize on both
        /// axes. With a 4x4 drag size, a move of (3,3) is not a drag, while (4,0) is.
        /// </summary>
        private bool IsRowDragging(Point mousePosition, Point initialMousePosition) {
	        if (Math.Abs(mousePosition.X - initialMousePosition.X) < SystemInformation.DragSize.Width &&
		        Math.Abs(mousePosition.Y - initialMousePosition.Y) < SystemInformation.DragSize.Height) {
		        return false;
	        }

	        return true;
        }

        /// <summary>
        /// Puts a clone of the selected scene on the clipboard inside a ClipboardTransfer, so later
        /// edits to the live scene do not reach the copied data; does nothing when no scene is
        /// selected.
        /// </summary>
        public void CopySelectedSceneToClipboard() {
            Scene s = this.SelectedScene;           

            if (s != null) {
                Scene clone = s.Clone();     

                DataObject dataObject = new DataObject();
                dataObject.SetData(new ClipboardTransfer(clone));

                Clipboard.SetDataObject(dataObject);
            }
        }

        /// <summary>
        /// Accepts only a ClipboardTransfer whose DataType is Scene. It clones the scene again, so
        /// repeated pastes are independent objects, and names the clone from "Copy of " plus the
        /// original name through GenerateUniqueSceneName. The clone is registered with the manager
        /// before its row is added as the selected row.
        /// </summary>
        public void PasteSceneFromClipboard() {
            if (Clipboard.GetDataObject().GetDataPresent(typeof(ClipboardTransfer))) {
                ClipboardTransfer ctd = Clipboard.GetDataObject().GetData(typeof(ClipboardTransfer)) as ClipboardTransfer;

                if (ctd != null) {
                    if (ctd.DataType == typeof(Scene)) {
                        Scene s = ctd.GetData() as Scene;

                        if (s != null) {
                            Scene clone = s.Clone();
                            clone.Name = SceneManager.Instance.GenerateUniqueSceneName("Copy of " + s.Name);

                            SceneManager.Instance.AddScene(clone, true);

                            this.rgvScenes.TableElement.BeginUpdate();
                            AddSceneToGrid(clone, true);
                            this.rgvScenes.TableElement.EndUpdate(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the name, member and trigger cells of the row whose Tag parses to sceneID with
        /// the scene's current values. A row whose Tag fails to parse is skipped, and nothing
        /// changes if the manager no longer has the scene.
        /// </summary>
        public void RefreshSceneInfo(uint sceneID) {
            uint tagSceneID = 0;

            // The grid object itself is the lock, so calls that use the same lock take turns.
            lock (this.rgvScenes) {
                // Once any exception is caught while a row is being updated, this flag blocks cell
                // updates for the rest of this call.
                bool threadExit = false;

                foreach (GridViewRowInfo lvi in this.rgvScenes.Rows) {
                    if (UInt32.TryParse(lvi.Tag.ToString(), out tagSceneID)) {
                        if (tagSceneID == sceneID) {
                            Scene s = SceneManager.Instance.GetScene(sceneID);

                            if (s != null && lvi != null && lvi.Cells["colName"] != null && lvi.Cells["colMembers"] != null && lvi.Cells["colTriggered"] != null) {
                                try {
                                    this.rgvScenes.Refresh();

                                    if (!threadExit) {

                                        bool bUpdate = true;
                                        if (lvi.Cells["colName"] != null)
                                            lvi.Cells["colName"].Value = s.Name;
                                        else
                                            bUpdate = false;


                                        if (lvi.Cells["colMembers"] != null && bUpdate != false) {
                                            // The member count is written only when the cell
                                            // already holds a value.
                                            if (lvi.Cells["colMembers"].Value != null) {
                                                this.rgvScenes.Refresh();
                                                lvi.Cells["colMembers"].Value = s.MemberCount;
                                            }
                                        }
                                        else
                                            bUpdate = false;


                                        if (lvi.Cells["colTriggered"] != null && bUpdate != false) {
                                            this.rgvScenes.Refresh();
                                            lvi.Cells["colTriggered"].Value = s.LastTriggerInfo;
                                        }
                                        else
                                            bUpdate = false;

                                        this.rgvScenes.Refresh();
                                    }
                                }
                                catch (System.NullReferenceException) {
                                    threadExit = true;
                                    this.rgvScenes.Refresh();
                                }
                                catch (System.ObjectDisposedException) {
                                    threadExit = true;
                                    this.rgvScenes.Refresh();
                                }
                                catch (Exception) {
                                    threadExit = true;
                                    this.rgvScenes.Refresh();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing CurrentRow as well as the selection leaves no row current, which is the state
        /// SetDefaultSelection looks for.
        /// </summary>
        public void ClearSelection() {
            this.rgvScenes.CurrentRow = null;
            this.rgvScenes.ClearSelection();
        }

        /// <summary>
        /// Raises SelectedSceneChanged with the selected scene's ID, and stays silent when no scene
        /// resolves, so listeners never get a null scene from here.
        /// </summary>
        private void NotifySelectedSceneChanged() {
            if (this.SelectedSceneChanged != null) {
                Scene s = this.SelectedScene;

                if (s != null) {
                    this.SelectedSceneChanged(new SceneChangedEventArgs(s.ID));
                }
            }
        }

        /// <summary>
        /// Fits columns to their content, then uses Fill while they fit the grid and None when they
        /// are wider, so the columns then keep their widths instead of being squeezed.
        /// </summary>
        private void rgvScenes_SizeChanged(object sender, EventArgs e) {
            this.rgvScenes.BestFitColumns();

            int width = this.GetTotalColumnsWidth();
            if (width > this.rgvScenes.Width) {
                this.rgvScenes.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
            }
            else {
                this.rgvScenes.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            }
        }

        /// <summary>
        /// After a width change, the trigger column is fitted to its content and then widened by
        /// the leftover space. For example, a grid 306 wide with columns totalling 280 gives
        /// colTriggered 26 more. If the columns are already too wide, auto-sizing is switched off
        /// instead.
        /// </summary>
        private void rgvScenes_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e) {
            if (_selfChange) return;

            this.rgvScenes.Columns["colTriggered"].BestFit();

            int width = this.GetTotalColumnsWidth();
            if (width > this.rgvScenes.Width) {
                this.rgvScenes.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.None;
            }
            else {
                // The flag is set around the width change because setting col.Width raises this
                // same event again.
                _selfChange = true;
                GridViewDataColumn col = this.rgvScenes.Columns["colTriggered"];                
                col.Width = col.Width + (this.rgvScenes.Width-width);
                _selfChange = false;
            }
        }

        private void lvScenes_SelectedIndexChanged(object sender, EventArgs e) {
            NotifySelectedSceneChanged();
        }

        /// <summary>
        /// Selected rows get white text; other cells have ForeColor reset because cell elements are
        /// reused between rows and would keep the white otherwise.
        /// </summary>
        private void rgvScenes_CellFormatting(object sender, CellFormattingEventArgs e) {
            if (e.Row.IsSelected) {
                e.CellElement.ForeColor = System.Drawing.Color.White;
            }
            else {
                e.CellElement.ResetValue(VisualElement.ForeColorProperty);
            }
        }

        /// <summary>
        /// Makes row 0 current only when no row is current and the grid has rows, leaving any
        /// current row the user already chose.
        /// </summary>
        public void SetDefaultSelection() {
            if ((this.rgvScenes.CurrentRow == null) && (this.rgvScenes.Rows.Count > 0)) {
                this.rgvScenes.ClearSelection();
                this.rgvScenes.CurrentRow = this.rgvScenes.Rows[0];
            }
        }

        /// <summary>
        /// Adds up the widths of visible columns only, so hidden columns do not count against the
        /// grid width.
        /// </summary>
        private int GetTotalColumnsWidth() {
            int totalWidth = 0;
            for (int i = 0; i < this.rgvScenes.MasterTemplate.Columns.Count; i++) {
                if (this.rgvScenes.Columns[i].IsVisible == true) {
                    totalWidth += this.rgvScenes.Columns[i].Width;
                }
            }

            return totalWidth;
        }

        /// <summary>
        /// Both scene event handlers rewrite the same three cells, so a name change and a member
        /// change each refresh the whole row.
        /// </summary>
        private void OnSceneNameChanged(SceneChangedEventArgs e) {
            if (e != null) {
                RefreshSceneInfo(e.SceneID);
            }
        }

        private void OnSceneMemberChanged(SceneChangedEventArgs e) {
            if (e != null) {
                RefreshSceneInfo(e.SceneID);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the read-only grid with three columns, Name, Members and Last Triggered,
        /// addressed elsewhere by their column names. It turns off user add, delete, edit and
        /// reorder, sorts by colName, and hooks the selection, sizing, formatting and mouse
        /// handlers that drive the rest of the control.
        /// </summary>
        private void InitializeComponent() {
            GridViewTextBoxColumn colName = new GridViewTextBoxColumn();
            GridViewDecimalColumn colMembers = new GridViewDecimalColumn();
            GridViewTextBoxColumn colTriggered = new GridViewTextBoxColumn();
            SortDescriptor sortDescriptor = new SortDescriptor();
            this.rgvScenes = new RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.rgvScenes)).BeginInit();
            this.SuspendLayout();

            this.rgvScenes.Dock = DockStyle.Fill;
            this.rgvScenes.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.rgvScenes.Location = new Point(0, 0);
            this.rgvScenes.Margin = new Padding(0);

            this.rgvScenes.MasterTemplate.AllowAddNewRow = false;
            this.rgvScenes.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgvScenes.MasterTemplate.AllowColumnReorder = false;
            this.rgvScenes.MasterTemplate.AllowDeleteRow = false;
            this.rgvScenes.MasterTemplate.AllowEditRow = false;
            this.rgvScenes.MasterTemplate.AllowRowResize = false;
            this.rgvScenes.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            colName.FormatString = "";
            colName.HeaderText = "Name";
            colName.MinWidth = 20;
            colName.Name = "colName";
            colName.ReadOnly = true;
            colName.SortOrder = RadSortOrder.Ascending;
            colName.Width = 123;
            colMembers.FormatString = "";
            colMembers.HeaderText = "Members";
            colMembers.MinWidth = 20;
            colMembers.Name = "colMembers";
            colMembers.ReadOnly = true;
            colMembers.TextAlignment = ContentAlignment.MiddleCenter;
            colMembers.Width = 60;
            colTriggered.FormatString = "";
            colTriggered.HeaderText = "Last Triggered";
            colTriggered.MinWidth = 20;
            colTriggered.Name = "colTriggered";
            colTriggered.ReadOnly = true;
            colTriggered.Width = 124;
            this.rgvScenes.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] {
                colName,
                colMembers,
                colTriggered});
            this.rgvScenes.MasterTemplate.EnableAlternatingRowColor = true;
            this.rgvScenes.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor.PropertyName = "colName";
            this.rgvScenes.MasterTemplate.SortDescriptors.AddRange(new SortDescriptor[] {
                sortDescriptor});
            this.rgvScenes.Name = "rgvScenes";
            this.rgvScenes.ReadOnly = true;
            this.rgvScenes.ShowGroupPanel = false;
            this.rgvScenes.Size = new Size(306, 304);
            this.rgvScenes.TabIndex = 0;
            this.rgvScenes.CellFormatting += new CellFormattingEventHandler(this.rgvScenes_CellFormatting);
            this.rgvScenes.SelectionChanged += new EventHandler(this.lvScenes_SelectedIndexChanged);
            this.rgvScenes.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.rgvScenes_ColumnWidthChanged);
            this.rgvScenes.SizeChanged += new EventHandler(this.rgvScenes_SizeChanged);
            this.rgvScenes.MouseDown += new MouseEventHandler(this.lvScenes_MouseDown);
            this.rgvScenes.MouseMove += new MouseEventHandler(this.rgvScenes_MouseMove);
            this.rgvScenes.MouseUp += new MouseEventHandler(this.rgvScenes_MouseUp);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rgvScenes);
            this.Margin = new Padding(0);
            this.Name = "SceneList";
            this.Size = new Size(306, 304);
            ((System.ComponentModel.ISupportInitialize)(this.rgvScenes)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
