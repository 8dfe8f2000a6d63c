namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Unknown is 0, so an unset mode never reads as Latching. Relay is another name of Latching.
    /// </summary>
    public enum IOLincModes
    {
        Unknown = 0,
        Latching,
        MomentaryA,
        MomentaryB,
        MomentaryC,
        Relay = Latching
    }
}
