/*
 * Stands in for a device with no database. Every query reports an empty, synchronized table of
 * size zero with an invalid first address. Read, sync, save and restore-from-local calls report
 * success without doing anything, while calls that add, delete or restore records from the device
 * report failure. The connector and incremental-tracker getters return null, so callers must check
 * for null before using them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// Used when we are requesting a database manager for a device that doesn't exist
    /// </summary>
    public class NullDatabaseManager : IGallalixDatabaseManager
    {
        // A readonly, empty list to return when ever we get calls to GetControllers or GetResponders
        static ReadOnlyCollection<DatabaseRecordInfo> _emptyRecordsList = new List<DatabaseRecordInfo>().AsReadOnly();

        #region IGallalixDatabaseManager Members

        /// <summary>
        /// Handlers are stored, but nothing in this class raises the event, because
        /// FireDatabaseChangedEvent_Args is empty.
        /// </summary>
        event EventHandler _databaseChanged;
        public event EventHandler DatabaseChanged
        {
            add { _databaseChanged += value; }
            remove { _databaseChanged -= value; }
        }

        /// <summary>
        /// Reachable only through the interface, and it returns null, so there is no connector to
        /// read or write through.
        /// </summary>
        IGallalixDatabaseConnector IGallalixDatabaseManager.GetConnector()
        {
            return null;
        }

        public bool ReadDatabaseFromDevice(bool forceRead)
        {
            return true;
        }

        public bool SyncDatabaseFromDevice(bool forceRead, bool write, bool readDBDump) {
            return true;
        }
 
        public bool SaveDatabaseToDevice(bool forceSave)
        {
            return true;
        }

        /// <summary>
        /// Returns null rather than a tracker, so there is no DBIncrementTracking to step or
        /// dispose and no OnFinished callback.
        /// </summary>
        public DBIncrementTracking StartIncrementalReadDatabaseFromDevice(bool forceRead) {
            return null;
        }

        public DBIncrementTracking StartIncrementalSaveDatabaseToDevice(bool forceSave) {
            return null;
        }

        public int MaxSize
        {
            get { return 0; }
        }

        public int InUse
        {
            get { return 0; }
        }

        public GallalixMemoryAddress FirstAllLinkAddress
        {
            get { return GallalixMemoryAddress.InvalidAddress; }
        }

        public int GetLocalDatabaseSequenceNumber()
        {
            return 1;
        }

        public bool RefreshLocalDatabaseSequenceNumber(int oldSequenceNumber, int expectedSquenceNumber)
        {
            return true;
        }

        public int GetDeviceDatabaseSequenceNumber()
        {
            return 1;
        }

        public bool IsDatabaseDirty()
        {
            return false;
        }

        DatabaseStatus IGallalixDatabaseManager.DatabaseStatus
        {
            get { return DatabaseStatus.Synchronized; }
        }

        /// <summary>
        /// All four list getters share one static, empty, read-only list, so every call returns the
        /// same instance.
        /// </summary>
        public ReadOnlyCollection<DatabaseRecordInfo> GetAllRecords()
        {
            return _emptyRecordsList;
        }

        public ReadOnlyCollection<DatabaseRecordInfo> GetAllInUseRecords()
        {
            return _emptyRecordsList;
        }

        public ReadOnlyCollection<DatabaseRecordInfo> GetControllers()
        {
            return _emptyRecordsList;
        }

        public ReadOnlyCollection<DatabaseRecordInfo> GetResponders()
        {
            return _emptyRecordsList;
        }

        public bool AddRecord(GallalixDatabaseRecord record)
        {
            return false;
        }

        public bool DeleteRecord(GallalixDatabaseRecord record)
        {
            return false;
        }

        public bool DeleteAllRecordsForAddress(GallalixAddress address) {
            return false;
        }

        /// <summary>
        /// RestoreFromDevice reports failure, while RestoreFromLocal below reports success.
        /// </summary>
        public bool RestoreFromDevice() {
            return false;
        }

        public bool RestoreFromLocal() {
            return true;
        }

        public virtual void FireDatabaseChangedEvent_Args(EventArgs e) {
        }

        #endregion
    }
}
