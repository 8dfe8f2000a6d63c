namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Set points are read-only here; changes go through the device-specific interface.
    /// </summary>
    public interface IThermostat
    {
        /// <summary>
        /// The current CoolSetPoint of the Thermostat. 
        /// </summary>
        GallalixTemperature CoolSetPoint { get; }
        
        /// <summary>
        /// The current HeatSetPoint of the Thermostat. 
        /// </summary>
        GallalixTemperature HeatSetPoint { get; }
    }
}
