using System;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// These strings are keys for device settings, so changing a value stops lookups of settings
    /// stored under the old key. The relay duration is split into two bytes: 1000 ms gives a hi
    /// byte of 3 and a lo byte of 232 (3 * 256 + 232).
    /// </summary>
    public class CommonConsts
    {
        /// <summary>
        /// Operating flags settings for dimmers
        /// </summary>
        public const string OPERATING_FLAGS = "operatingFlags";

        /// <summary>
        /// Operating flags settings for dimmers
        /// </summary>
        public const string OPERATING_FLAGS2 = "opflags2";

        /// <summary>
        /// Operating flags settings for dimmers
        /// </summary>
        public const string OPERATING_FLAGS3 = "opflags3";

        /// <summary>
        /// LED dimming settings
        /// </summary>
        public const string LED_DIMMING = "ledDimming";

        /// <summary>
        /// Ramp rate settings
        /// </summary>
        public const string RAMPRATE = "rampRate";

        /// <summary>
        /// On level settings
        /// </summary>
        public const string ONLEVEL = "onLevel";

        /// <summary>
        /// X10 House Code
        /// </summary>
        public const string X10HOUSE = "X10House";

        /// <summary>
        /// X10 Unit Code
        /// </summary>
        public const string X10UNIT = "X10Unit";

        /// <summary>
        /// HI Byte of the determination for how long to toggle the powerline
        /// lighting unit's relay. (Duration is measured in milliseconds)
        /// </summary>
        public const string DURATION_HI_BYTE = "durationHi";

        /// <summary>
        /// LO Byte of the determination for how long to toggle the powerline
        /// lighting unit's relay. (Duration is measured in milliseconds)
        /// </summary>
        public const string DURATION_LO_BYTE = "durationLo";
    }
}
