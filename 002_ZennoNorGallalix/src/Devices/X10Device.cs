using ZennoNor.X10;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// Whether an X10 device takes commands, sends them, or both.
    /// </summary>
    public enum X10DeviceType : byte
    {
        Both = 0,
        Receiver,
        Transmitter
    }

    /// <summary>
    /// An X10 device reached through the gateway's X10 sends. It has no link database and cannot
    /// answer, so its house code, unit code, kind and dimming are the user's settings, kept with
    /// the device's properties.
    /// </summary>
    public class X10Device : GenericDevice.GallalixDevice
    {
        public X10Device(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            _hasDatabase = false;
            _properties = new GallalixPropertyManager();
        }

        protected override void CreateDatabaseManager()
        {
            DatabaseManager = new Database.NullDatabaseManager();
        }

        public char HouseCode
        {
            get { return (char)_properties.GetProperty("houseCode", (byte)'A').DeviceValue; }
            set { _properties.GetProperty("houseCode", (byte)'A').DeviceValue = (byte)value; }
        }

        /// <summary>
        /// The unit number, 1 to 16.
        /// </summary>
        public byte UnitCode
        {
            get { return _properties.GetProperty("unitCode", 1).DeviceValue; }
            set { _properties.GetProperty("unitCode", 1).DeviceValue = value; }
        }

        public X10DeviceType DeviceType
        {
            get { return (X10DeviceType)_properties.GetProperty("x10Type", 0).DeviceValue; }
            set { _properties.GetProperty("x10Type", 0).DeviceValue = (byte)value; }
        }

        public bool Dimmable
        {
            get { return _properties.GetProperty("dimmable", 0).DeviceValue != 0; }
            set { _properties.GetProperty("dimmable", 0).DeviceValue = (byte)(value ? 1 : 0); }
        }

        public override X10HouseCodes X10HouseCode
        {
            get { return X10HouseCodes.FromString(HouseCode.ToString()); }
            set { HouseCode = value.ToString()[0]; }
        }

        public override X10UnitCodes X10UnitCode
        {
            get { return X10UnitCodes.FromString(UnitCode.ToString()); }
            set { UnitCode = byte.Parse(value.ToString()); }
        }

        public bool SendMessage(X10Commands command)
        {
            return GallalixCore.IX10.SendX10(new X10Message(X10HouseCode, X10UnitCode, command)).Result;
        }

        /// <summary>
        /// An X10 device can't tell who it is: without saved settings its identity is its catalogue
        /// record's, whose product key finds the record again when the settings are restored.
        /// </summary>
        protected override bool OnLoad(GallalixDeviceIdentity identity, Settings.ISettingNode deviceSettings)
        {
            if (identity == null)
                identity = new GallalixDeviceIdentity(_address, new GallalixDeviceInfo(_deviceTypeRecord.Category,
                    _deviceTypeRecord.Subcategory, new GallalixFirmware(0, string.Empty)), _deviceTypeRecord.ProductKey);
            return base.OnLoad(identity, deviceSettings);
        }

        /// <summary>
        /// X10 devices do not answer.
        /// </summary>
        public override bool Ping(int totalAttempts)
        {
            return false;
        }
    }
}
