/*
 * Holds a device's category, subcategory and firmware version and builds them from three
 * consecutive bytes in FromBytes. The static constructor makes InvalidDeviceInfo with 255 in each
 * byte, so its category equals both InvalidCategory and UNSPECIFIED. The setters let callers
 * change each part after construction. Validate returns true for every instance, so IsValid is
 * true even for InvalidDeviceInfo.
 */
using System;
using System.Text;



namespace ZennoNor.Gallalix
{
    public class GallalixDeviceInfo
    {
        private GallalixCategory _category = GallalixCategory.InvalidCategory;
        private GallalixSubcategory _subCategory = GallalixSubcategory.InvalidSubcategory;
        private GallalixFirmware _firmwareVersion;

        /// <summary>
        /// Stores the arguments as given, with no null check on category or subcategory.
        /// </summary>
        public GallalixDeviceInfo(GallalixCategory category, GallalixSubcategory subcategory, GallalixFirmware firmwareVersion)
        {
            _category = category;
            _subCategory = subcategory;
            _firmwareVersion = firmwareVersion;
        }
        /// <summary>
        /// Copies the three references; GallalixFirmware is a struct, so the firmware value is
        /// copied with it.
        /// </summary>
        public GallalixDeviceInfo(GallalixDeviceInfo info)
        {
            _category = info._category;
            _subCategory = info._subCategory;
            _firmwareVersion = info._firmwareVersion;
        }

        public GallalixCategory Category
        {
            get
            {
                return _category;    
            }
            set
            {
                _category = value;
            }
        }

        public GallalixSubcategory SubCategory
        {
            get
            {
                return _subCategory;
            }
            set
            {
                _subCategory = value;
            }
        }
        public GallalixFirmware FirmwareVersion
        {
            get
            {
                return _firmwareVersion;
            }
            set
            {
                _firmwareVersion = value;
            }
        }

        public string CategoryDisplayName
        {
            get
            {
                // GallalixCategory is not IFormattable, so the X2 specifier has no effect and the
                // text comes from its ToString.
                return (string.Format("Category {0:X2}", _category));
            }
        }

        public string SubCategoryDisplayName
        {
            get
            {
                return (string.Format("SubCategory {0:x2}", _subCategory));
            }
        }


        public bool IsValid
        {
            get
            {
                return Validate();
            }
        }

        public bool Validate()
        {
            return true;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append("Category:");
            result.Append(_category.ToString());
            result.Append(" Subcategory:");
            result.Append(_subCategory.ToString());
            // Writes the internal firmware byte as two upper-case hex digits, so 0x2A gives
            // "0X2A"; TopLevel is not shown.
            result.AppendFormat(" Firmware version:0X{0:X2}", _firmwareVersion.Firmware);

            return result.ToString();
        }

        private static GallalixDeviceInfo _invalidDevceInfo;
        static GallalixDeviceInfo()
        {
            // The bytes become a category and a subcategory through implicit conversions; 255 for
            // the category equals InvalidCategory.
            _invalidDevceInfo = new GallalixDeviceInfo((byte)255, (byte)255, new GallalixFirmware(255, string.Empty));            
        }
        public static GallalixDeviceInfo InvalidDeviceInfo
        {
            get
            {
                return _invalidDevceInfo;
            }
        }
        public static GallalixDeviceInfo FromBytes(byte[] infoBytes)
        {
            return FromBytes(infoBytes, 0);
        }

        public static GallalixDeviceInfo FromBytes(byte[] infoBytes, int startIndex)
        {
            // Needs three bytes from startIndex onward: with startIndex 2, a 5-byte array is the
            // shortest accepted.
            if (infoBytes.Length < 3 + startIndex)
            {
                throw new ArgumentException("At least 6 bytes required for device info.", "infoBytes");
            }
            // Reads category, subcategory and firmware in that order. For example, {0x01, 0x20,
            // 0x41} gives category 01, subcategory 20 and firmware 0x41, with an empty TopLevel.
            GallalixDeviceInfo result = new GallalixDeviceInfo(infoBytes[0 + startIndex], infoBytes[1 + startIndex], new GallalixFirmware(infoBytes[2 + startIndex], string.Empty));

            return result;
        }
    }
}
