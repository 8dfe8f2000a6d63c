/*
 * Enumerates three message kinds: direct standard, direct extended and group command.
 */
using ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public enum MessageType
    {
        DirectStandard, DirectExtended, GroupCommand
    }
}
