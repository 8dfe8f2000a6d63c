/*
 * A background task that synchronizes one device's database. The constructors copy the device's
 * address, name and room, build the title, and chain to set the force, write, silent and
 * house-sync options. DoWork looks up the active device by address, syncs through its database
 * manager when the task is forced, the database is dirty or writing is on, and then fires a
 * database-changed event. A cancel or failure ends in an exception carrying the message, so the
 * caller sees the failure.
 */
using System;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks
{
    #region DeviceDBSyncTask

    public class DeviceDBSyncTask : BackgroundTask
    {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
                
        /// <summary>
        /// _write defaults to true, so unless it is turned off the sync condition in DoWork always
        /// holds.
        /// </summary>
        private bool _force = false;
        private bool _running = false;
        private bool _write = true;
        private string _taskName = string.Empty;

        /// <summary>
        /// Enables cancel, pause, progress and status reporting. The title includes the device's
        /// full name and address.
        /// </summary>
        public DeviceDBSyncTask(IGallalixDevice device)
        {
            _canCancel = true;
            _canPause = true;
            _reportsProgress = true;
            _reportsStatus = true;
            _deviceAddress = device.Address;
            _deviceName = device.DisplayName;
            _deviceRoom = device.Room;

            _taskName = string.Format("Synchronizing Database of {0} {1}", device.FullName, _deviceAddress);
        }

        public DeviceDBSyncTask(IGallalixDevice device, bool force)
            : this(device)
        {
            _force = force;
        }

        public DeviceDBSyncTask(IGallalixDevice device, bool force, bool write)
            : this(device, force)
        {
            _write = write;

        }

        public DeviceDBSyncTask(IGallalixDevice device, bool force, bool write, bool silentMode)
            : this(device, force, write)
        {
            this.SilentMode = silentMode;
        }

        public DeviceDBSyncTask(IGallalixDevice device, bool force, bool write, bool silentMode, bool houseSync)
            : this(device, force, write, silentMode)
        {
            _houseSync = houseSync;
        }

        /// <summary>
        /// Set to true when the task starts; nothing in this class sets it back.
        /// </summary>
        public bool Running
        {
            get { return _running; }
        }

        public bool ShouldRetry
        {
            get { return false; }
        }

        public override string Title
        {
            get { return _taskName;  }
        }

        protected override void OnTaskStarting()
        {
            _running = true;
            base.OnTaskStarting();
        }

        protected override void DoWork()
        {
            ReportProgress(0, _taskName);
            log.InfoFormat("<<< {0}", this._taskName);
            string errmsg = string.Empty;

            // Cancellation is checked once, before any work; a cancel after this point does not
            // stop the sync here.
            if (CheckCancel())
            {
                _status = BackgroundTaskStatus.Canceled;
                errmsg = "Task has been canceled";
            }
            else
            {
                IGallalixCore core = GallalixCore.IGallalixCore;
                // The device is found by address at run time, so a device that has gone inactive
                // since queueing fails with "Device not found".
                IGallalixDevice iDevice = core.GetActiveDevice(this._deviceAddress);
                if (iDevice != null)
                {
                    // This is the only pause point in this method, and it comes before the sync.
                    CheckPause();

                    IGallalixDatabaseManager dbManager = iDevice.DatabaseManager;
                    // With write false, the sync runs only when forced or when the database is
                    // dirty.
                    if (_force || dbManager.IsDatabaseDirty() || _write)
                    {
                        try
                        {
                            if (dbManager.SyncDatabaseFromDevice(_force, _write, true))
                            {
                                _status = BackgroundTaskStatus.Completed;
                            }
                            else
                            {
                                _status = BackgroundTaskStatus.Failed;
                            }
                        }
                        catch (Exception ex)
                        {
                            _status = BackgroundTaskStatus.Failed;
                            errmsg = ex.Message;
                        }
                    }

                    // Fired even when no sync ran. It reports success only when _status is
                    // Completed.
                    dbManager.FireDatabaseChangedEvent_Args(new DeviceEventArgs(_status == BackgroundTaskStatus.Completed, this.SilentMode));
                }
                else
                {
                    _status = BackgroundTaskStatus.Failed;
                    errmsg = "Device not found";
                }
            }

            // Canceled and Failed report 100 percent and then throw the error message. Any other
            // status, such as a skipped sync, returns normally.
            switch (_status)
            {
                case BackgroundTaskStatus.Completed:
                    log.InfoFormat(">>> {0} Succeeded", this._taskName);
                    ReportProgress(100, string.Format("{0} Succeeded.", this._taskName));
                    break;
                case BackgroundTaskStatus.Canceled:
                case BackgroundTaskStatus.Failed:
                    log.InfoFormat(">>> {0} FAILED: {1}.", this._taskName, errmsg);
                    ReportProgress(100, string.Format("{0} FAILED: {1}.", this._taskName, errmsg));
                    throw new Exception(errmsg);
                default:
                    break;
            }
        }

    }

    #endregion

}
