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
}
