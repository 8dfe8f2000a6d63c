using System;
using System.ComponentModel;
using System.Linq;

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
    /// Flag bit 3 set is the four-scene mode (channels 1 to 4; clear: eight scenes), bit 2 the
    /// always-on (scale) behaviour; lock, LED and beep are the common bits. The trigger commands
    /// of IStickaRemote are not supported.
    /// </summary>
    public abstract class RemoteLinc2 : SleepingDevice, IStickaRemote
    {
        private const int FourButtonBit = 3;
        private const int ScaleModeBit = 2;

        protected RemoteLinc2(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        public ButtonMode CurrentButtonMode
        {
            get { return GetFlag(FourButtonBit) ? ButtonMode.Four : ButtonMode.Eight; }
        }

        public void ChangeButtonMode(ButtonMode buttonMode, bool writeToDevice)
        {
            ChangeFlag(FourButtonBit, buttonMode == ButtonMode.Four, writeToDevice);
        }

        public ButtonBehavior ButtonBehavior
        {
            get { return GetFlag(ScaleModeBit) ? ButtonBehavior.ScaleMode : ButtonBehavior.ToggleMode; }
        }

        public void ChangeButtonBehavior(ButtonBehavior behavior, bool writeToDevice)
        {
            ChangeFlag(ScaleModeBit, behavior == ButtonBehavior.ScaleMode, writeToDevice);
        }

        public void SetLEDState(bool enabled, bool writeToDevice)
        {
            ChangeFlag(LedOffBit, !enabled, writeToDevice);
        }

        public bool BeepOnPress
        {
            get { return KeyBeepEnabled; }
        }

        public void SetBeepOnPress(bool enabled, bool writeToDevice)
        {
            ChangeFlag(KeyBeepBit, enabled, writeToDevice);
        }

        public void SetProgrammingLock(bool enabled, bool writeToDevice)
        {
            ChangeFlag(ProgrammingLockBit, enabled, writeToDevice);
        }

        public DateTime LastPropertiesUpdate
        {
            get { return LastProperiesUpdate; }
        }

        EventHandlerList IStickaRemote.EventHandlerList
        {
            get { return EventHandlers; }
        }

        bool IStickaRemote.TriggerGroup(GallalixAddress device, byte group, bool useLocalRampRate)
        {
            throw new NotSupportedException();
        }

        bool IStickaRemote.TriggerGroup(GallalixAddress device, byte group, byte onPercent, bool useLocalRampRate)
        {
            throw new NotSupportedException();
        }

        protected override bool IsChannelActive(IGallalixChannel channel)
        {
            return CurrentButtonMode == ButtonMode.Eight || channel.ChannelID <= 4;
        }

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
    /// The touch-screen controller is a modem with a screen. Each room, device and scene of its
    /// configuration sends on a group of its own, 1 to 254, whose channel the TouchLinc's page
    /// names after it; so each channel has a name of its own, and naming it leaves the device's.
    /// </summary>
    public class TouchLinc01 : PLM
    {
        public TouchLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels(Enumerable.Range(1, 254).Select(group => "Group " + group).ToArray());
        }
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
