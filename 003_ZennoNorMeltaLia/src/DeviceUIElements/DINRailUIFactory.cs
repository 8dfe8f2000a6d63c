/*
 * Supplies the UI pieces for the DIN rail device type: a channel view built around the 64-pixel
 * rail image, a properties page and an icon matched to the requested size. Direct control and
 * properties control both come back null, so callers must cope with those being absent.
 */
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a DIN Rail cotnroller
    /// </summary>
    public class DINRailUIFactory : DeviceUIFactory
    {

        public override DeviceChannels GetDeviceChannelsControl() 
        { 
            return new GenericDeviceChannels(MeltaLia.Properties.Resources.dinrail_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new DINRailProperties();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        /// <summary>
        /// Picks the image by threshold: sizes above 48 get the 64-pixel image, 25 through 48 the
        /// 32-pixel one, and 0 through 24 the 16-pixel one, so a request for 48 yields 32x32.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.dinrail_64x64;
            }
            if (size > 24)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.dinrail_32x32;
            }
            Image img = Properties.Resources.dinrail_16x16;
            // Only the smallest image gets a Tag naming its resource; the larger ones are returned
            // untagged.
            img.Tag = "dinrail_16x16";
            return img;
        }
    }
}
