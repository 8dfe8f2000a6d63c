/*
 * Shows seven radio buttons and maps the position of the checked one to a device channel numbered
 * one higher, in both directions. A click raises the selection-changed notification, and a lookup
 * returns a channel only when a device with more than six channels is set.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SmokeBridgeChannels : DeviceChannels
    {
        private RadioButton[] groups;

        public SmokeBridgeChannels()
        {
            InitializeComponent();
            // Order matters because index i maps to channel i + 1, so rdoSmoke is channel 1 and
            // rdoMalfunction is channel 7.
            groups = new RadioButton[] { rdoSmoke, rdoCO, rdoTest, rdoUnknown, rdoAllClear, rdoLowBattery, rdoMalfunction };

        }

        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel channel = GetCurrentChannel();
            if (null != channel)
                return new IGallalixChannel[] { channel };
            return null;
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel channel = null;
            // With no device, or six or fewer channels, nothing is looked up and null is returned.
            if (null != _device && _device.ChannelCount > 6)
            {
                for (int i = 0; i < groups.Length; i++)
                {
                    if (groups[i].Checked)
                    {
                        channel = _device.GetChannel(i + 1);
                        break;
                    }
                }
            }
            return channel;
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            if (null != channel)
            {
                int id = channel.ChannelID - 1;
                // IDs outside 1 to 7 leave the buttons as they are but still reach the base call.
                if (id >= 0 && id < 7)
                    groups[id].Checked = true;
            }

            base.SetCurrentChannel(channel);
        }

        void OnGroupClick(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }
    }
}
