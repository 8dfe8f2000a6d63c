/*
 * Holds one named byte setting as two values: the value last reported by the device and an
 * optional pending value not yet committed to it. Whichever setter brings the two into agreement
 * clears the pending value, so IsDirty is true only while they differ, and CurrentValue prefers
 * the pending one. Load and Save persist both values, their texts and their timestamps as "device"
 * and "pending" children of a settings node, writing the bytes as hex text such as "0x1F".
 */
using System;
using System.Globalization;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix
{
    public class GallalixProperty
    {
        #region Constructors
        /// <summary>
        /// Starts the device value at 0, which GetCurrentValue treats as "not set" and replaces
        /// with its default.
        /// </summary>
        public GallalixProperty(string name)
        {
            _name = name;
            _deviceValue = 0;
            _deviceText = string.Empty;
        }

        public GallalixProperty(string name, byte deviceValue, string deviceValueDesc)
        {
            _name = name;
            _deviceValue = deviceValue;
            _deviceText = deviceValueDesc;
        }
        #endregion

        #region Properties
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public byte CurrentValue
        {
            get
            {                
                // Pending wins: a device value of 0x05 with pending 0x0A returns 0x0A; with no
                // pending value it returns 0x05.
                byte val = _pendingValue != null ? _pendingValue.Value : _deviceValue;
                return val;
            }
        }

        public byte DeviceValue
        {
            set 
            {
                _deviceValue = value;
                // The timestamp is set on each write, even when the value does not change.
                _deviceTimeStamp = DateTime.Now;

                // Clear the pending value if it is now equal to the device value...                
                if (_pendingValue != null && _pendingValue.Value == value)
                {
                    _pendingValue = null;
                }
            }

            get { return _deviceValue; }
        }

        public string Text
        {
            set { _deviceText = value; }
            get { return _deviceText; }
        }

        public DateTime DeviceTimeStamp
        {
            get { return _deviceTimeStamp; }
        }

        public byte? PendingValue
        {
            set 
            {
                // Assigning null drops any pending value at once (the else branch below); a
                // non-null value equal to the device value drops it too.
                if (value != null)
                {
                    // Clear the pendng value if it is now equal to the device value
                    if (value.Value == _deviceValue)
                    {
                        _pendingValue = null;
                    }
                    else if (_pendingValue == null || (_pendingValue != null && _pendingValue.Value != value.Value))
                    {
                        // Otherwise save as pending
                        _pendingValue = value;
                        // The timestamp and log entry are made only when the pending value really
                        // changes, so setting the same pending value twice keeps the first
                        // timestamp.
                        _pendingTimeStamp = DateTime.Now;

                        // Binary text padded to eight digits, e.g. 5 becomes "00000101".
                        string log = Convert.ToString(_pendingValue.Value, 2).PadLeft(8, '0');
                        _log.Debug("_pending value changed to: " + log);
                    }
                }
                else
                {
                    _pendingValue = null;
                }
            }

            get { return _pendingValue; }
        }

        public string PendingText
        {
            set { _pendingText = value; }
            get { return _pendingText; }
        }

        public DateTime PendingTimeStamp
        {
            get { return _pendingTimeStamp; }
        }

        public bool IsDirty
        {
            get { return _pendingValue != null ? true : false; }
        }

        /// <summary>
        /// Gives the pending value if there is one, else the device value if nonzero, else
        /// defaultValue. With no pending value the result is written back into _deviceValue without
        /// touching its timestamp, so the default sticks: device 0 and default 7 returns 7 and
        /// stores 7, and a later call with default 9 still returns 7.
        /// </summary>
        public byte GetCurrentValue(byte defaultValue)
        {            
            byte val = _pendingValue != null ? _pendingValue.Value
                                            : (_deviceValue != 0 ? _deviceValue : defaultValue);

            if (_pendingValue == null)
            {
                _deviceValue = val;
            }
            return val;
        }
        #endregion

        #region PropertyChanged
        public event EventHandler PropertyChanged;
        #endregion

        #region Private Fields
        /// <summary>
        /// Static, so one logger serves every instance.
        /// </summary>
        private static ILog _log = LogManager.GetLogger("AppLog");

        private string _name = string.Empty;

        // Device Values
        private string _deviceText = string.Empty;
        private byte _deviceValue;
        private DateTime _deviceTimeStamp = DateTime.MinValue;

        // Values not yet committed to device
        private byte? _pendingValue = null;
        private string _pendingText = string.Empty;
        private DateTime _pendingTimeStamp = DateTime.MinValue;
        #endregion
        
        /// <summary>
        /// Returns true for any non-null node, even one with no children. Load does not change
        /// _name, and a missing "pending" child leaves any pending value already held in place.
        /// </summary>
        public bool Load(ISettingNode propertyNode)
        {
            bool success = false;

            if (propertyNode != null)
            {
                ISettingNode valueNode = propertyNode.GetFirstChild("device", false);
                if (valueNode != null)
                {
                    // "0x1F" becomes "1F" and parses to 31; Byte.Parse throws FormatException for
                    // non-hex text and OverflowException above FF.
                    string tmp = valueNode.GetValue<string>("value", "0").Replace("0x", string.Empty);
                    _deviceValue = Byte.Parse(tmp, NumberStyles.HexNumber);
                    _deviceText = valueNode.GetValue<string>("text", string.Empty);
                    _deviceTimeStamp = valueNode.GetValue<DateTime>("lastUpdate", DateTime.MinValue);
                }

                valueNode = propertyNode.GetFirstChild("pending", false);
                if (valueNode != null)
                {
                    string tmp = valueNode.GetValue<string>("value", "0").Replace("0x", string.Empty);
                    _pendingValue = Byte.Parse(tmp, NumberStyles.HexNumber); 
                    _pendingText = valueNode.GetValue<string>("text", string.Empty);
                    _pendingTimeStamp = valueNode.GetValue<DateTime>("lastUpdate", DateTime.MinValue);
                }

                success = true;
            }
            return success;
        }

        /// <summary>
        /// The device child is always written, while the pending child is written or removed so the
        /// stored data drops a pending value once it has been cleared.
        /// </summary>
        public void Save(ISettingNode propertyNode)
        {
            if (propertyNode != null)
            {
                // Always save the name
                propertyNode.SetValue<string>("name", _name);
                
                // Save the device values
                ISettingNode tmp = propertyNode.GetFirstChild("device", true);
                // X2 gives two uppercase hex digits, e.g. 10 becomes "0x0A", the form Load reads
                // back.
                tmp.SetValue<string>("value", string.Format("0x{0:X2}", _deviceValue));
                tmp.SetValue<string>("text", _deviceText);
                tmp.SetValue<DateTime>("lastUpdate", _deviceTimeStamp);

                // Save the pending values
                if (_pendingValue != null)
                {
                    tmp = propertyNode.GetFirstChild("pending", true);
                    tmp.SetValue<string>("value", string.Format("0x{0:X2}", _pendingValue));
                    tmp.SetValue<string>("text", _pendingText);
                    tmp.SetValue<DateTime>("lastUpdate", _pendingTimeStamp);
                }
                else
                {
                    tmp = propertyNode.GetFirstChild("pending", false);
                    if (tmp != null)
                    {
                        propertyNode.RemoveChild(tmp);
                    }
                }
            }
        }        
    }
}
