/*
 * Reads and writes a device's database of fixed 8-byte records over extended messages, and
 * addresses each record by its distance below a first-record memory address. ReadDatabase first
 * asks the device to stream records from a start index and collects the replies. It then fills
 * gaps and continues past the last reply with ReadRecord, and finally re-reads records that differ
 * from the local copy. Replies arrive on another thread through OnGallalixExtendedMessage, which
 * queues them in _rxExtMsgList and signals _readReply, and the reading methods drain that queue
 * after each wake. WriteRecord sends a record and then reads it back with ReadRecord, so a write
 * only succeeds when the read path also works.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using ZennoNor.Logging;


namespace ZennoNor.Gallalix.Database
{
    /// <summary>This class is responsible for reading and writing device databases.
    /// This class should be derived from if you want behaviour of the read/write database and or records to be 
    /// changed.
    /// </summary>
    public class GallalixDatabaseConnector03 : IGallalixDatabaseConnector, IGallalixNotify, IDisposable
    {

        /// <summary>
        /// Shared by every instance; all dump, read, write and verification progress is logged
        /// through it.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger("AppLog");

        protected IGallalix _gallalix;
        protected GallalixAddress _address;
        /// <summary>
        /// Address of record 0. Each higher index sits 8 bytes lower (see GetRecordAddress), and
        /// conversions in both directions depend on this value, which is why it cannot change after
        /// construction.
        /// </summary>
        protected readonly GallalixMemoryAddress _firstRecordAddress;
        /// <summary>
        /// Number of tries used by the dump loop in ReadDatabase, by ReadRecord and by WriteRecord;
        /// a subclass may swap it temporarily.
        /// </summary>
        protected int _maxAttempt = 3;
        /// <summary>
        /// Milliseconds each wait on _readReply lasts before that read is treated as timed out.
        /// </summary>
        protected int _timeout = 10000;
        protected int _startHop;
        protected int _hopDistance;
        /// <summary>
        /// When true, ReadRecord sends a dump count of 0 instead of 1 in Data[4].
        /// </summary>
        protected bool _dumpByFirstRecord = false;
        /// <summary>
        /// Queue of matching replies, filled by the notification callback and emptied from the
        /// front by the reading methods; each access locks the list itself because the two sides
        /// run on different threads.
        /// </summary>
        protected IList<GallalixExtendedMessage> _rxExtMsgList;
        /// <summary>
        /// Auto-reset, so one Set wakes one waiter, and several replies arriving before a wait
        /// collapse into a single signal; readers therefore drain the whole queue after each wake
        /// instead of taking one message per signal.
        /// </summary>
        protected AutoResetEvent _readReply = new AutoResetEvent(false);
        /// <summary>
        /// Records read in the current ReadDatabase call, keyed by record index; the
        /// end-of-database record itself is never stored here.
        /// </summary>
        protected SortedList<int, DatabaseRecordReadResult> _deviceRecords;
        /// <summary>
        /// Emptied at the start of each ReadDatabase call.
        /// </summary>
        protected SortedList<int, DatabaseRecordReadResult> _deviceDumpRecords;
        /// <summary>
        /// Address of the current gateway, or an invalid address when none was found; replies must
        /// be addressed to it to be queued.
        /// </summary>
        protected GallalixAddress _gwAddress;
        /// <summary>
        /// Snapshot of this device's local records, indexed like device records, used by
        /// IsRecordDubious to choose which device records to re-read; it stays null if the device
        /// was not active at construction.
        /// </summary>
        protected ReadOnlyCollection<DatabaseRecordInfo> _localRecords;

        /// <summary>
        /// The gateway address and the local record snapshot are captured once here, so a later
        /// gateway change or later local edits are not seen by this instance.
        /// </summary>
        public GallalixDatabaseConnector03(GallalixAddress address, IGallalix gallalix, GallalixMemoryAddress startAddress)
        {
            _gallalix = gallalix;
            _address = address;
            _firstRecordAddress = startAddress;
            // Registers before any request is sent, so replies from this device reach
            // OnGallalixExtendedMessage.
            _gallalix.RegisterNotificationSink(address, this);
            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice gateway = core.GetCurrentGateway() as IGallalixDevice;
            _gwAddress = (gateway != null) ? gateway.Address : new GallalixAddress(GallalixAddress.InvalidAddress);
            IGallalixDevice device = core.GetActiveDevice(address);
            if (device != null)
            {
                _localRecords = device.DatabaseManager.GetAllRecords();
            }
            _startHop = ZennoNor.Settings.GlobalSettings.Instance.StartHop;
            _rxExtMsgList = new List<GallalixExtendedMessage>();
        }

        #region IGallalixDatabaseConnector Members
        /// <summary>This read the database.</summary>
        /// <param name="maxCount">this is the greatest possible number
        /// of records based on the database size indicated by the device type (for i2cs) or
        /// the device catalog.</param>
        /// <param name="localRecordCount">the amount of records in the device to the local database</param>
        /// <returns>True if the routine reached the last record in the device database and
        /// successfully transfered all records to the local database.</returns>
        public virtual bool ReadDatabase(int maxCount, int localRecordCount)
        {
            bool fSuccess = false;
            DatabaseRecordReadResult readResult = null;
            // The lists are reused across calls and emptied here, so each call starts from nothing
            // and DBRecordList only reflects the latest read.
            if (_deviceRecords == null)
                _deviceRecords = new SortedList<int, DatabaseRecordReadResult>();
            if (_deviceDumpRecords == null)
                _deviceDumpRecords = new SortedList<int, DatabaseRecordReadResult>();
            _deviceRecords.Clear();
            _deviceDumpRecords.Clear();
            _rxExtMsgList.Clear();

            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice toDevice = core.GetActiveDevice(_address);
            _hopDistance = toDevice.HopDistance;
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                true, _hopDistance, _hopDistance);
            // One request object is reused for every try of the dump loop; only the start address
            // bytes are rewritten before each send.
            GallalixExtendedMessage xrmsg = new GallalixExtendedMessage(_address, _address, flags, 0x2F, 0x00, true, false);

            bool endOfDB = false;
            bool dumpPass = false;
            bool eventSet = false;
            int i = 0;

            // 1. Dump the database starting after the last record received
            int index;
            // Index of the latest reply with a valid address, or -1 before any reply; each retry
            // restarts the dump just after it. Example: if replies up to index 6 arrived before a
            // timeout, the next try starts at index 7.
            int firstIndex = -1;
            try
            {
                do
                {
                    i++;        // increment try count

                    if (firstIndex == -1)
                        index = 0;
                    else
                        index = firstIndex + 1;

                    GallalixMemoryAddress addr = GetRecordAddress(index);
                    xrmsg.Data[2] = addr.AddressMSB;
                    xrmsg.Data[3] = addr.AddressLSB;
                    log.DebugFormat("Reading database of {0} - try {1}/{2}, starting at 0x{3:X2}{4:X2}",
                        this._address.ToString(), i, this._maxAttempt, addr.AddressMSB, addr.AddressLSB);
                
                    endOfDB = false;
                    _gallalix.SendGallalixMessage(xrmsg);

                    // Keeps collecting replies until an end marker or the maxCount limit is
                    // reached, or a wait times out; a timeout ends this pass and leads to the next
                    // try.
                    do
                    {
                        eventSet = _readReply.WaitOne(_timeout, false);

                        if (!eventSet)
                        {
                            log.WarnFormat("Read record [{0}] of {1} timed out.",
                                index, _address);
                        }

                        GallalixExtendedMessage reply = null;
                        lock (_rxExtMsgList)
                        {
                            if (_rxExtMsgList.Count > 0)
                            {
                                reply = _rxExtMsgList[0];
                                _rxExtMsgList.RemoveAt(0);
                            }
                        }
                        // Handles every reply queued so far, since one signal can stand for
                        // several replies.
                        while (reply != null)
                        {
                            // Replies are placed by the record address echoed in Data[2..3], not
                            // by arrival order; a negative index means the address lies above the
                            // first record, and such a reply is only logged.
                            index = GetIndexFromRecordAddress(reply.Data[2], reply.Data[3]);
                            if (index >= 0)
                            {
                                firstIndex = index;
                                // Record bytes start at Data[5] of the reply.
                                readResult = new DatabaseRecordReadResult(index, _address, reply.Data, 5);

                                if (IsEndOfDBRecord(readResult.Record))
                                {
                                    endOfDB = true;
                                    log.DebugFormat("Received high-water mark. DB dumping completed.1 at record [{0}].", firstIndex);
                                }
                                else
                                {
                                    _deviceRecords[firstIndex] = readResult;
                                    log.DebugFormat("Added record [{0}] to list. List count: {1}.", firstIndex, _deviceRecords.Count);

                                    // Reaching the last possible slot ends the dump even without
                                    // an end marker. Example: with maxCount 100, a record at index
                                    // 99 stops the loop.
                                    if (firstIndex >= (maxCount - 1))
                                    {
                                        endOfDB = true;
                                        log.DebugFormat("Received last record. DB dumping completed.1 at record [{0}].", firstIndex);
                                    }
                                }
                            }
                            else
                            {
                                log.WarnFormat("Received invalid record [{0}] for {1}.",
                                    index, _address.ToString());
                            }

                            reply = null;
                            lock (_rxExtMsgList)
                            {
                                if (_rxExtMsgList.Count > 0)
                                {
                                    reply = _rxExtMsgList[0];
                                    _rxExtMsgList.RemoveAt(0);
                                }
                            }
                        }
                    } while (!endOfDB && eventSet != false);

                    // Pauses one second before the next try, but not after the final one.
                    if (!endOfDB && i < _maxAttempt)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                } while (!endOfDB && i < _maxAttempt);

                if (!endOfDB)
                {
                    log.WarnFormat("ReadDatabase did not reach the last record of {0}",
                        _address.StringAddress());
                }

                // 2. Complete dump of the records marked at the high water mark
                //
                if (endOfDB || i >= _maxAttempt)
                {
                    // The enclosing condition holds whenever the dump loop has ended, so gap
                    // filling runs even after an incomplete dump.
                    int j = 0;
                    dumpPass = true;
                    // Reads each index below firstIndex that no reply covered, one at a time. A
                    // failed read fails the whole pass, and an end marker found here ends the
                    // database at that point. Example: replies for 0, 1, 3 and 4 leave firstIndex
                    // at 4, so only index 2 is read.
                    for (j = 0; j < firstIndex; j++)
                    {
                        if (!_deviceRecords.ContainsKey(j))
                        {
                            DatabaseRecordReadResult result = ReadRecord(j);
                            if (result.Success)
                            {
                                if (IsEndOfDBRecord(result.Record))
                                {
                                    endOfDB = true;
                                    break;
                                }
                                _deviceRecords[j] = result;
                            }
                            else
                            {
                                dumpPass = false;
                                break;
                            }
                        }
                    }

                    // 3. Complete dump of everything that wasn't in the high water mark
                    //
                    if (dumpPass == true && endOfDB != true && this._deviceRecords.Count > 0)
                    {
                        // Starts at Count, which is the next index once 0 to Count-1 are all
                        // stored, as the gap filling above arranges, and reads upward until an end
                        // marker or a failed read. Example: five stored records make index 5 the
                        // next read.
                        j = this._deviceRecords.Count;
                        do
                        {
                            DatabaseRecordReadResult result = ReadRecord(j);
                            if (result.Success)
                            {
                                if (IsEndOfDBRecord(result.Record))
                                {
                                    endOfDB = true;
                                }
                                else
                                {
                                    _deviceRecords[j] = result;
                                    j++;
                                }
                            }
                            else
                            {
                                dumpPass = false;
                                break;
                            }
                        } while (endOfDB != true);
                    }

                    if (dumpPass)
                    {
                        if (endOfDB)
                        {
                            log.DebugFormat("Finished reading all {0} records of {1}.", 
                                _deviceRecords.Count, _address.StringAddress());

                            log.Debug("Verifying the result...");
                            int count = _deviceRecords.Count;
                            if (count == 0)
                            {
                                log.DebugFormat("Database of {0} is empty.", _address);
                            }
                            else
                            {
                                // Verify
                                j = 0;
                                DatabaseRecordReadResult[] result;
                                // DBRecordList returns records in key order, so position j holds
                                // record index j once the gaps are filled.
                                result = DBRecordList;
                                do
                                {
                                    // A record that differs from the local copy is re-read up to
                                    // 10 times and accepted as soon as a read equals the value
                                    // last held for it, so two consecutive reads must agree.
                                    // Example: dump value A, re-read B (kept, retry), re-read B
                                    // again (accepted).
                                    if (IsRecordDubious(j, result[j].Record))
                                    {
                                        dumpPass = false;
                                        for (int k = 0; k < 10; k++)
                                        {
                                            DatabaseRecordReadResult readRes = ReadRecord(j);
                                            // A failed read leaves dumpPass false, so verification
                                            // and the whole call fail.
                                            if (!readRes.Success)
                                                break;
                                            if (readRes.Record == result[j].Record)
                                            {
                                                dumpPass = true;
                                                break;
                                            }
                                            result[j] = readRes;
                                        }

                                        if (dumpPass)
                                        {
                                            log.DebugFormat("Extra verification succeeded, {0}, record[{1}]",
                                                this._address.StringAddress(), j);
                                            // The confirmed value replaces the dumped one in the
                                            // stored records.
                                            _deviceRecords[j] = result[j];
                                        }
                                        else
                                        {
                                            log.DebugFormat("Extra verification failed, {0}, record[{1}]",
                                                this._address.StringAddress(), j);
                                            // Verification stops at the first record that cannot
                                            // be confirmed, and the call then returns false.
                                            break;
                                        }
                                    }
                                    j++;
                                } while (j < count);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("*** Exception occured in ReadDatabase.", ex);
                // The exception is logged and rethrown, so callers see it instead of a false
                // result.
                throw;
            }

            // Success needs both an end of database (marker or maxCount) and no failed read or
            // verification along the way.
            if (endOfDB && dumpPass != false)
            {
                fSuccess = true;
            }
            else
            {
                log.Debug("Reading database failed.");
            }

            log.Debug("End of ReadDatabase");

            return fSuccess;
        }

        /// <summary>
        /// Reads one record by index with its own request and retries up to _maxAttempt times.
        /// Queued replies from earlier requests are discarded first so they cannot be taken as this
        /// answer. When no valid reply arrives it returns a failed result instead of throwing.
        /// </summary>
        public virtual DatabaseRecordReadResult ReadRecord(int index)
        {
            log.DebugFormat("Reading record[{0}] of {1}", index, _address.StringAddress());

            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice toDevice = core.GetActiveDevice(_address);
            _hopDistance = toDevice.HopDistance;
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                true, _hopDistance, _hopDistance);
            GallalixExtendedMessage xrmsg = new GallalixExtendedMessage(_address, _address, flags, 0x2F, 0x00, true, false);
            GallalixMemoryAddress addr = GetRecordAddress(index);
            // Data[0] = 1 and Data[1] = 0 form this request's header, where WriteRecord sends 0
            // and 2 in the same positions.
            xrmsg.Data[0] = 0x01;
            xrmsg.Data[1] = 0x00;
            xrmsg.Data[2] = addr.AddressMSB;
            xrmsg.Data[3] = addr.AddressLSB;

            if (_dumpByFirstRecord == true)
                xrmsg.Data[4] = 0x00;   // Dump count is ignored if using last row of actual record
            else
                xrmsg.Data[4] = 0x01;   // Unknown, must always be set to 1.

            // This is required for a 2.0 communication
            xrmsg.Data[5] = 0x00;
            xrmsg.Data[6] = 0x00;
            xrmsg.Data[7] = 0x00;
            xrmsg.Data[8] = 0x00;
            xrmsg.Data[9] = 0x00;
            xrmsg.Data[10] = 0x00;
            xrmsg.Data[11] = 0x00;
            xrmsg.Data[12] = 0x00;
            xrmsg.Data[13] = 0x00;

            int attempt = 0;
            DatabaseRecordReadResult result = null;
            GallalixExtendedMessage reply = null;
            _rxExtMsgList.Clear(); // Clear rxlist before sending extended message
            do
            {
                attempt++;
                _gallalix.SendGallalixMessage(xrmsg);

                // A timeout is only logged; any reply already queued is still examined before the
                // next attempt.
                if (!_readReply.WaitOne(_timeout, false))
                {
                    log.WarnFormat("Read record [{0}] of {1} timed out.",
                        index, _address);
                }

                reply = null;
                lock (_rxExtMsgList)
                {
                    if (_rxExtMsgList.Count > 0)
                    {
                        reply = _rxExtMsgList[0];
                        _rxExtMsgList.RemoveAt(0);
                    }
                }

                while (reply != null)
                {
                    // Replies for other record addresses are dropped, and the next queued one is
                    // examined.
                    if (reply.Data[2] == addr.AddressMSB && reply.Data[3] == addr.AddressLSB)
                    {
                        // A reply with a nonzero Data[5] but zeros in Data[7..9] is rejected, and
                        // the attempt counts as failed; the log reports this as an ID of 00.00.00.
                        if (reply.Data[5] != 0x00 && reply.Data[7] == 0 && reply.Data[8] == 0 && reply.Data[9] == 0)
                        {
                            log.WarnFormat("Failed to read record [{0}] of {1}. Found invalid GALLALIX ID of 00.00.00.",
                                index, _address);
                            break;
                        }
                        
                        result = new DatabaseRecordReadResult(index, _address, reply.Data, 5);
                        break;
                    }

                    lock (_rxExtMsgList)
                    {
                        if (_rxExtMsgList.Count > 0)
                        {
                            reply = _rxExtMsgList[0];
                            _rxExtMsgList.RemoveAt(0);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            } while (attempt < _maxAttempt && result == null);
            if (result == null)
            {
                log.WarnFormat("Failed to read record [{0}] of {1} after {2} tries.",
                    index, _address, attempt);
                // This two-argument result marks failure; callers check Success rather than null.
                result = new DatabaseRecordReadResult(index, _address);
            }
            return result;
        }

        /// <summary>
        /// Writes one record at its index and confirms it by reading it back; each of up to
        /// _maxAttempt attempts resends the whole record.
        /// </summary>
        public virtual DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record)
        {
            log.DebugFormat("Writing record[{0}] to {1}", index, _address.ToString());

            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice toDevice = core.GetActiveDevice(_address);
            _hopDistance = toDevice.HopDistance;
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                true, _hopDistance, _hopDistance);

            GallalixMemoryAddress addr = GetRecordAddress(index);
            GallalixExtendedMessage xmsg = new GallalixExtendedMessage(_address, _address, flags, 0x2F, 0x00); 
            xmsg.Data[0] = 0x00;
            xmsg.Data[1] = 0x02;
            xmsg.Data[2] = addr.AddressMSB;
            xmsg.Data[3] = addr.AddressLSB;
            xmsg.Data[4] = 0x08;
            // Only the first 8 bytes from GetBytes are sent, and Data[4] states that length.
            byte[] dbRec = record.GetBytes();
            xmsg.Data[5] = dbRec[0];
            xmsg.Data[6] = dbRec[1];
            xmsg.Data[7] = dbRec[2];
            xmsg.Data[8] = dbRec[3];
            xmsg.Data[9] = dbRec[4];
            xmsg.Data[10] = dbRec[5];
            xmsg.Data[11] = dbRec[6];
            xmsg.Data[12] = dbRec[7];
            xmsg.Data[13] = 0x00;   // checksum is 0x00 for writing to modems only

            int attempt = 0;
            DatabaseRecordWriteResult result = null;
            do
            {
                attempt++;
                // A failed send skips the read-back but still uses up an attempt.
                SendMessageResult smr = _gallalix.SendGallalixMessage(xmsg);
                if (smr.Success)
                {
                    // The write only counts as successful once the record reads back unchanged.
                    DatabaseRecordReadResult readResult = ReadRecord(index);
                    if (readResult.Success && readResult.Record == record)
                    {
                        result = new DatabaseRecordWriteResult(index, _address, record);
                    }
                    else
                    {
                        log.DebugFormat("Writing record[{0}] to {1} failed {2}.", 
                            index, _address.StringAddress(), attempt);
                    }
                }
            } while (attempt < _maxAttempt && result == null);

            if (result == null)
            {
                log.ErrorFormat("Failed to write record[{0}] to {1} after {2} tries.",
                    index, _address.StringAddress(), _maxAttempt);
                result = new DatabaseRecordWriteResult(index, _address);
            }

            return result;
        }
            
        /// <summary>
        /// The original record is not used; this forwards to the two-argument write.
        /// </summary>
        public virtual DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record, 
            GallalixDatabaseRecord originalRecord)
        {
            return WriteRecord(index, record);
        }

        /// <summary>Returns the delta of the device or sequence number.
        /// This is used to tell if the device database has changed or not.</summary>
        public virtual byte? GetDeviceDatabaseSequenceNumber()
        {
            // Always 1 here, so UpdateDeviceSequenceNumber only takes its zero branch when a
            // subclass returns 0.
            return 1;
        }

        /// <summary>If the device delta is 0, this tries to update the device delta.
        /// The devices may have a delta of zero as a special case, meaning that
        /// the local database should always be read, or if a setting is non-zero
        /// but the database is not accurate, this will fix the device delta.</summary>
        public virtual byte? UpdateDeviceSequenceNumber()
        {
            byte? apiDelta = GetDeviceDatabaseSequenceNumber();
            if (apiDelta.HasValue && apiDelta.Value == 0)
            {
                // Reads the byte at 0x02FF and writes the same value back; only a successful
                // write-back leads to the sequence number being asked for again.
                GallalixMemoryAddress memAddress = new GallalixMemoryAddress(0x02, 0xFF);
                ReadByteResult result = _gallalix.ReadByte(_address, memAddress);
                WriteByteResult writeResult = null;
                if (result.Success)
                {
                    writeResult = _gallalix.OverWriteByte(_address, memAddress
                        , result.Value, result.Value, true);
                }
                if (writeResult != null && writeResult.Success)
                {
                    apiDelta = GetDeviceDatabaseSequenceNumber();
                }
                else
                {
                    log.InfoFormat("Unable to read device delta for: {0}", _address.StringAddress());
                }
            }
            return apiDelta;
        }

        #endregion

        #region Private routines
        /// <summary>
        /// Records are 8 bytes and lie below the first record. Example: with a first address of
        /// 0x0FFF, index 2 is 0x0FFF - 16 = 0x0FEF.
        /// </summary>
        protected virtual GallalixMemoryAddress GetRecordAddress(int index)
        {
            return new GallalixMemoryAddress(_firstRecordAddress - (GallalixMemoryAddress)(8 * index));
        }

        protected virtual int GetIndexFromRecordAddress(byte msb, byte lsb)
        {
            // This is the inverse of GetRecordAddress. Example: with first address 0x0FFF, bytes
            // 0x0F and 0xEF give (0x0FFF - 0x0FEF) / 8 = 2, and addresses above the first record
            // give negative results.
            int address = (msb << 8) + lsb;
            int index = 0;
            index = (_firstRecordAddress.IntAddress - address) / 8;
            return index;
        }

        private float MatchRecords()
        {
            float result = 0;
            return result;
        }
        #endregion

        #region Virtual methods

        /// <summary>Return true if local records don't match</summary>
        private bool IsRecordDubious(int index, GallalixDatabaseRecord deviceRecord)
        {
            bool result = false;
            if (deviceRecord != null)
            {
                // An index beyond the local snapshot has nothing to compare with, so that record
                // always needs extra verification, as does a null device record.
                if (index >= 0 && index < _localRecords.Count)
                {
                    result = deviceRecord != _localRecords[index].Record;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            if (result)
            {
                log.DebugFormat("Record[{0}] needs extra verification.", index);
            }
            return result;
        }

        protected bool IsEndOfDBRecord(GallalixDatabaseRecord record)
        {
            // I2CS have specific heurstics for determining when they have read all their records
            bool result = false;
            // Two patterns end the database: a never-used record whose group, device ID and data
            // are all zero, or a record whose control, group, ID and data bytes are all 0xFF. A
            // never-used record with any other field set does not end it.
            if (record.RecordControl.NeverUsed)
            {
                if (record.Group.GroupByte == 0x00 && record.DeviceID == (GallalixAddress)"00.00.00" &&
                    record.Data1 == 0x00 && record.Data2 == 0x00 && record.Data3 == 0x00)
                {
                    result = true;
                }
            }
            else
            {
                if (record.RecordControl.ControlByte == 0xFF && record.Group.GroupByte == 0xFF && 
                    record.DeviceID == (GallalixAddress)"FF.FF.FF" && record.Data1 == 0xFF && record.Data2 == 0xFF && 
                    record.Data3 == 0xFF)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region IGallalixNotify Members
        /// <summary>Interface callback for messages received from gallalix</summary>
        public virtual void OnGallalixMessage(GallalixMessage message)
        {
        }

        /// <summary>Handles any incoming extended gallalix messages.</summary>
        public virtual void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {

            // Only replies sent to the gateway from this device with command 0x2F/0x00, at least
            // 13 data bytes and 0x01 in Data[1] are queued; anything else is ignored without
            // signalling.
            if (message != null && message.ToAddress == this._gwAddress && message.FromAddress == this._address &&
                  message.Command1 == 0x2F && message.Command2 == 0 && message.Data != null &&
                  message.Data.Length >= 13 && message.Data[1] == 0x01)
            {
                lock (_rxExtMsgList)
                {
                    _rxExtMsgList.Add(message);
                }
                // The signal comes after the lock is released, so a woken reader can take the
                // message at once.
                _readReply.Set();
            }
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // Stops callbacks; after this no replies are queued, and any further read only times
            // out.
            _gallalix.UnregisterNotificationSink(this);
        }

        #endregion

        #region Public methods/properties
        /// <summary>
        /// Returns a new array of the stored records in ascending index order, so replacing its
        /// entries does not change the stored list; it is null before the first ReadDatabase.
        /// </summary>
        public virtual DatabaseRecordReadResult[] DBRecordList
        {
            get
            {
                if (_deviceRecords != null)
                {
                    DatabaseRecordReadResult[] result = new DatabaseRecordReadResult[_deviceRecords.Count];
                    _deviceRecords.Values.CopyTo(result, 0);
                    return result;
                }
                return null;
            }
        }



        /// <summary>Gets the count of how many records were read
        ///  into this.DBRecordList after a successful call to ReadDatabase</summary>
        public virtual int DBRecordListCount
        {
            get
            {
                if (_deviceRecords != null)
                {
                    return _deviceRecords.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion
    }
}
