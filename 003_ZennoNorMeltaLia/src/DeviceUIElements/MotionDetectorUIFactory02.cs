/*
 * Gives a motion detector its own channels control and a mini properties view. The direct-control,
 * control-UI and full properties slots all return null. Icons come in three sizes, chosen by the
 * requested size.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System.Drawing;
    using ZennoNor.Gallalix.Devices;

    class MotionDetectorUIFactory02 : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new MotionDetectorDeviceChannels();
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
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new MotionSensorPropertiesMini01();
        }

        /// <summary>
        /// A size of 64 returns the 64x64 image, 30 returns the 32x32 and 0 returns the 16x16,
        /// which alone is tagged with its resource name.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.motionsensor_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.motionsensor_32x32;
            }

            Image im = MeltaLia.Properties.Resources.motionsensor_16x16;
            im.Tag = "motionsensor_16x16";
            return im;
        }
    }
}
