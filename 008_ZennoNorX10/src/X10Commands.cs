/*
 * Models each X10 command as one shared instance holding a command code, a display name and flags
 * for whether a unit code is needed, whether the user sees it and whether it is valid. Every
 * instance is built once: InvalidCommand by its field initializer, the rest by the static
 * constructor. Callers move between an instance, its code byte and its display name through
 * FromByte, FromString and the implicit conversions. Equality and hashing look only at the code.
 */
using System;

namespace ZennoNor.X10
{
    public class X10Commands
    {
        /// <summary>
        /// The 0x6 default is always overwritten, because the private constructor is the only way
        /// to build an instance.
        /// </summary>
        private byte _code = 0x6;
        private string _name = string.Empty;
        private bool _isValid = true;
        /// <summary>
        /// RequiresUnitCode is false only for None, InvalidCommand, AllLightsOn, AllLightsOff and
        /// AllUnitsOff. ShowUser is true only for On, Off, Bright, Dim and those three "All"
        /// commands.
        /// </summary>
        private bool _requiresUnitCode = true;
        private bool _showUser;

        /// <summary>
        /// FromString returns this when no name matches. Its code is 0xFF, the same as None, so ==
        /// treats InvalidCommand and None as equal.
        /// </summary>
        public static X10Commands InvalidCommand = new X10Commands(0xFF, "Invalid Command", false, false, false);

        /// <summary>
        /// These null initializers run before the static constructor body, which then assigns the
        /// real instances. The runtime runs that constructor before any static member is first
        /// used, so callers never see these null.
        /// </summary>
        public static X10Commands None = null;
        public static X10Commands AllLightsOff = null;
        public static X10Commands StatusIsOFF = null;
        public static X10Commands On = null;
        public static X10Commands PresetDimHigh = null;
        public static X10Commands AllLightsOn = null;
        public static X10Commands HailAcknowledge = null;
        public static X10Commands Bright = null;
        public static X10Commands StatusIsOn = null;
        public static X10Commands ExtendedCode = null;
        public static X10Commands StatusRequest = null;
        public static X10Commands Off = null;
        public static X10Commands PresetDimLow = null;
        public static X10Commands AllUnitsOff = null;
        public static X10Commands HailRequest = null;
        public static X10Commands Dim = null;
        public static X10Commands ExtendedData = null;

        /// <summary>
        /// Holds 17 entries in display order with None first, and FromString searches it front to
        /// back. InvalidCommand is not among them.
        /// </summary>
        public static X10Commands[] AllX10Commands = null;

        /// <summary>
        /// Ordered by command code: entry n holds the command whose code is n, for n from 0 to 15.
        /// FromByte depends on this order.
        /// </summary>
        private static X10Commands[] LookUpTable = null;

        #region Accessors

        public string DisplayName
        {
            get { return this._name; }
        }

        public bool RequiresUnitCode
        {
            get { return this._requiresUnitCode; }
        }

        public bool ShowUser
        {
            get { return this._showUser; }
        }

        public bool IsValid { get { return this._isValid; } }

        #endregion

        #region Constructors

        private X10Commands(byte code, string name, bool requiresUnitCode, bool showUser, bool isValid)
        {
            this._code = code;
            this._name = name;
            this._requiresUnitCode = requiresUnitCode;
            this._showUser = showUser;
            this._isValid = isValid;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return this._name;
        }

        /// <summary>
        /// base.Equals is reference equality, so this returns true only when obj is this same
        /// instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            X10Commands xc = obj as X10Commands;
            if ((object)xc == null)
                return false;

            return base.Equals(obj) && this == xc;
        }

