/*
 * Holds a locking responder link's link type byte and a reversed flag, and copies values only from
 * another locking link.
 */
namespace ZennoNor.Gallalix
{
    /// <summary>
    /// this class manages the information for a LockingLink
    /// </summary>
    public class LockingLink : ResponderLink
    {
        /// <summary>
        /// Defaults to 1, though the constructor always overwrites it with the caller's value.
        /// </summary>
        protected byte _linkType = 1;
        protected bool _reversed;

        public LockingLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, byte linkType)
            : base(channel, controller, status, group)
        {
            _linkType = linkType;
        }

        /// <summary>
        /// indicates the link type
        /// </summary>
        public byte LinkType
        {
            get
            {
                return _linkType;
            }
            set
            {
                _linkType = value;
            }
        }

        public bool ReversedLink
        {
            get
            {
                return _reversed;
            }
            set
            {
                _reversed = value;
            }
        }

        public override bool CopyValuesFrom(ResponderLink link)
        {
            LockingLink lockLink = link as LockingLink;

            if (lockLink != null)
            {
                // Only the link type is copied; this link's reversed flag is left as it was.
                _linkType = lockLink._linkType;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Accepts exactly the kinds CopyValuesFrom copies from: LockingLink and its subclasses.
        /// </summary>
        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return ((link as LockingLink) != null);
        }
    }
}
