namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
	partial class TouchLincDevicesControl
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
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewRelation gridViewRelation1 = new Telerik.WinControls.UI.GridViewRelation();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchLincDevicesControl));
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn2 = new Telerik.WinControls.UI.GridViewImageColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			this.radGridView_Devices = new Telerik.WinControls.UI.RadGridView();
			this.gridViewTemplate3 = new Telerik.WinControls.UI.GridViewTemplate();
			((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices.MasterTemplate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate3)).BeginInit();
			this.SuspendLayout();
			// 
			// radGridView_Devices
			// 
			this.radGridView_Devices.AutoGenerateHierarchy = true;
			this.radGridView_Devices.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.radGridView_Devices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radGridView_Devices.Location = new System.Drawing.Point(0, 0);
			// 
			// 
			// 
			this.radGridView_Devices.MasterTemplate.AddNewRowPosition = Telerik.WinControls.UI.SystemRowPosition.Bottom;
			this.radGridView_Devices.MasterTemplate.AllowAddNewRow = false;
			this.radGridView_Devices.MasterTemplate.AllowDeleteRow = false;
			this.radGridView_Devices.MasterTemplate.AllowDragToGroup = false;
			this.radGridView_Devices.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.FieldName = "DeviceId";
			gridViewTextBoxColumn1.FormatString = "";
			gridViewTextBoxColumn1.HeaderText = "";
			gridViewTextBoxColumn1.IsVisible = false;
			gridViewTextBoxColumn1.Name = "DeviceId";
			gridViewTextBoxColumn1.Width = 47;
			gridViewImageColumn1.DataType = typeof(System.Drawing.Image);
			gridViewImageColumn1.FormatString = "";
			gridViewImageColumn1.HeaderText = "";
			gridViewImageColumn1.Name = "Icon";
			gridViewImageColumn1.Width = 66;
			gridViewTextBoxColumn2.FieldName = "Device";
			gridViewTextBoxColumn2.FormatString = "";
			gridViewTextBoxColumn2.HeaderText = "Device";
			gridViewTextBoxColumn2.Name = "Device";
			gridViewTextBoxColumn2.ReadOnly = true;
			gridViewTextBoxColumn2.Width = 265;
			gridViewTextBoxColumn3.FieldName = "Address";
			gridViewTextBoxColumn3.FormatString = "";
			gridViewTextBoxColumn3.HeaderText = "Address";
			gridViewTextBoxColumn3.Name = "Address";
			gridViewTextBoxColumn3.ReadOnly = true;
			gridViewTextBoxColumn3.Width = 165;
			this.radGridView_Devices.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn1,
			gridViewImageColumn1,
			gridViewTextBoxColumn2,
			gridViewTextBoxColumn3});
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
			// 
			// 
			// 
			this.radGridView_Devices.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.radGridView_Devices.ShowGroupPanel = false;
			this.radGridView_Devices.Size = new System.Drawing.Size(567, 469);
			this.radGridView_Devices.TabIndex = 3;
			this.radGridView_Devices.Text = " ";
			// 
			// gridViewTemplate3
			// 
			this.gridViewTemplate3.AllowAddNewRow = false;
			this.gridViewTemplate3.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn4.FieldName = "DeviceId";
			gridViewTextBoxColumn4.HeaderText = "";
			gridViewTextBoxColumn4.IsVisible = false;
			gridViewTextBoxColumn4.Name = "DeviceId";
			gridViewImageColumn2.DataType = typeof(System.Drawing.Image);
			gridViewImageColumn2.FieldName = "Icon";
			gridViewImageColumn2.HeaderText = "";
			gridViewImageColumn2.Name = "Icon";
			gridViewImageColumn2.Width = 40;
			gridViewTextBoxColumn5.FieldName = "Room";
			gridViewTextBoxColumn5.HeaderText = "Room";
			gridViewTextBoxColumn5.Name = "Room";
			gridViewTextBoxColumn5.ReadOnly = true;
			gridViewTextBoxColumn5.Width = 350;
			this.gridViewTemplate3.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
			gridViewTextBoxColumn4,
			gridViewImageColumn2,
			gridViewTextBoxColumn5});
			// 
			// TouchLincDevicesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radGridView_Devices);
			this.Name = "TouchLincDevicesControl";
			this.Size = new System.Drawing.Size(567, 469);
			((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radGridView_Devices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTemplate3)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private Telerik.WinControls.UI.RadGridView radGridView_Devices;
		private Telerik.WinControls.UI.GridViewTemplate gridViewTemplate3;
	}
}
