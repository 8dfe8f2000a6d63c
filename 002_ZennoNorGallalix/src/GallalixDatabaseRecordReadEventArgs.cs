/*
 * Reports one database record that was read, together with the address of the device that owns it
 * and the memory address it came from. All three are set in the constructor and exposed read-only.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class GallalixDatabaseRecordReadEventArgs : EventArgs
    {
        private GallalixDatabaseRecord _record;
        /// <summary>
        /// The constructor replaces these invalid-address initializers with its arguments.
        /// </summary>
        private GallalixAddress _owner = GallalixAddress.InvalidAddress;
        private GallalixMemoryAddress _memoryAddress = GallalixMemoryAddress.InvalidAddress;

        public GallalixDatabaseRecordReadEventArgs(GallalixDatabaseRecord record, GallalixAddress owner, GallalixMemoryAddress memAddress)
        {
            _record = record;
            _owner = owner;
            _memoryAddress = memAddress;
        }

        public GallalixDatabaseRecord Record
        {
            get { return _record; }
        }

        public GallalixAddress Owner
        {
            get { return _owner; }
        }

        public GallalixMemoryAddress MemoryAddress
        {
            get { return _memoryAddress; }
        }
    }
}
