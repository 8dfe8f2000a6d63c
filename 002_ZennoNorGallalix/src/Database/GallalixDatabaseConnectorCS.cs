/*
 * Adapts the database connector to devices whose messages carry checksums: write requests get a
 * computed checksum in Data[13], and incoming extended replies are queued only if their checksum
 * verifies. The dump in ReadDatabase is sent from the gateway address with fixed hop values and
 * retries without the pause used by the base class. It ends after gap filling and continuation
 * reads, with no verification pass against local records. Writes wait briefly for a standard
 * reply, signalled by OnGallalixMessage through _deviceReply, and then confirm the record by
 * reading it back with the inherited ReadRecord.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ZennoNor.Logging;
using log4net;


namespace ZennoNor.Gallalix.Database
{
    /// <summary>This class is responsible for reading and writing device databases.
    /// This class should be derived from if you want behaviour of the read/write database and or records to be 
    /// changed.
    /// </summary>
    public class GallalixDatabaseConnectorCS : GallalixDatabaseConnector03
    {
        #region Constructor
        /// <summary>Instantiates a new instance of the device database object</summary>
        /// <param name="address">The address of the device to be connected to</param>
        /// <param name="gallalix">The plm object for the plm associated with the device</param>
        public GallalixDatabaseConnectorCS(GallalixAddress address, IGallalix gallalix, GallalixMemoryAddress startAddress) 
            : base(address, gallalix, startAddress)
        {
            // _msgChecksum serves both outgoing writes and incoming replies, and _deviceReply is
            // separate from the base _readReply, so standard replies to writes do not wake record
            // reads.
            _msgChecksum = new GallalixMessageChecksum();
            _deviceReply = new AutoResetEvent(false);
        }

        /// <summary>This read the database.</summary>
        /// <param name="maxCount">this is the greatest possible number
        /// of records based on the database size indicated by the device type (for i2cs) or
        /// the device catalog.</param>
        /// <param name="localRecordCount">the amount of records left in the local database</param>
        /// <returns>True if the routine reached the last record in the device database and
        /// successfully transfered all records to the local database.</returns>
        public override bool ReadDatabase(int maxCount, int localRecordCount)
        {
            bool fSuccess = false;
            DatabaseRecordReadResult readResult = null;

            if (_deviceRecords == null)
                _deviceRecords = new SortedList<int, DatabaseRecordReadResult>();

            _deviceRecords.Clear();
            _rxExtMsgList.Clear();

            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice toDevice = core.GetActiveDevice(_address);
            _hopDistance = toDevice.HopDistance;
            // The hop fields are fixed at 3 here instead of using _hopDistance read just above.
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                true, 3, 3);

            // The request is built from the gateway address with Data[0] = 1; only Data[2..3]
            // change between tries.
            GallalixExtendedMessage xrmsg = new GallalixExtendedMessage(_gwAddress, _address, flags, 0x2F, 0x00, true, false);
            xrmsg.Data[0] = 0x01;

            bool endOfDB = false;
            bool dumpPass = false;
            bool eventSet = false;

            int maxRetries = 0;
            int lastRecord = -1;
            int i;

            try
            {
                do
                {
                    // Each try restarts just after the latest record received, or at 0 before any
                    // reply. Example: after records up to 4, the next try asks from index 5.
                    i = (lastRecord == -1) ? 0 : lastRecord + 1;

                    GallalixMemoryAddress addr = GetRecordAddress(i);
                    xrmsg.Data[2] = addr.AddressMSB;
                    xrmsg.Data[3] = addr.AddressLSB;

                    _gallalix.SendGallalixMessage(xrmsg);

                    do
                    {
                        eventSet = _readReply.WaitOne(_timeout, false);
                        // This warning is logged after every wait, timed out or not.
                        log.WarnFormat("databaseconnector readReply wait of {0} milliseconds.", _timeout);

                        if (!eventSet)
                        {
                            log.WarnFormat("Read record [{0}] of {1} timed out.", i, _address);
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

                        while (reply != null)
                        {
                            // From here the same variable holds the index decoded from each
                            // reply's address.
                            i = GetIndexFromRecordAddress(reply.Data[2], reply.Data[3]);

                            if (i >= 0)
                            {
                                lastRecord = i;
                                readResult = new DatabaseRecordReadResult(i, _address, reply.Data, 5);

                                if (IsEndOfDBRecord(readResult.Record))
                                {
                                    endOfDB = true;
                                    log.DebugFormat("Received high-water mark. DB dumping completed.1 at record [{0}].", lastRecord);
                                }
                                else
                                {
                                    _deviceRecords[lastRecord] = readResult;
                                    log.DebugFormat("Added record [{0}] to list. List count: {1}.", lastRecord, _deviceRecords.Count);

                                    // Example: with maxCount 64, a record at index 63 ends the
                                    // dump.
                                    if (lastRecord >= (maxCount - 1))
                                    {
                                        endOfDB = true;
                                        log.DebugFormat("Received last record. DB dumping completed.1 at record [{0}].", lastRecord);
                                    }
                                }
                            }
                            else
                            {
                                log.WarnFormat("Received invalid record [{0}] for {1}.", i, _address.ToString());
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

                    // Tries follow each other with no pause, unlike the base class.
                    ++maxRetries;
                } while (!endOfDB && maxRetries < _maxAttempt);

                if (!endOfDB)
                {
                    log.WarnFormat("ReadDatabase did not reach the last record of {0}", _address.StringAddress());
                }

                // Dump any slip from previous dump
                //
                int j = 0;
                // Gap filling and continuation run even when the dump did not reach the end, so a
                // database can still be completed one record at a time.
                dumpPass = true;
                // Example: records 0, 1 and 3 received leave lastRecord at 3, so only index 2 is
                // read here with the inherited ReadRecord.
                for (j = 0; j < lastRecord; j++)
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

                if (dumpPass == true && endOfDB != true && this._deviceRecords.Count > 0)
                {
                    // Starts at the record count, the next index once 0 to Count-1 are filled, and
                    // reads until an end marker or a failed read.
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
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here shows up only as a
                // false result.
                log.Error("Exception while reading device database", ex);
            }

            // No check against local records follows; success needs only an end of database and no
            // failed read.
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
        #endregion

        /// <summary>
        /// Runs the inherited ReadRecord with another try count by swapping the shared _maxAttempt
        /// and restoring the old value afterwards. Example: with _maxAttempt 3, ReadRecord(5, 1)
        /// makes one try and leaves _maxAttempt at 3.
        /// </summary>
        protected virtual DatabaseRecordReadResult ReadRecord(int index, int retryCount)
        {
            int old = _maxAttempt;
            _maxAttempt = retryCount;
            DatabaseRecordReadResult result = ReadRecord(index);
            _maxAttempt = old;
            return result;
        }

        public override DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record)
        {
            log.DebugFormat("Writing record[{0}] to {1}", index, _address.ToString());

            IGallalixCore core = ZennoNor.Gallalix.GallalixCore.IGallalixCore;
            IGallalixDevice toDevice = core.GetActiveDevice(_address);
            _hopDistance = toDevice.HopDistance;
            GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                true, _hopDistance, _hopDistance);

            GallalixMemoryAddress addr = GetRecordAddress(index);
            // Sent from the gateway address, unlike the base write.
            GallalixExtendedMessage xmsg = new GallalixExtendedMessage(_gwAddress, _address, flags, 0x2F, 0x00);
            xmsg.Data[0] = 0x00;
            xmsg.Data[1] = 0x02;
            xmsg.Data[2] = addr.AddressMSB;
            xmsg.Data[3] = addr.AddressLSB;
            xmsg.Data[4] = 0x08;
            byte[] dbRec = record.GetBytes();
            xmsg.Data[5] = dbRec[0];
            xmsg.Data[6] = dbRec[1];
            xmsg.Data[7] = dbRec[2];
            xmsg.Data[8] = dbRec[3];
            xmsg.Data[9] = dbRec[4];
            xmsg.Data[10] = dbRec[5];
            xmsg.Data[11] = dbRec[6];
            xmsg.Data[12] = dbRec[7];
            // The checksum is computed over the filled message, so it must be set after all other
            // data bytes.
            xmsg.Data[13] = _msgChecksum.CalculateChecksum(xmsg);

            int attempt = 0;

            DatabaseRecordWriteResult result = null;
            do
            {
                // Cleared before each send; OnGallalixMessage sets it from the device reply.
                _deviceAcked = false;
                attempt++;
                SendMessageResult smr = _gallalix.SendGallalixMessage(xmsg);
                // Waits up to 635 ms for any standard message; the wait result is not checked, so
                // the attempt goes on either way.
                _deviceReply.WaitOne(635, false);
                // A NAK flag on the send's reply skips the read-back, but the attempt is still
                // counted.
                if (smr.Success && !smr.Reply.Flags.IsDirectNAK)
                {
                    log.DebugFormat("Verifying write of record[{0}] to {1}",
                        index, _address.StringAddress());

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
                    index, _address.StringAddress(), attempt);
                result = new DatabaseRecordWriteResult(index, _address);
            }

            return result;
        }

        public override DatabaseRecordWriteResult WriteRecord(int index, GallalixDatabaseRecord record,
            GallalixDatabaseRecord originalRecord)
        {
            // The original record is ignored.
            return WriteRecord(index, record);
        }

        /// <summary>Returns the delta of the device or sequence number.
        /// This is used to tell if the device database has changed or not.</summary>
        public override byte? GetDeviceDatabaseSequenceNumber()
        {
            // Always 1, as in the base class.
            return 1;
        }

        /// <summary>If the device delta is 0, this tries to update the device delta.
        /// The devices may have a delta of zero as a special case, meaning that
        /// the local database should always be read, or if a setting is non-zero
        /// but the database is not accurate, this will fix the device delta.</summary>
        public override byte? UpdateDeviceSequenceNumber()
        {
            byte? apiDelta = null;
            // Writes 0x00 to the byte at the first record address. Success returns the sequence
            // number, which is always 1 here, and failure returns null.
            WriteByteResult result = _gallalix.WriteByte(_address, this._firstRecordAddress, 0x00, false);
            if (result.Success)
            {
                apiDelta = GetDeviceDatabaseSequenceNumber();
            }
            else
            {
                log.InfoFormat("Unable to update device delta for: {0}", _address.StringAddress());
            }
            return apiDelta;
        }


        /// <summary>Interface callback for messages received from gallalix</summary>
        public override void OnGallalixMessage(GallalixMessage message)
        {
            if (message != null)
            {
                // Only command 0x2F replies update _deviceAcked.
                if (message.Command1 == 0x2F)
                    _deviceAcked = message.Flags.IsDirectACK;
            }
            // Set on every call, even for a null or unrelated message, so any standard message can
            // end the wait in WriteRecord early.
            _deviceReply.Set();
        }

        /// <summary>Handles any incoming extended gallalix messages.</summary>
        public override void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            // Unlike the base filter, the checksum must verify and Data must hold more than 13
            // bytes, while Data[1] is not checked.
            if (_msgChecksum.Checksum(message) && message.ToAddress == _gwAddress && message.FromAddress == _address &&
                message.Command1 == 0x2F && message.Command2 == 0x00 && message.Data != null && message.Data.Length > 13)
            {
                lock (_rxExtMsgList)
                {
                    _rxExtMsgList.Add(message);
                }
                _readReply.Set();
            }
        }

        /// <summary>
        /// Computes checksums for outgoing writes and verifies them on incoming replies.
        /// </summary>
        protected GallalixMessageChecksum _msgChecksum;
        /// <summary>
        /// Signalled by OnGallalixMessage and waited on by WriteRecord.
        /// </summary>
        protected AutoResetEvent _deviceReply;
        /// <summary>
        /// Set from the ACK flag of 0x2F standard replies and cleared before each write is sent.
        /// </summary>
        protected bool _deviceAcked;
        protected bool _doDump;
    }
}
