namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Contains information about the result of attempting to activate or deactivate
    /// an <see cref="IGallalixGatewayDevice"/> using <see cref="GatewayManager"/>
    /// by calling <seealso cref="GatewayManager.ActivateGateway"/> or 
    /// <seealso cref="GatewayManager.DeActivateGateway"/>.
    /// </summary>
    public class GatewayActivationResult
    {
        /// <summary>
        /// Enumerates the values that indicate the result of an activation request.
        /// </summary>
        public enum ResultCode
        {
            /// <summary>
            /// Indicates no result.
            /// </summary>
            None,

            /// <summary>
            /// Indicate that device was successfully activated.
            /// </summary>
            Activated,

            /// <summary>
            /// Indicate that a different device exists that uses the same
            /// device ID
            /// </summary>
            DuplicateIDExists,

            /// <summary>
            /// Indicate that the device driver does not recognize the device's
            /// device ID, indicating that either the device driver is of the 
            /// wrong version to support the device, or the device does not
            /// belong to the manuafacture's device family.
            /// </summary>
            InvalidDeviceID,

            /// <summary>
            /// Indicate that the device's include/exclude database could not 
            /// be configured properly for PLM usage. This result is logged with
            /// the loging level of WARN, not ERROR, because the device will
            /// acitvate, but may not function properly.
            /// </summary>
            DeviceRejectedActivation,

            /// <summary>
            /// Indicates the <see cref="IGallalixGatewayDevice"/> was deactivated.
            /// </summary>
            Deactivated,

            /// <summary>
            /// Indicates that an atttempt was made to deactivate a device that
            /// was not in the list of acitve devices.
            /// </summary>
            DeviceWasNotInActiveList
        }

        private IGallalixGatewayDevice _device;
        private ResultCode _resultCode;
        /// <summary>
        /// Set only by the three-argument constructor, so it stays null for a plain activation.
        /// </summary>
        private object _diagnostics;

        //used internally for activation
        internal GatewayActivationResult(IGallalixGatewayDevice device)
        {
            // This overload always reports Activated, with no diagnostics.
            this._device = device;
            this._resultCode = GatewayActivationResult.ResultCode.Activated;
        }

        //used internally for activation errors and deactivation
        internal GatewayActivationResult(
            IGallalixGatewayDevice device, GatewayActivationResult.ResultCode code, object diagnostics)
        {
            // Any code can be given here, including None. Diagnostics may be null.
            this._device = device;
            this._resultCode = code;
            this._diagnostics = diagnostics;
        }

        /// <summary>
        /// Gets the device 
        /// </summary>
        public IGallalixGatewayDevice Device
        {
            get { return this._device; }
        }

        /// <summary>
        /// Gets a value indicating the result of the request to activate the device.
        /// </summary>
        public ResultCode Result
        {
            get { return this._resultCode; }
        }

        /// <summary>
        /// Gets a value indiciating if the result of the request was successful
        /// </summary>
        public bool Success
        {
            get
            {
                // Only Activated and Deactivated count as success. None, DuplicateIDExists,
                // InvalidDeviceID, DeviceWasNotInActiveList and DeviceRejectedActivation all
                // return false, even though a rejected device still activates.
                return this._resultCode == GatewayActivationResult.ResultCode.Activated ||
                    this._resultCode == GatewayActivationResult.ResultCode.Deactivated;
            }
        }

        /// <summary>
        /// Gets a reference to extended information that may be used to determine
        /// why a failure occurred. Currently contains either a refernece to a ManagementBaseObject
        /// or an <see cref="GallalixAddress"/>, depending on which method was called
        /// on the <see cref="GatewayManager"/>.
        /// </summary>
        public object Diagnostics
        {
            // The type of this object varies with the method that produced the result, so callers
            // must test its type before using it. It may be null.
            get { return this._diagnostics; }
        }

    }
}
