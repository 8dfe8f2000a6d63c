namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    partial class TouchLincEventsMgr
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

        private void InitializeComponent()
        {
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.radGridView_Events = new Telerik.WinControls.UI.RadGridView();
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Events)).BeginInit();
            this.SuspendLayout();
            // 
            // radGridView_Events
            // 
            this.radGridView_Events.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.radGridView_Events.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGridView_Events.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.radGridView_Events.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
            this.radGridView_Events.MasterTemplate.AllowAddNewRow = false;
            this.radGridView_Events.MasterTemplate.AllowCellContextMenu = false;
            this.radGridView_Events.MasterTemplate.AllowColumnChooser = false;
            this.radGridView_Events.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView_Events.MasterTemplate.AllowColumnReorder = false;
            this.radGridView_Events.MasterTemplate.AllowDeleteRow = false;
            this.radGridView_Events.MasterTemplate.AllowDragToGroup = false;
            this.radGridView_Events.MasterTemplate.AllowRowReorder = true;
            this.radGridView_Events.MasterTemplate.AutoGenerateColumns = false;
            this.radGridView_Events.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewCheckBoxColumn1.FormatString = "";
            gridViewCheckBoxColumn1.HeaderText = "Include";
            gridViewCheckBoxColumn1.Name = "Include";
            gridViewTextBoxColumn1.HeaderText = "";
            gridViewTextBoxColumn1.IsVisible = false;
            gridViewTextBoxColumn1.Name = "Id";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn2.FormatString = "";
            gridViewTextBoxColumn2.HeaderText = "Name";
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn2.Width = 465;
            gridViewTextBoxColumn3.HeaderText = "";
            gridViewTextBoxColumn3.IsVisible = false;
            gridViewTextBoxColumn3.Name = "Name2";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.Width = 237;
            gridViewImageColumn1.HeaderText = "Icon";
            gridViewImageColumn1.Name = "Icon";
            gridViewImageColumn1.Width = 76;
            gridViewTextBoxColumn4.HeaderText = "Order";
            gridViewTextBoxColumn4.Name = "Order";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.Width = 52;
            gridViewTextBoxColumn5.HeaderText = "";
            gridViewTextBoxColumn5.IsVisible = false;
            gridViewTextBoxColumn5.Name = "IconFileName";
            this.radGridView_Events.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewImageColumn1,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5});
            this.radGridView_Events.MasterTemplate.EnableGrouping = false;
            this.radGridView_Events.MasterTemplate.EnableSorting = false;
            this.radGridView_Events.Name = "radGridView_Events";
            this.radGridView_Events.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            // 
            // 
            // 
            this.radGridView_Events.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.radGridView_Events.ShowGroupPanel = false;
            this.radGridView_Events.Size = new System.Drawing.Size(661, 545);
            this.radGridView_Events.TabIndex = 3;
            this.radGridView_Events.Text = " ";
            this.radGridView_Events.CreateCell += new Telerik.WinControls.UI.GridViewCreateCellEventHandler(this.radGridView_Events_CreateCell);
            this.radGridView_Events.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.radGridView_Events_CellBeginEdit);
            this.radGridView_Events.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Events_CellEditorInitialized);
            this.radGridView_Events.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Events_CellClick);
            this.radGridView_Events.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.radGridView_Events_CellValueChanged);
            this.radGridView_Events.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.radGridView_Events_ToolTipTextNeeded);
            // 
            // TouchLincEventsMgr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.radGridView_Events);
            this.Name = "TouchLincEventsMgr";
            this.Size = new System.Drawing.Size(661, 545);
            this.Load += new System.EventHandler(this.TouchLincEventsMgr_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radGridView_Events)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Telerik.WinControls.UI.RadGridView radGridView_Events;
    }
}
