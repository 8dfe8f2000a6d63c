/*
 * Looks up the identity of the device at one address on a background thread and keeps the result
 * for the caller.
 */
using ZennoNor.Logging;
using ZennoNor.Gallalix;

namespace ZennoNor.Gallalix.Tasks {
    public class GetDeviceIdentityTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        GallalixDeviceIdentity _identity;
        GallalixAddress _address = GallalixAddress.InvalidAddress;

        public GetDeviceIdentityTask(GallalixAddress address) {
            _reportsProgress = false;
            _reportsStatus = false;
            _canCancel = true;
            _canPause = true;
            _address = address;
        }

        public override string Title {
            get { return string.Format("Searching for device {0}", _address); }
        }

        protected override void DoWork() {
            log.Info(Title);
            // Stores whatever the core returns, which may be null when no device is found.
            _identity = GallalixCore.IGallalixCore.GetDeviceIdentity(_address);
            log.InfoFormat("Finished {0}", Title);
        }

        /// <summary>
        /// Null until DoWork has run, so read it after the task finishes.
        /// </summary>
        public GallalixDeviceIdentity Identity {
            get {
                return _identity;
            }
        }
    }
}
