/*
 * Shows a load controller's status and gives direct control over its first channel, rebinding both
 * each time the device changes.
 */
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class LoadControllerDirectControl : DeviceDirectControl
    {
        public LoadControllerDirectControl()
        {
            InitializeComponent();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();

            _statusDisplay.SetDevice(_device);
            if (_device == null)
            {
                _directControl.Channel = null;
            }
            else
            {
                IGallalixChannel[] channels = _device.GetChannels();
                // A device with no channels leaves the previous Channel in place.
                if (channels.Length > 0)
                {
                    _directControl.Channel = channels[0];
                }
            }
        }
    }
}
