namespace ZennoNor.Gallalix.Links
{
    /// <summary>
    /// This class contains static methods for copying and moving links
    /// </summary>
    public static class LinkCopyHelper
    {
        private static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");
        /// <summary>
        /// Links the link's responder to the given controller channel with the same response;
        /// without the responder's side only the controller's record is made.
        /// </summary>
        public static bool CopyLink(GallalixLink link, IGallalixControllerChannel channel)
        {
            if (link == null || channel == null || link.ControllerLink == null)
            {
                log.Error("Unable to copy link");
                return false;
            }

            if (link.ResponderLink == null)
                return channel.SaveLink(channel.CreateLink(link.ControllerLink.Responder));
            return Copy(link.ResponderLink, link.ResponderLink.Responder, channel);
        }

        /// <summary>
        /// Links the given responder channel to the link's controller with the same response;
        /// without the controller's side only the responder's record is made.
        /// </summary>
        public static bool CopyLink(GallalixLink link, IGallalixResponderChannel channel)
        {
            if (link == null || channel == null || link.ResponderLink == null)
            {
                log.Error("Unable to copy link");
                return false;
            }

            if (link.ControllerLink == null)
            {
                ResponderLink copy = channel.CreateLink(link.ResponderLink.Controller, link.ResponderLink.Group);
                copy.CopyValuesFrom(link.ResponderLink);
                return channel.SaveLink(copy);
            }
            return Copy(link.ResponderLink, channel, link.ControllerLink.Controller);
        }

        /// <summary>
        /// A copy to the given channel, then the link itself is deleted.
        /// </summary>
        public static bool MoveLink(GallalixLink link, IGallalixControllerChannel channel)
        {
            return CopyLink(link, channel) && GallalixCore.IGallalixCore.DeleteLink(link, true);
        }

        public static bool MoveLink(GallalixLink link, IGallalixResponderChannel channel)
        {
            return CopyLink(link, channel) && GallalixCore.IGallalixCore.DeleteLink(link, true);
        }

        /// <summary>
        /// A new link between the two channels carrying the given link's response where its kind
        /// allows, written to both devices.
        /// </summary>
        private static bool Copy(ResponderLink response, IGallalixResponderChannel responder, IGallalixControllerChannel controller)
        {
            GallalixLink copy = GallalixCore.IGallalixCore.CreateLink(responder, controller, false);
            if (copy == null)
                return false;
            copy.ResponderLink.CopyValuesFrom(response);
            if (!responder.SaveLink(copy.ResponderLink))
                return false;
            responder.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
            controller.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
            return true;
        }
    }
}
