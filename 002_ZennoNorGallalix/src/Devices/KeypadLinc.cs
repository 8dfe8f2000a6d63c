using System;
using System.Collections;
using System.Collections.Generic;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// What a keypad button sends when pressed; the values are those of KeypadButtonState.
    /// </summary>
    public enum KeypadChannelToggleModes
    {
        Toggle = 0x00,
        On = 0x01,
        Off = 0x02
    }

    /// <summary>
    /// A keypad with eight buttons, channels 1 to 8, each sending on the group of its number;
    /// button 1 also switches the load. In six-button mode (flag bit 3 clear) buttons 2 and 7 are
    /// not in use, and the channel set is 1, 3, 4, 5, 6 and 8. The keypad's own settings are the
    /// flags and the LED level slot of group 1 (bit 2 blinks on traffic, bit 4 turns the backlight
    /// off); each button's settings are slots of the group of its number.
    /// </summary>
    public abstract class KeypadLinc : LightingDevice, IKeypad
    {
        private const int EightButtonBit = 3;

        protected KeypadLinc(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }

        public ButtonMode ButtonMode
        {
            get { return GetFlag(EightButtonBit) ? ButtonMode.Eight : ButtonMode.Six; }
            set { SetFlag(EightButtonBit, value == ButtonMode.Eight); }
        }

        public bool BlinkOnTrafficEnabled
        {
            get { return BlinkOnTx; }
            set { BlinkOnTx = value; }
        }

        public bool BacklightEnabled
        {
            get { return LEDEnabled; }
            set { LEDEnabled = value; }
        }

        /// <summary>
        /// Writes the backlight level at once, so the keypad shows it while the user chooses.
        /// </summary>
        public bool SetLEDDimLevel(byte percent)
        {
            LEDDimPercent = percent;
            return WritePending(Prop("ledLevel"), 1, LedLevelSlot);
        }

        public new IGallalixChannel[] GetChannels()
        {
            return base.GetChannels();
        }

        protected override int BlinkOnTxBit
        {
            get { return 2; }
        }

        protected override bool IsChannelActive(IGallalixChannel channel)
        {
            return ButtonMode == ButtonMode.Eight || (channel.ChannelID != 2 && channel.ChannelID != 7);
        }

        protected override void CreateChannels(byte subcat)
        {
            List<IGallalixChannel> channels = new List<IGallalixChannel>();
            for (int id = 1; id <= 8; id++)
                channels.Add(new KeypadChannel(this, id, id == 1 ? string.Empty : "Button " + (char)('A' + id - 1)));
            ((Channels.Channel)channels[0]).AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOn"), new ActionHandler(TurnOn));
            ((Channels.Channel)channels[0]).AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOff"), new ActionHandler(TurnOff));
            ((Channels.Channel)channels[0]).AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("Beep"), new ActionHandler(BeepInternal));
            AddDimmerActions((Channels.Channel)channels[0]);
            // Buttons 2 to 8 have no load: on and off switch their LEDs.
            for (int id = 2; id <= 8; id++)
            {
                byte group = (byte)id;
                ((Channels.Channel)channels[id - 1]).AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOn"), action => ((IKeypad)this).FixButtonLED(group, 0x11));
                ((Channels.Channel)channels[id - 1]).AddActionDescriptor(Scripting.ScriptingItemDescriptor.Get("TurnOff"), action => ((IKeypad)this).FixButtonLED(group, 0x13));
            }
            _channelsArray = channels.ToArray();
        }

        public override bool ReadProperties()
        {
            bool success = base.ReadProperties();
            foreach (IGallalixChannel channel in _channelsArray)
                success &= ((KeypadChannel)channel).Read();
            return success;
        }

        protected override bool WriteProperties(bool ignoreDirtyFlag)
        {
            bool success = true;
            foreach (IGallalixChannel channel in _channelsArray)
                success &= ((KeypadChannel)channel).Write();
            return base.WriteProperties(ignoreDirtyFlag) && success;
        }

        internal bool ReadButton(int id, out byte[] data)
        {
            return ReadSlots((byte)id, out data);
        }

        internal bool WriteButton(int id, byte slot, byte value)
        {
            return WriteSlot((byte)id, slot, value);
        }

        internal bool SupportsOnOff
        {
            get { return _gallalixEngineVersion >= 2; }
        }

        #region IKeypad
        /// <summary>
        /// Button n (from 0) is channel n + 1. The settings stay pending unless startSync writes
        /// them at once.
        /// </summary>
        public bool SetButtonState(int button, KeypadButtonState state, bool startSync)
        {
            Button(button).Toggle = (KeypadChannelToggleModes)state;
            return Sync(startSync);
        }

        public bool SetButtonOnLevel(int button, byte onLevel, bool startSync)
        {
            Button(button).LocalOnLevel.Update(onLevel);
            return Sync(startSync);
        }

        public bool SetButtonRampRate(int button, byte rampRate, bool startSync)
        {
            Button(button).RampRate.Update(rampRate);
            return Sync(startSync);
        }

        /// <summary>
        /// The slave's bit in the master's masks: Follow sets the on mask, Off both, None neither.
        /// </summary>
        public bool SetButtonRelation(int master, int slave, KeypadButtonRelation relation, bool startSync)
        {
            KeypadChannel channel = Button(master);
            BitArray onMask = channel.OnMask;
            BitArray offMask = channel.OffMask;
            onMask[slave] = relation != KeypadButtonRelation.None;
            offMask[slave] = relation == KeypadButtonRelation.Off;
            channel.OnMask = onMask;
            channel.OffMask = offMask;
            return Sync(startSync);
        }

        /// <summary>
        /// The status request 19/01 is answered with the LED bits: bit n is button n + 1.
        /// </summary>
        bool IKeypad.GetButtonLED(out byte ledState)
        {
            return ReadPropertyInternal(0x19, 0x01, out ledState, 0, 0);
        }

        /// <summary>
        /// Lights the LED of the button of the group for an on command (11, 12) and puts it out for
        /// any other; the LED bits are written to slot 9 of group 1.
        /// </summary>
        bool IKeypad.FixButtonLED(byte group, byte command)
        {
            byte leds;
            return ((IKeypad)this).GetButtonLED(out leds) && WriteSlot(1, 9, WithBit(leds, group - 1, command == 0x11 || command == 0x12));
        }

        private KeypadChannel Button(int button)
        {
            return (KeypadChannel)_channelsArray[button];
        }
        #endregion
    }

    public class KeypadLinc01 : KeypadLinc
    {
        public KeypadLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// This model names the Off toggle mode "Non Toggle".
    /// </summary>
    public class KeypadLinc04DCS : KeypadLinc
    {
        public KeypadLinc04DCS(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// One keypad button: a responder for its LED (the load, on button 1) and a controller on the
    /// group of its number. Its settings are slots of that group: 2 on-level, 3 ramp rate, 5 the
    /// on mask, 6 the off mask (bit n is button n+1) and 7 the toggle mode. They are saved with the
    /// channel settings, and written to the device with the keypad's properties.
    /// </summary>
    public class KeypadChannel : Channels.CompositeChannel, IGallalixChannel
    {
        private readonly KeypadLinc _keypad;
        private readonly GallalixPropertyRecord<byte?> _onLevel = new GallalixPropertyRecord<byte?>(null);
        private readonly GallalixPropertyRecord<byte?> _rampRate = new GallalixPropertyRecord<byte?>(null);
        private readonly GallalixPropertyManager _settings = new GallalixPropertyManager();

        public KeypadChannel(KeypadLinc parent, int id, string name)
            : base(parent, id, new Channels.DimmableLightingChannel(parent, id), new Channels.ControllerChannel(parent, id, (GallalixGroup)id), name)
        {
            _keypad = parent;
        }

        public GallalixPropertyRecord<byte?> LocalOnLevel
        {
            get { return _onLevel; }
        }

        public GallalixPropertyRecord<byte?> RampRate
        {
            get { return _rampRate; }
        }

        public BitArray OnMask
        {
            get { return new BitArray(new byte[] { _settings["onMask"].CurrentValue }); }
            set { _settings["onMask"].PendingValue = ToByte(value); }
        }

        public BitArray OffMask
        {
            get { return new BitArray(new byte[] { _settings["offMask"].CurrentValue }); }
            set { _settings["offMask"].PendingValue = ToByte(value); }
        }

        public KeypadChannelToggleModes Toggle
        {
            get { return (KeypadChannelToggleModes)_settings["toggleMode"].CurrentValue; }
            set { _settings["toggleMode"].PendingValue = (byte)value; }
        }

        public bool SupportsOnOff
        {
            get { return _keypad.SupportsOnOff; }
        }

        private static byte ToByte(BitArray bits)
        {
            byte[] b = new byte[1];
            bits.CopyTo(b, 0);
            return b[0];
        }

        internal bool Read()
        {
            byte[] data;
            if (!_keypad.ReadButton(_channelID, out data))
                return false;
            _onLevel.UpdateFromDevice(data[2]);
            _rampRate.UpdateFromDevice(data[3]);
            _settings["onMask"].DeviceValue = data[5];
            _settings["offMask"].DeviceValue = data[6];
            _settings["toggleMode"].DeviceValue = data[7];
            return true;
        }

        internal bool Write()
        {
            bool success = Write(_onLevel, 2) & Write(_rampRate, 3);
            byte slot = 5;
            foreach (string name in new string[] { "onMask", "offMask", "toggleMode" })
            {
                GallalixProperty p = _settings[name];
                if (p.IsDirty && _keypad.WriteButton(_channelID, slot, p.PendingValue.Value))
                    p.DeviceValue = p.PendingValue.Value;
                success &= !p.IsDirty;
                slot++;
            }
            return success;
        }

        private bool Write(GallalixPropertyRecord<byte?> record, byte slot)
        {
            if (!record.IsDirty())
                return true;
            byte value = record.PendingValue.Value;
            return _keypad.WriteButton(_channelID, slot, value) && record.UpdateFromDevice(value);
        }

        #region IGallalixChannel settings
        bool IGallalixChannel.SaveSettings(ISettingNode channelSettings)
        {
            if (!String.IsNullOrEmpty(_name) && !String.IsNullOrEmpty(_userName))
                channelSettings.SetStringValue("name", _userName);
            _onLevel.Save(channelSettings.GetFirstChild("onLevel", true));
            _rampRate.Save(channelSettings.GetFirstChild("rampRate", true));
            foreach (KeyValuePair<string, GallalixProperty> p in _settings.Properties)
                p.Value.Save(channelSettings.GetFirstChild(p.Key, true));
            return true;
        }

        bool IGallalixChannel.LoadSettings(ISettingNode channelSettings)
        {
            if (!String.IsNullOrEmpty(_name))
                _userName = channelSettings.GetStringValue("name");
            _onLevel.ReadFromSettings(channelSettings.GetFirstChild("onLevel", false));
            _rampRate.ReadFromSettings(channelSettings.GetFirstChild("rampRate", false));
            foreach (string name in new string[] { "onMask", "offMask", "toggleMode" })
                _settings[name].Load(channelSettings.GetFirstChild(name, false));
            return true;
        }
        #endregion
    }
}
