/*
 * Maps this device kind to PLM-style channels and properties controls plus a generic direct
 * control. The control UI slot returns null, and GetDevicePropertiesUI is not overridden here.
 * GetDeviceIcon turns a requested size into one of three bitmaps.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System.Drawing;
    using ZennoNor.Gallalix.Devices;

    class IRLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new PLMDeviceChannels();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new GenericDeviceDirectControl();
        }


        public override DeviceControlBase  GetDeviceControlUI()
        {
            return null;
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return new PLMProperties();
        }

        /// <summary>
        /// Sizes 49 and up give 64x64 and 25 to 48 give 32x32. Anything smaller gives 16x16, with
        /// its Tag set to the resource name.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.irlincr_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.irlincr_32x32;
            }
            else
            {
                Image im = MeltaLia.Properties.Resources.irlincr_16x16;
                im.Tag = "irlincr_16x16";
                return im;
            }
        }
    }
}
