namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// Remotes and other devices that only send: one controller channel per button, button n
    /// sending on group n.
    /// </summary>
    public abstract class ControLinc : ConfigurableDevice
    {
        protected ControLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        public new IGallalixChannel[] GetChannels()
        {
            return base.GetChannels();
        }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels("Button 1", "Button 2", "Button 3", "Button 4", "Button 5");
        }
    }

    public class ControLinc01 : ControLinc
    {
        public ControLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class RemoteLinc : SleepingDevice
    {
        protected RemoteLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels("Scene 1", "Scene 2", "Scene 3", "Scene 4", "Scene 5", "Scene 6");
        }
    }

    public class RemoteLinc01 : RemoteLinc
    {
        public RemoteLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The second remote generation: eight buttons; the two-button models use the first two.
    /// </summary>
    public abstract class RemoteLinc2 : SleepingDevice
    {
        protected RemoteLinc2(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels("Button A", "Button B", "Button C", "Button D", "Button E", "Button F", "Button G", "Button H");
        }
    }

    public class RemoteLinc201 : RemoteLinc2
    {
        public RemoteLinc201(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class GarageHawkRemote : ControllerDevice
    {
        protected GarageHawkRemote(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class GarageHawkRemote01 : GarageHawkRemote
    {
        public GarageHawkRemote01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The door opener itself: it answers light commands on channel 1.
    /// </summary>
    public abstract class GarageHawkGarageUnit : ConfigurableDevice
    {
        protected GarageHawkGarageUnit(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class GarageHawkGarageUnit01 : GarageHawkGarageUnit
    {
        public GarageHawkGarageUnit01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The infrared receiver sends the codes it learns on groups of its own.
    /// </summary>
    public abstract class IRLinc : ControllerDevice
    {
        protected IRLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class IRLinc01 : IRLinc
    {
        public IRLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The infrared transmitter answers light commands on channel 1.
    /// </summary>
    public abstract class IRLincT : ConfigurableDevice
    {
        protected IRLincT(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class IRLincT01 : IRLincT
    {
        public IRLincT01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// Energy meter; it switches its load on channel 1.
    /// </summary>
    public abstract class iMeter : ConfigurableDevice
    {
        protected iMeter(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class iMeter01 : iMeter
    {
        public iMeter01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class EnergyDisplay : ControllerDevice
    {
        protected EnergyDisplay(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class EnergyDisplay01 : EnergyDisplay
    {
        public EnergyDisplay01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The gateways and the range extender, as devices of the network (the program reaches the
    /// network through one of them): they hold a link database and send on group 1.
    /// </summary>
    public abstract class GatewayDevice : ControllerDevice
    {
        protected GatewayDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class PLM : GatewayDevice
    {
        protected PLM(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class PLM03 : PLM
    {
        /// <summary>
        /// The firmware version last loaded into the modem by the updater.
        /// </summary>
        public float _version;

        public PLM03(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The touch-screen controller is a modem with a screen.
    /// </summary>
    public class TouchLinc01 : PLM
    {
        public TouchLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class PLMGateway : GatewayDevice
    {
        protected PLMGateway(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class PLMGateway01 : PLMGateway
    {
        public PLMGateway01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class SmartLinc : GatewayDevice
    {
        protected SmartLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class SmartLinc01 : SmartLinc
    {
        public SmartLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class SmartLincGateway : GatewayDevice
    {
        protected SmartLincGateway(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class SmartLincGateway01 : SmartLincGateway
    {
        public SmartLincGateway01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class AccessPoint : GatewayDevice
    {
        protected AccessPoint(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class AccessPoint01 : AccessPoint
    {
        public AccessPoint01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }
}
