/*
 * Groups one device's address, its category, subcategory and firmware info, and its product key
 * into a single object that can only be read after construction. Each field starts at its type's
 * Invalid sentinel, and the three-argument constructor replaces a field only when the matching
 * argument is not null. ToString joins the three parts into a single line of text.
 */
using System.Text;

namespace ZennoNor.Gallalix
{
    public class GallalixDeviceIdentity
    {
        GallalixAddress _address = GallalixAddress.InvalidAddress;
        GallalixDeviceInfo _deviceInfo = GallalixDeviceInfo.InvalidDeviceInfo;
        GallalixProductKey _productKey = GallalixProductKey.InvalidProductKey;

        public GallalixDeviceIdentity()
        {
        }
        public GallalixDeviceIdentity(GallalixAddress address, GallalixDeviceInfo deviceInfo, GallalixProductKey productKey)
        {
            // A null argument leaves that field at its Invalid sentinel instead of storing null.
            if (address != null)
            {
                _address = address;
            }
            if (deviceInfo != null)
            {
                _deviceInfo = deviceInfo;
            }
            if (productKey != null)
            {
                _productKey = productKey;
            }
        }

        public GallalixAddress Address
        {
            get
            {
                return _address;
            }
        }
        public GallalixDeviceInfo DeviceInfo
        {
            get
            {
                return _deviceInfo;
            }
        }
        public GallalixProductKey ProductKey
        {
            get
            {
                return _productKey;
            }
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // Builds text such as "Address:<address> - <device info> - IPK:<product key>"; the
            // device info part comes from its own ToString.
            result.Append("Address:");
            result.Append((string)_address);
            result.Append(" - ");
            result.Append(_deviceInfo);
            result.Append(" - IPK:");
            result.Append((string)_productKey);
            return result.ToString();
        }

    }
}
