/*
 * Shows a device's image, status and direct control panel in a two-column table, with the image in
 * the left column. Assigning a device passes it to the status display, binds the direct control to
 * the device's first channel and sets the beep button from IsBeeping. A DeviceStatusChanged
 * handler keeps that button current until OnDeviceChanging detaches it.
 */
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.Properties;
using System.Windows.Forms;
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class SynchroLincDirectControl : DeviceDirectControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tableMain;
        private DirectControlUI _directControl;
        private DeviceStatusDisplay _statusDisplay;
        private PictureBox _pbxImage;

        public SynchroLincDirectControl()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanging()
        {
            if (_device != null)
            {
                ((IDevice)_device).DeviceStatusChanged -= new System.EventHandler(_device_DeviceStatusChanged);
            }
            base.OnDeviceChanging();
        }

        /// <summary>
        /// A null device clears the channel, while a device with no channels leaves Channel as it
        /// was.
        /// </summary>
        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            _statusDisplay.SetDevice(_device);
            if (_device == null)
            {
                _directControl.Channel = null;
            }
            else
            {
                var channels = _device.GetChannels();
                if (channels.Length > 0)
                {
                    _directControl.Channel = channels[0];
                }
                _directControl.ResetBeepButton(_device.IsBeeping, null);
                ((IDevice)_device).DeviceStatusChanged += new System.EventHandler(_device_DeviceStatusChanged);
            }
        }

        /// <summary>
        /// Re-reads IsBeeping on each status change so the beep button matches the device.
        /// </summary>
        void _device_DeviceStatusChanged(object sender, System.EventArgs e)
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
            this._directControl = new DirectControlUI();
            this._statusDisplay = new DeviceStatusDisplay();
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
            this._tableMain.Size = new System.Drawing.Size(629, 454);
            this._tableMain.TabIndex = 2;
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
            this._statusDisplay.Anchor = System.Windows.Forms.AnchorStyles.Left;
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
            this._pbxImage.Image = Resources.pluginnp_64x64;
            this._pbxImage.Location = new System.Drawing.Point(3, 3);
            this._pbxImage.Name = "_pbxImage";
            this._pbxImage.Size = new System.Drawing.Size(64, 64);
            this._pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._pbxImage.TabIndex = 6;
            this._pbxImage.TabStop = false;
            // 
            // SynchroLincDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableMain);
            this.Name = "SynchroLincDirectControl";
            this.Controls.SetChildIndex(this._tableMain, 0);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
