/*
 * Gives the unit the same plug-in channel view and the same images as the remote factory. Unlike
 * the remote, it returns null for every control and properties request, so the unit has no control
 * panel or properties page.
 */
using ZennoNor.Gallalix.Devices;
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a Garage Hawk
    /// </summary>
    internal class GarageHawkUnitUIFactory : DeviceUIFactory
    {
        /// <summary>
        /// Each call builds a new channel view and passes it the 64-pixel plug-in image rather than
        /// an image specific to the unit.
        /// </summary>
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(ZennoNor.MeltaLia.Properties.Resources.plug_in_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DeviceControlBase GetDeviceControlUI()
        {
            return null;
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
        /// Sizes above 48 give 64 pixels and 25 to 48 give 32; sizes 0 to 24 give the 16-pixel
        /// image, which is the only one given a Tag.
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
