/*
 * Models an X10 command, which pairs a house code with a command code. GetBytes encodes it as two
 * bytes for sending, and FromBytes decodes one received byte, taking the house code from the high
 * nibble and the command from the low nibble.
 */
using System;

namespace ZennoNor.X10
{
	/// <summary>
	/// Class that models a X10 command
	/// </summary>
	public class X10Command
	{
      private X10HouseCodes _houseCode = X10HouseCodes.InvalidHouseCode;
      private X10Commands _command = X10Commands.InvalidCommand;

      public X10Command(X10HouseCodes hc, X10Commands xc)
		{
			_command = xc;
			_houseCode = hc;
		}

		public override string ToString()
		{
			return (_houseCode != null ? _houseCode.ToString() : " ") + (_command != null ? _command.ToString() : " ");
		}

		public X10HouseCodes HouseCode
		{
			get {return _houseCode;}
		}

		public X10Commands Command
		{
			get { return _command;}
		}

		/// <summary>
		/// Returns null when either part is missing or invalid. Otherwise the first byte is the sum
		/// of both byte values, and the second byte is 0x80, where an address writes 0.
		/// </summary>
		public byte[] GetBytes()
		{
			if (_houseCode == null || _command == null || _houseCode == X10HouseCodes.InvalidHouseCode || _command == X10Commands.InvalidCommand)
			{
				return null;
			}

			return new byte[] {(byte)((byte)_houseCode + (byte)_command), 0x80};
		}

      public static X10Command FromBytes(byte[] commandBytes)
      {
         return FromBytes(commandBytes, 0);

      }

      /// <summary>
      /// Needs offset + 1 bytes and reads only the byte at offset. Returns null if either nibble
      /// has no matching code.
      /// </summary>
      public static X10Command FromBytes(byte[] commandBytes, int offset)
      {
         if (commandBytes.Length < 1 + offset)
         {
            throw new ArgumentException("There is at least 1 bytes required for a X10 Comand", "commandBytes");
         }

         byte hc = (byte)(commandBytes[offset] >> 4);
         byte uc = (byte)(commandBytes[offset] & 0x0F);

         X10HouseCodes houseCode = X10HouseCodes.FromByte(hc);
         X10Commands command = X10Commands.FromByte(uc);

         if (houseCode != null && command != null)
         {
            return new X10Command(houseCode, command);
         }

         return null;
      }

   }
}
