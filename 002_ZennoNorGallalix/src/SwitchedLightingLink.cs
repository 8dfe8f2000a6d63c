/*
 * Responder link for an on/off light. It holds one on flag, shown both as On and as its inverse
 * Off, plus the inherited _data3 byte. Values can be copied from another switched link, which
 * copies both fields, or from a dimmable link, which sets only the on flag from its level.
 */
namespace ZennoNor.Gallalix
{
	public class SwitchedLightingLink : ResponderLink
	{
		protected bool _on = true;

		public SwitchedLightingLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, bool on) : base(channel, controller, status, group)
		{
			_on = on;
			// This overload sets _data3 to 1. The other overload takes it from the caller.
			_data3 = 1;
		}

		public SwitchedLightingLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, bool on, byte data3) : base(channel, controller, status, group)
		{
			_on = on;
			_data3 = data3;
		}

		public bool On
		{
			get { return _on; }
			set { _on = value; }
		}

		/// <summary>
		/// Setting Off to true clears the on flag, and setting it to false sets the flag.
		/// </summary>
		public bool Off
		{
			get { return !_on; }
			set { _on = !value; }
		}

        public override bool CopyValuesFrom(ResponderLink link)
        {
            SwitchedLightingLink switchLink = link as SwitchedLightingLink;
            if (switchLink != null)
            {
                _on = switchLink._on;
                _data3 = switchLink._data3;
                return true;
            }
            DimmableLightingLink dimLink = link as DimmableLightingLink;
            if(dimLink != null)
            {
                // Any level other than MinimumOnLevel counts as on. _data3 keeps its current
                // value.
                _on = (dimLink.OnLevel == GallalixOnLevel.MinimumOnLevel) ? false : true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts exactly the two types that CopyValuesFrom handles, so the two methods agree.
        /// </summary>
        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return (link as SwitchedLightingLink != null) || (link as DimmableLightingLink != null);
        }
	}
}
