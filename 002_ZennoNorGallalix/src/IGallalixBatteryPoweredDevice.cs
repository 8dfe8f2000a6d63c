namespace ZennoNor.Gallalix
{
    /// <summary>
    /// A device that runs on batteries and sleeps: it can only be written to while it is awake.
    /// </summary>
    public interface IGallalixBatteryPoweredDevice
    {
        /// <summary>
        /// When true, the pending settings are written the next time the device wakes up.
        /// </summary>
        bool SyncOnNextActivation { get; set; }
    }
}
