using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Gallalix Database Record control flags.
    /// </summary>
    public class GallalixDatabaseRecordControl : IEquatable<GallalixDatabaseRecordControl>, ICloneable
    {
        /// <summary>
        /// Bit layout of the control byte. Every bit has a name, so any byte value maps to a
        /// combination of named flags.
        /// </summary>
        [Flags]
        protected enum FlagFields : byte
        {
            None          = 0x00,
            InUse         = 0x80,
            Controller    = 0x40,
            Bit5          = 0x20,
            Bit4          = 0x10,
            Bit3          = 0x08,
            Bit2          = 0x04,
            HighWaterMark = 0x02,
            Bit0          = 0x01
        }

        protected FlagFields _flags;

        protected GallalixDatabaseRecordControl()
        {
        }

        /// <summary>
        /// Create a new instance from a control byte.
        /// </summary>
        /// <param name="flags">control byte</param>
        public GallalixDatabaseRecordControl( byte flags )
        {
            _flags = (FlagFields)flags;
        }

        /// <summary>
        /// Create a new instance from an existing instance.
        /// </summary>
        /// <param name="recordControl">instance to copy settings from.</param>
        public GallalixDatabaseRecordControl( GallalixDatabaseRecordControl recordControl )
        {
            _flags = recordControl._flags;
        }

        /// <summary>
        /// Create a new instance with flags set according to is it is a controller or not.
        /// </summary>
        /// <param name="controller">is the link a controller</param>
        public GallalixDatabaseRecordControl( bool controller )
        {
            // A new record is in use and below the high water mark: 0x82, or 0xC2 for a
            // controller.
            _flags = FlagFields.InUse | FlagFields.HighWaterMark;
            if ( controller )
                _flags |= FlagFields.Controller;
        }

        // Private constructor is used by the static instance and by CloneAsDeleted.
        private GallalixDatabaseRecordControl( FlagFields flags )
        {
            _flags = flags;
        }

        /// <summary>
        /// The binary flags rendered as a string.
        /// </summary>
        public string RecordControl { get { return StringFlags(); } }

        /// <summary>
        /// The control flags as a byte.
        /// </summary>
        public byte ControlByte { get { return (byte)_flags; } }

        public string StringFlags()
        {
            // Flags formatting joins the names of the set bits with commas, and a zero byte
            // renders as "None".
            var s = _flags.ToString();
            return s;
        }

        /// <summary>
        /// False if the control equals the static invalid instance, true otherwise.
        /// </summary>
        public bool IsValid { get { return Validate(); } }
        public bool Validate()
        {
            // Uses ==, which only looks at the 0xC2 bits. Any control with InUse, Controller and
            // HighWaterMark all clear counts as invalid, whatever its other bits, e.g. 0x3D.
            if (this == InvalidDatabaseRecordControl)
                return false;
            return true;
        }

        /// <summary>
        /// true if the in use bit is set, false otherwise.
        /// </summary>
        public bool InUse { get { return ( _flags & FlagFields.InUse ) == FlagFields.InUse; } }
        
        /// <summary>
        /// true if the controller bit is set, false otherwise.
        /// </summary>
        public bool Controller { get { return ( _flags & FlagFields.Controller ) == FlagFields.Controller; } }
        
        /// <summary>
        /// true if the high water market = false.  indicates this was the last record in the database.
        /// </summary>
        public bool NeverUsed { get { return !( ( _flags & FlagFields.HighWaterMark ) == FlagFields.HighWaterMark ); } }

        /// <summary>
        /// Unknown bit in control flag set to high.
        /// </summary>
        public virtual bool Bit5 { get { return ( _flags & FlagFields.Bit5 ) == FlagFields.Bit5; } }

        /// <summary>
        /// Unknown bit in control flag set to high.
        /// </summary>
        public virtual bool Bit4 { get { return ( _flags & FlagFields.Bit4 ) == FlagFields.Bit4; } }

        /// <summary>
        /// Unknown bit in control flag set to high.
        /// </summary>
        public virtual bool Bit3 { get { return ( _flags & FlagFields.Bit3 ) == FlagFields.Bit3; } }

        /// <summary>
        /// Unknown bit in control flag set to high.
        /// </summary>
        public virtual bool Bit2 { get { return ( _flags & FlagFields.Bit2 ) == FlagFields.Bit2; } }

        /// <summary>
        /// Unknown bit in control flag set to high.
        /// </summary>
        public virtual bool Bit0 { get { return ( _flags & FlagFields.Bit0 ) == FlagFields.Bit0; } }

        public override string ToString()
        {
            return StringFlags();
        }


        public override bool Equals( object obj )
        {
            var rc = obj as GallalixDatabaseRecordControl;

            if ( ReferenceEquals( rc, null ) )
                return false;
            return this == rc;
        }

        /// <summary>
        /// Compares the controls using the equality operator.
        /// </summary>
        /// <param name="rc">control to perform comparison with</param>
        /// <returns>true if equal, false otherwise</returns>
        public bool Equals( GallalixDatabaseRecordControl rc )
        {
            return this == rc;
        }

        public override int GetHashCode()
        {
            return ( (int)_flags & 0xC2 );
        }

        public GallalixDatabaseRecordControl Clone()
        {
            return new GallalixDatabaseRecordControl( this );
        }

        public GallalixDatabaseRecordControl CloneAsDeleted()
        {
            // Clears only InUse and keeps Controller and HighWaterMark. For example, 0xC2 becomes
            // 0x42, which still does not read as NeverUsed.
            var newFlags = _flags & (FlagFields)~FlagFields.InUse;
            return new GallalixDatabaseRecordControl( newFlags );
        }

        bool IEquatable<GallalixDatabaseRecordControl>.Equals( GallalixDatabaseRecordControl other )
        {
            return _flags == other._flags;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public static bool operator ==( GallalixDatabaseRecordControl lhs, GallalixDatabaseRecordControl rhs )
        {
            // Two null references also land here and compare equal.
            if ( ReferenceEquals( lhs, rhs ) )
                return true;

            // If either rhs or lhs is null but not both, return false
            if ( ReferenceEquals( lhs, null ) || ReferenceEquals( rhs, null ) )
                return false;  // Only one is null
            
            // 0xC2 is InUse | Controller | HighWaterMark. Bits 5, 4, 3, 2 and 0 are ignored, so
            // 0xE3 == 0xC2 holds.
            int lhsFlags = (int)lhs._flags & 0xC2;
            int rhsFlags = (int)rhs._flags & 0xC2;

            return lhsFlags == rhsFlags;
        }

        public static bool operator !=( GallalixDatabaseRecordControl lhs, GallalixDatabaseRecordControl rhs )
        {
            return !( lhs == rhs );
        }

        private static GallalixDatabaseRecordControl _invalidDatabaseRecordControl;

        static GallalixDatabaseRecordControl()
        {
            // Created in the static constructor, so the instance exists before Validate first
            // compares against it.
            _invalidDatabaseRecordControl = new GallalixDatabaseRecordControl( FlagFields.None );
        }
        /// <summary>
        /// Static instance that is an invalid.
        /// </summary>
        public static GallalixDatabaseRecordControl InvalidDatabaseRecordControl
        {
            get { return _invalidDatabaseRecordControl; }
        }
    }
}
