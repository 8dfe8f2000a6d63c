using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// The outcome of creating a gateway loader: Loader is set only on success, and Diagnostics
    /// only on failure.
    /// </summary>
    public class GatewayLoaderCreationResult
    {
        #region Constructor

        public GatewayLoaderCreationResult(IGallalixGatewayLoader loader)
        {
            _loader = loader;
            _resultCode = ResultCode.Created;
        }

        /// <summary>
        /// A failure code paired with an optional diagnostics object. Passing Created here gives
        /// Success true with a null Loader.
        /// </summary>
        public GatewayLoaderCreationResult(ResultCode code, object diagnostics)
        {
            _resultCode = code;
            _diagnostics = diagnostics;
        }
        #endregion

        #region Properties
        public IGallalixGatewayLoader Loader
        {
            get { return _loader; }
        }

        public ResultCode Result
        {
            get { return _resultCode; }
        }

        public bool Success
        {
            // Only Created counts as success; None, the default, counts as failure.
            get { return _resultCode == ResultCode.Created ? true : false; }
        }

        public Object Diagnostics
        {
            get { return _diagnostics; }
        }
        #endregion

        #region Protected Data Members

        private IGallalixGatewayLoader _loader;
        private ResultCode _resultCode;

        // Object may contain device or exception informaration
        private Object _diagnostics;
        #endregion

        /// <summary>
        /// Returns descriptive result code
        /// </summary>
        public enum ResultCode
        {
            None = 0,
            Created  ,
            NOSuitableDriver ,                  // No gallalix driver associated with device
            DeviceNotFound   ,                  // Device was not present in system
            LoaderNotFound   ,                  // Loader assembly was not found
            AssemblyNotFound ,
            TypeNotFound     ,
            UnknownError                        // An unknown exception was caught during creation
        }
    }
}
