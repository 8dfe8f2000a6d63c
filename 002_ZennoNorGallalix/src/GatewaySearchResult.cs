using System;
using System.Security.Principal;
using System.Management;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Contains the result of an invocation of <see cref="GatewayManager.SearchForGateways"/>.
    /// Only one instance of this class represents one IGallalixGatewayDevice
    /// that was found.
    /// </summary>
    public class GatewaySearchResult
    {
        private GallalixDeviceIdentity _identity;
        private IGallalixGatewayLoader _loader;
        /// <summary>
        /// Opaque to this class; it is handed back unchanged to the loader when the gateway is
        /// created.
        /// </summary>
        private object _key;
        /// <summary>
        /// The constructor always overwrites this default, so a null description passed in makes
        /// Description return null.
        /// </summary>
        private string _description = String.Empty;

        /// <summary>
        /// Create a new instance of the <see cref="GatewaySearchResult"/> class.
        /// </summary>
        /// <param name="identity">the device identity of the <see cref="IGallalixGatewayDevice"/> found by the search.</param>
        /// <param name="loader">an instance of <see cref="IGallalixGatewayLoader"/> that is associated with this instance.</param>
        /// <param name="key">the "key" of the device</param>
        /// <param name="description">A description of the device.</param>
        public GatewaySearchResult(GallalixDeviceIdentity identity,
            IGallalixGatewayLoader loader, object key, string description)
        {
            // Arguments are stored without checks, and a null loader surfaces only when
            // CreateGateway is called.
            this._identity = identity;
            this._loader = loader;
            this._key = key;
            this._description = description;
        }

        /// <summary>
        /// Gets information identifying the instance of <see cref="IGallalixGatewayDevice"/>
        /// that the search has found. The returned structure contains information about
        /// the manufacture of the device, the address of the device, and other information.
        /// </summary>
        public GallalixDeviceIdentity Identity
        {
            get { return this._identity; }
        }

        /// <summary>
        /// Gets a string description of the device that was found.
        /// </summary>
        public string Description
        {
            get { return this._description; }
        }

        /// <summary>
        /// Create a new instance of the gateway device being repesented by
        /// this instance of the class.
        /// </summary>
        /// <returns>An instance of <see cref="GatewayCreationResult"/> that holds
        /// information about the success or failure of the call.</returns>
        /// <exception cref="System.Management.ManagementException">Any errors that occur
        /// involving underlying WMI calls to fetch information about the device.</exception>
        public GatewayCreationResult CreateGateway()
        {
            // Each call goes to the loader again and nothing is cached, so repeated calls may
            // create separate gateway instances. WMI exceptions propagate to the caller.
            GatewayCreationResult result = this._loader.CreateGatewayFromIdentity(this._identity, this._key);
            return result;
        }
    }
}
