/*
 * Keeps a local copy of a device's record database, with record sets keyed by index in a
 * SortedList. It also holds a sequence number, a last update time, a status and data for resuming
 * a read that stopped partway. Record access, sequence updates and the reordering methods hold
 * _dbLock, and SyncRoot hands that lock to callers that need to group several calls. Save and
 * LoadFromSettings write and read the whole state through a settings node, with each record under
 * a child named record. MovePlmLinks and Defrag rearrange the keys in place.
 */
using System;
using System.Collections.Generic;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix
{
    public class GallalixDatabase
    {
        private static readonly ILog log = LogManager.GetLogger("AppLog");
        #region Private Members
        private DatabaseStatus _status;
        private byte _sequence;
        private DateTime _lastUpdate = DateTime.MinValue;
        protected object _dbLock = new object();

        /// <summary>
        /// Resume data records the sequence and the last good index where a read stopped, together
        /// with the time. ResetReadResumeData zeroes all three.
        /// </summary>
        private DateTime _resumeTimeStamp = DateTime.MinValue;
        private byte _resumeSequence;
        private int _resumeLastSuccessIndex;
        #endregion Private Members

        /// <summary>
        /// Keys are record indexes. Values may be null, and the code reading them checks for that.
        /// </summary>
        private SortedList<int, GallalixDatabaseRecordSet> _records;

        public GallalixDatabase(int size)
        {
            _records = new SortedList<int, GallalixDatabaseRecordSet>(size);
        }

        #region Public Properties
		public int Capacity
		{
			get {
				int capacity = 0;
				lock( _dbLock )
				{
					capacity = _records.Capacity;
				}
				return capacity;
			}
		}

		public int RecordCount
		{
			get {
				int count = 0;
				lock( _dbLock )
				{
					count = _records.Count;
				}
				return count;
			}
		}

		public bool IsFull
		{
			get {
                bool isFull = false;
                lock (_dbLock)
				{
					// The database counts as full when Count is one below Capacity, so with a
					// capacity of 10 it becomes true at 9 entries.
					isFull = ( _records.Count == _records.Capacity - 1 );
                }
                return isFull;
			}
		}

        public byte SequenceNumber
        {
            get { return _sequence; }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
        }

        public DatabaseStatus Status
        {
            get { return _status; }
        }

        public byte ResumeSequence
        {
            get { return _resumeSequence; }
        }
        public DateTime ResumeTimeStamp
        {
            get { return _resumeTimeStamp; }
        }
        public int ResumeIndex
        {
            get { return _resumeLastSuccessIndex; }
        }

        public object SyncRoot
        {
            get { return _dbLock; }
        }
        #endregion  Public Properties

        #region Public Methods / Functions
        /// <summary>
        /// The getter returns null for an index with no entry. The setter silently ignores indexes
        /// outside 0 to Capacity - 1 and otherwise adds or replaces the entry.
        /// </summary>
        internal GallalixDatabaseRecordSet this[int index]
        {
            get {
                GallalixDatabaseRecordSet record = null;
                lock (_dbLock)
                {
                    if (_records.ContainsKey(index))
                    {
                        record = _records[index];
                    }
                }
                return record;
            }
            set {
                lock (_dbLock)
                {
                    if (index >= 0 && index < _records.Capacity)
                    {
                        _records[index] = value;
                    }
                }
            }
        }
        /// <summary>
        /// Returns a new array of the values in key order, so later changes to the database do not
        /// alter it; its entries can be null.
        /// </summary>
        internal GallalixDatabaseRecordSet[] Records {
            get {
                GallalixDatabaseRecordSet[] records = null;
                lock( _dbLock )
                {
                    if( _records != null )
                    {
                        records = new GallalixDatabaseRecordSet[ _records.Count ];
                        _records.Values.CopyTo( records, 0 );
                    }
                }
                return records;
            }
        }

		/// <summary>
		/// A device reset or a completed synchronisation clears the resume data before the status
		/// is stored; other statuses keep it.
		/// </summary>
		public void UpdateDatabaseStatus( DatabaseStatus status )
		{
            switch (status)
            {
                case DatabaseStatus.DeviceReset: ResetReadResumeData(); break;
                case DatabaseStatus.Synchronized: ResetReadResumeData(); break;
            }
			_status = status;
		}

        public void ResetReadResumeData()
        {
            _resumeLastSuccessIndex = 0;
            _resumeSequence = 0;
            _resumeTimeStamp = DateTime.MinValue;
        }
        /// <summary>
        /// Records where a read left off and stamps it with the local time.
        /// </summary>
        public void UpdateReadResumeData(byte sequence, int index)
        {
            _resumeTimeStamp = DateTime.Now;
            _resumeSequence = sequence;
            _resumeLastSuccessIndex = index;
        }

        /// <summary>
        /// Also stamps the local time as the last update, and always returns true.
        /// </summary>
        public bool UpdateDatabaseSequenceNumber( byte sequenceNumber )
		{
            lock (_dbLock)
			{
				_sequence = sequenceNumber;
				_lastUpdate = DateTime.Now;
			}
			return true;
		}

		/// <summary>
		/// Empties the records and zeroes the sequence and the resume data; the status and last
		/// update time are kept.
		/// </summary>
		public bool Clear()
		{
			lock( _dbLock )
			{
				_records.Clear();
				_sequence = 0;
                ResetReadResumeData();
			}
			return true;
		}

		/// <summary>
		/// Replaces all record children of the node with the current contents and always returns
		/// true. A database caught mid-synchronisation is saved as PendingSynch, so loading it back
		/// gives PendingSynch rather than Synchronizing.
		/// </summary>
		public bool Save( ISettingNode databaseSettings )
        {
            lock (_dbLock)
            {
                databaseSettings.RemoveAllChildren("record");
                databaseSettings.SetValue<byte>("sequence", _sequence);
                databaseSettings.SetValue<DateTime>("lastUpdate", _lastUpdate);
                if (_status == DatabaseStatus.Synchronizing)
                {
                    databaseSettings.SetValue<DatabaseStatus>("lastStatus", DatabaseStatus.PendingSynch);
                }
                else
                {
                    databaseSettings.SetValue<DatabaseStatus>("lastStatus", _status);
                }
                ISettingNode node = databaseSettings.GetFirstChild("readResumeData", true);
                if (node != null)
                {
                    node.SetValue<DateTime>("timeStamp", _resumeTimeStamp);
                    node.SetValue<byte>("sequence", _resumeSequence);
                    node.SetValue<int>("lastSuccessIndex", _resumeLastSuccessIndex);
                }

                
                // Each non-null record set gets its own child, which stores its key as sequence.
                // Null entries are dropped and so are missing after loading.
                foreach (int key in _records.Keys)
                {
                    if (_records[key] != null)
                    {
                        ISettingNode tmp = databaseSettings.AddChild("record");
                        tmp.SetValue<int>("sequence", key);
                        _records[key].Save(tmp);
                    }
                }
            }
            return true;
		}
        /// <summary>
        /// Reads the fields and records written by Save into this instance without clearing records
        /// already present, so loaded keys overwrite matching ones. A record that fails to load
        /// stops the method with false, and the records loaded before it stay in place. Missing
        /// values fall back to 0, MinValue or None.
        /// </summary>
        public bool LoadFromSettings(ISettingNode databaseSettings, bool canRetry)
        {
	 	   // Retry count from global settings, passed together with canRetry to each record set's
	 	   // loader.
	 	   byte resetOperationRetryNumber = GlobalSettings.Instance.FirmwareRetryNumber;
            lock (_dbLock)
            {
                _sequence = databaseSettings.GetValue<byte>("sequence", 0);
                _lastUpdate = databaseSettings.GetValue<DateTime>("lastUpdate", DateTime.MinValue);
                _status = databaseSettings.GetValue<DatabaseStatus>("lastStatus", DatabaseStatus.None);
                ISettingNode node = databaseSettings.GetFirstChild("readResumeData", false);
                if (node != null)
                {
                    _resumeTimeStamp = node.GetValue<DateTime>("timeStamp", DateTime.MinValue);
                    _resumeSequence = node.GetValue<byte>("sequence", 0);
                    _resumeLastSuccessIndex = node.GetValue<int>("lastSuccessIndex", 0);
                }

                ISettingNode[] recSettings = databaseSettings.GetChildren("record");
                foreach (ISettingNode recSetting in recSettings)
                {
                    // A record saved without a key loads as key 0.
                    int key = recSetting.GetValue<int>("sequence", 0);
                    GallalixDatabaseRecordSet val =
                        GallalixDatabaseRecordSet.FromSettings(recSetting, canRetry,resetOperationRetryNumber);
                    if (val == null)
                        return false;
                    _records[key] = val;
                }
            }
            return true;
        }

        /// <summary>
        /// Reorders records so that in-use, non-controller records for the gateway occupy indexes 0
        /// upward, then pushes in-use controller records for the gateway toward the end. Returns
        /// true if any record moved.
        /// </summary>
        public bool MovePlmLinks( GallalixAddress gatewayID )
        {
            bool changed = false;
            lock( _dbLock )
            {
                List<int> deviceLinks = new List<int>();
                foreach( int i in _records.Keys )
                {
                    if( _records[ i ] != null )
                    {
                        GallalixDatabaseRecord r = _records[ i ].CurrentRecord;
                        if( ( r != null ) && r.RecordControl.InUse && ( r.DeviceID == gatewayID ) && !r.RecordControl.Controller )
                        {
                            deviceLinks.Add( i );
                        }
                    }
                }
                // Position i receives the i-th matching record, and whatever was at i moves to
                // that record's old index; if i held nothing, the old index is deleted. For
                // example, matches at 3 and 5 end up at 0 and 1, and the old contents of 0 and 1
                // move to 3 and 5.
                for( int i = 0; i < deviceLinks.Count; i++ )
                {
                    if( deviceLinks[ i ] != i )
                    {
                        // this[i] re-enters _dbLock, which a C# lock allows on the same thread.
                        if( this[ i ] == null )
                        {
                            _records[ i ] = new GallalixDatabaseRecordSet();
                        }
                        GallalixDatabaseRecord temp = _records[ i ].CurrentRecord;
                        _records[ i ].Update( _records[ deviceLinks[ i ] ].CurrentRecord );
                        if( temp != null )
                        {
                            _records[ deviceLinks[ i ] ].Update( temp );
                        }
                        else
                        {
                            _records[ deviceLinks[ i ] ].Delete();
                        }
                        changed = true;
                    }
                }
                // last is the highest key, or -1 when there are no keys, in which case the loop
                // below does not run.
                int last = ( _records.Count > 0 ) ? _records.Keys[ _records.Count - 1 ] : -1;
                for( int i = deviceLinks.Count; i < last; i++ )
                {
                    if( this[ i ] != null )
                    {
                        GallalixDatabaseRecord r = _records[ i ].CurrentRecord;
                        if( ( r != null ) && r.RecordControl.InUse && r.RecordControl.Controller && ( r.DeviceID == gatewayID ) )
                        {
                            // Swaps a gateway controller record with the highest record at or
                            // below last that belongs to another device. last is then lowered, so
                            // later swaps use slots below this one.
                            int index = FindRecordToSwapController( last, gatewayID );
                            if( index > i )
                            {
                                GallalixDatabaseRecord temp = _records[ index ].CurrentRecord;
                                _records[ index ].Update( r );
                                _records[ i ].Update( temp );
                                last = index - 1;
                                changed = true;
                            }
                        }
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// Keeps only the record sets whose current record is in use and renumbers them from 0 in
        /// key order. For example, in-use records at keys 0, 2 and 5 become 0, 1 and 2. Always
        /// returns true.
        /// </summary>
        internal bool Defrag()
        {
            bool changed = false;
            lock( _dbLock )
            {
                List<GallalixDatabaseRecordSet> recordSets = new List<GallalixDatabaseRecordSet>();
                GallalixDatabaseRecord record = null;
                foreach( GallalixDatabaseRecordSet recSets in _records.Values )
                {
                    if( recSets != null )
                    {
                        record = recSets.CurrentRecord;
                        if( ( record != null ) && record.RecordControl.InUse )
                        {
                            recordSets.Add( recSets );
                        }
                    }
                }
                _records.Clear();
                int index = 0;
                foreach( GallalixDatabaseRecordSet recSets in recordSets )
                {
                    _records[ index ] = recSets;
                    ++index;
                }
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Scans down from lastIndex and returns the first index whose current record belongs to a
        /// device other than the gateway, whether or not that record is in use. Returns -1 if there
        /// is none.
        /// </summary>
        private int FindRecordToSwapController( int lastIndex, GallalixAddress gatewayID )
        {
            for( int i = lastIndex; i >= 0; --i )
            {
                if( ( this[ i ] != null ) && ( this[ i ].CurrentRecord != null )
                    && ( _records[ i ].CurrentRecord.DeviceID != gatewayID ) )
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Counts consecutive filled indexes from 0, stopping at the first missing or null entry.
        /// </summary>
        private int GetLocalRecordCount()
        {
            int count = 0;
            while (this[count] != null)
                count++;

            return count;
        }
        #endregion Public Methods / Functions
    }
}
