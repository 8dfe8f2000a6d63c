/*
 * Wraps a one-byte temperature held in half-degree steps, so byte 145 stands for 72.5. DisplayName
 * and TrueValue turn the byte into degrees, and FromTempString goes the other way from decimal
 * text, clamping into the byte range. The bytes 0x00 and 0xff are also the minimum and maximum
 * instances, which DisplayName shows as "--". Equality and hashing use only the byte. FromString
 * and the string conversions work on Converter's text for the byte, not on degrees.
 */
using System;
using System.Globalization;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
    public class GallalixTemperature
    {
        #region Variables
        private byte _temp;

        private static GallalixTemperature _minimumTemp;
        private static GallalixTemperature _maximumTemp;
        #endregion

        #region Constructors & Destructors

        public GallalixTemperature(byte temp)
        {
            _temp = temp;
        }

        /// <summary>
        /// A null argument throws NullReferenceException.
        /// </summary>
        public GallalixTemperature(GallalixTemperature temp)
        {
            _temp = temp._temp;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            return StringTemperature();
        }

        public override int GetHashCode()
        {
            return _temp.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            GallalixTemperature other = obj as GallalixTemperature;
            if (other == null)
            {
                return false;
            }
            return this == other;
        }

        public bool Equals(GallalixTemperature it)
        {
            return this == it;
        }

        /// <summary>
        /// StringTemperature
        /// </summary>
        /// <returns>The ascii string for the Temperature</returns>
        public string StringTemperature()
        {
            return Converter.StringFromByte(_temp);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a displayable version of the temperature
        /// </summary>
        /// <remarks>The textual representation of the temperature for display</remarks>
        public string DisplayName
        {
            get
            {
                // Either bound hides the reading; for example, FromTempString("200") clamps to
                // 0xff, which shows as "--".
                if ((_temp == MaximumTemperature) || (_temp == MinimumTemperature))
                {
                    return "--";
                }
                else
                {
                    // Halves the byte, so 145 gives 72.5. string.Format uses the current culture,
                    // which decides the decimal separator.
                    double displayTemp = _temp / 2.0;
                    return string.Format("{0}", displayTemp);
                }
            }
        }

        /// <summary>
        /// Gets the actual value
        /// </summary>
        /// <remarks>The value of the temperature (0.5 degree resolution)</remarks>
        public byte TrueValue
        {
            get
            {
                Double temp = _temp / 2.0;

                // Rounds half up to whole degrees: 145 gives 72.5 and then 73, 144 gives 72, and
                // 255 gives 128.
                return (byte)Math.Floor(temp + 0.5);
            }
        }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// Runs after the static field initializers. MinimumTemperature and MaximumTemperature
        /// return these same shared instances on every call.
        /// </summary>
        static GallalixTemperature()
        {
            _maximumTemp = 0xff;
            _minimumTemp = 0x00;
        }

        public static GallalixTemperature MinimumTemperature
        {
            get { return _minimumTemp; }
        }

        public static GallalixTemperature MaximumTemperature
        {
            get { return _maximumTemp; }
        }

        // 68 and 76 degrees, in half-degree steps: the default heat and cool set points.
        public static readonly GallalixTemperature T68 = new GallalixTemperature((byte)136);
        public static readonly GallalixTemperature T76 = new GallalixTemperature((byte)152);

        public static GallalixTemperature FromTempString(string it)
        {
            double res = 0.0;
            bool tryResult = false;

            // A null format provider means the current culture decides which decimal separator is
            // accepted. Text that does not parse returns null rather than throwing as FromString
            // does.
            tryResult = double.TryParse(it, NumberStyles.Number, null, out res);
            if (tryResult == true)
            {
                // Converts degrees to half-degree steps and clamps to 0..255 before the cast.
                // "72.3" gives 144.6 and then 144, since the cast drops the fraction; "-5" gives 0
                // and "200" gives 255.
                double scaled = res * 2;
                if (scaled > (byte)MaximumTemperature)
                    scaled = (byte)MaximumTemperature;

                if (scaled < (byte)MinimumTemperature)
                    scaled = (byte)MinimumTemperature;

                byte result = (byte)scaled;
                return (GallalixTemperature)result;
            }
            else
                return null;
        }

        public static GallalixTemperature FromString(string it)
        {
            GallalixTemperature result = null;
            byte byteResult = 0x00;
            bool tryResult = false;

            // Converter.TryByteFromHex yields the raw byte, not degrees; failure throws
            // ArgumentException naming "Temperature".
            tryResult = Converter.TryByteFromHex(it, out byteResult);
            if (tryResult == true)
            {
                result = new GallalixTemperature(byteResult);
            }

            if (result == null)
            {
                string msg = string.Format("Provided temperature is not in the right format.");
                throw new System.ArgumentException(msg, "Temperature");
            }
            return result;
        }
        #endregion

        #region Operators

        /// <summary>
        /// Object casts stop the null checks from re-entering this operator; only the bytes are
        /// compared.
        /// </summary>
        public static bool operator ==(GallalixTemperature lhs, GallalixTemperature rhs)
        {
            /* Equal if they are both null */
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            /* Equal if one is null and one is not */
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }

            return (lhs._temp == rhs._temp);
        }

        public static bool operator !=(GallalixTemperature lhs, GallalixTemperature rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Throws NullReferenceException for a null instance.
        /// </summary>
        public static implicit operator byte(GallalixTemperature it)
        {
            return it._temp;
        }
        public static implicit operator string(GallalixTemperature it)
        {
            return it.StringTemperature();
        }

        public static implicit operator GallalixTemperature(byte it)
        {
            return new GallalixTemperature(it);
        }

        public static implicit operator GallalixTemperature(string it)
        {
            return FromString(it);
        }

        #endregion
    }
}
