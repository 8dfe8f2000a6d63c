namespace ZennoNor.Gallalix
{
    /// <summary>
    /// These byte values are sent to the device as command codes, so they must not be renumbered.
    /// </summary>
    public enum GallalixDeviceCommand : byte
	{			
        Ping = 0x0F,                                    // Init - ping the peripheral
        ProductIDRequest = 0x10,                        // Init - request product key
        ProductDataRequest = 0x03,                      // Init - requests product type
        GetGallalixEngineVersion = 0x0d,                 // Init - check the type of engine in the device

        /// <summary>
        /// The paired cmd2 values are given in the trailing comments.
        /// </summary>
        SetButtonPressedResponder = 0x01,               // cmd2 = 0x01
        SetButtonPressedController = 0x02,              // cmd2 = 0x02
        SetAddress = 0x28,

        Peek = 0x2b,
        Poke = 0x29,

        // DB0
        ReadWriteAllLinkDB = 0x2F,                      // DB0 - read the entire DB

        // DB1
        ExtendedProperties = 0x2E,                      // cmd2 = 0x00
    }

    /// <summary>
    /// Values are wire bytes; Deleted is 0xFF, so a record with the link type 0xFF counts as
    /// deleted.
    /// </summary>
    public enum GallalixLinkTypes : byte
    {
        Responder = 0x00,
        Controller = 0x01,
        ResponderOrController = 0x03,
        Deleted = 0xFF
    }

    public enum MemberStatus : int
    {
        Linked = 0,
        LinkPending,
        DeletePending,
        ControllerMissing,
        ResponderMissing
    }

    /// <summary>
    /// All is 0, so an unset priority means All.
    /// </summary>
    public enum TaskPriority : int
    {
        All = 0,
        Normal,
        High
    }

    /// <summary>
    /// What the gateway made of a command: sent, acknowledged (Completed), refused or not tried.
    /// </summary>
    public enum GatewayCommandResult
    {
        None,
        Sent,
        Completed,
        Failed,
        FailedFromId,
        GatewayBusy,
        NoGatewayAvailable
    }

    public enum CoreStatus
    {
        Initializing,
        Ready,
        ShuttingDown,
        Closed
    }

    public enum GatewayStatus
    {
        NoGatewayAvailable,
        GatewayReady
    }

    public enum DatabaseStatus
    {
        None,
        Synchronized,
        PendingSynch,
        Synchronizing,
        DeviceReset
    }

    /// <summary>
    /// UnknownDevice is 0, so a device that was never reached reads as unknown.
    /// </summary>
    public enum DeviceStatus
    {
        UnknownDevice,
        Good,
        StatusPending,
        Unreachable
    }

    public enum DeviceEvent
    {
        PropertiesChanged,
        opFlagsChanged,
        DatabaseChanged,
        DisplayNameChange,
        GroupCountChanged,
        GroupNameChanged,
        RoomChanged,
        Modified,
        InUseListChanged
    }

    /// <summary>
    /// The values are the on-level bytes sent to the fan, so they must not be renumbered.
    /// </summary>
    public enum FanSpeed : byte
    {
        Off = 0x00,
        Low = 0x55,
        Medium = 0xAA,
        High = 0xFF
    }

    /// <summary>
    /// SixButton is another name of Six; Toggle is the eight-button layout, where every button
    /// toggles on its own instead of sharing an on/off pair.
    /// </summary>
    public enum ButtonMode
    {
        Four,
        Six,
        Eight,
        MasterMode,
        SixButton = Six,
        Toggle = Eight
    }

    public enum ButtonBehavior
    {
        ToggleMode,
        ScaleMode
    }

    public enum ButtonActions
    {
        Tap,
        Hold
    }

    public enum AllLinkCleanupStatus
    {
        Completed,
        Failed
    }

    public enum BackgroundTaskStatus
    {
        None,
        Queued,
        Started,
        Running,
        Paused,
        CancelRequested,
        Canceled,
        Completed,
        Failed
    }

    /// <summary>
    /// What a device type supports, read from its catalogue record.
    /// </summary>
    [System.Flags]
    public enum DeviceFeature
    {
        None = 0,
        KeypadBasedFirmware = 0x001,
        LedDimmable = 0x002,
        SpeakerSupport = 0x004,
        AppRetrySupport = 0x008,
        BlinkOnErrorSupport = 0x010,
        KeyBeep = 0x020,
        KeypadBlinkOnTx = 0x040,
        DetachableLoad = 0x080,
        ControllerOnly = 0x100,
        ResponderOnly = 0x200
    }

    /// <summary>
    /// The second command byte of the set-operating-flags command; the values go on the wire.
    /// </summary>
    public enum DeviceSetFlagCommand : byte
    {
        SetPowerlineON = 0x10,
        SetPowerlineOFF = 0x11,
        SetRadioON = 0x12,
        SetRadioOFF = 0x13,
        SetYakityYakON = 0x14,
        SetYakityYakOFF = 0x15,
        SetHopIfModifiedSyncON = 0x16,
        SetHopIfModifiedSyncOFF = 0x17
    }
}
