using System;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// A thermostat. Its readings and settings are slots of group 1, read with the status: 6 the
    /// mode command last given (ThermostatMode's commands 4, 5, 6 or 9), 7 the fan command (7 on,
    /// 8 auto), 8 the cool set point, 9 the heat set point, 10 the temperature and 12 the remote
    /// sensor's temperature (all in GallalixTemperature units), 11 the humidity in percent. Flag bit
    /// 3 enables status reports. The mode, set points and reporting are written at once.
    /// </summary>
    public abstract class ThermostatController : ConfigurableDevice, IThermostat
    {
        private const byte ModeSlot = 6;
        private const byte FanSlot = 7;
        private const byte CoolSlot = 8;
        private const byte HeatSlot = 9;
        private const int StatusReportBit = 3;
        private const byte FanOnCommand = 7;
        private const byte FanAutoCommand = 8;

        private static readonly object sensorPropertyChangedEventKey = new object();

        protected ThermostatController(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            AddSlot("mode", ModeSlot);
            AddSlot("fan", FanSlot);
            AddSlot("coolPoint", CoolSlot);
            AddSlot("heatPoint", HeatSlot);
            AddSlot("temperature", 10);
            AddSlot("humidity", 11);
            AddSlot("ambientTemperature", 12);
        }

        public event EventHandler SensorPropertyChanged
        {
            add { EventHandlers.AddHandler(sensorPropertyChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(sensorPropertyChangedEventKey, value); }
        }

        #region Readings
        public GallalixTemperature Temperature
        {
            get { return Prop("temperature").CurrentValue; }
        }

        public GallalixTemperature AmbientTemperature
        {
            get { return Prop("ambientTemperature").CurrentValue; }
        }

        public byte Humidity
        {
            get { return Prop("humidity").CurrentValue; }
        }

        public GallalixTemperature CoolSetPoint
        {
            get { return Prop("coolPoint").CurrentValue; }
        }

        public GallalixTemperature HeatSetPoint
        {
            get { return Prop("heatPoint").CurrentValue; }
        }

        /// <summary>
        /// The mode whose command was given last, with the fan flag of the fan command.
        /// </summary>
        public ThermostatMode CurrentMode
        {
            get
            {
                ThermostatMode mode = new ThermostatMode(ThermostatMode.InvalidMode);
                for (byte code = 0; code < 8; code++)
                    if ((byte)new ThermostatMode(code).command == Prop("mode").CurrentValue)
                    {
                        mode = new ThermostatMode(code);
                        break;
                    }
                mode.FanOn = Prop("fan").CurrentValue == FanOnCommand;
                return mode;
            }
        }
        #endregion

        #region Settings
        public bool StatusReportEnabled
        {
            get { return GetFlag(StatusReportBit); }
            set { WriteFlag(StatusReportBit, value); }
        }

        /// <summary>
        /// Which sensors are fitted is the user's choice, kept with the device's settings only.
        /// </summary>
        public bool HasHumiditySensor
        {
            get { return Prop("humiditySensor").DeviceValue != 0; }
            set { SetSensor("humiditySensor", value); }
        }

        public bool HasRemoteTemperatureSensor
        {
            get { return Prop("remoteSensor").DeviceValue != 0; }
            set { SetSensor("remoteSensor", value); }
        }

        private void SetSensor(string name, bool fitted)
        {
            Prop(name).DeviceValue = (byte)(fitted ? 1 : 0);
            FireDeviceEvent(sensorPropertyChangedEventKey);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Takes a ThermostatMode command: 7 and 8 set the fan, the others the mode.
        /// </summary>
        public bool SetThermoMode(byte command)
        {
            bool fan = command == FanOnCommand || command == FanAutoCommand;
            return WriteNow(fan ? "fan" : "mode", fan ? FanSlot : ModeSlot, command);
        }

        public bool SetCoolPoint(byte degrees)
        {
            return WriteNow("coolPoint", CoolSlot, (byte)(degrees * 2));
        }

        public bool SetHeatPoint(byte degrees)
        {
            return WriteNow("heatPoint", HeatSlot, (byte)(degrees * 2));
        }

        /// <summary>
        /// Moves the set point of the current mode one degree; in any other mode both move.
        /// </summary>
        public bool RaiseSetPoint()
        {
            return StepSetPoints(2);
        }

        public bool LowerSetPoint()
        {
            return StepSetPoints(-2);
        }

        private bool StepSetPoints(int step)
        {
            string mode = CurrentMode.DisplayName;
            bool success = true;
            if (mode != "Heat")
                success = WriteNow("coolPoint", CoolSlot, (byte)(CoolSetPoint + step));
            if (mode != "Cool")
                success &= WriteNow("heatPoint", HeatSlot, (byte)(HeatSetPoint + step));
            return success;
        }

        private bool WriteNow(string name, byte slot, byte value)
        {
            Prop(name).PendingValue = value;
            return WritePending(Prop(name), 1, slot);
        }
        #endregion

        /// <summary>
        /// The status is the set of readings, read with the properties.
        /// </summary>
        protected override bool UpdateLoadLevel()
        {
            if (!ReadProperties())
                return false;
            _currentStatus = Temperature.DisplayName;
            _currentStatusDescription = string.Format("Last update {0}, temperature: {1}, mode: {2}", DateTime.Now, Temperature.DisplayName, CurrentMode.DisplayName);
            return true;
        }

        /// <summary>
        /// Channel 1 takes the controllers' temperature links; channels 2 to 4 send on groups 1 to
        /// 3 (cooling, heating, fan); channel 5 sends the status reports.
        /// </summary>
        protected override void CreateChannels(byte subcat)
        {
            _channelsArray = new IGallalixChannel[] {
                new Channels.TemperatureControlChannel(this, 1),
                new Channels.ControllerChannel(this, 2, (GallalixGroup)1, "Cooling"),
                new Channels.ControllerChannel(this, 3, (GallalixGroup)2, "Heating"),
                new Channels.ControllerChannel(this, 4, (GallalixGroup)3, "Fan"),
                new Channels.ThermostatReportControllerChannel(this, 5, "Reports") };
        }
    }

    public class Thermostat : ThermostatController
    {
        /// <summary>
        /// The channel numbers of the thermostat's link groups.
        /// </summary>
        public enum ThermostatLinkGroup : byte
        {
            ResponderGroup = 1,
            CoolingGroup = 2,
            HeatingGroup = 3,
            FanStateGroup = 4,
            ReportingGroup = 5
        }

        public Thermostat(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// A thermostat with its own settings pages. Flag bits: 0 programming lock, 1 button lock, 2
    /// Fahrenheit, 3 12-hour clock, 4 LED off, 5 button beep. Slots of group 1: 2 backlight seconds,
    /// 3 mode change delay in minutes, 4 temperature offset and 5 humidity offset (signed), 6 the
    /// mode command last given (9 off, 6 auto, 4 heat, 5 cool, 10 time of day), 7 the fan (0 auto,
    /// 1 on), 8 the cool and 9 the heat set point (in the unit the device shows), 10 the temperature
    /// (degrees Celsius, signed), 11 the humidity in percent. Slots of group 2: 2 high and 3 low
    /// humidity set point, 4 the master (0 itself), 5 the zone, 6 reporting of all changes, 7 of
    /// mode changes, 8 an HVAC system connected. The clock is written to slots 2 to 5 of group 3
    /// (day of week, hour, minute, second). Channel 1 takes the controllers' links, channels 2 to 5
    /// send on groups 1 to 4, channel 6 the reports on group FE.
    /// </summary>
    public abstract class TempLincBase : ConfigurableDevice, ITempLinc
    {
        private const int ButtonLockBit = 1;
        private const int FahrenheitBit = 2;
        private const int TwelveHourBit = 3;
        private const int ReportsChannel = 6;
        private static readonly byte[] ModeCommands = { 9, 6, 4, 5, 10 };

        protected TempLincBase(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            string[] names = { "backlight", "delay", "temperatureOffset", "humidityOffset", "mode", "fan", "coolPoint", "heatPoint", "temperature", "humidity" };
            for (int i = 0; i < names.Length; i++)
                AddSlot(names[i], (byte)(i + 2));
            names = new string[] { "humidityHigh", "humidityLow", "master", "zone", "notifyChanges", "notifyModeChanges", "hvac" };
            for (int i = 0; i < names.Length; i++)
                AddSlot(names[i], 2, (byte)(i + 2));
        }

        public int MaxCoolPoint
        {
            get { return IsFahrenheit ? 95 : Converter.ToCelsius(95); }
        }

        public int MinHeatPoint
        {
            get { return IsFahrenheit ? 35 : Converter.ToCelsius(35); }
        }

        public bool IsProgrammingLocked { get { return ProgrammingLock; } }
        public bool IsButtonBeepEnabled { get { return KeyBeepEnabled; } }
        public bool IsButtonLocked { get { return GetFlag(ButtonLockBit); } }
        public bool IsFahrenheit { get { return GetFlag(FahrenheitBit); } }
        public bool Is12Hour { get { return GetFlag(TwelveHourBit); } }
        public bool IsLEDEnabled { get { return LEDEnabled; } }

        public void SetProgrammingLock(bool locked, bool startSync) { Set(ProgrammingLockBit, locked, startSync); }
        public void SetButtonBeep(bool beep, bool startSync) { Set(KeyBeepBit, beep, startSync); }
        public void SetButtonLock(bool locked, bool startSync) { Set(ButtonLockBit, locked, startSync); }
        public void SetTemperatureFormat(bool fahrenheit, bool startSync) { Set(FahrenheitBit, fahrenheit, startSync); }
        public void SetTimeFormat(bool twelveHour, bool startSync) { Set(TwelveHourBit, twelveHour, startSync); }
        public void SetStatusLED(bool enabled, bool startSync) { Set(LedOffBit, !enabled, startSync); }

        /// <summary>
        /// The mode of the command last given; Unknown for any other value.
        /// </summary>
        public TempLincMode SystemMode
        {
            get { return (TempLincMode)(byte)Array.IndexOf(ModeCommands, Prop("mode").CurrentValue); }
        }

        public TempLincFan FanMode { get { return (TempLincFan)Prop("fan").CurrentValue; } }
        public byte BacklightSeconds { get { return Prop("backlight").CurrentValue; } }
        public byte ModeChangeDelayMinutes { get { return Prop("delay").CurrentValue; } }
        public int Temperature { get { return (sbyte)Prop("temperature").CurrentValue; } }
        public sbyte TemperatureOffset { get { return (sbyte)Prop("temperatureOffset").CurrentValue; } }
        public byte CoolSetPoint { get { return Prop("coolPoint").CurrentValue; } }
        public byte HeatSetPoint { get { return Prop("heatPoint").CurrentValue; } }
        public byte Humidity { get { return Prop("humidity").CurrentValue; } }
        public sbyte HumidityOffset { get { return (sbyte)Prop("humidityOffset").CurrentValue; } }
        public byte HumidityHigh { get { return Prop("humidityHigh").CurrentValue; } }
        public byte HumidityLow { get { return Prop("humidityLow").CurrentValue; } }
        public bool NotifyChangesEnabled { get { return Prop("notifyChanges").CurrentValue != 0; } }
        public bool NotifyModeChangesEnabled { get { return Prop("notifyModeChanges").CurrentValue != 0; } }
        public byte Master { get { return Prop("master").CurrentValue; } }
        public bool HvacConnected { get { return Prop("hvac").CurrentValue != 0; } }

        /// <summary>
        /// The mode is written at once.
        /// </summary>
        public bool SetMode(byte mode)
        {
            Prop("mode").PendingValue = mode;
            return WritePending(Prop("mode"), 1, 6);
        }

        public void SetBacklightSeconds(byte seconds, bool startSync) { Set("backlight", seconds, startSync); }
        public void SetModeChangeDelayMinutes(byte delayMinutes, bool startSync) { Set("delay", delayMinutes, startSync); }
        public void SetTemperatureOffset(sbyte offset, bool startSync) { Set("temperatureOffset", (byte)offset, startSync); }
        public void SetCoolSetPoint(byte setPoint, bool startSync) { Set("coolPoint", setPoint, startSync); }
        public void SetHeatSetPoint(byte setPoint, bool startSync) { Set("heatPoint", setPoint, startSync); }
        public void SetHumidityOffset(sbyte offset, bool startSync) { Set("humidityOffset", (byte)offset, startSync); }
        public void SetHumidityHigh(byte humidHigh, bool startSync) { Set("humidityHigh", humidHigh, startSync); }
        public void SetHumidityLow(byte humidLow, bool startSync) { Set("humidityLow", humidLow, startSync); }
        public void SetNotifyChanges(bool enabled, bool startSync) { Set("notifyChanges", (byte)(enabled ? 1 : 0), startSync); }
        public void SetNotifyModeChanges(bool enabled, bool startSync) { Set("notifyModeChanges", (byte)(enabled ? 1 : 0), startSync); }
        public void SetMaster(byte zone, bool startSync) { Set("master", zone, startSync); }

        /// <summary>
        /// A new zone is written at once.
        /// </summary>
        public byte ZoneNumber
        {
            get { return Prop("zone").CurrentValue; }
            set { Set("zone", value, true); }
        }

        public bool SetCurrentTime()
        {
            DateTime now = DateTime.Now;
            return WriteSlot(3, 2, (byte)now.DayOfWeek) && WriteSlot(3, 3, (byte)now.Hour) && WriteSlot(3, 4, (byte)now.Minute) && WriteSlot(3, 5, (byte)now.Second);
        }

        /// <summary>
        /// Called after each link-table sync: with reporting on, the gateway is linked as a
        /// responder of the reports group unless it is already.
        /// </summary>
        public void RecheckFEGroup()
        {
            IGallalixControllerChannel reports = GetChannel(ReportsChannel) as IGallalixControllerChannel;
            if (NotifyChangesEnabled && GallalixCore.IGallalixCore.GetLinksForChannel(reports).Count == 0)
                LinkGateway(reports, true);
        }

        #region Not called
        bool ITempLinc.IsBatteryOperated { get { throw new NotSupportedException(); } }
        int ITempLinc.TemperatureExternal { get { throw new NotSupportedException(); } }
        sbyte ITempLinc.TemperatureOffsetExternal { get { throw new NotSupportedException(); } }
        void ITempLinc.SetTemperatureOffsetExternal(sbyte offset, bool startSync) { throw new NotSupportedException(); }
        bool ITempLinc.IsMaster { get { throw new NotSupportedException(); } }
        bool ITempLinc.IsExternalPowerOn { get { throw new NotSupportedException(); } }
        bool ITempLinc.ReadAllProperties() { throw new NotSupportedException(); }
        bool ITempLinc.IsExternalTemratureSensorPresent() { throw new NotSupportedException(); }
        #endregion

        private void Set(int bit, bool on, bool startSync)
        {
            SetFlag(bit, on);
            Sync(startSync);
        }

        private void Set(string name, byte value, bool startSync)
        {
            Prop(name).PendingValue = value;
            Sync(startSync);
        }

        /// <summary>
        /// The status is the temperature, described by the mode; both are read with the properties.
        /// </summary>
        protected override bool UpdateLoadLevel()
        {
            if (!ReadProperties())
                return false;
            _currentStatus = Temperature + "°";
            _currentStatusDescription = SystemMode.ToString();
            return true;
        }

        protected override void CreateChannels(byte subcat)
        {
            _channelsArray = new IGallalixChannel[] {
                new Channels.TemperatureControlChannel(this, 1),
                new Channels.ControllerChannel(this, 2, (GallalixGroup)1, "Cooling Mode"),
                new Channels.ControllerChannel(this, 3, (GallalixGroup)2, "Heating Mode"),
                new Channels.ControllerChannel(this, 4, (GallalixGroup)3, "Dehumidification"),
                new Channels.ControllerChannel(this, 5, (GallalixGroup)4, "Humidification"),
                new Channels.ControllerChannel(this, ReportsChannel, (GallalixGroup)0xFE, "Reports") };
        }
    }

    public class TempLinc01 : TempLincBase
    {
        public TempLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    /// <summary>
    /// The wireless TempLinc.
    /// </summary>
    public abstract class ZoneLincBase : TempLincBase
    {
        protected ZoneLincBase(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class ZoneLinc01 : ZoneLincBase
    {
        public ZoneLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }
}
