namespace ZennoNor.Gallalix
{
    /// <summary>
    /// The Keypad interface handles keypad specific commands.
    /// </summary>
    public interface IKeypad
    {
        /// <summary>
        /// Sets the state of the specified button.
        /// </summary>
        /// <param name="button">Button number (0-based)</param>
        /// <param name="state">State</param>
        /// <param name="startSync">Whether to synchronize immediately or not.</param>
        bool SetButtonState(int button, KeypadButtonState state, bool startSync);

        /// <summary>
        /// Sets the new On-Level of the button.
        /// </summary>
        /// <param name="button">Button number (0-based)</param>
        /// <param name="onLevel">On-Level as a hex value between 0 (Off) and 255 (Max)</param>
        /// <param name="startSync">Whether to synchronize immediately or not.</param>
        bool SetButtonOnLevel(int button, byte onLevel, bool startSync);

        /// <summary>
        /// The button number is 0-based, as for SetButtonState.
        /// </summary>
        bool SetButtonRampRate(int button, byte rampRate, bool startSync);

        /// <summary>
        /// Both master and slave are button numbers; the relation says how the slave reacts to the
        /// master.
        /// </summary>
        bool SetButtonRelation(int master, int slave, KeypadButtonRelation relation, bool startSync);

        bool GetButtonLED(out byte ledState);

        /// <summary>
        /// Takes a raw group and command byte rather than a button number.
        /// </summary>
        bool FixButtonLED(byte group, byte command);
    }
    
    /// <summary>
    /// Toggle is 0, so a zeroed value means toggle behaviour.
    /// </summary>
    public enum KeypadButtonState
    {
        Toggle = 0x00,
        OnOnly = 0x01,
        OffOnly = 0x02,
    }

    /// <summary>
    /// None is 0, so a zeroed relation means the buttons are independent.
    /// </summary>
    public enum KeypadButtonRelation
    {
        None = 0x00,
        Follow = 0x01,
        Off = 0x02,
    }
}
