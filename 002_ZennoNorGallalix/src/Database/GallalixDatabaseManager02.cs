namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// Manages the GALLALIX Device Address Database 2
    /// </summary>
    public class GallalixDatabaseManager02 : GallalixDatabaseManagerC
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="db">Database that will be updated.</param>
        /// <param name="deviceAddress">Address of Gallalix device</param>
        /// <param name="gallalix">Interface to use to perform inter plm transactions.</param>
        /// <param name="startAddress">Address to start memory reads.</param>
        public GallalixDatabaseManager02(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress) :
            base(db, deviceAddress, gallalix, startAddress)
        {
        }

        /// <summary>
        /// COnstructor
        /// </summary>
        /// <param name="db">Database that will be updated.</param>
        /// <param name="deviceAddress">Address of Gallalix device</param>
        /// <param name="gallalix">Interface to use to perform inter plm transactions.</param>
        /// <param name="startAddress">Address to start memory reads.</param>
        /// <param name="matchData3">Match data3 values for the update and delete process if the entries are managed by the ctions/proxy address.</param>
        public GallalixDatabaseManager02(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress, bool matchData3) :
            base(db, deviceAddress, gallalix, startAddress, matchData3)
        {
        }

        /// <summary>
        /// Each call returns a new connector, so no connector state carries over between read or
        /// write passes.
        /// </summary>
        public override IGallalixDatabaseConnector GetConnector()
        {
            // This manager variant always pairs with GallalixDatabaseConnector03, which takes the
            // device address, the interface and the first record address from the base class.
            return new GallalixDatabaseConnector03(_address, _gallalix, _deviceFirstRecordAddress);
        }
        #endregion
    }
}
