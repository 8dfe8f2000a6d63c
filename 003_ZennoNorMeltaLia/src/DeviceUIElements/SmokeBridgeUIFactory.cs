/*
 * Supplies the UI parts for the smoke-bridge device: a seven-choice channel picker, generic
 * properties, a mini properties view and a smoke-detector icon. Direct control and control UI are
 * null.
 */
using System.Drawing;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class SmokeBridgeUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new SmokeBridgeChannels();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return null;
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return new GenericDeviceProperties();
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new SmokeBridgePropertiesMini();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Sizes above 48 get the 64-pixel image, 25 to 48 get the 32-pixel image, and anything
            // up to 24 gets the 16-pixel image. For example, size 32 returns the 32-pixel icon.
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.smokedetector_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.smokedetector_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.smokedetector_16x16;
                // Only the smallest icon has its resource name set as its Tag.
                icon.Tag = "smokedetector_16x16";
                return icon;
            }
        }
    }
}
