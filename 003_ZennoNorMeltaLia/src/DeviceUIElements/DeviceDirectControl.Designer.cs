using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements {
    public partial class DeviceDirectControl {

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
            this._pnlHeader = new System.Windows.Forms.Panel();
            this._lblDeviceNameAndID = new System.Windows.Forms.Label();
            this._pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlHeader
            // 
            this._pnlHeader.AutoSize = true;
            this._pnlHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlHeader.Controls.Add(this._lblDeviceNameAndID);
            this._pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this._pnlHeader.Location = new System.Drawing.Point(0, 0);
            this._pnlHeader.Name = "_pnlHeader";
            this._pnlHeader.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this._pnlHeader.Size = new System.Drawing.Size(629, 40);
            this._pnlHeader.TabIndex = 0;
            // 
            // _lblDeviceNameAndID
            // 
            this._lblDeviceNameAndID.AutoSize = true;
            this._lblDeviceNameAndID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDeviceNameAndID.Location = new System.Drawing.Point(4, 4);
            this._lblDeviceNameAndID.Name = "_lblDeviceNameAndID";
            this._lblDeviceNameAndID.Size = new System.Drawing.Size(51, 16);
            this._lblDeviceNameAndID.TabIndex = 0;
            this._lblDeviceNameAndID.Text = "label1";
            // 
            // DeviceDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._pnlHeader);
            this.MinimumSize = new System.Drawing.Size(360, 230);
            this.Name = "DeviceDirectControl";
            this.Size = new System.Drawing.Size(629, 494);
            this._pnlHeader.ResumeLayout(false);
            this._pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel _pnlHeader;
        private Label _lblDeviceNameAndID;
    }
}
