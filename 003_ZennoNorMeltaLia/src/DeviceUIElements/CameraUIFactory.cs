/*
 * Supplies a camera device's properties panel and icon. The icon is picked from three embedded
 * sizes by the requested pixel size, and only the smallest image gets a tag naming its resource.
 */
using System.Windows.Forms;
using DrawingImage = System.Drawing.Image;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class CameraUIFactory : GenericDeviceUIFactory
    {
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new CameraProperties();
        }
        public override DrawingImage GetDeviceIcon(byte size)
        {
            // Sizes 49 and up get the 64 px image, 25 to 48 the 32 px one, and 24 or less
            // (including 0) the 16 px one; e.g. 32 returns camera_32x32.
            if (size > 48)
            {
                return ZennoNor.MeltaLia.Properties.Resources.camera_64x64;
            }
            if (size > 24)
            {
                return ZennoNor.MeltaLia.Properties.Resources.camera_32x32;
            }
            var res = ZennoNor.MeltaLia.Properties.Resources.camera_16x16;
            res.Tag = "camera_16x16";
            return res;
        }
    }
}