        /// <summary>
        /// Hashing the code matches the == operator, so instances that compare equal there also
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this._code.GetHashCode();
        }

        /// <summary>
        /// Goes through the overloaded ==, so a null argument gives false rather than throwing.
        /// </summary>
        public bool Equals(X10Commands xc)
        {
            return this == xc;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Every instance must exist before either array is filled, because both arrays copy these
        /// references.
        /// </summary>
        static X10Commands()
        {
            None = new X10Commands(0xff, "None", false, false, false);
            AllLightsOff = new X10Commands(0x6, "All Lights Off", false, true, true);
            StatusIsOFF = new X10Commands(0xE, "Status = Off", true, false, true);
            On = new X10Commands(0x2, "On", true, true, true);
            PresetDimHigh = new X10Commands(0xA, "Preset Dim", true, false, true);
            AllLightsOn = new X10Commands(0x1, "All Lights On", false, true, true);
            HailAcknowledge = new X10Commands(0x9, "Hail Acknowlege", true, false, true);
            Bright = new X10Commands(0x5, "Bright", true, true, true);
            StatusIsOn = new X10Commands(0xD, "Status = ON", true, false, true);
            ExtendedCode = new X10Commands(0x7, "Extended Code", true, false, true);
            StatusRequest = new X10Commands(0xF, "Status Request", true, false, true);
            Off = new X10Commands(0x3, "Off", true, true, true);
            PresetDimLow = new X10Commands(0xB, "Preset Dim", true, false, true);
            AllUnitsOff = new X10Commands(0x0, "All Units Off", false, true, true);
            HailRequest = new X10Commands(0x8, "Hail Request", true, false, true);
            Dim = new X10Commands(0x4, "Dim", true, true, true);
            ExtendedData = new X10Commands(0xC, "Extended Data", true, false, true);

            AllX10Commands = new X10Commands[]
            {
                X10Commands.None,
                X10Commands.On,
                X10Commands.Off,
                X10Commands.Bright,
                X10Commands.Dim,
                X10Commands.AllLightsOn,
                X10Commands.AllLightsOff,
                X10Commands.AllUnitsOff,
                X10Commands.StatusRequest,
                X10Commands.StatusIsOn,
                X10Commands.StatusIsOFF,
                X10Commands.PresetDimHigh,
                X10Commands.PresetDimLow,
                X10Commands.HailRequest,
                X10Commands.HailAcknowledge,
                X10Commands.ExtendedCode,
                X10Commands.ExtendedData
            };
            
            // Checked entry by entry, the command at index n has code n. For example, index 5
            // holds Bright, whose code is 0x5, and index 0xA holds PresetDimHigh.
            X10Commands.LookUpTable = new X10Commands[]
            {                
                X10Commands.AllUnitsOff,
                X10Commands.AllLightsOn,
                X10Commands.On,
                X10Commands.Off,
                X10Commands.Dim,
                X10Commands.Bright,
                X10Commands.AllLightsOff,
                X10Commands.ExtendedCode,
                X10Commands.HailRequest,
                X10Commands.HailAcknowledge,
                X10Commands.PresetDimHigh,
                X10Commands.PresetDimLow,
                X10Commands.ExtendedData,
                X10Commands.StatusIsOn,
                X10Commands.StatusIsOFF,
                X10Commands.StatusRequest
            };
        }

        /// <summary>
        /// Because byte is unsigned, the xc &gt;= 0 test always holds. Only 0 to 15 hit the table,
        /// so FromByte(0x5) gives Bright. None's own code 0xFF, and any value above 15, gives null
        /// rather than InvalidCommand.
        /// </summary>
        public static X10Commands FromByte(byte xc)
        {
            if (xc >= 0 && xc < LookUpTable.Length)
                return LookUpTable[xc];

            return null;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. PresetDimHigh and PresetDimLow share the
        /// name "Preset Dim", and PresetDimHigh comes first in AllX10Commands, so "Preset Dim"
        /// returns PresetDimHigh. Null or an unknown name gives InvalidCommand.
        /// </summary>
        public static X10Commands FromString(string sxc)
        {
            foreach (X10Commands xc in X10Commands.AllX10Commands)
            {
                if (sxc == xc.DisplayName)
                    return xc;
            }
            return X10Commands.InvalidCommand;
        }
        #endregion /* Initialization */

        #region Operators

        /// <summary>
        /// Returns the raw code with no shift, so Dim becomes 0x04. A null xc throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator byte(X10Commands xc)
        {
            return xc._code;
        }

        public static implicit operator string(X10Commands xc)
        {
            return xc.ToString();
        }

        /// <summary>
        /// Inherits FromByte's range, so any byte above 15 converts to null.
        /// </summary>
        public static implicit operator X10Commands(byte b)
        {
            return X10Commands.FromByte(b);
        }

        public static implicit operator X10Commands(string s)
        {
            return X10Commands.FromString(s);
        }

        /// <summary>
        /// ReferenceEquals covers two nulls and the same instance. The object casts keep the null
        /// checks from calling this operator again and recursing.
        /// </summary>
        public static bool operator ==(X10Commands lhs, X10Commands rhs)
        {
            if (Object.ReferenceEquals(lhs, rhs))
                return true;

            if ((object)lhs == null || (object)rhs == null)
                return false;

            return lhs._code == rhs._code;
        }

        public static bool operator !=(X10Commands lhs, X10Commands rhs) { return !(lhs == rhs); }

        #endregion
    }
}
