/*
 * Runs a device's status-update delegate as a background task titled with the device's room, name
 * and address.
 */
using System;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks {
    class UpdateDeviceStatusTask : BackgroundTask {
        UpdateDeviceStatusDelegate _updateDelegate;
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        string _displayName = string.Empty;
        GallalixAddress _device;

        /// <summary>
        /// The room, name and address are copied at construction, so the title does not follow
        /// later changes to the device.
        /// </summary>
        public UpdateDeviceStatusTask(IGallalixDevice device, UpdateDeviceStatusDelegate updateDelegate) {
            _updateDelegate = updateDelegate;
            _device = device.Address;
            _displayName = device.DisplayName + " " + (string)device.Address;
            _deviceRoom = device.Room;
        }

        public override string Title {
            get { return String.Format("Updating status for {0} {1}", _deviceRoom, _displayName); }
        }

        protected override void DoWork() {
            // Calls the delegate when one was given, with no device lookup, sleep check, cancel
            // check or logging.
            if (_updateDelegate != null) {
                _updateDelegate();
            }
        }
    }
}
