/*
 * Holds one device's id, a flag set when the driver name contains "keypadlinc" in any letter case,
 * and separate empty lists for controller and responder records.
 */
using System;
using System.Collections.Generic;

namespace SceneConverter
{
	class Device
	{
		public string _iid;
		public bool _isKeypadLinc;
		public List<Record> _ControllerRecords;
		public List<Record> _ResponderRecords;

		public Device(string iid, string driver)
		{
			_iid = iid;
			if (driver.ToLower ().Contains ("keypadlinc"))
				_isKeypadLinc = true;
			else
				_isKeypadLinc = false;
			_ControllerRecords = new List<Record> ();
			_ResponderRecords = new List<Record> ();
		}
	}
}
