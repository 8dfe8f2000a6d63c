namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for a micro module: the generic controls and icon, with the micro
    /// module's own properties panel.
    /// </summary>
    internal class MicroModuleUIFactory : GenericDeviceUIFactory
    {
        public override DevicePropertiesControl GetDevicePropertiesControl()
        {
            return null;
        }

        public override DevicePropertiesBase GetDevicePropertiesUI()
        {
            return new MicroProperties();
        }
    }
}
