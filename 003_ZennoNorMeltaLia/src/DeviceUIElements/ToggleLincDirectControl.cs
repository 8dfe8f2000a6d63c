/*
 * Binds the current device to the status display and the direct-control panel, refreshing both
 * whenever the base class reports a device change.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public partial class ToggleLincDirectControl : DeviceDirectControl
	{
		public ToggleLincDirectControl()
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
				return;
			}

			// Only the first channel drives the panel; if the device has none, the panel keeps its
			// earlier channel.
			IGallalixChannel[] channels = _device.GetChannels();
			if (channels.Length > 0)
			{
				_directControl.Channel = channels[0];
			}
		}
	}
}
