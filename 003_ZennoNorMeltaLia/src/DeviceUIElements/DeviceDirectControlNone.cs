/*
 * A fallback direct-control panel that shows a fixed "This device cannot be directly controlled."
 * message next to a status display and a device icon. When the base class reports a device change,
 * the embedded DeviceStatusDisplay is pointed at the new device. If a device is set, the icon is
 * replaced by a 64-pixel image that MeltaLiaManager looks up for the device's subcategory.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// <para>An "empty" control for use when there's no other control with differing behavior to return.</para> 
    /// </summary>
    public class DeviceDirectControlNone : DeviceDirectControl
    {
		#region Windows Form Designer generated controls
		private Label label1;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _tableMain;
        private DeviceStatusDisplay _statusDisplay;
        private PictureBox _pbxImage; 
		#endregion

        /// <summary>
        /// Creates an instance.
        /// </summary>
        public DeviceDirectControlNone()
        {
            InitializeComponent();
        }

        /// <summary>
        /// <para>Creates an instance with the supplied icon.</para>
        /// </summary>
        /// <param name="icon"></param>
        public DeviceDirectControlNone(Image icon)
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates _pbxImage and gives it a
            // default image; the supplied icon then replaces that default.
            _pbxImage.Image = icon;
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            // This call is made even when _device is null, so the status display detaches from the
            // previous device's status events before the early return.
            _statusDisplay.SetDevice(_device);

            // were done here if we don't have a device.
            if (_device == null)
            {
                return;
            }

            // The manager entry for the device supplies a 64-pixel icon chosen by subcategory;
            // when there is no device, the image from the last device (or the constructor) stays
            // in place.
            _pbxImage.Image = MeltaLiaManager.Instance[_device].GetDeviceIcon(64,_device.DeviceInfo.SubCategory);
        }


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.label1 = new System.Windows.Forms.Label();
            this._tableMain = new System.Windows.Forms.TableLayoutPanel();
            this._statusDisplay = new ZennoNor.MeltaLia.DeviceUIElements.DeviceStatusDisplay();
            this._pbxImage = new System.Windows.Forms.PictureBox();
            this._tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(103, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(353, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "This device cannot be directly controlled.";
            // 
            // _tableMain
            // 
            this._tableMain.ColumnCount = 2;
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.Controls.Add(this._statusDisplay, 1, 0);
            this._tableMain.Controls.Add(this.label1, 1, 1);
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
            this._pbxImage.Image = global::ZennoNor.MeltaLia.Properties.Resources.Insteon_64x64;
            this._pbxImage.Location = new System.Drawing.Point(3, 3);
            this._pbxImage.Name = "_pbxImage";
            this._pbxImage.Size = new System.Drawing.Size(64, 64);
            this._pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._pbxImage.TabIndex = 5;
            this._pbxImage.TabStop = false;
            // 
            // DeviceDirectControlNone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._tableMain);
            this.Name = "DeviceDirectControlNone";
            this.Controls.SetChildIndex(this._tableMain, 0);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        } 
        #endregion 
        #endregion
    }
}
