namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Unknown is 255 so that it stays apart from the real fan codes 0 and 1.
    /// </summary>
    public enum TempLincFan : byte
    { 
        Auto = 0,
        On = 1,
        Unknown = 255
    }

    /// <summary>
    /// Unknown is 255, above every real mode code.
    /// </summary>
    public enum TempLincMode : byte
    {
        Off = 0,
        Auto = 1,
        Heat = 2,
        Cool = 3,
        TimeOfDay = 4,
        Unknown = 255
    }

    // These enums directly map their values to the low-order byte of the corresponding GALLALIX database locations.

    public enum ThermostatBroadcast : byte
    {
        /// <summary>
        /// Unknown is 0, which is not one of the database location bytes listed here.
        /// </summary>
        Unknown = 0x00,
        TemperatureChanged = 0x6E,
        HumidityChanged = 0x6F,
        ModeChanged = 0x70,
        CoolSetpointChanged = 0x71,
        HeatSetPointChanged = 0x72
    }
}
