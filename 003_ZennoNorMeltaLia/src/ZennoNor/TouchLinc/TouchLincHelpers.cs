/*
 * Enums for request types with fixed byte values, for TouchLinc item kinds, and for FanLinc device
 * subtypes.
 */
namespace ZennoNor.TouchLinc
{
    #region Enums
    public enum RequestType:byte
    {
        SaveConfig = 1, SaveDB = 2, Text = 3
    }
    #endregion

    #region TouchLinc Stuff
    public enum TouchLincItemType
    {
        Room, Device, Event, Camera, Scene
    }
    #endregion
}

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public enum DeviceSubType
    {
        None, FanLincLight, FanLincMotor
    }
}
