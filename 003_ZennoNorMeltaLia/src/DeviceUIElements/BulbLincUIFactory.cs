/*
 * Builds the BulbLinc UI: a channels control with no image, the BulbLinc properties panel, the
 * inherited DirectControlUI, and bulb icons.
 */
using System.Drawing;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class BulbLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(null);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            // Null here and in the next method means this device offers no direct control or
            // properties control.
            return null;
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new BulbLincProperties();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Same size bands as the other factories: over 48 gives 64x64, 25 to 48 gives 32x32,
            // else 16x16.
            if (size > 48)
            {
                return Resources.bulb_64x64;
            }
            else if (size > 24)
            {
                return Resources.bulb_32x32;
            }

            Image icon = Resources.bulb_16x16;
            icon.Tag = "bulb_16x16";
            return icon;
        }
    }
}
