/*
 * Shows one device as a status panel, an icon and a DirectControlUI bound to the device's first
 * channel. Before the base class swaps the device, the status-changed handler is removed from the
 * old device. After the swap, the status panel, icon, channel and beep button are refreshed and
 * the handler is attached to the new device. Each later status change only refreshes the beep
 * button from IsBeeping.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class LampLincDirectControl : DeviceDirectControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tableMain;
        private DirectControlUI _directControl;
        private DeviceStatusDisplay _statusDisplay;
        private PictureBox _pbxImage;

        public LampLincDirectControl()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanging()
        {
            if (_device != null)
            {
                _device.DeviceStatusChanged -= new EventHandler(_device_DeviceStatusChanged);
            }
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            // The status panel is given the device even when it is null, before the null check
            // returns.
            _statusDisplay.SetDevice(_device);
            if (_device == null)
            {
                // With no device, the channel is cleared and no handler is attached; the icon
                // keeps whatever it showed last.
                _directControl.Channel = null;
                return;
            }
            // The icon comes from the manager's entry for this device, at size 64, chosen by the
            // device's subcategory.
            _pbxImage.Image = MeltaLiaManager.Instance[_device].GetDeviceIcon(64, _device.DeviceInfo.SubCategory);
            IGallalixChannel[] channels = _device.GetChannels();
            // A device with no channels leaves the control bound to its previous channel.
            if (channels.Length > 0)
            {
                _directControl.Channel = channels[0];
            }
            
            _directControl.ResetBeepButton(_device.IsBeeping, null);
            _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
        }

        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {
            _directControl.ResetBeepButton(_device.IsBeeping, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._tableMain = new System.Windows.Forms.TableLayoutPanel();
            this._directControl = new ZennoNor.MeltaLia.DeviceUIElements.DirectControlUI();
            this._statusDisplay = new ZennoNor.MeltaLia.DeviceUIElements.DeviceStatusDisplay();
            this._pbxImage = new System.Windows.Forms.PictureBox();
            this._tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableMain
            // 
            this._tableMain.ColumnCount = 2;
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.Controls.Add(this._directControl, 1, 1);
            this._tableMain.Controls.Add(this._statusDisplay, 1, 0);
            this._tableMain.Controls.Add(this._pbxImage, 0, 0);
            this._tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMain.Location = new System.Drawing.Point(0, 40);
            this._tableMain.Name = "_tableMain";
            this._tableMain.RowCount = 2;
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMain.Size = new System.Drawing.Size(550, 447);
            this._tableMain.TabIndex = 1;
            // 
            // _directControl
            // 
            this._directControl.AutoRespond = true;
            this._directControl.AutoSize = true;
            this._directControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._directControl.Channel = null;
            this._directControl.Location = new System.Drawing.Point(103, 81);
            this._directControl.Name = "_directControl";
            this._directControl.ScriptingNode = null;
            this._directControl.Size = new System.Drawing.Size(417, 127);
            this._directControl.TabIndex = 1;
            // 
            // _statusDisplay
            // 
            this._statusDisplay.AutoSize = true;
            this._statusDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._statusDisplay.Location = new System.Drawing.Point(103, 3);
            this._statusDisplay.Name = "_statusDisplay";
            this._statusDisplay.Size = new System.Drawing.Size(294, 72);
            this._statusDisplay.StatusDescription = "";
            this._statusDisplay.StatusText = "Unknown";
            this._statusDisplay.TabIndex = 2;
            // 
            // _pbxImage
            // 
            this._pbxImage.Image = global::ZennoNor.MeltaLia.Properties.Resources.plug_in_64x64;
            this._pbxImage.Location = new System.Drawing.Point(3, 3);
            this._pbxImage.Name = "_pbxImage";
            this._pbxImage.Size = new System.Drawing.Size(64, 64);
            this._pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._pbxImage.TabIndex = 5;
            this._pbxImage.TabStop = false;
            // 
            // LampLincDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._tableMain);
            this.MinimumSize = new System.Drawing.Size(360, 230);
            this.Name = "LampLincDirectControl";
            this.Size = new System.Drawing.Size(550, 487);
            this.Controls.SetChildIndex(this._tableMain, 0);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
