using System.Drawing;

using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Supplies the controls and icons for LampLincs, which use the generic channels control and
    /// have no properties control.
    /// </summary>
    internal class LampLincUIFactory : DeviceUIFactory
    {
        // This function creates an instance of a DeviceChannels control that's
        // built to handle LampLincs.
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels();
        }


        // This function creates an instance of a DeviceDirectControl control that's
        // built to handle LampLincs.
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new LampLincDirectControl();
        }

        
        // LampLincs don't have a DevicePropertiesControl.
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }


        // Get a handle on a LampLinc's Device Properties UI.
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new LampLincPropertiesMini();
        }

        /// <summary>
        /// This method returns a handle to an image that represents the LampLinc.
        /// It returns an image based on the requested size.
        /// </summary>
        /// <param name="size">The requested size of the image. This is expressed in pixels.</param>
        /// <returns>A handle to the correponding image if one exists.</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Requests above 48 pixels get 64x64 and 25 to 48 get 32x32; anything else gets 16x16,
            // so 20 yields the 16x16 plug-in icon.
            if (size > 48)
                return Resources.plug_in_64x64;
            else if (size > 24)
                return Resources.plug_in_32x32;
            else
            {
                Image image = Resources.plug_in_16x16;
                image.Tag = "plug_in_16x16";
                return image;
            }
        }

        /// <summary>
        /// This method returns a handle to an image that represents the LampLinc.
        /// It uses the subcat to determine the product code and returns an image
        /// based on the product code and requested size.
        /// </summary>
        /// <param name="size">The requested size of the image. This is expressed in pixels.</param>
        /// <param name="subcat">The Linc's subcategory ID.</param>
        /// <returns>A handle to the correponding image if one exists.</returns>
        public override Image GetDeviceIcon(byte size, byte subcat)
        {
            // Subcategories 0x0E, 0x22, 0x26 and 0x2A get the small plug-in icon set; 0, 0x06,
            // 0x07 and any unlisted subcategory fall back to the standard plug-in icon.
            switch (subcat)
            {
                // These cases produce the same result as default; they only list the models known
                // to use the standard icon.
                case 0:
                case 0x06:
                case 0x07:
                    {
                        return GetDeviceIcon(size);
                    }
                case 0x0E:
                case 0x22:
                case 0x26:
                case 0x2A:
                    {
                        // Uses the same size thresholds as GetDeviceIcon(byte): above 48, above
                        // 24, otherwise 16x16.
                        if (size > 48)
                        {
                            return Resources.plug_in_sm_64x64;
                        }
                        else if (size > 24)
                        {
                            return Resources.plug_in_sm_32x32;
                        }
                        else
                        {
                            // Tags the 16x16 image with its resource name, like the other 16x16
                            // icons; the larger images get no Tag.
                            Image image = Resources.plug_in_sm_16x16;
                            image.Tag = "plug_in_sm_16x16";
                            return image;
                        }
                    }
                default:
                    {
                        return GetDeviceIcon(size);
                    }
            }
        }
    }
}
