/*
 * Supplies the leak sensor's UI pieces through the DeviceUIFactory overrides: a channels view and
 * the generic properties panel, null for direct control and the control UI, and an icon chosen by
 * requested pixel size.
 */
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class LeakSensorUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new LeakSensorChannels();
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

        public override Image GetDeviceIcon(byte size)
        {
            Image img;

            // Above 48 gives 64px, 25 to 48 gives 32px, and 24 or below (16, for example) gives
            // 16px.
            if (size > 48)
            {
                img = Resources.leak_64x64;
            }
            else if (size > 24)
            {
                img = Resources.leak_32x32;
            }
            else
            {
                img = Resources.leak_16x16;
                // Only the 16px image is tagged, with its resource name.
                img.Tag = "leak_16x16";
            }

            return img;
        }
    }
}
