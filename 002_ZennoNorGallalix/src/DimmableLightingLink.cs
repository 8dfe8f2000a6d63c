/*
 * Holds a dimmable lighting responder link's on level and ramp rate on top of the shared responder
 * link data. These values can be taken from another dimmable link or translated from a switched
 * lighting link.
 */
namespace ZennoNor.Gallalix
{
    /// <summary>
    /// This class manages all of the information about an gallalix lighting responder link
    /// </summary>
    public class DimmableLightingLink : ResponderLink
    {
        protected GallalixRampRate _rampRate = GallalixRampRate.InvalidRampRate;
        protected GallalixOnLevel _onLevel = GallalixOnLevel.MaximumOnLevel;

        public DimmableLightingLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status,
            GallalixGroup group, GallalixOnLevel onLevel, GallalixRampRate rampRate)
                : base(channel, controller, status, group)
        {
            _onLevel = onLevel;
            _rampRate = rampRate;
            // The short constructor always stores 1 as the third data byte; the longer one takes
            // it from the caller.
            _data3 = 1;
        }

        public DimmableLightingLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status,
            GallalixGroup group, GallalixOnLevel onLevel, GallalixRampRate rampRate, byte data3)
                : base(channel, controller, status, group)
        {
            _onLevel = onLevel;
            _rampRate = rampRate;
            _data3 = data3;
        }

        /// <summary>
        /// gets or sets the responder lighting links ramp rate
        /// </summary>
        public GallalixRampRate RampRate
        {
            get
            {
                return _rampRate;
            }

            set
            {
                _rampRate = value;
            }
        }

        /// <summary>
        /// gets or sets the responder lighting links on level
        /// </summary>
        public GallalixOnLevel OnLevel
        {
            get
            {
                return _onLevel;
            }

            set
            {
                _onLevel = value;
            }
        }

        /// <summary>
        /// For any other link kind this returns false and leaves this link untouched, so callers
        /// can check the result or ask CanCopyValuesFrom first, which accepts the same two kinds.
        /// </summary>
        public override bool CopyValuesFrom(ResponderLink link)
        {
            DimmableLightingLink dlink = link as DimmableLightingLink;

            if (dlink != null)
            {
                _rampRate = dlink._rampRate;
                _onLevel = dlink._onLevel;
                // The source's third data byte is not copied; it is reset to 1 here and in the
                // switched branch.
                _data3 = 1;
                return true;
            }

            SwitchedLightingLink slink = link as SwitchedLightingLink;
            if (slink != null)
            {
                // A switched source maps onto the dimmable range: on becomes the maximum on level
                // and off becomes the minimum on level, with the maximum ramp rate either way.
                _onLevel = (slink.On) ? GallalixOnLevel.MaximumOnLevel : GallalixOnLevel.MinimumOnLevel;
                _rampRate = GallalixRampRate.MaximumRampRate;
                _data3 = 1;
                return true;
            }

            return false;
        }

        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return ((link as SwitchedLightingLink) != null || (link as DimmableLightingLink) != null);
        }
    }
}
