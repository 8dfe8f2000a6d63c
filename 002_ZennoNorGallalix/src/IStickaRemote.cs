using System;
using System.ComponentModel;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Interface wrapper for the StickaRemote.  Should only be used for Stick A Remote specific commands.  
    /// </summary>
    public interface IStickaRemote
    {
        /// <summary>
        /// Holds the handlers registered for this remote's events.
        /// </summary>
        EventHandlerList EventHandlerList { get; }

        /// <summary>
        /// The current button mode of the StickaRemote.
        /// </summary>
        ButtonMode CurrentButtonMode { get; }

        /// <summary>
        /// Sets the StickaRemote's button mode.
        /// </summary>
        void ChangeButtonMode(ButtonMode buttonMode, bool writeToDevice);

        /// <summary>
        /// The current button behavior of the StickaRemote.
        /// </summary>
        ButtonBehavior ButtonBehavior { get; }

        /// <summary>
        /// Sets a new button behavior for the StickaRemote.
        /// </summary>
        void ChangeButtonBehavior(ButtonBehavior behavior, bool writeToDevice);

        /// <summary>
        /// Returns true if the Status LED is enabled, false if not.
        /// </summary>
        bool LEDEnabled { get; }

        /// <summary>
        /// Like the other setters here, writeToDevice false changes only the local value.
        /// </summary>
        void SetLEDState(bool enabled, bool writeToDevice);

        /// <summary>
        /// Returns true if the beep (key-click) function is enabled.
        /// A true return value does not imply the PushBeep is enabled.
        /// </summary>
        bool BeepOnPress { get; }

        /// <summary>
        /// Covers key-click beeping only, not PushBeep.
        /// </summary>
        void SetBeepOnPress(bool enabled, bool writeToDevice);

        /// <summary>
        /// If true, programming the StickaRemote from the remote side is locked.
        /// </summary>
        bool ProgrammingLocked { get; }

        /// <summary>
        /// Set to true to lock programming from the remote side.
        /// </summary>
        void SetProgrammingLock(bool enabled, bool writeToDevice);

        /// <summary>
        /// Triggers an on/off event. Group will be turned on, unless it is already on,
        /// in which case it is turned off.
        /// </summary>
        /// <param name="device">The remote device to use for the GALLALIX checksum</param>
        /// <param name="group">The group to send the command</param>
        /// <param name="useLocalRampRate">use custom ramprate</param>
        bool TriggerGroup(GallalixAddress device, byte group, bool useLocalRampRate);

        /// <summary>
        /// Toggle with custom onPercent-Parameter
        /// </summary>
        /// <param name="onPercent">Percentaj che the device is supposed to turn on to</param>
        /// <param name="useLocalRampRate">use custom ramprate</param>
        bool TriggerGroup(GallalixAddress device, byte group, byte onPercent, bool useLocalRampRate);

        /// <summary>
        /// The last time the properties on the remote were read.
        /// </summary>
        DateTime LastPropertiesUpdate { get; }
    }
}
