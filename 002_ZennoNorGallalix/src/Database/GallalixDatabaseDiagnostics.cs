namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// Read-only view over the device and pending copies of each link in an GallalixDatabase; every
    /// read takes the database's SyncRoot.
    /// </summary>
    public class GallalixDatabaseDiagnostics
    {
        private GallalixDatabase _db;

        public GallalixDatabaseDiagnostics( GallalixDatabase db )
        {
            _db = db;
        }

        /// <summary>
        /// This is a diagnostic API temporarily in place to expose the device link version of any given link if it exists. 
        /// It is not guarenteed to be in place to future versions.
        /// </summary>
        /// <param name="index">link to obtain version for</param>
        /// <returns>the device link if it exists, null otherwise</returns>
        public GallalixDatabaseRecord GetDeviceVersion( int index )
        {
            // The bounds test and the fetch run under one lock, so the slot cannot change between
            // them.
            lock ( _db.SyncRoot )
            {
                // Yields null for an index at or past RecordCount, or for an empty slot.
                if ( _db.RecordCount > index && _db[ index ] != null )
                    return _db[ index ].DeviceRecord;
            }
            return null;
        }

        /// <summary>
        /// This is a diagnostic API temporarily in place to expose the pending version of any given link if it exists. 
        /// It is not guarenteed to be in place to future versions.
        /// </summary>
        /// <param name="index">link to obtain version for</param>
        /// <returns>the pending link if it exists, null otherwise</returns>
        public GallalixDatabaseRecord GetPendingVersion( int index )
        {
            lock ( _db.SyncRoot )
            {
                if ( _db.RecordCount > index && _db[ index ] != null )
                    return _db[ index ].PendingRecord;
            }
            return null;
        }
    }
}
