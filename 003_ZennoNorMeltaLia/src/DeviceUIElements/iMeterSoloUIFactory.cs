namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Creates UI controls for an iMeter: an energy meter, shown like the energy display.
    /// </summary>
    internal class iMeterSoloUIFactory : EneryDisplayUIFactory
    {
    }
}
