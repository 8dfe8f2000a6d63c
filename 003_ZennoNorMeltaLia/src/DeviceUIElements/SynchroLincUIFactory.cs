/*
 * Supplies the SynchroLinc's UI pieces: the group selector as its channels control, a direct
 * control and the mini properties panel. It returns null for the control UI and the properties
 * control. GetDeviceIcon picks a plug icon by requested size.
 */
using System.Drawing;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class SynchroLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new SynchroLincGroupSelector();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new SynchroLincDirectControl();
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
            return new SynchroLincPropertiesMini();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Sizes above 48 get the 64-pixel image, 25 to 48 the 32-pixel one, and 24 or below
            // the 16-pixel one; for example, 32 gives 32x32 and 49 gives 64x64.
            if (size > 48)
                return Resources.pluginnp_64x64;
            else
                if (size > 24)
                    return Resources.pluginnp_32x32;
                else
                {
                    Image image = Resources.pluginnp_16x16;
                    // Only the 16-pixel image gets a Tag, set to its resource name.
                    image.Tag = "pluginnp_16x16";                               
                    return image;
                }
                        
        }
    }
}
