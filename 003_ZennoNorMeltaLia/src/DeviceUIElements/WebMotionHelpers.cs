/*
 * Status enums for image validity and for the outcome of an image request.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public enum ImageStatus
    {
        Unknown,
        Valid,
        Invalid
    }

    public enum WebMotionImageRequestStatus
    {
        Success,
        InvalidUri,
        InvalidContent,
        NotFound,
        TimedOut,
        Unauthorized,
        GeneralError,
    }

}
