/*
 * Holds a brightness level as one byte from 0 (off) to 255 (full) and converts between that byte,
 * hex text and percentages. FromPercent and FromPercentString turn percentages into bytes by
 * rounding down, and DisplayName turns bytes back into a percentage by rounding up, so a value
 * such as 50% comes back as 50%. Equality and ordering compare the stored byte, and the static
 * constructor fills MinimumOnLevel, MaximumOnLevel and the '%' character array used for trimming.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class GallalixOnLevel  
    {
        private byte _onLevel;

        public GallalixOnLevel(byte onLevel)
        {
            _onLevel = onLevel;
        }
        public GallalixOnLevel(GallalixOnLevel onLevel)
        {
            _onLevel = onLevel._onLevel;
        }
        public override string ToString()
        {
            return StringOnLevel();
        }

        public override int GetHashCode()
        {
            // Hashes the byte, so equal levels hash alike.
            return _onLevel.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            GallalixOnLevel other;
            other = (obj as GallalixOnLevel);

            if ((object)other == null)
            {
                return false;
            }
            // Falls to operator ==, which compares the level bytes.
            return (this == other);
        }
        public bool Equals(GallalixOnLevel ol)
        {
            return (this == ol);
        }

        public string StringOnLevel()
        {
            return Converter.StringFromByte(_onLevel);
        }

        public string DisplayName
        {
            get
            {
                // 0 shows "Off" and 254 or 255 show "On"; every other byte becomes a percentage.
                if( _onLevel == 0 )
                {
                    return "Off";
                }
                if( _onLevel >= 254 )
                {
                    return "On";
                }
                // Rounds up. For example, 128 gives 12800 / 255.0 = 50.2, so 51%; 1 gives 0.39, so
                // 1%; 253 gives 99.2, so 100%.
                double level = _onLevel * 100 / 255.0;
                int percent = (int)Math.Ceiling(level);
                 return string.Format("{0}%", percent);
            }
        }
        
        static GallalixOnLevel()
        {
            _percent = new char[] { '%' };
            // Both bounds become new instances through the implicit byte conversion.
            _maximumOnLevel = (byte)255;
            _minimumOnLevel = (byte)0;
        }
        public static GallalixOnLevel MinimumOnLevel
        {
            get
            {
                return _minimumOnLevel;
            }
        }
        public static GallalixOnLevel MaximumOnLevel
        {
            get
            {
                return _maximumOnLevel;
            }
        }

        public static GallalixOnLevel FromString(string ol)
        {
            GallalixOnLevel result = null;
            byte _onLevelByte=0;
            bool _success=false;

            // Only hex text is accepted, and text that fails to parse throws ArgumentException
            // instead of returning null.
            _success = Converter.TryByteFromHex(ol, out _onLevelByte);
            if (_success)
            {
                result = new GallalixOnLevel(_onLevelByte);
            }
            if( result == null)
            {
                string message = string.Format("Provided on level is not in the right format.");
                throw new ArgumentException(message, "OnLevel"); 
            }
            return result;
        }
        /// <summary>
        /// Converts from a percentage to an on level.
        /// </summary>
        /// <param name="percent">The percent to convert</param>
        /// <returns>The insteon on level for this percentage level.</returns>
        public static GallalixOnLevel FromPercent(int percent)
        {
            if (percent > 100)
            {
                // Values outside 0 to 100 are clamped to the full byte range instead of rejected.
                return new GallalixOnLevel((byte)255);
            }
            else if (percent < 0)
            {
                return new GallalixOnLevel((byte)0);
            }

            // Rounds down. For example, 50 gives 127.5, so 127, which DisplayName shows as 50%;
            // 100 gives exactly 255.
            double levelD = (percent * 255 / 100.0);
            // OnLevel is the floor of the percent.
            byte level = (byte)Math.Floor(levelD);

            return new GallalixOnLevel(level);
        }
        /// <summary>
        /// Converts from a string percentage - ie 55% or 99 or 100
        /// </summary>
        /// <param name="percentS">The string to convert</param>
        /// <returns>An Instone on level that represents this percentage.</returns>
        public static GallalixOnLevel FromPercentString(string percentS)
        {
            int percent=0;
            // Upper-casing lets "on", "On" and "ON" all match. A null string throws here.
            percentS = percentS.ToUpper();
            if (percentS == "ON")
            {
                // FromPercent turns 100 into 255 and 0 into 0.
                percent = 100;
            }
            else if (percentS == "OFF")
            {
                percent = 0;
            }
            else
            {
                // remove % if present.
                percentS = percentS.Trim(_percent);
                bool _success;
                _success = int.TryParse(percentS, out percent);
                // Something is wrong, this is not able to be converted.
                if (!_success)
                {
                    // Text that does not parse returns null here, unlike FromString, which throws.
                    return null;
                }
            }
            return FromPercent(percent);
        }

        private static GallalixOnLevel _minimumOnLevel;
        private static GallalixOnLevel _maximumOnLevel;
        static char[] _percent;
        
        public static bool operator ==(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            // Matching references, including two nulls, are equal before any field is read.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            return ((lhs._onLevel == rhs._onLevel));
        }
        public static bool operator !=(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            return (!(lhs == rhs));
        }
        public static bool operator >(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            // The same reference, including two nulls, is never strictly greater, and a null on
            // either side also returns false without throwing.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return false;
            }
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            return ((lhs._onLevel > rhs._onLevel));
           
        }
        public static bool operator <(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            // Same null handling as >: null on either side returns false.
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return false;
            }
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            return (lhs._onLevel < rhs._onLevel);
            
        }
        public static bool operator >=(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            // Unlike > and <, this reads both fields directly, so a null on either side throws.
            return (lhs._onLevel >= rhs._onLevel);
        }
        public static bool operator <=(GallalixOnLevel lhs, GallalixOnLevel rhs)
        {
            // Also reads both fields without a null check, so null throws.
            return (lhs._onLevel <= rhs._onLevel);
        }
        public static implicit operator byte(GallalixOnLevel ol)
        {
            // A null level throws here.
            return ol._onLevel;
        }
        public static implicit operator string(GallalixOnLevel ol)
        {
            return ol.StringOnLevel();
        }

        public static implicit operator GallalixOnLevel(byte ol)
        {
            return new GallalixOnLevel(ol);
        }
        public static implicit operator GallalixOnLevel(string ol)
        {
            // Parses hex through FromString, so text that does not parse throws, not returns null.
            return FromString(ol);
        }
    }
}
