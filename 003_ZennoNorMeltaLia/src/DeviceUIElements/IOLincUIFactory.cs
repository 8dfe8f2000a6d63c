/*
 * Supplies this device kind's UI pieces: a channels control built around the 64x64 plug-in image,
 * a mini control view and a mini properties view. The direct-control and full properties slots
 * return null. GetDeviceIcon picks one of three bitmap sizes from the requested size.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System.Drawing;
    using ZennoNor.Gallalix.Devices;

    class IOLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(MeltaLia.Properties.Resources.plug_in_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return new IOLincControlMini();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new IOLincPropertiesMini();
        }

        /// <summary>
        /// Sizes above 48 get 64x64, 25 to 48 get 32x32, and anything smaller gets 16x16, so a
        /// request of 48 yields the 32x32 image.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.iolinc_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.iolinc_32x32;
            }
            Image im = MeltaLia.Properties.Resources.iolinc_16x16;
            im.Tag = "iolinc_16x16";
            return im;
        }
    }
}
