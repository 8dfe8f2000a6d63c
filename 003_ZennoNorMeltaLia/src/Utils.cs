using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Helpers the device controls share.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// True for the modems that plug into a USB port: the subcategories PLMUIFactory gives the
        /// USB adapter icon.
        /// </summary>
        public static bool IsUsbDongle(IGallalixDevice device)
        {
            switch ((byte)device.DeviceInfo.SubCategory)
            {
                case 31:
                case 32:
                case 33:
                case 35:
                case 36:
                    return true;
            }
            return false;
        }
    }
}
