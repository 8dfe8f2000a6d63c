/*
 * Direct-control panel that keeps a beep button in step with its device. On a device switch, the
 * status handler is detached from the outgoing device first. The new device then sets the status,
 * channel and beep state, and the handler is attached to it.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class InLineLincDirectControl : DeviceDirectControl
    {
        public InLineLincDirectControl()
        {
            InitializeComponent();
        }

        #region DeviceUIElements Overrides

        protected override void OnDeviceChanging()
        {
            if ( _device != null )
            {
                // Detaching here means a replaced device no longer redraws this panel's beep
                // button.
                _device.DeviceStatusChanged -= new EventHandler( _device_DeviceStatusChanged );
            }
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();

            _statusDisplay.SetDevice( _device );

            if ( _device == null )
            {
                _directControl.Channel = null;
                return;
            }

            IGallalixChannel[] channels = _device.GetChannels();
            if ( channels.Length > 0 )
            {
                _directControl.Channel = channels[ 0 ];
            }

            // Sets the button from the new device's current IsBeeping before subscribing, so it is
            // right even if no status change follows.
            this._directControl.ResetBeepButton(_device.IsBeeping, null);
            // This is skipped for a null device, so no handler is attached until a real device is
            // set.
            _device.DeviceStatusChanged += new EventHandler( _device_DeviceStatusChanged );
        }
        #endregion

        void _device_DeviceStatusChanged( object sender, EventArgs e )
        {
            // Re-reads IsBeeping on every status change instead of using anything from the event
            // arguments.
            this._directControl.ResetBeepButton(_device.IsBeeping, null);
        }        
    }
}
