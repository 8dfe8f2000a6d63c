using System;
using System.Collections.Generic;
using System.Text;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Represents an GALLALIX database record
    /// </summary>
    public class GallalixDatabaseRecord : IEquatable<GallalixDatabaseRecord>
    {
        #region Static Fields
        /// <summary>
        /// The slashes and the AM/PM text come from the current culture, and "hh" is a 12-hour
        /// clock, so the tt part is needed to tell morning from afternoon.
        /// </summary>
        internal static readonly string TimeStampFormat = "MM/dd/yyyy -- hh:mm:ss tt";
        private static readonly ILog log = LogManager.GetLogger("AppLog");
        #endregion

        #region Fields
        private byte _data1;
        private byte _data2;
        private byte _data3;
        /// <summary>
        /// Every constructor replaces these starting values, and the full constructor stores its
        /// arguments as given.
        /// </summary>
        private GallalixDatabaseRecordControl _recordControl = GallalixDatabaseRecordControl.InvalidDatabaseRecordControl;
        private GallalixGroup _group = GallalixGroup.InvalidGroup;
        private GallalixAddress _deviceAddress = GallalixAddress.InvalidAddress;
        private string _lastModified = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public GallalixDatabaseRecord()
        {
            // The default record has control, group, address and data all built from zero bytes,
            // and an empty LastModified.
            _recordControl = new GallalixDatabaseRecordControl((byte)0);
            _group = new GallalixGroup((byte)0);
            _deviceAddress = new GallalixAddress((byte)0, (byte)0, (byte)0);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="recordControl">Control for the record.</param>
        /// <param name="group">Group for the record.</param>
        /// <param name="address">Address of the Record.</param>
        /// <param name="data1">Data1 for the record.</param>
        /// <param name="data2">Data2 for the record.</param>
        /// <param name="data3">Data3 for the record.</param>
        public GallalixDatabaseRecord(GallalixDatabaseRecordControl recordControl, GallalixGroup group, GallalixAddress address, byte data1, byte data2, byte data3)
            : this(recordControl, group, address, data1, data2, data3, string.Empty)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="recordControl">Control for the record.</param>
        /// <param name="group">Group for the record.</param>
        /// <param name="address">Address of the Record.</param>
        /// <param name="data1">Data1 for the record.</param>
        /// <param name="data2">Data2 for the record.</param>
        /// <param name="data3">Data3 for the record.</param>
        /// <param name="lastModified">Last time the entry was modified.</param>
        public GallalixDatabaseRecord(GallalixDatabaseRecordControl recordControl, GallalixGroup group, GallalixAddress address, byte data1, byte data2, byte data3, string lastModified)
        {
            _recordControl = recordControl;
            _group = group;
            _deviceAddress = address;
            _data1 = data1;
            _data2 = data2;
            _data3 = data3;
            _lastModified = lastModified;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the record control for this record.
        /// </summary>
        public GallalixDatabaseRecordControl RecordControl
        {
            get { return _recordControl; }
        }

        /// <summary>
        /// Gets the group for this record.
        /// </summary>
        public GallalixGroup Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Gets the group for this record in int format.
        /// </summary>
        /// <remarks>Conversions are performed.</remarks>
        public int GroupInt
        {
            // Uses the group's byte conversion, so the result is always in 0..255.
            get { return (int)((byte)_group); }
        }

        /// <summary>
        /// Gets the device ID for this record.
        /// </summary>
        public GallalixAddress DeviceID
        {
            get { return _deviceAddress; }
        }

        /// <summary>
        /// Gets the data1 for this record.
        /// </summary>
        public byte Data1
        {
            get { return _data1; }
        }

        /// <summary>
        /// Gets the data2 for this record.
        /// </summary>
        public byte Data2
        {
            get { return _data2; }
        }

        /// <summary>
        /// Gets the data3 for this record.
        /// </summary>
        public byte Data3
        {
            get { return _data3; }
        }

        /// <summary>
        /// Gets/sets the last modified of this entry.
        /// </summary>
        public string LastModified
        {
            // Never returns null: a null or empty backing value reads as an empty string.
            get { return (!string.IsNullOrEmpty(_lastModified)) ? _lastModified : string.Empty; }
            // Assigning null is ignored and keeps the previous value.
            set { if (value != null) _lastModified = value; }
        }
        #endregion

        #region Instance Methods
        /// <summary>
        /// Gets the bytes representation of this record.
        /// </summary>
        public byte[] GetBytes()
        {
            // Layout: byte 0 control, 1 group, 2-4 address, 5-7 data1..data3, the same layout
            // FromBytes reads. The fixed indices from 5 on assume AddressBytes holds exactly three
            // bytes.
            List<byte> recordBytes = new List<byte>(8);
            recordBytes.Insert(0, _recordControl.ControlByte);
            recordBytes.Insert(1, _group.GroupByte);
            recordBytes.InsertRange(2, _deviceAddress.AddressBytes);
            recordBytes.Insert(5, _data1);
            recordBytes.Insert(6, _data2);
            recordBytes.Insert(7, _data3);
            return recordBytes.ToArray();
        }

        /// <summary>
        /// Gets the string representation of this record.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Address: {0} Group: {1} Record Control: 0x{2:X2} Data1: 0x{3:X2} Data2: 0x{4:X2} Data3: 0x{5:X2}",
                        _deviceAddress.ToString(), _group.ToString(), _recordControl.ControlByte, _data1, _data2, _data3);
        }

        /// <summary>
        /// Equality override.
        /// </summary>
        public override bool Equals(object obj)
        {
            GallalixDatabaseRecord r = obj as GallalixDatabaseRecord;
            if (r == null)
                return false;

            return this == r;
        }

        /// <summary>
        /// Equality override.
        /// </summary>
        public bool Equals(GallalixDatabaseRecord r)
        {
            // Same value comparison as the == operator, so LastModified does not count.
            return this == r;
        }

        /// <summary>
        /// Hash override.
        /// </summary>
        public override int GetHashCode()
        {
            return (_data1 << 16) | (_data2 << 8) | _data3;
        }

        /// <summary>
        /// Clones a record.
        /// </summary>
        public GallalixDatabaseRecord Clone()
        {
            // The copy is stamped with the current local time instead of the source's
            // LastModified, but it still compares equal with ==.
            GallalixDatabaseRecord record = new GallalixDatabaseRecord(_recordControl.Clone(), _group.Clone(), _deviceAddress.Clone(),
                _data1, _data2, _data3, DateTime.Now.ToString(TimeStampFormat));
            return record;
        }

        /// <summary>
        /// SMARTWorks specific operation.
        /// </summary>
        public GallalixDatabaseRecord ClonseAsDeleted()
        {
            // Same as Clone except that the record control comes from CloneAsDeleted.
            GallalixDatabaseRecord record = new GallalixDatabaseRecord(_recordControl.CloneAsDeleted(), _group.Clone(), _deviceAddress.Clone(),
                _data1, _data2, _data3, DateTime.Now.ToString(TimeStampFormat));
            return record;
        }

        /// <summary>
        /// Explicit interface form that shares the same value comparison.
        /// </summary>
        bool System.IEquatable<GallalixDatabaseRecord>.Equals(GallalixDatabaseRecord other)
        {
            return this == other;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Equality operator
        /// </summary>
        public static bool operator ==(GallalixDatabaseRecord lhs, GallalixDatabaseRecord rhs)
        {
            // Also covers both sides being null, which counts as equal.
            if (object.ReferenceEquals(lhs, rhs))
                return true;

            // Casting to object stops this check from calling the operator again and recursing
            // without end.
            if ((object)lhs == null || (object)rhs == null)
                return false;

            // All six stored fields must match, each compared through its own type's operator.
            // LastModified is ignored.
            bool result = true;
            if (lhs._recordControl != rhs._recordControl)
                result = false;
            if (lhs._group != rhs._group)
                result = false;
            if (lhs._deviceAddress != rhs._deviceAddress)
                result = false;
            if (lhs._data1 != rhs._data1)
                result = false;
            if (lhs._data2 != rhs._data2)
                result = false;
            if (lhs._data3 != rhs._data3)
                result = false;

            return result;
        }

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(GallalixDatabaseRecord lhs, GallalixDatabaseRecord rhs)
        {
            return !(lhs == rhs);
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Converts an array of bytes to an GallalixDatabaseRecord.
        /// </summary>
        public static GallalixDatabaseRecord FromBytes(byte[] recordBytes)
        {
            return FromBytes(recordBytes, 0);
        }

        /// <summary>
        /// Converts an array of bytes to an GallalixDatabaseRecord.
        /// </summary>
        /// <param name="offset">Offset to start conversion.</param>
        public static GallalixDatabaseRecord FromBytes(byte[] recordBytes, int offset)
        {
            // Needs eight bytes starting at offset. For example, offset 16 needs a length of at
            // least 24. Bytes after offset+7 are ignored.
            if (recordBytes.Length < (8 + offset))
                throw new ArgumentException("There is at least 8 bytes required for a GALLALIX database record", "recordBytes");

            GallalixDatabaseRecordControl recordControl = new GallalixDatabaseRecordControl(recordBytes[0 + offset]);
            GallalixGroup group = new GallalixGroup(recordBytes[1 + offset]);
            GallalixAddress address = new GallalixAddress(recordBytes[2 + offset], recordBytes[3 + offset], recordBytes[4 + offset]);
            // A record built from bytes has an empty LastModified.
            GallalixDatabaseRecord record = new GallalixDatabaseRecord(recordControl, group, address,
                recordBytes[5 + offset], recordBytes[6 + offset], recordBytes[7 + offset]);
            return record;
        }

        /// <summary>
        /// Reads the same keys that Save writes. "modified" falls back to an empty string, and the
        /// others are read without a fallback value.
        /// </summary>
        public static GallalixDatabaseRecord FromSettings(ZennoNor.Settings.ISettingNode recordSetting)
        {
            GallalixDatabaseRecordControl recordControl = null;
            GallalixGroup group = null;
            GallalixAddress address = null;
            byte data1 = 0;
            byte data2 = 0;
            byte data3 = 0;
            string lastModified = string.Empty;

            // The address is stored as text and parsed here, matching the string conversion in
            // Save.
            address = GallalixAddress.FromString(recordSetting.GetStringValue("address"));
            group = GallalixGroup.FromByte(recordSetting.GetValue<byte>("group"));
            recordControl = new GallalixDatabaseRecordControl(recordSetting.GetValue<byte>("recordControl"));
            data1 = recordSetting.GetValue<byte>("data1");
            data2 = recordSetting.GetValue<byte>("data2");
            data3 = recordSetting.GetValue<byte>("data3");
            lastModified = recordSetting.GetStringValue("modified", string.Empty);
            GallalixDatabaseRecord record = new GallalixDatabaseRecord(recordControl, group, address, data1, data2, data3, lastModified);
            return record;
        }

        /// <summary>
        /// Writes seven keys that FromSettings reads back. It always returns true.
        /// </summary>
        public bool Save(ZennoNor.Settings.ISettingNode recordSettings)
        {
            recordSettings.SetStringValue("address", (string)_deviceAddress);
            recordSettings.SetValue<byte>("group", (byte)_group);
            recordSettings.SetValue<byte>("recordControl", _recordControl.ControlByte);
            recordSettings.SetValue<byte>("data1", _data1);
            recordSettings.SetValue<byte>("data2", _data2);
            recordSettings.SetValue<byte>("data3", _data3);
            recordSettings.SetStringValue("modified", LastModified);
            return true;
        }

        #endregion

        #region USE FOR DEBUGGING ONLY
        /// <summary>
        /// Writes at debug level: the eight bytes in hex, followed by the ToString text.
        /// </summary>
        public void Dump()
        {
            byte[] bytes = GetBytes();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; ++i)
                sb.AppendFormat("0x{0:X2} ", bytes[i]);
            sb.Append(this.ToString());
            log.Debug(sb.ToString());
        }
        #endregion
    }
}
