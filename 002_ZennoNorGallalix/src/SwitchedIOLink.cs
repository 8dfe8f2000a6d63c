namespace ZennoNor.Gallalix
{
    /// <summary>
    /// SwitchedIOLink contains all of the information about an gallalix responder link
    /// </summary>
    public class SwitchedIOLink : ResponderLink
    {
        protected bool _on = true;

        /// <summary>
        /// The third data byte is fixed at 1 by this constructor; use the other overload to keep a
        /// stored value.
        /// </summary>
        public SwitchedIOLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, bool on)
            : base(channel, controller, status, group)
        {
            _on = on;
            _data3 = 1;
        }

        public SwitchedIOLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, bool on, byte data3)
            : base(channel, controller, status, group)
        {
            _on = on;
            _data3 = data3;
        }

        /// <summary>
        /// gets or sets the state of the link
        /// </summary>
        public bool On
        {
            get
            {
                return _on;
            }

            set
            {
                _on = value;
            }
        }

        /// <summary>
        /// gets or sets the state of the link
        /// to the inverse of the on state
        /// </summary>
        public bool Off
        {
            get
            {
                return !_on;
            }

            set
            {
                _on = !value;
            }
        }

        /// <summary>
        /// Copies only the on/off state; _data3 keeps its current value.
        /// </summary>
        public override bool CopyValuesFrom(ResponderLink link)
        {
            SwitchedIOLink switchLink = link as SwitchedIOLink;

            if (switchLink != null)
            {
                _on = switchLink._on;
                return true;
            }

            return false;
        }

        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return ((link as SwitchedIOLink) != null);
        }
    }
}
