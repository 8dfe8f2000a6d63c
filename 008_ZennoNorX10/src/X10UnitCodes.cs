/*
 * Models X10 unit codes as a closed set of shared instances, each pairing a byte code with an
 * Insteon code, a display name and a validity flag. The static constructor builds AllUnitCodes
 * (All, units 1 to 16, None), points the named fields at its entries and fills LookUpTable as the
 * inverse of the byte code for 0 to 15. FromByte, FromInsteonCode and FromString, plus the
 * implicit conversions from byte and string, resolve inputs to those instances. The == operator,
 * hashing and ordering go by the byte code alone.
 */
using System;
using System.ComponentModel;

namespace ZennoNor.X10
{
    public class X10UnitCodes : IComparable<X10UnitCodes>, IEquatable<X10UnitCodes>, IComparable
    {
        /// <summary>
        /// Built by a field initializer, so it exists before the static constructor body runs. It
        /// shares code 32 with None but has IsValid false, and it is not in AllUnitCodes, so of the
        /// lookups only FromString returns it; since == compares codes, InvalidUnitCode == None is
        /// true.
        /// </summary>
        public static X10UnitCodes InvalidUnitCode = new X10UnitCodes(32, 32, "None", false);

        /// <summary>
        /// Each stays null until the static constructor assigns it to its entry in AllUnitCodes.
        /// </summary>
        public static X10UnitCodes AllUnits,
                                    One,
                                    Two,
                                    Three,
                                    Four,
                                    Five,
                                    Six,
                                    Seven,
                                    Eight,
                                    Nine,
                                    Ten,
                                    Eleven,
                                    Twelve,
                                    Thirteen,
                                    Fourteen,
                                    Fifteen,
                                    Sixteen,
                                    None;


        private byte _code = 6;
        private byte _insteonCode = 12;
        private string _name = String.Empty;
        private bool _isValid = true;

        /// <summary>
        /// Private, so the instances made inside this class are the only ones, and the fields set
        /// here have no other writer afterwards.
        /// </summary>
        private X10UnitCodes(byte code, byte insteonCode, string name, bool isValid)
        {
            _code = code;
            _insteonCode = insteonCode;
            _name = name;
            _isValid = isValid;
        }

        /// <summary>
        /// Accepts 1 to 16, so it yields the unit whose display name equals the index; for example,
        /// [3] gives Three, whose byte code is 2. Index 0 (All), 17 (None) and anything outside
        /// that range return null rather than throwing.
        /// </summary>
        public X10UnitCodes this[int index]
        {
            get
            {
                const int LOWER_BOUNDARY_UNIT_CODE = 1;
                const int UPPER_BOUNDARY_UNIT_CODE = 16;

                if ((index >= LOWER_BOUNDARY_UNIT_CODE) && (index <= UPPER_BOUNDARY_UNIT_CODE))
                {
                    return AllUnitCodes[index];
                }
                return null;
            }
        }

        public override string ToString()
        {
            return _name;
        }

        public override bool Equals(object obj)
        {
            X10UnitCodes type = obj as X10UnitCodes;
            if ((object)type == null)
            {
                return false;
            }
            // base.Equals is object's reference comparison, so this returns true only for the very
            // same instance; distinct objects with equal codes, such as InvalidUnitCode and None,
            // are unequal here although == calls them equal.
            return base.Equals(obj) && this == type;
        }

        public override int GetHashCode()
        {
            // Hashes the same byte code that == compares, so instances that == calls equal share a
            // hash.
            return _code.GetHashCode();
        }

        #region IEquatable<X10UnitCodes> Members

        /// <summary>
        /// Delegates to the == operator, so a null argument yields false and equal byte codes yield
        /// true.
        /// </summary>
        public bool Equals(X10UnitCodes uc)
        {
            return this == uc;
        }

        #endregion

        #region Properties
        public string DisplayName
        {
            get { return _name; }
        }

        public bool IsValid
        {
            get { return _isValid; }
        }

        public byte InsteonCode
        {
            get { return _insteonCode; }
        }
        #endregion

        public static X10UnitCodes[] AllUnitCodes;
        private static X10UnitCodes[] LookUpTable;

        #region Static Constructor

        static X10UnitCodes()
        {
            // Order matters: index n holds unit n for 1 to 16, which the indexer relies on, with
            // All at 0 and None at 17. For units 1 to 16 the Insteon code is twice the byte code;
            // for example, unit 4 has code 10 and Insteon code 20.
            AllUnitCodes = new X10UnitCodes[]
                               {
                                   new X10UnitCodes(255, 31, "All", true),
                                   new X10UnitCodes(6, 12, "1", true),
                                   new X10UnitCodes(14, 28, "2", true),
                                   new X10UnitCodes(2, 4, "3", true),
                                   new X10UnitCodes(10, 20, "4", true),
                                   new X10UnitCodes(1, 2, "5", true),
                                   new X10UnitCodes(9, 18, "6", true),
                                   new X10UnitCodes(5, 10, "7", true),
                                   new X10UnitCodes(13, 26, "8", true),
                                   new X10UnitCodes(7, 14, "9", true),
                                   new X10UnitCodes(15, 30, "10", true),
                                   new X10UnitCodes(3, 6, "11", true),
                                   new X10UnitCodes(11, 22, "12", true),
                                   new X10UnitCodes(0, 0, "13", true),
                                   new X10UnitCodes(8, 16, "14", true),
                                   new X10UnitCodes(4, 8, "15", true),
                                   new X10UnitCodes(12, 24, "16", true),
                                   new X10UnitCodes(32, 32, "None", true)
                               };

            AllUnits = AllUnitCodes[0];
            One = AllUnitCodes[1];
            Two = AllUnitCodes[2];
            Three = AllUnitCodes[3];
            Four = AllUnitCodes[4];
            Five = AllUnitCodes[5];
            Six = AllUnitCodes[6];
            Seven = AllUnitCodes[7];
            Eight = AllUnitCodes[8];
            Nine = AllUnitCodes[9];
            Ten = AllUnitCodes[10];
            Eleven = AllUnitCodes[11];
            Twelve = AllUnitCodes[12];
            Thirteen = AllUnitCodes[13];
            Fourteen = AllUnitCodes[14];
            Fifteen = AllUnitCodes[15];
            Sixteen = AllUnitCodes[16];
            None = AllUnitCodes[17];

            // Slot k holds the entry whose byte code is k; for example, slot 6 is AllUnitCodes[1]
            // (unit 1, code 6). This lets FromByte resolve a code by indexing instead of
            // searching.
            LookUpTable = new X10UnitCodes[]
                              {
                                  AllUnitCodes[13],
                                  AllUnitCodes[5],
                                  AllUnitCodes[3],
                                  AllUnitCodes[11],
                                  AllUnitCodes[15],
                                  AllUnitCodes[7],
                                  AllUnitCodes[1],
                                  AllUnitCodes[9],
                                  AllUnitCodes[14],
                                  AllUnitCodes[6],
                                  AllUnitCodes[4],
                                  AllUnitCodes[12],
                                  AllUnitCodes[16],
                                  AllUnitCodes[8],
                                  AllUnitCodes[2],
                                  AllUnitCodes[10]
                              };
        }
        #endregion

