using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Category is obtained from querying a device.  Categories are PLM defined and obtained from the
    /// documentation for the PLM.
    /// </summary>
    public class GallalixCategory
    {
        /// <summary>
        /// Single category byte; copies, equality and hashing use only this value.
        /// </summary>
        private byte _category;
        /// <summary>
        /// Constructs a Category from a byte.
        /// </summary>
        /// <param name="category">Category as a byte.</param>
        public GallalixCategory(byte category)
        {
            _category = category;
        }

        /// <summary>
        /// Constructs an Instone Category from another one.
        /// </summary>
        /// <param name="category">The Insteon category to copy</param>
        public GallalixCategory(GallalixCategory category)
        {
            _category = category._category;
        }

        public override string ToString()
        {
            return StringCategory();
        }

        public override int GetHashCode()
        {
            return _category.GetHashCode();
        }
        
        public override bool Equals(object obj)
        {
            GallalixCategory other;
            other = (obj as GallalixCategory);

            if ((object)other == null)
            {
                return false;
            }
            return (this == other);
        }
        public bool Equals(GallalixCategory p)
        {
            return (this == p);
        }

        /// <summary>
        /// Converts a category to a string format.
        /// </summary>
        /// <returns>The category formatted as a hex number.</returns>
        public string StringCategory()
        {
            return Converter.StringFromByte(_category);
        }

        /// <summary>
        /// The value 255 is reserved as the invalid category. The cast goes through the implicit
        /// byte conversion, which builds a new instance.
        /// </summary>
        static GallalixCategory()
        {
            _invalidCategory = (GallalixCategory)((byte)255);
        }

        /// <summary>
        /// An category that will represent an error condition or invalid conditions.
        /// </summary>
        public static GallalixCategory InvalidCategory
        {
            get
            {
                return _invalidCategory;
            }
        }

        /// <summary>
        /// The category of the gateways (modems and access points) that join a computer to the network.
        /// </summary>
        public static readonly GallalixCategory Gateways = new GallalixCategory((byte)0x03);

        /// <summary>
        /// The other categories the user interface tells apart: controllers (remotes and the
        /// like), dimmable lighting, sensors and actuators, and the catalogue's unspecified kinds
        /// (the generic record and the X10 device).
        /// </summary>
        public static readonly GallalixCategory GenericController = new GallalixCategory((byte)0x00);
        public static readonly GallalixCategory DIMMABLE_CONTROLLER = new GallalixCategory((byte)0x01);
        public static readonly GallalixCategory SENSORS_AND_ACTUATORS = new GallalixCategory((byte)0x07);
        public static readonly GallalixCategory UNSPECIFIED = new GallalixCategory((byte)0xFF);

        /// <summary>
        /// Converts a string to an GallalixCategory.  Currently supports just hex strings - 
        /// either #, #0 or 0X.
        /// </summary>
        /// <param name="category">The category to convert.</param>
        /// <returns>An Xsteon Category</returns>
        public static GallalixCategory FromString(string category)
        {
            GallalixCategory result = null;
            byte _categoryByte=0;
            bool _success=false;

            // Only hex is accepted here, with no decimal fallback as in GallalixCommand.FromString.
            // Bad input throws ArgumentException instead of returning InvalidCategory.
            _success = Converter.TryByteFromHex(category, out _categoryByte);
            if (!_success)
            {
                string message = string.Format("Provided category is not in the right format.");
                throw new ArgumentException(message, "Category");
            }
            result = new GallalixCategory(_categoryByte);
            return result;
        }

        private static GallalixCategory _invalidCategory;

        /// <summary>
        /// Equal when both are null or both hold the same byte. A null on only one side is unequal.
        /// </summary>
        public static bool operator ==(GallalixCategory lhs, GallalixCategory rhs)
        {
            if (Object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            return ((lhs._category == rhs._category));
        }
        public static bool operator !=(GallalixCategory lhs, GallalixCategory rhs)
        {
            return (!(lhs == rhs));
        }

        /// <summary>
        /// Dereferences the instance, so converting a null category throws.
        /// </summary>
        public static implicit operator byte(GallalixCategory category)
        {
            return category._category;
        }
        public static implicit operator string(GallalixCategory category)
        {
            return category.StringCategory();
        }

        public static implicit operator GallalixCategory(byte category)
        {
            return new GallalixCategory(category);
        }
        /// <summary>
        /// Lets a hex string be assigned directly. Malformed text throws ArgumentException from
        /// FromString.
        /// </summary>
        public static implicit operator GallalixCategory(string category)
        {
            return FromString(category);
        }
    }
}
