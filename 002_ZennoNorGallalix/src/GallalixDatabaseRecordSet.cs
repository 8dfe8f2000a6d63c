using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Pairs the record last read from the device with an optional pending edit. Either may be
    /// null; a set with only a pending record is a new entry not yet written to the device.
    /// </summary>
    internal class GallalixDatabaseRecordSet
    {
        GallalixDatabaseRecord _deviceRecord = null;
        GallalixDatabaseRecord _pendingRecord = null;

        public GallalixDatabaseRecordSet()
        {
        }

        private GallalixDatabaseRecordSet(GallalixDatabaseRecord deviceRecord, GallalixDatabaseRecord pendingRecord)
        {
            _deviceRecord = deviceRecord;
            _pendingRecord = pendingRecord;
        }

        public GallalixDatabaseRecord DeviceRecord 
        {
            get
            {
                return _deviceRecord;
            }
        }

        /// <summary>
        /// This property may be null if there is no pending record
        /// </summary>
        public GallalixDatabaseRecord PendingRecord 
        {
            get
            {
                return _pendingRecord;
            }
        }


        /// <summary>
        /// The pending edit wins over the device copy, so callers see what the entry will become
        /// once saved. Null when both records are null.
        /// </summary>
        public GallalixDatabaseRecord CurrentRecord
        {
            get
            {
                if (_pendingRecord != null)
                {
                    return _pendingRecord;
                }

                return _deviceRecord;
            }
        }

        /// <summary>
        /// Dirty means only that a pending record exists, even if it holds the same content as the
        /// device record.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (_pendingRecord != null)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsNewRecord
        {
            get
            {
                if (_deviceRecord == null && _pendingRecord != null)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns true if the record is different than the record
        /// current record set.
        /// </summary>
        public bool Compare(GallalixDatabaseRecord record)
        {
            bool changed = false;

            if (CurrentRecord != record)
            {
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Stores the record in a pending record.  If the record is same as the 
        /// device record, then the pending records is set to null.
        /// </summary>
        /// <param name="record">Record</param>
        /// <returns>Returns true of the record passed in is different from the 
        /// current record.</returns>
        public bool Update(GallalixDatabaseRecord record)
        {
            bool changed = false;

            if (_deviceRecord == record)
            {
                if (_pendingRecord != null)
                {
                    _pendingRecord = null;
                    changed = true;
                }
            }
            else if (_pendingRecord != record)
            {
                _pendingRecord = record;
                // Only a newly stored pending record gets a fresh timestamp; passing the same
                // pending record again changes nothing and returns false.
                _pendingRecord.LastModified = DateTime.Now.ToString(GallalixDatabaseRecord.TimeStampFormat);
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Update the record using the record received from the device.
        /// </summary>
        /// <param name="record">Record</param>
        /// <returns>True if the record is updated, false it no update is required.</returns>
        public bool UpdateFromDevice(GallalixDatabaseRecord record)
        {
            bool changed = false;

            // Has the device record changed.
            if (_deviceRecord != record)
            {
                if (_deviceRecord == null)
                {
                    _deviceRecord = record;

                    // Devices create a pending record for a new device.  It is missing
                    // the LastModified.  lets update it.
                    if (_deviceRecord.Group == GallalixGroup.Undefined)
                    {
                        _deviceRecord.LastModified = DateTime.Now.ToString(GallalixDatabaseRecord.TimeStampFormat);
                    }
                }
                else
                {
                    _deviceRecord = record;

                    // Update the LastModified timestamp.
                    _deviceRecord.LastModified = DateTime.Now.ToString(GallalixDatabaseRecord.TimeStampFormat);
                }

                changed = true;
            }

            // This runs even when the device record did not change, so a pending edit that already
            // matches is also cleared.
            if (_pendingRecord == _deviceRecord)
            {
                _pendingRecord = null;
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Copies the device record to be the pending record.  This is used to update
        /// firmware rev.
        /// </summary>
        public bool SetCurrentAsPending()
        {
            if (_pendingRecord == null && _deviceRecord != null)
            {
                _pendingRecord = _deviceRecord;
            }
            else
            {
                _deviceRecord = null;
            }

            return true;
        }

        /// <returns>If the resulting record is dirty, true is returned.</returns>
        public bool Delete()
        {
            // Is this a new record.
            if (_deviceRecord == null)
            {
                _pendingRecord = null;
            }
            else
            {
                _pendingRecord = _deviceRecord.ClonseAsDeleted();
            }

            return IsDirty;
        }

        /// <summary>
        /// Each record is written under its own child node, created if absent. A null record writes
        /// nothing, so an older child node from an earlier save is left in place.
        /// </summary>
        public bool Save(ZennoNor.Settings.ISettingNode recordSettings)
        {
            if (_deviceRecord != null)
            {
                ZennoNor.Settings.ISettingNode deviceRecordSettings = recordSettings.GetFirstChild("device", true);
                _deviceRecord.Save(deviceRecordSettings);
            }

            if (_pendingRecord != null)
            {
                ZennoNor.Settings.ISettingNode pendingSettings = recordSettings.GetFirstChild("pending", true);
                _pendingRecord.Save(pendingSettings);
            }

            return true;
        }

        /// <summary>
        /// A missing "device" or "pending" child yields a null record. When canRetry is set, a
        /// device record whose Data1 is outside 1..253 gets a rebuilt pending record using
        /// firmwareRetry as Data1. A lone pending record also gets this rebuild. Either rebuild
        /// happens only for in-use controller records.
        /// </summary>
        public static GallalixDatabaseRecordSet FromSettings(ZennoNor.Settings.ISettingNode recordSettings, bool canRetry, byte firmwareRetry)
        {
            GallalixDatabaseRecord deviceRecord = null;
            GallalixDatabaseRecord pendingRecord = null;


            ZennoNor.Settings.ISettingNode deviceSettings = recordSettings.GetFirstChild("device", false);
            if (deviceSettings != null)
            {
                deviceRecord = GallalixDatabaseRecord.FromSettings(deviceSettings);
            }

            ZennoNor.Settings.ISettingNode pendingSettings = recordSettings.GetFirstChild("pending", false);
            if (pendingSettings != null)
            {
                pendingRecord = GallalixDatabaseRecord.FromSettings(pendingSettings);
            }

            // There may be times when we fall over powe is interrupted while writing to
            // a device.  If this occurs, you end up with a database record that has
            // a Data1 value of 0.  This needs corrected for write protected records.
            // We can check to see if the write protection is still set.  If are we
            // are left with a bad record as defined above.  We will reset the
            // device record to null and the set the pending record is enabled
            // for writing.
            if (canRetry)
            {
                if (deviceRecord != null)
                {
                    // Check if it is a bad record as defined above.
                    if (deviceRecord.Data1 < 1 || deviceRecord.Data1 > 253)
                    {
                        if (pendingRecord == null)
                        {
                            // This is here for devices that did not save the Data3
                            // record correctly.
                            if (deviceRecord.RecordControl.InUse == true &&
                                deviceRecord.RecordControl.Controller == true)
                            {
                                // Copies every field except Data1, which becomes firmwareRetry, so
                                // the next save writes the entry again.
                                pendingRecord = new GallalixDatabaseRecord(deviceRecord.RecordControl, deviceRecord.Group,
                                    deviceRecord.DeviceID, firmwareRetry, deviceRecord.Data2, deviceRecord.Data3);
                            }
                        }
                        else
                        {
                            if (pendingRecord.RecordControl.InUse == true &&
                                pendingRecord.RecordControl.Controller == true)
                            {
                                pendingRecord = new GallalixDatabaseRecord(pendingRecord.RecordControl, pendingRecord.Group,
                                    pendingRecord.DeviceID, firmwareRetry, pendingRecord.Data2, pendingRecord.Data3);
                            }
                        }
                    }
                }
                else // deviceRecord is null
                {
                    if (pendingRecord != null && pendingRecord.RecordControl.InUse == true &&
                        pendingRecord.RecordControl.Controller == true)
                    {
                        pendingRecord = new GallalixDatabaseRecord(pendingRecord.RecordControl, pendingRecord.Group,
                            pendingRecord.DeviceID, firmwareRetry, pendingRecord.Data2, pendingRecord.Data3);
                    }
                }
            }

            GallalixDatabaseRecordSet devRecSet =
                new GallalixDatabaseRecordSet(deviceRecord, pendingRecord);

            return devRecSet;
        }
    }
}
