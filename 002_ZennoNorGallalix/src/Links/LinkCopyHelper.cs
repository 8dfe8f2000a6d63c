namespace ZennoNor.Gallalix.Links
{
    /// <summary>
    /// This class contains static methods for copying and moving links
    /// </summary>
    public static class LinkCopyHelper
    {
        private static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");
        /// <summary>
        /// Only the argument check runs; every path returns false and no link is copied.
        /// </summary>
        public static bool CopyLink(GallalixLink link, IGallalixControllerChannel channel)
        {
            if (link == null || channel == null || link.ControllerLink == null)
            {
                log.Error("Unable to copy link");
                return false;
            }

            return false;
        }

        /// <summary>
        /// All remaining copy and move overloads return false without acting on their arguments.
        /// </summary>
        public static bool CopyLink(GallalixLink link, IGallalixResponderChannel channel)
        {
            return false;
        }

        public static bool MoveLink(GallalixLink link, IGallalixControllerChannel channel)
        {
            return false;
        }

        public static bool MoveLink(GallalixLink link, IGallalixResponderChannel channel)
        {
            return false;
        }
    }
}
