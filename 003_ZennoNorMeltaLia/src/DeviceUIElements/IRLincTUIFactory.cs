/*
 * Keeps every control inherited from GenericDeviceUIFactory and only supplies this device's own
 * icon set, chosen by the requested size.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System.Drawing;
    using ZennoNor.Gallalix.Devices;

    class IRLincTUIFactory : GenericDeviceUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.irlinct_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.irlinct_32x32;
            }
            else
            {
                Image im =  MeltaLia.Properties.Resources.irlinct_16x16;
                im.Tag = "irlinct_16x16";
                return im;
            }
        }
    }
}
