/*
 * Holds a value last read from a device, together with the local time it was read, and treats one
 * sentinel value as "no valid reading". UpdateFromDevice stores a reading and stamps it. Save
 * writes the reading under a "device" child of a settings node, or removes that child when the
 * value is the sentinel. ReadFromSettings and FromSettings rebuild a value from such a node. The
 * sentinel is static, so every CachedValue<T> with the same T shares it, and IsValid compares
 * against that shared sentinel.
 */
using System;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix {
    public class CachedValue<T> {
        /// <summary>
        /// Shared by every instance with the same T; it stays default(T) until a constructor sets
        /// it.
        /// </summary>
        private static T _invalidValue = default(T);
        private DateTime _lastDeviceUpdate;
        private T _deviceValue = _invalidValue;
             
        /// <summary>
        /// The sentinel can be set once to a non-default value and may then only be repeated. For
        /// CachedValue&lt;int&gt;, new CachedValue&lt;int&gt;(-1) sets it, a later new
        /// CachedValue&lt;int&gt;(-1) is accepted, and new CachedValue&lt;int&gt;(-2) or (0)
        /// throws.
        /// </summary>
        public CachedValue(T invalidValue) {
            if (!Equals(_invalidValue, invalidValue)) {
                if (!Equals(_invalidValue, default(T))) {
                    throw new ArgumentException("You can not change the invalid value of a CachedValue");
                }
            }
            _invalidValue = invalidValue;
            _deviceValue = _invalidValue;
        }

        /// <summary>
        /// Used by FromSettings to rebuild a value without touching the shared sentinel.
        /// </summary>
        private CachedValue(T deviceValue, DateTime deviceUpdate) {
            this._deviceValue = deviceValue;
            this._lastDeviceUpdate = deviceUpdate;
        }

        public T CurrentValue {
            get {
                return _deviceValue;
            }
        }

        public T InvalidValue {
            get {
                return _invalidValue;
            }
        }

        public bool IsValid {
            get {
                return !Equals(CurrentValue, InvalidValue);
            }
        }

        public DateTime LastDeviceUpdate {
            get {
                return _lastDeviceUpdate;
            }
        }
        
        public bool UpdateFromDevice(T value) {
            _deviceValue = value;
            // Stamps local time; the method always reports true.
            _lastDeviceUpdate = DateTime.Now;
            return true;
        }

        #region Settings

        /// <summary>
        /// A sentinel value removes any existing "device" child, so a later read falls back to the
        /// sentinel and DateTime's default rather than an old reading. With false the child lookup
        /// may return null, which is checked. Always returns true.
        /// </summary>
        public virtual bool Save(ISettingNode settingsNode) {
            if (!Equals(_deviceValue, _invalidValue)) {
                ISettingNode node = settingsNode.GetFirstChild("device", true);
                node.SetValue("value", _deviceValue);
                node.SetValue("lastUpdate", _lastDeviceUpdate);
            }
            else {
                ISettingNode node = settingsNode.GetFirstChild("device", false);
                if (node != null) {
                    settingsNode.RemoveChild(node);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false only for a null node. Otherwise it copies the value and timestamp from a
        /// temporary instance built by FromSettings and leaves the shared sentinel unchanged.
        /// </summary>
        public virtual bool ReadFromSettings(ISettingNode settingsNode) {
            if (settingsNode == null) {
                return false;
            }

            CachedValue<T> value = FromSettings<T>(settingsNode);

            this._deviceValue = value._deviceValue;
            this._lastDeviceUpdate = value._lastDeviceUpdate;
            return true;            
        }

        /// <summary>
        /// Starts from CachedValue&lt;TV&gt;'s shared sentinel and DateTime's default and passes
        /// them as the fallbacks to GetValue. A missing "device" child or missing entries therefore
        /// yield an invalid value with that default timestamp.
        /// </summary>
        public static CachedValue<TV> FromSettings<TV>(ISettingNode settingsNode) {
            TV deviceValue = CachedValue<TV>._invalidValue;
            DateTime deviceUpdate = new DateTime();

            ISettingNode node = settingsNode.GetFirstChild("device", false);
            if (node != null) {
                deviceValue = node.GetValue("value", deviceValue);
                deviceUpdate = node.GetValue("lastUpdate", deviceUpdate);
            }

            CachedValue<TV> value = new CachedValue<TV>(deviceValue, deviceUpdate);
            return value;
        }
   
        #endregion
        
        public static implicit operator T(CachedValue<T> value) {
            return value.CurrentValue;
        }
    }
}
