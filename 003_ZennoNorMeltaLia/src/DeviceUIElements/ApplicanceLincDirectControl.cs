/*
 * Direct-control page that adds a status display and a control bound to the device's first
 * channel.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements {
    public partial class ApplicanceLincDirectControl : DeviceDirectControl {
        public ApplicanceLincDirectControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the base hook. A null device clears the channel, while a device with no
        /// channels leaves the current channel as it is.
        /// </summary>
        protected override void OnDevicechanged() {
            base.OnDevicechanged();
            _statusDisplay.SetDevice(_device);
            if(_device == null) {
                _directControl.Channel = null;
                return;
            }
            var channels = _device.GetChannels();

            if(channels.Length > 0) {
                _directControl.Channel = channels[0];

            }

            
        }

    }
}
