/*
 * Default factory: Insteon icons and the generic channels, direct control and properties controls,
 * from which AccessPointUIFactory derives.
 */
using System.Drawing;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class GenericDeviceUIFactory : DeviceUIFactory
    {
        public GenericDeviceUIFactory()
            : base()
        {
        }

        public override DeviceChannels GetDeviceChannelsControl()
        {
            // Both the channels and direct control panels are given the 64x64 Insteon image.
            return new GenericDeviceChannels(Resources.Insteon_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new GenericDeviceDirectControl(Resources.Insteon_64x64);
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            // Returns the same type as the base DeviceUIFactory default.
            return new DirectControlUI();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return new GenericDeviceProperties();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Over 48 gives 64x64, 25 to 48 gives 32x32, and 24 or less gives the 16x16 image with
            // its Tag set to its name.
            if (size > 48)
            {
                return Resources.Insteon_64x64;
            }
            else if (size > 24)
            {
                return Resources.Insteon_32x32;
            }

            Image icon = Resources.Insteon_16x16;
            icon.Tag = "Insteon_16x16";
            return icon;
        }
    }
}
