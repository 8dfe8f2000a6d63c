namespace ZennoNor.MeltaLia
{
    partial class DeviceGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn9 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn12 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn13 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            this.rgvDeviceList2 = new Telerik.WinControls.UI.RadGridView();
            this._images = new System.Windows.Forms.ImageList(this.components);
            this._mainMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.singleClickToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.rgvDeviceList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvDeviceList2.MasterTemplate)).BeginInit();
            this._mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // rgvDeviceList2
            // 
            this.rgvDeviceList2.BackColor = System.Drawing.SystemColors.Control;
            this.rgvDeviceList2.Cursor = System.Windows.Forms.Cursors.Default;
            this.rgvDeviceList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgvDeviceList2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rgvDeviceList2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rgvDeviceList2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rgvDeviceList2.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.rgvDeviceList2.MasterTemplate.AllowAddNewRow = false;
            this.rgvDeviceList2.MasterTemplate.AllowCellContextMenu = false;
            this.rgvDeviceList2.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.rgvDeviceList2.MasterTemplate.AllowColumnReorder = false;
            this.rgvDeviceList2.MasterTemplate.AllowDeleteRow = false;
            this.rgvDeviceList2.MasterTemplate.AllowEditRow = false;
            this.rgvDeviceList2.MasterTemplate.AllowRowResize = false;
            this.rgvDeviceList2.MasterTemplate.AutoGenerateColumns = false;
            this.rgvDeviceList2.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewImageColumn1.AllowSort = false;
            gridViewImageColumn1.EnableExpressionEditor = false;
            gridViewImageColumn1.FieldName = "DeviceImage";
            gridViewImageColumn1.MaxWidth = 26;
            gridViewImageColumn1.MinWidth = 26;
            gridViewImageColumn1.Name = "DeviceImage";
            gridViewImageColumn1.Width = 26;
            gridViewTextBoxColumn1.EnableExpressionEditor = false;
            gridViewTextBoxColumn1.FieldName = "Room";
            gridViewTextBoxColumn1.HeaderText = "Room";
            gridViewTextBoxColumn1.MinWidth = 20;
            gridViewTextBoxColumn1.Name = "Room";
            gridViewTextBoxColumn1.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn1.Width = 84;
            gridViewTextBoxColumn2.EnableExpressionEditor = false;
            gridViewTextBoxColumn2.FieldName = "Name";
            gridViewTextBoxColumn2.HeaderText = "Name";
            gridViewTextBoxColumn2.MinWidth = 20;
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn2.Width = 84;
            gridViewTextBoxColumn3.EnableExpressionEditor = false;
            gridViewTextBoxColumn3.HeaderText = "Changes";
            gridViewTextBoxColumn3.IsVisible = false;
            gridViewTextBoxColumn3.MinWidth = 20;
            gridViewTextBoxColumn3.Name = "Status";
            gridViewTextBoxColumn3.Width = 44;
            gridViewTextBoxColumn4.EnableExpressionEditor = false;
            gridViewTextBoxColumn4.FieldName = "DeviceID";
            gridViewTextBoxColumn4.HeaderText = "ID";
            gridViewTextBoxColumn4.MinWidth = 20;
            gridViewTextBoxColumn4.Name = "DeviceID";
            gridViewTextBoxColumn4.Width = 45;
            gridViewTextBoxColumn5.EnableExpressionEditor = false;
            gridViewTextBoxColumn5.FieldName = "Tag";
            gridViewTextBoxColumn5.HeaderText = "Tag";
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.Name = "Tag";
            gridViewTextBoxColumn5.Width = 40;
            gridViewTextBoxColumn6.EnableExpressionEditor = false;
            gridViewTextBoxColumn6.FieldName = "Powerline";
            gridViewTextBoxColumn6.HeaderText = "PL";
            gridViewTextBoxColumn6.MaxWidth = 30;
            gridViewTextBoxColumn6.MinWidth = 30;
            gridViewTextBoxColumn6.Name = "Powerline";
            gridViewTextBoxColumn6.Width = 30;
            gridViewTextBoxColumn7.EnableExpressionEditor = false;
            gridViewTextBoxColumn7.FieldName = "DeviceType";
            gridViewTextBoxColumn7.HeaderText = "Product Type";
            gridViewTextBoxColumn7.IsVisible = false;
            gridViewTextBoxColumn7.MinWidth = 20;
            gridViewTextBoxColumn7.Name = "DeviceType";
            gridViewTextBoxColumn7.Width = 290;
            gridViewTextBoxColumn8.EnableExpressionEditor = false;
            gridViewTextBoxColumn8.FieldName = "HopDistance";
            gridViewTextBoxColumn8.HeaderText = "Hop";
            gridViewTextBoxColumn8.IsVisible = false;
            gridViewTextBoxColumn8.MaxWidth = 30;
            gridViewTextBoxColumn8.MinWidth = 30;
            gridViewTextBoxColumn8.Name = "HopDistance";
            gridViewTextBoxColumn8.Width = 30;
            gridViewTextBoxColumn9.EnableExpressionEditor = false;
            gridViewTextBoxColumn9.FieldName = "DeviceType";
            gridViewTextBoxColumn9.HeaderText = "Product Type";
            gridViewTextBoxColumn9.IsVisible = false;
            gridViewTextBoxColumn9.MinWidth = 20;
            gridViewTextBoxColumn9.Name = "DeviceType2";
            gridViewTextBoxColumn9.Width = 81;
            gridViewTextBoxColumn10.EnableExpressionEditor = false;
            gridViewTextBoxColumn10.FieldName = "Radio";
            gridViewTextBoxColumn10.HeaderText = "RF";
            gridViewTextBoxColumn10.MaxWidth = 30;
            gridViewTextBoxColumn10.MinWidth = 30;
            gridViewTextBoxColumn10.Name = "Radio";
            gridViewTextBoxColumn10.Width = 30;
            gridViewTextBoxColumn11.EnableExpressionEditor = false;
            gridViewTextBoxColumn11.FieldName = "YakityYak";
            gridViewTextBoxColumn11.HeaderText = "Yak";
            gridViewTextBoxColumn11.MaxWidth = 30;
            gridViewTextBoxColumn11.MinWidth = 30;
            gridViewTextBoxColumn11.Name = "YakityYak";
            gridViewTextBoxColumn11.Width = 30;
            gridViewTextBoxColumn12.EnableExpressionEditor = false;
            gridViewTextBoxColumn12.FieldName = "HopIfModSyncFails";
            gridViewTextBoxColumn12.HeaderText = "Mod";
            gridViewTextBoxColumn12.MaxWidth = 30;
            gridViewTextBoxColumn12.MinWidth = 30;
            gridViewTextBoxColumn12.Name = "HopIfModSyncFails";
            gridViewTextBoxColumn12.Width = 30;
            gridViewTextBoxColumn13.EnableExpressionEditor = false;
            gridViewTextBoxColumn13.FieldName = "DeviceType";
            gridViewTextBoxColumn13.HeaderText = "Product Type";
            gridViewTextBoxColumn13.MinWidth = 20;
            gridViewTextBoxColumn13.Name = "DeviceType3";
            gridViewTextBoxColumn13.Width = 47;
            this.rgvDeviceList2.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewImageColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewTextBoxColumn6,
            gridViewTextBoxColumn7,
            gridViewTextBoxColumn8,
            gridViewTextBoxColumn9,
            gridViewTextBoxColumn10,
            gridViewTextBoxColumn11,
            gridViewTextBoxColumn12,
            gridViewTextBoxColumn13});
            this.rgvDeviceList2.MasterTemplate.EnableAlternatingRowColor = true;
            this.rgvDeviceList2.MasterTemplate.MultiSelect = true;
            this.rgvDeviceList2.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor1.PropertyName = "Room";
            this.rgvDeviceList2.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
            sortDescriptor1});
            this.rgvDeviceList2.Name = "rgvDeviceList2";
            this.rgvDeviceList2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rgvDeviceList2.ShowGroupPanel = false;
            this.rgvDeviceList2.Size = new System.Drawing.Size(400, 480);
            this.rgvDeviceList2.TabIndex = 2;
            this.rgvDeviceList2.Text = "rgvDeviceList";
            this.rgvDeviceList2.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgvDeviceList_CellFormatting);
            this.rgvDeviceList2.ViewCellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.rgvDeviceList_ViewCellFormatting);
            this.rgvDeviceList2.CurrentRowChanging += new Telerik.WinControls.UI.CurrentRowChangingEventHandler(this.rgvDeviceList_CurrentRowChanging);
            this.rgvDeviceList2.SelectionChanged += new System.EventHandler(this.rgvDeviceList_SelectedIndexChanged);
            this.rgvDeviceList2.ChildViewExpanding += new Telerik.WinControls.UI.ChildViewExpandingEventHandler(this.rgvDeviceList_ChildViewExpanding);
            this.rgvDeviceList2.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.rgvDeviceList_ColumnWidthChanged);
            this.rgvDeviceList2.SortChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.rgvDeviceList_SortChanged);
            this.rgvDeviceList2.SizeChanged += new System.EventHandler(this.rgvDeviceList_SizeChanged);
            this.rgvDeviceList2.DoubleClick += new System.EventHandler(this.rgvDeviceList_DoubleClick);
            this.rgvDeviceList2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rgvDeviceList_KeyDown);
            this.rgvDeviceList2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.rgvDeviceList_KeyUp);
            this.rgvDeviceList2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rgvDeviceList_MouseDown);
            this.rgvDeviceList2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.rgvDeviceList_MouseMove);
            this.rgvDeviceList2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rgvDeviceList_MouseUp);
            // 
            // _images
            // 
            this._images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this._images.ImageSize = new System.Drawing.Size(16, 16);
            this._images.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // _mainMenuStrip
            // 
            this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandAllToolStripMenuItem,
            this.collapseAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.singleClickToolStripMenuItem});
            this._mainMenuStrip.Name = "_mainMenuStrip";
            this._mainMenuStrip.Size = new System.Drawing.Size(184, 76);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.expandAllToolStripMenuItem.Text = "Expand All";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // collapseAllToolStripMenuItem
            // 
            this.collapseAllToolStripMenuItem.Name = "collapseAllToolStripMenuItem";
            this.collapseAllToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.collapseAllToolStripMenuItem.Text = "Collapse All";
            this.collapseAllToolStripMenuItem.Click += new System.EventHandler(this.collapseAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // singleClickToolStripMenuItem
            // 
            this.singleClickToolStripMenuItem.Name = "singleClickToolStripMenuItem";
            this.singleClickToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.singleClickToolStripMenuItem.Text = "Select on single click";
            this.singleClickToolStripMenuItem.Visible = false;
            // 
            // DeviceGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rgvDeviceList2);
            this.Name = "DeviceGrid";
            this.Size = new System.Drawing.Size(400, 480);
            ((System.ComponentModel.ISupportInitialize)(this.rgvDeviceList2.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgvDeviceList2)).EndInit();
            this._mainMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Telerik.WinControls.UI.RadGridView rgvDeviceList;
        private System.Windows.Forms.ImageList _images;

        private System.Collections.Generic.Dictionary<object, int> _typeImageIndexMap = new System.Collections.Generic.Dictionary<object, int>();
        private bool _singleClickSelect = true;

        private class MyGridBehavior : Telerik.WinControls.UI.BaseGridBehavior
        {
            public bool ExpanderClicked { get; set; }

            public override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e)
            {
                this.ExpanderClicked = false;

                if (this.CellAtPoint is Telerik.WinControls.UI.GridGroupExpanderCellElement)
                {
                    Telerik.WinControls.UI.GridViewRowInfo rowInfo = this.CellAtPoint.RowInfo;

                    if (rowInfo != null
                        && rowInfo.ChildRows.Count > 0)
                    {
                        this.ExpanderClicked = true;
                    }
                }

                return base.OnMouseDown(e);
            }

            public override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
            {
                this.ExpanderClicked = false;

                return base.OnMouseUp(e);
            }

            /// <summary>
            /// VScrollBar has the scroll event with which we
            /// can determine when to stop the mouse move event.
            /// </summary>
            public void SetupEvents()
            {
                GridControl.TableElement.VScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(VScrollBar_Scroll);
            }

            private bool _scrolling;
            void VScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
            {
                _scrolling = (e.Type != System.Windows.Forms.ScrollEventType.EndScroll);
            }

            public override bool OnMouseMove(System.Windows.Forms.MouseEventArgs e)
            {
                if (_scrolling)
                    return false;
                return base.OnMouseMove(e);
            }
        }
        private System.Windows.Forms.ContextMenuStrip _mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem expandAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collapseAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem singleClickToolStripMenuItem;
        private Telerik.WinControls.UI.RadGridView rgvDeviceList2;
    }
}
