using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Pairs the device's internal firmware byte with the version string shown to users. The == and
    /// != operators and the hash look only at the firmware byte, so values with different display
    /// strings compare equal under them.
    /// </summary>
    public struct GallalixFirmware
    {
        /// <summary>
        /// The internal firmware version
        /// </summary>
        public byte Firmware;
        /// <summary>
        /// The firmware version that the user will see.
        /// </summary>
        public string TopLevel;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GallalixFirmware"/> struct.
        /// </summary>
        /// <param name="fw">Internal firmware version.</param>
        /// <param name="top">Top firmware version that will be displayed to a user.</param>
        public GallalixFirmware(byte fw, string top)
        {
            Firmware = fw;
            TopLevel = top;
        }

        public static bool operator ==(GallalixFirmware lhs, GallalixFirmware rhs)
        {
            return (lhs.Firmware == rhs.Firmware);
        }
        public static bool operator !=(GallalixFirmware lhs, GallalixFirmware rhs)
        {
            return !(lhs.Firmware == rhs.Firmware);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return Firmware.GetHashCode();
        }
    }
}
