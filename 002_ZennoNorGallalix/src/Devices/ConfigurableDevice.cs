using System;
using System.Collections.Generic;
using System.Linq;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// Base of the device classes whose local settings are kept in the device itself: an
    /// operating-flags byte and a block of extended property slots per group. The values live in
    /// the property manager (device value and pending value) and reach the device through
    /// SyncProperties, which ends in ReadProperties or WriteProperties here.
    /// Wire format (the stand-in network answers it):
    /// read the flags: direct 0x1F/0x00, the ACK's Command2 is the flags byte (bits 6 and 7 are
    /// the engine flags getIFlag reads); set flag bit n: direct 0x20 with Command2 2n, clear it:
    /// 0x20 with 2n+1 (n = 0..5); read the slots of group g: extended 0x2E/0x00 with data[0] = g and
    /// data[1] = 0, answered by an extended 0x2E with data[0] = g, data[1] = 1 and slot s in data[s]
    /// (s = 2..12); write slot s of group g: extended 0x2E/0x00 with data = g, s, value, zeros and
    /// the checksum in data[13], answered by a direct ACK.
    /// </summary>
    public abstract class ConfigurableDevice : GenericGallalixDevice
    {
        protected const byte ReadFlagsCommand = 0x1F;
        protected const byte SetFlagCommand = 0x20;
        protected const byte ExtendedCommand = 0x2E;

        // Operating-flag bits used by most families.
        protected const int ProgrammingLockBit = 0;
        protected const int LoadSenseBit = 2;
        protected const int LedOffBit = 4;
        protected const int KeyBeepBit = 5;

        /// <summary>
        /// Property name to group and slot, for the slots that this device keeps.
        /// </summary>
        private readonly Dictionary<string, byte[]> _slots = new Dictionary<string, byte[]>();

        protected ConfigurableDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            _properties = new GallalixPropertyManager();
        }

        #region Events
        public event EventHandler OperatingFlagschanged
        {
            add { EventHandlers.AddHandler(opFlagsChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(opFlagsChangedEventKey, value); }
        }

        public event EventHandler DevicePropertyChanged
        {
            add { EventHandlers.AddHandler(devicePropertyChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(devicePropertyChangedEventKey, value); }
        }
        #endregion

        #region Common settings
        public byte OperatingFlags
        {
            get { return OpFlags.CurrentValue; }
        }

        /// <summary>
        /// When the flags were last read from or written to the device; MinValue if never.
        /// </summary>
        public DateTime LastProperiesUpdate
        {
            get { return OpFlags.DeviceTimeStamp; }
        }

        public bool ProgrammingLock
        {
            get { return GetFlag(ProgrammingLockBit); }
            set { SetFlag(ProgrammingLockBit, value); }
        }

        public bool ProgrammingLocked
        {
            get { return ProgrammingLock; }
            set { ProgrammingLock = value; }
        }

        public bool BlinkOnTx
        {
            get { return GetFlag(BlinkOnTxBit); }
            set { SetFlag(BlinkOnTxBit, value); }
        }

        public bool LEDEnabled
        {
            get { return !GetFlag(LedOffBit); }
            set { SetFlag(LedOffBit, !value); }
        }

        public bool KeyBeepEnabled
        {
            get { return GetFlag(KeyBeepBit); }
            set { SetFlag(KeyBeepBit, value); }
        }

        public bool LoadSenseEnabled
        {
            get { return GetFlag(LoadSenseBit); }
            set { SetFlag(LoadSenseBit, value); }
        }

        /// <summary>
        /// The three Set methods below write to the device at once instead of waiting for a sync.
        /// </summary>
        public bool SetLED(bool enabled)
        {
            return WriteFlag(LedOffBit, !enabled);
        }

        public bool SetLEDBlink(bool enabled)
        {
            return WriteFlag(BlinkOnTxBit, enabled);
        }

        public bool SetProgrammingLock(bool locked)
        {
            return WriteFlag(ProgrammingLockBit, locked);
        }

        protected virtual int BlinkOnTxBit
        {
            get { return 1; }
        }
        #endregion

        #region Channels and property machinery
        /// <summary>
        /// One controller channel per name, channel n sending on group n; an empty name shows the
        /// device's own name.
        /// </summary>
        protected void CreateControllerChannels(params string[] names)
        {
            List<IGallalixChannel> channels = new List<IGallalixChannel>();
            for (int i = 0; i < names.Length; i++)
                channels.Add(new Channels.ControllerChannel(this, i + 1, (GallalixGroup)(i + 1), names[i]));
            _channelsArray = channels.ToArray();
        }

        /// <summary>
        /// A device whose channel set follows a setting (the keypad's button mode) leaves the
        /// unused channels out here; all channels keep their saved settings.
        /// </summary>
        protected virtual bool IsChannelActive(IGallalixChannel channel)
        {
            return true;
        }

        protected override IGallalixChannel[] GetChannels()
        {
            IGallalixChannel[] channels = base.GetChannels();
            return channels == null ? null : Array.FindAll(channels, IsChannelActive);
        }

        protected override int GetChannelCount()
        {
            IGallalixChannel[] channels = GetChannels();
            return channels == null ? 0 : channels.Length;
        }

        protected GallalixProperty OpFlags
        {
            get { return _operatingFlags ?? (_operatingFlags = _properties.GetProperty("operatingFlags", 0)); }
        }

        /// <summary>
        /// The property is looked up on each use: the manager loads the saved ones after the
        /// constructor, and adds a property it does not hold yet.
        /// </summary>
        protected GallalixProperty Prop(string name)
        {
            return _properties.GetProperty(name, 0);
        }

        protected void AddSlot(string name, byte slot)
        {
            AddSlot(name, 1, slot);
        }

        protected void AddSlot(string name, byte group, byte slot)
        {
            _slots[name] = new byte[] { group, slot };
        }

        /// <summary>
        /// A value wider than a byte, kept in the slots name + "High" and name + "Low".
        /// </summary>
        protected int GetWord(string name)
        {
            return Prop(name + "High").CurrentValue << 8 | Prop(name + "Low").CurrentValue;
        }

        protected void SetWord(string name, int value)
        {
            Prop(name + "High").PendingValue = (byte)(value >> 8);
            Prop(name + "Low").PendingValue = (byte)value;
        }

        protected bool GetFlag(int bit)
        {
            return (OpFlags.CurrentValue & (1 << bit)) != 0;
        }

        protected void SetFlag(int bit, bool on)
        {
            OpFlags.PendingValue = WithBit(OpFlags.CurrentValue, bit, on);
        }

        /// <summary>
        /// Writes the flag at once, or leaves it pending for the next sync.
        /// </summary>
        protected void ChangeFlag(int bit, bool on, bool writeToDevice)
        {
            if (writeToDevice)
                WriteFlag(bit, on);
            else
                SetFlag(bit, on);
        }

        protected bool WriteFlag(int bit, bool on)
        {
            bool ok = SetOperatingFlag(SetFlagCommand, (byte)(2 * bit + (on ? 0 : 1)), WithBit(OpFlags.DeviceValue, bit, on));
            if (ok)
                FireDeviceEvent(opFlagsChangedEventKey);
            return ok;
        }

        /// <summary>
        /// Starts a sync that writes the pending settings, when startSync is set.
        /// </summary>
        protected bool Sync(bool startSync)
        {
            if (startSync)
                SyncProperties(false, true, TaskPriority.Normal, false, false);
            return true;
        }

        /// <summary>
        /// Links the current gateway as a responder of the controller channel, as
        /// RegisterWithGateway does for every controller channel.
        /// </summary>
        protected void LinkGateway(IGallalixControllerChannel controller, bool syncDatabase)
        {
            IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
            IGallalixResponderChannel responder = gateway == null ? null : gateway.GatewayGetAllDevicesChannel() as IGallalixResponderChannel;
            if (responder != null)
                GallalixCore.IGallalixCore.CreateLink(responder, controller, syncDatabase);
        }

        protected static byte WithBit(byte flags, int bit, bool on)
        {
            return (byte)(on ? flags | (1 << bit) : flags & ~(1 << bit));
        }

        /// <summary>
        /// Reads the slots of one group; data[s] holds slot s.
        /// </summary>
        protected bool ReadSlots(byte group, out byte[] data)
        {
            data = new byte[14];
            data[0] = group;
            return ReadPropertyExInternal(ExtendedCommand, 0x00, ref data, 0);
        }

        protected bool WriteSlot(byte group, byte slot, byte value)
        {
            byte[] data = new byte[14];
            data[0] = group;
            data[1] = slot;
            data[2] = value;
            return WritePropertyExInternal(ExtendedCommand, 0x00, data, true);
        }

        /// <summary>
        /// Writes a pending property; the device value follows when the device acknowledges.
        /// </summary>
        protected bool WritePending(GallalixProperty property, byte group, byte slot)
        {
            if (!property.IsDirty)
                return true;
            byte value = property.PendingValue.Value;
            if (!WriteSlot(group, slot, value))
                return false;
            property.DeviceValue = value;
            return true;
        }

        public override bool ReadProperties()
        {
            byte flags;
            bool success = ReadPropertyInternal(ReadFlagsCommand, 0x00, out flags, 0, 0);
            if (success)
            {
                OpFlags.DeviceValue = flags;
                FireDeviceEvent(opFlagsChangedEventKey);
            }

            foreach (byte group in _slots.Values.Select(slot => slot[0]).Distinct())
            {
                byte[] data;
                if (!ReadSlots(group, out data))
                    success = false;
                else
                    foreach (KeyValuePair<string, byte[]> slot in _slots)
                        if (slot.Value[0] == group)
                            Prop(slot.Key).DeviceValue = data[slot.Value[1]];
            }

            return success;
        }

        /// <summary>
        /// Writes the pending flags bit by bit and the pending slots; with ignoreDirtyFlag (a sync
        /// that also reads) everything is read back afterwards.
        /// </summary>
        protected override bool WriteProperties(bool ignoreDirtyFlag)
        {
            bool success = true;
            if (OpFlags.IsDirty)
            {
                byte wanted = OpFlags.PendingValue.Value;
                for (int bit = 0; bit < 6 && success; bit++)
                {
                    bool on = (wanted & (1 << bit)) != 0;
                    if (on != ((OpFlags.DeviceValue & (1 << bit)) != 0))
                        success = WriteFlag(bit, on);
                }
            }

            foreach (KeyValuePair<string, byte[]> slot in _slots)
                success &= WritePending(Prop(slot.Key), slot.Value[0], slot.Value[1]);

            if (ignoreDirtyFlag)
                success &= ReadProperties();

            return success;
        }
        #endregion
    }

    /// <summary>
    /// A load-controlling device with the local on-level, ramp rate and LED level slots.
    /// </summary>
    public abstract class LightingDevice : ConfigurableDevice
    {
        protected const byte OnLevelSlot = 2;
        protected const byte RampRateSlot = 3;
        protected const byte LedLevelSlot = 4;
        protected const byte Flags2Slot = 5;

        protected LightingDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            AddSlot("onLevel", OnLevelSlot);
            AddSlot("rampRate", RampRateSlot);
            AddSlot("ledLevel", LedLevelSlot);
            AddSlot("flags2", Flags2Slot);
        }

        /// <summary>
        /// The second flags byte, a slot of its own: bit 0 blinks the LED on an error.
        /// </summary>
        protected bool GetFlag2(int bit)
        {
            return (Prop("flags2").CurrentValue & (1 << bit)) != 0;
        }

        protected void SetFlag2(int bit, bool on)
        {
            Prop("flags2").PendingValue = WithBit(Prop("flags2").CurrentValue, bit, on);
        }

        public bool BlinkOnError
        {
            get { return GetFlag2(0); }
            set { SetFlag2(0, value); }
        }

        public GallalixOnLevel LocalOnLevel
        {
            get { return Prop("onLevel").CurrentValue; }
            set { Prop("onLevel").PendingValue = (byte)value; }
        }

        public GallalixRampRate RampRate
        {
            get { return Prop("rampRate").CurrentValue; }
            set { Prop("rampRate").PendingValue = (byte)value; }
        }

        public byte LEDDimPercent
        {
            get { return Prop("ledLevel").CurrentValue; }
            set { Prop("ledLevel").PendingValue = value; }
        }

        protected override void CreateChannels(byte subcat)
        {
            base.CreateChannels(subcat);
            AddDimmerActions((Channels.Channel)_channelsArray[0]);
        }

        /// <summary>
        /// A dimmer's load (category 01) takes fast on and off, brighten, dim and an on-level
        /// besides on and off.
        /// </summary>
        protected void AddDimmerActions(Channels.Channel load)
        {
            if (_deviceTypeRecord.Category != GallalixCategory.DIMMABLE_CONTROLLER)
                return;
            load.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOnFast"), action => SendLoadCommand(0x12, 0xFF));
            load.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOffFast"), action => SendLoadCommand(0x14, 0x00));
            load.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("Brighten"), action => SendLoadCommand(0x15, 0x00));
            load.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("Dim"), action => SendLoadCommand(0x16, 0x00));
            load.AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("SetOnLevel"), action => SendLoadCommand(0x11, ((Scripting.SetOnLevelAction)action).Level));
        }

        private bool SendLoadCommand(byte command1, byte command2)
        {
            return SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2).Success;
        }
    }

    /// <summary>
    /// A device that sends on group 1 and answers no load commands.
    /// </summary>
    public abstract class ControllerDevice : ConfigurableDevice
    {
        protected ControllerDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        protected override void CreateChannels(byte subcat)
        {
            CreateControllerChannels(string.Empty);
        }
    }
}
