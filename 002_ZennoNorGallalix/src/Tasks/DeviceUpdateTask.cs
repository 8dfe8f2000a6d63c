/*
 * Runs a caller-supplied update delegate for one device as a background task, passing it the force
 * flag, unless the device sleeps.
 */
using ZennoNor.Logging;
using ZennoNor.Gallalix;

namespace ZennoNor.Gallalix.Tasks {
    class DeviceUpdateTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        bool _force;
        UpdateDeviceDelegate _updateDelegate;
        string _displayName = string.Empty;

        /// <summary>
        /// Captures the display name and address now; the device itself is looked up again by
        /// address when the task runs. _force stays false with this constructor.
        /// </summary>
        public DeviceUpdateTask(IGallalixDevice device, UpdateDeviceDelegate updateDelegate) {
            _updateDelegate = updateDelegate;
            _displayName = device.DisplayName + " " + (string)device.Address;
            _deviceAddress = device.Address;
        }

        public DeviceUpdateTask(IGallalixDevice device, bool force, UpdateDeviceDelegate updateDeleage)
            : this(device, updateDeleage) {
            _force = force;
        }

        public override string Title {
            get { return "Updating " + _displayName; }
        }

        protected override void DoWork() {
            log.Info(Title);
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(_deviceAddress);
            // A sleeping device ends the task before the delegate runs and without the finish log.
            if(device.DeviceSleeps()) {
                return;
            }
            if (_updateDelegate != null) {
                // The delegate was bound at construction and receives only the force flag.
                _updateDelegate(_force);
            }

            log.InfoFormat("Finished {0}", Title);
        }
    }
}
