/*
 * Maps three radio buttons to leak sensor channels 1 (dry), 2 (wet) and 4 (heartbeat), translating
 * between the checked button and a channel object in both directions; a click on any button raises
 * the base selection-changed notification.
 */
using ZennoNor.Gallalix;
using System;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class LeakSensorChannels : ZennoNor.MeltaLia.DeviceUIElements.DeviceChannels
    {
        public LeakSensorChannels()
        {
            InitializeComponent();
        }

        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel channel;
            channel = GetCurrentChannel();
            // Yields null rather than an empty array when no channel resolves.
            if (channel != null)
            {
                return new IGallalixChannel[]{ channel };
            }
            else
            {
                return null;
            }
        }


        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel channel = null;
            // Stays null unless a device reports more than two channels; with neither Dry nor Wet
            // checked, even when no button is checked, channel 4 is returned.
            if ((_device != null) && (_device.ChannelCount > 2))
            {
                if (rdoDry.Checked)
                    channel = _device.GetChannel(1);
                else if (rdoWet.Checked)
                    channel = _device.GetChannel(2);
                else
                    channel = _device.GetChannel(4);
            }
            return channel;
        }


        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // Any other ID leaves the buttons unchanged but still reaches the base.
            switch (channel.ChannelID)
            {
                case 1:
                    rdoDry.Checked = true;
                    break;
                case 2:
                    rdoWet.Checked = true;
                    break;
                case 4:
                    rdoHeartbeat.Checked = true;
                    break;
            }
            base.SetCurrentChannel(channel);
        }

        private void group_Click(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }
    }
}
