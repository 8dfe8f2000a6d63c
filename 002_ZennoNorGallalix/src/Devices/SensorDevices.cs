using System;
using System.Collections.Generic;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// A relay (channel 1) with a sensor input (channel 2, sending on group 1). Flag bit 2 makes
    /// the relay follow the sensor, bit 3 reverses what the sensor sends. Slots of group 1: 6 the
    /// momentary delay, 7 its prescaler (0 on models without one), 8 the mode.
    /// </summary>
    public abstract class IOLinc : ConfigurableDevice
    {
        private const int RelayFollowsSenseBit = 2;
        private const int SenseSendsOffBit = 3;

        protected IOLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            AddSlot("delay", 6);
            AddSlot("prescaler", 7);
            AddSlot("mode", 8);
        }

        public IOLincModes Mode
        {
            get { return (IOLincModes)Prop("mode").CurrentValue; }
            set { Prop("mode").PendingValue = (byte)value; }
        }

        public bool RelayFollowsSense
        {
            get { return GetFlag(RelayFollowsSenseBit); }
            set { SetFlag(RelayFollowsSenseBit, value); }
        }

        public bool SenseSendsOff
        {
            get { return GetFlag(SenseSendsOffBit); }
            set { SetFlag(SenseSendsOffBit, value); }
        }

        public byte MomentaryDelay
        {
            get { return Prop("delay").CurrentValue; }
            set { Prop("delay").PendingValue = value; }
        }

        /// <summary>
        /// The delay counts in units of the prescaler times a tenth of a second; without a
        /// prescaler the unit is a tenth of a second.
        /// </summary>
        public byte MomentaryPrescaler
        {
            get { return HasPrescaler ? Prop("prescaler").CurrentValue : (byte)1; }
            set { Prop("prescaler").PendingValue = value; }
        }

        public bool HasPrescaler
        {
            get { return Prop("prescaler").DeviceValue != 0; }
        }

        /// <summary>
        /// The relay closing time, e.g. "0.5 second", "3 seconds" or "2 minutes".
        /// </summary>
        public string GetMomentaryDelayString()
        {
            int tenths = MomentaryDelay * MomentaryPrescaler;
            if (tenths >= 600 && tenths % 600 == 0)
                return tenths == 600 ? "1 minute" : string.Format("{0} minutes", tenths / 600);
            return tenths <= 10 ? string.Format("{0:0.#} second", tenths / 10.0) : string.Format("{0:0.#} seconds", tenths / 10.0);
        }

        protected override void CreateChannels(byte subcat)
        {
            Channels.SwitchedIOChannel relay = new Channels.SwitchedIOChannel(this, 1);
            relay.SetEventHandlerList(EventHandlers);
            relay.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOn"), new ActionHandler(TurnOn));
            relay.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOff"), new ActionHandler(TurnOff));
            relay.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("Beep"), new ActionHandler(BeepInternal));
            _channelsArray = new IGallalixChannel[] { relay, new Channels.ControllerChannel(this, 2, (GallalixGroup)1, "Sensor") };
        }
    }

    public class IOLinc01 : IOLinc
    {
        public IOLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// Senses the load current and reports on group 1 (and on group 2 in two-group mode, flag bit
    /// 3). Slots of group 1: 6 and 7 the trigger level (high, low byte), 8 the hold-off time in
    /// tenths of a second, 9 the hysteresis.
    /// </summary>
    public abstract class SynchroLinc : ConfigurableDevice
    {
        private const int TwoGroupBit = 3;

        protected SynchroLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            AddSlot("triggerHigh", 6);
            AddSlot("triggerLow", 7);
            AddSlot("holdoff", 8);
            AddSlot("hysteresis", 9);
        }

        public int GroupMode
        {
            get { return GetFlag(TwoGroupBit) ? 2 : 1; }
            set { SetFlag(TwoGroupBit, value == 2); }
        }

        public int Trigger
        {
            get { return GetWord("trigger"); }
            set { SetWord("trigger", value); }
        }

        public float HoldoffSeconds
        {
            get { return Prop("holdoff").CurrentValue / 10f; }
            set { Prop("holdoff").PendingValue = (byte)Math.Round(value * 10); }
        }

        public byte Hysterysis
        {
            get { return Prop("hysteresis").CurrentValue; }
            set { Prop("hysteresis").PendingValue = value; }
        }

        /// <summary>
        /// Removes every link of channel 2 (group 2) from the devices' databases.
        /// </summary>
        public void DeleteGroup2Links()
        {
            IGallalixControllerChannel group2 = GetChannel(2) as IGallalixControllerChannel;
            foreach (GallalixLink link in GallalixCore.IGallalixCore.GetLinksForChannel(group2))
                GallalixCore.IGallalixCore.DeleteLink(link, true);
        }

        /// <summary>
        /// Links the current gateway as a responder of group 2, as RegisterWithGateway does for
        /// every controller channel.
        /// </summary>
        public void FixGatewayInGroup2(bool syncDatabase)
        {
            LinkGateway(GetChannel(2) as IGallalixControllerChannel, syncDatabase);
        }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels("Load Sense Scene 1", "Load Sense Scene 2");
        }
    }

    public class SynchroLinc01 : SynchroLinc
    {
        public SynchroLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// Battery devices that only send, on group 1 unless they say otherwise; they sleep between sends.
    /// A message from the device shows it awake: settings marked to sync on the next activation
    /// are written then.
    /// </summary>
    public abstract class SleepingDevice : ControllerDevice, IGallalixBatteryPoweredDevice
    {
        protected SleepingDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            _deviceSleeps = true;
        }

        public bool SyncOnNextActivation { get; set; }

        protected override void OnAnyMessage(GallalixMessage message, int groupNumber)
        {
            if (SyncOnNextActivation)
            {
                SyncOnNextActivation = false;
                SyncProperties(false, true, TaskPriority.High, false, false);
            }
        }
    }

    /// <summary>
    /// A battery sensor reporting motion on group 1. Slots of group 1: 6 the time-out in steps of
    /// 30 seconds less one, 7 the LED brightness in percent, 8 the darkness sensitivity. A sleeping
    /// sensor takes pending changes when it next wakes.
    /// </summary>
    public abstract class MotionDetector : SleepingDevice
    {
        protected MotionDetector(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            AddSlot("timeout", 6);
            AddSlot("ledBrightness", 7);
            AddSlot("darkness", 8);
        }

        public int Timeout
        {
            get { return (Prop("timeout").CurrentValue + 1) * 30; }
            set { Prop("timeout").PendingValue = (byte)(value / 30 - 1); }
        }

        public int LEDBrightness
        {
            get { return Prop("ledBrightness").CurrentValue; }
            set { Prop("ledBrightness").PendingValue = (byte)value; }
        }

        public int LightSensitivity
        {
            get { return Prop("darkness").CurrentValue; }
            set { Prop("darkness").PendingValue = (byte)value; }
        }
    }

    public class MotionDetector01 : MotionDetector
    {
        public MotionDetector01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class MotionDetector02 : MotionDetector
    {
        public MotionDetector02(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class TriggerLinc : SleepingDevice
    {
        public TriggerLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        /// <summary>
        /// The sensor sends on its own from time to time; the last message heard is its
        /// heartbeat.
        /// </summary>
        public string LastHeartbeat
        {
            get { return _lastMessage == DateTime.MinValue ? "Unknown" : _lastMessage.ToString("yyyy/MM/dd hh:mm:ss tt"); }
        }
    }

    public class DoorSensor : SleepingDevice
    {
        public DoorSensor(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class LeakSensor : SleepingDevice
    {
        public LeakSensor(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// Joins smoke detectors to the network; it reports on group 1.
    /// </summary>
    public abstract class SmokeBridgeBase : ControllerDevice
    {
        protected SmokeBridgeBase(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class SmokeBridge01 : SmokeBridgeBase
    {
        public SmokeBridge01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }
}
