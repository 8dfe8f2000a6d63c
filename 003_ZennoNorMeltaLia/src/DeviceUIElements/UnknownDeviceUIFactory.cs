namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Factory for no device at all (MeltaLiaManager hands it out for null): the generic controls
    /// and icon.
    /// </summary>
    internal class UnknownDeviceUIFactory : GenericDeviceUIFactory
    {
    }
}
