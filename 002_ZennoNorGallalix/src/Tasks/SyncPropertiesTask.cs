/*
 * Runs a device's property-synchronization delegate as a background task, with the read and write
 * flags given at construction, and turns the outcome into Completed, Canceled or Failed. Both
 * failure states end by throwing an exception that carries the reason, so the failure reaches
 * whatever runs DoWork.
 */
using System;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks {
    public class SyncPropertiesTask : BackgroundTask {
        private bool _readFromDevice;
        private bool _writePendingChanges = true;
        private SyncPropertiesDelegate _syncDelegate;
        private string _taskName = string.Empty;

        private static readonly ILog Log = LogManager.GetLogger("AppLog");

        /// <summary>
        /// Copies the device address, name and room into inherited fields and builds the title
        /// once, so later changes to the device do not alter it.
        /// </summary>
        public SyncPropertiesTask(IGallalixDevice device, bool readFromDevice, bool writePendingChanges, bool silentMode, bool houseSync, SyncPropertiesDelegate syncDeleage) {
            _readFromDevice = readFromDevice;
            _writePendingChanges = writePendingChanges;
            _silentMode = silentMode;
            _houseSync = houseSync;
            _syncDelegate = syncDeleage;
            _deviceAddress = device.Address;
            _deviceName = device.DisplayName;
            _deviceRoom = device.Room;

            _taskName = String.Format("Synchronizing Properties of {0} {1} {2}", _deviceRoom, _deviceName, _deviceAddress);
        }

        public override string Title {
            get { return _taskName; }
        }

        protected override void DoWork() {
            this.ReportProgress(0, _taskName);
            Log.InfoFormat("<<< {0}", _taskName);

            string msg = string.Empty;
            
            // A cancel seen here is the only path to Canceled; once the delegate starts, only its
            // result or an exception decides the status.
            if (CheckCancel()) { // were we canceled?
                _status = BackgroundTaskStatus.Canceled;
                msg = "Task has been canceled";
            }
            else if (_syncDelegate != null) {
                // The lookup only confirms that the device is still active; the delegate was bound
                // at construction and is called directly.
                IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(_deviceAddress);
                if (device != null) {
                    CheckPause();
                    try {
                        // True from the delegate means Completed; false means Failed with an empty
                        // message.
                        _status = _syncDelegate(_readFromDevice, _writePendingChanges) ? BackgroundTaskStatus.Completed : BackgroundTaskStatus.Failed;
                    }
                    catch (Exception ex) {
                        _status = BackgroundTaskStatus.Failed;
                        msg = ex.Message;
                    }
                }
                else {
                    _status = BackgroundTaskStatus.Failed;
                    msg = "Device not found";
                }
            }
            else {
                _status = BackgroundTaskStatus.Failed;
                msg = "Properties synch method not found";
            }

            // deal with resulting status
            switch (_status) {
                case BackgroundTaskStatus.Completed:
                    Log.InfoFormat(">>> {0} Succeeded", _taskName);
                    this.ReportProgress(100, String.Format("{0} Succeeded.", _taskName));
                    break;
                case BackgroundTaskStatus.Canceled:
                case BackgroundTaskStatus.Failed:
                    Log.InfoFormat(">>> {0} FAILED: {1}.", _taskName, msg);
                    this.ReportProgress(100, String.Format("{0} FAILED: {1}.", _taskName, msg));
                    // Thrown after the final progress report; a false delegate result throws with
                    // an empty message.
                    throw new Exception(msg);
            }
        }
    }
}
