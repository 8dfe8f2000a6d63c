/*
 * Supplies the TimerLinc device's UI parts: a generic channels control with the 64x64 icon, a
 * TimerLinc direct control, no properties control, and an icon chosen by size.
 */
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class TimerLincUIFactory : DeviceUIFactory
    {
        public override ZennoNor.MeltaLia.DeviceUIElements.DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels( Resources.timerlinc_64x64 );
        }

        public override ZennoNor.MeltaLia.DeviceUIElements.DeviceDirectControl GetDeviceDirectControl()
        {
            return new TimerLincDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override System.Drawing.Image GetDeviceIcon(byte size)
        {
            // Sizes above 48 get the 64x64 image, sizes 25 to 48 get the 32x32 image, and 24 or
            // less get the 16x16 image; only the 16x16 image is tagged with its resource name.
            if (size > 48)
                return Resources.timerlinc_64x64;
            if (size > 24)
                return Resources.timerlinc_32x32;

            System.Drawing.Image ret = Resources.timerlinc_16x16;
            ret.Tag = "timerlinc_16x16";
            return ret;
        }
    }
}
