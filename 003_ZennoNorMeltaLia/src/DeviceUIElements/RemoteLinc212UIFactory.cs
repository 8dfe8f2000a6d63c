using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// The RL212 layout of a RemoteLinc 2: its own button column, the RemoteLinc icon, and the
    /// same properties panel as the 248 layout.
    /// </summary>
    public class RemoteLinc212UIFactory : RemoteLinc248UIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new RemoteLinc212DeviceChannels();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Same size bands as the other factories; only the 16x16 image is tagged.
            if (size > 48)
            {
                return Properties.Resources.remotelinc_64x64;
            }
            if (size > 24)
            {
                return Properties.Resources.remotelinc_32x32;
            }
            Image img = Properties.Resources.remotelinc_16x16;
            img.Tag = "remotelinc_16x16";
            return img;
        }
    }
}
