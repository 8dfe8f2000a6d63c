/*
 * Picks one of three channels (motion, light, low battery) with radio buttons that map to channel
 * IDs 1, 2 and 3. Reading the selection turns the checked button into a channel. Setting a channel
 * checks the matching button. When a button becomes checked, it raises the selection-changed
 * notification.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using Telerik.WinControls.UI;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class MotionDetectorDeviceChannels : DeviceChannels
    {
        public MotionDetectorDeviceChannels()
        {
            InitializeComponent();
        }
        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
        }

        /// <summary>
        /// Returns a one-element array, or null rather than an empty array when no channel is
        /// available.
        /// </summary>
        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel channel = GetCurrentChannel();

            if (channel != null)
            {
                return new IGallalixChannel[] { channel };
            }
            return null;
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel channel = null;
            // Requires a device with at least three channels; otherwise the result is null.
            if (_device != null && _device.ChannelCount > 2 )
            {
                // Motion is the default, and light and then battery override it. With battery
                // checked, channel 3 is returned; with nothing checked, channel 1 is returned.
                channel = _device.GetChannel(1);
                if (this._rdoLight.Checked == true)
                    channel = _device.GetChannel(2);

                if (this._rdoBattery.Checked == true)
                    channel = _device.GetChannel(3);
            }
            return channel;
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // IDs other than 1 to 3 leave the buttons as they are but still reach the base.
            switch (channel.ChannelID)
            {
                case 1:
                    this._rdoMotion.Checked = true;
                    break;
                case 2:
                    this._rdoLight.Checked = true;
                    break;
                case 3:
                    this._rdoBattery.Checked = true;
                    break;
            }
            base.SetCurrentChannel(channel);
        }

        private void _rdoMotion_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked button fires, so a switch raises one notification even though
            // two buttons change state.
            if (_rdoMotion.Checked == true)
                FireSelectionChanged();
        }

        private void _rdoLight_CheckedChanged(object sender, EventArgs e)
        {
            if (_rdoLight.Checked == true)
                FireSelectionChanged();
        }

        private void _rdoBattery_CheckedChanged(object sender, EventArgs e)
        {
            if (_rdoBattery.Checked == true)
                FireSelectionChanged();
        }
    }
}
