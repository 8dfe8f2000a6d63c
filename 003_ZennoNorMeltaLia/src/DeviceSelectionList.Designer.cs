using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia {
    public partial class DeviceSelectionList {


        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent() {
            this._list = new System.Windows.Forms.ListView();
            this._colDeviceName = new System.Windows.Forms.ColumnHeader();
            this._colDeviceID = new System.Windows.Forms.ColumnHeader();
            this._colDeviceType = new System.Windows.Forms.ColumnHeader();
            this._colDeviceLocation = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _list
            // 
            this._list.CheckBoxes = true;
            this._list.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._colDeviceName,
            this._colDeviceID,
            this._colDeviceType,
            this._colDeviceLocation});
            this._list.Dock = System.Windows.Forms.DockStyle.Fill;
            this._list.FullRowSelect = true;
            this._list.HideSelection = false;
            this._list.Location = new System.Drawing.Point(0, 0);
            this._list.Name = "_list";
            this._list.Size = new System.Drawing.Size(355, 381);
            this._list.TabIndex = 0;
            this._list.UseCompatibleStateImageBehavior = false;
            this._list.View = System.Windows.Forms.View.Details;
            this._list.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._list_ItemChecked);
            // 
            // _colDeviceName
            // 
            this._colDeviceName.Text = "Device";
            this._colDeviceName.Width = 200;
            // 
            // _colDeviceID
            // 
            this._colDeviceID.Text = "ID";
            // 
            // _colDeviceType
            // 
            this._colDeviceType.Text = "Device Type";
            // 
            // _colDeviceLocation
            // 
            this._colDeviceLocation.Text = "Location";
            // 
            // DeviceSelectionList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._list);
            this.Name = "DeviceSelectionList";
            this.Size = new System.Drawing.Size(355, 381);
            this.ResumeLayout(false);

        }
        #endregion

        private ListView _list;
        private ColumnHeader _colDeviceName;
        private ColumnHeader _colDeviceID;
        private ColumnHeader _colDeviceType;
        private ColumnHeader _colDeviceLocation;
    }
}
