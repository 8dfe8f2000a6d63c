/*
 * Lets the user pick one of a door sensor's four channels with radio buttons, mapping Open-Close,
 * Close, Battery Low and Heartbeat to channel IDs 1 to 4 in both directions. Device swaps go
 * through the base class, with this control moving its ChannelCountChanged subscription from the
 * old device to the new one.
 */
using System;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class DoorSensorChannels : DeviceChannels
    {
        private bool _changingDevice = false;

        public DoorSensorChannels()
        {
            this.InitializeComponent();
        }

        protected override void OnDeviceChanging()
        {
            // This runs before the base call, while _device still holds the outgoing device, so
            // the handler is removed from the right object.
            if (_device != null)
            {
                //remove handlers
                _device.ChannelCountChanged -= new EventHandler(device_ChannelCountChanged);
            }
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            // The base call comes first so that _device already refers to the new device when the
            // handler is attached.
            base.OnDevicechanged();

            if (_device != null)
            {
                //add handlers
                _device.ChannelCountChanged += new EventHandler(device_ChannelCountChanged);
            }
        }

        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel c = this.GetCurrentChannel();
            if (c != null)
            {
                return (new IGallalixChannel[] { c });
            }
            return (null);
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel ch = null;
            // A channel is resolved only when the device has more than one channel; otherwise this
            // returns null and GetSelectedChannels returns null too. Example: with Battery Low
            // checked, GetChannel(3) is returned.
            if ((_device != null) && (_device.ChannelCount > 1))
            {
                if (this.rdoTwoGroupClose.Checked)
                {
                    ch = _device.GetChannel(2);
                }
                else if (this.rdoBatteryLow.Checked)
                {
                    ch = _device.GetChannel(3);
                }
                else if (this.rdoHeartbeat.Checked)
                {
                    ch = _device.GetChannel(4);
                }
                else
                {
                    // Open-Close is also the fallback when no button is checked.
                    ch = _device.GetChannel(1);
                }
            }
            return (ch);
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // Channel must not be null; an ID outside 1 to 4 leaves the buttons as they are but is
            // still passed to the base.
            switch (channel.ChannelID)
            {
                case 1:
                    this.rdoSensor.Checked = true;
                    break;

                case 2:
                    this.rdoTwoGroupClose.Checked = true;
                    break;

                case 3:
                    this.rdoBatteryLow.Checked = true;
                    break;

                case 4:
                    this.rdoHeartbeat.Checked = true;
                    break;
            }
            base.SetCurrentChannel(channel);
        }
        
        private void group_CheckedChanged(object sender, EventArgs e)
        {
            // All four buttons share this handler, and switching buttons raises CheckedChanged on
            // both, so this fires twice per switch.
            this.FireSelectionChanged();
        }

        private void device_ChannelCountChanged(object sender, EventArgs e)
        {
            DoorSensor dev = (_device as DoorSensor);    
        }
    }
}
