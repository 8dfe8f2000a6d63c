/*
 * Shows a keypad device as a grid of channel buttons beside a direct-control panel and a status
 * display. OnDeviceChanging unhooks the old device, and OnDevicechanged binds the new one,
 * choosing the 6- or 8-button picture from its ButtonMode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

#region KeypadLincDirectControl
namespace ZennoNor.MeltaLia.DeviceUIElements
    {
    public partial class KeypadLincDirectControl : DeviceDirectControl
        {
        public KeypadLincDirectControl()
            {
            InitializeComponent();
            }

        protected override void OnDeviceChanging()
            {
            if (_device!=null)
                _device.DeviceStatusChanged -= new EventHandler(_device_DeviceStatusChanged);

            // Clears the grid's device and channel list, so GetSelectedChannels returns an empty
            // array until a new device is bound.
            _buttons.UnsetDevice();
            }

        protected override void OnDevicechanged()
            {
            KeypadLinc kpl = _device as KeypadLinc;

            _buttons.KeypadLinc = kpl;
            _statusDisplay.SetDevice(_device);

            if (kpl.ButtonMode == ButtonMode.SixButton)
                pictureBox1.Image = global::ZennoNor.MeltaLia.Properties.Resources.keypadlinc6_64x64;
            else
                pictureBox1.Image = global::ZennoNor.MeltaLia.Properties.Resources.keypadlinc8_64x64;


            // The channel of the lowest-index checked button drives the direct control; it is null
            // when nothing is checked.
            IGallalixChannel currentChannel = _buttons.GetCurrentChannel();

            _directControl.Channel = currentChannel;

            _directControl.ResetBeepButton(_device.IsBeeping,null);

            // OnDeviceChanging removes this handler before the next device is bound.
            _device.DeviceStatusChanged +=new EventHandler(_device_DeviceStatusChanged);
            }

        private void _buttons_SelectionChanged(object sender, EventArgs e)
            {
            IGallalixChannel currentChannel = _buttons.GetCurrentChannel();
            _directControl.Channel = currentChannel;
            }

        private void _device_DeviceStatusChanged(object sender, EventArgs e)
            {
            _directControl.ResetBeepButton(_device.IsBeeping,null);
            }
        }
    }
    #endregion
