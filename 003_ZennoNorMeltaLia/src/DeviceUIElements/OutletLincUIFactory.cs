using System.Drawing;

using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Supplies the controls and icons for OutletLincs; the channels control is the generic one
    /// given the 64x64 outlet image, and there is no properties control.
    /// </summary>
    internal class OutletLincUIFactory : DeviceUIFactory
    {
        // This function creates an instance of a DeviceChannels control that's
        // built to handle OutletLincs.
        public override DeviceChannels GetDeviceChannelsControl()
        {
            // The generic channels control receives the large outlet image here, whereas the
            // LampLinc factory creates it without an image.
            return new GenericDeviceChannels(Resources.outletlinc_64x64);
        }


        // This function creates an instance of a DeviceDirectControl control that's
        // built to handle OutletLincs.
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new OutletLincDirectControl();
        }

        
        // OutletLincs don't have a DevicePropertiesControl.
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }


        // Get a handle on an OutletLinc's Device Properties UI.
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new OutletLincPropertiesMini();
        }

        /// <summary>
        /// This method returns a handle to an image that represents the OutletLinc.
        /// It returns an image based on the requested size.
        /// </summary>
        /// <param name="size">The requested size of the image. This is expressed in pixels.</param>
        /// <returns>A handle to the correponding image if one exists.</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Above 48 pixels gives 64x64 and 25 to 48 gives 32x32; 24 or less, including 0, gives
            // 16x16, so 48 itself returns 32x32.
            if (size > 48)
                return Resources.outletlinc_64x64;
            else if (size > 24)
                return Resources.outletlinc_32x32;
            else
            {
                // Only this 16x16 image gets a Tag holding its resource name.
                Image image = Resources.outletlinc_16x16;
                image.Tag = "outletlinc_16x16";
                return image;
            }
        }
    }
}
