/*
 * Direct-control panel for one device: after the base update, it points the status display at the
 * device and binds the direct control to the device's first channel.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SocketLincDirectControl : DeviceDirectControl
    {
        public SocketLincDirectControl()
        {
            InitializeComponent();
        }

        #region DeviceUIElements Overrides

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();

            _statusDisplay.SetDevice( _device );

            // A null device clears the channel; a device with no channels leaves the previous one.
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
        }
        #endregion
    }
}
