/*
 * Supplies the interface pieces for the appliance device: a generic channel view with the plug
 * image, the direct-control page, the compact properties page and icons in three sizes. It offers
 * no full properties control and returns null for it.
 */
using System.Drawing;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.Gallalix;


namespace ZennoNor.MeltaLia.DeviceUIElements {
    class ApplicanceLincUIFactory : DeviceUIFactory {
        public override DeviceChannels GetDeviceChannelsControl() {
            return new GenericDeviceChannels(Properties.Resources.plug_in_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl() {
            return new ApplicanceLincDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl() {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI() {
            return new ApplianceLincPropertiesMini();
        }

        /// <summary>
        /// Sizes above 48 get the 64-pixel image, 25 to 48 get the 32-pixel image, and anything
        /// smaller gets the 16-pixel image. For example, size 32 gives the 32x32 image.
        /// </summary>
        public override Image GetDeviceIcon(byte size) {
            if (size > 48) {
                return Properties.Resources.plug_in_64x64;
            }
            if (size > 24) {
                return Properties.Resources.plug_in_32x32;
            }

            var image = Properties.Resources.plug_in_16x16;
            image.Tag = "plug_in_16x16"; // add the file name as a tag for future reference

            return image;
        }
    }
}
