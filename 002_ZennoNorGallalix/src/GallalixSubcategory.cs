/*
 * Wraps a one-byte device subcategory code as a value-like object and gives named instances for
 * known codes. Equality, hashing and the text form depend only on that byte. Implicit conversions
 * let callers pass bytes or text where a subcategory is expected. Text goes through FromString,
 * which throws on input it can't convert.
 */
using System;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
    public class GallalixSubcategory
    {
        #region Variables
        private byte _subcategory;
        private static GallalixSubcategory _invalidSubcategory;

        #endregion

        #region Constructors & Destructors

        public GallalixSubcategory(byte subcategory)
        {
            _subcategory = subcategory;
        }

        /// <summary>
        /// Copies the code from another instance; a null argument throws NullReferenceException.
        /// </summary>
        public GallalixSubcategory(GallalixSubcategory subcategory)
        {
            _subcategory = subcategory._subcategory;
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            return StringSubcategory();
        }

        /// <summary>
        /// The as cast gives null for null and for other types, and both return false.
        /// </summary>
        public override bool Equals(object obj)
        {
            GallalixSubcategory other = obj as GallalixSubcategory;
            if (other == null)
            {
                return false;
            }
            return this == other;
        }

        /// <summary>
        /// Matches ==, which compares only the code.
        /// </summary>
        public override int GetHashCode()
        {
            return _subcategory.GetHashCode();
        }

        public bool Equals(GallalixSubcategory p)
        {
            return this == p;
        }

        /// <summary>
        /// Formats the code with Converter.StringFromByte; ToString and the implicit string
        /// conversion return this.
        /// </summary>
        public string StringSubcategory()
        {
            return Converter.StringFromByte(_subcategory);
        }

        #endregion

        /// <summary>
        /// Static field initializers, including the named subcategories, run before this body. The
        /// 0xFF instance is built through the implicit byte conversion.
        /// </summary>
        static GallalixSubcategory()
        {
            _invalidSubcategory = 0xFF;
        }

        public static GallalixSubcategory InvalidSubcategory
        {
            get { return _invalidSubcategory; }
        }

        // Subcategories of GallalixCategory.Gateways.
        public static readonly GallalixSubcategory GatewaysPLM = new GallalixSubcategory((byte)0x01);
        public static readonly GallalixSubcategory GatewaysAccessPoint = new GallalixSubcategory((byte)0x02);
        // Of GallalixCategory.GenericController: the two-button remotes.
        public static readonly GallalixSubcategory RemoteLincV2Zigbee = new GallalixSubcategory((byte)0x10);
        public static readonly GallalixSubcategory SL_RL212US = new GallalixSubcategory((byte)0x11);
        public static readonly GallalixSubcategory SL_RL212UK = new GallalixSubcategory((byte)0x12);
        // Of GallalixCategory.DIMMABLE_CONTROLLER.
        public static readonly GallalixSubcategory SIX_BUTTON_KEYPAD_DIMMER = new GallalixSubcategory((byte)0x06);
        // Of GallalixCategory.SENSORS_AND_ACTUATORS: the two I/O module models.
        public static readonly GallalixSubcategory IOLINC = new GallalixSubcategory((byte)0x00);
        /// <summary>
        /// Codes alone identify these entries: a zero byte from any source compares equal to
        /// IOLINC, and 0x0D compares equal to IOLINC_2.
        /// </summary>
        public static readonly GallalixSubcategory IOLINC_2 = new GallalixSubcategory((byte)0x0D);

        #region Public Static Methods
        /// <summary>
        /// Converts with Converter.TryByteFromHex and throws ArgumentException naming "Subcategory"
        /// when that fails, so it never returns null.
        /// </summary>
        public static GallalixSubcategory FromString(string subcategory)
        {
            GallalixSubcategory result = null;
            byte byteResult = 0x00;
            bool tryResult = false;

            tryResult = Converter.TryByteFromHex(subcategory, out byteResult);
            if (tryResult == false)
            {
                string msg = string.Format("Provided subcategory is not in the right format.");
                throw new System.ArgumentException(msg, "Subcategory");
            }
            result = new GallalixSubcategory(byteResult);

            return result;
        }

        #endregion

        #region Operators

        /// <summary>
        /// The object casts keep the null checks from calling this operator again; only the codes
        /// are compared.
        /// </summary>
        public static bool operator ==(GallalixSubcategory lhs, GallalixSubcategory rhs)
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

            return (lhs._subcategory == rhs._subcategory);
        }

        public static bool operator !=(GallalixSubcategory lhs, GallalixSubcategory rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// A null instance throws NullReferenceException here.
        /// </summary>
        public static implicit operator byte(GallalixSubcategory subcategory)
        {
            return subcategory._subcategory;
        }
        public static implicit operator string(GallalixSubcategory subcategory)
        {
            return subcategory.StringSubcategory();
        }

        public static implicit operator GallalixSubcategory(byte subcategory)
        {
            return new GallalixSubcategory(subcategory);
        }

        /// <summary>
        /// Unconvertible text makes this conversion throw ArgumentException.
        /// </summary>
        public static implicit operator GallalixSubcategory(string subcategory)
        {
            return FromString(subcategory);
        }

        #endregion
    }
}
