using ZennoNor.MeltaLia.Properties;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a TriggerLinc, an open/close sensor like the door sensor: its
    /// channels are listed beside its picture, and it has its own compact properties panel.
    /// </summary>
    class TriggerLincUIFactory : DoorSensorUIFactory
    {
        public override DeviceChannels GetDeviceChannelsControl()
        {
            return new GenericDeviceChannels(Resources.doorsensor_64x64);
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new TriggerLincPropertiesMini();
        }
    }
}
