/*
 * Identifies an X10 device by a house code and a unit code. Equality, hashing and ordering all
 * compare those two codes, so instances act as values, for example as dictionary keys. GetBytes
 * encodes the address into two bytes for sending. FromBytes builds an address from one received
 * byte, taking the house code from the high nibble and the unit code from the low nibble.
 */
using System;
using ZennoNor.X10;

namespace ZennoNor.X10
{
   public class X10Address : IComparable<X10Address>, IEquatable<X10Address>, ICloneable, IComparable
   {
      private X10HouseCodes _houseCode = X10HouseCodes.InvalidHouseCode;
      private X10UnitCodes _unitCode = X10UnitCodes.InvalidUnitCode;

      /// <summary>
      /// Shared instances: one pairs the invalid codes, and the other pairs the None house code
      /// with AllUnits.
      /// </summary>
      public static X10Address InvalidX10Address = new X10Address(X10HouseCodes.InvalidHouseCode, X10UnitCodes.InvalidUnitCode);
      public static X10Address AllX10Addresses = new X10Address(X10HouseCodes.None, X10UnitCodes.AllUnits);

      public X10Address(X10HouseCodes hc, X10UnitCodes uc)
      {
         _houseCode = hc;
         _unitCode = uc;
      }

      public X10Address(X10Address addr)
      {
         _houseCode = addr._houseCode;
         _unitCode = addr._unitCode;
      }      

      public override string ToString()
      {
         // A missing code is written as a space, so the text always has a house part and a unit
         // part.
         return (_houseCode != null ? _houseCode.ToString() : " ") + (_unitCode != null ? _unitCode.ToString() : " ");
      }

      public X10HouseCodes HouseCode
      {
         get { return _houseCode; }
      }

      public X10UnitCodes UnitCode
      {
         get { return _unitCode; }
      }

      /// <summary>
      /// Returns null when either code is missing or invalid. Otherwise the first byte is the sum
      /// of the byte values of both codes, and the second byte is 0, where X10Command writes 0x80.
      /// </summary>
      public byte[] GetBytes()
      {
         if (_houseCode == null || _unitCode == null || _houseCode == X10HouseCodes.InvalidHouseCode || _unitCode == X10UnitCodes.InvalidUnitCode)
         {
            return null;
         }

         return new byte[] { (byte)((byte)_houseCode + (byte)_unitCode), 0 };
      }

      #region IComparable<X10Address> Members

		public X10Address Clone()
		{
			return new X10Address(this);
		}

      /// <summary>
      /// Orders addresses by house code first and uses the unit code only to break a tie.
      /// </summary>
      int IComparable<X10Address>.CompareTo(X10Address other)
      {
         int result = _houseCode.CompareTo(other._houseCode);
			if (result == 0)
         {
            result = _unitCode.CompareTo(other._unitCode);
         }
         return result;
      }

      #endregion

		#region IComparable Members

		/// <summary>
		/// A null or a non-address object sorts before this address.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}

			X10Address addr = obj as X10Address;

			if (addr == null)
			{
				return 1;
			}

			return ((IComparable<X10Address>)this).CompareTo(addr);
		}

		#endregion

	 	#region IEquatable<X10Address> Members


		bool IEquatable<X10Address>.Equals(X10Address other)
		{
			return _houseCode == other._houseCode && _unitCode == other._unitCode;
		}

		public override bool Equals(object obj)
		{
			X10Address addr = obj as X10Address;
			return addr != null && ((IEquatable<X10Address>)this).Equals(addr);
		}

		/// <summary>
		/// Equal addresses give the same sum, so a dictionary finds a new but equal address.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)this;
		}

	 	#endregion

		#region ICloneable Members

		object ICloneable.Clone()
		{
			return Clone();
		}

		#endregion

		/// <summary>
		/// Different code pairs can give the same sum, so the hash code may collide. Equals still
		/// compares both codes separately.
		/// </summary>
		public static implicit operator int (X10Address addr)
		{
			return (byte)addr._houseCode + (byte)addr._unitCode;
		}

      public static X10Address FromBytes(byte[] addressBytes)
      {
         return FromBytes(addressBytes, 0);
      }

      /// <summary>
      /// Only the byte at offset is read, so the array needs at least offset + 1 bytes. For
      /// example, 0x3A gives a house value of 3 and a unit value of 0x0A. The method returns null
      /// if either value has no matching code.
      /// </summary>
      public static X10Address FromBytes(byte[] addressBytes, int offset)
      {
         if (addressBytes.Length < 1 + offset)
         {
            throw new ArgumentException("There is at least 1 bytes required for a X10 Address","addressBytes");
         }

         byte hc = (byte)(addressBytes[offset] >> 4);
         byte uc = (byte)(addressBytes[offset] & 0x0F);

         X10HouseCodes houseCode = X10HouseCodes.FromByte(hc);
         X10UnitCodes unitCode = X10UnitCodes.FromByte(uc);

         if (houseCode != null && unitCode != null)
         {
            return new X10Address(houseCode, unitCode);
         }

         return null;
      }

   }
}
