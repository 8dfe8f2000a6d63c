/*
 * Holds retry and email flag bytes plus a pause switch as public fields.
 */
using ZennoNor.Utilities;
using ZennoNor.Logging;
using ZennoNor.Gallalix;

namespace ZennoNor.Settings
{
	public class AppRetrySettings
	{
		public byte AppRetryFlag;
		public byte EmailFlag;
		public bool Pause;

		public AppRetrySettings()
		{
		}
	}
}
