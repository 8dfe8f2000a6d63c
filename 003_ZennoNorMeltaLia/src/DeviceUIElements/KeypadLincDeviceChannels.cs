/*
 * Shows a keypad device's channels in an embedded KeypadLincButtons grid and passes the base
 * class's channel queries on to it. When the base class swaps the device, OnDeviceChanging removes
 * the channel-count handler and clears the grid before the base runs. OnDevicechanged then
 * attaches the handler again and gives the grid the new device. A channel-count change rebuilds
 * the grid, and the grid's selection changes are raised outward through FireSelectionChanged.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class KeypadLincDeviceChannels : DeviceChannels
    {
        private KeypadLincButtons _buttons;
        private System.ComponentModel.IContainer components;

        public KeypadLincDeviceChannels()
        {
            InitializeComponent();
        }


        protected override void OnDeviceChanging()
        {
            if (_device != null)
            {
                // A new delegate over the same method removes the earlier subscription, because
                // delegates compare equal by target and method; without this, a replaced device
                // would keep calling into this control.
                _device.ChannelCountChanged -= new EventHandler(device_ChannelCountChanged);
            }
            _buttons.UnsetDevice();
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            if (_device != null)
            {
                _device.ChannelCountChanged += new EventHandler(device_ChannelCountChanged);
                // The as-cast gives null for a device that is not a KeypadLinc, so the grid then
                // gets no device even though the count handler is attached.
                KeypadLinc device = _device as KeypadLinc;
                _buttons.KeypadLinc = device;
            }
        }

        public override IGallalixChannel[] GetSelectedChannels()
        {
            return _buttons.GetSelectedChannels();
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            return _buttons.GetCurrentChannel();
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            _buttons.SetSelectedChannel(channel);
            base.SetCurrentChannel(channel);
        }

        private void _buttons_SelectionChanged(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }

        /// <summary>
        /// Unsets and then reassigns the same device so the grid is rebuilt for the new channel
        /// count; a non-KeypadLinc device leaves the grid as it is.
        /// </summary>
        private void device_ChannelCountChanged(object sender, EventArgs e)
        {
            KeypadLinc device = _device as KeypadLinc;
            if (device != null)
            {
                _buttons.UnsetDevice();
                _buttons.KeypadLinc = device;
            }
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
            this._buttons = new ZennoNor.MeltaLia.DeviceUIElements.KeypadLincButtons();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonMargin = 1;
            this._buttons.KeypadLinc = null;
            this._buttons.Location = new System.Drawing.Point(0, 0);
            this._buttons.MaximumSize = new System.Drawing.Size(300, 300);
            this._buttons.MinimumSize = new System.Drawing.Size(150, 150);
            this._buttons.Name = "_buttons";
            this._buttons.RadioStyleBehavior = true;
            this._buttons.Ratio = 3D;
            this._buttons.SixButton = true;
            this._buttons.Size = new System.Drawing.Size(216, 150);
            this._buttons.TabIndex = 11;
            this._buttons.ThreeState = false;
            this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
            // 
            // KeypadLincDeviceChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this._buttons);
            this.Name = "KeypadLincDeviceChannels";
            this.Size = new System.Drawing.Size(219, 153);
            this.ResumeLayout(false);

        }
    }
}
