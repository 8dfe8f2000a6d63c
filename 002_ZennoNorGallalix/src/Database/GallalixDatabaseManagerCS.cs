/*
 * Database manager that builds on GallalixDatabaseManagerC and differs only in returning a
 * GallalixDatabaseConnectorCS from GetConnector.
 */
using log4net;

namespace ZennoNor.Gallalix.Database
{
	public class GallalixDatabaseManagerCS : GallalixDatabaseManagerC
	{
		public GallalixDatabaseManagerCS(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress)
			: base(db, deviceAddress, gallalix, startAddress)
		{
		}
		public GallalixDatabaseManagerCS(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress, bool matchData3)
			: base(db, deviceAddress, gallalix, startAddress, matchData3)
		{
		}
        #region IGallalixDatabaseManager Members

        public override IGallalixDatabaseConnector GetConnector()
        {
            // The connector shares this manager's device address, IGallalix instance and first
            // record address, so both act on the same device memory.
            return new GallalixDatabaseConnectorCS(_address, _gallalix, _deviceFirstRecordAddress);
        }

        #endregion
    }
}
