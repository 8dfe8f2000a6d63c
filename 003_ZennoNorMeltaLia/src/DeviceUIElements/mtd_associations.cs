/*
 * Supplies the user interface pieces for three kinds of device. Each factory overrides
 * DeviceUIFactory methods to return its own channel, direct-control and properties controls, and
 * to pick an icon by requested pixel size. A new control is constructed on each call, or null is
 * returned where the device has no such control. All icon methods use the same size bands, and
 * only the 16 pixel image gets a Tag string naming its resource.
 */
using System.Windows.Forms;
using System.Management;
using log4net;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class InlineLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new InlineLincLinkGroup();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new InLineLincDirectControl();
        }

        /// <summary>
        /// Returns null, so this device offers no full properties control; its compact properties
        /// UI comes from GetDevicePropertiesUI instead.
        /// </summary>
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new InlineLincPropertiesMini();
        }

        /// <summary>
        /// Maps size into three bands: above 48 gives the 64 pixel image, 25 to 48 the 32 pixel
        /// image, and 24 or less (including 0) the 16 pixel image. For example, size 32 returns
        /// inlinelinc_32x32.
        /// </summary>
        public override System.Drawing.Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return Properties.Resources.inlinelinc_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.inlinelinc_32x32;
            }
            else
            {
                System.Drawing.Image img = Properties.Resources.inlinelinc_16x16;
                // Only the smallest image is tagged, with a string that matches its resource name.
                img.Tag = "inlinelinc_16x16";
                return img;
            }
        }

        public override System.Drawing.Image GetDeviceIcon(byte size, byte subcat)
        {
            // Subcategories 31, 43 and 50 get the alternate inlinelincdb icons with the same size
            // bands. Any other value, such as 1, falls through to the one-argument overload and so
            // to the standard icon.
            switch (subcat)
            {
                case 31:
                case 43:
                case 50:
                    if (size > 48)
                    {
                        return Properties.Resources.inlinelincdb_64x64;
                    }
                    else if (size > 24)
                    {
                        return Properties.Resources.inlinelincdb_32x32;
                    }
                    else
                    {
                        System.Drawing.Image img = Properties.Resources.inlinelincdb_16x16;
                        img.Tag = "inlinelincdb_16x16";
                        return img;
                    }
                default:
                    return GetDeviceIcon(size);
            }
        }
    }

    internal class MotionDetectorUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new MotionDetectorDeviceChannels();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            // The placeholder control is built with the 64 pixel motion sensor image rather than a
            // device-specific direct control.
            return new DeviceDirectControlNone(Properties.Resources.motionsensor_64x64);
        }

        /// <summary>
        /// Returns null, so this factory supplies no control UI for this device.
        /// </summary>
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
            return new MotionSensorPropertiesMini01();
        }

        public override System.Drawing.Image GetDeviceIcon(byte size)
        {
            // Same bands as above: 49 and up, 25 to 48, and 24 or less.
            if (size > 48)
            {
                return Properties.Resources.motionsensor_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.motionsensor_32x32;
            }
            else
            {
                System.Drawing.Image img = Properties.Resources.motionsensor_16x16;
                img.Tag = "motionsensor_16x16";
                return img;
            }
        }
    }

    internal class SocketLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            // Uses the shared generic channel control, given the 64 pixel socket image.
            return new GenericDeviceChannels(Properties.Resources.socketlinc_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new SocketLincDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override System.Drawing.Image GetDeviceIcon(byte size)
        {
            if (size > 48)
            {
                return Properties.Resources.socketlinc_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.socketlinc_32x32;
            }
            else
            {
                // As with the other factories, only this 16 pixel image carries a Tag.
                System.Drawing.Image img = Properties.Resources.socketlinc_16x16;
                img.Tag = "socketlinc_16x16";
                return img;
            }
        }
    }
}
