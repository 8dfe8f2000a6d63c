/*
 * Builds this device kind's UI set from generic parts: a channels control around the 64x64
 * pluginnp image, a mini control view and generic properties, with no direct control. The same
 * pluginnp image family also serves as the device icon.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System.Drawing;
    using ZennoNor.Gallalix.Devices;

    class MorningLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(MeltaLia.Properties.Resources.pluginnp_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return new MorningLincControlMini();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return new GenericDeviceProperties();
        }

        /// <summary>
        /// Only sizes of 24 and under reach the tagging step, so only the 16x16 image carries a
        /// Tag.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.pluginnp_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.pluginnp_32x32;
            }
            Image im = MeltaLia.Properties.Resources.pluginnp_16x16;
            im.Tag = "pluginnp_16x16";
            return im;
        }
    }
}
