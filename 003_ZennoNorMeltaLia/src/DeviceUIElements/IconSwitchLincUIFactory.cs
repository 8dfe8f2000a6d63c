/*
 * Keeps all SwitchLinc UI behaviour from the base factory and only replaces the device icon,
 * picking one of three bundled bitmaps by requested pixel size.
 */
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    // It is just a SwitchLinc but with an icon image
    class IconSwitchLincUIFactory : SwitchLincUIFactory 
    {
        public override Image GetDeviceIcon(byte size)
        {
            // Sizes 49–255 get 64x64, 25–48 get 32x32, 0–24 get 16x16.
            if (size > 48)
            {
                return ZennoNor.MeltaLia.Properties.Resources.icon_64x64;
            }
            else if (size > 24)
            {
                return ZennoNor.MeltaLia.Properties.Resources.icon_32x32;
            }
            else
            {
                Image retVal = ZennoNor.MeltaLia.Properties.Resources.icon_16x16;
                // Only the smallest image is tagged with its resource name.
                retVal.Tag = "icon_16x16";
                return retVal;
            }
        }
    }
}
