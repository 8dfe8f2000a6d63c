using System;


namespace ZennoNor.Gallalix
{
    /// <summary>
    /// An GallalixMemory address consists of two parts MSB and LSB.  This maps to a 16 bit address.  In general
    /// it is displayed as a 4 character hex number.
    /// </summary>
    public class GallalixMemoryAddress : IComparable<GallalixMemoryAddress>, IEquatable<GallalixMemoryAddress>
    {
        /// <summary>
        /// Held as an int. The int constructor, FromInt and the + and - operators apply no range
        /// check, so values outside 0..0xFFFF can occur. The byte and string forms keep only the
        /// low 16 bits.
        /// </summary>
        private int _address;



        /// <summary>
        /// Constructs an GallalixMemoryAddress from two bytes representative of MSB and LSB.
        /// </summary>
        /// <param name="msb">The most significant byte of the address.</param>
        /// <param name="lsb">The least significant byte of the address.</param>
        public GallalixMemoryAddress(byte msb, byte lsb)
        {
            // Need to shift higher order bytes so they become the high order bits.
            _address = msb << 8 | lsb;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GallalixMemoryAddress"/> class.
        /// </summary>
        /// <param name="address">The input memory address to copy.</param>
        public GallalixMemoryAddress(GallalixMemoryAddress address)
        {
            _address = address._address;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GallalixMemoryAddress"/> class.
        /// </summary>
        /// <param name="address">The address to copy.</param>
        public GallalixMemoryAddress(int address)
        {
            _address = address;
        }

        /// <summary>
        /// The memory address as a 4 digit byte string.
        /// </summary>
        public String Address
        {
            get 
            {
                return StringAddress();
            }
        }
        /// <summary>
        /// Returns the memory addresses MSB as a byte.
        /// </summary>
        public byte AddressMSB
        {
            get 
            {
                // Worked: 0x0FF8 >> 8 gives 0x0F. The byte cast drops anything above bit 15.
                int msb = _address >> 8;
                return (byte)msb; 
            }
        }
        /// <summary>
        /// Returns the memory addresses LSB as a byte.
        /// </summary>
        public byte AddressLSB
        {
            get 
            {
                // The byte cast keeps only the low eight bits; 0x0FF8 gives 0xF8.
                int lsb = _address;
                return (byte)lsb;
            }
        }
        /// <summary>
        /// Returns a memory address as a byte array.
        /// </summary>
        public byte[] AddressBytes
        {
            get
            {
                return GetAddressBytes();
            }
        }
        /// <summary>
        /// Returns a memory address as a 4 digit string.
        /// </summary>
        /// <returns>Returns the address as string.  Postcondition: to string's format will always be in number of digits.</returns>
        public string StringAddress()
        {
            // X2 pads each byte, so the result is always four hex characters. Worked: 0x0FF8
            // formats as "0FF8".
            string addr = string.Format("{0:X2}{1:X2}", AddressMSB, AddressLSB);
            return addr;
        }
        /// <summary>
        /// Returns this MemoryAddress as an array of bytes.  The byte array will be of size 2 and will consist
        /// of MSB and LSB.
        /// </summary>
        /// <returns>A byte array containing this object as two bytes.</returns>
        public byte[] GetAddressBytes()
        {
            byte[] addr = new byte[2];
            // The MSB comes first, matching the order that FromBytes reads.
            addr[0] = AddressMSB;
            addr[1] = AddressLSB;
            return addr;
        }
        /// <summary>
        /// Returns an int representation of the address so it can be incremented or decremented.
        /// </summary>
        public int IntAddress  
        {
            get
            {
                return _address;
            }
        }
        /// <summary>
        /// Validates that this addrss is of the right format.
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
            // Address 0 is reserved as invalid. Because == compares values, any address equal to 0
            // is invalid.
            if (this == InvalidAddress)
            {
                return false;
            }
            return true;
        }
        public override string ToString()
        {
            return StringAddress();
        }

        public override bool Equals(object obj)
        {
            GallalixMemoryAddress other;
            other = (obj as GallalixMemoryAddress);

            if ((object)other == null)
            {
                return false;
            }
            return (this == other);
        }

        public bool Equals(GallalixMemoryAddress p)
        {
            return (this == p);
        }

        public override int GetHashCode()
        {
            return _address.GetHashCode();
        }
        #region Private members
        #region Implementation of IComparable<GallalixMemoryAddress>
        /// <summary>
        /// Orders by numeric value. A null argument throws.
        /// </summary>
        int IComparable<GallalixMemoryAddress>.CompareTo(GallalixMemoryAddress other)
        {
            return this._address.CompareTo(other._address);
        }

        #endregion

        #region Implementation of IEquatable<GallalixMemoryAddress>

        bool IEquatable<GallalixMemoryAddress>.Equals(GallalixMemoryAddress other)
        {
            return this._address == other._address;
        }

        #endregion

        #endregion // Private members




        /// <summary>
        /// An invalid memory address
        /// </summary>
        static GallalixMemoryAddress()
        {
            // Zero marks the invalid address.
            _invalidAddress = new GallalixMemoryAddress((byte)0, (byte)0);
        }

        public static GallalixMemoryAddress  InvalidAddress
        {
            get
            {
                return _invalidAddress;
            }
        }
        /// <summary>
        /// Constructs an GallalixMemoryAddress from a passed in string.
        /// </summary>
        /// <param name="address">The string to convert to an GallalixMemoryAddress</param>
        /// <returns>An GallalixMemoryAddress</returns>
        public static GallalixMemoryAddress  FromString(string address)
        {
            GallalixMemoryAddress result = null;

            // A six-character input is taken to carry a two-character prefix such as "0X", which
            // is dropped without being checked. Worked: "0X0FF8" becomes "0FF8". A null string
            // throws here, outside the try.
            if (address.Length == 6)
            {
                address = address.Substring(2);
            }

            try
            {
                // Only the first four characters are read, and anything after them is ignored.
                // Input shorter than four characters or with non-hex digits is rethrown as
                // ArgumentException with the original as inner exception.
                byte msb = byte.Parse(address.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
                byte lsb = byte.Parse(address.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                result = new GallalixMemoryAddress(msb, lsb);
            }
            catch (Exception ex)
            {
                string message = string.Format("Provided address '{0}' is not in the right format.  INSTEON memory addresses should"
                    + "be in #### or 0X#### format.", address);
                throw new ArgumentException(message, "Address", ex);
            }
            return result;
        }
        /// <summary>
        /// Constructs an address from a byte string representing the address.
        /// </summary>
        /// <param name="address">The byte representation of an INSTEON address.</param>
        /// <returns>Constructed address.</returns>
        public static GallalixMemoryAddress FromBytes(byte[] address)
        {
            return FromBytes(address, 0);
        }

        public static GallalixMemoryAddress FromBytes(byte[] address, int offset)
        {
            // Needs two bytes from offset, MSB first. Worked: offset 3 needs a length of at least
            // 5.
            if (address.Length < 2 + offset)
            {
                throw new ArgumentException("Memory address requires at least 3 bytes.", "address");
            }

            GallalixMemoryAddress result = new GallalixMemoryAddress(address[0 + offset], address[1 + offset]);
            return result;
        }

        public static GallalixMemoryAddress FromInt(int address)
        {
            GallalixMemoryAddress result = new GallalixMemoryAddress(address);
            return result;
        }

        /// <summary>
        /// Compares two addresses for equality by their numeric value.
        /// </summary>
        /// <param name="lhs">The left argument in compare</param>
        /// <param name="rhs">The right argument in compare</param>
        /// <returns>True if they are the same.</returns>
        public static bool operator ==(GallalixMemoryAddress lhs, GallalixMemoryAddress rhs)
        {
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }

            return ((lhs._address == rhs._address));
        }
        public static bool operator !=(GallalixMemoryAddress lhs, GallalixMemoryAddress rhs)
        {
            return (!(lhs == rhs));
        }
        /// <summary>
        /// Adds the numeric values of two addresses.
        /// </summary>
        /// <param name="lhs">The left address to add</param>
        /// <param name="rhs">The right address to add.</param>
        /// <returns>The sum of the two addresses.</returns>
        public static GallalixMemoryAddress operator +(GallalixMemoryAddress lhs, GallalixMemoryAddress rhs)
        {
            // The sum is not wrapped to 16 bits. Worked: 0xFFFF plus 1 gives 0x10000, whose string
            // form is "0000" although it does not equal InvalidAddress.
            return new GallalixMemoryAddress(lhs._address + rhs._address);
        }
        public static GallalixMemoryAddress operator -(GallalixMemoryAddress lhs, GallalixMemoryAddress rhs)
        {
            // Differences can go negative. Worked: 0 minus 1 gives -1, which shows as "FFFF".
            return new GallalixMemoryAddress(lhs._address - rhs._address);
        }

        /// <summary>
        /// Converts an GallalixMemoryAddress to its string representation.
        /// </summary>
        /// <param name="address">The address to convert.</param>
        /// <returns>A string representation.</returns>
        public static implicit operator string(GallalixMemoryAddress address)
        {
            return address.StringAddress();
        }
        public static implicit operator byte[](GallalixMemoryAddress address)
        {
            return address.GetAddressBytes();
        }
        /// <summary>
        /// Exposes the raw int, including any out-of-range result of + or -.
        /// </summary>
        public static implicit operator int(GallalixMemoryAddress address)
        {
            return address._address;
        }

        public static implicit operator GallalixMemoryAddress(string address)
        {
            return GallalixMemoryAddress.FromString(address);
        }
        /// <summary>
        /// Lets an int, such as the result of arithmetic on IntAddress, be assigned directly with
        /// no range check.
        /// </summary>
        public static implicit operator GallalixMemoryAddress(int address)
        {
            return GallalixMemoryAddress.FromInt( address );
        }

        private static GallalixMemoryAddress _invalidAddress;
    }
}
