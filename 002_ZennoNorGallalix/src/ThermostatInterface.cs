namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Tracks whether a stored link matches the one on the device. Unknown is 0, so a link that was
    /// never checked is not counted as Synchronized.
    /// </summary>
    public enum LinkStatus : int
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Synchronized with device.
        /// </summary>
        Synchronized,

        /// <summary>
        /// The local link is not matching the remote link, a write is pending.
        /// </summary>
        PendingWrite,
        
        /// <summary>
        /// Link has been deleted from local store, but not yet written to device.
        /// </summary>
        PendingDelete,

        /// <summary>
        /// Link is in the process of being modified.
        /// </summary>
        PendingUpdate
    }


    /// <summary>
    /// Pending is 0, so a default value is treated as not yet synchronised.
    /// </summary>
    public enum PropertyStatus : int
    {
        /// <summary>
        /// A Property is pending
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Device is synchronized
        /// </summary>
        Synchronized = 1
    }
}
