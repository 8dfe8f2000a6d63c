/*
 * Keeps an in-memory table of record-set slots and places records by their identity fields rather
 * than by fixed position. Add, delete and device-update calls all go through
 * GetMatchingRecordIndex and GetNextAvailableRecordIndex. Each of these takes the same
 * _dbSyncObject lock, and because C# locks are reentrant, the nested calls run under the one lock
 * already held.
 */
using log4net;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Database
{
	public abstract class GallalixDatabaseManagerNI : GallalixDatabaseManager, IGallalixDatabaseManager
	{
		public GallalixDatabaseManagerNI(GallalixDatabase db, GallalixMemoryAddress startAddress)
				: base(db, startAddress)
		{
		}
		public GallalixDatabaseManagerNI(GallalixDatabase db, GallalixMemoryAddress startAddress, bool matchData3)
			: base(db, startAddress, matchData3)
		{
		}
		
		//IGallalixDatabaseManager Methods
		protected override bool AddRecordInternal(GallalixDatabaseRecord record)
		{
			bool rtn = false;
			int index;
			lock (_dbSyncObject)
			{
				//Check that this record doesn't already exist
				index = GetMatchingRecordIndex(record);
				//Find the next available index if no match
				if (index == -1)
					index = GetNextAvailableRecordIndex(0);
				//Add the record to the database if index is valid
				if (index > -1)
				{
					if (_database[index] == null)
						_database[index] = new GallalixDatabaseRecordSet();
					rtn = _database[index].Update(record);
				}
				log.TraceFormat("{1} - Adding record: {0}", record, index);
			}

			return rtn;
		}
		protected override bool DeleteRecordInternal(GallalixDatabaseRecord record)
		{
			log.DebugFormat("Deleting record: {0}", record);
			bool rtn = false;
            int index;

			lock (_dbSyncObject)
			{
				index = GetDeviceRecordIndex(record);
				// The record is looked up among device records first, then among pending ones; a
				// record found in neither returns false.
				if (index == -1)
					index = GetPendingRecordIndex(record);
				if (index != -1 && _database[index] != null)
				{
					// The slot keeps its record set and is marked through Delete, so it is not
					// null and GetNextAvailableRecordIndex will not hand it out.
					_database[index].Delete();
					rtn = true;
				}
			}
			return rtn;
		}
		protected override bool UpdateFromDeviceInternal(int index, GallalixDatabaseRecord record)
		{
			bool rtn = false;

			int recIndex;
			lock (_dbSyncObject)
			{
				//Check for matching record, in case the index is incorrect
				recIndex = GetMatchingRecordIndex(record);
				// Example: the device reports index 2 but the record matches slot 5, so slots 2
				// and 5 swap. With no match at all, slot 2 gets a fresh set and its old set moves
				// to the first null slot, or is dropped when none is free.
				if (recIndex != index)
				{
					GallalixDatabaseRecordSet set = _database[index];
					if (recIndex < 0)
					{
						//Move record if different index
						_database[index] = new GallalixDatabaseRecordSet();
						//Add old record to first available if it didn't match (and wasn't blank)
						if (set != null)
						{
							// Slot index was just filled, so this search cannot return it.
							int nextIndex = GetNextAvailableRecordIndex(0);
							if (nextIndex >= 0)
								_database[nextIndex] = set;
						}
					}
					else
					{
						_database[index] = _database[recIndex];
						_database[recIndex] = set;
					}
				}
				rtn = _database[index].UpdateFromDevice(record);

			}

			return rtn;
		}
		protected override int GetMatchingRecordIndex(GallalixDatabaseRecord record)
		{
			int rtn = -1;
			GallalixDatabaseRecordSet[] records;
			GallalixDatabaseRecord currentRecord;
			lock (_dbSyncObject)
			{
				records = _database.Records;
				for (int i = 0; i < records.Length; ++i)
				{
					if(records[i] != null)
					{
						currentRecord = records[i].CurrentRecord;
						// A match needs equal DeviceID, Group and controller, plus equal Data3
						// when _matchData3 is set; the first matching slot wins, and a null record
						// matches nothing.
						if(record != null && currentRecord != null && 
							record.DeviceID == currentRecord.DeviceID &&
							record.Group == currentRecord.Group &&
							record.RecordControl.Controller == currentRecord.RecordControl.Controller)
						{
							if (!_matchData3 ||
								record.Data3 == currentRecord.Data3)
							{
								rtn = i;
								break;
							}
						}
					}
				}
			}
			return rtn;
		}
		protected override int GetNextAvailableRecordIndex(int startIndex)
		{
			int rtn = -1;
			GallalixDatabaseRecordSet[] records;

			lock (_dbSyncObject)
			{
				records = _database.Records;
				// Only null slots count as free; -1 means every slot from startIndex on is taken.
				for (int i = startIndex; i < records.Length; ++i)
				{
					if (records[i] == null)
					{
						rtn = i;
						break;
					}
				}
			}
			return rtn;
		}
	}
}
