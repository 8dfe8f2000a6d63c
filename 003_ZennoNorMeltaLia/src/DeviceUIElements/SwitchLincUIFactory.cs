/*
 * Supplies the UI parts for the switch device, and through subclasses for several plug variants
 * that reuse every part except the icon. The base class gives a generic channel control built
 * around the 64-pixel switch image, a direct control and a mini properties view, with no
 * properties control. Each icon method chooses by size in the same way (above 48, above 24, else
 * the smallest) and tags only the smallest with its resource name.
 */
using System.Drawing;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    class SwitchLincUIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            // The channel control gets the fixed switch image, not one chosen through
            // GetDeviceIcon, so the plug subclasses still show the switch picture here.
            return new GenericDeviceChannels(global::ZennoNor.MeltaLia.Properties.Resources.switchlinc_64x64);
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return new SwitchLincDirectControl();
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // Null means this device has no full properties control, and every subclass inherits
            // that.
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new SwitchLincPropertiesMini();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // For example, size 64 returns the 64-pixel image, 48 falls through to the 32-pixel
            // one, and 24 falls through to the 16-pixel one.
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.switchlinc_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.switchlinc_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.switchlinc_16x16;
                // The Tag holds the resource name, and the larger sizes are returned without a
                // tag.
                icon.Tag = "switchlinc_16x16";
                return icon;
            }
        }
    }
    /// <summary>
    /// Inherits the channels, direct control and properties parts from the switch factory and
    /// changes only the icon set.
    /// </summary>
    class AustraliaPlugUIFactory : SwitchLincUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_aus_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_aus_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.plug_aus_16x16;
                icon.Tag = "plug_aus_16x16";
                return icon;
            }
        }
    }
    /// <summary>
    /// Same as the other plug factories, using the plug_fr images.
    /// </summary>
    class FrancePlugUIFactory : SwitchLincUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_fr_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_fr_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.plug_fr_16x16;
                icon.Tag = "plug_fr_16x16";
                return icon;
            }
        }
    }
    /// <summary>
    /// Same as the other plug factories, using the plug_ger images.
    /// </summary>
    class GermanyPlugUIFactory : SwitchLincUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_ger_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_ger_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.plug_ger_16x16;
                icon.Tag = "plug_ger_16x16";
                return icon;
            }
        }
    }
    /// <summary>
    /// Same as the other plug factories, using the plug_in_sm images.
    /// </summary>
    class PlugUIFactory : SwitchLincUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_in_sm_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_in_sm_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.plug_in_sm_16x16;
                icon.Tag = "plug_in_sm_16x16";
                return icon;
            }
        }
    }
    /// <summary>
    /// Same as the other plug factories, using the plug_uk images.
    /// </summary>
    class UnitedKingdomPlugUIFactory : SwitchLincUIFactory
    {
        public override Image GetDeviceIcon(byte size)
        {
            if (size > 48)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_uk_64x64;
            else if (size > 24)
                return global::ZennoNor.MeltaLia.Properties.Resources.plug_uk_32x32;
            else
            {
                Image icon = global::ZennoNor.MeltaLia.Properties.Resources.plug_uk_16x16;
                icon.Tag = "plug_uk_16x16";
                return icon;
            }
        }
    }
}
