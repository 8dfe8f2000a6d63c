/*
 * Gives access point devices their own icons; every control comes unchanged from
 * GenericDeviceUIFactory.
 */
using System.Drawing;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class AccessPointUIFactory : GenericDeviceUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            // Above 48 uses the 64x64 image, 25 to 48 the 32x32, and 24 or below the tagged 16x16.
            if (size > 48)
            {
                return Resources.accesspoint_64x64;
            }
            else if (size > 24)
            {
                return Resources.accesspoint_32x32;
            }

            Image icon = Resources.accesspoint_16x16;
            icon.Tag = "accesspoint_16x16";
            return icon;
        }
    }
}
