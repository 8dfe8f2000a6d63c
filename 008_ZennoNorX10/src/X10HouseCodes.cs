/*
 * Models the sixteen X10 house letters A to P, plus Invalid and None entries, as shared instances
 * created once in AllHouseCodes and named by the static constructor. The letters' mapped codes are
 * not in alphabetical order, so a second table ordered by code turns a code back into its letter.
 * FromByte, FromString, the indexers and the implicit conversions translate between instances,
 * codes and names. Equality, hashing and ordering compare only the mapped code, and converting to
 * byte moves the code into the high four bits.
 */
using System;

namespace ZennoNor.X10
{
    public class X10HouseCodes : IComparable<X10HouseCodes>, IEquatable<X10HouseCodes>, IComparable
    {
        /// <summary>
        /// The 0x6 default is always overwritten by the private constructor, the only constructor.
        /// </summary>
        private byte _code = 0x6;
        private string _name = string.Empty;
        private bool _isValid = true;

        /// <summary>
        /// This is a separate instance from Invalid, which is AllHouseCodes[0], but both have code
        /// 0xFF, so == treats them as equal. FromString returns this one when no name matches.
        /// </summary>
        public static X10HouseCodes InvalidHouseCode = new X10HouseCodes(0xFF, "Invalid House Code", false);

        /// <summary>
        /// These null initializers run before the static constructor, which then assigns the real
        /// instances.
        /// </summary>
        public static X10HouseCodes A = null;
        public static X10HouseCodes B = null;
        public static X10HouseCodes C = null;
        public static X10HouseCodes D = null;
        public static X10HouseCodes E = null;
        public static X10HouseCodes F = null;
        public static X10HouseCodes G = null;
        public static X10HouseCodes H = null;
        public static X10HouseCodes I = null;
        public static X10HouseCodes J = null;
        public static X10HouseCodes K = null;
        public static X10HouseCodes L = null;
        public static X10HouseCodes M = null;
        public static X10HouseCodes N = null;
        public static X10HouseCodes O = null;
        public static X10HouseCodes P = null;
        public static X10HouseCodes None = null;
        public static X10HouseCodes Invalid = null;

        /// <summary>
        /// This field initializer runs before the static constructor, which reads from the array.
        /// Index 0 is Invalid, 1 to 16 are A to P, and 17 is None. None's code 0x20 lies outside
        /// the 0 to 15 range of the letters.
        /// </summary>
        public static X10HouseCodes[] AllHouseCodes = new X10HouseCodes[]
            {
                new X10HouseCodes(0xFF, "Invalid", false),
                new X10HouseCodes(0x6, "A", true),
                new X10HouseCodes(0xE, "B", true),
                new X10HouseCodes(0x2, "C", true),
                new X10HouseCodes(0xA, "D", true),
                new X10HouseCodes(0x1, "E", true),
                new X10HouseCodes(0x9, "F", true),
                new X10HouseCodes(0x5, "G", true),
                new X10HouseCodes(0xD, "H", true),
                new X10HouseCodes(0x7, "I", true),
                new X10HouseCodes(0xF, "J", true),
                new X10HouseCodes(0x3, "K", true),
                new X10HouseCodes(0xB, "L", true),
                new X10HouseCodes(0x0, "M", true),
                new X10HouseCodes(0x8, "N", true),
                new X10HouseCodes(0x4, "O", true),
                new X10HouseCodes(0xC, "P", true),
                new X10HouseCodes(0x20, "None", true)
            };

        /// <summary>
        /// Ordered by mapped code, so entry n holds the letter whose code is n. FromByte depends on
        /// this order.
        /// </summary>
        private static X10HouseCodes[] LookUpTable = null;

