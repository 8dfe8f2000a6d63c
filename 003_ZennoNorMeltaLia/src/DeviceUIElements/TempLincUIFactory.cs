/*
 * Supplies the UI parts for this device group: a generic channels view showing the 64-pixel
 * thermostat image, a dedicated control, and size-dependent icons, with no direct-control or
 * properties control.
 */
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// UI Factory class of TempLinc group.
	/// </summary>
	public class TempLincUIFactory : DeviceUIFactory
	{
		#region Methodes

		public override DeviceChannels GetDeviceChannelsControl()
		{
			return new GenericDeviceChannels( ZennoNor.MeltaLia.Properties.Resources.thermostat_64x641 );
		}

		public override DeviceDirectControl GetDeviceDirectControl()
		{
			return null;
		}

		public override DeviceControlBase GetDeviceControlUI()
		{
			return new TempLincControl();
		}

		public override DevicePropertiesControl GetDevicePropertiesControl()
		{
			return null;
		}

		public override Image GetDeviceIcon( byte size )
		{
			// Requested sizes of 49 and up get the 64-pixel image, 25 to 48 get the 32-pixel one,
			// and 24 or less get the 16-pixel one.
			if ( size > 48 )
			{
				return ZennoNor.MeltaLia.Properties.Resources.thermostat_64x641;
			}
			else if ( size > 24 )
			{
				return ZennoNor.MeltaLia.Properties.Resources.thermostat_32x321;
			}
			else
			{
				var icon = ZennoNor.MeltaLia.Properties.Resources.thermostat_16x161;
				icon.Tag = "thermostat_16x161"; // resource name
				return icon;
			}
		}

		public override Image GetDeviceIcon( byte size, byte subcat )
		{
			// The subcategory is ignored, so all subcategories share these icons.
			return GetDeviceIcon( size );
		}

		#endregion
	}
}
