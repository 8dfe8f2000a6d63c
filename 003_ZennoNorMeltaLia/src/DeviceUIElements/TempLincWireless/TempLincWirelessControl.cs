namespace ZennoNor.MeltaLia.DeviceUIElements.TempLincWireless
{
    /// <summary>
    /// Control of a wireless thermostat: the TempLinc control, which serves any ITempLinc, battery
    /// operated or not.
    /// </summary>
    public class TempLincWirelessControl : TempLincControl
    {
    }
}
