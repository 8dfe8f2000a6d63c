using System.Drawing;

using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Supplies the controls and icons for 6-button KeypadLincs; the channels and direct controls
    /// are keypad-specific, and there is no properties control.
    /// </summary>
    internal class KeypadLincUIFactory : DeviceUIFactory
    {
        // This function creates an instance of a DeviceChannels control that's
        // built to handle 6-button KeypadLincs.
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new KeypadLincDeviceChannels();
        }


        // This function creates an instance of a DeviceDirectControl control that's
        // built to handle 6-button KeypadLincs.
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new KeypadLincDirectControl();
        }

        
        // KeypadLincs don't have a DevicePropertiesControl.
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // Callers receive null here, so they must check for it before adding the control.
            return null;
        }


        // Get a handle on a 6-button KeypadLinc's Device Properties UI.
        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new KeypadLincPropertiesMini();
        }

        /// <summary>
        /// This method returns a handle to an image that represents the KeypadLinc (6-button)
        /// device. It returns an image based on the requested size.
        /// </summary>
        /// <param name="size">The requested size of the image. This is expressed in pixels.</param>
        /// <returns>A handle to the correponding image if one exists.</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Sizes above 48 get the 64x64 icon, 25 to 48 the 32x32 icon, and 24 or less
            // (including 0) the 16x16 icon, so a request of 40 returns 32x32.
            if (size > 48)
                return Resources.keypadlinc6_64x64;
            else if (size > 24)
                return Resources.keypadlinc6_32x32;
            else
            {
                // Only the smallest icon gets a Tag naming its resource; the larger sizes come
                // back untagged.
                Image image = Resources.keypadlinc6_16x16;
                image.Tag = "keypadlinc6_16x16";
                return image;
            }
        }
    }
}
