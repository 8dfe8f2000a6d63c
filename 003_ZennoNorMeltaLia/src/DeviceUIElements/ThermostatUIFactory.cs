using System.Drawing;
using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    #region ThermostatUIFactory

    /// <summary>
    /// Factory for creating device controls for Thermostat device category
    /// </summary>
    internal class ThermostatUIFactory : DeviceUIFactory
    {
        #region Methods

        /// <summary>
        /// Returns an instance of <see cref="DeviceChannels"/> user control 
        /// which allow to edit link groups for the specified device
        /// </summary>
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new ThermostatLinkGroups();
        }

        /// <summary>
        /// Returns an instance of <see cref="DeviceDirectControl"/> user control 
        /// which allow to control the specified device
        /// </summary>
        public override DeviceDirectControl GetDeviceDirectControl()
        {
            // Thermostats offer no direct control, so callers must handle a null result.
            return null;
        }

        /// <summary>
        /// Returns an instance of <see cref="DeviceControlBase"/> user control 
        /// </summary>
        public override DeviceControlBase GetDeviceControlUI()
        {
            return new ThermostatControlMini();
        }

        /// <summary>
        /// Returns an instance of <see cref="DevicePropertiesControl"/> user control 
        /// which allow to view/modify properties of the specified device
        /// </summary>
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            // No properties control exists for this category; callers must handle null.
            return null;
        }

        /// <summary>
        /// Returns device image for the given size
        /// </summary>
        /// <param name="size">Image size (16, 32, or 48)</param>
        public override Image GetDeviceIcon(byte size)
        {
            // Sizes 49 and up get the 64x64 image, 25 to 48 the 32x32, and 24 or less the 16x16; a
            // requested 48 therefore returns the 32x32 image.
            if (size > 48) return Resources.tstatadapter_64x64;
            if (size > 24) return Resources.tstatadapter_32x32;

            // Only the 16x16 image gets a Tag naming its resource, so code reading Tag sees a
            // value only for the smallest size.
            Image image = Resources.tstatadapter_16x16;
            image.Tag = "tstatadapter_16x16";
            return image;
        }

        /// <summary>
        /// Returns device image for the given size
        /// </summary>
        /// <param name="size">Image size (16, 32, or 48)</param>
        /// <param name="subcat">Device model subcat</param>
        public override Image GetDeviceIcon(byte size, byte subcat)
        {
            // Subcats 9 and 14 use the thermostat images; subcat 3 and every other value fall back
            // to the adapter images.
            switch (subcat)
            {
                case 3:
                    return GetDeviceIcon(size);
                case 9:
                case 14:
                    if (size > 48) return Resources.thermostat_64x64;
                    if (size > 24) return Resources.thermostat_32x32;

                    // Follows the same size thresholds and 16x16 tagging rule as the adapter icon.
                    Image image = Resources.thermostat_16x16;
                    image.Tag = "thermostat_16x16";
                    return image;
                default:
                    return GetDeviceIcon(size);
            }
        }

        #endregion Methods
    }

    #endregion ThermostatUIFactory
}
