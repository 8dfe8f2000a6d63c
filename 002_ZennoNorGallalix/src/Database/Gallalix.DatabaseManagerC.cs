namespace ZennoNor.Gallalix.Database
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Windows.Forms;

	using X10;
	using ZennoNor.Logging;
	using ZennoNor.Gallalix.Links;


	/// <summary>
	/// This abstract class manages reading and writing the device link database.
	/// </summary>
	public abstract class GallalixDatabaseManagerC : GallalixDatabaseManager
	{


		#region Constructors

		/// <overloads>New GallalixDatabaseManagerC instance.</overloads>
		/// <summary>
		/// Constructs a new GallalixDatabaseManagerC instance.
		/// </summary>
		/// <param name="db">Database that this database manager is to manage.</param>
		/// <param name="deviceAddress">Device address to be associated with this database manager.</param>
		/// <param name="gallalix">Link level driver to use for Gallalix communication.</param>
		/// <param name="startAddress">Database start address.</param>
		public GallalixDatabaseManagerC(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress)
			: base(db, startAddress)
		{
			_database = db;
			_address = deviceAddress;
			_gallalix = gallalix;
		}

		/// <summary>
		/// Constructs a new GallalixDatabaseManagerC instance.
		/// </summary>
		/// <param name="db">Database that this database manager is to manage.</param>
		/// <param name="deviceAddress">Device address to be associated with this database manager.</param>
		/// <param name="gallalix">Link level driver to use for Gallalix communication.</param>
		/// <param name="startAddress">Database start address.</param>
		/// <param name="matchData3">Whether Data3 fields should be included when comparing records</param>
		public GallalixDatabaseManagerC(GallalixDatabase db, GallalixAddress deviceAddress, IGallalix gallalix, GallalixMemoryAddress startAddress, bool matchData3)
			: base(db, startAddress, matchData3)
		{
			_database = db;
			_address = deviceAddress;
			_gallalix = gallalix;
		}

		#endregion
		#region Methods
		/// <summary>
		/// Reads the device link database. - Gallalix implementation
		/// </summary>
		/// <returns>true if the database was read from the device; otherwise, false.</returns>
		protected override bool ReadDatabaseFromDevice(bool forceRead)
		{
			if (!forceRead) // check to see if the database needs to be resynched
			{
				bool? hasChanged = true;
				if (hasChanged == null)
				{
					log.Trace("    Unable to determine if device database has changed");
					return false;
				}
				else if (hasChanged == false)
				{
					log.TraceFormat("    Skipping refresh of database for {0}, because it hasn't changed", this._address.StringAddress());
					return true;
				}
				else
				{
					log.TraceFormat("    Sychronizing database for {0}", this._address.StringAddress());
				}
			}
			else
			{
				log.DebugFormat("    Re-reading database information for {0}", this._address.StringAddress());
			}

			// One connector is kept open for the whole loop and released even when a read fails.
			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				for (int i = 0; i < this._database.Capacity; ++i)
				{
					// prevent long winded loops from freezing the UI
					// this only affects the ui thread, it will not slow down a background thread
					System.Threading.Thread.Sleep(0);

					DatabaseRecordReadResult readResult = connector.ReadRecord(i);
					if (!readResult.Success)
					{
						// A failed read leaves the local database partly updated and returns false
						// without saving the sequence number.
						return false;
					}

					if (!readResult.Record.RecordControl.NeverUsed)
					{
						this.UpdateFromDevice(i, readResult.Record);
					}
					else
					{
						// A never-used slot at index 0, when a device record was known before,
						// means the device lost its table. The database is then marked DeviceReset
						// instead of recording an end index.
						if (i == 0 && this.DoesDeviceRecordExist())
						{
							this._database.UpdateDatabaseStatus(DatabaseStatus.DeviceReset);
						}
						else
						{
							// The first never-used slot marks the end of the device table. Reading
							// stops here because nothing after it is treated as valid.
							this.SetLastDeviceRecordIndex(i);
						}
						break;
					}

				}

			}

			// update db sequence number
			byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
			// The read counts as successful only when the sequence number could also be saved.
			// Otherwise the next check would see the device as changed again.
			if (dbSeq == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Syncronize freshly read device database with our internal database.
		/// </summary>
		protected override bool SyncDatabaseFromDevice(bool forceRead, bool write)
		{
			log.InfoFormat("SyncDatabaseFromDevice started for {0}; forceRead={1}, write={2}", this._address.StringAddress(), forceRead, write);

			// prevent long winded loops from freezing the UI
			// this only affects the ui thread, it will not slow down a background thread
			System.Threading.Thread.Sleep(0);

			bool ret = false;
			// The connector is held open for the whole sync, so the nested paths that get their
			// own connector run inside this scope.
			using (this.GetConnector())
			{
				// The status is raised and announced before any device traffic. The UI can then
				// show the sync as in progress even if the device never answers.
				this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronizing);
				FireDatabaseChangedEvent();

				byte? dbSeqDevice = (byte)1;
				if (dbSeqDevice == null)
				{
					this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
					log.NoticeFormat("Unable to complete database read for {0}", this._address.StringAddress()); throw new Exception("Device did not respond");
				}

				byte dbSeqDeviceByte = (byte)dbSeqDevice;
				byte dbSeqHL = this._database.SequenceNumber;

				try
				{
					// check to see if the database needs to be resynch
					if (!forceRead)
					{
						bool? hasChanged = true;
						if (hasChanged == null)
						{
							this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
							log.Trace("Unable to determine if device database has changed");
							throw new Exception("Device did not respond");
						}
						else if (hasChanged == false)
						{
							// An unchanged device sequence is not enough to skip the sync when
							// local records are still dirty. Those records still have to be
							// written, so control falls through to the sync.
							if (IsDatabaseDirty()) 
                            {
                                log.Debug("Same delta, but HL DB is dirty.");
                            }
                            else
                            {
                                log.TraceFormat("Skipping refresh of database for {0}, because it hasn't changed", this._address.StringAddress());
                                this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
                                // The status must be set before returning. The finally block only
                                // touches a status that is still Synchronizing.
                                return true;
                            }
						}
						log.TraceFormat("Sychronizing database for {0}", this._address.StringAddress());
					}
					// prevent long winded loops from freezing the UI
					// this only affects the ui thread, it will not slow down a background thread
					System.Threading.Thread.Sleep(0);

					float percentChanged = 0.0f;
					int deltaChanged = 0;
					// The byte operands are promoted to int, so this subtraction cannot wrap. With
					// a local sequence of 10 and a device sequence of 4 the delta is 6. If the
					// device number is higher, for example 2 against 250, the result is negative
					// and the delta stays 0.
					if (dbSeqHL - dbSeqDeviceByte > 0)
					{
						deltaChanged = dbSeqHL - dbSeqDeviceByte;
					}
					if (deltaChanged >= 0 && this._database.RecordCount > 0)
					{
						// With a delta of 6 and 20 local records the ratio is 0.3. A ratio under
						// 0.5 lets the cheaper record-by-record path run first. An empty local
						// database leaves the ratio at 0.
						percentChanged = (float)deltaChanged / this._database.RecordCount;
						log.InfoFormat("Delta changes over database size: {0}/{1} = {2}", deltaChanged, this._database.RecordCount, percentChanged);
					}
					// The path without a full read is tried only when not forced. If it returns
					// false or throws, the full read below runs instead, so one of the two paths
					// always gets a chance to synchronize.
					if (forceRead == false && percentChanged < 0.5)  // don't bother with it, if last time was written more than 50% delta.
					{
						bool gotIt = false;
						try
						{
							gotIt = this.SyncDatabaseFromDeviceWithoutRead(forceRead);
						}
						catch (Exception ex2)
						{
							log.Error("*** SyncDatabaseFromDeviceWithoutRead exception, trying SyncDatabaseFromDeviceWithRead. Exception in SyncDatabaseFromDevice: ", ex2);
						}
						if (gotIt)
						{
							ret = true;
						}
						else
						{
							ret = this.SyncDatabaseFromDeviceWithRead(forceRead);
						}
					}
					else
					{
						ret = this.SyncDatabaseFromDeviceWithRead(forceRead);
					}
				}
				catch (Exception ex)
				{
					log.Error("*** Exception in SyncDatabaseFromDevice: ", ex);
					throw;
				}
				finally
				{
					// This runs on every exit, including the early return and a rethrown
					// exception. A status still left at Synchronizing means neither path finished,
					// so it is downgraded to PendingSynch. Listeners are then told about the final
					// status.
					if (this._database.Status == DatabaseStatus.Synchronizing)
					{
						this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
					}
					FireDatabaseChangedEvent();
				}
			}

			return ret;
		}

		// this method performs a sync of the database without the need to read the whole database from 
		// the device again.
		// For every record that has a pending change we read the matching record from the device, and write
		// our record back if the device record matches what we expect (or is unused and our record is new).
		// If a record doesn't match, we report failure so that the caller falls back to reading all of the records again.
		private bool SyncDatabaseFromDeviceWithoutRead(bool forceRead)
		{
            bool failed = false;
            bool gotIt = false;
            using (IGallalixDatabaseConnector connector = this.GetConnector())
            {
                GallalixAddress gatewayIID = GallalixAddress.InvalidAddress;
                IGallalixDevice gallalix = GallalixCore.IGallalixCore.GetCurrentGateway() as IGallalixDevice;
                if (gallalix != null)
                {
                    gatewayIID = gallalix.Address;
                }

                DatabaseRecordReadResult[] resultRecords = connector.DBRecordList;

                if (null != _database[0] 
                    && null != _database[0].DeviceRecord 
                    && null != _database[0].DeviceRecord.RecordControl)
                {
                    int unknownData = _database[0].DeviceRecord.RecordControl.ControlByte;
                    if (_database[0].DeviceRecord.RecordControl.ControlByte == 0 
                        && _database[0].DeviceRecord.Data1 == 0 
                        && _database[0].DeviceRecord.Data2 == 0 
                        && _database[0].DeviceRecord.Data3 == 0)
                    {
                        DialogResult msgResult =	MessageBox.Show("This device appears to be factory reset. Do you want to restore to the last saved database?" ,"Factory Reset Device", MessageBoxButtons.YesNo);
                    }
                }


                for (int i = 0; i < this._database.RecordCount; ++i)
                {
                    GallalixDatabaseRecordSet record = this._database[i];
                    if (record != null)
                    {
                        if (record.PendingRecord != null)
                        {
                            try
                            {
                                // need to do this here.  This is a work-around for when the last write attempt was a failure, but the 
                                // record was still actually written to the device. (No response from device, but still saved).  This 
                                // results in the pending and committed records in the hliDB being out of sync.  This forces them to match.
                                // then when we compare them against the devices we will get a match.
                                record.SetCurrentAsPending();

                                log.InfoFormat("Reading record {0} from {1}", i, this._address.StringAddress());
                                DatabaseRecordReadResult readResult = connector.ReadRecord(i);
                                log.InfoFormat("Finished reading record {0} from {1}, comparing record...", i, this._address.StringAddress());

                                // A record is written back only if there is no device record yet,
                                // or the identity fields still agree, or the device slot is free
                                // and the local record is new. Any other case sets the failure
                                // flag and is not written.
                                if (record.DeviceRecord == null
                                   || (record.PendingRecord.DeviceID == readResult.Record.DeviceID
                                && record.PendingRecord.Group == readResult.Record.Group
                                && record.DeviceRecord.RecordControl.Controller == readResult.Record.RecordControl.Controller)
                                || (!readResult.Record.RecordControl.InUse && record.IsNewRecord))
                                {
                                    // This compares the IID, group, and Controller bit for both HL and device records,
                                    // it also accounts for the fact that we know we want to over-write unused records with our new record.

                                    log.InfoFormat("Writing record {0} from {1}", i, this._address.StringAddress());
                                    DatabaseRecordWriteResult writeResult = connector.WriteRecord(i, record.CurrentRecord);
                                    if (writeResult.Success)
                                    {
                                        this.UpdateFromDevice(i, writeResult.Record, forceRead);
                                    }
                                    else
                                    {
                                        log.ErrorFormat("Failed to write.1 record[{0}] to {1}", i, this._address);
                                        throw new Exception("Device did not respond.");
                                    }
                                }
                                else
                                {
                                    // The device shouldn't have records that don't match up.  We will 
                                    // force it to resync with the full read.
                                    log.ErrorFormat("Failed to match expected record.1 record[{0}] to {1}", i, this._address);
                                    failed = true;

                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception on one record is logged and the loop moves on, so
                                // the remaining pending records are still tried.
                                log.ErrorFormat("Exception with read, write, verify. Record[{0}] to {1}. Exception: {2}", i, this._address, ex.ToString());
                                failed = true;
                            }
                        }
                    }
                }

                // After this path the end of the device table is taken to be the local record
                // count, since no never-used slot was searched for.
                this.SetLastDeviceRecordIndex(this._database.RecordCount);

                // A forced run marks the database Synchronized without touching the sequence
                // number. An unforced run does so only if the sequence number could be saved.
                if (forceRead)
                {
                    this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
                    gotIt = true;
                }
                else
                {
                    // update db sequence number
                    byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
                    if (dbSeq != null)
                    {
                        this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
                        gotIt = true;
                    }
                }
                // The failure flag is checked last, so records that did match have already been
                // written. Returning false makes the caller fall back to the full read.
                if (failed)
                {
                    log.ErrorFormat("Write without read record mismatch. Reverting to reading from device for {0}", this._address);
                    return false;
                }
            }
			return gotIt;
		}

		private bool SyncDatabaseFromDeviceWithRead(bool forceRead)
		{
			bool gotIt = false;
			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				log.InfoFormat("Need to read {0} database again. Synchronizing database from device with read.", this._address.StringAddress());

				// The local record count is passed along with the capacity. If the device does not
				// respond, the status becomes PendingSynch before throwing, so the outer finally
				// does not leave it at Synchronizing.
				bool rc = connector.ReadDatabase(this._database.Capacity, GetLocalRecordCount());
				if (!rc)
				{
					this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
					throw new Exception("Device did not respond");
				}
				GallalixAddress gatewayIID = GallalixAddress.InvalidAddress;
				IGallalixDevice gallalix = GallalixCore.IGallalixCore.GetCurrentGateway() as IGallalixDevice;
				if (gallalix != null)
				{
					gatewayIID = gallalix.Address;
				}
				// An absent record list is treated the same as an empty one.
				int resultCount = connector.DBRecordList == null ? 0 : connector.DBRecordList.Length;

				bool overrideGatewayLinks = false;
				bool hlWins = false;
				// When the device returned no records, the local copy wins and gateway links are
				// overridden. Every local record is then queued for writing to the device.
				if (resultCount == 0)
				{
					overrideGatewayLinks = true;
					hlWins = true;
				}

				if (_database[0] != null && _database[0].DeviceRecord != null && _database[0].DeviceRecord.RecordControl != null)
				{
					int unknownData = _database[0].DeviceRecord.RecordControl.ControlByte;
					// Record 0 having its control byte and all three data bytes at zero is taken
					// as a factory reset. The user decides whether the local database is restored
					// (local wins) or the device contents are kept.
					if (_database[0].DeviceRecord.RecordControl.ControlByte == 0 && _database[0].DeviceRecord.Data1 == 0 && _database[0].DeviceRecord.Data2 == 0 && _database[0].DeviceRecord.Data3 == 0)
					{
						// This is passed to MergeLinks as its defragment flag, so a reset device
						// also causes the local database to be compacted before merging.
						overrideGatewayLinks = true;
						DialogResult msgResult = MessageBox.Show("This device appears to be factory reset. Do you want to restore to the last saved database?", "Factory Reset Device", MessageBoxButtons.YesNo);
						if (msgResult == DialogResult.Yes)
						{
							hlWins = true;
						}
					}
				}

				MergeLinks(connector.DBRecordList, gatewayIID, hlWins, overrideGatewayLinks);



				for (int i = 0; i < this._database.RecordCount; ++i)
				{
					GallalixDatabaseRecordSet record = this._database[i];
					if (record != null)
					{
						// After the merge, every record left dirty is written one by one. The
						// first failed write throws, and the records after it stay dirty for a
						// later sync.
						if (record.IsDirty)
						{
							DatabaseRecordWriteResult writeResult = connector.WriteRecord(i, record.CurrentRecord);
							if (writeResult.Success)
							{
								this.UpdateFromDevice(i, writeResult.Record, forceRead);
							}
							else
							{
								log.ErrorFormat("Failed to write.1 record[{0}] to {1}", i, this._address);
								throw new Exception("Device did not respond.");
							}
						}
					}
				}

				this.SetLastDeviceRecordIndex(this._database.RecordCount);

				// Only an unforced sync must leave local and device sequence numbers matching. A
				// forced sync marks Synchronized directly.
				if (!forceRead)
				{
					byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
					if (dbSeq != null)
					{   // this indicates that the save worked and the HL and device DB sequence numbers matched up.
						this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
						gotIt = true;
					}
				}
				else
				{   // this indicates that we read the record from the device and should not worry about matching HL and device DB seq#
					this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
					gotIt = true;
				}
			}
			return gotIt;
		}

		/// <summary>
		/// This method increments through the process of reading all records from the device
		/// </summary>
		/// <param name="trackingObject">Holds tracking object for incremental database functions</param> 
		protected bool? ReadDatabaseFromDeviceIncrement(DBIncrementTrackingC trackingObject)
		{
			// prevent long winded loops from freezing the UI
			// this only affects the ui thread, it will not slow down a background thread
			System.Threading.Thread.Sleep(0);
			bool forceExit = false;
			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				// read the DB sequence number
				// so we can tell if the DB has changed during our attempt
				byte? currentSequence = (byte)1;
				if (currentSequence == null)
				{
					log.NoticeFormat("   Unable to complete database read for", this._address.StringAddress());
					this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);
					return null;
				}

				// check to see if the database needs to be resynched
				// don't force the update, to check to see if HL has changed the DB since we used it last
				if (!trackingObject.Force)
				{
					bool? hasChanged = true;
					if (hasChanged == null)
					{
						log.Debug("    Unable to determine if device database has changed");
						return false;
					}
					else if (hasChanged == false)
					{
						log.DebugFormat("    Skipping refresh of database for {0}, because it hasn't changed", this._address.StringAddress());
						// Setting Synchronized here lets the save step get past its
						// synchronization check, even though this read step returns false.
						this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized); // we need to do this to get to the next step
						return false;
					}
				}

				// The status stays PendingSynch until the last record is read. An interrupted read
				// is then never reported as synchronized.
				this._database.UpdateDatabaseStatus(DatabaseStatus.PendingSynch);

				// if this is the first read of this increment, see if we have previously partly read it.
				if (trackingObject.CurrentReadIndex == 0)
				{
					// A resume is looked for only before the first record. It may move the read
					// index forward and set the expected sequence.
					this.UpdateTrackingForResumeRead(trackingObject, (byte) currentSequence);
				}
				

				// first time sequence number is read
				// or some time sequence number was changed outside this method,
				// or a sequence number on the device was changed by a button push while we were reading.
				// normally this would abort the read process.
				// but force a reset instead
				if (currentSequence != trackingObject.DBSequence)
				{
					log.WarnFormat("    Resetting database read for {0}, looks like the database was changed since last read",this._address.StringAddress());
					trackingObject.Reset();
					trackingObject.DBSequence = (byte) currentSequence;
				}
                else
                {
                    // This attempts to read one record
                    // from the device and update the HLI DB with what it reads.
                    // the next pass of this method will attempt to read in the next record etc.
                    // this multi-pass (incremental) retrieval allows the UI thread to control when this occurs
                    // and prevent the UI from freezing while all that communication takes place.
                    int index = trackingObject.CurrentReadIndex;

                    // can't read outside database bounds
                    if (index < this._database.Capacity)
                    {
                        // Exactly one record is read per call, so each call to PerformNextStep
                        // stays short.
                        DatabaseRecordReadResult readResult = connector.ReadRecord(index);
                        if (!readResult.Success)
                        {
                            trackingObject.Fail(string.Format("Error reading record {0}", trackingObject.CurrentReadIndex));
                            forceExit = true;
                        }
                        else if (!readResult.Record.RecordControl.NeverUsed)
                        {
                            // device has a record at this location
                            this.UpdateFromDevice(index, readResult.Record);
                            // update database read progress 
                            this._database.UpdateReadResumeData((byte)currentSequence, index);
                        }
                        else if (index == 0 && this.DoesDeviceRecordExist())
                        {
                            // A never-used slot at index 0, when a device record was known before,
                            // means the device was reset. The increments stop with a failure
                            // message.
                            this._database.UpdateDatabaseStatus(DatabaseStatus.DeviceReset);
                            trackingObject.Fail("Device was reset");
                            forceExit = true;
                        }
                        else
                        {
                            // this should be the first unused record location.
                            this.SetLastDeviceRecordIndex(index);

                            //If we are finished reading, then update our new sequence number.
                            byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
                            if (dbSeq != null)
                            {
                                this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
                            }
                            forceExit = true;
                        }
                    }
                    else
                    {
                        // Reaching capacity without finding a never-used slot ends the read with
                        // the full table in use.
                        this.SetLastDeviceRecordIndex(index);
                        //If we are finished reading, then update our new sequence number.
                        byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
                        if (dbSeq != null)
                        {
                            this._database.UpdateDatabaseStatus(DatabaseStatus.Synchronized);
                        }
                        forceExit = true;
                    }

                    // move on to the next record
				    ++trackingObject.CurrentReadIndex;
                }
			}

			// The status text is one-based, while the index is zero-based.
			trackingObject.SetStatusText(string.Format("Reading record {0}", trackingObject.CurrentReadIndex + 1));
			trackingObject.MaxReadCount = this._database.Capacity;
			trackingObject.CurrentReadCount = trackingObject.CurrentReadIndex;

			// True asks the caller for another increment. False means the read ended, whether by
			// success, failure or no change, and null means the device sequence was unavailable.
			return !forceExit;
		}

		/// <summary>
		/// Write the device link database. - Gallalix implementation
		/// </summary>
		/// <param name="forceSave">true, if the entire database is written (ignoring all other device states); otherwise, false.</param>
		/// <returns>true, if the device database was written; otherwise, false.</returns>
		protected override bool SaveDatabaseToDevice(bool forceSave)
		{
			// The device table is refreshed before writing, so writes compare against what the
			// device actually holds. A failed refresh writes nothing.
			if (!ReadDatabaseFromDevice(false))
			{
				return false;
			}

			bool ret = false;
			if (forceSave)
			{
				log.DebugFormat("    Re-saving all records for {0}", this._address.StringAddress());
				ret = SaveAllRecords();
			}
			else
			{
				log.DebugFormat("    Saving changes to {0}", this._address.StringAddress());
				ret = SaveChanges();
			}
			// The sequence number is saved only after all writes succeed. A false result from
			// saving turns a good write into a failed save.
			if (ret)
			{
				byte? dbSeq = SaveCurrentDatabaseSequenceNumber();
				if (dbSeq == null)
				{
					return false;
				}
			}
			return ret;
		}

		/// <summary>
		/// When doing an incremental save to the device, first read from the device.
		/// When the incremental read returns true, we know there was a database change between our last read and this one.
		/// </summary>
		/// <param name="trackingObject">Holds tracking object for incremental database functions</param> 
		protected bool? SaveDatabaseToDeviceIncrement(DBIncrementTrackingC trackingObject)
		{
			// prevent long winded loops from freezing the UI
			// this only affects the ui thread, it will not slow down a background thread
			System.Threading.Thread.Sleep(0);

			if (trackingObject.Force)
			{
				trackingObject.MaxWriteCount = this._database.Capacity;
			}
			else
			{ // we have to read the pending, dirty records to get our write count
				// Records already written in earlier increments are added back. Pending records
				// shrink with each write, so without them the progress total would fall as
				// progress was made. For example, 3 written and 2 still dirty gives a maximum of
				// 5.
				trackingObject.MaxWriteCount = this.GetPendingChangesCount() + trackingObject.CurrentWriteCount;
				log.DebugFormat("    There are {0} changed records for {1}", trackingObject.MaxWriteCount, this._address.StringAddress());
			}

			// With nothing to write, false ends the increments at once, and no read is done.
			if (trackingObject.MaxWriteCount <= 0)
			{
				trackingObject.SetStatusText("Database is up to date.");
				return false;
			}

			// The same tracking object drives a read first. While that read still wants more
			// steps, true is passed up so writing waits until the read is complete.
			bool? readResult = ReadDatabaseFromDeviceIncrement(trackingObject);
			if (readResult == null)
			{
				return null; // comm issue with device... fire and forget
			}
			else if (readResult == true)
			{
				// read again... database changed since last read
				log.DebugFormat("    Database was changed since last read for {0}", this._address);
				return true;
			}

			if (!this.CanWriteToDatabase())
			{
				log.DebugFormat("    Unable to write to {0} database, current status is: {1}", this._address, this._database.Status);
			}
			// Writing goes ahead only once the read has left the database Synchronized. Any other
			// status ends the increments.
			if (_database.Status != DatabaseStatus.Synchronized)
			{
				log.DebugFormat("    Database was not sychronized, unable to write changes to {0}", this._address);
				return false;
			}

			bool? saveResult = null;

			if (trackingObject.Force)
			{
				log.DebugFormat("    Re-saving all records for {0}", this._address.StringAddress());
				saveResult = SaveAllRecordsIncrement(trackingObject);

			}
			else
			{
				log.DebugFormat("    Saving changes to {0}", this._address.StringAddress());
				saveResult = SaveChangesIncrement(trackingObject);
			}

			// This runs after every write step, whatever the step returned, so the saved sequence
			// follows each single-record write.
			SaveCurrentDatabaseSequenceNumber();

			return saveResult;
		}

		/// <summary>
		/// Only indexes below RecordCount are counted, and empty slots are skipped.
		/// </summary>
		protected int GetPendingChangesCount()
		{
			int ret = 0;

			for (int i = 0; i < this._database.RecordCount; ++i)
			{
				GallalixDatabaseRecordSet record = this._database[i];
				if (record != null)
				{
					if (record.IsDirty)
					{
						++ret;
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Reads the device database sequence number. 
		/// </summary>
		/// <returns>byte - null if unable to read</returns>
		protected override byte? GetDeviceDatabaseSequenceNumber()
		{
			GetConnector();
			byte? ret = (byte)1;

			if (ret != null)
			{
				log.DebugFormat("    Database sequence for {0} is {1}", this._address, ret);
			}
			else
			{
				log.DebugFormat("    Unable to get database sequence for {0}", this._address);
			}
			return ret;

		}

		protected override byte? UpdateDatabaseSequenceNumber()
		{
			byte? ret = null;
			using (this.GetConnector())
			{
				ret = (byte)1;
			}

			if (ret != null)
			{
				log.DebugFormat("    Updateded database sequence for {0} to {1}", this._address, ret);
			}
			else
			{
				log.DebugFormat("    Failed to update database sequence for {0}", this._address, ret);
			}
			return ret;
		}

		/// <summary>
		/// Writes that have been enqueued in the device database records that have been made.
		/// </summary>
		/// <returns>True is changes saved</returns>
		private bool SaveChanges()
		{
			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				bool didntfinish = true;
				// The passes repeat until one pass finds no dirty record, so records that become
				// dirty during a pass are also written. The first failed write returns false, and
				// records after it are left dirty.
				do
				{
					didntfinish = true;
					for (int i = 0; i < this._database.RecordCount; ++i)
					{
						// prevent long winded loops from freezing the UI
						// this only affects the ui thread, it will not slow down a background thread
						System.Threading.Thread.Sleep(0);

						GallalixDatabaseRecordSet record = this._database[i];
						if (record != null)
						{
							if (record.IsDirty)
							{
								didntfinish = false;

								// Both the pending and the device record are handed to the
								// connector, so it has the old contents along with the new ones.
								DatabaseRecordWriteResult writeResult = connector.WriteRecord(i, record.PendingRecord, record.DeviceRecord);
								if (writeResult.Success)
								{
									this.UpdateFromDevice(i, writeResult.Record);
								}
								else
								{
									return false;
								}
							}
						}
					}
				}
				while (!didntfinish);
			}
			return true;
		}

		/// <summary>
		/// This function writes the next changed record in our database to the 
		/// device.
		/// </summary>
		/// <param name="trackingObject">Used to track changes</param>
		/// <returns>True if a record was written and more may follow, false when finished, null if undetermined</returns>
		private bool? SaveChangesIncrement(DBIncrementTrackingC trackingObject)
		{
			// If we don't find any changed record to write, we are finished.
			bool forceExit = true;

			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				// read the DB sequence number
				// so we can tell if the DB has changed during our attempt
				byte? currentSequence = (byte)1;
				if (currentSequence == null)
				{
					return null;
				}

				// first time sequence number is read                
				// or some time sequence number was changed outside this method,
				// or a sequence number on the device was changed by a button push while we were reading.
				// normally this would abort the read process.
				// but force a reset instead
				if (currentSequence != trackingObject.DBSequence)
				{
					trackingObject.Reset();
					trackingObject.DBSequence = (byte) currentSequence;
					// After a reset, nothing is written on this call. Returning true makes the
					// caller call again with the new sequence in place.
					forceExit = false; //allow this to go through at least one more time.
				}
				else
				{
                    //Find our first dirty record and write it.
                    for (int i = 0; i < this._database.RecordCount; ++i)
                    {
                        GallalixDatabaseRecordSet record = this._database[i];
                        if (record != null)
                        {
                            if (record.IsDirty)
                            {
                                // Finding a dirty record means another call may be needed. If no
                                // dirty record is found, forceExit stays true and the increments
                                // end.
                                forceExit = false;
                                DatabaseRecordWriteResult writeResult = connector.WriteRecord(i, record.PendingRecord, record.DeviceRecord);
                                if (writeResult.Success)
                                {
                                    this.UpdateFromDevice(i, writeResult.Record);
                                    // we only write one record per call of this method.
                                    break;
                                }

                                log.WarnFormat("    There was a problem writing changes to the database for {0}", this._address);
                                trackingObject.Fail("There was a problem writing changes to the database");
                                // A failed write ends the increments with a failure message, and
                                // the record stays dirty.
                                forceExit = true;           // force an exit
                                return !forceExit;
                            }
                        }
                    }
                    byte? dbSeq = (byte)1;
					if (dbSeq != null)
					{
						// The tracked sequence is refreshed after each step. A device-side change
						// between calls then shows up as a mismatch and resets the tracking.
						trackingObject.DBSequence = (byte) dbSeq;
						++trackingObject.CurrentWriteCount;
					}
					else
					{
						return null;
					}
				}
			}
			// update the tracking object 
			if (trackingObject.MaxWriteCount == 0)
			{
				trackingObject.SetStatusText("Preparing to write changes...");
			}
			else
			{
				trackingObject.SetStatusText(string.Format("Writing record {0} of {1}", trackingObject.CurrentWriteCount, trackingObject.MaxWriteCount));
			}
			return !forceExit;
		}

		/// <summary>
		/// Save all database records to the device.
		/// </summary>
		/// <returns>True if all records written</returns>
		private bool SaveAllRecords()
		{
			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				for (int i = 0; i < this._database.RecordCount; ++i)
				{
					// prevent long winded loops from freezing the UI
					// this only affects the ui thread, it will not slow down a background thread
					System.Threading.Thread.Sleep(0);

					GallalixDatabaseRecordSet record = this._database[i];
					if (record != null)
					{
						if (record.CurrentRecord != null)
						{
							DatabaseRecordWriteResult writeResult = connector.WriteRecord(i, record.CurrentRecord);
							if (writeResult.Success)
							{
								this.UpdateFromDevice(i, writeResult.Record);
							}
							else
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// This method writes all of the records in our database to the device in increments.
		/// Each call writes the next record that has data.
		/// </summary>		
		/// <param name="trackingObject">Holds tracking object for incremental database functions</param> 
		private bool? SaveAllRecordsIncrement(DBIncrementTrackingC trackingObject)
		{
			bool forceExit = false;

			// first time sequence number is read
			// or some time sequence number was changed outside this method,
			// normally this would abort the read process.
			// but force a reset instead

			using (IGallalixDatabaseConnector connector = this.GetConnector())
			{
				byte? currentSequence = (byte)1;
				if (currentSequence == null)
				{
					log.NoticeFormat("   Unable to complete database read for", this._address);
					return null;
				}

				if (currentSequence != trackingObject.DBSequence)
				{
					trackingObject.Reset();
					trackingObject.DBSequence = (byte) currentSequence;
				}
				else
				{
					bool written = false;
					// Empty slots are skipped within the same call, so each call writes at most
					// one non-empty record or reaches capacity.
					while (!forceExit && !written)
					{
						int index = trackingObject.CurrentWriteIndex;
						trackingObject.SetStatusText(string.Format("Writing record {0}", trackingObject.CurrentWriteIndex + 1));

						// can't read outside database bounds
						if (index < this._database.Capacity)
						{
							GallalixDatabaseRecordSet record = this._database[index];
							if (record != null && record.CurrentRecord != null)
							{
								DatabaseRecordWriteResult writeResult = connector.WriteRecord(index, record.CurrentRecord);
								if (writeResult.Success)
								{
									this.UpdateFromDevice(index, writeResult.Record);
									written = true;     // one record per call
								}
								else
								{
									log.WarnFormat("    There was a problem writing changes to the database for {0}", this._address);
									trackingObject.Fail(string.Format("Error writing record {0}", index));
									forceExit = true;           // force an exit
									return !forceExit;
								}
							}
						}
						else
						{
							forceExit = true;           // the last record has been written... force an exit
						}

						// The index moves on after each slot, including the written one, so the
						// next call starts at the following record.
						++trackingObject.CurrentWriteIndex;
					}
					currentSequence = (byte)1;
					if (currentSequence != null)
					{
						trackingObject.DBSequence = (byte) currentSequence;
					}
					else
					{
						return null;
					}
				}
			}
			// The write index is reported through the read count, which feeds the combined
			// percentage.
			trackingObject.CurrentReadCount = trackingObject.CurrentWriteIndex;

			return !forceExit;
		}

		protected override DBIncrementTracking StartIncrementalReadDatabaseFromDevice(bool forceRead)
		{
			// A tracker is created with the read step as its delegate. The caller drives the read
			// by calling PerformNextStep until it stops returning true.
			DBIncrementTrackingC tracking = new DBIncrementTrackingC(new IncrementalDBUpdateDelegate(this.ReadDatabaseFromDeviceIncrement), forceRead);
			return tracking;
		}
		protected override DBIncrementTracking StartIncrementalSaveDatabaseToDevice(bool forceSave)
		{
			// A tracker is created with the save step as its delegate. Each step of the save first
			// runs a read step on the same tracker.
			DBIncrementTrackingC tracking = new DBIncrementTrackingC(new IncrementalDBUpdateDelegate(this.SaveDatabaseToDeviceIncrement), forceSave);
			return tracking;
		}

		/// <summary>
		/// This method detects where we left off in a read of the database if we were
		/// reading it and were interrupted.  
		/// </summary>
		protected virtual void UpdateTrackingForResumeRead(DBIncrementTrackingC tracking, byte currentSequence)
		{
			// A resume sequence of 0 means no partial read was ever recorded, so there is nothing
			// to resume.
			if (this._database.ResumeSequence == 0)
			{
				// We never had to resume this device prior to now
				return;
			}
			// Resuming is allowed only when the device sequence is non-zero and equal to the one
			// saved with the partial read. Otherwise the saved index may point into a different
			// table.
			if (currentSequence == 0 || currentSequence != this._database.ResumeSequence)
			{
				// The device has changed or some other unexpected update 
				// has occured.  Do not resume the read.
				return;
			}

			// Resume our read!
			tracking.CurrentReadIndex = this._database.ResumeIndex;
			// The tracked sequence is set to the current one, so the mismatch check right after
			// resuming passes and reading continues at the saved index.
			tracking.DBSequence = this._database.ResumeSequence;
			log.DebugFormat("    Resuming database read at index {0}", tracking.CurrentReadIndex);
		}


        /// <summary>
        /// Checks for and fixes links with half of a link.
        /// </summary>
        /// <remarks>
        /// Devices on the other end of a problem link whose databases are not synchronized
        /// get their databases synchronized.
        /// </remarks>
        private void FixHalfLinks()
        {
            // Runs only when the device is active. Links from both controller and responder
            // channels are gathered, since a half link can be missing on either side.
            IGallalixCore core = GallalixCore.IGallalixCore;
            IGallalixDevice gallalixDevice = core.GetActiveDevice(this._address);
            if (gallalixDevice != null)
            {
                IGallalixChannel[] gallalixChannelArray = gallalixDevice.GetChannels();
                List<GallalixLink> links = new List<GallalixLink>();
                if (gallalixChannelArray != null && gallalixChannelArray.Length > 0)
                {
                    foreach (IGallalixChannel gallalixChannel in gallalixChannelArray)
                    {
                        IGallalixControllerChannel controllerChannel = gallalixChannel as IGallalixControllerChannel;
                        if (controllerChannel != null)
                        {
                            ReadOnlyCollection<GallalixLink> controllerChannelLinks = GallalixCore.IGallalixCore.GetLinksForChannel(controllerChannel);
                            links.AddRange(controllerChannelLinks);
                        }
                        IGallalixResponderChannel responderChannel = gallalixChannel as IGallalixResponderChannel;
                        if (responderChannel != null)
                        {
                            ReadOnlyCollection<GallalixLink> responderChannelLinks = GallalixCore.IGallalixCore.GetLinksForChannel(responderChannel);
                            links.AddRange(responderChannelLinks);
                        }
                        
                    }
                }

                // The dictionary is used as a set, so a device on the far end of several broken
                // links is synchronized once.
                Dictionary<GallalixAddress, bool> redundantGallalixAddressDictionary = new Dictionary<GallalixAddress, bool>();

                foreach (GallalixLink link in links)
                {
                    // Only visible links that the diagnostics report as fixed are considered.
                    if (link.Visible && LinkDiagnostics.FixLinkProblem(link, false))
                    {
                        if (link.ResponderLink != null && link.ResponderLink.LinkStatus != LinkStatus.Synchronized)
                        {
                            // This device is never added, since its own database is the one being
                            // managed here.
                            if (link.ResponderLink.Controller != this._address)
                            {
                                redundantGallalixAddressDictionary[link.ResponderLink.Controller] = true;
                            }
                            IGallalixResponderChannel responder = link.ResponderLink.Responder;
                            if (responder != null && responder.Device != null && responder.Device.Address != this._address)
                            {
                                redundantGallalixAddressDictionary[responder.Device.Address] = true;
                            }
                        }
                        if (link.ControllerLink != null && link.ControllerLink.LinkStatus != LinkStatus.Synchronized)
                        {
                            if (link.ControllerLink.Responder != this._address)
                            {
                                redundantGallalixAddressDictionary[link.ControllerLink.Responder] = true;
                            }
                            IGallalixControllerChannel controller = link.ControllerLink.Controller;
                            if (controller != null && controller.Device != null && controller.Device.Address != this._address)
                            {
                                redundantGallalixAddressDictionary[controller.Device.Address] = true;
                            }
                        }
                    }
                }

                if (redundantGallalixAddressDictionary.Count > 0)
                {
                    foreach (GallalixAddress target in redundantGallalixAddressDictionary.Keys)
                    {
                        IGallalixDevice redundantGallalixAddress = core.GetActiveDevice(target);
                        // Devices that are no longer active or are already synchronized are
                        // skipped.
                        if (redundantGallalixAddress != null && redundantGallalixAddress.DatabaseManager.DatabaseStatus != DatabaseStatus.Synchronized)
                        {
                            redundantGallalixAddress.SyncDatabase(false, true, TaskPriority.Normal, false, false); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merge a set of database records into the existing database.
        /// </summary>
        /// <param name="readResult">Array of records read from device.</param>
        /// <param name="gatewayIID">IID of gateway.</param>
        /// <param name="hlWins">Determines what to do with records that don't exist in readResult.  
        /// hlWins = true means we favor our DB and write those records to the device.
        /// hlWins = false means we favor the device and delete those records from our DB.</param>
        /// <param name="deltaReset">Whether the local database should be defragmented before merging.</param>
        /// <remarks>
        /// - replaces local records with read records
        /// - adds new db records to database records which are not in local db records (from HL which is out of sync with device)
        /// hlWins = hardware/hl database wins. this is to determine what to do with records in the local (hl/plm) database
        /// that were not in the read records. we either overwrite the read records with the hl and write them to the device,
        /// or we clear our hl/plm database when they are not in what was read from the device.
        /// </remarks>
        private void MergeLinks(DatabaseRecordReadResult[] readResult, GallalixAddress gatewayIID, bool hlWins, bool deltaReset)
        {
            // take snap shot of db so we can compare change afterwards.
            List<GallalixDatabaseRecord> dbHL = GetNewRecordsFromInternalDB(deltaReset);
            // if hl wins, then we need the unused portion of our database to remain the same size as what it has been
            int localRecordCount = this._database.RecordCount;
            // number of records read from device
            int recordCount = readResult != null ? readResult.Length : 0;

            // A single returned record, or a request to reset, compacts the local database before
            // records are matched by index.
            if (recordCount == 1 || deltaReset)
            {
                this._database.Defrag();
            }

            // Records are matched by index, so device slot i is compared with local slot i.
            if (recordCount > 0)
            {
                //first pass - iterate through returned link data.
                for (int i = 0; i < readResult.Length; i++)
                {
                    GallalixDatabaseRecord readRecord = readResult[i] != null ? readResult[i].Record : null;
                    GallalixDatabaseRecordSet dbHLRecord = this._database[i];
                    if (readRecord != null)
                    {
                        if (dbHLRecord != null)
                        {
                            if (dbHLRecord.CurrentRecord != readRecord)
                            {
                                if (hlWins)
                                {
                                    // a responder record for the gateway on the device is taken over from the device.
                                    if (readRecord.DeviceID == gatewayIID && !readRecord.RecordControl.Controller)
                                    {
                                        this.UpdateFromDevice(i, readRecord);

                                    }
                                    // otherwise it is a legit record in our database, set as pending so that it is rewritten
                                    // to the device and stays there!
                                    else
                                    {
                                        // Marking the local record pending makes the later write
                                        // pass put it back on the device.
                                        dbHLRecord.SetCurrentAsPending();
                                    }
                                }
                                else
                                {
                                    // replace local record with read record regardless...
                                    this.UpdateFromDevice(i, readRecord);
                                }
                            }
                        }
                        else // the records do exist on device!
                        {
                            // A device record with no local counterpart is always adopted.
                            this.UpdateFromDevice(i, readRecord);

                        }
                    }
                    else if (dbHLRecord != null)
                    {
                        // here we finally know for certain that the current record exists in our database but not on the device
                        dbHLRecord.SetCurrentAsPending();
                    }
                }

                // Handle any records we have that do not exist on the device.
                for (int index = recordCount; index < localRecordCount; index++)
                {
                    if (this._database[index] != null)
                    {
                        if (hlWins)
                        {
                            this._database[index].SetCurrentAsPending();
                        }
                        else
                        {
                            this._database[index].Delete();
                        }
                    }
                }
            }
            else if (hlWins)
            {
                // No records read and the local copy winning means every local record is queued
                // for writing.
                for (int i = 0; i < this._database.RecordCount; i++)
                {
                    if (this._database[i] != null)
                    {
                        this._database[i].SetCurrentAsPending();
                    }
                }
            }

            // New records from the snapshot taken before merging are added again, so local
            // additions that were not yet on the device are kept.
            foreach (GallalixDatabaseRecord newRecord in dbHL)
            {
                AddRecordInternal(newRecord);
            }

            // Gateway links are moved only when this device is not itself the gateway.
            if (_address != gatewayIID)
            {
                this._database.MovePlmLinks(gatewayIID);
            }
        }
		#endregion
		#region Data Members

        /// <summary>
        /// Link level driver used for Gallalix communication.
        /// </summary>
        protected IGallalix _gallalix;

        /// <summary>
        /// Device address associated with this database manager.
        /// </summary>
        protected GallalixAddress _address;

        /// <summary>
        /// Logging interface.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger("AppLog");


        /// <summary>
        /// Provides various data to track each event that is repeatedly called to perform an increment.
        /// </summary>
        protected class DBIncrementTrackingC : DBIncrementTracking
        {
            #region Constructors

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="func">Command to be processed at each increment.</param>
            /// <param name="force">Whether a forceRead or forceSave is in progress.</param>
            public DBIncrementTrackingC(IncrementalDBUpdateDelegate func, bool force)
            {
                _func = func;
                _force = force;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Reset the current step to start of the sequence.
            /// </summary>
            public void Reset()
            {
                // Everything except the delegate and the force flag is cleared. The same tracker
                // can then restart the sequence without changing what it runs.
                this._currentReadIndex = 0;
                this._currentWriteIndex = 0;
                this._dbSequence = 0;
                this._statusText = string.Empty;
                this._maxReadCount = 0;
                this._maxWriteCount = 0;
                this._currentReadCount = 0;
                this._currentWriteCount = 0;
                this._success = false;

            }

            /// <summary>
            /// Do cleanup when event has failed to complete.
            /// </summary>
            /// <param name="statusText">Reason for failure.</param>
            public void Fail(string statusText)
            {
                // A failure clears the success flag and keeps only the message. Counts and indexes
                // stay as they were, so progress still shows how far the work got.
                this._success = false;
                this._statusText = statusText;
            }

            /// <summary>
            /// Set current status.
            /// </summary>
            /// <param name="statusText">Status to be set.</param>
            public void SetStatusText(string statusText)
            {
                _statusText = statusText;
            }

            #endregion

            #region Properties
            /// <summary>
            /// If true, indicates a forceRead or forceSave is in progress
            /// </summary>
            /// <value>
            /// bool
            /// </value>
            public bool Force
            {
                get
                {
                    return _force;
                }
            }

            /// <summary>
            /// Stores DB sequence number.
            /// </summary>
            /// <value>
            /// byte
            /// </value>
        	public byte DBSequence
        	{
        		get
        		{
        			return _dbSequence;
        		}
        		set
        		{
        			_dbSequence = value;
        		}
        	}

            /// <summary>
            /// Tracks current read index (database record number).
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int CurrentReadIndex
        	{
        		get
        		{
        			return _currentReadIndex;
        		}
        		set
        		{
        			_currentReadIndex = value;
        		}
        	}

            /// <summary>
            /// Tracks write index (database record number).
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int CurrentWriteIndex
        	{
        		get
        		{
        			return _currentWriteIndex;
        		}
        		set
        		{
        			_currentWriteIndex = value;
        		}
        	}

            /// <summary>
            /// Max # of records read.
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int MaxReadCount
        	{
        		get
        		{
        			return _maxReadCount;
        		}
        		set
        		{
        			_maxReadCount = value;
        		}
        	}

            /// <summary>
            /// Max # of records to be written.
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int MaxWriteCount
        	{
        		get
        		{
        			return _maxWriteCount;
        		}
        		set
        		{
        			_maxWriteCount = value;
        		}
        	}

            /// <summary>
            /// Record # currently being read.
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int CurrentReadCount
        	{
        		get
        		{
        			return _currentReadCount;
        		}
        		set
        		{
        			_currentReadCount = value;
        		}
        	}

            /// <summary>
            /// Record # currently being written.
            /// </summary>
            /// <value>
            /// int
            /// </value>
        	public int CurrentWriteCount
        	{
        		get
        		{
        			return _currentWriteCount;
        		}
        		set
        		{
        			_currentWriteCount = value;
        		}
        	}

            /// <summary>
            /// Current status in string form.
            /// </summary>
            public override string StatusText { get { return _statusText; } }

            /// <summary>
            /// True if incremental event has completed.
            /// </summary>
            public override bool Success { get { return _success; } }

            /// <summary>
            /// Percentage of the event that is completed from 0-100.
            /// </summary>
            public override int PercentCompleted {
                get
                {
                    int maxCount = _maxWriteCount + _maxReadCount;
                    if (maxCount < 1)
                    {
                        return 0;
                    }

                    // Read and write progress share one scale. With 30 records read, 5 written, a
                    // read maximum of 100 and a write maximum of 10, this gives (30 + 5) * 100 /
                    // 110 = 31, because integer division drops the fraction. Counts that run past
                    // their maximums are capped at 100 below.
                    int percentageCompleted = (_currentReadCount + _currentWriteCount) * 100 / (maxCount);
                    if (percentageCompleted > 100)
                    {
                        percentageCompleted = 100;
                    }

                    return percentageCompleted;
                }
            }
            #endregion
            #region Abstract Methods
            /// <summary>
            /// Perform next step in sequence.
            /// </summary>
            /// <returns>True if more increments are needed to complete the step, false if finished, null if undetermined</returns>
            public override bool? PerformNextStep()
            {
                // Each step calls back into the manager method chosen when the tracker was
                // created. Its true, false or null result is returned unchanged.
                return _func(this);
            }
            #endregion

            #region Data Members
            private string _statusText = string.Empty;
            private int _currentReadIndex;
            private int _currentWriteIndex;
            private int _currentReadCount;
            private int _currentWriteCount;
            private int _maxReadCount;
            private int _maxWriteCount;
            /// <summary>
            /// The value 0 doubles as "no sequence yet", so the first comparison with a device
            /// sequence forces a reset.
            /// </summary>
            private byte _dbSequence;

            /// <summary>
            /// If true, indicates a forceRead or forceSave is in progress
            /// </summary>
            private bool _force = false;

            /// <summary>
            /// This field starts false and is set false again by Reset and Fail.
            /// </summary>
            private bool _success = false;

            /// <summary>
            /// Command for each increment.
            /// </summary>
            private IncrementalDBUpdateDelegate _func;
            #endregion
        }

        /// <summary>
        /// Delegate used for each increment.
        /// </summary>
        protected delegate bool? IncrementalDBUpdateDelegate(DBIncrementTrackingC trackingObject);
		#endregion
	}
}
