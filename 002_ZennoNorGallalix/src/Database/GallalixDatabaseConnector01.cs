/*
 * Reads and writes a device's link database through the IGallalix byte interface, eight bytes per
 * record, with records laid out downward from a start address. ReadDatabase calls ReadRecord for
 * index 0, 1, 2 and so on, storing each result in a new DBRecords until it meets a never-used
 * record or a read fails. DBRecordList and DBRecordListCount then expose that collection.
 * WriteRecord first overwrites a record's first byte with a deleted control byte, then writes the
 * bytes from last to first, skipping any that match a supplied original. Each byte access is
 * retried on failure, and both result classes carry an index, a device address and a success flag.
 */
using System;
using System.Threading;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// Outcome of reading one record. The constructors that take bytes or a record mark it
    /// successful; the two-argument constructor leaves Success false and Record null.
    /// </summary>
    public class DatabaseRecordReadResult
    {
        private GallalixDatabaseRecord _record;
        private int _index;
        private bool _success = false;
        private bool _conflicted = false;
        private GallalixAddress _address = GallalixAddress.InvalidAddress;
        public DatabaseRecordReadResult(int index, GallalixAddress address)
        {
            _address = address;
            _index = index;
            _success = false;
        }
        public DatabaseRecordReadResult( int index , GallalixAddress address, byte[] bytes )
			: this( index , address )
        {
            // FromBytes parses the eight bytes read from the device; the chained constructor has
            // already set the index and address.
            _record = GallalixDatabaseRecord.FromBytes( bytes );
            _success = true;
        }
        public DatabaseRecordReadResult( int index , GallalixAddress address, byte[] bytes ,int offset )
			: this( index , address )
        {
            _record = GallalixDatabaseRecord.FromBytes( bytes, offset );
            _success = true;
        }
        public DatabaseRecordReadResult( int index , GallalixAddress address, GallalixDatabaseRecord record )
			: this( index , address )
        {
            _record = record;
            _success = true;
        }

        public bool Success { get { return _success; } }
        public GallalixDatabaseRecord Record { get { return _record; } }
        public int Index { get { return _index; } }
        public GallalixAddress DeviceAddress { get { return _address; } }
        /// <summary>
        /// Settable flag that starts false and is not used by anything else in this class.
        /// </summary>
        public bool Conflicted { get { return _conflicted; } set { _conflicted = value; } }
    }

    /// <summary>
    /// Outcome of writing one record; only the constructor that is given the written record sets
    /// Success.
    /// </summary>
    public class DatabaseRecordWriteResult
    {
        private GallalixDatabaseRecord _record;
        private int _index;
        private bool _success = false;
        private GallalixAddress _address = GallalixAddress.InvalidAddress;
        public DatabaseRecordWriteResult(int index, GallalixAddress address)
        {
            _address = address;
            _index = index;
            _success = false;
        }
        public DatabaseRecordWriteResult(int index, GallalixAddress address, GallalixDatabaseRecord record)
			: this( index , address )
        {
            _record = record;
            _success = true;
        }

        public bool Success { get { return _success; } }
        public GallalixDatabaseRecord Record { get { return _record; } }
        public int Index { get { return _index; } }
        public GallalixAddress DeviceAddress { get { return _address; } }
    }
    
    /// <summary>
    /// Holds read results in an array indexed by record number, sized once from the maximum count,
    /// together with a state that shows whether a read reached its end.
    /// </summary>
    public class DBRecords
    {
        /// <summary>
        /// Exposed directly; slots that were never filled stay null.
        /// </summary>
        public DatabaseRecordReadResult[] _allDBRecords;
        protected int _recordCount;
        protected DBRecState _dbRecState;
        protected int _maxRecordCount;
        public int RecordCount
        {
            get {  return _recordCount;  }
        }
		public DBRecState State
		{
			get { return _dbRecState; }
            set { _dbRecState = value; }
		}
        public DBRecords(int maxRecordCount)
        {
            _allDBRecords = new DatabaseRecordReadResult[maxRecordCount];
            _maxRecordCount = maxRecordCount;
            _recordCount = 0;
            _dbRecState = DBRecState.NONE;
        }

		/// <summary>
		/// Turns a two-byte address into a record index by counting eight-byte steps down from the
		/// first address. For example, with a first address of 0x0FFF and a current address of
		/// 0x0FEF, (4095 - 4079) / 8 gives 2.
		/// </summary>
		protected virtual int GetIndexFromRecordAddress( byte msb , byte lsb ,int firstMemAddress ) 
		{
			int curMemAddress = ( msb << 8 ) | lsb;
			int index =0;
		
			index = (  firstMemAddress - curMemAddress ) / 8;
			return index;
		}
		
        /// <summary>
        /// Stores a result at the given slot and returns false for any index outside 0 to
        /// maxRecordCount - 1. The count tracks the highest filled slot plus one, so inserting at 4
        /// into an empty set gives a count of 5 while slots 0 to 3 stay null.
        /// </summary>
        public bool InsertAt(int index, DatabaseRecordReadResult dbRec)
        {
            if (index > -1 && index < _maxRecordCount)
            {
                _allDBRecords[index] = dbRec;
				if( _recordCount <= index)
				{
					_recordCount = index + 1;
				}	
				return true;
            }
			return false;
        }

		/// <summary>
		/// True only when the read was marked complete and no slot below RecordCount is null; any
		/// other state counts as incomplete.
		/// </summary>
		public bool IsAllRecordsFound()
		{
			bool nullRec = false;

			if (_dbRecState == DBRecState.REQ_COMPLETE)
			{
				for( int i = 0 ; i < _recordCount ; i++ )
				{
					if( _allDBRecords[i] == null )
					{
						nullRec = true;
						break;
					}
				}
			}
			else
			{
				nullRec = true;
			}
			
			return !nullRec;
		}

		public void SetReadComplete()
		{
			_dbRecState = DBRecState.REQ_COMPLETE;
		}
    }

    /// <summary>
    /// One connector serves one device address, and _dbRecords is replaced on each ReadDatabase
    /// call.
    /// </summary>
    public class GallalixDatabaseConnector01 : IGallalixDatabaseConnector, IDisposable
    {
        protected readonly GallalixMemoryAddress _firstRecord;
        /// <summary>
        /// Retry limit for each byte read or written. The counter resets on every success, so each
        /// byte gets its own retries.
        /// </summary>
        protected readonly int _maxRetryCount = 5;
        protected IGallalix _gallalix;
        protected GallalixAddress _address;
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        protected DBRecords _dbRecords;
        protected int _startHop;

        public GallalixDatabaseConnector01( GallalixAddress address, IGallalix gallalix, GallalixMemoryAddress startAddress )
        {
            _gallalix = gallalix;
            _address = address;
            _firstRecord = startAddress;
			_startHop = GlobalSettings.Instance.StartHop;
        }

        /// <summary>
        /// Reads the record at an index one byte at a time, moving upward from the record's
        /// address, and returns a failed result if any byte cannot be read.
        /// </summary>
        public DatabaseRecordReadResult ReadRecord( int index )
        {
            byte[] bytes = new byte[ 8 ];
            GallalixMemoryAddress address = GetRecordAddress( index );
            log.DebugFormat( "Reading record {0} for device {1} starting at {2}", index, _address, address );

            bool foundRecord = false;
            ReadByteResult result;
        	int tryCount = 0;

            // On a failed byte, i-- cancels the loop's increment so the same byte is tried again.
            // tryCount counts consecutive failures and resets after any success, so with a limit
            // of 5 a byte is tried six times before the loop breaks.
            for( int i = 0; i < 8; i++ )
            {
                result = _gallalix.ReadByte( _address, address + i);
                if( result.Success )
                {
                    bytes[ i ] = result.Value;
                	tryCount = 0;
                }
                else
                {
                    if( tryCount >= _maxRetryCount )
                    {
                        break;
                    }
                    tryCount++;
                    i--;                    
                }

                // i is 7 here only after the last byte succeeded, because a failure on it has
                // already stepped i back to 6 and a break skips this check.
                if( i == 7 )
                    foundRecord = true;
            }
            DatabaseRecordReadResult recordResult = null;

            if( foundRecord )
            {
                recordResult = new DatabaseRecordReadResult( index, _address, bytes );
                log.TraceFormat( "Read record completed, index:{0}, address:{1}, record:{2}",
                    index, _address, recordResult.Record );
            }
            else
            {
                recordResult = new DatabaseRecordReadResult( index, _address );
                log.ErrorFormat( "Read record failed, device:{0}  record index:{1}",_address,index );
            }
            return recordResult;
        }

        /// <summary>
        /// Reads records from index 0 upward into a new DBRecords, replacing any previous one.
        /// Returns true only if a never-used record was met before maxCount and every slot before
        /// it was filled. A failed read, or reading all maxCount records without meeting a
        /// never-used one, gives false.
        /// </summary>
        public bool ReadDatabase( int maxCount , int localRecordCount)
        {
            bool foundAll = false;
            log.DebugFormat( "Reading all records for {0}", _address.ToString() );
		
            _dbRecords = new DBRecords( maxCount );
			_dbRecords.State = DBRecState.REQ_MADE;
            for( int i = 0; i < maxCount; i++ )
            {
                // Sleep(0) gives up the rest of the time slice between records.
                Thread.Sleep( 0 );
                DatabaseRecordReadResult result = ReadRecord( i );
                if( result.Success )
                {
                    // A never-used record marks the end of the database. It is not stored, so
                    // RecordCount equals the number of records before it.
                    if( result.Record.RecordControl.NeverUsed )
                    {
						_dbRecords.SetReadComplete();
                        break;
                    }
              
                    _dbRecords.InsertAt( i , result );
                }
                else
                    break;
            }

			if( _dbRecords.State == DBRecState.REQ_COMPLETE && _dbRecords.IsAllRecordsFound())
			{
				foundAll = true;
			}
            return foundAll;
        }

        /// <summary>
        /// With no original to compare against, every byte of the record is written.
        /// </summary>
        public DatabaseRecordWriteResult WriteRecord( int index, GallalixDatabaseRecord record )
        {
            return WriteRecord( index, record, null );
        }

        /// <summary>
        /// Replaces the record at an index. Passing the record currently stored lets bytes that are
        /// unchanged be skipped.
        /// </summary>
        public DatabaseRecordWriteResult WriteRecord( int index, GallalixDatabaseRecord record,
                GallalixDatabaseRecord originalRecord )
        {
            byte[] recordBytes = record.GetBytes();

            GallalixMemoryAddress address1 = GetRecordAddress( index );

            log.TraceFormat( "    Writing record {0} for device {1} starting at {2}", 
                index, _address, address1 );
            log.TraceFormat( "    New record {0}", record.ToString() );

            byte[] previousBytes = null;
            if( originalRecord != null )
            {
                previousBytes = originalRecord.GetBytes();
                log.TraceFormat( "    Previous record {0}", originalRecord.ToString() );
            }
            bool wroteRecord = false;
            int writeRetryNumber = 0;


            // first delete the record, then write the new record
            GallalixDatabaseRecordControl deleteControl = new GallalixDatabaseRecordControl( false );
            // Up to five attempts are made to write the deleted control byte to the record's first
            // address; if all of them fail, the method returns a failed result without touching
            // the other bytes.
            deleteControl = deleteControl.CloneAsDeleted();
            while(writeRetryNumber < _maxRetryCount)
            {
            	WriteByteResult deleteResult = _gallalix.WriteByte( _address, address1, deleteControl.ControlByte, true );
				if( deleteResult.Success )
				{
					// The copy of the original now holds the deleted control byte, so byte 0 is
					// compared against what the device now holds and is rewritten unless the new
					// control byte equals it.
					if (previousBytes != null)
						previousBytes[0] = deleteControl.ControlByte;
					break;
				}
				writeRetryNumber++;
				if (writeRetryNumber >= _maxRetryCount)
					return new DatabaseRecordWriteResult(0,_address);
            }
            
			//after sending the first byte, try sending all the bytes through a for repeat
			writeRetryNumber = 0;
        	int i = 0;
        	// Bytes are written from 7 down to 0, so the control byte in byte 0 goes last. On a
        	// failure, i++ cancels the decrement so the same byte is retried; the counter resets
        	// after each success, and a sixth consecutive failure breaks out. For example, if the
        	// original differs only at byte 3, just bytes 3 and 0 are written.
        	for( i = 7 ; i >= 0; i-- )
            {
                if( ( previousBytes == null ) || ( previousBytes[ i ] != recordBytes[ i ] ) )
                {
                    WriteByteResult result = _gallalix.WriteByte( _address, address1 + i, recordBytes[ i ] , true );
                    if( result.Success == false )
                    {                                                
                        if (writeRetryNumber >= _maxRetryCount)
                            break;
                        writeRetryNumber++;
                        i++;
    
                    }
					else 
					{
						writeRetryNumber = 0;
					}
                }
            }

			// i reaches -1 only when the loop runs to completion; a break leaves it at the index
			// of the failing byte.
			if( i == -1 )
			{
				wroteRecord = true;
			}
            DatabaseRecordWriteResult writeResult = null;

            if( wroteRecord )
            {
                writeResult = new DatabaseRecordWriteResult( index, _address, record );
                log.TraceFormat( "    Write record completed, index:{0}, address:{1}, record:{2}",
                    index, _address, record );
            }
            else
            {
                writeResult = new DatabaseRecordWriteResult( index, _address );
                log.ErrorFormat( "    Write record failed, index:{0}, address:{1}, record:{2}",
                    index, _address, record );
            }
            return writeResult;
        }

        /// <summary>
        /// Always returns the constant 1 in this class.
        /// </summary>
        public byte? GetDeviceDatabaseSequenceNumber()
        {
            return 1;//NOTE: this code has to be implemented by each and every device uniquely 
        }
        /// <summary>
        /// Gets the device's sequence number. When it is 0, reads one byte at a fixed memory
        /// address, writes the same value back with OverWriteByte and asks again. A failed read or
        /// write leaves 0 and logs a message; null or any other value is returned unchanged.
        /// </summary>
        public byte? UpdateDeviceSequenceNumber()
        {
            byte? deviceSequenceNumber = null;

            deviceSequenceNumber = GetDeviceDatabaseSequenceNumber();
            if (deviceSequenceNumber != null)
            {
                if (deviceSequenceNumber == 0)
                {
                    GallalixMemoryAddress address = new GallalixMemoryAddress(0x02, 0xff);
                ReadByteResult result = _gallalix.ReadByte(_address, address);
                WriteByteResult writeResult = null;
                if (result.Success)
                    writeResult = _gallalix.OverWriteByte(_address,address, result.Value, result.Value,true);
                if (writeResult != null && writeResult.Success)
                    deviceSequenceNumber = GetDeviceDatabaseSequenceNumber();
                else
                    log.InfoFormat("    Unable to read device delta for: {0}", _address);
            }
            }
            return deviceSequenceNumber;
        }

        /// <summary>
        /// Records sit eight bytes apart going down from the first record: index 0 is at the start
        /// address and index 3 is 24 bytes below it.
        /// </summary>
        protected GallalixMemoryAddress GetRecordAddress( int index )
        {
            return  new GallalixMemoryAddress( _firstRecord - ( 8 * index ) );
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns the DBRecords array itself, including its null slots, or null before
        /// ReadDatabase has run.
        /// </summary>
        public DatabaseRecordReadResult[] DBRecordList
        {
            get  {
                if (_dbRecords != null)
                    return _dbRecords._allDBRecords;
                else
                    return null;
            }
        }
        /// <summary>
        /// Highest stored index plus one from the last read, or 0 before any read.
        /// </summary>
        public int DBRecordListCount
        {
            get {
                if (_dbRecords != null)
                    return _dbRecords.RecordCount;
                else
                    return 0;
            } 
        }
    }
}
