using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// The outcome of creating a gateway: Gateway is set only by the success constructor, and
    /// Diagnostics only by the code constructor.
    /// </summary>
    public class GatewayCreationResult
    {
        #region Constructor

        public GatewayCreationResult(IGallalixGateway gateway)
        {
            _gateway = gateway;
            _resultCode = ResultCode.Created;
        }

        /// <summary>
        /// Nothing stops Created being passed here, which makes Success true while Gateway stays
        /// null.
        /// </summary>
        public GatewayCreationResult(ResultCode code, object diagnostics)
        {
            _resultCode = code;
            _diagnostics = diagnostics;
        }
        #endregion

        #region Properties
        public IGallalixGateway Gateway
        {
            get { return _gateway; }
        }

        public ResultCode Result
        {
            get { return _resultCode; }
        }

        public bool Success
        {
            // True only for Created; every other code, including None, is a failure.
            get { return _resultCode == ResultCode.Created ? true : false; }
        }

        public Object Diagnostics
        {
            get { return _diagnostics; }
        }
        #endregion

        #region Protected Data Members

        private IGallalixGateway _gateway;
        private ResultCode _resultCode;

        // Object may contain description or exception informaration
        private Object _diagnostics;
        #endregion

        /// <summary>
        /// Returns descriptive result code
        /// </summary>
        public enum ResultCode
        {
            None = 0,
            Created  ,                          // Gateway was created successfully
            NOSuitableDriver ,                  // No gallalix driver associated with device
            DeviceNotFound   ,                  // Device was not present in system
            LoaderNotFound   ,                  // Loader assembly was not found
            AssemblyNotFound ,
            TypeNotFound     ,
            DeviceRejectedCreation,             // Device could not create an input stream
            DeviceDoesNotMatch,                 // The device is not the expected device type
            UnknownError                        // An unknown exception was caught during creation
        }
    }
}
