using System.Drawing;
using System.Windows.Forms;
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// UI device factory. Supplies all UI components of specific device.
    /// </summary>
    class PLMUIFactory : DeviceUIFactory
    {
        /// <summary>
        /// Return device channels user control
        /// </summary>
        /// <returns>Device channel user control</returns>
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new PLMDeviceChannels();
        }

        /// <summary>
        /// Return device direct control user control
        /// </summary>
        /// <returns>Device direct control user control</returns>
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new PLMDirectControl();
        }

        /// <summary>
        /// Get device specific Control (mini) UI element
        /// </summary>
        /// <returns>Device status user control</returns>
        public override DeviceControlBase GetDeviceControlUI()
        {
            // A new mini control is built on every call, so the caller owns each returned
            // instance.
            return new PlmControlMini();
        }

        /// <summary>
        /// Get device specific Properties UI element
        /// </summary>
        /// <returns>Device status user control</returns>
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // This device kind has no properties panel, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Return device icon
        /// </summary>
        /// <param name="size">Icon size required</param>
        /// <returns>Device icon</returns>
        public override Image GetDeviceIcon(byte size)
        {
            // Size buckets: above 48 gets the 64x64 image, 25 to 48 gets 32x32, and 24 or less
            // (including 0) gets 16x16. For example, a request for 40 returns the 32x32 icon.
            if (size > 48)
            {
                return Properties.Resources.plug_in_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.plug_in_32x32;
            }
            else
            {
                // Only the 16x16 image gets a Tag carrying its resource name; the larger sizes
                // come back with whatever Tag the resource already has.
                Image img = Properties.Resources.plug_in_16x16;
                img.Tag = "plug_in_16x16";
                return img;
            }
        }

        /// <summary>
        /// Return device icon based ib device subcategory
        /// </summary>
        /// <param name="size">Icon size required</param>
        /// <param name="subcat">Device subcategory</param>
        /// <returns>Device icon</returns>
        public override Image GetDeviceIcon(byte size, byte subcat)
        {
            // Unlisted subcategories fall through the default label to the generic plug-in icon,
            // so a new subcategory never throws and never returns null here.
            switch (subcat)
            {
                default:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 11:
                case 19:
                case 20:
                    return GetDeviceIcon(size);

                // These subcategories share one icon set and use the same size thresholds as the
                // generic icon.
                case 17:
                case 21:
                case 25:
                case 26:
                case 34:
                    if (size > 48)
                    {
                        return Properties.Resources.pluginnp_64x64;
                    }
                    else if (size > 24)
                    {
                        return Properties.Resources.pluginnp_32x32;
                    }
                    else
                    {
                        Image img = Properties.Resources.pluginnp_16x16;
                        img.Tag = "pluginnp_16x16";
                        return img;
                    }

                // USB adapter subcategories, with the same 48/24 size cut-offs.
                case 31:
                case 32:
                case 33:
                case 35:
                case 36:
                    if (size > 48)
                    {
                        return Properties.Resources.usbadapter_64x64;
                    }
                    else if (size > 24)
                    {
                        return Properties.Resources.usbadapter_32x32;
                    }
                    else
                    {
                        Image img = Properties.Resources.usbadapter_16x16;
                        img.Tag = "usbadapter_16x16";
                        return img;
                    }

                // Hub subcategories, with the same 48/24 size cut-offs.
                case 43:
                case 46:
                case 47:
                    if (size > 48)
                    {
                        return Properties.Resources.hub_64x64;
                    }
                    else if (size > 24)
                    {
                        return Properties.Resources.hub_32x32;
                    }
                    else
                    {
                        Image img = Properties.Resources.hub_16x16;
                        img.Tag = "hub_16x16";
                        return img;
                    }
            }
        }
    }
}
