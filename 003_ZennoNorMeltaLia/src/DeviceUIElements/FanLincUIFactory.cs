/*
 * Hands the FanLinc device's UI parts to the DeviceUIFactory contract. It builds link-group,
 * compact control and compact properties panels, and returns null for direct control and the full
 * properties control.
 */
using System.Drawing;
using ZennoNor.MeltaLia.Properties;
using ZennoNor.MeltaLia.DeviceUIElements;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class FanLincUIFactory : DeviceUIFactory
	{

		public override DeviceChannels GetDeviceChannelsControl()
		{
			return new FanLincLinkGroups();
		}

		public override DeviceDirectControl GetDeviceDirectControl()
		{
			return null;
		}

		public override DeviceControlBase GetDeviceControlUI()
		{
			return new FanLincControlMini();
		}

		public override DevicePropertiesBase GetDevicePropertiesUI()
		{
			return new FanLincPropertiesMini();
		}

		public override DevicePropertiesControl GetDevicePropertiesControl()
		{
			return null;
		}

		/// <summary>
		/// Sizes above 48 get the 64px icon and sizes 25–48 get the 32px icon. Any smaller size,
		/// such as 16, gets the 16px image tagged with its resource name.
		/// </summary>
		public override Image GetDeviceIcon(byte size)
		{
			if (size > 48) 
				return Resources.fanlinc_64x64;
			else if (size > 24) 
				return Resources.fanlinc_32x32;
            
            Image i = Resources.fanlinc_16x16;
            i.Tag = "fanlinc_16x16";
			return i;
		}
	}
}
