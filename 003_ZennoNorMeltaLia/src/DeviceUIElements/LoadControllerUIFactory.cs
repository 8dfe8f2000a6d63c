/*
 * Supplies a load controller's link-group and direct-control views, a mini properties view and
 * sized icons. The full properties control returns null, and GetDeviceControlUI is not overridden,
 * so it is inherited from DeviceUIFactory.
 */
using System.Drawing;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class LoadControllerUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new LoadControllerLinkGroups();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new LoadControllerDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new LoadControllerPropertiesMini();
        }

        /// <summary>
        /// A request of 32 exceeds 24 but not 48, so it gets the 32x32 image. A request of 24 or
        /// below falls through to the tagged 16x16 image.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return MeltaLia.Properties.Resources.controller240v_64x64;
            }
            else if (size > 24)
            {
                return MeltaLia.Properties.Resources.controller240v_32x32;
            }
            Image im = MeltaLia.Properties.Resources.controller240v_16x16;
            im.Tag = "controller240v_16x16";
            return im;
        }
    }
}