        #region GetX10UnitCodeFromInsteonUnitCode
        public static X10UnitCodes FromInsteonCode(byte insteonCode)
        {
            // Linear scan returning the first match: 20 gives Four, 31 gives AllUnits and 32
            // matches the None entry.
            foreach ( X10UnitCodes x10UnitCode in AllUnitCodes )
            {
                if ( x10UnitCode._insteonCode == insteonCode )
                    return x10UnitCode;
            }

            // Unknown Insteon codes fall back to None, not InvalidUnitCode.
            return None;
        }

        #endregion

        #region FromByte
        public static X10UnitCodes FromByte(byte uc)
        {
            // Only codes 0 to 15 are in the table. Codes of 16 and up, including 32 and 255
            // (AllUnits' own code), yield None, so converting AllUnits to byte and back gives
            // None.
            if (uc >= 0 && uc < LookUpTable.Length)
                return LookUpTable[uc];

            return X10UnitCodes.None;
        }
        #endregion

        /// <summary>
        /// Matches DisplayName exactly and case-sensitively, so the accepted inputs are "All", "1"
        /// to "16" and "None". A null or unmatched string gets InvalidUnitCode, while "None" itself
        /// gets None.
        /// </summary>
        public static X10UnitCodes FromString(string suc)
        {
            foreach (X10UnitCodes uc in AllUnitCodes)
            {
                if (suc == uc.DisplayName)
                    return uc;
            }

            return InvalidUnitCode;
        }

        #region Operators
        /// <summary>
        /// Yields the byte code, for example 6 for One; a null reference throws
        /// NullReferenceException because _code is read directly.
        /// </summary>
        public static implicit operator byte(X10UnitCodes uc)
        {
            return uc._code;
        }

        public static implicit operator string (X10UnitCodes uc)
        {
            return uc.ToString();
        }

        /// <summary>
        /// Goes through FromByte, so any byte outside 0 to 15 becomes None.
        /// </summary>
        public static implicit operator X10UnitCodes(byte b)
        {
            return X10UnitCodes.FromByte(b);
        }

        /// <summary>
        /// Goes through FromString, so an unknown string becomes InvalidUnitCode.
        /// </summary>
        public static implicit operator X10UnitCodes(string s)
        {
            return X10UnitCodes.FromString(s);
        }

        public static bool operator ==(X10UnitCodes lhs, X10UnitCodes rhs)
        {
            // The same reference, including two nulls, counts as equal.
            if (object.ReferenceEquals(lhs, rhs))
                return true;

            // Casting to object makes these null tests reference checks instead of recursive calls
            // to this operator.
            if ((object)lhs == null || (object)rhs == null)
                return false;

            // Otherwise only the byte code decides; display name, Insteon code and IsValid are
            // ignored.
            return (lhs._code == rhs._code);
        }

        public static bool operator !=(X10UnitCodes lhs, X10UnitCodes rhs)
        {
            return !(lhs==rhs);
        }

        #region IComparable<X10UnitCodes> Members

        /// <summary>
        /// Orders by byte code, not unit number, so One (code 6) sorts after Three (code 2). A null
        /// other throws when its _code is read.
        /// </summary>
        int IComparable<X10UnitCodes>.CompareTo(X10UnitCodes other)
        {
            return this._code.CompareTo(other._code);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// A null argument or one that is not an X10UnitCodes makes this instance compare greater;
        /// otherwise the call defers to the typed comparison above.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            X10UnitCodes other = obj as X10UnitCodes;
            // Uses the overloaded ==, which returns true here for a null other through its
            // reference test.
            if (other == null)
                return 1;
            else
                return ((IComparable<X10UnitCodes>)this).CompareTo(other);
        }

        #endregion

        #region IEquatable<X10UnitCodes> Members

        /// <summary>
        /// Explicit implementation, so calls made through IEquatable&lt;X10UnitCodes&gt;, such as
        /// from EqualityComparer&lt;X10UnitCodes&gt;.Default, land here rather than in the public
        /// Equals. It compares byte codes, and a null other throws NullReferenceException.
        /// </summary>
        bool IEquatable<X10UnitCodes>.Equals(X10UnitCodes other)
        {
            return _code.Equals(other._code);
        }

        #endregion
        #endregion
    }
}
