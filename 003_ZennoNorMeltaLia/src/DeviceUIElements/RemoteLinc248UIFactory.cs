/*
 * Supplies a RemoteLinc248 device's UI pieces: a channels control, a compact properties UI and
 * size-matched icons, while returning null for the direct-control and full properties controls, so
 * callers must cope with those being absent.
 */
using System.Windows.Forms;
using System.Drawing;

using ZennoNor.Utilities;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class RemoteLinc248UIFactory : DeviceUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new RemoteLinc248DeviceChannels();
        }

        public override DeviceDirectControl GetDeviceDirectControl()
        {
            return null;
        }

        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new RemoteLinc248PropertiesMini();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // For example, size 32 fails this check, passes the next one and returns the 32x32
            // bitmap; any size up to 24 gets 16x16.
            if (size > 48)
            {
                return Properties.Resources.rl248_64x64;
            }
            else if (size > 24)
            {
                return Properties.Resources.rl248_32x32;
            }
            else
            {
                Image retVal = Properties.Resources.rl248_16x16;
                // The tag records the resource name, and only the 16x16 image gets one.
                retVal.Tag = "rl248_16x16";
                return retVal;
            }
        }
    }
}
