/*
 * Pairs a device value and a pending user value of type T, using a sentinel "invalid value" to
 * mean "no value". The sentinel is a static field, so every record of the same T shares one.
 * Update sets the pending value and UpdateFromDevice sets the device value, each clearing pending
 * when the two agree, and CurrentValue, IsValid and the implicit conversion to T all read through
 * that pair. Save writes "device" and "pending" children plus a readOnly flag, and FromSettings or
 * ReadFromSettings read them back.
 */
using System;
using ZennoNor.Settings;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
	#region class GallalixPropertyRecord
	public class GallalixPropertyRecord<T>
	{
		#region Constructors
		/// <summary>
		/// For T = int: the first record made with -1 sets the sentinel to -1, a later -1 passes
		/// and a later -2 throws. While the sentinel still equals default(T), here 0, any value is
		/// accepted.
		/// </summary>
		public GallalixPropertyRecord(T invalidValue)
		{
            // _invalidValue is static, so once any record has set it to something other than
            // default(T), a different value throws. When T is a reference type and _invalidValue
            // is still null, the static Equals call compares it without throwing.
            if (Equals(_invalidValue, invalidValue) == false
            && Equals(_invalidValue, default(T)) == false)
            {
                throw new ArgumentException("You can not change the invalid value of a GallalixPropertyRecord");
            }
            // Both values start at the sentinel, so a new record is neither valid nor dirty.
            _invalidValue = invalidValue;
            _deviceValue = _invalidValue;
            _pendingValue = _invalidValue;
        }

        public GallalixPropertyRecord(T invalidValue, bool readOnly)
        {
            if (Equals(_invalidValue, invalidValue) == false
            && Equals(_invalidValue, default(T)) == false)
            {
                throw new ArgumentException("You can not change the invalid value of a GallalixPropertyRecord");
            }
            _invalidValue = invalidValue;
            _deviceValue = _invalidValue;
            _pendingValue = _invalidValue;
            _readOnly = readOnly;
        }

        /// <summary>
        /// Leaves the static sentinel unchanged; FromSettings builds records through this
        /// constructor.
        /// </summary>
        internal GallalixPropertyRecord(T deviceValue, DateTime deviceUpdate,
                                       T pendingValue, DateTime pendingUpdate, bool readOnly)
        {
            _deviceValue = deviceValue;
            _pendingValue = pendingValue;
            _lastDeviceUpdate = deviceUpdate;
            _lastUserUpdate = pendingUpdate;
            _readOnly = readOnly;
        }

		/// <summary>
		/// Assigns the shared sentinel without the check in the two constructors above, so it
		/// changes the invalid value for every record of this T.
		/// </summary>
		public GallalixPropertyRecord(T invalidValue, T deviceValue, DateTime deviceUpdate,
                                     T pendingValue, DateTime pendingUpdate, bool readOnly)
		{
            _invalidValue = invalidValue;
            _deviceValue = deviceValue;
            _pendingValue = pendingValue;
            _lastDeviceUpdate = deviceUpdate;
            _lastUserUpdate = pendingUpdate;
            _readOnly = readOnly;
        }
        #endregion

        #region Properties
        public T DeviceValue
        {
            get { return _deviceValue; }
        }
        public T PendingValue
        {
            get { return _pendingValue; }
        }
        public T CurrentValue
        {
            get
            {
                // With sentinel -1: device 5 and pending -1 give 5; device 5 and pending 8 give 8.
                return Equals(_pendingValue, _invalidValue)
                            ? _deviceValue
                            : _pendingValue;
            }
        }

        public T InvalidValue
        {
            get { return _invalidValue;  }
        }
        public bool IsValid
        {
            // CurrentValue equals the sentinel only when neither the pending nor the device value
            // is set, so that is the only case that gives false.
            get { return Equals(CurrentValue, InvalidValue)? false:true; }
        }

        public DateTime LastUserUpdate
        {
            get { return _lastUserUpdate; }
        }

        public DateTime LastDeviceUpdate
        {
            get { return _lastDeviceUpdate; }
        }

        public bool Dirty
        {
            get { return IsDirty(); }
        }
        #endregion

        #region Private Fields
        private static readonly ILog log = LogManager.GetLogger("AppLog");

		/// <summary>
		/// Static in a generic class means one field per closed type: all
		/// GallalixPropertyRecord&lt;int&gt; share one sentinel, and
		/// GallalixPropertyRecord&lt;string&gt; has another.
		/// </summary>
		private static T _invalidValue = default(T);
		
		/// <summary>
		/// Field initializers run before the constructor body and copy whatever the sentinel is at
		/// that moment.
		/// </summary>
		private T _deviceValue = _invalidValue;		
		private DateTime _lastUserUpdate;

        private T _pendingValue = _invalidValue;
        private DateTime _lastDeviceUpdate;

        private bool _readOnly;
        #endregion

        #region Methods
        /// <summary>
        /// Has there been a user modification that has not been committed to the device
        /// </summary>
        /// <returns>Dirty status</returns>
        public bool IsDirty()
        {
            // A read-only record never reports dirty, even when it holds a pending value.
            if (_readOnly)
            {
                return false;
            }

            if (!Equals(_pendingValue, _invalidValue))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns true, and the user timestamp moves even when the call only clears the
        /// pending value.
        /// </summary>
        public bool Update(T value)
        {
            // If the updated value is the same as the device's value clear the pending value
            if (Equals(_deviceValue, value))
            {
                _pendingValue = _invalidValue;                
            }
            else
            {
                // Otherwise save the value as a pending user update
                _pendingValue = value;
            }

            _lastUserUpdate = System.DateTime.Now;
            return true;
        }

        public bool UpdateFromDevice(T value)
        {
            // The device value is stored first and then compared, so a pending 8 is dropped when
            // the device reports 8 and the record stops being dirty.
            _deviceValue = value;

            // If the updated value is the same as the device's value then clear the pending value.
            if (Equals(_pendingValue, _deviceValue))
            {
                _pendingValue = _invalidValue;
            }

            _lastDeviceUpdate = System.DateTime.Now;
            return true;
        }
        #endregion

        #region Settings Persistance
        public bool Save(ISettingNode settingsNode)
        {
            if (settingsNode == null) 
			{
				log.Trace("GallalixPropertyRecord.Save failed because settingsNode is null");
				return false;
			}

            // The flag is written on every call, before the value children.
            settingsNode.SetValue<bool>("readOnly", _readOnly);

            // For value types the null test is always true. The device child is written only for a
            // real value; otherwise any stored child is removed so no stale value remains.
            if (_deviceValue != null && !_deviceValue.Equals(_invalidValue))
            {
                ISettingNode deviceValueNode = settingsNode.GetFirstChild("device", true);
                deviceValueNode.SetValue<T>("value", _deviceValue);
                deviceValueNode.SetValue<DateTime>("lastUpdate", _lastDeviceUpdate);
            }
            else
            {
                ISettingNode valueNode = settingsNode.GetFirstChild("device", false);
                if (valueNode != null)
                {
                    settingsNode.RemoveChild(valueNode);
                }
            }

            if (_pendingValue != null && !_pendingValue.Equals(_invalidValue))
            {
                ISettingNode pendingValueNode = settingsNode.GetFirstChild("pending", true);
                pendingValueNode.SetValue<T>("value", _pendingValue);
                pendingValueNode.SetValue<DateTime>("lastUpdate", _lastUserUpdate);
            }
            else
            {
                ISettingNode valueNode = settingsNode.GetFirstChild("pending", false);
                if (valueNode != null)
                {
                    settingsNode.RemoveChild(valueNode);
                }
            }

            return true;
        }
        

		virtual public bool ReadFromSettings(ISettingNode settingsNode)
		{
		    if( settingsNode == null )
		    {
			    return false;
		    }
        
            // Only the two values and their timestamps are copied from the temporary record; this
            // instance keeps its own readOnly flag and ignores the stored one. The method is
            // virtual so subclasses can read more.
            GallalixPropertyRecord<T> record = FromSettings<T>(settingsNode);
            _deviceValue = record._deviceValue;
            _lastDeviceUpdate = record._lastDeviceUpdate;
            _pendingValue = record._pendingValue;
            _lastUserUpdate = record._lastUserUpdate;
			return true;
		}

        /// <summary>
        /// settingsNode must not be null, since it is used without a check. A missing child leaves
        /// the sentinel of Tr and a default DateTime, and the record is built through the internal
        /// constructor, so the shared sentinel does not change.
        /// </summary>
        public static GallalixPropertyRecord<Tr> FromSettings<Tr>(ISettingNode settingsNode)
        {
			Tr deviceValue = GallalixPropertyRecord<Tr>._invalidValue;
			Tr pendingValue = GallalixPropertyRecord<Tr>._invalidValue;
			
			DateTime deviceThreadUpdate = new DateTime();
			DateTime pendingThreadUpdate = new DateTime();

			bool readOnly = false;
			                      
			ISettingNode deviceValueNode = settingsNode.GetFirstChild("device", false);
			if (deviceValueNode != null)
			{
				deviceValue = deviceValueNode.GetValue<Tr>("value", deviceValue);
				deviceThreadUpdate = deviceValueNode.GetValue<DateTime>("lastUpdate", deviceThreadUpdate);
			}

			ISettingNode pendingValueNode = settingsNode.GetFirstChild("pending", false);
			if (pendingValueNode != null)
			{
				pendingValue = pendingValueNode.GetValue<Tr>("value", pendingValue);
				pendingThreadUpdate = pendingValueNode.GetValue<DateTime>("lastUpdate", pendingThreadUpdate);
			}
			
			readOnly = settingsNode.GetValue<bool>("readOnly", false);

			GallalixPropertyRecord<Tr> newRecord = new GallalixPropertyRecord<Tr>(deviceValue, deviceThreadUpdate,
			                                                                    pendingValue, pendingThreadUpdate,
			                                                                    readOnly);
            return newRecord;
        }        
        #endregion

		#region Implicit conversion operator
		/// <summary>
		/// Yields CurrentValue, so a record can be used where a T is expected; a null record throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator T (GallalixPropertyRecord<T> value)
		{
			return value.CurrentValue;
		}
		#endregion
    }
	#endregion
}
