namespace ZennoNor.Gallalix
{
    public class ResponderLink
    {
        protected IGallalixResponderChannel _responderChannel;
        protected GallalixAddress _controller;
        protected GallalixGroup _group;
        /// <summary>
        /// Defaults to 1; subclasses that carry a third data byte overwrite it in their
        /// constructors.
        /// </summary>
        protected byte _data3 = 1;
        private LinkStatus _linkStatus;

        public ResponderLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group)
        {
            _responderChannel = channel;
            _group = group;
            _controller = controller;
            _linkStatus = status;
        }

        /// <summary>
        /// returns a pointer to the channel
        /// </summary>
        public IGallalixResponderChannel Responder
        {
            get
            {
                return _responderChannel;
            }
        }

        /// <summary>
        /// returns the gallalix address of the links controller
        /// </summary>
        public GallalixAddress Controller
        {
            get
            {
                return _controller;
            }
        }

        /// <summary>
        /// returns the group for this link
        /// </summary>
        public GallalixGroup Group
        {
            get
            {
                return _group;
            }
        }

        /// <summary>
        /// returns the third byte in the links database
        /// </summary>
        public byte Data3
        {
            get
            {
                return _data3;
            }
        }

        public LinkStatus LinkStatus
        {
            get
            {
                return _linkStatus;
            }
        }

        /// <summary>
        /// copies the attributes from the passed in responder link. It is overridden
        /// by all subclased links that have special attributes to copy.
        /// </summary>
        /// <param name="link">the link to copy attributes from</param>
        /// <returns>true if values where copied</returns>
        public virtual bool CopyValuesFrom(ResponderLink link)
        {
            // Returns false so that a plain ResponderLink never reports a successful copy.
            return false;
        }

        /// <summary>
        /// returns true if this object can copy the attributes from the passed in link
        /// </summary>
        /// <param name="link">the link to copy attributes from</param>
        public virtual bool CanCopyValuesFrom(ResponderLink link)
        {
            // A plain ResponderLink accepts no source link.
            return false;
        }
    }
}
