/*
 * Records one change to a device setting: device ID and name, which setting changed, and its old
 * and new values as text. The time is captured once, in local time, when the object is built.
 * Later setter calls leave that timestamp unchanged.
 */
using System;

namespace ZennoNor.Gallalix.Reports
{
	public class SettingChange
	{
		private DateTime _timestamp;
		private string _deviceID			= string.Empty;
		private string _deviceName			= string.Empty;
		private string _what				= string.Empty;
		private string _was					= string.Empty;
		private string _now					= string.Empty;

		public SettingChange(string deviceID, string deviceName, string what, string was, string now)
		{
			_deviceID		= deviceID;
			_deviceName		= deviceName;
			_what			= what;
			_was			= was;
			_now			= now;
			// Local clock time, stamped at construction.
			_timestamp		= DateTime.Now;
		}

		public string DeviceID
		{
			get 
			{
				return _deviceID;
			}
			set	
			{
				_deviceID = value;
			}
		}

		public string DeviceName
		{
			get 
			{
				return _deviceName;
			}
			set	
			{
				_deviceName = value;
			}
		}

		public string What
		{
			get 
			{
				return _what;
			}
			set	
			{
				_what = value;
			}
		}

		public string Was
		{
			get 
			{
				return _was;
			}
			set	
			{
				_was = value;
			}
		}

		public string Now
		{
			get 
			{
				return _now;
			}
			set	
			{
				_now = value;
			}
		}

		/// <summary>
		/// Formatted with the current culture's default DateTime pattern, so the text differs
		/// between machines with different regional settings.
		/// </summary>
		public string TimeStamp
		{
			get
			{
				return _timestamp.ToString();
			}
		}
	}
}
