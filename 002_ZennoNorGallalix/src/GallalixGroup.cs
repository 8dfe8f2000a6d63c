/*
 * Wraps a link group number in one byte, in a sealed reference type that compares, hashes and
 * orders by that byte, and can be cloned into a new instance with the same value. Groups are built
 * from bytes, from hex strings through Converter, and from ints by an implicit operator that
 * truncates to a byte. The static constructor sets InvalidGroup to 0 and AllDevicesGroup to 255.
 * Undefined returns the same instance as InvalidGroup, and Validate tests by value against it, so
 * any group holding 0 is invalid.
 */
using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// A group is a linking tool.  
    /// </summary>
    public sealed class GallalixGroup : IComparable<GallalixGroup>, IEquatable<GallalixGroup>, ICloneable
    {
        /// <summary>
        /// The group number; its whole range of 0 to 255 can be stored, and only 0 is treated as
        /// invalid.
        /// </summary>
        private byte _group;

        /// <summary>
        /// Constructs a Group from a byte.
        /// </summary>
        /// <param name="group">The group as a byte.</param>
        public GallalixGroup(byte group)
        {
            _group = group;
        }
        /// <summary>
        ///  Initializes a new instance of the <see cref="GallalixGroup"/> class.
        /// </summary>
        /// <param name="group">The group to copy.</param>
        public GallalixGroup(GallalixGroup group)
        {
            // Copies the byte from another group; Clone uses this to make an independent instance.
            _group = group._group;
        }


        /// <summary>
        /// The group as a string.
        /// </summary>
        public string Group
        {
            get
            {
                return StringGroup();
            }
        }
        /// <summary>
        /// The group as a byte.
        /// </summary>
        public byte GroupByte
        {
            get
            {
                return _group;
            }
        }
        /// <summary>
        /// Converts a group to a string format.
        /// </summary>
        /// <returns>The Group formatted as a hex number.</returns>
        public string StringGroup()
        {
            // Shared by ToString, the Group property and the implicit string conversion, so all
            // three return the same hex text.
            return Converter.StringFromByte(_group);

        }

        public bool IsValid
        {
            get
            {
                return Validate();
            }
        }
        public bool Validate()
        {
            // Value comparison, so GallalixGroup0 and Undefined also fail validation, since both
            // hold 0.
            if (this == InvalidGroup)
            {
                return false;
            }
            return true;
        }
        public override string ToString()
        {
            return StringGroup();
        }
        public override bool Equals(object obj)
        {
            GallalixGroup other;
            other = (obj as GallalixGroup);

            if ((object)other == null)
            {
                return false;
            }
            // Falls to operator ==, which compares the group bytes.
            return (this == other);
        }
        public bool Equals(GallalixGroup p)
        {
            return (this == p);
        }
        public override int GetHashCode()
        {
            // Hashes the byte, matching the value equality used by == and Equals.
            return _group.GetHashCode();
        }
        public GallalixGroup Clone()
        {
            // Returns a new instance with the same byte, so the copy is equal to the original but
            // not the same reference.
            return new GallalixGroup(this);
        }

        #region Private members
        #region Implementation of IComparable<GallalixGroup>
        int IComparable<GallalixGroup>.CompareTo(GallalixGroup other)
        {
            // Sorts by byte value, so group 1 comes before GallalixMaxGroup (240). A null other
            // throws.
            return this._group.CompareTo(other._group);
        }

        #endregion

        #region Implementation of IEquatable<GallalixGroup>

        bool IEquatable<GallalixGroup>.Equals(GallalixGroup other)
        {
            // Reached through IEquatable, as generic collections call it. The other argument is
            // read directly, so null throws, unlike the public Equals.
            return this._group == other._group;
        }

        #endregion
        #endregion // Private members

        #region ICloneable cast
        object ICloneable.Clone()
        {
            // Boxes the typed Clone result so the non-generic interface gets the same copy.
            return Clone();
        }
        #endregion

        static GallalixGroup()
        {
            _invalidGroup = new GallalixGroup((byte)0);
            // Holds 255, the same value as GallalixGroupBroadcast but a separate instance, so the
            // two are equal under == but not by reference.
            _allDevicesGroup = new GallalixGroup((byte)255);
        }

        public static GallalixGroup InvalidGroup
        {
            get
            {
                return _invalidGroup;
            }

        }
        public static GallalixGroup AllDevicesGroup
        {
            get
            {
                return _allDevicesGroup;
            }
        }
        /// <summary>
        /// Converts a string to an GallalixGroup.  Currently supports just hex strings - 
        /// either #, #0 or 0X.
        /// </summary>
        /// <param name="group">The group to convert.</param>
        /// <returns>An Xsteon Group</returns>
        public static GallalixGroup FromString(string group)
        {
            GallalixGroup result = null;
            byte _groupByte=0;
            bool _success=false;
            // Only hex text is accepted; anything Converter.TryByteFromHex rejects throws
            // ArgumentException for parameter "Group".
            _success = Converter.TryByteFromHex(group,out _groupByte);
            if (!_success)
            {
                string message;
                message = string.Format("Provided group is not in the right format.");
                throw new ArgumentException(message , "Group");
            }
            result = new GallalixGroup(_groupByte);
            return result;
        }
        public static GallalixGroup FromByte(byte group)
        {
            GallalixGroup result = null;
            result = new GallalixGroup(group);
            return result;
        }


        public static GallalixGroup Undefined
        {
            // The same object as InvalidGroup, so the two are equal even by reference.
            get { return _invalidGroup; }
        }
        // The link groups shown to the user run from 1 to GallalixMaxGroup; 0 is the gateway's
        // own group and 255 the broadcast to all devices.
        public static readonly GallalixGroup GallalixGroup0 = new GallalixGroup((byte)0);
        public static readonly GallalixGroup GallalixGroup1 = new GallalixGroup((byte)1);
        public static readonly GallalixGroup GallalixMaxGroup = new GallalixGroup((byte)240);
        public static readonly GallalixGroup GallalixGroupBroadcast = new GallalixGroup((byte)255);

        private static GallalixGroup _invalidGroup;
        private static GallalixGroup _allDevicesGroup;
        public static bool operator ==( GallalixGroup lhs, GallalixGroup rhs)
        {
            // Matching references, including two nulls, are equal before any field is read.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            // One null and one non-null are unequal, which keeps the field reads below from
            // hitting null.
            if (((object)lhs == null) || ((object)rhs == null))
            {

                return false;
            }

            return ((lhs._group == rhs._group));
        }
        public static bool operator !=(GallalixGroup lhs, GallalixGroup rhs)
        {
            return (!(lhs == rhs));
        }
        public static implicit operator string(GallalixGroup group)
        {
            // A null group throws here, because StringGroup is called on it.
            return group.StringGroup();
        }
        public static implicit operator byte(GallalixGroup group)
        {
            return group.GroupByte;
        }
        public static implicit operator GallalixGroup(string group)
        {
            return GallalixGroup.FromString(group);
        }
        public static implicit operator GallalixGroup(int group)
        {
            // The cast keeps only the low 8 bits: 300 becomes 44 and 256 becomes 0, which is the
            // invalid group.
            return new GallalixGroup((byte)group);
        }
    }
}
