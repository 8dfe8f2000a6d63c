/*
 * A base user control for showing a device's channels, with virtual hooks for subclasses to fill
 * in. SetDevice calls OnDeviceChanging, stores the device, then calls OnDevicechanged. The channel
 * queries return null and UpdateDeviceStatus does nothing until a subclass overrides them.
 * Subclasses call FireSelectionChanged to raise SelectionChanged. The two image lists belong to
 * the components container, so Dispose releases them with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class DeviceChannels : UserControl
    {
        /// <summary>
        /// Event raised when selection has changed
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// SetDevice is the only code here that assigns this field. It stays null until the first
        /// call, and again whenever null is passed in.
        /// </summary>
        protected IGallalixDevice _device;

        private System.ComponentModel.IContainer components;
        private ImageList _imagesDevice;
        private ImageList _imagesDB;

        public DeviceChannels()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnDeviceChanging runs while the old device is still set; the device is stored before
        /// OnDevicechanged runs, so overrides can read it.
        /// </summary>
        public void SetDevice(IGallalixDevice device)
        {
            OnDeviceChanging();
            _device = device;
            OnDevicechanged();
        }

        public virtual void UpdateDeviceStatus()
        {
        }

        protected virtual void OnDeviceChanging()
        {
        }

        protected virtual void OnDevicechanged()
        {
        }

        public virtual ZennoNor.Gallalix.IGallalixChannel[] GetSelectedChannels()
        {
            // Overrides are expected to return the selected channels. Callers of the base version
            // must handle null.
            return null;
        }

        public virtual ZennoNor.Gallalix.IGallalixChannel GetCurrentChannel()
        {
            return null;
        }

        public virtual void SetCurrentChannel(ZennoNor.Gallalix.IGallalixChannel channel)
        {
        }

        protected void FireSelectionChanged()
        {
            // Checking for subscribers first means that raising the event with no handlers
            // attached does nothing.
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceChannels));
            this._imagesDevice = new System.Windows.Forms.ImageList(this.components);
            this._imagesDB = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // _imagesDevice
            // 
            this._imagesDevice.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagesDevice.ImageStream")));
            this._imagesDevice.TransparentColor = System.Drawing.Color.Transparent;
            this._imagesDevice.Images.SetKeyName(0, "Refresh48x48.png");
            this._imagesDevice.Images.SetKeyName(1, "Thumbs_up48x48.png");
            this._imagesDevice.Images.SetKeyName(2, "Thumbs_down48x48.png");
            this._imagesDevice.Images.SetKeyName(3, "Symbol-Help48x48.png");
            // 
            // _imagesDB
            // 
            this._imagesDB.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagesDB.ImageStream")));
            this._imagesDB.TransparentColor = System.Drawing.Color.Transparent;
            this._imagesDB.Images.SetKeyName(0, "Symbol-Refresh48x48.png");
            this._imagesDB.Images.SetKeyName(1, "Symbol-Restricted48x48.png");
            this._imagesDB.Images.SetKeyName(2, "Symbol-Error48x48.png");
            this._imagesDB.Images.SetKeyName(3, "Symbol-Check48x48.png");
            this._imagesDB.Images.SetKeyName(4, "Symbol-Construction48x48.png");
            this._imagesDB.Images.SetKeyName(5, "Under-construction48x48.png");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.DoubleBuffered = true;
            this.Name = "DeviceChannels";
            this.Size = new System.Drawing.Size(328, 149);
            this.ResumeLayout(false);
        }
    }
}
