using System;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// The buttons of a RemoteLinc 2 in its 4/8 scene layout: two columns.
    /// </summary>
    public class RemoteLinc248Buttons : RemoteLinc212Buttons
    {
        /// <summary>
        /// Raised when the button mode changes what the buttons stand for.
        /// </summary>
        public event EventHandler SettingsChanged;

        public RemoteLinc248Buttons()
        {
            Columns = 2;
        }

        protected override void OnButtonModeChanged(EventArgs e)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, e);
            }
        }
    }
}
