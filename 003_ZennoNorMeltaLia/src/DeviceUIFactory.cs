/*
 * Abstract source of the controls and icons a device needs in the UI, with defaults for the
 * control UI, the properties UI and the subcategory icon lookup.
 */
using System.Drawing;
using ZennoNor.MeltaLia.DeviceUIElements;

namespace ZennoNor.MeltaLia
{
    public abstract class DeviceUIFactory
    {

        public abstract DeviceChannels GetDeviceChannelsControl();

        public abstract DeviceDirectControl GetDeviceDirectControl();

        public abstract DevicePropertiesControl GetDevicePropertiesControl();

        public abstract Image GetDeviceIcon(byte size);

        public virtual Image GetDeviceIcon(byte size, byte subcat)
        {
            // The subcat argument is ignored unless a subclass overrides this.
            return GetDeviceIcon(size);
        }

        public virtual DeviceControlBase GetDeviceControlUI()
        {
            return new DirectControlUI();
        }

        public virtual DevicePropertiesBase GetDevicePropertiesUI()
        {
            return null;
        }

    }
}
