/*
 * Database managers for two device protocol variants, built on GallalixDatabaseManagerC. Both
 * mainly supply a protocol-specific connector. The 01s variant also fixes its sequence numbers and
 * rereads a dirty database before saving, and it inherits its connector from
 * GallalixDatabaseManager01.
 */
using log4net;

namespace ZennoNor.Gallalix.Database
{
	public class GallalixDatabaseManager01 : GallalixDatabaseManagerC
	{
		public GallalixDatabaseManager01(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress) 
			: base(db, deviceAddress, gallalix, startAddress)
		{
		}
		public GallalixDatabaseManager01(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress, bool matchData3)
			: base(db, deviceAddress, gallalix, startAddress, matchData3)
		{
		}
		#region IGallalixDatabaseManager Members

		public override IGallalixDatabaseConnector GetConnector()
		{
			// The connector gets this manager's device address, IGallalix instance and first
			// record address, so it works on the same device memory this manager reads and writes.
			return new GallalixDatabaseConnector01(_address, _gallalix, _deviceFirstRecordAddress);
		}

		#endregion
    }
    /// <summary>
    /// Gallalix database manager for 01 s protocol devices.
    /// </summary>
    public class GallalixDatabaseManager01s : GallalixDatabaseManager01
    {
		public GallalixDatabaseManager01s(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress) 
			: base(db, deviceAddress, gallalix, startAddress)
		{
		}

        /// <summary>
        /// Both sequence-number overrides return a fixed 1 instead of reading or advancing a value
        /// on the device.
        /// </summary>
        protected override byte? GetDeviceDatabaseSequenceNumber()
        {
            return (byte)1;
        }

        protected override byte? UpdateDatabaseSequenceNumber()
        {
            return (byte)1;
        }

        protected override bool ReadDatabaseFromDevice(bool forceRead)
        {
            return base.ReadDatabaseFromDevice(forceRead);
        }

        protected override bool SyncDatabaseFromDevice(bool forceRead, bool write)
        {
            return base.SyncDatabaseFromDevice(forceRead, write);
        }

        protected override bool SaveDatabaseToDevice(bool forceSave)
        {
            //Reread a dirty database before saving, to fully recreate it
            if (IsDatabaseDirty() && !forceSave)
                ReadDatabaseFromDevice(true);
            // forceSave is passed on unchanged, so a forced save skips the reread and writes the
            // in-memory database as it stands.
            return base.SaveDatabaseToDevice(forceSave);
        }
    }
}
