/*
 * Converts between hexadecimal text and byte arrays, two characters for each byte, in both
 * directions.
 */
using System;
using System.Text;

namespace ZennoNor.Utilities {
    public class SmartConverter {
        /// <summary>
        /// Text of odd length gets a leading zero, so "ABC" becomes "0ABC" and yields the bytes
        /// 0x0A and 0xBC.
        /// </summary>
        public static byte[] HexStringToByteArray(string hexString) {
            if ((hexString.Length % 2) != 0) {
                hexString = "0" + hexString;
            }
            byte[] result = new byte[hexString.Length / 2];
            byte[] asciiTable = new byte[] {
                0,  // '0'
                1,  // '1'
                2,  // '2'
                3,  // '3'
                4,  // '4'
                5,  // '5'
                6,  // '6'
                7,  // '7'
                8,  // '8'
                9,  // '9'
                0,  // ':'
                0,  // ';'
                0,  // '<'
                0,  // '='
                0,  // '>'
                0,  // '?'
                0,  // '@'
                10, // A
                11, // B
                12, // C
                13, // D
                14, // E
                15, // F
            };
            // Any exception, such as a character outside the table's range, ends the loop
            // silently; the bytes converted so far are returned and the rest stay zero.
            try {
                int i = 0;
                int j = 0;
                while (j < hexString.Length) {
                    // Each character is upper-cased and offset from '0' to index the table.
                    // Example: "a1" gives 'A' minus '0' = 17, which maps to 10, and '1' minus '0'
                    // = 1, which maps to 1; so (10 << 4) + 1 = 161 = 0xA1.
                    result[i] = (byte)((asciiTable[Char.ToUpper(hexString[j]) - '0'] << 4) + asciiTable[Char.ToUpper(hexString[j + 1]) - '0']);
                    j += 2;
                    i++;
                }
            } catch { }
            return result;
        }

        public static string ByteArrayToHexString(byte[] byteArray) {
            StringBuilder builder = new StringBuilder();
            // A null array yields an empty string; otherwise each byte adds two uppercase digits,
            // so the bytes 0x0A and 0xBC give "0ABC".
            if (byteArray != null) {
                for (int i = 0; i < byteArray.Length; i++) {
                    builder.AppendFormat("{0:X2}", byteArray[i]);
                }
            }
            return builder.ToString();
        }
    }
}
