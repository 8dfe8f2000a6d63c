namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Status display of a load controller: its status and description, and a refresh button.
    /// </summary>
    public class LoadControllerStatusDisplay : DeviceStatusDisplay
    {
    }
}
