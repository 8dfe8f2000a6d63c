/*
 * Holds a thermostat's settings and readings as a mutable struct. The three temperature values are
 * kept privately in Fahrenheit, and the public properties return them unchanged when isFahrenheit
 * is true. Otherwise they convert through Converter.ToCelsius. The bool constructor supplies
 * working defaults, while default(TempLincData) leaves every field zero or false.
 */
namespace ZennoNor.Gallalix {
    public struct TempLincData {
        public bool isFahrenheit;

        #region direct set

        public bool isMaster;
        public bool is12Hour;
        public bool beepOnPress;
        public bool ledEnabled;
        public bool localControlEnabled;
        public bool localProgrammingEnabled;
        public bool notifyChanges;

        public byte humidity;   //percent
        public byte humidityHigh;   //percent
        public byte humidityLow;    //percent
        public byte zone;
        public byte backlightSeconds;   //seconds
        public byte modeChangeDelay;

        #endregion


        public SystemMode mode;
        public TempLincFan fan;


        /// <summary>
        /// Stored in Fahrenheit whatever isFahrenheit says, so the unit flag changes only how the
        /// values are read out, never what is stored.
        /// </summary>
        int temperature;  //Fahrenheit, always
        int coolSetPoint;   //Fahrenheit, always
        int heatSetPoint;   //Fahrenheit, always



        /// <summary>
        /// Sets every field so the struct is fully initialised. Defaults are master, 12-hour clock,
        /// local control and programming on, cool 80 °F, heat 60 °F, humidity limits 30–90, zone 1,
        /// a 10-second backlight, and Auto mode and fan.
        /// </summary>
        public TempLincData(bool fahrenheit) {
            this.isFahrenheit = fahrenheit;
            this.isMaster = true;
            this.is12Hour = true;

            this.beepOnPress = false;
            this.ledEnabled = false;
            this.localControlEnabled = true;
            this.localProgrammingEnabled = true;
            this.notifyChanges = false;

            this.temperature = 0;   //Fahrenheit
            this.coolSetPoint = 80; //Fahrenheit
            this.heatSetPoint = 60; //Fahrenheit
            this.humidity = 0;
            this.humidityHigh = 90;
            this.humidityLow = 30;
            this.zone = 1;
            this.backlightSeconds = 10;
            this.modeChangeDelay = 2;      //seconds
            this.mode = SystemMode.Auto;
            this.fan = TempLincFan.Auto;

        }



        /// <summary>
        /// Converts on each read rather than caching, so flipping isFahrenheit takes effect at
        /// once. With the defaults and isFahrenheit false, it returns ToCelsius(0).
        /// </summary>
        public int Temperature {
            get {
                if (this.isFahrenheit)
                    return this.temperature;
                else
                    return Converter.ToCelsius(this.temperature);
            }
        }

        /// <summary>
        /// With the default cool set point of 80 °F, this returns 80 when isFahrenheit is true and
        /// ToCelsius(80) otherwise.
        /// </summary>
        public int CoolSetPoint {
            get {
                if (this.isFahrenheit)
                    return this.coolSetPoint;
                else
                    return Converter.ToCelsius(this.coolSetPoint);
            }
        }

        public int HeatSetPoint {
            get {
                if (this.isFahrenheit)
                    return this.heatSetPoint;
                else
                    return Converter.ToCelsius(this.heatSetPoint);
            }
        }
    }
}
