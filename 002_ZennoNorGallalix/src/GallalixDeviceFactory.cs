/*
 * Result objects returned when devices are created and activated, each pairing a device with a
 * result code and an optional diagnostics object. Creation counts as successful only with the
 * Created code, while activation treats both Activated and Deactivated as success.
 */
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
	public class DeviceCreationResult
	{
        public enum ResultCode
        {
            None,Created,NOSuitableDriver,AssemblyNotFound,TypeNotFound,
            DeviceRejectedCreation,UnknownError
        }
		private IGallalixDevice _device;
		private ResultCode _resultCode;
		private object _diagnostics;

        /// <summary>
        /// Used for a successful creation; diagnostics stay null.
        /// </summary>
        internal DeviceCreationResult(IGallalixDevice device)
        {
            _device = device;
            _resultCode = ResultCode.Created;
        }
        /// <summary>
        /// Used for any other outcome; Device stays null.
        /// </summary>
        internal DeviceCreationResult(ResultCode code, object diagnostics)
        {
            _resultCode = code;
            _diagnostics = diagnostics;
        }

		public IGallalixDevice Device { get { return _device; } }
		public ResultCode Result { get { return _resultCode; } }
		public bool Success { get { return _resultCode == ResultCode.Created; } }
		public object Diagnostics { get { return _diagnostics; } }
	}

	public class DeviceActivationResult
	{
        public enum ResultCode
        {
            None, Activated, DuplicateIDExists, InvalidDeviceID,
            DeviceRejectedActivation, Deactivated, DeviceWasNotInActiveList
        }
		private IGallalixDevice _device;
		private ResultCode _resultCode;
		private object _diagnostics;

        /// <summary>
        /// Marks the device activated with no diagnostics.
        /// </summary>
        internal DeviceActivationResult(IGallalixDevice device)
        {
            _device = device;
            _resultCode = ResultCode.Activated;
        }

        internal DeviceActivationResult(IGallalixDevice device, ResultCode code, object diagnostics)
        {
            _device = device;
            _resultCode = code;
            _diagnostics = diagnostics;
        }

		public IGallalixDevice Device { get { return _device; } }
		public ResultCode Result { get { return _resultCode; } }
        /// <summary>
        /// Deactivation also counts as success, so Success alone does not tell activation from
        /// deactivation.
        /// </summary>
        public bool Success { get { return _resultCode == ResultCode.Activated || _resultCode == ResultCode.Deactivated; } }
		public object Diagnostics { get { return _diagnostics; } }
	}

   
}
