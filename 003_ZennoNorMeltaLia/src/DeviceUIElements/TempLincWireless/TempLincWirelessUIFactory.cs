/*
 * Supplies the wireless thermostat's UI pieces: a generic channels view showing its 64x64 image, a
 * dedicated control, and icons picked by requested size. No direct control or properties panel is
 * offered.
 */
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements.TempLincWireless
{
    public class TempLincWirelessUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(Properties.Resources.wirelessthermostat_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return new TempLincWirelessControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override System.Drawing.Image GetDeviceIcon(byte size)
        {
            // Sizes above 48 get the 64 image and 25 to 48 get the 32 image. Anything 24 or below,
            // such as 16, falls through to the 16 image.
            if(size > 48)
            {
                return Properties.Resources.wirelessthermostat_64x64;
            }
            if(size > 24)
            {
                return Properties.Resources.wirelessthermostat_32x32;
            }
            var image = Properties.Resources.wirelessthermostat_16x16;
            // Only the smallest icon is tagged with its resource name.
            image.Tag = "wirelessthermostat_16x16";
            return image;
        }

        public override System.Drawing.Image GetDeviceIcon(byte size, byte subcat)
        {
            // The subcategory is ignored, so every subcat gets the size-only icon.
            return GetDeviceIcon(size);
        }
    }
}
