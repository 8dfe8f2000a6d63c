/*
 * Responder link for a thermostat, holding a mode and cool and heat setpoints. Bit 0x80 of the
 * mode byte is a separate flag exposed as LinkedToOff, and the lower seven bits keep the mode. A
 * new link defaults to InvalidMode, the maximum cool setpoint and the minimum heat setpoint unless
 * the constructor is given other values. Values can be copied only from another
 * TemperatureControlLink.
 */
using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
	public class TemperatureControlLink : ResponderLink
	{
		private ThermostatMode	_tMode			= ThermostatMode.InvalidMode;
		private GallalixTemperature	_coolTemp		= GallalixTemperature.MaximumTemperature;
		private GallalixTemperature	_heatTemp		= GallalixTemperature.MinimumTemperature;
	
		public TemperatureControlLink(IGallalixResponderChannel channel, GallalixAddress controller, LinkStatus status, GallalixGroup group, ThermostatMode mode, GallalixTemperature coolTemp, GallalixTemperature heatTemp) : base(channel, controller, status, group)
		{
			_tMode = mode;
			_coolTemp = coolTemp;
			_heatTemp = heatTemp;
		}

		/// <summary>
		/// The setter replaces the whole byte, including the 0x80 flag.
		/// </summary>
		public ThermostatMode ThermostatMode
		{
			get { return _tMode; }
			set { _tMode = value; }
		}

		/// <summary>
		/// Setting true ORs in 0x80, and setting false masks with 0x7F, so the lower seven bits
		/// survive. For example, 0x03 becomes 0x83, and 0x83 becomes 0x03. The result need not be a
		/// named ThermostatMode value.
		/// </summary>
		public bool LinkedToOff
		{
			get 
			{
                return (((byte)_tMode & 0x80) == 0x80);
			}
			set
			{
				if(value)
				{
					_tMode = (ThermostatMode)((byte)_tMode | 0x80);
				}
				else
				{
					_tMode = (ThermostatMode)((byte)_tMode & 0x7F);
				}
			}
		}

		public GallalixTemperature CoolTemp
		{
			get { return _coolTemp; }
			set { _coolTemp = value; }
		}

		public GallalixTemperature HeatTemp
		{
			get { return _heatTemp; }
			set { _heatTemp = value; }
		}

        /// <summary>
        /// Copies the mode together with its 0x80 flag.
        /// </summary>
        public override bool CopyValuesFrom(ResponderLink link)
        {
            TemperatureControlLink tLink = link as TemperatureControlLink;
            if (tLink != null)
            {
                _coolTemp = tLink._coolTemp;
                _heatTemp = tLink._heatTemp;
                _tMode = tLink._tMode;
                return true;
            }
            return false;
        }

        public override bool CanCopyValuesFrom(ResponderLink link)
        {
            return ((link as TemperatureControlLink) != null);
        }
	}
}
