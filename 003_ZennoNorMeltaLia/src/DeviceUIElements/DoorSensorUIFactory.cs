/*
 * Supplies the door sensor's UI pieces through the DeviceUIFactory overrides: a channels view and
 * a control panel, null for direct control and properties, and an icon chosen by requested pixel
 * size.
 */
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class DoorSensorUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new DoorSensorChannels();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return new DoorSensorControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override Image GetDeviceIcon(byte size)
        {
            Image img;

            // Sizes above 48 get the 64px icon, 25 to 48 the 32px one (48 gives 32px), and 24 or
            // below the 16px one.
            if (size > 48)
            {
                img = Resources.doorsensor_64x64;
            }
            else if (size > 24)
            {
                img = Resources.doorsensor_32x32;
            }
            else
            {
                img = Resources.doorsensor_16x16;
                // Only the 16px image is tagged, with its resource name.
                img.Tag = "doorsensor_16x16";
            }

            return img;
        }
    }
}
