/*
 * Wraps a one-byte thermostat mode and resolves it against the private Modes table, which gives
 * each known byte a command code, a display name and an upper-case name for parsing. Lookups are
 * linear and take the first entry whose Value matches; unknown bytes give "Unknown Mode" and
 * command 0xff. Equality and hashing use only the mode byte. The separate fan flag takes no part
 * in them and is not copied by the copy constructor. FromString accepts either Converter's byte
 * text or a mode name.
 */
using System;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
    public class ThermostatMode
    {
        #region Variables
        private byte _mode;
        /// <summary>
        /// Set only through FanOn's setter; every constructor and conversion leaves it false.
        /// </summary>
        private bool _fanOn;

        private static ThermostatMode _invalidMode;
        
        /// <summary>
        /// One row of Modes; all fields are readonly and set by the constructor.
        /// </summary>
        private struct ThermostatModeInfo
        {
            public readonly byte Value;
            public readonly byte Command;
            public readonly string DisplayName;
            public readonly string matchName;

            public ThermostatModeInfo(byte value, byte command, string displayName, string matchName)
            {
                Value = value;
                Command = command;
                DisplayName = displayName;
                this.matchName = matchName;
            }
        }

        /// <summary>
        /// Bytes 129 to 135 are 1 to 7 plus 128 and map to the same commands and names as 1 to 7.
        /// Bytes 16 to 20 repeat Off to Fan, with 20 mapping to command 8 where 4 maps to 7.
        /// Because FromString stops at the first name match, "HEAT" always parses to 1, never to
        /// 129 or 17.
        /// </summary>
        private static ThermostatModeInfo[] Modes =
    new ThermostatModeInfo[]{
                new ThermostatModeInfo(0,9, "Off", "OFF"),
                new ThermostatModeInfo(1,4, "Heat", "HEAT"),
                new ThermostatModeInfo(129,4, "Heat", "HEAT"),
                new ThermostatModeInfo(2,5, "Cool", "COOL"),
                new ThermostatModeInfo(130,5, "Cool", "COOL"),
                new ThermostatModeInfo(3,6, "Auto", "AUTO"),
                new ThermostatModeInfo(131,6, "Auto", "AUTO"),
                new ThermostatModeInfo(4,7, "Fan", "FAN"),
                new ThermostatModeInfo(132,7, "Fan", "FAN"),
                new ThermostatModeInfo(5,12, "Program Auto", "PROGRAM AUTO"),
                new ThermostatModeInfo(133,12, "Program Auto", "PROGRAM AUTO"),
                new ThermostatModeInfo(6,10, "Program Heat", "PROGRAM HEAT"),
                new ThermostatModeInfo(134,10, "Program Heat", "PROGRAM HEAT"),
                new ThermostatModeInfo(7,11, "Program Cool", "PROGRAM COOL"),
                new ThermostatModeInfo(135,11, "Program Cool", "PROGRAM COOL"),
                new ThermostatModeInfo(16,9, "Off", "OFF"),
                new ThermostatModeInfo(17,4, "Heat", "HEAT"),
                new ThermostatModeInfo(18,5, "Cool", "COOL"),
                new ThermostatModeInfo(19,6, "Auto", "AUTO"),
                new ThermostatModeInfo(20,8, "Fan", "FAN"),
                new ThermostatModeInfo(254,0xfe,"Any","ANY"),
                new ThermostatModeInfo(255,0xFF,"Invalid Mode", "INVALID MODE")};
        #endregion

        #region Constructors & Destructors

        public ThermostatMode(byte mode)
        {
            _mode = mode;
        }

        public ThermostatMode(ThermostatMode temp)
        {
            _mode = temp._mode;
        }


        #endregion

        #region Public Methods

        public override string ToString()
        {
            return StringMode();
        }

        public override int GetHashCode()
        {
            return _mode.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            ThermostatMode other = obj as ThermostatMode;
            if (other == null)
            {
                return false;
            }
            return this == other;
        }

        public bool Equals(ThermostatMode tm)
        {
            return this == tm;
        }

        /// <summary>
        /// StringMode
        /// </summary>
        /// <returns>The ascii string for the mode</returns>
        public string StringMode()
        {
            foreach (ThermostatModeInfo tmi in Modes)
            {
                if (_mode == tmi.Value)
                {
                    return tmi.DisplayName;
                }
            }
            return "Unknown Mode";
        }

        #endregion

        #region Public Properties

        public GallalixCommand command
        {
            get
            {
                // Casts the table's command byte to GallalixCommand; a byte missing from Modes
                // falls through to 0xff.
                foreach (ThermostatModeInfo tmi in Modes)
                {
                    if (_mode == tmi.Value)
                    {
                        return (GallalixCommand)tmi.Command;
                    }
                }
                return (GallalixCommand)(byte)0xff;
            }
        }

        public string DisplayName
        {
            get
            {
                return StringMode();
            }
        }

        public bool FanOn
        {
            get
            {
                // True when the flag is set or the mode lies in 10 to 20. Of the listed modes that
                // covers 16 to 20, so mode 20 reads as fan on even after FanOn is set to false.
                return (_fanOn || (_mode>9) && (_mode<21));
            }
            set
            {
                _fanOn = value;
            }
        }

        public static ThermostatMode InvalidMode
        {
            get { return _invalidMode; }
        }

        /// <summary>
        /// Built by a static field initializer, which runs before the static constructor assigns
        /// InvalidMode.
        /// </summary>
        public static readonly ThermostatMode Auto = new ThermostatMode((byte)3);

        #endregion

        #region Public Static Methods

        static ThermostatMode()
        {
            _invalidMode = 0xff;
        }

        public static ThermostatMode FromString(string tm)
        {
            ThermostatMode result = null;
            byte byteResult = 0x00;
            bool tryResult = false;

            // A successful byte conversion gives a first result, but the name search below still
            // runs and a matching name replaces it.
            tryResult = Converter.TryByteFromHex(tm, out byteResult);
            if (tryResult == true)
            {
                result = new ThermostatMode(byteResult);
            }

            // ToUpper uses the current culture. Names are matched against matchName, so "program
            // cool" gives 7 and "any" gives 254.
            string param = tm.ToUpper();
            foreach (ThermostatModeInfo tmi in Modes)
            {
                if (param == tmi.matchName)
                {
                    result = new ThermostatMode(tmi.Value);
                    break;
                }
            }

            // Only text that neither converts to a byte nor names a mode reaches this
            // ArgumentException, which names "mode".
            if (result == null)
            {
                string msg = string.Format("Provided thermostat mode is not in the right format.");
                throw new System.ArgumentException(msg, "mode");
            }
            return result;
        }

        #endregion

        #region Operators

        /// <summary>
        /// Object casts keep the null checks from re-entering this operator. FanOn is ignored, so
        /// two instances that differ only in it are equal.
        /// </summary>
        public static bool operator ==(ThermostatMode lhs, ThermostatMode rhs)
        {
            /* Equal if they are both null */
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            /* Equal if one is null and one is not */
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }

            return (lhs._mode == rhs._mode);
        }

        public static bool operator !=(ThermostatMode lhs, ThermostatMode rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Throws NullReferenceException for a null instance; the fan flag is lost.
        /// </summary>
        public static implicit operator byte(ThermostatMode tm)
        {
            return tm._mode;
        }
        public static implicit operator string(ThermostatMode tm)
        {
            return tm.StringMode();
        }

        public static implicit operator ThermostatMode(byte tm)
        {
            return new ThermostatMode(tm);
        }

        public static implicit operator ThermostatMode(string tm)
        {
            return FromString(tm);
        }

        #endregion
        /// <summary>
        /// Returns a new array on each call, so callers may change it. Each name, upper-cased,
        /// matches a matchName in Modes, so FromString accepts all of them.
        /// </summary>
        public static string[] GetAvailableConditions()
        {
            string[] available= new string[] { 
                "Any",
                "Auto",
                "Cool",
                "Heat",
                "Fan",
                "Off"
                };
            return available;
        }
    }
}
