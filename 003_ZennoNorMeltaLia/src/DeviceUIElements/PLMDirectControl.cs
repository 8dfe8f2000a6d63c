/*
 * Shows a device with two DirectControlUI panels: one bound to the device itself as a scripting
 * node, and one bound to whichever channel is picked in a PLMChannelSelector. On a device change,
 * the selector gets the new device and the icon is picked by subcategory or a USB check. The
 * device panel gets the device cast to IScriptingNode, and the beep button and status handler are
 * set up. OnDeviceChanging removes the old handler, and a channel pick in the selector rebinds the
 * channel panel.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class PLMDirectControl : DeviceDirectControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tableMain;
        private DirectControlUI _directControl;
        private PLMChannelSelector _channelSelector;
        private PictureBox _pbxImage;
        private DirectControlUI _deviceDirectControl;
        private Panel _pnlStatus;

        public PLMDirectControl()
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
            // The selector is updated first, including with null, which clears its list.
            _channelSelector.PLM = _device;
            IScriptingNode scriptingNode = null;
            if (_device != null)
            {
                byte subCategory = _device.DeviceInfo.SubCategory;
                // Subcategory 34 gets its own image and is checked before the USB test; any other
                // device keeps the image already shown.
                if (subCategory == 34)
                {
                    _pbxImage.Image = Properties.Resources.pluginnp_64x64;
                }
                else if (Utils.IsUsbDongle(_device))
                {
                    _pbxImage.Image = Properties.Resources.usbadapter_64x64;
                }
                // A device that is not an IScriptingNode leaves the device panel with a null node.
                scriptingNode = _device as IScriptingNode;
            }
            _deviceDirectControl.ScriptingNode = scriptingNode;
            if (_device != null)
            {
                _directControl.ResetBeepButton(_device.IsBeeping, null);
                _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
            }
        }

        private void _channelSelector_SelectionChanged(object sender, EventArgs e)
        {
            // The selector returns null when nothing is selected, which clears the channel panel.
            IGallalixChannel channel = _channelSelector.GetCurrentChannel();
            _directControl.Channel = channel;
        }


        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {
            // Only the channel panel's beep button is refreshed; the device panel is not touched
            // here.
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
            this._pnlStatus = new System.Windows.Forms.Panel();
            this._deviceDirectControl = new ZennoNor.MeltaLia.DeviceUIElements.DirectControlUI();
            this._channelSelector = new ZennoNor.MeltaLia.DeviceUIElements.PLMChannelSelector();
            this._pbxImage = new System.Windows.Forms.PictureBox();
            this._tableMain.SuspendLayout();
            this._pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // _tableMain
            // 
            this._tableMain.ColumnCount = 2;
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._tableMain.Controls.Add(this._directControl, 1, 1);
            this._tableMain.Controls.Add(this._pnlStatus, 1, 0);
            this._tableMain.Controls.Add(this._channelSelector, 0, 1);
            this._tableMain.Controls.Add(this._pbxImage, 0, 0);
            this._tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMain.Location = new System.Drawing.Point(0, 40);
            this._tableMain.Name = "_tableMain";
            this._tableMain.RowCount = 2;
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.89723F));
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMain.Size = new System.Drawing.Size(784, 454);
            this._tableMain.TabIndex = 4;
            // 
            // _directControl
            // 
            this._directControl.AutoRespond = true;
            this._directControl.AutoSize = true;
            this._directControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._directControl.Channel = null;
            this._directControl.Location = new System.Drawing.Point(269, 142);
            this._directControl.Name = "_directControl";
            this._directControl.ScriptingNode = null;
            this._directControl.Size = new System.Drawing.Size(417, 127);
            this._directControl.TabIndex = 2;
            // 
            // _pnlStatus
            // 
            this._pnlStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._pnlStatus.AutoSize = true;
            this._pnlStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._pnlStatus.Controls.Add(this._deviceDirectControl);
            this._pnlStatus.Location = new System.Drawing.Point(269, 3);
            this._pnlStatus.Name = "_pnlStatus";
            this._pnlStatus.Size = new System.Drawing.Size(423, 133);
            this._pnlStatus.TabIndex = 3;
            // 
            // _deviceDirectControl
            // 
            this._deviceDirectControl.AutoRespond = true;
            this._deviceDirectControl.AutoSize = true;
            this._deviceDirectControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._deviceDirectControl.Channel = null;
            this._deviceDirectControl.Location = new System.Drawing.Point(3, 3);
            this._deviceDirectControl.Name = "_deviceDirectControl";
            this._deviceDirectControl.ScriptingNode = null;
            this._deviceDirectControl.Size = new System.Drawing.Size(417, 127);
            this._deviceDirectControl.TabIndex = 0;
            // 
            // _channelSelector
            // 
            this._channelSelector.Location = new System.Drawing.Point(3, 142);
            this._channelSelector.Name = "_channelSelector";
            this._channelSelector.PLM = null;
            this._channelSelector.Size = new System.Drawing.Size(260, 309);
            this._channelSelector.TabIndex = 4;
            this._channelSelector.SelectionChanged += new System.EventHandler(this._channelSelector_SelectionChanged);
            // 
            // _pbxImage
            // 
            this._pbxImage.Image = global::ZennoNor.MeltaLia.Properties.Resources.plug_in_64x64;
            this._pbxImage.Location = new System.Drawing.Point(3, 3);
            this._pbxImage.Name = "_pbxImage";
            this._pbxImage.Size = new System.Drawing.Size(64, 64);
            this._pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._pbxImage.TabIndex = 6;
            this._pbxImage.TabStop = false;
            // 
            // PLMDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._tableMain);
            this.MinimumSize = new System.Drawing.Size(600, 450);
            this.Name = "PLMDirectControl";
            this.Size = new System.Drawing.Size(784, 494);
            this.Controls.SetChildIndex(this._tableMain, 0);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            this._pnlStatus.ResumeLayout(false);
            this._pnlStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
