/*
 * Keeps a fan responder link's speed in two forms, a FanSpeed value and a raw byte, and keeps them
 * in step whichever one is set. Copying is allowed only from another fan link.
 */
namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Fan Link contains all information about and Gallalix responder fan link
    /// </summary>
    public class FanLink : ResponderLink
    {
        protected FanSpeed _speed = FanSpeed.Medium;
        /// <summary>
        /// Starts at 170 to agree with the Medium default, since 170 falls in the 128 to 254 band
        /// that SpeedByte maps to Medium.
        /// </summary>
        protected byte _speedByte = 170;

        public FanLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, FanSpeed speed)
            : base(channel, controller, status, group)
        {
            Speed = speed;
        }

        public FanLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, byte speed)
            : base(channel, controller, status, group)
        {
            SpeedByte = speed;
        }

        /// <summary>
        /// gets or sets the responder links fan speed
        /// </summary>
        public FanSpeed Speed
        {
            get
            {
                return _speed;
            }

            set
            {
                _speed = value;
                // The byte takes whatever underlying number the FanSpeed member carries, so the
                // two forms agree only as far as the enum's numbers fit the SpeedByte bands.
                _speedByte = (byte)value;
            }
        }

        public byte SpeedByte
        {
            get
            {
                return _speedByte;
            }

            set
            {
                // The raw byte is stored unchanged and the enum is derived from bands: 255 gives
                // High, 128 to 254 Medium, 1 to 127 Low and 0 Off. For example, 200 stores 200 and
                // sets Medium.
                _speedByte = value;
                if (value > 254)
                {
                    _speed = FanSpeed.High;
                }
                else if (value > 127)
                {
                    _speed = FanSpeed.Medium;
                }
                else if (value > 0)
                {
                    _speed = FanSpeed.Low;
                }
                else
                {
                    _speed = FanSpeed.Off;
                }
            }
        }

        public override bool CopyValuesFrom(ResponderLink link)
        {
            FanLink fanLink = link as FanLink;

            if (fanLink != null)
            {
                // Both the speed enum and _speedByte are copied, so SpeedByte stays consistent
                // with Speed.
                _speed = fanLink._speed;
                _speedByte = fanLink._speedByte;
                return true;
            }

            return false;
        }

        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return ((link as FanLink) != null);
        }
    }
}
