/*
 * Gives a controller channel one fixed group number, so callers supply only the parent device, the
 * ID and an optional name.
 */
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Channels
{
    public class ThermostatReportControllerChannel : ControllerChannel
    {
        public ThermostatReportControllerChannel(IGallalixDevice parent, int ID)
            : base(parent, ID, (GallalixGroup)0xEF)
        {
        }

        public ThermostatReportControllerChannel(IGallalixDevice parent, int ID, string name)
            : base(parent, ID, (GallalixGroup)0xEF, name)
        {
        }

    }
}