        static X10HouseCodes()
        {
            X10HouseCodes.Invalid = X10HouseCodes.AllHouseCodes[0];
            X10HouseCodes.A = X10HouseCodes.AllHouseCodes[1];
            X10HouseCodes.B = X10HouseCodes.AllHouseCodes[2];
            X10HouseCodes.C = X10HouseCodes.AllHouseCodes[3];
            X10HouseCodes.D = X10HouseCodes.AllHouseCodes[4];
            X10HouseCodes.E = X10HouseCodes.AllHouseCodes[5];
            X10HouseCodes.F = X10HouseCodes.AllHouseCodes[6];
            X10HouseCodes.G = X10HouseCodes.AllHouseCodes[7];
            X10HouseCodes.H = X10HouseCodes.AllHouseCodes[8];
            X10HouseCodes.I = X10HouseCodes.AllHouseCodes[9];
            X10HouseCodes.J = X10HouseCodes.AllHouseCodes[10];
            X10HouseCodes.K = X10HouseCodes.AllHouseCodes[11];
            X10HouseCodes.L = X10HouseCodes.AllHouseCodes[12];
            X10HouseCodes.M = X10HouseCodes.AllHouseCodes[13];
            X10HouseCodes.N = X10HouseCodes.AllHouseCodes[14];
            X10HouseCodes.O = X10HouseCodes.AllHouseCodes[15];
            X10HouseCodes.P = X10HouseCodes.AllHouseCodes[16];
            X10HouseCodes.None = X10HouseCodes.AllHouseCodes[17];

            // Each index here is a position in AllHouseCodes, chosen so that entry n has code n.
            // Entry 0 is AllHouseCodes[0xD], which is M with code 0x0. Entry 6 is
            // AllHouseCodes[1], which is A with code 0x6.
            X10HouseCodes.LookUpTable = new X10HouseCodes[]
            {
                X10HouseCodes.AllHouseCodes[0xD],
                X10HouseCodes.AllHouseCodes[0x5],
                X10HouseCodes.AllHouseCodes[0x3],
                X10HouseCodes.AllHouseCodes[0xB],
                X10HouseCodes.AllHouseCodes[0xF],
                X10HouseCodes.AllHouseCodes[0x7],
                X10HouseCodes.AllHouseCodes[0x1],
                X10HouseCodes.AllHouseCodes[0x9],
                X10HouseCodes.AllHouseCodes[0xE],
                X10HouseCodes.AllHouseCodes[0x6],
                X10HouseCodes.AllHouseCodes[0x4],
                X10HouseCodes.AllHouseCodes[0xC],
                X10HouseCodes.AllHouseCodes[0x10],
                X10HouseCodes.AllHouseCodes[0x8],
                X10HouseCodes.AllHouseCodes[0x2],
                X10HouseCodes.AllHouseCodes[0xA]
            };
        }

        #region Accessors

        public X10HouseCodes this[char c]
        {
            get
            {
                // After upper-casing, subtracting 'A' (0x41) gives 0 to 15 for 'A' to 'P'. Any
                // other character falls outside and returns null. The letters follow Invalid in
                // AllHouseCodes.
                c = Char.ToUpper(c);
                int code = (int)(c - 0x41);
                if (code >= 0 && code < X10HouseCodes.LookUpTable.Length)
                    return AllHouseCodes[code + 1];

                return null;
            }
        }

        /// <summary>
        /// Only the first character counts, so "b7" gives B. An empty string throws
        /// IndexOutOfRangeException and null throws NullReferenceException. Like the char indexer,
        /// this is an instance member, so it needs an existing instance to be called on.
        /// </summary>
        public X10HouseCodes this[string s]
        {
            get
            {
                s = s.ToUpper();
                int b = s[0] - 0x41;
                if (b >= 0 && b < X10HouseCodes.LookUpTable.Length)
                    return AllHouseCodes[b + 1];

                return null;
            }
        }

        public string DisplayName { get { return this._name; } }

        /// <summary>
        /// Exposes the unshifted code, such as 0x6 for A, unlike the byte conversion, which shifts
        /// it.
        /// </summary>
        public byte MappedCode { get { return this._code; } }

        public bool IsValid { get { return this._isValid; } }

        #endregion

        #region Constructors

