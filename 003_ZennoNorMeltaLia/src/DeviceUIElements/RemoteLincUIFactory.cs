using System.Drawing;
using System.Windows.Forms;
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// UI device factory. Supplies all UI components of specific device.
    /// </summary>
    class RemoteLincUIFactory : DeviceUIFactory
    {
        /// <summary>
        /// Return device channels user control
        /// </summary>
        /// <returns>Device channel user control</returns>
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new RemoteLincDeviceChannels();
        }

        /// <summary>
        /// Return device direct control user control
        /// </summary>
        /// <returns>Device direct control user control</returns>
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            // This device kind has no direct control panel; the placeholder shows the 64x64 remote
            // image no matter what size it is displayed at.
            return new DeviceDirectControlNone((Image)Properties.Resources.remotelinc_64x64);
        }

        /// <summary>
        /// Get device specific Control (mini) UI element
        /// </summary>
        /// <returns>Device status user control</returns>
        public override DeviceControlBase GetDeviceControlUI()
        {
            // This device kind has no mini control UI, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Get device specific Properties UI element
        /// </summary>
        /// <returns>Device status user control</returns>
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // The full properties panel is null; the properties UI for this device comes from
            // GetDevicePropertiesUI instead.
            return null;
        }
        /// <summary>
        /// Get device specific Properties (mini) UI element
        /// </summary>
        /// <returns>Device status user control</returns>
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new RemoteLincPropertiesMini();
        }


        /// <summary>
        /// Return device icon
        /// </summary>
        /// <param name="size">Icon size required</param>
        /// <returns>Device icon</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Same size buckets as the other factory: above 48 gets 64x64, 25 to 48 gets 32x32,
            // and anything else gets 16x16.
            if (size > 48)
            {
                return Properties.Resources.remotelinc_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.remotelinc_32x32;
            }
            else
            {
                // Only the 16x16 image is tagged with its resource name.
                Image img = Properties.Resources.remotelinc_16x16;
                img.Tag = "remotelinc_16x16";
                return img;
            }
        }
    }
}
