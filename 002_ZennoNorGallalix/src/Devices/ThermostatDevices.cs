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

    public abstract class TempLincBase : ConfigurableDevice
    {
        protected TempLincBase(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public class TempLinc01 : TempLincBase
    {
        public TempLinc01(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord) { }
    }

    public abstract class ZoneLincBase : ConfigurableDevice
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