        private X10HouseCodes(byte code, string name, bool isValid)
        {
            this._code = code;
            this._name = name;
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
            X10HouseCodes hc = obj as X10HouseCodes;
            if ((object)hc == null)
                return false;

            return base.Equals(obj) && this == hc;
        }

        /// <summary>
        /// Hashing the code matches the == operator, so codes that compare equal also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this._code.GetHashCode();
        }

        public bool Equals(X10HouseCodes hc)
        {
            return this == hc;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Takes the unshifted code, so 0x6 gives A and 0x20 gives None. The shifted value 0x60
        /// produced by A's byte conversion returns null. Byte is unsigned, so the hc &gt;= 0 test
        /// always holds.
        /// </summary>
        public static X10HouseCodes FromByte(byte hc)
        {
            if (hc >= 0 && hc < X10HouseCodes.LookUpTable.Length)
                return LookUpTable[hc];
            if (hc == 0x20)
                return None;
            return null;
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "a" does not match "A" and gives
        /// InvalidHouseCode. "Invalid" returns AllHouseCodes[0], and null also falls through to
        /// InvalidHouseCode.
        /// </summary>
        public static X10HouseCodes FromString(string shc)
        {
            foreach (X10HouseCodes hc in X10HouseCodes.AllHouseCodes)
            {
                if (shc == hc.DisplayName)
                    return hc;
            }
            return X10HouseCodes.InvalidHouseCode;
        }

        #endregion

        #region Operators

        /// <summary>
        /// The code moves into the high four bits, so A's 0x6 becomes 0x60. The cast keeps only the
        /// low eight bits: None's 0x20 becomes 0x200 and then 0x00, and Invalid's 0xFF becomes
        /// 0xFF0 and then 0xF0.
        /// </summary>
        public static implicit operator byte(X10HouseCodes hc)
        {
            return (byte)(hc._code << 4);
        }

        public static implicit operator string(X10HouseCodes hc)
        {
            return hc.ToString();
        }

        public static implicit operator X10HouseCodes(byte b)
        {
            return X10HouseCodes.FromByte(b);
        }

        public static implicit operator X10HouseCodes(string s)
        {
            return X10HouseCodes.FromString(s);
        }

        /// <summary>
        /// ReferenceEquals covers two nulls and the same instance. The object casts keep the null
        /// checks from calling this operator again and recursing.
        /// </summary>
        public static bool operator ==(X10HouseCodes lhs, X10HouseCodes rhs)
        {
            if (Object.ReferenceEquals(lhs, rhs))
                return true;

            if ((object)lhs == null || (object)rhs == null)
                return false;

            return lhs._code == rhs._code;
        }

        public static bool operator !=(X10HouseCodes lhs, X10HouseCodes rhs)
        {
            return !(lhs == rhs);
        }

        #endregion

        #region IComparable<X10HouseCodes> Members

        /// <summary>
        /// Orders by mapped code, not by letter, so M (0x0) sorts before E (0x1), and E before A
        /// (0x6). A null other throws NullReferenceException.
        /// </summary>
        int IComparable<X10HouseCodes>.CompareTo(X10HouseCodes other)
        {
            return this._code.CompareTo(other._code);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// A null, or an object that is not a house code, returns 1, so this instance counts as
        /// greater than it.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            X10HouseCodes hc = obj as X10HouseCodes;
            // This goes through the overloaded ==, whose ReferenceEquals check is true when hc is
            // null.
            if (hc == (X10HouseCodes)null)
                return 1;

            return ((IComparable<X10HouseCodes>)this).CompareTo(hc);
        }

        #endregion

        #region IEquatable<X10HouseCodes> Members

        /// <summary>
        /// Calls made through an IEquatable&lt;X10HouseCodes&gt; reference arrive here rather than
        /// at the public Equals overload. It compares codes only, and other must not be null.
        /// </summary>
        bool IEquatable<X10HouseCodes>.Equals(X10HouseCodes other)
        {
            return this._code.Equals(other._code);
        }

        #endregion
    }
}
