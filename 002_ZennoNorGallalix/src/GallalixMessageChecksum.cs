/*
 * Computes and checks a one-byte message checksum: Command1, Command2 and Data[0] through Data[12]
 * are added together, and the checksum is the value that brings that total to zero modulo 256. It
 * is compared with Data[13].
 */
using ZennoNor.Gallalix;

namespace ZennoNor.Gallalix
{
	public class GallalixMessageChecksum
	{
		public GallalixMessageChecksum()
		{
		}

		public bool Checksum(GallalixExtendedMessage extMsg)
		{
			if(extMsg == null)
			{
				return false;
			}
			if(extMsg.Data == null)
			{
				return false;
			}
			if(extMsg.Data.Length < 14)
			{
				// not a valid length
				return false;
			}
			byte check = Calc(extMsg);
			return (check == extMsg.Data[13]);
		}

		public byte CalculateChecksum(GallalixExtendedMessage extMsg)
		{
			if(extMsg == null)
			{
				return 0;
			}
			if(extMsg.Data == null)
			{
				return 0;
			}
			if(extMsg.Data.Length < 14)
			{
				// not a valid length
				return 0;
			}
			return Calc(extMsg);
		}

		/// <summary>
		/// The result is the two's-complement negation of the sum's low byte. For example, Command1
		/// 0x2E with all other bytes zero gives 0x2E, then 0xD1 after the XOR, then 0xD2, and 0x2E
		/// + 0xD2 = 0x100.
		/// </summary>
		private byte Calc(GallalixExtendedMessage extMsg)
		{
			int sum = extMsg.Command1 + extMsg.Command2;
			for(int i = 0; i < 13; i++)
			{
				sum += extMsg.Data[i];
			}
		
			byte lsb = (byte)(sum ^ 0xFF);
			lsb = (byte)(lsb + 0x01);
			return lsb;
		}
	}
}
