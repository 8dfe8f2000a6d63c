/*
 * Synchronizes one active, awake device's link database with the device. It reads the database
 * unless writing is enabled and local changes are pending, then writes pending records when
 * writing is enabled. It steps through incremental trackers when the manager provides them, so
 * pause, cancel and progress are honored between steps. After a run that is not cut short, it sets
 * ShouldRetry when work remains, up to a fixed number of runs per instance, and raises the
 * database-changed event.
 */
using System;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks {
    public class UpdateDeviceDatabaseTask : BackgroundTask {

        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        
        /// <summary>
        /// Only the address is kept; the device is looked up again on each run.
        /// </summary>
        GallalixAddress _device;
        bool _force = false;
        bool _running = false;
        bool _write = true;
        /// <summary>
        /// Counts the runs of this instance that get past the early exits.
        /// </summary>
        int _retryCount = 0;
        bool _retryIfFailed = true;
        bool _shouldRetry = false;
        int _maxRetryCount = 20;

        /// <summary>
        /// When set, replaces the device's own database manager for both reading and writing.
        /// </summary>
        IGallalixDatabaseManager _deviceDatabaseManager = null;
        string _displayName = string.Empty;

        #region CTORs

        /// <summary>
        /// The defaults are no force, writing enabled, retries allowed and the device's own
        /// database manager. The other constructors chain through this one and override the
        /// settings they take.
        /// </summary>
        public UpdateDeviceDatabaseTask(IGallalixDevice device) {
            _device = device.Address;
            _canCancel = true;
            _canPause = true;
            _reportsProgress = true;
            _reportsStatus = true;
            _displayName = device.DisplayName;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, IGallalixDatabaseManager dbm)
            : this(device) {
            _deviceDatabaseManager = dbm;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force)
            : this(device) {
            _force = force;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force, IGallalixDatabaseManager dbm)
            : this(device, force) {
            _deviceDatabaseManager = dbm;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force, bool write)
            : this(device, force) {
            _write = write;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force, bool write, IGallalixDatabaseManager dbm)
            : this(device, force, write) {
            _deviceDatabaseManager = dbm;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force, bool write, bool retryIfFailed)
            : this(device, force, write) {
            _retryIfFailed = retryIfFailed;
        }

        public UpdateDeviceDatabaseTask(IGallalixDevice device, bool force, bool write, bool retryIfFailed, IGallalixDatabaseManager dbm)
            : this(device, force, write, retryIfFailed) {
            _deviceDatabaseManager = dbm;
        }
        #endregion

        public bool Running {
            get { return _running; }
        }

        /// <summary>
        /// Reset at the start of each run and set near its end; a cancel hides it.
        /// </summary>
        public bool ShouldRetry {
            get { return _shouldRetry && !Canceled; }
        }

        public override string Title {
            get { return String.Format("Synchronizing database for {0} {1}", _displayName, _device.Address); }
        }

        protected override void OnTaskStarting() {
            // Marked as running before the base start handling; DoWork itself does not change this
            // flag.
            _running = true;
            base.OnTaskStarting();
        }

        protected override void DoWork() {
            _shouldRetry = false;
            log.Info(Title);
            if (CheckCancel()) {
                return;
            }

            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(_device);
            if (device == null) {
                log.InfoFormat("Device {0} is no longer active", _displayName);
                return;
            }

            if(device.DeviceSleeps()) {
                return;
            }
            
            if (CheckCancel()) {
                return;
            }

            CheckPause();

            IGallalixDatabaseManager DeviceDBM = device.DatabaseManager;
            if (_deviceDatabaseManager != null) {
                DeviceDBM = _deviceDatabaseManager;
            }

            // When writing is enabled and local changes are pending, the read is skipped and the
            // run goes straight to writing; otherwise the device's database is read first.
            if (!_write || !DeviceDBM.IsDatabaseDirty()) {
                log.TraceFormat("Reading database for {0} : {1}", device.DisplayName, device.Address.StringAddress());
                // The using block disposes the tracker on every exit, including the cancel
                // returns. A null tracker falls back to the blocking full read.
                using (DBIncrementTracking tracking = DeviceDBM.StartIncrementalReadDatabaseFromDevice(_force)) {
                    if (tracking != null) {
                        bool? notEnumerated = null;
                        do {
                            // True means more steps remain; false or null ends the loop after this
                            // step's progress report.
                            notEnumerated = tracking.PerformNextStep();
                            CheckPause();
                            if (CheckCancel()) {
                                return;
                            }
                            ReportProgress(tracking.PercentCompleted, tracking.StatusText);
                            if (notEnumerated == null) {
                                break;
                            }
                        } while (notEnumerated.Value);
                    }
                    else {
                        DeviceDBM.ReadDatabaseFromDevice(_force);
                    }

                    CheckPause();
                    if (CheckCancel()) {
                        return;
                    }
                }
            }

            if (_write) {
                log.TraceFormat("Writing database records for {0} : {1}", device.DisplayName, device.Address.StringAddress());
                // Runs whenever writing is enabled, after any read, with the same step, pause,
                // cancel and fallback pattern as the read.
                using (DBIncrementTracking tracking = DeviceDBM.StartIncrementalSaveDatabaseToDevice(_force)) {
                    if (tracking != null) {
                        bool? notEnumerated = null;
                        do {
                            notEnumerated = tracking.PerformNextStep();
                            CheckPause();
                            if (CheckCancel()) {
                                return;
                            }
                            ReportProgress(tracking.PercentCompleted, tracking.StatusText);
                            if (notEnumerated == null) {
                                break;
                            }
                        } while (notEnumerated.Value);
                    }
                    else {
                        DeviceDBM.SaveDatabaseToDevice(_force);
                    }
                }
            }

            _retryCount++;
            // perform retries if it failed
            if (_retryIfFailed && !Canceled && _retryCount < _maxRetryCount) {
                // Work remains when the database still awaits synchronization or, in write mode,
                // is still dirty.
                if (DeviceDBM.DatabaseStatus == DatabaseStatus.PendingSynch || (_write && DeviceDBM.IsDatabaseDirty())) {
                    _shouldRetry = true; // maintenance still needed, so retry
                }
            }

            log.InfoFormat("Finished {0}", Title);
            // The event's success flag is whether the task status already reads Completed at this
            // point.
            DeviceDBM.FireDatabaseChangedEvent_Args(new DeviceEventArgs(_status == BackgroundTaskStatus.Completed, SilentMode));
        }
    }
}
