using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;


namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// The base ToggleLinc UI elements factory.
    /// </summary>
    internal class ToggleLincUIFactory : DeviceUIFactory
    {
        /// <summary>
        /// Gets the "Channels" UI for the device type.
        /// </summary>
        /// <returns></returns>
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(Properties.Resources.togglelinc_64x64);
        }

        /// <summary>
        /// Gets the "Direct Control" UI for the device type.
        /// </summary>
        /// <returns></returns>
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new ToggleLincDirectControl();
        }

        /// <summary>
        /// ToggleLincs don't have a properties control.
        /// </summary>
        /// <returns></returns>
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // Callers must accept null; this device's properties come from GetDevicePropertiesUI.
            return null;
        }

        /// <summary>
        /// Gets the "Properties" UI for the device type.
        /// </summary>
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new ToggleLincPropertiesMini();
        }

        /// <summary>
        /// Gets the device Icon for the device UI elements.
        /// </summary>
        /// <param name="size">A value from 16-64 representing the UI elements to retrieve.</param>
        /// <returns>Returns a device icon sized according to the size parameter.</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Size picks the icon: 49 and up gives 64 px, 25 to 48 gives 32 px, 24 and below gives
            // 16 px. For example, size 32 returns the 32-pixel image.
            if (size > 48)
            {
                return Properties.Resources.togglelinc_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.togglelinc_32x32;
            }
            else
            {
                Image tagged = Properties.Resources.togglelinc_16x16;
                // Only the 16-pixel image gets a Tag, set to its resource name.
                tagged.Tag = "togglelinc_16x16";
                return tagged;
            }
        }
    }
}
