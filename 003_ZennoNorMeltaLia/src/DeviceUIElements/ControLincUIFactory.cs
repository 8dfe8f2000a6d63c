/*
 * Supplies the ControLinc-specific UI pieces: a channel button strip, a direct control of type
 * DeviceDirectControlNone, two property editors, and an icon at three sizes. GetDeviceControlUI
 * returns null, so no device control UI is given.
 */
using System.Drawing;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class ControLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new ControLincDeviceChannels();
        }
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new DeviceDirectControlNone();
        }
        public override DeviceControlBase GetDeviceControlUI()
        {
            return null;
        }
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return new ControlLincProperties();
        }
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new ControLincPropertiesMini();
        }

        /// <summary>
        /// Size above 48 gives the 64px image, 25 to 48 gives 32px, and 24 or less gives 16px; for
        /// example, size 32 returns the 32x32 image. Only the 16px image gets a Tag naming it.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return Properties.Resources.controlinc_64x64;
            else if (size > 24)
                return Properties.Resources.controlinc_32x32;

            Image icon = Properties.Resources.controlinc_16x16;
            icon.Tag = "controlinc_16x16";
            return icon;
        }
    }
}
