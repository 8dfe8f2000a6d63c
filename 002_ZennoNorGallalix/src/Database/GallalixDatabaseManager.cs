using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZennoNor.Logging;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// The GallalixDatabaseManager is the parent class for a database.
    /// </summary>
    public abstract class GallalixDatabaseManager : IGallalixDatabaseManager
    {
        /// <summary>
        /// The application log.
        /// </summary>
        protected static readonly ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");

        /// <summary>
        /// Pause depth. Change notices fire only when this is zero or below. Pause and resume calls
        /// must be paired.
        /// </summary>
        private int _pause;

        /// <summary>
        /// The GallalixDatabase object.
        /// </summary>
        protected GallalixDatabase _database;

        /// <summary>
        /// This locks access to the GallalixDatabase object
        /// so no threads can corrupt this object.
        /// </summary>
        protected object _dbSyncObject;

        /// <summary>
        /// This locks access to the remote device to serialize calls.
        /// </summary>
        protected object _deviceLock = new object();

        /// <summary>
        /// if set to <c>true</c> [match agains data3].
        /// </summary>
        protected bool _matchData3;

        /// <summary>
        /// The starting GallalixMemoryAddress of the database.
        /// </summary>
        protected GallalixMemoryAddress _deviceFirstRecordAddress;

        /// <summary>
        /// The database changed event.
        /// </summary>
        private event EventHandler _databaseChanged = null;

        /// <summary>
        /// Set when a change happens while paused, so that the last resume raises one notice in
        /// place of all the missed ones.
        /// </summary>
        private bool _databaseChangedWhilePaused = false;

        /// <summary>
        /// Override these functions for the devices that will use the GallalixDatabase
        /// parent class.
        /// </summary>
        /// <param name="forceRead">if set to <c>true</c> [force read].</param>
        /// <returns></returns>
        protected abstract bool ReadDatabaseFromDevice(bool forceRead);

        /// <summary>
        /// Syncs the database from device.
        /// </summary>
        /// <param name="forceRead">if set to <c>true</c> the data is not extracted from cache.</param>
        /// <param name="write">if set to <c>true</c> allow writes.</param>
        /// <returns></returns>
        protected abstract bool SyncDatabaseFromDevice(bool forceRead, bool write);

        /// <summary>
        /// The public interface wrappers call this while holding _deviceLock, so overrides can
        /// assume device access is serialized.
        /// </summary>
        protected abstract bool SaveDatabaseToDevice(bool forceSave);

        protected abstract DBIncrementTracking StartIncrementalReadDatabaseFromDevice(bool forceRead);

        protected abstract DBIncrementTracking StartIncrementalSaveDatabaseToDevice(bool forceSave);

        /// <summary>
        /// Returns the database connector.
        /// we expect this to be a bad name but it is so consumers
        /// have a chance to connect to the device.
        /// </summary>
        /// <returns></returns>
        public abstract IGallalixDatabaseConnector GetConnector();

        /// <summary>
        /// Null means the counter could not be read from the device.
        /// </summary>
        protected abstract byte? GetDeviceDatabaseSequenceNumber();

        /// <summary>
        /// Asks the device to move its counter on and returns the new value, or null if that fails.
        /// </summary>
        protected abstract byte? UpdateDatabaseSequenceNumber();

        #region Public functions
        /// <summary>
        /// Initializes a new instance of the <see cref="GallalixDatabaseManager"/> class.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="startAddress">The start address.</param>
        public GallalixDatabaseManager(GallalixDatabase db, GallalixMemoryAddress startAddress)
        {
            _database = db;
            // The database's own SyncRoot is shared as the lock, so code that locks the database
            // directly serializes with this class.
            _dbSyncObject = db.SyncRoot;
            _deviceFirstRecordAddress = startAddress;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GallalixDatabaseManager" /> class.
        /// </summary>
        /// <param name="db">The db.</param>
        /// <param name="startAddress">The start address.</param>
        /// <param name="matchData3">if set to <c>true</c> [match agains data3].</param>
        public GallalixDatabaseManager(GallalixDatabase db, GallalixMemoryAddress startAddress, bool matchData3)
            : this(db, startAddress)
        {
            _matchData3 = matchData3;
        }

        /// <summary>
        /// Occurs when the database has changed.
        /// </summary>
        event EventHandler IGallalixDatabaseManager.DatabaseChanged
        {
            add
            {
                _databaseChanged += value;
            }
            remove
            {
                _databaseChanged -= value;
            }
        }

        /// <summary>
        /// Reads the database from device.
        /// </summary>
        /// <param name="forceRead">if set to <c>true</c> the data is not extracted from cache.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.ReadDatabaseFromDevice(bool forceRead)
        {
            // Device calls are serialized on _deviceLock, which is separate from _dbSyncObject, so
            // local reads are not blocked during slow device I/O.
            lock (_deviceLock)
            {
                return ReadDatabaseFromDevice(forceRead);
            }
        }

        /// <summary>
        /// Syncs the database from device.
        /// </summary>
        /// <param name="forceRead">if set to <c>true</c> the data is not extracted from cache.</param>
        /// <param name="write">if set to <c>true</c> allow writes.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.SyncDatabaseFromDevice(bool forceRead, bool write, bool readDBDump)
        {
            lock (_deviceLock)
            {
                if (readDBDump)
                {
                    return SyncDatabaseFromDevice(forceRead, write);
                }
                else
                {
                    return ReadDatabaseFromDevice(forceRead);
                }
            }
        }

        /// <summary>
        /// Gets the database connector.
        /// </summary>
        /// <returns></returns>
        IGallalixDatabaseConnector IGallalixDatabaseManager.GetConnector()
        {
            lock (_deviceLock)
            {
                return GetConnector();
            }
        }

        /// <summary>
        /// Saves the database to device.
        /// </summary>
        /// <param name="forceSave">if set to <c>true</c> force save.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.SaveDatabaseToDevice(bool forceSave)
        {
            lock (_deviceLock)
            {
                return SaveDatabaseToDevice(forceSave);
            }
        }

        /// <summary>
        /// Starts to incrementally read a device's database from the device.        
        /// </summary>
        /// <param name="forceRead">if set to <c>true</c> force read.</param>
        /// <returns></returns>
        DBIncrementTracking IGallalixDatabaseManager.StartIncrementalReadDatabaseFromDevice(bool forceRead)
        {
            // Unlike the full read and save, the incremental starts do not take _deviceLock.
            return StartIncrementalReadDatabaseFromDevice(forceRead);
        }

        /// <summary>
        /// Starts incrementally writing a device's database to the device.
        /// </summary>
        /// <param name="forceSave">if set to <c>true</c> force save.</param>
        /// <returns></returns>
        DBIncrementTracking IGallalixDatabaseManager.StartIncrementalSaveDatabaseToDevice(bool forceSave)
        {
            return StartIncrementalSaveDatabaseToDevice(forceSave);
        }

        /// <summary>
        /// Gets the size of the database.
        /// </summary>
        /// <value>
        /// The size of the max.
        /// </value>
        int IGallalixDatabaseManager.MaxSize
        {
            get
            {
                return _database.Capacity;
            }
        }

        /// <summary>
        /// Gets the number of locations in the database that are used.
        /// </summary>
        /// <value>
        /// The number of in in use.
        /// </value>
        int IGallalixDatabaseManager.InUse
        {
            get
            {
                return GetInUseCount();
            }
        }

        /// <summary>
        /// Gets the first all link address.
        /// </summary>
        /// <value>
        /// The first all link address.
        /// </value>
        GallalixMemoryAddress IGallalixDatabaseManager.FirstAllLinkAddress
        {
            get
            {
                return _deviceFirstRecordAddress;
            }
        }

        /// <summary>
        /// Gets the local database sequence number.
        /// </summary>
        /// <returns></returns>
        int IGallalixDatabaseManager.GetLocalDatabaseSequenceNumber()
        {
            return GetLocalDatabaseSequenceNumber();
        }

        /// <summary>
        /// Refreshes the local database sequence number.
        /// </summary>
        /// <param name="oldSequenceNumber">The old sequence number.</param>
        /// <param name="expectedSquenceNumber">The expected squence number.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.RefreshLocalDatabaseSequenceNumber(int oldSequenceNumber, int expectedSquenceNumber)
        {
            return RefreshLocalDatabaseSequenceNumber(oldSequenceNumber, expectedSquenceNumber);
        }

        /// <summary>
        /// Gets the device database sequence number.
        /// </summary>
        /// <returns></returns>
        int IGallalixDatabaseManager.GetDeviceDatabaseSequenceNumber()
        {
            lock (_deviceLock)
            {
                byte? retVal = this.GetDeviceDatabaseSequenceNumber();
                if (!retVal.HasValue)
                {
                    // An unreadable counter is reported as 0, the same value the sequence checks
                    // treat as unknown.
                    return 0;
                }
                else
                {
                    return retVal.Value;
                }
            }
        }

        /// <summary>
        /// Determines whether [is database dirty].
        /// </summary>
        /// <returns></returns>
        bool IGallalixDatabaseManager.IsDatabaseDirty()
        {
            return IsDatabaseDirty();
        }

        /// <summary>
        /// Gets the database status.
        /// </summary>
        /// <value>
        /// The database status.
        /// </value>
        DatabaseStatus IGallalixDatabaseManager.DatabaseStatus
        {
            get
            {
                return _database.Status;
            }
        }

        /// <summary>
        /// Restores the database from device.
        /// </summary>
        /// <returns></returns>
        bool IGallalixDatabaseManager.RestoreFromDevice()
        {
            return RestoreFromDevice();
        }

        /// <summary>
        /// Restores the database from the local database file.
        /// </summary>
        /// <returns></returns>
        bool IGallalixDatabaseManager.RestoreFromLocal()
        {
            return RestoreFromLocal();
        }

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DatabaseRecordInfo> IGallalixDatabaseManager.GetAllRecords()
        {
            return GetAllRecords();
        }

        /// <summary>
        /// Gets all in use records.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DatabaseRecordInfo> IGallalixDatabaseManager.GetAllInUseRecords()
        {
            return GetAllInUseRecords();
        }

        /// <summary>
        /// Gets the controller records.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DatabaseRecordInfo> IGallalixDatabaseManager.GetControllers()
        {
            return GetControllers();
        }

        /// <summary>
        /// Gets the responder records.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DatabaseRecordInfo> IGallalixDatabaseManager.GetResponders()
        {
            return GetResponders();
        }

        /// <summary>
        /// Adds a record to the database.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.AddRecord(GallalixDatabaseRecord record)
        {
            return AddRecord(record);
        }

        /// <summary>
        /// Deletes a record from the database.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.DeleteRecord(GallalixDatabaseRecord record)
        {
            return DeleteRecord(record);
        }

        /// <summary>
        /// Deletes all records for an address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        bool IGallalixDatabaseManager.DeleteAllRecordsForAddress(GallalixAddress address)
        {
            return DeleteAllRecordsForAddress(address);
        }
        #endregion

        #region Protected functions

        /// <summary>
        /// Gets the record count in use.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetInUseCount()
        {
            int retVal = 0;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                foreach (GallalixDatabaseRecordSet recSet in records)
                {
                    // Counts the current version of each slot, so a pending delete already lowers
                    // the count before the device is written.
                    if (recSet != null && recSet.CurrentRecord != null && recSet.CurrentRecord.RecordControl.InUse)
                    {
                        retVal++;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <returns></returns>
        protected virtual ReadOnlyCollection<DatabaseRecordInfo> GetAllRecords()
        {
            List<DatabaseRecordInfo> retVal = new List<DatabaseRecordInfo>();

            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                foreach (GallalixDatabaseRecordSet recSet in records)
                {
                    // Empty slots are skipped, as in the other listings.
                    if (recSet == null)
                    {
                        continue;
                    }
                    else
                    {
                        if (recSet.DeviceRecord != null && recSet.PendingRecord == null) //synchronized
                        {
                            retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.Synchronized));
                        }
                        else if (recSet.PendingRecord != null && recSet.DeviceRecord == null) //pending write
                        {
                            retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                        }
                        else if (recSet.DeviceRecord != null && recSet.PendingRecord != null) //its going to be an update or delete
                        {
                            // Both versions exist. If they are the same link, the pending one is
                            // an update, or a delete when it is marked not in use. If they differ,
                            // the slot is being overwritten.
                            bool bMatch = AreRecordsAMatch(recSet.DeviceRecord, recSet.PendingRecord);
                            if (bMatch) //update or delete
                            {
                                if (recSet.PendingRecord.RecordControl.InUse) //update
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingUpdate));
                                }
                                else //delete                         
                                {
                                    // A delete is shown with the device version, because the
                                    // pending version only carries the cleared in-use flag.
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                }
                            }
                            else //unavoidable write
                            {
                                // Only the new record is listed here. The device record being
                                // overwritten is not reported as a delete in this listing.
                                retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                            }
                        }
                    }
                }
            }
            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Gets all in use records.
        /// </summary>
        /// <returns></returns>
        protected virtual ReadOnlyCollection<DatabaseRecordInfo> GetAllInUseRecords()
        {
            List<DatabaseRecordInfo> retVal = new List<DatabaseRecordInfo>();

            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                foreach (GallalixDatabaseRecordSet recSet in records)
                {
                    if (recSet != null)
                    {
                        // Synchronized records are shown only if in use. Pending writes are shown
                        // whatever their in-use flag.
                        if (recSet.DeviceRecord != null && recSet.PendingRecord == null) //Status.Synchronized
                        {
                            if (recSet.DeviceRecord.RecordControl.InUse)
                            {
                                retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.Synchronized));
                            }

                        }
                        else if (recSet.PendingRecord != null && recSet.DeviceRecord == null) //Status.PendingWrite
                        {
                            retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                        }
                        else if (recSet.DeviceRecord != null && recSet.PendingRecord != null) //Update or Delete
                        {
                            bool bMatch = this.AreRecordsAMatch(recSet.DeviceRecord, recSet.PendingRecord);
                            if (bMatch) //Update or Delete
                            {
                                if (!recSet.PendingRecord.RecordControl.InUse) //Delete
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                }
                                else //Update
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingUpdate));
                                }
                            }
                            else //Write (with delete unavoidable)
                            {
                                // The displaced device record is reported as its own pending
                                // delete when it is in use, so one slot can produce two entries.
                                retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                                if (recSet.DeviceRecord.RecordControl.InUse)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                }
                            }
                        }
                    }
                }
            }
            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Gets the controller records.
        /// </summary>
        /// <returns></returns>
        protected virtual ReadOnlyCollection<DatabaseRecordInfo> GetControllers()
        {
            List<DatabaseRecordInfo> retVal = new List<DatabaseRecordInfo>();

            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                foreach (GallalixDatabaseRecordSet recSet in records)
                {
                    if (recSet != null)
                    {
                        if (recSet.DeviceRecord != null && recSet.PendingRecord == null) //Status.Synchronized
                        {
                            // Controller filtering is applied separately to each version, because
                            // in the overwrite case the pending and device records may differ in
                            // role.
                            if (recSet.DeviceRecord.RecordControl.Controller)
                            {
                                if (recSet.DeviceRecord.RecordControl.InUse)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.Synchronized));
                                }
                            }
                        }
                        else if (recSet.PendingRecord != null && recSet.DeviceRecord == null) //Status.PendingWrite
                        {
                            if (recSet.PendingRecord.RecordControl.Controller)
                            {
                                retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                            }
                        }
                        else if (recSet.DeviceRecord != null && recSet.PendingRecord != null) //Update or Delete
                        {
                            bool bMatch = this.AreRecordsAMatch(recSet.DeviceRecord, recSet.PendingRecord);
                            if (bMatch) //Update or Delete
                            {
                                if (!recSet.PendingRecord.RecordControl.InUse) //Delete
                                {
                                    if (recSet.DeviceRecord.RecordControl.Controller)
                                    {
                                        retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                    }
                                }
                                else //Update
                                {
                                    if (recSet.PendingRecord.RecordControl.Controller)
                                    {
                                        retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingUpdate));
                                    }
                                }
                            }
                            else //Write (with delete unavoidable)
                            {
                                if (recSet.PendingRecord.RecordControl.Controller)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                                }
                                if (recSet.DeviceRecord.RecordControl.Controller && recSet.DeviceRecord.RecordControl.InUse)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                }
                            }
                        }
                    }
                }
            }
            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Gets the responder records.
        /// </summary>
        /// <returns></returns>
        protected virtual ReadOnlyCollection<DatabaseRecordInfo> GetResponders()
        {
            List<DatabaseRecordInfo> retVal = new List<DatabaseRecordInfo>();

            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                foreach (GallalixDatabaseRecordSet recSet in records)
                {
                    if (recSet != null)
                    {
                        // The responder test is part of the branch condition here. A synchronized
                        // controller therefore falls through to the next branches, which then fail
                        // on their null checks.
                        if (recSet.DeviceRecord != null && recSet.PendingRecord == null && recSet.DeviceRecord.RecordControl.Controller == false) //Status.Synchronized
                        {
                            if (recSet.DeviceRecord.RecordControl.InUse)
                            {
                                retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.Synchronized));
                            }

                        }
                        else if (recSet.PendingRecord != null && recSet.DeviceRecord == null && recSet.PendingRecord.RecordControl.Controller == false) //Status.PendingWrite
                        {
                            retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                        }
                        else if (recSet.DeviceRecord != null && recSet.PendingRecord != null) //Update or Delete
                        {
                            bool bMatch = this.AreRecordsAMatch(recSet.DeviceRecord, recSet.PendingRecord);
                            if (bMatch) //Update or Delete
                            {
                                if (!recSet.PendingRecord.RecordControl.InUse) //Delete
                                {
                                    if (recSet.DeviceRecord.RecordControl.Controller == false)
                                    {
                                        retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                    }
                                }
                                else //Update
                                {
                                    if (recSet.PendingRecord.RecordControl.Controller == false)
                                    {
                                        retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingUpdate));
                                    }
                                }
                            }
                            else //Write (with delete unavoidable)
                            {
                                if (recSet.PendingRecord.RecordControl.Controller == false)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.PendingRecord, LinkStatus.PendingWrite));
                                }
                                if (recSet.DeviceRecord.RecordControl.Controller == false && recSet.DeviceRecord.RecordControl.InUse)
                                {
                                    retVal.Add(new DatabaseRecordInfo(recSet.DeviceRecord, LinkStatus.PendingDelete));
                                }
                            }
                        }
                    }
                }
            }
            return retVal.AsReadOnly();
        }

        /// <summary>
        /// Adds an gallalix record to the record set represented in this class
        /// and it is pending a device update.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected bool AddRecord(GallalixDatabaseRecord record)
        {
            // The change notice is raised only when the record set reports that it changed.
            bool retVal = AddRecordInternal(record);
            if (retVal)
            {
                FireDatabaseChangedEvent();
            }

            return retVal;
        }

        /// <summary>
        /// Adds an gallalix record to the record set represented in this class
        /// and it is pending a device update.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected virtual bool AddRecordInternal(GallalixDatabaseRecord record)
        {
            bool bRet = false;
            int recordIndex;
            lock (_dbSyncObject)
            {
                // Reuses the slot of a record that matches on address, group, role and,
                // optionally, Data3. Otherwise it takes the first free slot, or appends while
                // capacity remains.
                recordIndex = GetMatchingRecordIndex(record);
                if (recordIndex == -1)
                    recordIndex = GetNextAvailableRecordIndex(0);

                // -1 means the database is full. Nothing is stored, but the add is still logged
                // with index -1.
                if (recordIndex > -1)
                {
                    if (_database[recordIndex] == null)
                        _database[recordIndex] = new GallalixDatabaseRecordSet();

                    bRet = _database[recordIndex].Update(record);
                    if (_database[recordIndex].IsDirty)
                    {
                        // Any dirty slot marks the whole database as pending synchronization.
                        _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                    }
                }
                log.DebugFormat("Added record[{0}]: {1}", recordIndex, record);
            }
            return bRet;
        }

        /// <summary>
        /// Override for protected function for device specific
        /// </summary>
        /// <param name="index"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        protected virtual bool AddRecordInternalWithIndex(int index, GallalixDatabaseRecord record)
        {
            // A caller-given index is used as is, with no check against capacity or current
            // contents. -1 means take the next free slot.
            bool bRet = false;
            lock (_dbSyncObject)
            {
                if (index == -1)
                {
                    index = GetNextAvailableRecordIndex(0);
                }

                if (index > -1)
                {
                    if (_database[index] == null)
                    {
                        _database[index] = new GallalixDatabaseRecordSet();
                    }

                    bRet = _database[index].Update(record);
                    if (_database[index].IsDirty)
                    {
                        _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                    }
                }
                log.DebugFormat("Added record[{0}]: {1}", index, record);
            }
            return bRet;
        }

        /// <summary>
        /// Deletes a record and marks the database as pending sync.
        /// If this is a record that doesn't exist in the device
        /// already then it is deleted.
        /// </summary>
        /// <param name="Record">The GallalixDatabaseRecord to delete</param>
        /// <returns>True if the record was found in the database</returns>
        protected bool DeleteRecord(GallalixDatabaseRecord record)
        {
            bool retVal = false;
            retVal = DeleteRecordInternal(record);
            // The notice is raised even when no record was found.
            FireDatabaseChangedEvent();
            return retVal;
        }

        /// <summary>
        /// Deletes a record and marks the database as pending sync.
        /// If this is a record that doesn't exist in the device
        /// already then it is deleted.
        /// </summary>
        /// <param name="Record">The GallalixDatabaseRecord to delete</param>
        /// <returns>True if the record was found in the database</returns>
        protected virtual bool DeleteRecordInternal(GallalixDatabaseRecord record)
        {
            bool retVal = false;
            lock (_dbSyncObject)
            {
                // Tries the device version first and then the pending version. The search is by
                // reference, so only record objects taken from this database are found.
                int index = GetDeviceRecordIndex(record);

                if (index == -1)
                {
                    index = GetPendingRecordIndex(record);
                }

                if ((index != -1) && (_database[index] != null))
                {
                    _database[index].Delete();
                    retVal = true;
                    if (_database[index].IsDirty)
                    {
                        _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                    }

                    log.DebugFormat("Deleted record[{0}]: {1}", index, record);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deletes all records for address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        protected bool DeleteAllRecordsForAddress(GallalixAddress address)
        {
            bool retVal = DeleteAllRecordsForAddressInternal(address);
            if (retVal)
            {
                // The status is set here as well as inside the internal method, because the
                // internal loop does not update it.
                _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                FireDatabaseChangedEvent();
            }

            return retVal;
        }

        /// <summary>
        /// Deletes all records for address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        protected virtual bool DeleteAllRecordsForAddressInternal(GallalixAddress address)
        {
            log.DebugFormat("Deleting all records for: {0}", address);
            bool retVal = false;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;
                if (records != null)
                {

                    for (int i = 0; i < records.Length; i++)
                    {
                        // Only in-use current records for this address are deleted. retVal is true
                        // if at least one Delete call succeeded.
                        if (records[i] != null &&
                            records[i].CurrentRecord != null &&
                            records[i].CurrentRecord.DeviceID != null &&
                            records[i].CurrentRecord.RecordControl != null &&
                            records[i].CurrentRecord.DeviceID == address &&
                            records[i].CurrentRecord.RecordControl.InUse == true &&
                            records[i].Delete() == true)
                        {
                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Updates the record from device at a specific index.  This happens when a database
        /// dump is done.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="record">The record.</param>
        protected bool UpdateFromDevice(int index, GallalixDatabaseRecord record)
        {
            bool retVal = false;
            retVal = UpdateFromDeviceInternal(index, record);
            if (retVal)
            {
                FireDatabaseChangedEvent();
            }
            // Always returns true, whatever the internal update returned. Only the notice depends
            // on that result.
            return true;
        }

        /// <summary>
        /// Updates the record from device at a specific index.  This happens when a db record request
        /// is done.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="record">The record.</param>
        protected bool UpdateFromDevice(int index, GallalixDatabaseRecord record, bool force)
        {
            // This overload never raises a change notice.
            return UpdateFromDeviceInternal(index, record, force);
        }

        /// <summary>
        /// A slot past capacity counts as not different, and an empty slot counts as different.
        /// Otherwise the record set's Compare decides.
        /// </summary>
        protected bool IsRecDifferentFromDevice(int index, GallalixDatabaseRecord record)
        {
            if (index >= _database.Capacity)
            {
                return false;
            }
            if (_database[index] == null)
            {
                return true;
            }
            // The result of Compare is returned as is.
            return _database[index].Compare(record);
        }

        /// <summary>
        /// Protected function for device specific override
        /// </summary>
        /// <param name="index"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        protected virtual bool UpdateFromDeviceInternal(int index, GallalixDatabaseRecord record)
        {
            bool retVal = false;
            GallalixDatabaseRecord reloadRecord = null;

            lock (_dbSyncObject)
            {
                // Only the upper bound is checked. A negative index is not checked here.
                if (index >= _database.Capacity)
                {
                    log.ErrorFormat("Record index out of range, index:{0}, max allowed:{1}", index, _database.Capacity - 1);
                    return false;
                }

                GallalixDatabaseRecordSet setRecord = _database[index];
                if (setRecord == null)
                {
                    _database[index] = new GallalixDatabaseRecordSet();
                    setRecord = _database[index];
                }
                else if (setRecord.IsNewRecord)
                {
                    // We could get an update with force == true, in which case we want to keep the pending record
                    // and reload it after the update has completed.
                    reloadRecord = setRecord.PendingRecord.Clone();
                    setRecord.Delete();
                }
                retVal = setRecord.UpdateFromDevice(record);
            }

            // The re-add runs outside the first lock section, but AddRecordInternalWithIndex takes
            // the same lock again.
            if (reloadRecord != null)
            {
                retVal = true;
                // Puts the saved record back into the same slot as pending, over the device record
                // just stored.
                AddRecordInternalWithIndex(index, reloadRecord);
            }
            return retVal;
        }

        /// <summary>
        /// Protected function for device specific override
        /// </summary>
        /// <param name="index"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        protected virtual bool UpdateFromDeviceInternal(int index, GallalixDatabaseRecord record, bool force)
        {
            bool retVal = false;
            // A forced update writes the device record straight into the slot and does not keep a
            // new local record there.
            if (force)
            {
                lock (_dbSyncObject)
                {
                    if (index >= _database.Capacity)
                    {
                        // This message reports the capacity itself as the limit, while the
                        // non-forced path reports capacity minus one.
                        log.ErrorFormat("Record index out of range, index:{0}, max allowed:{1}", index, _database.Capacity);
                        return false;
                    }

                    if (_database[index] == null)
                    {
                        _database[index] = new GallalixDatabaseRecordSet();
                    }

                    retVal = _database[index].UpdateFromDevice(record);
                }
            }
            else
            {
                retVal = UpdateFromDeviceInternal(index, record);
            }
            return retVal;
        }

        /// <summary>
        /// Retrieves a list of record that may be on the device but not in our database,
        /// and clears out the local memory backup.
        /// </summary>
        /// <param name="deltaReset">If true then you are re-dumping the entire database.</param>
        protected List<GallalixDatabaseRecord> GetNewRecordsFromInternalDB(bool deltaReset)
        {
            List<GallalixDatabaseRecord> retVal = new List<GallalixDatabaseRecord>();
            // Runs without taking _dbSyncObject, so callers must keep other users away for the
            // whole scan.
            for (int i = 0; i < _database.Capacity; i++)
            {
                if (_database[i] != null)
                {
                    // With deltaReset every slot is taken. Otherwise only records that exist only
                    // locally are taken.
                    if (deltaReset || _database[i].IsNewRecord)
                    {
                        // The current version is captured before Delete, because Delete changes
                        // what the slot holds.
                        retVal.Add(_database[i].CurrentRecord);
                        _database[i].Delete();
                    }
                }
            }

            if (deltaReset)
            {
                // After a full reset the database is cleared, so the returned records exist only
                // in the list.
                _database.Clear();
            }
            return retVal;
        }
        /// <summary>
        /// Sets the index of the last device record.
        /// </summary>
        /// <param name="index">The index.</param>
        protected void SetLastDeviceRecordIndex(int index)
        {
            // Refused when the database status is not one of the writable states.
            if (!CanWriteToDatabase())
            {
                log.TraceFormat("Can't write to database current status is: {0}", _database.Status);
                return;
            }
            log.TraceFormat("Clearing out database entries past {0}", index);
            int i = index;
            int newPendingIndex = i;
            lock (_dbSyncObject)
            {
                // Device-backed records at or after index are dropped, since the device ends
                // before them. Local new records are moved down so they sit one after another from
                // index. For example, with index 5, new records at 7 and 9 end up at 5 and 6.
                for (; i < _database.RecordCount; i++)
                {
                    if (_database[i] != null)
                    {
                        if (_database[i].IsNewRecord)
                        {
                            _database[newPendingIndex] = _database[i];
                            // When a record stays in place, the same slot is not cleared.
                            if (newPendingIndex != i)
                            {
                                _database[i] = null;
                            }
                            newPendingIndex++;
                        }
                        else
                        {
                            _database[i] = null;
                        }
                    }
                }
            }
        }

        protected bool IsRecordDirty(int index)
        {
            lock (_dbSyncObject)
            {
                // An empty slot counts as clean. The index is not range-checked.
                if (_database[index] != null)
                {
                    return _database[index].IsDirty;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the local database sequence number.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetLocalDatabaseSequenceNumber()
        {
            if (_database == null)
            {
                log.VerboseFormat("    There is no database to get the sequence number of");
                return -1;
            }

            return _database.SequenceNumber;
        }

        /// <summary>
        /// Refreshes the local database sequence number from the device.
        /// </summary>
        /// <param name="oldSequenceNumber">The old sequence number.</param>
        /// <param name="expectedSquenceNumber">The expected squence number.</param>
        /// <returns></returns>
        protected virtual bool RefreshLocalDatabaseSequenceNumber(int oldSequenceNumber, int expectedSquenceNumber)
        {
            int ourDBSequenceNumber = GetLocalDatabaseSequenceNumber();
            if (ourDBSequenceNumber != oldSequenceNumber)
            {
                return false;
            }

            // This also stores the device counter locally, so the local copy changes even when the
            // method returns false.
            byte? deviceSquenceNumber = this.SaveCurrentDatabaseSequenceNumber();
            if (deviceSquenceNumber.HasValue == true && deviceSquenceNumber.Value == expectedSquenceNumber)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [is database dirty].
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsDatabaseDirty()
        {
            if (_database != null)
            {
                lock (_dbSyncObject)
                {
                    GallalixDatabaseRecordSet[] recordSets = _database.Records;
                    foreach (GallalixDatabaseRecordSet recordSet in recordSets)
                    {
                        if (recordSet != null && recordSet.IsDirty)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the local copy of the DB has any records associated with 
        /// the device.  If NOT it's possible there may be some records on the device.
        /// </summary>
        /// <returns></returns>
        protected virtual bool DoesDeviceRecordExist()
        {
            if (_database != null)
            {
                lock (_dbSyncObject)
                {
                    GallalixDatabaseRecordSet[] recordSets = _database.Records;
                    foreach (GallalixDatabaseRecordSet recordSet in recordSets)
                    {
                        if (recordSet != null && recordSet.DeviceRecord != null && recordSet.DeviceRecord.RecordControl.InUse == true)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether [can write to database].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [can write to database]; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool CanWriteToDatabase()
        {
            if (_database == null)
            {
                return false;
            }

            bool retVal = false;
            // Every status not listed here blocks writes.
            switch (_database.Status)
            {
                case DatabaseStatus.None:
                case DatabaseStatus.Synchronized:
                case DatabaseStatus.PendingSynch:
                case DatabaseStatus.Synchronizing:
                    retVal = true;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Determines whether [has databased changed since last read] [the specified device database sequence].
        /// </summary>
        /// <param name="deviceDBSequence">The device database sequence.</param>
        /// <returns></returns>
        protected bool? HasDatabasedChangedSinceLastRead(byte? deviceDBSequence)
        {
            // When the caller does not supply a counter, it is read from the device.
            if (!deviceDBSequence.HasValue)
            {
                deviceDBSequence = GetDeviceDatabaseSequenceNumber();
            }

            if (!deviceDBSequence.HasValue)
            {
                log.Debug("    Unable to read device database delta.");
                return true;
            }

            log.DebugFormat("    Device DB Delta = {0}, HL DB Delta = {1}.", deviceDBSequence, _database.SequenceNumber);

            // A local counter of 0 means no read has been recorded yet, so a change is assumed.
            if (_database.SequenceNumber == 0)
            {
                return true;
            }

            // A device counter of 0 cannot be compared. The device is told to move its counter on
            // and the local counter is reset to 0, so the next check reads again.
            if (deviceDBSequence == 0 && deviceDBSequence != null)
            {
                log.Debug("    Force the device to increase its DB delta. Reset HL DB delta to 0.");
                this.UpdateDatabaseSequenceNumber();
                _database.UpdateDatabaseSequenceNumber(0);
                return true;
            }

            if (_database.SequenceNumber != deviceDBSequence || !deviceDBSequence.HasValue)
            {
                return true;
            }

            // The counters match, so the database has not changed since the last read.
            return false;
        }

        /// <summary>
        /// Saves the database sequence number from the device in the database.
        /// </summary>
        /// <returns></returns>
        protected byte? SaveCurrentDatabaseSequenceNumber()
        {
            byte? deviceDBSequenceNumber = this.GetDeviceDatabaseSequenceNumber();
            // 0 is not accepted as a valid counter. The device is asked to move it on and the new
            // value is used.
            if (!deviceDBSequenceNumber.HasValue || deviceDBSequenceNumber == 0)
            {
                deviceDBSequenceNumber = this.UpdateDatabaseSequenceNumber();
            }

            if (deviceDBSequenceNumber.HasValue)
            {
                // Locks _database itself, which is a different object from _dbSyncObject (its
                // SyncRoot).
                lock (_database)
                {
                    _database.UpdateDatabaseSequenceNumber(deviceDBSequenceNumber.Value);
                }
            }

            return deviceDBSequenceNumber;
        }

        /// <summary>
        /// Gets the index of the matching record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected virtual int GetMatchingRecordIndex(GallalixDatabaseRecord record)
        {
            int index = -1;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;

                for (int i = 0; i < records.Length; i++)
                {
                    if (records[i] != null)
                    {
                        GallalixDatabaseRecord testRecord = records[i].CurrentRecord;
                        // The first match wins. The stored record is passed second, so a null
                        // current record never matches.
                        if (AreRecordsAMatch(record, testRecord))
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }
            return index;
        }


        /// <summary>
        /// Determines whether [are records a match] [the specified record1].
        /// </summary>
        /// <param name="record1">The record1.</param>
        /// <param name="record2">The record2.</param>
        /// <returns></returns>
        protected virtual bool AreRecordsAMatch(GallalixDatabaseRecord record1, GallalixDatabaseRecord record2)
        {
            if (record1 == null || record2 == null)
                return false;

            // Records match on address, group and controller role. Data3 is compared only when
            // _matchData3 is set. Other fields, including in-use, are ignored.
            if ((record1.DeviceID == record2.DeviceID)
                && (record1.Group == record2.Group)
                && (record1.RecordControl.Controller == record2.RecordControl.Controller))
            {
                if (!_matchData3 || record1.Data3 == record2.Data3)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the index of the next available record.
        /// </summary>
        /// <param name="startIndex">The starting index of the available record.</param>
        /// <returns></returns>
        protected virtual int GetNextAvailableRecordIndex(int startIndex)
        {
            int retval = -1;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;

                // Empty slots, slots with no current record, and slots whose record is no longer
                // in use can all be reused.
                for (int i = startIndex; i < records.Length; i++)
                {
                    if (records[i] == null)   //empty slot found
                    {
                        retval = i;
                        break;
                    }

                    GallalixDatabaseRecord record = records[i].CurrentRecord;

                    if (record == null) //empty record
                    {
                        retval = i;
                        break;
                    }
                    else if (!record.RecordControl.InUse) //record no longer used
                    {
                        retval = i;
                        break;
                    }
                }

                // With no free slot inside the array, the next index is RecordCount while capacity
                // remains, or -1 when full.
                if (retval == -1 && !_database.IsFull)
                {
                    retval = _database.RecordCount;
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the number of local stored records.
        /// </summary>
        /// <returns></returns>
        protected virtual int GetLocalRecordCount()
        {
            int retVal = 0;
            lock (_dbSyncObject)
            {
                retVal = _database.RecordCount;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the index of the current record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected int GetCurrentRecordIndex(GallalixDatabaseRecord record)
        {
            int index = -1;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;

                // Compares references. With duplicates the last index found wins, because the loop
                // does not stop early.
                for (int i = 0; i < records.Length; i++)
                {
                    if (records[i] != null)
                    {
                        GallalixDatabaseRecord testRecord = records[i].CurrentRecord;
                        if (record == testRecord)
                        {
                            index = i;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Gets the index of the device (committed) record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected int GetDeviceRecordIndex(GallalixDatabaseRecord record)
        {
            int index = -1;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;

                for (int i = 0; i < records.Length; i++)
                {
                    if (records[i] != null)
                    {
                        GallalixDatabaseRecord testRecord = records[i].DeviceRecord;
                        if (record == testRecord)
                        {
                            index = i;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Gets the index of the pending record.
        /// </summary>
        /// <param name="record">The record.  </param>
        /// <returns></returns>
        protected int GetPendingRecordIndex(GallalixDatabaseRecord record)
        {
            int index = -1;
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet[] records = _database.Records;

                for (int i = 0; i < records.Length; i++)
                {
                    if (records[i] != null)
                    {
                        GallalixDatabaseRecord testRecord = records[i].PendingRecord;
                        if (record == testRecord)
                        {
                            index = i;
                        }
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Gets the device committed version of the record.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        protected GallalixDatabaseRecord GetDeviceVersion(int index)
        {
            lock (_dbSyncObject)
            {
                // The index is not range-checked here.
                GallalixDatabaseRecordSet recSet = _database[index];
                if (recSet != null)
                {
                    return recSet.DeviceRecord;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the pending version of the record.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        protected GallalixDatabaseRecord GetPendingVersion(int index)
        {
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet recSet = _database[index];
                if (recSet != null)
                {
                    return recSet.PendingRecord;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the most up to date record for the record set.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        protected GallalixDatabaseRecord GetCurrentVersion(int index)
        {
            lock (_dbSyncObject)
            {
                GallalixDatabaseRecordSet recSet = _database[index];
                if (recSet != null)
                {
                    return recSet.CurrentRecord;
                }
            }
            return null;
        }

        /// <summary>
        /// Restores all pending records as local device records
        /// </summary>
        protected virtual bool RestoreFromDevice()
        {
            try
            {
                lock (_dbSyncObject)
                {
                    // Notices are paused while the lock is held, and resumed in finally after the
                    // lock is released, so the single notice fires outside the lock.
                    PauseDBEvents();
                    if (_database != null)
                    {
                        // Drops every local record. The status is set to pending synchronization
                        // so the next sync reads the device again.
                        _database.Clear();
                        _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                    }
                }
            }
            finally
            {
                ResumeDBEvents();
            }
            return true;
        }

        /// <summary>
        /// Restores all records in the database on a local pending basis.
        /// </summary>
        protected virtual bool RestoreFromLocal()
        {
            try
            {
                lock (_dbSyncObject)
                {
                    PauseDBEvents();
                    if (_database != null)
                    {
                        GallalixDatabaseRecordSet[] recordSet = _database.Records;
                        foreach (GallalixDatabaseRecordSet irs in recordSet)
                        {
                            if (irs != null)
                            {
                                // Every record becomes pending again, so the next save rewrites
                                // the whole local copy to the device.
                                irs.SetCurrentAsPending();
                            }
                        }
                        // Clears read resume state so an incremental read does not continue from
                        // an old position.
                        _database.ResetReadResumeData();
                        _database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
                    }
                }
            }
            finally
            {
                ResumeDBEvents();
            }
            return true;
        }

        /// <summary>
        /// Fires the database changed event.
        /// </summary>
        protected virtual void FireDatabaseChangedEvent()
        {
            EventHandler eParam = this._databaseChanged;

            if (eParam != null)
            {
                // The flag is set only when a handler is attached. With no handlers, a change made
                // while paused raises nothing later.
                if (_pause <= 0)
                {
                    this._databaseChangedWhilePaused = false;
                    // Handlers run asynchronously, so they may run after the caller has returned,
                    // on another thread.
                    AsyncHelper.FireAsync(eParam, this, EventArgs.Empty);
                }
                else
                {
                    this._databaseChangedWhilePaused = true;
                }
            }
        }

        /// <summary>
        /// Fires the database changed event_ arguments.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public virtual void FireDatabaseChangedEvent_Args(EventArgs e)
        {
            EventHandler eParam = this._databaseChanged;

            if (eParam != null)
            {
                if (_pause <= 0)
                {
                    this._databaseChangedWhilePaused = false;
                    AsyncHelper.FireAsync(eParam, this, e);
                }
                else
                {
                    this._databaseChangedWhilePaused = true;
                }
            }
        }

        protected void PauseDBEvents()
        {
            System.Threading.Interlocked.Increment(ref _pause);
        }

        protected void ResumeDBEvents()
        {
            // The decrement and the flag check are separate steps, and _pause is read without
            // Interlocked when notices fire. The notice is sent once the count reaches zero.
            System.Threading.Interlocked.Decrement(ref _pause);
            if (_databaseChangedWhilePaused)
            {
                // When an outer pause is still active this only sets the flag again, so the notice
                // is kept until the outermost resume.
                this.FireDatabaseChangedEvent();
            }
        }
        #endregion
    }
}
