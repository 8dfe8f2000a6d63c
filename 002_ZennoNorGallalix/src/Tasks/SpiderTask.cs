/*
 * Searches for devices that the active devices' link databases refer to but that are not active
 * yet, and tries to create and activate each one. Each loop pass rebuilds the address map from the
 * current databases, then SpiderNext checks the first unchecked address. Devices activated by a
 * check are seen on the next rebuild, and failed ones stay in _skippedDevices. The loop ends when
 * a rebuild leaves no unchecked address, or on cancel. A static counter lets only the last of
 * several queued instances run.
 */
using System;
using System.Threading;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Tasks {
    public class SpiderTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        private ILog spiderLog = LogManager.GetLogger("SpiderLog");
        /// <summary>
        /// Raised only by the parameterless constructor and lowered by every DoWork.
        /// </summary>
        private static int _count = 0;
        /// <summary>
        /// Maps each address to a checked flag. True means the address is an awake active device,
        /// is already active, or was already tried; false means it is still to be tried.
        /// </summary>
        private Dictionary<GallalixAddress, bool> _devices = new Dictionary<GallalixAddress, bool>();
        /// <summary>
        /// Addresses that failed creation during this task; they count as checked on every later
        /// rebuild.
        /// </summary>
        private List<GallalixAddress> _skippedDevices = new List<GallalixAddress>();
        private bool _skipDeleted = true;
        /// <summary>
        /// Reset on every rebuild, while _itemsProcessed keeps growing over the whole run.
        /// </summary>
        private int _itemsLeft = 0;
        private int _itemsProcessed = 0;

        public SpiderTask() {
            Interlocked.Increment(ref _count);
        }

        /// <summary>
        /// This constructor leaves the shared counter unchanged, while DoWork still decrements it.
        /// </summary>
        public SpiderTask(bool skipDeleted) {
            _skipDeleted = skipDeleted;
        }

        protected override void DoWork() {
            int i = Interlocked.Decrement(ref _count);
            if (i > 0) {
                return;
            }
            log.Info(Title);

            // Nothing is searched unless the gateway is ready.
            if (GallalixCore.IGallalixCore.GatewayStatus != GatewayStatus.GatewayReady) {
                return;
            }

            _itemsLeft = 0;
            _itemsProcessed = 0;

            // Each pass rebuilds from scratch, because an address just checked is now either an
            // active device or in _skippedDevices and is marked checked from that.
            do {
                CheckPause();
                if (CheckCancel()) {
                    return;
                }

                UpdateDeviceLists();

            } while (SpiderNext());
        }

        /// <summary>
        /// Holds the active device list's lock while walking every awake device's in-use records
        /// that are not pending deletion. Records naming the device itself are only logged. With
        /// _skipDeleted set, records whose control says they are not in use are ignored.
        /// </summary>
        private void UpdateDeviceLists() {
            _devices.Clear();
            _itemsLeft = 0;
            GallalixDeviceList DL = GallalixCore.IGallalixCore.ActiveDevices;
            lock (DL.SyncRoot) {
                foreach (IGallalixDevice device in DL.Values) {
                    if (!device.DeviceSleeps()) {
                        _devices[device.Address] = true; // true means it's checked already
                        ReadOnlyCollection<DatabaseRecordInfo> records = device.DatabaseManager.GetAllInUseRecords();
                        foreach (DatabaseRecordInfo info in records) {
                            if (info.LinkStatus != LinkStatus.PendingDelete) {
                                GallalixDatabaseRecord record = info.Record;
                                if (record != null) {
                                    if (device.Address == record.DeviceID) {
                                        log.DebugFormat("device ID \"{0}\" should not be in its own database of {1}, {2}", record.DeviceID.StringAddress(), device.DisplayName, device.Address.StringAddress());
                                    }
                                    else if (!_skipDeleted || record.RecordControl.InUse) { // this record has a valid device ID on it.
                                        if (record.DeviceID != GallalixAddress.InvalidAddress) {
                                            if (DL.ContainsKey(record.DeviceID) || _skippedDevices.Contains(record.DeviceID)) { // if it's already in the list, it's already known, so we don't have to check it.
                                                _devices[record.DeviceID] = true;
                                            }
                                            else {
                                                // note the conditional revealing that we don't want to fire this log more than once
                                                if (!_devices.ContainsKey(record.DeviceID)) {
                                                    log.DebugFormat("Adding device ID \"{0}\" from database of {1}, {2} to search list", 
                                                        record.DeviceID.StringAddress(), device.DisplayName, device.Address.StringAddress());
                                                    spiderLog.DebugFormat("Adding device ID \"{0}\" from database of {1}, {2} to search list",
                                                        record.DeviceID.StringAddress(), device.DisplayName, device.Address.StringAddress());
                                                }

                                                _devices[record.DeviceID] = false; // device hasn't been checked yet, so add it to the list to check.
                                                // Counts records, not distinct addresses: an unknown
                                                // address found in two databases adds 2 here but is
                                                // checked only once.
                                                _itemsLeft++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }   // end for each
            } // lock DL
            // Logged after every rebuild, not only at the end of the search.
            log.InfoFormat("Finished {0}", Title);
        }

        /// <summary>
        /// Checks at most one address per call: the first unchecked one in the dictionary's
        /// enumeration order. It marks that address checked after the foreach has ended, and
        /// returns false once no unchecked address is left.
        /// </summary>
        private bool SpiderNext() {
            bool ret = false;
            GallalixAddress addr = null;
            // find the first, unchecked item (false) and check it
            foreach (GallalixAddress device in _devices.Keys) {
                if (device == GallalixAddress.InvalidAddress) {
                    continue; // skip the invalid address
                }
                if (!_devices[device]) { // device hasn't been checked yet
                    string localized = string.Format("Looking for new device at {0}", device);
                    ReportProgress(GetPercentCompleted(), localized);
                    log.Debug(localized);
                    ret = true;
                    CheckDevice(device);
                    addr = device;
                    break;
                }
            }
            // having checked it, update status
            if (addr != null) {
                _devices[addr] = true; // set it to checked
                _itemsProcessed++;
            }
            return ret; // return false to stop spider loop.
        }

        /// <summary>
        /// Success depends on creation by address alone; activation runs on a created device, but
        /// its result does not affect success.
        /// </summary>
        private void CheckDevice(GallalixAddress addr) {
            bool success = false;
            DeviceCreationResult created = null;
            created = GallalixCore.IGallalixCore.CreateDevice(addr);
            if (created != null && created.Success) {

                GallalixCore.IGallalixCore.ActivateDevice(created.Device);
                success = true;
            }

            if (!success) {
                // Recorded so that later rebuilds mark this address checked instead of retrying
                // it.
                _skippedDevices.Add(addr);
                ReportProgress(GetPercentCompleted(), string.Format("Unable to connect to {0}", addr));
            }
        }

        public override string Title {
            get {
                return "Looking for INSTEON devices";
            }
        }

        // returns a rough guess at the percentage complete
        private int GetPercentCompleted() {             
            // Divides processed items by processed plus remaining, truncating: 2 processed and 6
            // left gives 200 / 8 = 25. Both callers run only while an unchecked address exists,
            // which required _itemsLeft to be raised, so the divisor is at least 1 there.
            int percent = 0;
            percent = ((_itemsProcessed * 100) / (_itemsLeft + _itemsProcessed));
            return percent;
        }
    }
}
