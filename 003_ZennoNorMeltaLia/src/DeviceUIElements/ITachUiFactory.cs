/*
 * Gives the generic device UI an iTach properties panel and an icon sized to the request.
 */
using System.Drawing;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.MeltaLia.Properties;
using ZennoNor.Logging;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	class ITachUIFactory : GenericDeviceUIFactory
	{
		public override DevicePropertiesBase GetDevicePropertiesUI()
		{
			return new ITachProperties();
		}

		public override Image GetDeviceIcon(byte size)
		{

			// Picks the icon by the requested size: 49 or more gives 64x64, 25 to 48 gives 32x32
			// (e.g. 40), and 24 or less gives 16x16.
			if (size > 48)
			{
				return Resources.global_cache_64x64;
			}
			if (size > 24)
			{
				return Resources.global_cache_32x32;
			}

			Image small = Resources.global_cache_16x16;
			small.Tag = "global_cache_16x16";
			return small;
	    }
	}
}
