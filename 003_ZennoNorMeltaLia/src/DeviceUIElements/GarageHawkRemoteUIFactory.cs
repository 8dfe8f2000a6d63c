/*
 * Supplies the UI pieces for the remote: a channel view that reuses the generic plug-in image, a
 * mini control panel and an icon matched to the requested size. Direct control, properties control
 * and properties UI all return null, so callers must handle those controls being absent.
 */
using ZennoNor.Gallalix.Devices;
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a Garage Hawk Remote
    /// </summary>
    internal class GarageHawkRemoteUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl() 
        { 
            return new GenericDeviceChannels(ZennoNor.MeltaLia.Properties.Resources.plug_in_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        /// <summary>
        /// This is the only control panel this factory creates, and each call builds a new
        /// instance.
        /// </summary>
        public override DeviceControlBase GetDeviceControlUI()
        {
            return new GarageHawkRemoteControlMini();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return null;
        }

        /// <summary>
        /// A size of 30 fails the first test and passes the second, so it returns the 32-pixel
        /// image; sizes of 24 and below get the tagged 16-pixel one.
        /// </summary>
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.garagehawk_64x64;
            }
            if (size > 24)
            {
                return global::ZennoNor.MeltaLia.Properties.Resources.garagehawk_32x32;
            }
            Image img = Properties.Resources.garagehawk_16x16;
            img.Tag = "garagehawk_16x16";
            return img;
        }
    }
}
