/*
 * Reads and writes one device's link-record table over extended messages, with records counted
 * downward in 8-byte steps from a given first address. Requests go out through IGallalix. Matching
 * replies arrive on OnGallalixExtendedMessage, which queues them in _rxExtMsgList and signals
 * _readReply. ReadRecord and ReadDatabase wait on that signal and drain the shared queue under a
 * lock. ReadDatabase fills _deviceRecords from a bulk dump, then re-reads gaps and doubtful
 * entries one at a time, and DBRecordList exposes the result in index order. The constructor
 * registers for replies and Dispose unregisters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Database
{
    /// <summary>
    /// A connector class used to communicate to v2 gallalix devices to retrieve or modify their all-link database
    /// </summary>
    public class GallalixDatabaseConnector02 : IGallalixDatabaseConnector, IGallalixNotify, IDisposable
    {
        protected static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");

        // Used to wait for responses
        protected AutoResetEvent _readReply = new AutoResetEvent(false);

        protected IGallalix _gallalix;
        protected GallalixAddress _address;
        /// <summary>
        /// Address of record 0. Record n lies at this address minus 8*n, so the table grows toward
        /// lower addresses.
        /// </summary>
        protected readonly GallalixMemoryAddress _firstRecordAddress;
        /// <summary>
        /// Number of send attempts in ReadRecord, ReadDatabase and WriteRecord, the first try
        /// included.
        /// </summary>
        protected int _maxAttempt = 3;
        /// <summary>
        /// Milliseconds passed to each _readReply.WaitOne call.
        /// </summary>
        protected int _timeout = 10000;
        protected int _startHop;
        protected int _hopDistance;
        /// <summary>
        /// Filled by OnGallalixExtendedMessage and emptied by the read methods. Every access locks
        /// the list itself, because the notification callback and the readers both touch it.
        /// </summary>
        protected IList<GallalixExtendedMessage> _rxExtMsgList;

        /// <summary>
        /// Read database from device and stores it in local list
        /// </summary>
        protected SortedList<int, DatabaseRecordReadResult> _deviceRecords;
        /// <summary>
        /// Only replies addressed to this gateway address are queued.
        /// </summary>
        protected GallalixAddress _gwAddress;
        /// <summary>
        /// Local copy of the device's records that IsRecordDubious compares position by position
        /// against the dump. It stays null when the core has no active device for the address.
        /// </summary>
        protected ReadOnlyCollection<DatabaseRecordInfo> _localRecords;

        /// <summary>
        /// Registering as the notification sink is what routes replies to
        /// OnGallalixExtendedMessage, so the instance must be disposed to stop receiving them.
        /// </summary>
        public GallalixDatabaseConnector02(GallalixAddress address, IGallalix gallalix, GallalixMemoryAddress startAddress) {
            _gallalix = gallalix;
            _address = address;
            _firstRecordAddress = startAddress;
            _gallalix.RegisterNotificationSink(_address, this);
            IGallalixCore core = GallalixCore.IGallalixCore;
            IGallalixDevice gw = core.GetCurrentGateway() as IGallalixDevice;
            // With no gateway, the address is set to the invalid address, so
            // OnGallalixExtendedMessage will match no reply and every read will time out.
            _gwAddress = gw != null ? gw.Address : new GallalixAddress(GallalixAddress.InvalidAddress);

            // Get the local records
            IGallalixDevice device = core.GetActiveDevice(address);
            if (device != null) {
                _localRecords = device.DatabaseManager.GetAllRecords();
            }

            _startHop = ZennoNor.Settings.GlobalSettings.Instance.StartHop;
            _rxExtMsgList = new List<GallalixExtendedMessage>();
        }

        #region IGallalixDatabaseConnector Members

        /// <summary>
        /// Reads one record by index with a single-record request and resends up to _maxAttempt
        /// times. Hop counts are taken from the active device on each call. The result carries the
        /// record bytes from offset 5 of the matching reply. If no attempt produced a reply for
        /// this record's address, the result has no data, and callers test for this through
        /// Success.
        /// </summary>
        public virtual DatabaseRecordReadResult ReadRecord(int index) {
            log.DebugFormat("Reading record[{0}] of {1}", index, _address.StringAddress());
            IGallalixCore core = GallalixCore.IGallalixCore;
            IGallalixDevice device = core.GetActiveDevice(_address);
            _hopDistance = device.HopDistance;

            GallalixMessageFlags messageFlag = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true, 
                _hopDistance, _hopDistance);
            GallalixExtendedMessage message = new GallalixExtendedMessage(_address, _address, messageFlag,
                0x2F, 0, true, false);
            GallalixMemoryAddress memAddr = GetRecordAddress(index);

            // Bytes 2 and 3 carry the record address. Replies are later recognised by the same two
            // bytes at the same offsets.
            message.Data[0] = 0x01;
            message.Data[1] = 0x00;
            message.Data[2] = memAddr.AddressMSB;
            message.Data[3] = memAddr.AddressLSB;
            message.Data[4] = 0x01;
            message.Data[5] = 0x00;
            message.Data[6] = 0x00;
            message.Data[7] = 0x00;
            message.Data[8] = 0x00;
            message.Data[9] = 0x00;
            message.Data[10] = 0x00;
            message.Data[11] = 0x00;
            message.Data[12] = 0x00;
            message.Data[13] = 0x00;

            // Retry reading if it fails
            int tries = 0;
            DatabaseRecordReadResult deviceRecord = null;
            GallalixExtendedMessage rxMsg = null;
            // Clearing drops replies left over from earlier requests before the first send.
            _rxExtMsgList.Clear();
            do {
                tries++;
                _gallalix.SendGallalixMessage(message);
                // A timeout is only logged and the queue is still examined. The event is
                // auto-reset, so one signal can stand for several queued replies.
                if (!_readReply.WaitOne(_timeout, false)) {
                    log.WarnFormat("Read record [{0}] of {1} timed out.", index, _address);
                }
                rxMsg = null;
                lock (_rxExtMsgList) {
                    if (_rxExtMsgList.Count > 0) {
                        rxMsg = _rxExtMsgList[0];
                        _rxExtMsgList.RemoveAt(0);
                    }
                }
                // Replies for other addresses are discarded one by one until a match is found or
                // the queue is empty. An empty queue leads to another send if attempts remain.
                while (rxMsg != null) {
                    // Make sure this is our record
                    if (rxMsg.Data[2] == memAddr.AddressMSB && rxMsg.Data[3] == memAddr.AddressLSB) {
                        deviceRecord = new DatabaseRecordReadResult(index, _address, rxMsg.Data, 5);
                        break;
                    } else {
                        lock (_rxExtMsgList) {
                            if (_rxExtMsgList.Count > 0) {
                                rxMsg = _rxExtMsgList[0];
                                _rxExtMsgList.RemoveAt(0);
                            } else {
                                break;
                            }
                        }
                    }
                }
            } while (tries < _maxAttempt && deviceRecord == null);
            // With the defaults this follows three failed attempts, and the result is returned
            // without record data rather than as null.
            if (deviceRecord == null) {
                log.WarnFormat("Failed to read record [{0}] of {1} after {2} tries.", index, _address, tries);
                deviceRecord = new DatabaseRecordReadResult(index, _address);
            }
            return deviceRecord;
        }

        /// <summary>
        /// Fills _deviceRecords with the device's table and returns whether the read succeeded. It
        /// asks for a dump starting after the last index received and collects replies until a wait
        /// times out, the end marker arrives, or index maxCount - 1 is stored. This repeats up to
        /// _maxAttempt times. It then fills gaps and any tail with ReadRecord and, once the end is
        /// known, re-reads records that disagree with the local copy.
        /// </summary>
        public virtual bool ReadDatabase(int maxCount, int localRecordCount)
        {
            bool success = false;
            DatabaseRecordReadResult readResult = null;

            if (_deviceRecords == null) {
                _deviceRecords = new SortedList<int, DatabaseRecordReadResult>();
            }
            // Every call starts from an empty result and an empty reply queue, so records from a
            // previous read never carry over.
            _deviceRecords.Clear();
            _rxExtMsgList.Clear();

            IGallalixCore core = GallalixCore.IGallalixCore;
            IGallalixDevice device = core.GetActiveDevice(_address);
            _hopDistance = device.HopDistance;

            GallalixMessageFlags messageFlag = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true,
                _hopDistance, _hopDistance);
            // Only bytes 2 and 3 of this message are set below. They are rewritten on each attempt
            // with the address to start from.
            GallalixExtendedMessage message = new GallalixExtendedMessage(_address, _address, messageFlag,
                0x2F, 0, true, false);

            int count = 0;
            int prevIndex = -1;
            GallalixMemoryAddress memAddr;
            bool finished = false;

            try {
                // The index (could also call it record number) is the number of the record relative to the starting address
                // of the database for the device we are connecting to
                int index;
                bool gotMsg;
                do {
                    count++;
                    // The first attempt starts at index 0 and later ones resume after the last
                    // index received. For example, if records 0 to 6 arrived before a timeout, the
                    // next dump starts at index 7.
                    index = ((prevIndex == -1) ? 0 : prevIndex + 1);

                    // Construct the message
                    memAddr = GetRecordAddress(index);
                    message.Data[2] = memAddr.AddressMSB;
                    message.Data[3] = memAddr.AddressLSB;

                    log.DebugFormat("Reading database of {0} - try {1}/{2}, starting at 0x{3:X2}{4:X2}",
                        _address.ToString(), count, _maxAttempt, memAddr.AddressMSB, memAddr.AddressLSB);
                    finished = false;
                    _gallalix.SendGallalixMessage(message);
                    GallalixExtendedMessage rxMsg = null;
                    do {
                        // Each wake drains the whole queue. A timed-out wait still checks the
                        // queue once more and then ends this attempt.
                        gotMsg = _readReply.WaitOne(_timeout, false);
                        if (!gotMsg) {
                            log.WarnFormat("Read record [{0}] of {1} timed out.", index, _address);
                        }
                        rxMsg = null;
                        lock (_rxExtMsgList) {
                            if (_rxExtMsgList.Count > 0) {
                                rxMsg = _rxExtMsgList[0];
                                _rxExtMsgList.RemoveAt(0);
                            }
                        }
                        while (rxMsg != null) {
                            // Replies are placed by their own address, not by arrival order.
                            // Out-of-order records land in the right slot, and a repeated record
                            // overwrites its earlier copy.
                            index = GetIndexFromRecordAddress(rxMsg.Data[2], rxMsg.Data[3]);
                            // A reply whose address lies above the first record address gives a
                            // negative index and is only logged. For example, 0x1007 against
                            // 0x0FFF gives -8/8 = -1.
                            if (index >= 0) {
                                prevIndex = index;
                                readResult = new DatabaseRecordReadResult(index, _address, rxMsg.Data, 5);
                                // An all-empty record marks the end of the used table and is not
                                // stored.
                                if (IsEndOfDBRecord(readResult.Record)) {
                                    finished = true;
                                    log.DebugFormat("Received high-water mark. DB dumping completed.1 at record [{0}].", prevIndex);
                                    break;
                                } else {
                                    _deviceRecords[prevIndex] = readResult;
                                    log.DebugFormat("Added record [{0}] to list. List count: {1}.", prevIndex,
                                        _deviceRecords.Count);
                                    // With maxCount 100, storing index 99 ends the dump even
                                    // without an end marker.
                                    if (prevIndex >= maxCount - 1) {
                                        finished = true;
                                        log.DebugFormat("Received last record. DB dumping completed.1 at record [{0}].", prevIndex);
                                        break;
                                    }
                                }
                            } else {
                                log.WarnFormat("Received invalid record [{0}] for {1}.", index,
                                    _address.ToString());
                            }
                            // Check for more in the queue
                            rxMsg = null;
                            lock (_rxExtMsgList) {
                                if (_rxExtMsgList.Count > 0) {
                                    rxMsg = _rxExtMsgList[0];
                                    _rxExtMsgList.RemoveAt(0);
                                }
                            }
                        }
                    } while(gotMsg && !finished);
                    // A one-second pause separates attempts and is skipped after the last one.
                    if (!finished && count < _maxAttempt) {
                        System.Threading.Thread.Sleep(1000);
                    }
                } while (count < _maxAttempt && !finished);
                if (!finished) {
                    log.WarnFormat("ReadDatabase did not reach the last record of {0}", _address.StringAddress());
                }
                // Check if we missed any records
                if (finished || count >= _maxAttempt) {
                    int i = 0;
                    success = true;
                    // Indexes below the last one received that are missing are read one at a time.
                    // For example, with 0, 1 and 3 stored and prevIndex 3, only index 2 is read. A
                    // failed read clears success and stops the repair.
                    for (i = 0; i < prevIndex; i++) {
                        if (!_deviceRecords.ContainsKey(i)) {
                            readResult = ReadRecord(i);
                            if (readResult.Success) {
                                // An end marker inside this range also ends the table.
                                if (IsEndOfDBRecord(readResult.Record)) {
                                    finished = true;
                                    break;
                                } else {
                                    _deviceRecords[i] = readResult;
                                }
                            } else {
                                success = false;
                                break;
                            }
                        }
                    }
                    // If the dump never reached the end marker, reading continues one record at a
                    // time from index Count upward until the end marker is read or a read fails.
                    // For example, after records 0 to 4 it starts at 5.
                    if (success && !finished && _deviceRecords.Count > 0) {
                        // Also check all records that we didn't get before the last record
                        // in the database to make sure we got everything
                        i = _deviceRecords.Count;
                        do {
                            readResult = ReadRecord(i);
                            if (readResult.Success) {
                                if (IsEndOfDBRecord(readResult.Record)) {
                                    finished = true;
                                    break;
                                } else {
                                    _deviceRecords[i] = readResult;
                                    ++i;
                                }                                
                            } else {
                                success = false;
                                break;
                            }
                        } while (!finished);
                    }
                    if (success) {
                        if (finished) {
                            log.DebugFormat("Finished reading all {0} records of {1}.", _deviceRecords.Count,
                                _address.StringAddress());

                            // Verify the result
                            log.Debug("Verifying the result...");
                            // Verification runs only when the table was read to its end and no
                            // repair read failed.
                            int totalRecord = _deviceRecords.Count;
                            if (totalRecord == 0) {
                                log.DebugFormat("Database of {0} is empty.", _address);
                            } else {
                                int idx = 0;
                                DatabaseRecordReadResult tempRecord;
                                // Positions in the index-sorted copy are compared with local
                                // records at the same position. DBRecordList returns a copy, so
                                // replacing entries in _deviceRecords during the loop does not
                                // disturb the iteration.
                                foreach (DatabaseRecordReadResult record in this.DBRecordList) {
                                    tempRecord = record;
                                    if (IsRecordDubious(idx, tempRecord.Record)) {
                                        // Some records are not showing correctly in DB dump. They show up correctly
                                        // if we read the records individually.
                                        success = false;
                                        // Up to ten single reads are made. A value is accepted
                                        // when a read equals the value before it, starting with
                                        // the dump's copy. For example, dump A, then read B, then
                                        // read B accepts B on the second read. A failed read ends
                                        // the attempts with success still false.
                                        for (i = 0; i < 10; i++) {
                                            DatabaseRecordReadResult newRecord = ReadRecord(idx);
                                            if (newRecord.Success) {
                                                if (newRecord.Record == tempRecord.Record) {
                                                    success = true;
                                                    break;
                                                } else {
                                                    // Do another read if we still don't match.
                                                    tempRecord = newRecord;
                                                }
                                            } else {
                                                // No need to verify this one
                                                break;
                                            }
                                        }
                                        if (success) {
                                            log.DebugFormat("Extra verification succeeded, {0}, record[{1}]",
                                                _address.StringAddress(), idx);
                                            // The confirmed value replaces the dump's entry even
                                            // if it still differs from the local record.
                                            _deviceRecords[idx] = tempRecord;
                                        } else {
                                            log.DebugFormat("Extra verification failed, {0}, record[{1}]",
                                                _address.StringAddress(), idx);
                                            // The first record that cannot be confirmed stops
                                            // verification of the rest and leaves success false.
                                            break;
                                        }
                                    }
                                    ++idx;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // The exception is logged and rethrown, and _deviceRecords keeps whatever was
                // stored so far.
                log.Error("*** Exception occured in ReadDatabase.", ex);
                throw;
            }
            
            // The failure message is logged unless the end was reached with success still set. The
            // method returns success as it stands.
            if (finished && success != false) {
                success = true;
            } else {
                log.Debug("Reading database failed.");
            }
            log.Debug("End of ReadDatabase");
            return success;
        }

        //This function can lead to bad result when there is connectivity problem.
        //The driver might "verify" (and retry) if the write actually succeeded or not.
        //It leads to database corruption because when the write actually failed, it's very common that
        //the data that gets read back is the same as the old data.
        public virtual DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record) {
            // The record counts as written only when ReadRecord then returns an equal record. A
            // failed send and a mismatch each use up one of the _maxAttempt tries.
            log.DebugFormat("Writing record[{0}] to {1}", index, _address.ToString());

            IGallalixCore core = GallalixCore.IGallalixCore;
            IGallalixDevice device = core.GetActiveDevice(_address);
            _hopDistance = device.HopDistance;

            GallalixMessageFlags messageFlag = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true, 
                _hopDistance, _hopDistance);
            GallalixMemoryAddress memAddr = GetRecordAddress(index);
            GallalixExtendedMessage message = new GallalixExtendedMessage(_address, _address, messageFlag,
                0x2F, 0); 

            // Byte 1
            message.Data[0] = 0x00;	// Always 0x00 for sender transmission
            // Byte 2
            message.Data[1] = 0x02;
            // Byte 3, 4
            message.Data[2] = memAddr.AddressMSB;
            message.Data[3] = memAddr.AddressLSB;
            // Byte 5
            message.Data[4] = 0x08;				// 8 bytes
            // Bytes 0 to 7 fill message bytes 5 to 12, the same offset that read replies are
            // parsed from. If GetBytes returns fewer than 8 bytes, IndexOutOfRangeException is
            // thrown below.
            byte[] recBytes = record.GetBytes();
            // Byte 6-13
            message.Data[5] = recBytes[0];
            message.Data[6] = recBytes[1];
            message.Data[7] = recBytes[2];
            message.Data[8] = recBytes[3];
            message.Data[9] = recBytes[4];
            message.Data[10] = recBytes[5];
            message.Data[11] = recBytes[6];
            message.Data[12] = recBytes[7];
            // Byte 14
            message.Data[13] = 0x00;

            int count = 0;
            DatabaseRecordWriteResult writeResult = null;
            do {
                count++;
                // Each retry resends the same message and reads the record back. One call can
                // therefore send up to three writes and make up to three ReadRecord calls, each of
                // which may resend on its own.
                SendMessageResult sendResult = _gallalix.SendGallalixMessage(message);
                if (sendResult.Success) {
                    DatabaseRecordReadResult readResult = ReadRecord(index);
                    if (readResult.Success && readResult.Record == record) {
                        writeResult = new DatabaseRecordWriteResult(index, _address, record);
                    } else {
                        log.DebugFormat("Writing record[{0}] to {1} failed {2}.", index, _address.StringAddress(), count);
                    }
                }

            } while (count < _maxAttempt && writeResult == null);
            if (writeResult == null) {
                log.ErrorFormat("Failed to write record[{0}] to {1} after {2} tries.", index,
                    _address.StringAddress(), _maxAttempt);
                // On failure a result built without the record is returned rather than null.
                writeResult = new DatabaseRecordWriteResult(index, _address);
            }
            return writeResult;
        }

        /// <summary>
        /// originalRecord plays no part here, and the call behaves like the two-argument form.
        /// </summary>
        public virtual DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record,
            GallalixDatabaseRecord originalRecord)
        {
            return WriteRecord(index, record);
        }

        /// <summary>
        /// The base class always reports 1, and subclasses may override this.
        /// </summary>
        public virtual byte? GetDeviceDatabaseSequenceNumber() {
            return 1;
        }

        /// <summary>
        /// With the base GetDeviceDatabaseSequenceNumber the value is 1, so the branch below runs
        /// only when an override returns 0. It then reads the byte at 0x02FF, writes the same value
        /// back, and asks for the number again if that write succeeded. Otherwise the 0 is
        /// returned.
        /// </summary>
        public virtual byte? UpdateDeviceSequenceNumber()
        {
            byte? devDBSeqtNum = GetDeviceDatabaseSequenceNumber();
            if (devDBSeqtNum != null && devDBSeqtNum.Value == 0) {
                GallalixMemoryAddress lockAddress = new GallalixMemoryAddress(0x02, 0xff);
                ReadByteResult result = _gallalix.ReadByte(_address, lockAddress);
                WriteByteResult wResult = null;
                if (result.Success) {
                    wResult = _gallalix.OverWriteByte(_address, lockAddress, result.Value, result.Value, true);
                }
                if (wResult != null && wResult.Success) {
                    devDBSeqtNum = GetDeviceDatabaseSequenceNumber();
                } else {
                    log.InfoFormat("Unable to read device delta for: {0}", _address.StringAddress());
                }
            }
            return devDBSeqtNum;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Records lie 8 bytes apart going down from _firstRecordAddress. With 0x0FFF as the first
        /// address, index 2 maps to 0x0FFF - 16 = 0x0FEF.
        /// </summary>
        protected virtual GallalixMemoryAddress GetRecordAddress(int index) {
            return new GallalixMemoryAddress(_firstRecordAddress - (GallalixMemoryAddress)(8 * index));
        }

        /// <summary>
        /// This is the inverse of GetRecordAddress. Bytes 0x0F, 0xEF against 0x0FFF give (0x0FFF -
        /// 0x0FEF) / 8 = 2.
        /// </summary>
        protected virtual int GetIndexFromRecordAddress(byte msb, byte lsb) {
            int memAddr = (msb << 8) | lsb;
            int index = 0;
            index = (_firstRecordAddress.IntAddress - memAddr) / 8;
            return index;
        }
        #endregion

        private float MatchRecords() {
            return 0;
        }

        /// <summary>
        /// A record needs re-reading when it is null, has no local counterpart at this position, or
        /// differs from the local record there. ReadDatabase passes positions in DBRecordList as
        /// the index.
        /// </summary>
        private bool IsRecordDubious(int index, GallalixDatabaseRecord deviceRecord) {
            bool dubious = false;
            if (deviceRecord != null) {
                if (index < _localRecords.Count && index >= 0) {
                    dubious = deviceRecord != _localRecords[index].Record;
                } else {
                    dubious = true;
                }
            } else {
                dubious = true;
            }
            if (dubious) {
                log.DebugFormat("Record[{0}] needs extra verification.", index);
            }
            return dubious;
        }

        /// <summary>
        /// The end marker is a never-used record whose group, device ID and three data bytes are
        /// all zero. ReadDatabase stops at this pattern.
        /// </summary>
        protected bool IsEndOfDBRecord(GallalixDatabaseRecord record) {
            bool isEndOfRecord = false;
            if (record.RecordControl.NeverUsed && record.Group.GroupByte == 0
                && record.DeviceID == "00.00.00" && record.Data1 == 0
                && record.Data2 == 0 && record.Data3 == 0) {
                isEndOfRecord = true;
            }
            return isEndOfRecord;
        }

        #region IGallalixNotify Members
        /// <summary>
        /// Standard messages are ignored, and only extended replies feed the read methods.
        /// </summary>
        public virtual void OnGallalixMessage(GallalixMessage message) {
        }

        /// <summary>
        /// Queues only messages sent from this device to the gateway that carry the request's
        /// command bytes and have byte 1 set to 0x01. At least 13 data bytes are required so that
        /// bytes 5 to 12, where the record is parsed from, exist. Set wakes one waiting read, and
        /// several replies may sit behind one signal.
        /// </summary>
        public virtual void OnGallalixExtendedMessage(GallalixExtendedMessage message) {
            if (message != null && message.ToAddress == _gwAddress && message.FromAddress == _address
                && message.Command1 == 0x2F && message.Command2 == 0 && message.Data != null 
                && message.Data.Length >= 13 && message.Data[1] == 0x01) {
                lock (_rxExtMsgList) {
                    _rxExtMsgList.Add(message);
                }
                // Set the readreply wait handle to let read record know it has some data to work with
                _readReply.Set();
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stops delivery of replies to this instance through OnGallalixExtendedMessage.
        /// </summary>
        public void Dispose() {
            _gallalix.UnregisterNotificationSink(this);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Returns the records in ascending index order as a new array, so callers may keep it
        /// while _deviceRecords changes. Within this class _deviceRecords is only created by
        /// ReadDatabase, so the property is null until that has run.
        /// </summary>
        public virtual DatabaseRecordReadResult[] DBRecordList {
            get {
                if (_deviceRecords != null) {
                    DatabaseRecordReadResult[] list = new DatabaseRecordReadResult[_deviceRecords.Count];
                    _deviceRecords.Values.CopyTo(list, 0);
                    return list;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns 0 rather than failing before any read has run.
        /// </summary>
        public virtual int DBRecordListCount {
            get {
                if (_deviceRecords != null) {
                    return _deviceRecords.Count;
                } else {
                    return 0;
                }
            }
        }
        #endregion
    }
}
