using System;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// The interface is the layer avaliable in the public namespace
    /// to an outside source such as a UI.
    /// </summary>
    public interface IGallalixDatabaseManager
    {
        /// <summary>
        /// Occurs when the database has changed.
        /// </summary>
        event EventHandler DatabaseChanged;

        /// <summary>
        /// Reads the database from the device.
        /// </summary>
        /// <param name="forceRead">if set to <c>true </c>the data is not extracted from cache.</param>
        /// <returns></returns>
        bool ReadDatabaseFromDevice(bool forceRead);

        /// <summary>
        /// Reads a full dump when readDBDump is true; otherwise only a plain read happens and write
        /// is ignored. The device lock is held for the whole call.
        /// </summary>
        bool SyncDatabaseFromDevice(bool forceRead, bool write, bool readDBDump);

        IGallalixDatabaseConnector GetConnector();

        bool SaveDatabaseToDevice(bool forceSave);

        DBIncrementTracking StartIncrementalReadDatabaseFromDevice(bool forceRead);

        DBIncrementTracking StartIncrementalSaveDatabaseToDevice(bool forceSave);

        int MaxSize { get; }

        int InUse { get; }

        GallalixMemoryAddress FirstAllLinkAddress { get; }

        DatabaseStatus DatabaseStatus { get; }

        /// <summary>
        /// Returns -1 when no local database exists.
        /// </summary>
        int GetLocalDatabaseSequenceNumber();

        /// <summary>
        /// A device counter that cannot be read comes back as 0.
        /// </summary>
        int GetDeviceDatabaseSequenceNumber();

        /// <summary>
        /// Returns true only if the local counter still equals oldSequenceNumber and the counter
        /// then read from the device equals expectedSquenceNumber.
        /// </summary>
        bool RefreshLocalDatabaseSequenceNumber(int oldSequenceNumber, int expectedSquenceNumber);

        bool IsDatabaseDirty();

        bool RestoreFromDevice();

        bool RestoreFromLocal();

        ReadOnlyCollection<DatabaseRecordInfo> GetAllRecords();

        ReadOnlyCollection<DatabaseRecordInfo> GetAllInUseRecords();

        ReadOnlyCollection<DatabaseRecordInfo> GetControllers();

        ReadOnlyCollection<DatabaseRecordInfo> GetResponders();

        bool AddRecord(GallalixDatabaseRecord record);

        bool DeleteRecord(GallalixDatabaseRecord record);

        bool DeleteAllRecordsForAddress(GallalixAddress address);

        void FireDatabaseChangedEvent_Args(EventArgs e);

    }
}
