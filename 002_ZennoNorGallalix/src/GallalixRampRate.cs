/*
 * Wraps a one-byte ramp rate code and resolves it against a table of RampRateInfo entries, each
 * giving a code its duration in milliseconds, a device name, a display name and whether users may
 * pick it. Three public tables are defined, and each instance keeps a reference to one of them.
 * Constructors without a table argument, and every implicit conversion, use Ramprates. Names are
 * found by a linear search on each entry's Value, so the code, not its position, picks the entry.
 * Equality, hashing and the string forms depend only on the code, so two instances bound to
 * different tables but holding the same code compare equal.
 */
using System;
using System.Collections.Generic;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
    public class GallalixRampRate
    {
        #region Variables

        /// <summary>
        /// The raw code. It alone decides equality, the hash code and the text from StringRampRate;
        /// the table in _list affects only the name lookups.
        /// </summary>
        private byte _rampRate;
        /// <summary>
        /// Table read by AbsoluteName and FriendlyName, searched by code. Constructors without a
        /// table argument use Ramprates.
        /// </summary>
        private readonly RampRateInfo[] _list;
        /// <summary>
        /// Shared instances built in the static constructor through the implicit byte conversion,
        /// so each is bound to Ramprates.
        /// </summary>
        private static GallalixRampRate _invalidRampRate;
        private static GallalixRampRate _minimumRampRate;
        private static GallalixRampRate _maximumRampRate;

        #endregion

        #region Public Structures

        /// <summary>
        /// One row of a ramp rate table. Fields are set only by the constructor and exposed through
        /// getters, so an entry can't change after creation; a default-constructed entry has Value
        /// 0, null names and ShowUser false.
        /// </summary>
        public struct RampRateInfo
        {
            #region Variables

            private byte _value;
            private int _miliseconds;
            private string _absoluteName;
            private string _friendlyName;
            private bool _showUser;

            #endregion

            #region Public Properties

            /// <summary>
            /// Value
            /// </summary>
            /// <remarks>The Ramp Rate Value associated with this info</remarks>
            public byte Value
            {
                get { return _value; }
            }

            /// <summary>
            /// Miliseconds
            /// </summary>
            /// <remarks>The number of miliseconds this ramp time represents</remarks>
            public int Miliseconds
            {
                get { return _miliseconds; }
            }

            /// <summary>
            /// Absolute Name
            /// </summary>
            /// <remarks>The Absolute Name for this ramp time, this is the name given by the device documentation</remarks>
            public string AbsoluteName
            {
                get { return _absoluteName; }
            }

            /// <summary>
            /// Friendly Name
            /// </summary>
            /// <remarks>The Friendly Name for this ramp time, this is the name shown to the user</remarks>
            public string FriendlyName
            {
                get { return _friendlyName; }
            }

            /// <summary>
            /// Show User
            /// </summary>
            /// <remarks>The user should be able to select this value</remarks>
            public bool ShowUser
            {
                get { return _showUser; }
            }
            #endregion

            #region Constructor

            /// <summary>
            /// RampRateInfo Constructor
            /// </summary>
            /// <param name="value">Value</param>
            /// <param name="miliseconds">Miliseconds</param>
            /// <param name="absoluteName">Absolute Name</param>
            /// <param name="friendlyName">Friendly Name</param>
            /// <param name="showUser">Show User</param>
            public RampRateInfo(byte value, int miliseconds, string absoluteName, string friendlyName, bool showUser)
            {
                _value = value;
                _miliseconds = miliseconds;
                _absoluteName = absoluteName;
                _friendlyName = friendlyName;
                _showUser = showUser;
            }


            #endregion
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Default table, in which each entry's position equals its code, 0x00 through 0x1f. From
        /// 0x01 on, the durations fall from 480000 ms to 100 ms; 0x00 repeats the 2000 ms of 0x1b
        /// but is hidden from users. Several codes share a FriendlyName: 0x11, 0x12 and 0x13 all
        /// read "30 Seconds", and only 0x12 is shown.
        /// </summary>
        public static RampRateInfo[] Ramprates = new RampRateInfo[]{
            new RampRateInfo(0x00,2000,"2 Seconds","2 Seconds",false),
            new RampRateInfo(0x01,480000,"8 Minutes","8 Minutes",true),
            new RampRateInfo(0x02,420000,"7 Minutes","7 Minutes",true),
            new RampRateInfo(0x03,360000,"6 Minutes","6 Minutes",true),
            new RampRateInfo(0x04,300000,"5 Minutes","5 Minutes",true),
            new RampRateInfo(0x05,270000,"4.5 Minutes","4.5 Minutes",true),
            new RampRateInfo(0x06,240000,"4 Minutes","4 Minutes",true),
            new RampRateInfo(0x07,210000,"3.5 Minutes","3.5 Minutes",true),
            new RampRateInfo(0x08,180000,"3 Minutes","3 Minutes",true),
            new RampRateInfo(0x09,150000,"2.5 Minutes","2.5 Minutes",true),
            new RampRateInfo(0x0a,120000,"2 Minutes","2 Minutes",true),
            new RampRateInfo(0x0b,90000,"1.5 Minutes","1.5 Minutes",true),
            new RampRateInfo(0x0c,60000,"1 Minutes","1 Minutes",true),
            new RampRateInfo(0x0d,47000,"47 Seconds","50 Seconds",true),
            new RampRateInfo(0x0e,43000,"43 Seconds","40 Seconds",false),
            new RampRateInfo(0x0f,38500,"38.5 Seconds","40 Seconds",true),
            new RampRateInfo(0x10,34000,"34 Seconds","35 Seconds",true),
            new RampRateInfo(0x11,32000,"32 Seconds","30 Seconds",false),
            new RampRateInfo(0x12,30000,"30 Seconds","30 Seconds",true),
            new RampRateInfo(0x13,28000,"28 Seconds","30 Seconds",false),
            new RampRateInfo(0x14,26000,"26 Seconds","25 Seconds",true),
            new RampRateInfo(0x15,23500,"23.5 Seconds","25 Seconds",false),
            new RampRateInfo(0x16,21500,"21.5 Seconds","20 Seconds",false),
            new RampRateInfo(0x17,19000,"19 Seconds","20 Seconds",true),
            new RampRateInfo(0x18,8500,"8.5 Seconds","10 Seconds",true),
            new RampRateInfo(0x19,6500,"6.5 Seconds","5 Seconds",false),
            new RampRateInfo(0x1a,4500,"4.5 Seconds","5 Seconds",true),
            new RampRateInfo(0x1b,2000,"2 Seconds","2 Seconds",true),
            new RampRateInfo(0x1c,500,"0.5 Seconds","0.5 Seconds",true),
            new RampRateInfo(0x1d,300,"0.3 Seconds","0.5 Seconds",false),
            new RampRateInfo(0x1e,200,"0.2 Seconds","Instant",false),
            new RampRateInfo(0x1f,100,"0.1 Seconds","Instant",true)};

        /// <summary>
        /// Holds only the 16 odd codes, ordered from the shortest duration, 0x1f at 100 ms, to the
        /// longest, 0x01 at 480000 ms, so a code can't serve as an index here. Its durations and
        /// names match the same codes in Ramprates.
        /// </summary>
        public static RampRateInfo[] RampRatesVi2 = new RampRateInfo[]{
            new RampRateInfo(0x1f,100,"0.1 Seconds","Instant",true),
            new RampRateInfo(0x1d,300,"0.3 Seconds","0.5 Seconds",false),
            new RampRateInfo(0x1b,2000,"2 Seconds","2 Seconds",true),
            new RampRateInfo(0x19,6500,"6.5 Seconds","5 Seconds",false),
            new RampRateInfo(0x17,19000,"19 Seconds","20 Seconds",true),
            new RampRateInfo(0x15,23500,"23.5 Seconds","25 Seconds",false),
            new RampRateInfo(0x13,28000,"28 Seconds","30 Seconds",false),
            new RampRateInfo(0x11,32000,"32 Seconds","30 Seconds",false),
            new RampRateInfo(0x0f,38500,"38.5 Seconds","40 Seconds",true),
            new RampRateInfo(0x0d,47000,"47 Seconds","50 Seconds",true),
            new RampRateInfo(0x0b,90000,"1.5 Minutes","1.5 Minutes",true),
            new RampRateInfo(0x09,150000,"2.5 Minutes","2.5 Minutes",true),
            new RampRateInfo(0x07,210000,"3.5 Minutes","3.5 Minutes",true),
            new RampRateInfo(0x05,270000,"4.5 Minutes","4.5 Minutes",true),
            new RampRateInfo(0x03,360000,"6 Minutes","6 Minutes",true),
            new RampRateInfo(0x01,480000,"8 Minutes","8 Minutes",true)};

        /// <summary>
        /// Uses the same 32 codes in the same order as Ramprates but with different durations.
        /// Where neighbouring codes share a duration, such as 0x10, 0x11 and 0x12 at 40000 ms, only
        /// one of them is shown to users. Here 0x00 and 0x1d both map to 2000 ms, and 0x1d is the
        /// one shown.
        /// </summary>
        public static RampRateInfo[] BulbLincRampRates = new RampRateInfo[]{
            new RampRateInfo(0x00,2000,"2 Seconds","2 Seconds",false),
            new RampRateInfo(0x01,480000,"8 Minutes","8 Minutes",true),
            new RampRateInfo(0x02,420000,"7 Minutes","7 Minutes",true),
            new RampRateInfo(0x03,360000,"6 Minutes","6 Minutes",true),
            new RampRateInfo(0x04,300000,"5 Minutes","5 Minutes",true),
            new RampRateInfo(0x05,270000,"4.5 Minutes","4.5 Minutes",true),
            new RampRateInfo(0x06,240000,"4 Minutes","4 Minutes",true),
            new RampRateInfo(0x07,210000,"3.5 Minutes","3.5 Minutes",true),
            new RampRateInfo(0x08,180000,"3 Minutes","3 Minutes",true),
            new RampRateInfo(0x09,150000,"2.5 Minutes","2.5 Minutes",true),
            new RampRateInfo(0x0a,120000,"2 Minutes","2 Minutes",true),
            new RampRateInfo(0x0b,90000,"1.5 Minutes","1.5 Minutes",true),
            new RampRateInfo(0x0c,60000,"1 Minutes","1 Minutes",true),
            new RampRateInfo(0x0d,60000,"1 Minutes","1 Minutes",false),
            new RampRateInfo(0x0e,60000,"1 Minutes","1 Minutes",false),
            new RampRateInfo(0x0f,50000,"50 Seconds","50 Seconds",true),
            new RampRateInfo(0x10,40000,"40 Seconds","40 Seconds",false),
            new RampRateInfo(0x11,40000,"40 Seconds","40 Seconds",false),
            new RampRateInfo(0x12,40000,"40 Seconds","40 Seconds",true),
            new RampRateInfo(0x13,35000,"35 Seconds","35 Seconds",false),
            new RampRateInfo(0x14,35000,"35 Seconds","35 Seconds",true),
            new RampRateInfo(0x15,30000,"30 Seconds","30 Seconds",true),
            new RampRateInfo(0x16,30000,"30 Seconds","30 Seconds",false),
            new RampRateInfo(0x17,25000,"25 Seconds","25 Seconds",true),
            new RampRateInfo(0x18,20000,"20 Seconds","20 Seconds",true),
            new RampRateInfo(0x19,20000,"20 Seconds","20 Seconds",false),
            new RampRateInfo(0x1a,20000,"20 Seconds","20 Seconds",false),
            new RampRateInfo(0x1b,10000,"10 Seconds","10 Seconds",true),
            new RampRateInfo(0x1c,5000,"5 Seconds","5 Seconds",true),
            new RampRateInfo(0x1d,2000,"2 Seconds","2 Seconds",true),
            new RampRateInfo(0x1e,500,"0.5 Seconds","0.5 Seconds",true),
            new RampRateInfo(0x1f,100,"0.1 Seconds","Instant",true)};

        /// <summary>
        /// Static field initializers run before this body, so Ramprates already exists when these
        /// instances take it as their table. The minimum, code 0x1f, is the 100 ms entry in all
        /// three tables.
        /// </summary>
        static GallalixRampRate()
        {
            _invalidRampRate = 0xff;
            _minimumRampRate = 0x1f;
            _maximumRampRate = 0x00;
        }

        /// <summary>
        /// Returns the same shared instance on every call; since == compares codes, any instance
        /// holding 0xff equals it.
        /// </summary>
        public static GallalixRampRate InvalidRampRate
        {
            get { return _invalidRampRate; }
        }

        public static GallalixRampRate MinimumRampRate
        {
            get { return _minimumRampRate; }
        }

        public static GallalixRampRate MaximumRampRate
        {
            get { return _maximumRampRate; }
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Binds to Ramprates; the two-argument constructors resolve names against another table.
        /// </summary>
        public GallalixRampRate(byte rampRate)
        {
            _rampRate = rampRate;
            _list = Ramprates;
        }

        /// <summary>
        /// Copies only the code, not the source's table, so a copy of an instance bound to
        /// BulbLincRampRates resolves names against Ramprates. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public GallalixRampRate(GallalixRampRate rampRate)
        {
            _rampRate = rampRate._rampRate;
            _list = Ramprates;
        }
        public GallalixRampRate(byte rampRate, RampRateInfo[] ramprates)
        {
            _rampRate = rampRate;
            _list = ramprates;
        }

        /// <summary>
        /// Like the copy constructor but with an explicit table, which may differ from the
        /// source's.
        /// </summary>
        public GallalixRampRate(GallalixRampRate rampRate, RampRateInfo[] ramprates)
        {
            _rampRate = rampRate._rampRate;
            _list = ramprates;
        }


        #endregion

        #region Public Methods

        public override string ToString()
        {
            return StringRampRate();
        }

        /// <summary>
        /// Consistent with ==, which also looks only at the code, so instances bound to different
        /// tables hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _rampRate.GetHashCode();
        }

        /// <summary>
        /// The as cast yields null for null and for objects of other types, and both give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            GallalixRampRate other = obj as GallalixRampRate;
            if (other == null)
            {
                return false;
            }
            return this == other;
        }

        public bool Equals(GallalixRampRate rr)
        {
            return this == rr;
        }

        /// <summary>
        /// Formats the code with Converter.StringFromByte rather than with a table name; ToString
        /// and the implicit string conversion both return this.
        /// </summary>
        public string StringRampRate()
        {
            return Converter.StringFromByte(_rampRate);
        }

        #endregion

        #region Public Properties

        public string AbsoluteName
        {
            get
            {
                // Looks up by Value, since in RampRatesVi2 an entry's position is not its code.
                foreach (RampRateInfo rri in _list)
                {
                    // The _rampRate > 0 test sends code 0x00 to "Invalid Ramp Rate" here even in
                    // tables that list it, while FriendlyName for the same code returns "2
                    // Seconds" from Ramprates. The first matching entry wins.
                    if ((rri.Value == _rampRate) && (_rampRate > 0))
                    {
                        return rri.AbsoluteName;
                    }
                }
                return "Invalid Ramp Rate";
            }
        }

        public string FriendlyName
        {
            get
            {
                // Codes the table lacks, such as InvalidRampRate, give "Invalid Ramp Rate".
                foreach (RampRateInfo rri in _list)
                {
                    if (rri.Value == _rampRate)
                    {
                        return rri.FriendlyName;
                    }
                }
                return "Invalid Ramp Rate";
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Text is turned into a code by Converter.TryByteFromHex. When that fails, an
        /// ArgumentException naming "Ramprate" is thrown, so the result is never null; the new
        /// instance is bound to Ramprates.
        /// </summary>
        public static GallalixRampRate FromString(string rr)
        {
            GallalixRampRate result = null;
            byte byteResult = 0x00;
            bool tryResult = false;

            tryResult = Converter.TryByteFromHex(rr, out byteResult);
            if (tryResult == false)
            {
                string msg = string.Format("Provided ramp rate is not in the right format.");
                throw new System.ArgumentException(msg, "Ramprate");
            }
            result = new GallalixRampRate(byteResult);

            return result;
        }
        #endregion

        #region Operators

        /// <summary>
        /// Casting to object in the null checks keeps them from calling this operator again. The
        /// table each side is bound to plays no part.
        /// </summary>
        public static bool operator ==(GallalixRampRate lhs, GallalixRampRate rhs)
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

            return (lhs._rampRate == rhs._rampRate);
        }

        public static bool operator !=(GallalixRampRate lhs, GallalixRampRate rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Dereferences the argument, so converting a null instance throws NullReferenceException.
        /// </summary>
        public static implicit operator byte(GallalixRampRate rampRate)
        {
            return rampRate._rampRate;
        }
        public static implicit operator string(GallalixRampRate rampRate)
        {
            return rampRate.StringRampRate();
        }

        /// <summary>
        /// Every code converted this way is bound to Ramprates, so names read from the result come
        /// from that table, whichever table the code came from.
        /// </summary>
        public static implicit operator GallalixRampRate(byte rr)
        {
            return new GallalixRampRate(rr);
        }

        /// <summary>
        /// Goes through FromString, so assigning unconvertible text throws ArgumentException rather
        /// than producing null.
        /// </summary>
        public static implicit operator GallalixRampRate(string rr)
        {
            return FromString(rr);
        }

        public static GallalixRampRate[] GetUserFriendlyValues()
        {
            return GetUserFriendlyValues(Ramprates);
        }

        /// <summary>
        /// Keeps the entries with ShowUser set, each bound to the given table, and returns them in
        /// reverse table order. For Ramprates that runs from 0x1f (100 ms) first to 0x01 (480000
        /// ms) last. RampRatesVi2 is stored shortest first, so its result runs from 0x01 to 0x1f.
        /// An empty table gives an empty array.
        /// </summary>
        public static GallalixRampRate[] GetUserFriendlyValues(RampRateInfo[] ramprates)
        {
            List<GallalixRampRate> rrList = new List<GallalixRampRate>();

            foreach (RampRateInfo rri in ramprates)
            {
                if (rri.ShowUser)
                {
                    rrList.Add(new GallalixRampRate(rri.Value,ramprates));
                }
            }

            rrList.Reverse();
            return rrList.ToArray();
        }

        /// <summary>
        /// Always searches Ramprates, whatever table an instance uses, and returns null for an
        /// unlisted code, where the FriendlyName property returns "Invalid Ramp Rate".
        /// </summary>
        public static string GetFriendlyName(byte value)
        {

            foreach (RampRateInfo rri in Ramprates)
            {
                if (rri.Value == value)
                {
                    return rri.FriendlyName;
                }
            }
            return null;
        }
        #endregion
    }
}
