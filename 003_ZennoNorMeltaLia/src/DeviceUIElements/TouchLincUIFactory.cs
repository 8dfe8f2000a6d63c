/*
 * Supplies the TouchLinc device's UI parts through the DeviceUIFactory overrides: a channel view,
 * a PLM direct-control panel, a small properties panel and a USB adapter icon sized to the
 * request.
 */
using ZennoNor.MeltaLia.DeviceUIElements;
using System.Windows.Forms;
using ZennoNor.MeltaLia.Properties;
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class TouchLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new TouchLincDeviceChannels(); 
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new PLMDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // Returns null, so callers get no full properties control for this device and must
            // allow for that.
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new TouchLincPropertiesMini();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Steps down by threshold: 48 gives the 32x32 image, 20 gives the 16x16 one.
            if (size >= 64)
                return (Resources.usbadapter_64x64);
            else if (size >= 32)
                return ((Image)(Resources.usbadapter_32x32));
            else
            {
                Image image = (Resources.usbadapter_16x16);
                // Only the 16x16 image is tagged with its resource name.
                image.Tag = "usbadapter_16x16";
                return image;
            }
        }
    }
}
