using System;

namespace ZennoNor.Gallalix
{
	/// <summary>
	/// Pairs a message with the result of the gateway command that sent it.
	/// </summary>
	public class GallalixMessageConfirmationEventArgs : EventArgs
	{
		#region Private Members
		private GallalixMessage _message;
		private GatewayCommandResult _result;
		#endregion

		public GallalixMessageConfirmationEventArgs(GallalixMessage message, GatewayCommandResult result)
		{
			_message = message;
			_result = result;
		}

		#region Public Members
		/// <summary>
		/// Gets the message associated with this event.
		/// </summary>
		public GallalixMessage Message
		{
			get { return _message; }
		}

		/// <summary>
		/// Gets the command result associated with this event.
		/// </summary>
		public GatewayCommandResult Result
		{
			get { return _result; }
		}
		#endregion
	}

	/// <summary>
	/// Object used to report results of all link cleanup calls.
	/// </summary>
	public class GallalixAllLinkCleanUpReportEventArgs : EventArgs
	{
		#region Private Members
		private bool _success;
		/// <summary>
		/// The default invalid address and group are overwritten by the constructor, which always
		/// assigns both.
		/// </summary>
		private GallalixAddress _address = GallalixAddress.InvalidAddress;
		private GallalixGroup _group = GallalixGroup.InvalidGroup;
		#endregion

		public GallalixAllLinkCleanUpReportEventArgs(bool success, GallalixGroup group, GallalixAddress address)
		{
			_success = success;
			_group = group;
			_address = address;
		}

		#region Public Members
		/// <summary>
		/// Whether the all link cleanup was succesfully sent to a device.
		/// </summary>
		public bool Success
		{
			get { return _success; }
		}

		/// <summary>
		/// Group for the all link cleanup report.
		/// </summary>
		public GallalixGroup Group
		{
			get { return _group; }
		}

		/// <summary>
		/// Device address for the all link cleanup report.
		/// </summary>
		public GallalixAddress Address
		{
			get { return _address; }
		}
		#endregion
	}

	/// <summary>
	/// Object used to report the status of the controller's all link cleanup sequence.
	/// </summary>
	public class GallalixAllLinkCleanUpStatusEventArgs : EventArgs
	{
		#region Private Members
		private AllLinkCleanupStatus _status;
		#endregion

		public GallalixAllLinkCleanUpStatusEventArgs(AllLinkCleanupStatus status)
		{
			_status = status;
		}

		#region Public Members
		/// <summary>
		/// The AllLinkCleanupStatus (success/failure) pertaining to this event.
		/// </summary>
		public AllLinkCleanupStatus Status
		{
			get { return _status; }
		}

		/// <summary>
		/// Convenience property to quickly tell whether the event was an Success or Failure.
		/// </summary>
		public bool Success
		{
			get
			{
				// Only Completed counts as success. Every other status value, including any
				// in-progress state, reads as false.
				return _status == AllLinkCleanupStatus.Completed;
			}
		}
		#endregion
	}

	/// <summary>
	/// Gallalix all link completed event arguments.
	/// </summary>
	public class GallalixAllLinkCompletedEventArgs : EventArgs
	{
		#region Private Members
		private GallalixAddress _deviceAddress;
		private GallalixDeviceInfo _deviceInfo;
		private GallalixLinkTypes _linkType;
		private GallalixGroup _group;
		#endregion

		/// <summary>
		/// The constructor takes group before linkType, which is the reverse of the field order, so
		/// positional callers must follow the constructor.
		/// </summary>
		public GallalixAllLinkCompletedEventArgs(GallalixAddress deviceAddress, GallalixDeviceInfo deviceInfo, GallalixGroup group, GallalixLinkTypes linkType)
		{
			_deviceAddress = deviceAddress;
			_deviceInfo = deviceInfo;
			_linkType = linkType;
			_group = group;
		}

		#region Public Members
		/// <summary>
		/// Gets the device address associated with this event.
		/// </summary>
		public GallalixAddress DeviceAddress
		{
			get { return _deviceAddress; }
		}

		/// <summary>
		/// Gets the device info of the device associated with this event.
		/// </summary>
		public GallalixDeviceInfo DeviceInfo
		{
			get { return _deviceInfo; }
		}

		/// <summary>
		/// Gets the link type associated with this event.
		/// </summary>
		public GallalixLinkTypes LinkType
		{
			get { return _linkType; }
		}

		/// <summary>
		/// Gets the group number associated with this event.
		/// </summary>
		public GallalixGroup Group
		{
			get { return _group; }
		}
		#endregion
	}


	#region Database Record Event Arguments

	/// <summary>
	/// An event arguments that accommodates an GallalixDatabaseRecord.
	/// </summary>
	public class GallalixDatabaseRecordEventArgs : EventArgs
	{
		#region Private Members

		private GallalixDatabaseRecord _record;
		/// <summary>
		/// The invalid default is overwritten by the constructor argument.
		/// </summary>
		private GallalixAddress _owner = GallalixAddress.InvalidAddress;

		#endregion

		public GallalixDatabaseRecordEventArgs(GallalixDatabaseRecord record, GallalixAddress owner)
		{
			_record = record;
			_owner = owner;
		}

		#region Public Members

		/// <summary>
		/// The GallalixDatabaseRecord pertaining to this event.
		/// </summary>
		public GallalixDatabaseRecord Record
		{
			get { return _record; }
		}

		/// <summary>
		/// The address of the device whose database holds the record.
		/// </summary>
		public GallalixAddress Owner
		{
			get { return _owner; }
		}
		#endregion
	}
	#endregion

	#region Button Event Arguments
	/// <summary>
	/// An EventArgs object that will relay the details of a 'button event'.
	/// </summary>
	public class GallalixButtonPressedEventArgs : EventArgs
	{
		#region Private Members
		private int _buttonNumber;
		private ButtonActions _action;

		private GallalixAddress _deviceAddress = GallalixAddress.InvalidAddress;
		#endregion

		public GallalixButtonPressedEventArgs(int buttonNumber, ButtonActions action, GallalixAddress fromAddress)
		{
			// The number is stored as given and is not checked against the 1-relative range
			// described on ButtonNumber.
			_buttonNumber = buttonNumber;
			_action = action;
			_deviceAddress = fromAddress;
		}

		#region Public Members
		/// <summary>
		/// The 1-relative button number of the button generating this event.
		/// </summary>
		public int ButtonNumber
		{
			get { return _buttonNumber; }
		}

		/// <summary>
		/// An instance of the <b>ButtonActions</b> enumeration specifying the
		/// 'direction' (either Tap or Hold) of the button pressed.
		/// </summary>
		public ButtonActions ButtonAction
		{
			get { return _action; }
		}

		/// <summary>
		/// The Gallalix address of the device that generated this event.
		/// </summary>
		public GallalixAddress FromAddress
		{
			get { return _deviceAddress; }
		}
		#endregion
	}
	#endregion
}
