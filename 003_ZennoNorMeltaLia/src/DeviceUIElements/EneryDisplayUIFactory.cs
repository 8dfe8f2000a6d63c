/*
 * Takes every UI control from GenericDeviceUIFactory and overrides only the icon, so GetDeviceIcon
 * is the only thing that differs from the generic device.
 */
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a Energy Display
    /// </summary>
    internal class EneryDisplayUIFactory : GenericDeviceUIFactory
    {

        /// <summary>
        /// Sizes above 48 return the 64-pixel image, 25 to 48 the 32-pixel one, and anything
        /// smaller the 16-pixel image tagged with its resource name.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.energydisplay_64x64;
            }
            if (size > 24)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.energydisplay_32x32;
            }
            Image img = Properties.Resources.energydisplay_16x16;
            img.Tag = "energydisplay_16x16";
            return img;
        }
    }
}
