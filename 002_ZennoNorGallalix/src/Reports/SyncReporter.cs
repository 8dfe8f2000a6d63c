using System;
using System.Net.Sockets;

using ZennoNor.Settings;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Links;

namespace ZennoNor.Gallalix.Reports
{
    // Track changes made to setting files so that future
    // log generation can report on changes made outside of
    // the application by a user.
    // This delegate is executed when some source has recorded a difference
    // between the current file and the saved baseline.
    public delegate void OnSettingChangeFound( SettingChange change);
    /// <summary>
    /// SameDelta is separate from Succeeded and Failed; Unknown is 0, the default.
    /// </summary>
    public enum TaskStatus
    {
        Unknown,
        SameDelta,
        Succeeded,
        Failed,
        InProgress
    }

    public enum TaskType
    {
        Unknown,
        DatabaseSync,
        PropertySync
    }

    /// <summary>
    /// Only code in this assembly can implement it. Attempt is held as a string.
    /// </summary>
    interface ISyncStatistics
    {
        string IID { get; set; }
        string DeviceName { get; set; }
        string Attempt { get; set; }    
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
        TaskType Type { get; set; }
        TaskStatus Status { get; set; }
    }
}
