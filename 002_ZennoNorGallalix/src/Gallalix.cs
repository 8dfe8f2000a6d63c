using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// The unique identifier for an Gallalix device.  Each Gallalix device has a 3-byte 
    /// address that is a unique identifier for that device.  Once the address is set,
    /// it can not be changed.
    /// </summary>
    /// <remarks>This class is immutable.</remarks>
    public sealed class GallalixAddress : IComparable<GallalixAddress>, IEquatable<GallalixAddress>, ICloneable, IComparable
    {
        #region Constructors

        /// <summary>
        /// Constructor for the GallalixAddress. Sets the HiAddress, MidAddress, and LowAdress
        /// of the GallalixAddress. The high, mid, and low addresses of the Gallalix device can
        /// not be changed after this.
        /// </summary>
        /// <param name="addrHigh">HighAddress for the Gallalix device.</param>
        /// <param name="addrMid">MidAddress for the Gallalix device.</param>
        /// <param name="addrLow">LowAddress for the Gallalix device.</param>
        public GallalixAddress( byte addrHigh, byte addrMid, byte addrLow )
        {
            // Packs the three bytes into bits 23-0, for example 0x1A, 0x2B, 0x3C gives 0x1A2B3C.
            // The top byte stays zero, so the int is never negative and comparing ints orders by
            // high, then mid, then low byte.
            _address = (addrHigh <<16 ) | (addrMid <<8) | addrLow;
        }

        /// <summary>
        /// Constructor for the GallalixAddress.
        /// </summary>
        /// <param name="address">The address for the new GallalixAddress.</param>
        public GallalixAddress( GallalixAddress address )
        {
            // Copies the packed value; a null argument throws NullReferenceException.
            _address = address._address;
        }

        #endregion Constructors

        #region Instance Methods

        /// <summary>
        /// Return the three bytes of the address formatted into a string.
        /// </summary>
        /// <returns>Return the three bytes of the address formatted into a string</returns>
        public string StringAddress()
        {
            return StringAddress('.');
        }

        /// <summary>
        /// Return the three bytes of the address formatted into a string.
        /// </summary>
        /// <param name="seperator">The character to use between the hex address values. This is usually '.' but 
        /// may be omitted by passing in a value.
        /// </param>
        /// <returns>Return the three bytes of the address formatted into a string</returns>
        public string StringAddress( char seperator )
        {
            // Index 3 is the separator placed between three 2-digit uppercase hex fields. For
            // example, '.' gives "1A.2B.3C" and '-' gives "1A-2B-3C".
            string strAddress = string.Format( "{0:X2}{3}{1:X2}{3}{2:X2}", AddressHigh, AddressMid, AddressLow, seperator );
            return strAddress;
        }

        /// <summary>
        /// Returns the three bytes of address as a byte[3] array.
        /// </summary>
        /// <returns>A byte array containing the 3 bytes of the address.</returns>
        public byte[] GetAddressBytes()
        {
            // A new array on every call, so callers may change it without affecting the address.
            byte[] bytes = new byte[] { AddressHigh, AddressMid, AddressLow };
            return bytes;
        }

        /// <summary>
        /// Returns the 3 bytes of address as an int32.
        /// </summary>
        /// <returns>A int containing the 3 bytes of the address.</returns>
        public int GetAddressAsInt32()
        {
            return _address;
        }

        /// <summary>
        /// Checks that this address has valid address bytes other than 0.0.0.
        /// </summary>
        public bool IsValid
        {
            get 
            { 
                return Validate();
            }
        }

        public bool Validate()
        {
            // Compares the packed value, so any 00.00.00 instance is invalid, while AllAddresses
            // (00.00.01) counts as valid.
            if (this == InvalidAddress)
                return false;
            
            return true;
        }


        #region Properties
        /// <summary>
        /// Gets the GallalixAddress formatted as a string. Default From byte to string conversion.
        /// </summary>
        public string Address
        {
            get { return StringAddress(); }
        }

        /// <summary>
        /// The high address for the GallalixAddress.
        /// </summary>
        public byte AddressHigh
        {
            get 
            { 
                // The cast keeps the low 8 bits; for example, 0x1A2B3C >> 16 = 0x1A.
                int highAddr = _address >> 16;
                return (byte) highAddr;
            }
        }

        /// <summary>
        /// The middle address for the GallalixAddress.
        /// </summary>
        public byte AddressMid
        {
            get
            {
                // 0x1A2B3C >> 8 = 0x1A2B, and the cast keeps 0x2B.
                int midAddr = _address >> 8;
                return (byte) midAddr;
            }
        }

        /// <summary>
        /// The low address for the GallalixAddress.
        /// </summary>
        public byte AddressLow
        {
            get
            {
                // The cast keeps the low byte, 0x3C for 0x1A2B3C.
                int lowAddr = _address;
                return (byte)lowAddr;
            }
        }

        public byte[] AddressBytes
        {
            get
            {
                return GetAddressBytes();
            }
        }
        #endregion Properties

        #endregion Instance Methods

        public override string ToString()
        {
            return StringAddress();
        }

        public override bool Equals( Object obj )
        {
            // If parameter is null return false.
            if ( (object) obj == null ) {
                return false;
            }

            GallalixAddress addr = obj as GallalixAddress;
            if ( (object) addr == null ) {
                return false;
            }

            return this == addr;
        }

        public bool Equals( GallalixAddress p ) 
        {
            // Returns false for null, through the operator's null check.
            return this == p;
        }

        public override int GetHashCode()
        {
            // Hashes the same packed value that == compares, so equal addresses hash alike.
            return _address.GetHashCode();
        }

        public GallalixAddress Clone() 
        {
            // A new instance equal by value, but not the same reference.
            return new GallalixAddress( this );
        }

        #region IComparable<GallalixAddress> Members

        int IComparable<GallalixAddress>.CompareTo( GallalixAddress other )
        {
            // The packed value is never negative, so this orders by high, then mid, then low byte.
            return _address.CompareTo( other._address );
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Null and objects of other types sort before this address.
        /// </summary>
        public int CompareTo( object obj )
        {
            if ( obj == null ) {
                return 1;
            }

            GallalixAddress other = obj as GallalixAddress;
            if ( other == null ) {
                return 1;
            }

            return _address.CompareTo( other._address );
        }

        #endregion

        #region IEquatable<GallalixAddress> Members

        bool IEquatable<GallalixAddress>.Equals( GallalixAddress other )
        {
            return _address == other._address;
        }

        #endregion

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.Clone();
        }

        #endregion


        #region Static Methods

        public static GallalixAddress InvalidAddress
        {
            get
            {
                return _invalidAddress;
            }
        }

        public static GallalixAddress AllAddresses
        {
            get
            {
                return _allAddresses;
            }
        }

        /// <summary>
        /// Creates a new <see cref="GallalixAddress"/> from a string. Success can only
        /// be verified if the returned object is not null.
        /// </summary>
        /// <param name="address">A string in the format of "XX.XX.XX".</param>
        /// <returns>A new GallalixAddress object with the information specified in the string.</returns>
        public static GallalixAddress SafeFromString( string address )
        {
            GallalixAddress addr = null;

            // Below 6 characters there is no room for three 2-digit fields, so this returns null
            // instead of throwing. A null string throws NullReferenceException on Length.
            if ( address.Length < 6 ) {
                return null;
            } 

            int offset = 0;
            // At 8 or more characters one separator is assumed between fields, so "1A.2B.3C" is
            // read at 0, 3 and 6. At 6 or 7 characters the fields are read at 0, 2 and 4, as in
            // "1A2B3C". The separator character is never checked, and characters past the last
            // field are ignored.
            if ( address.Length >= 8 ) {
                offset = 1;
            }

            bool success = true;
            byte addrHigh = 0;
            byte addrMid = 0;
            byte addrLow = 0;

            // Every field is parsed even after a failure. Only hex digits are accepted, and a "0x"
            // prefix fails.
            if ( !byte.TryParse( address.Substring( 0, 2 ), NumberStyles.HexNumber, null, out addrHigh ) ) {
                success = false;
            }

            if ( !byte.TryParse( address.Substring( 2 + offset, 2 ), NumberStyles.HexNumber, null, out addrMid ) ) {
                success = false;
            }

            // Starts at 4 without a separator and at 6 with one.
            if ( !byte.TryParse( address.Substring( (2*2) + (offset*2), 2 ), NumberStyles.HexNumber, null, out addrLow ) ) {
                success = false;
            }

            if ( success ) {
                addr = new GallalixAddress( addrHigh, addrMid, addrLow );
            }

            return addr;
        }

        /// <summary>
        /// Creates a new <see cref="GallalixAddress"/> from a string. Raises an <see cref="ArgumentException"/>
        /// if the string is invalid.
        /// </summary>
        /// <param name="address">A string in the format of "XX.XX.XX".</param>
        /// <returns>A new GallalixAddress object with the information specified in the string.</returns>
        public static GallalixAddress FromString( string address )
        {
            GallalixAddress addr = null;

            int offset = 0;
            // Only a length of exactly 8 selects the separated layout; any other length reads at
            // 0, 2 and 4. A string shorter than 6 makes Substring throw inside the try, which
            // surfaces as ArgumentException. A null string throws NullReferenceException here,
            // outside the try.
            if ( address.Length == 8 ) {
                offset = 1;
            }

            try {
                byte addrHigh = Byte.Parse( address.Substring( 0, 2 ), NumberStyles.HexNumber );
                byte addrMid = Byte.Parse( address.Substring( 2 + offset, 2 ), NumberStyles.HexNumber );
                byte addrLow = Byte.Parse( address.Substring( (2 * 2) + (offset * 2), 2 ), NumberStyles.HexNumber );

                addr = new GallalixAddress( addrHigh, addrMid, addrLow );
            }
            catch ( Exception e ) {
                string s = String.Format( "Provided address '{0}' is not in the right format.  GALLALIX addresses should" +
                                          "contain 3 hexadecimal values with or without seperator.  XX.XX.XX or XXXXXX format.", address );

                // The parse failure is kept as the inner exception.
                throw new ArgumentException( s, "Address", e );
            }

            return addr;
        }

        /// <summary>
        /// Creates a new GallalixAddress from the specified array of bytes.
        /// </summary>
        /// <param name="address">Array containing the 3 bytes of the <see cref="GallalixAddress">address</see>.</param>
        /// <returns>A new GallalixAddress</returns>
        public static GallalixAddress FromBytes( byte[] address )
        {
            return FromBytes( address, 0 );
        }

        /// <summary>
        /// Creates a new GallalixAddress from the specified array of bytes.
        /// </summary>
        /// <param name="address">Array containing the 3 bytes of the <see cref="GallalixAddress">address</see>.</param>
        /// <param name="offset">The offset of the address in the array.</param>
        /// <returns>A new GallalixAddress</returns>
        public static GallalixAddress FromBytes( byte[] address, int offset )
        {
            // Needs 3 bytes starting at offset; for example, a 5-byte array with offset 2 reads
            // indexes 2, 3 and 4.
            if ( address.Length < 3 + offset ) {
                throw new ArgumentException( "Address requires at least 3 bytes.", "address" );
            }

            GallalixAddress addr = new GallalixAddress( address[offset], address[1 + offset], address[2 + offset] );
            return addr;
        }

        #endregion Static Methods


        #region Operators

        /// <summary> Equal operator comparing two <see cref="GallalixAddress"/> values. </summary>
        /// <param name="lhs">First instance to compare.</param>
        /// <param name="rhs">Second instance to compare.</param>
        /// <returns>True if Address bytes match.</returns>
        public static bool operator ==( GallalixAddress lhs, GallalixAddress rhs )
        {
            // Also covers both sides being null, which counts as equal.
            if (Object.ReferenceEquals( lhs, rhs )){
                return true;
            }

            // Casting to object keeps the null test from calling this operator again, which would
            // recurse without end.
            if ( (object) lhs == null || (object) rhs == null ) {
                return false;
            }

            return ( lhs._address == rhs._address ); 
        }

        /// <summary> Not equal operator comparing two <see cref="GallalixAddress"/> values. </summary>
        /// <param name="lhs">First instance to compare.</param>
        /// <param name="rhs">Second instance to compare.</param>
        /// <returns>True if Address bytes don't match, otherwise false.</returns>
        public static bool operator !=( GallalixAddress lhs, GallalixAddress rhs )
        {
            return !( lhs == rhs );
        }

        /// <summary>Implicit cast a <see cref="GallalixAddress"/> as a string.
        /// The address is returned SD format 'XX.XX.XX'.
        /// </summary>
        /// <param name="address">A <see cref="GallalixAddress"/> value.</param>
        /// <returns>A string contained in the address.</returns>
        public static implicit operator String( GallalixAddress address )
        {
            // A null address throws NullReferenceException.
            return address.StringAddress();
        }

        /// <summary>Implicit cast a <see cref="GallalixAddress"/> as a <see cref="Byte"/> array.
        /// The array returned is a byte[3] array.
        /// </summary>
        /// <param name="address">The source <see cref="GallalixAddress"/> value.</param>
        /// <returns>A <see cref="Byte"/> array contained in the address.</returns>
        public static implicit operator Byte[]( GallalixAddress address )
        {
            return address.GetAddressBytes();
        }

        /// <summary>
        /// Implicit cast a <see cref="System.String"/> to a <see cref="GallalixAddress"/>.
        /// </summary>
        /// <param name="address">A <see cref="System.String"/> value.</param>
        /// <returns>A new <see cref="GallalixAddress"/> with the desired addess contained
        /// in it.</returns>
        public static implicit operator GallalixAddress( String address )
        {
            // Goes through FromString, so a plain assignment from a string can throw
            // ArgumentException.
            return FromString( address );
        }

        #endregion Operators


        #region Private Variables
        private int _address;

        // invlaid address 0.0.0
        private static GallalixAddress _invalidAddress = new GallalixAddress( 0x00, 0x00, 0x00 );

        // global all address 0.0.1
        private static GallalixAddress _allAddresses = new GallalixAddress( 0x00, 0x00, 0x01 );
        #endregion Private Variables

    } // class GallalixAddress


    /// <summary>
    /// Combined all information that is sent to or received from a Gallalix modem.  This includes
    /// the fromAddress, toAddress, messageFlags and the command 1 and 2 values.
    /// </summary>
    /// <remarks>This class is immutable</remarks>
    public class GallalixMessage
    {
        #region Constructors

        public GallalixMessage( byte[] messageBytes )
        {
            // FromBytes is virtual and runs from this constructor, so a derived override executes
            // before the derived constructor body. The timestamp is set only after a decode
            // succeeds.
            FromBytes( messageBytes );
            _timestamp = System.DateTime.Now;
        }

        public GallalixMessage( byte[] messageBytes, int offset )
        {
            FromBytes( messageBytes, offset );
            _timestamp = System.DateTime.Now;
        }

        public GallalixMessage( GallalixAddress fromAddress, GallalixAddress toAddress, GallalixMessageFlags flags,
                               byte command1, byte command2 )
        {
            _fromAddress = fromAddress;
            _toAddress = toAddress;
            _flags = flags;
            _command1 = command1;
            _command2 = command2;
            _timestamp = System.DateTime.Now;
        }

        public GallalixMessage( GallalixAddress fromAddress, GallalixAddress toAddress, GallalixMessageFlags flags, byte command1, byte command2, bool noRetry, bool noWaitForAck):
            this(fromAddress, toAddress, flags, command1, command2)
        {
            _noRetry = noRetry;
            _noWaitForAck = noWaitForAck;
        }

        /// <summary>
        /// The address and flags objects are shared with the source, not copied, and the source
        /// timestamp is kept.
        /// </summary>
        public GallalixMessage( GallalixMessage message )
        {
            _fromAddress = message.FromAddress;
            _toAddress = message.ToAddress;
            _flags = message.Flags;
            _command1 = message.Command1;
            _command2 = message.Command2;
            _timestamp = message.Timestamp;
        }

        #endregion Constructors


        #region Instance Properties
        /// <summary>
        /// The <see cref="DateTime">time</see> this message was processed by the <see cref="GallalixEngine"/>.
        /// </summary>
        public System.DateTime Timestamp
        {
            get { return _timestamp; }
        }

        /// <summary>
        /// The Gallalix 
        /// <see cref="GallalixAddress">address</see> of the device that sent this message.
        /// </summary>
        public GallalixAddress FromAddress
        {
            get { return _fromAddress; }
        }

        /// <summary>
        /// The Gallalix 
        /// <see cref="GallalixAddress">address</see> of the device that recieved this message.
        /// </summary>
        public GallalixAddress ToAddress
        {
            get { return _toAddress; }
        }

        /// <summary>
        /// The <see cref="GallalixMessageFlags">message flags</see> associated with this message.
        /// </summary>
        public GallalixMessageFlags Flags
        {
            get { return _flags; }
        }

        /// <summary>
        /// The first of a two byte <see cref="Command">command</see> encapsulated in this message.
        /// </summary>
        public Byte Command1
        {
            get { return _command1; }
        }

        /// <summary>
        /// The second of a two byte <see cref="Command">command</see> encapsulated in this message.
        /// </summary>
        public Byte Command2
        {
            get { return _command2; }
        }

        public bool NoRetry
        {
            get { return _noRetry; }
        }

        public bool NoWaitForAck
        {
            get { return _noWaitForAck; }
        }

        #endregion Instance Properties

        #region Instance Methods

        /// <summary>
        /// Returns the message as a <see cref="Byte[]"/> array.
        /// </summary>
        /// <returns>A byte array containing a byte wise copy of this message.</returns>
        public byte[] GetBytes()
        {
            List<Byte> msgList = GetBytesInternal();
            byte[] msg = msgList.ToArray();
            return msg;
        }

        /// <summary>Return a string describing the message and the components within.
        /// </summary>
        public string ToDetailString()
        {
            return ToString();
        }

        /// <summary>
        /// Returns a string representing this <see cref="GallalixMessage"/>.
        /// </summary>
        /// <returns>A string describing FromAddree, ToAddress, Flags, Command 1 and Command 2.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat( "From:{0}, To:{1}, ", _fromAddress, _toAddress );

            // Null only when a constructor was given null flags; the field otherwise starts as
            // InvalidMessageFlags.
            if ( _flags != null ) {
                sb.AppendFormat( "Flag:{0:X2}, ", _flags.FlagsByte );
            } else {
                sb.Append( "Flag:??, " );
            }

            sb.AppendFormat( "C1:{0:X2}, C2:{1:X2}", _command1, _command2 );
            return sb.ToString();
        }

        /// <summary>
        /// Returns the message bytes without the sender address. This array of bytes will be sent to the Gallalix Modem.
        /// </summary>
        /// <returns>An array of bytes.</returns>
        public byte[] GetBytesNoSenderAddress()
        {
            List<Byte> msgList = GetBytesInternal();
            // Drops the 3 from-address bytes. A standard message goes from 9 to 6 bytes and an
            // extended one from 23 to 20. GetBytesInternal is virtual, so extended data is
            // included.
            byte[] msg = msgList.GetRange( 3, msgList.Count-3 ).ToArray();
            return msg;
        }

        /// <summary>
        /// Dynamically write a byte array into the over-ridable list implementing
        /// the message structure.
        /// </summary>
        /// <returns>A <see cref="List">List</see> Of type byte.</returns>
        protected virtual List<Byte> GetBytesInternal()
        {
            // Layout is from address 0-2, to address 3-5, flags 6, command 1 at 7 and command 2 at
            // 8. It must match the offsets FromBytes reads. A null address or flags throws
            // NullReferenceException.
            List<Byte> msg = new List<byte>( 9 ); // 6 bytes (2 addresses) + 1 flags byte + 2 command bytes = 9
            msg.InsertRange( 0, _fromAddress.AddressBytes );
            msg.InsertRange( 3, _toAddress.AddressBytes );
            msg.Insert( 6, _flags.FlagsByte );
            msg.Insert( 7, _command1 );
            msg.Insert( 8, Command2 );
            return msg;
        }

        /// <summary>
        /// Initializes this message from the byte[] messageBytes, starting at the beginning of the array.
        /// </summary>
        /// <param name="messageBytes">The array of bytes to initialize this message.</param>
        private void FromBytes( byte[] messageBytes )
        {
            FromBytes( messageBytes, 0 );
        }

        /// <summary>
        /// overiddable method - initializes a new GallalixMessage from the byte[] messageBytes.
        /// </summary>
        /// <param name="messageBytes">The array of bytes to initialize this message.</param>
        /// <param name="offset">start offset into byte array for deocding</param>
        protected virtual void FromBytes( byte[] messageBytes, int offset )
        {
            // The 9 bytes are counted from offset, so offset 2 needs at least 11. Bytes past the
            // ninth are ignored, and a null array throws NullReferenceException.
            if ( messageBytes.Length < 9 + offset ) {
                // 6 bytes (2 addresses) + 1 flag byte + 2 command bytes = 9
                throw new ArgumentException( "There is at least 9 bytes required for a GALLALIX message", "messageBytes" );
            }

            _fromAddress = new GallalixAddress( messageBytes[offset], messageBytes[1+offset], messageBytes[2+offset] );
            _toAddress = new GallalixAddress( messageBytes[3 + offset], messageBytes[4 + offset], messageBytes[5 + offset] );

            // Any byte is accepted; a byte of 0x00 equals InvalidMessageFlags.
            _flags = new GallalixMessageFlags( messageBytes[6 + offset] );

            _command1 = messageBytes[7 + offset];
            _command2 = messageBytes[8 + offset];
        }


        #endregion

        #region Instance Variables

        private GallalixAddress _fromAddress = GallalixAddress.InvalidAddress;
        private GallalixAddress _toAddress = GallalixAddress.InvalidAddress;
        private GallalixMessageFlags _flags = GallalixMessageFlags.InvalidMessageFlags;
        private byte _command1;
        private byte _command2;
        private System.DateTime _timestamp = DateTime.MinValue;
        private bool _noRetry = false;
        private bool _noWaitForAck = false;
        #endregion Instance Variables
    }


    /// <summary>
    /// Similar to a <see cref="Command">GallalixMessage</see>, but used when the
    /// Gallalix modem receives an extended message and requires the additional data
    /// byte array (14 bytes) to function.
    /// </summary>
    public class GallalixExtendedMessage : GallalixMessage
    {
        #region Constructors

        public GallalixExtendedMessage( byte[] messageBytes )
            : base( messageBytes )
        { }

        public GallalixExtendedMessage( byte[] messageBytes, int offset )
            : base( messageBytes, offset )
        { }

        public GallalixExtendedMessage( GallalixAddress fromAddress, GallalixAddress toAddress, GallalixMessageFlags flags,
            byte command1, byte command2 )
            : base( fromAddress, toAddress, flags, command1, command2 )
        { }
		
		public GallalixExtendedMessage( GallalixAddress fromAddress, GallalixAddress toAddress, GallalixMessageFlags flags, byte command1, byte command2, bool noRetry, bool noWaitForAck ):
            base (fromAddress, toAddress, flags, command1, command2, noRetry, noWaitForAck)
        { }

        #endregion

        /// <summary>
        /// Each extended message will also contain an array of 14 bytes.
        /// </summary>
        public byte[] Data
        {
            get { return _userData; }
            set 
            {
                // A null value is ignored and the previous array stays. The length is not checked,
                // so GetBytes returns 9 plus Data.Length bytes. The stored array is the caller's
                // own, and later changes to it show in the message.
                if ( value != null ) _userData = value;
            }
        }

        /// <summary>
        /// Returns the additional 14 bytes found in an extended message.
        /// </summary>
        /// <returns>An array of 14 bytes</returns>
        public byte[] GetDataBytes()
        {
            return _userData;
        }

        /// <summary>
        /// Dynamically write a byte array into the over-ridable list implementing
        /// the message structure.
        /// </summary>
        /// <returns>A <see cref="List">List&lt;Byte&gt;</see></returns>
        protected override List<Byte> GetBytesInternal()
        {
            List<Byte> msg = base.GetBytesInternal();
            int myStart = msg.Count;
            // Grows the base capacity of 9 to 23, and InsertRange still grows further if Data is
            // longer than 14.
            msg.Capacity += 14; // cache to prevent multiple reallocations
            msg.InsertRange( myStart, _userData );
            return msg;
        }

        /// <summary>
        /// Overridden method - initializes a new GallalixExtendedMessage from the byte[] messageBytes.
        /// </summary>
        /// <param name="messageBytes">The array of bytes to initialize this message.</param>
        /// <param name="offset">start offset into byte array for decoding</param>
        protected override void FromBytes( byte[] messageBytes, int offset )
        {
            // The base check throws first for fewer than 9 bytes. Then 23 bytes are needed from
            // offset, with user data at offset+9 through offset+22; for example, offset 2 needs 25
            // bytes.
            base.FromBytes( messageBytes,offset );

            if ( messageBytes.Length < 23 + offset ) {
                // 6bytes (2 addresses) + 1 flag byte + 2 command bytes + 14 userdata = 23
                throw new ArgumentException( "There is at least 23 bytes required for a GALLALIX extended message", "messageBytes" );
            }

            // A fresh array on every decode, so arrays handed out earlier through Data are not
            // overwritten.
            _userData = new byte[14];
            for ( int i = 0; i < 14; i++ ) {
                _userData[i] = messageBytes[ i + 9 + offset ];
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder( base.ToString() );
            // BitConverter gives "01-AB", which becomes "01 AB".
            sb.AppendFormat( ", Data:{0}", BitConverter.ToString( _userData ).Replace( "-", " " ) );
            return sb.ToString();
        }

        #region Instance Variable
        /// <summary>
        /// Field initializers run before the base constructor, so this default array exists first
        /// and the array the FromBytes override decodes during base construction is kept.
        /// </summary>
        private byte[] _userData = new byte[14];
        #endregion Instance Variable
    } // class GallalixExtendedMessage


    /// <summary>
    /// This class represents the message flags that are sent with an Gallalix Message. The Gallalix 
    /// message flags include the 5th byte in all commands that go out and out and the type of 
    /// message is determined from this byte as well.
    /// <br/><br/>
    /// In addition to this, the ambiguous <see cref="GallalixMessageType"/> method is
    /// included for clarity.  This covers any confusion regarding exactly what Direct/Group/Ack/Retry means.
    /// <br/><br/>
    /// It is important to note that the Gallalix specification method for ACK and NAK will most
    /// likely be _Subject_To_Change__.  The current names utilized are subject to change to incorporate
    /// a more clear understanding of the concepts.
    /// </summary>
    public sealed class GallalixMessageFlags : IComparable<GallalixMessageFlags>, IEquatable<GallalixMessageFlags>
    {
        /// <summary>
        /// Each value is the 3-bit pattern held in bits 7-5 of the flags byte. For example,
        /// DirectMessage_NAK is 5 = 101b, which reads as 0xA0 in place. Bit 7 is set for values 4-7
        /// and bit 6 for values 2, 3, 6 and 7.
        /// </summary>
        public enum GallalixMessageType
        {
            /// <summary> A DirectMessage is a short or extended message that is sent from one device to another. </summary>
            DirectMessage           = 0,

            /// <summary> A Broadcast message is a short message sent from one device to everyone else. </summary>
            BroadcastMessage        = 4,

            /// <summary> An ACKnowlegement is a hardware response sent back from one device to
            /// the other verifying it has received the direct message. </summary>
            DirectMessage_ACK       = 1,

            /// <summary> An NAK is a hardware response sent from a device to the sender informing there was a
            /// problem receiving the sent message. </summary>
            DirectMessage_NAK       = 5,

            /// <summary> An AllLinkBroadcast is a response from a backlog of messages while in the process of 
            /// setting up a device or in the process of linking. </summary>
            AllLinkBroadcast        = 6,

            /// <summary> A Cleanup message is a response from a backlog of messages while in the cleanup process. </summary>
            AllLinkCleanup          = 2,

            /// <summary> A Cleanup_ACK message is a response to sent messages while in the cleanup process. </summary>
            AllLinkCleanup_ACK      = 3,

            /// <summary> A Cleanup_NAK is a response to the error messages sent to the all link cleanup process. </summary>
            AllLinkCleanup_NAK      = 7
        }

        private byte _flags;

        #region Constructors

        public GallalixMessageFlags( byte flags )
        {
            _flags = flags;
        }
        
        /// <summary>
        /// Returns a copy of the GallalixMessageFlags.
        /// </summary>
        /// <param name="flags">The GallalixMessageFlags to copy.</param>
        public GallalixMessageFlags( GallalixMessageFlags flags )
        {
            // Copies the byte, so a later UseMaxHops on either instance leaves the other
            // unchanged.
            _flags = flags._flags;
        }

        /// <summary>
        /// <see cref="GallalixMessageType">Message type</see> can be passed in.
        /// </summary>
        /// <param name="type">Message type.</param>
        public GallalixMessageFlags( GallalixMessageType type )
            : this( type, false, DefaultMaxHops, DefaultMaxHops )
        {
        }

        /// <summary>
        /// <see cref="GallalixMessageType">Message type</see> can be passed in, additionally,
        /// the user can specify if he intends to use an extended message.
        /// </summary>
        /// <param name="type">Message type.</param>
        /// <param name="isextended">True if this is an extended message, false for standard length.</param>
        public GallalixMessageFlags( GallalixMessageType type, bool isextended )
            : this( type, isextended, DefaultMaxHops, DefaultMaxHops )
        {
        }

        /// <summary>
        /// <see cref="GallalixMessageType">Message type</see> can be passed in. Additionaly, extended
        /// message can be specified. Additionally, hops left and max hops can be also set.
        /// </summary>
        /// <param name="type">Message type.</param>
        /// <param name="isExtended">True if this is an extended message, false for standard length.</param>
        /// <param name="hopsLeft">Number of hops left for this message.</param>
        /// <param name="maxHops">Maximum number of hops allowed for this message.</param>
        public GallalixMessageFlags( GallalixMessageType type, bool isExtended, int hopsLeft, int maxHops )
        {
            byte extended = (byte)( isExtended ? 0x1 : 0x0 );

            _flags = 0x00;

            // Packs the byte as type in bits 7-5, extended in bit 4, hops left in bits 3-2 and max
            // hops in bits 1-0. For example, DirectMessage_ACK, not extended, hopsLeft 3, maxHops
            // 3 gives 0x20 | 0x00 | 0x0C | 0x03 = 0x2F. The hop values are not masked, so callers
            // must pass 0-3; hopsLeft 4 shifts to 0x10 and sets the extended bit instead.
            _flags = (byte)( ( (byte)type << 5 ) | ( extended << 4 )
                | ( hopsLeft << 2 ) | ( maxHops ) );
        }

        #endregion Constructors


        #region Instance Properties
        /// <summary>
        /// The string representation of the current flags set for this message.
        /// </summary>
        public string Flags
        {
            get
            {
                return StringFlags();
            }
        }

        /// <summary>
        /// The byte representation of the current flags set for this message.
        /// </summary>
        public byte FlagsByte
        {
            get
            {
                return _flags;
            }
        }
        #endregion Instance Properties

        #region Instance Methods
        /// <summary>
        /// Return the flags associed with the message as a string.
        /// </summary>
        public string StringFlags()
        {
            return Converter.StringFromByte( _flags );
        }

        /// <summary>
        /// Checks if the flags contained in this message are valid and not our invalid message flags.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return Validate();
            }
        }

        public bool Validate()
        {
            // Compares by byte value, so any flags of 0x00 are invalid. That byte is also what a
            // direct, standard-length message with zero hops packs to.
            if (this == InvalidMessageFlags) 
                return false;

            return true;
        }

        /// <summary>
        /// <see cref="GallalixMessageType"/> of the message represnted by the current flags.
        /// </summary>
        public GallalixMessageType MessageType
        {
            get { return GetMessageType(); }
        }

        /// <summary>
        /// True when NAK is for direct message sent... 
        /// </summary>
        public bool IsDirectNAK
        {
            get
            {
                // The mask keeps the type bits; 0xA0 is 101b, DirectMessage_NAK.
                return ( ( _flags & 0xE0 ) == 0xA0 );
            }
        }

        /// <summary>
        /// True when NAK is for an alllink cleanup...
        /// </summary>
        public bool IsCleanupNAK
        {
            get
            {
                // 0xE0 is 111b, AllLinkCleanup_NAK.
                return ( ( _flags & 0xE0 ) == 0xE0 );
            }
        }

        /// <summary>
        /// True for a broadcast to all devices...
        /// </summary>
        public bool IsBroadcast
        {
            get
            {
                // Tests only bit 7, so this is true for types 4-7, not only BroadcastMessage.
                return ( ( _flags & 0x80 ) == 0x80 );
            }
        }

        /// <summary>
        /// True for a Broadcast alllink message...
        /// </summary>
        public bool IsAllLinkBroadcast
        {
            get
            {
                // 0xC0 is 110b, AllLinkBroadcast.
                return ( ( _flags & 0xE0 ) == 0xC0 );
            }
        }

        /// <summary>
        /// True for Alllink (broadcast or cleanup)...
        /// </summary>
        public bool IsAllLink
        {
            get
            {
                // Bit 6 marks types 2, 3, 6 and 7.
                return ( ( _flags & 0x40 ) == 0x40 );
            }
        }

        /// <summary>
        /// True for alllink cleanup message...
        /// </summary>
        public bool IsCleanup
        {
            get
            {
                // Can ignore lower 4 bits 
                return ( ( _flags & 0xF0 ) == 0x40 );
            }
        }

        /// <summary>
        /// True for Direct message ACK...
        /// </summary>
        public bool IsDirectACK
        {
            get
            {
                // 0x20 is 001b, DirectMessage_ACK.
                return ( ( _flags & 0xE0 ) == 0x20 );
            }
        }

        /// <summary>
        /// True if alllink cleanup ACK.
        /// </summary>
        public bool IsCleanupACK
        {
            get
            {
                // 0x60 is 011b, AllLinkCleanup_ACK.
                return ( ( _flags & 0xE0 ) == 0x60 );
            }
        }

        /// <summary>
        /// True if message is extended.
        /// </summary>
        public bool IsExtended
        {
            get { return ( ( _flags & 0x10 ) == 0x10 ); }
        }


        /// <summary>
        /// Number of hops left for usage.
        /// </summary>
        public int HopsLeft
        {
            get
            {
                // Bits 3-2, range 0-3; for example, 0x2F gives 0x0C >> 2 = 3.
                return ( _flags & 0x0C ) >> 2;
            }
        }

        /// <summary>
        /// Maximum number of hops this message can be forwarded through different Gallalix 
        /// devices. The Gallalix protocol allows multiple forwards from different devices to reach 
        /// an end point.
        /// </summary>
        public int MaxHops
        {
            get
            {
                // Bits 1-0, range 0-3; for example, 0x2F gives 3.
                return _flags & 0x03;
            }
        }

        /// <summary>
        /// Sets bits 3-0, so HopsLeft and MaxHops both become 3 while type and extended bits stay.
        /// For example, 0x20 becomes 0x2F. This changes this instance, and every message holding
        /// the same reference sees it.
        /// </summary>
        public void UseMaxHops()
        {
            int currPacket = _flags | 0x0F;
            _flags = Convert.ToByte( currPacket );
        }

        public GallalixMessageType GetMessageType()
        {
            // A byte shifted right by 5 is 0-7, and every value in that range is a defined member.
            GallalixMessageType type = (GallalixMessageType)(_flags >> 5);
            return type;
        }

        public string ToDetailString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append( "  Type: " + MessageType.ToString() );
            if ( IsExtended ) {
                sb.Append( " Extended ");
            }

            // Only bit 7 is tested, so a direct NAK or an all-link broadcast also appends
            // "Broadcast" here.
            if ( IsBroadcast ) {
                sb.Append(" Broadcast ");
            }

            if ( IsAllLink ) {
                sb.Append( " All-Link " );
            }

            if ( IsDirectACK ) {
                sb.Append( " ACK " );
            }

            if ( IsDirectNAK ) {
                sb.Append( " NAK " );
            }

            sb.Append( "  Hops Left: " + HopsLeft + " Max Hops: " + MaxHops );

            return sb.ToString();
        }

        public override string ToString()
        {
            return StringFlags();
        }

        public override bool Equals( Object obj )
        {
            // If parameter is null return false.
            if ( (object) obj == null ) {
                return false;
            }

            GallalixMessageFlags flag = obj as GallalixMessageFlags;
            if ( (object) flag == null ) {
                return false;
            }

            return this == flag;
        }

        /// <summary>
        /// Returns false for null, through the operator's null check.
        /// </summary>
        public bool Equals( GallalixMessageFlags p )
        {
            // If parameter is null return false.
            return ( this == p );
        }

        public override int GetHashCode()
        {
            // Hashes the same byte that == compares.
            return _flags.GetHashCode();
        }

        #region IComparable<GallalixMessageFlags> Members

        int IComparable<GallalixMessageFlags>.CompareTo( GallalixMessageFlags other )
        {
            // The implicit Byte conversion reads FlagsByte, so a null argument throws
            // NullReferenceException.
            return _flags.CompareTo( (byte)other );
        }

        #endregion



        #region IEquatable<GallalixMessageFlags> Members

        bool IEquatable<GallalixMessageFlags>.Equals( GallalixMessageFlags other )
        {
            // Compares raw flag bytes through the implicit Byte conversion.
            return _flags.Equals( (byte)other );
        }

        #endregion
        #endregion Instance Methods


        #region Static Methods

        public static GallalixMessageFlags FromString( string flags )
        {
            GallalixMessageFlags msgFlag = null;
            bool validFlags = false;
            byte flag = 0;
            
            // On failure an ArgumentException is thrown naming "Flags".
            validFlags = Converter.TryByteFromHex( flags, out flag );

            if ( !validFlags ) {
                string s = String.Format( "Flags should be in a hex format.", flags );
                throw new ArgumentException( s, "Flags" );
            }

            msgFlag = new GallalixMessageFlags( flag );

            return msgFlag;
        }

        #endregion Static Methods


        #region Static Properties

        public static GallalixMessageFlags InvalidMessageFlags
        {
            get
            {
                return _invalidMessageFlags;
            }
        }

        /// <summary>
        /// Static and shared, and used for both hopsLeft and maxHops by the shorter constructors. A
        /// new value affects only flags built later. It must stay within 0-3, because the
        /// constructor does not mask it.
        /// </summary>
        public static int DefaultMaxHops
        {
            get
            {
                return _defaultMaxHops;
            }

            set
            {
                _defaultMaxHops = value;
            }
        }
        #endregion Static Properties


        #region Operators

        /// <summary> Equal operator comparing two <see cref="GallalixMessageFlags"/> values. </summary>
        /// <param name="lhs">First instance to compare.</param>
        /// <param name="rhs">Second instance to compare.</param>
        /// <returns>True if Address bytes match.</returns>
        public static bool operator ==( GallalixMessageFlags lhs, GallalixMessageFlags rhs )
        {
            if(Object.ReferenceEquals( lhs, rhs ))
                return true;

            // Casting to object keeps the null test from recursing into this operator.
            if ( (object)lhs == null || (object)rhs == null )
                return false;

            return lhs._flags == rhs._flags;
        }

        /// <summary> Equal operator comparing two <see cref="GallalixMessageFlags"/> values. </summary>
        /// <param name="lhs">First instance to compare.</param>
        /// <param name="rhs">Second instance to compare.</param>
        /// <returns>True if Address bytes match.</returns>
        public static bool operator !=( GallalixMessageFlags lhs, GallalixMessageFlags rhs )
        {
            return !(lhs == rhs);
        }

        /// <summary>Explicit cast a <see cref="GallalixMessageFlags"/> as a string.
        /// </summary>
        /// <param name="flags">A <see cref="GallalixMessageFlags"/> value.</param>
        /// <returns>A string contained in the address.</returns>
        public static implicit operator String( GallalixMessageFlags flags )
        {
            // A null flags value throws NullReferenceException.
            return flags.StringFlags();
        }

        public static implicit operator Byte( GallalixMessageFlags flags )
        {
            return flags.FlagsByte;
        }


        /// <summary>
        /// Goes through FromString, so a plain assignment from a string can throw
        /// ArgumentException.
        /// </summary>
        public static implicit operator GallalixMessageFlags( String flags )
        {
            return GallalixMessageFlags.FromString( flags );
        }

        #endregion Opertors


        #region Static Variables

        /// <summary>
        /// Represents a single invalid message flag.
        /// </summary>
        private static GallalixMessageFlags _invalidMessageFlags = new GallalixMessageFlags( (byte) 0x00 );

        /// <summary>
        /// Read once when the type is first used; a later change to that setting has effect only if
        /// DefaultMaxHops is set again.
        /// </summary>
        private static int _defaultMaxHops = ZennoNor.Settings.GlobalSettings.Instance.StartHop;
        #endregion Static Variables
    } // class GallalixMessageFlags
}
