namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System;
    using ZennoNor.Gallalix;
    using ZennoNor.Gallalix.Devices;
    using System.Windows.Forms;

    /// <summary>
    /// The standard PLM mini control.  This contains a list of known channels on the network and provides a common 
    /// direct control interface
    /// </summary>
    public partial class PlmControlMini : ZennoNor.MeltaLia.DeviceUIElements.DeviceControlBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlmControlMini"/> class.
        /// </summary>
        public PlmControlMini()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when the device is about to change
        /// </summary>
        protected override void OnDeviceChanging()
        {
            if (_device != null)
            {
                // Unhooking the old device stops its status events from updating this control
                // after the switch.
                _device.DeviceStatusChanged -= new EventHandler(_device_DeviceStatusChanged);
            }
            base.OnDeviceChanging();
        }

        /// <summary>
        /// Called when the device has changed
        /// </summary>
        protected override void OnDeviceChanged()
        {
            if (_insteonDevice != null)
            {
                _channelSelector.PLM = _insteonDevice;
                // Brings the beep button in line with the new device's current state.
                _directControl.ResetBeepButton(_insteonDevice.IsBeeping, null);
                _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
                // Runs the selection handler by hand so the name box and direct control show the
                // new device's current channel.
                _channelSelector_SelectionChanged(null, null);
            }
        }

        #region Events and Event Handlers

        private void _channelSelector_SelectionChanged(object sender, EventArgs e)
        {
            _selectedChannel = _channelSelector.GetCurrentChannel();
            txtChannelName.Text = _selectedChannel.DisplayName;
            _directControl.SetGatewayChannel(_selectedChannel, null);
        }

        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {
            if (_insteonDevice != null)
            {
                _directControl.ResetBeepButton(_insteonDevice.IsBeeping, null);
            }
        }

        private IGallalixChannel _selectedChannel;

        #endregion

        private void _txtChannelName_TextChanged(object sender, EventArgs e)
        {
            if (_selectedChannel != null)
            {
                // Typing the channel's own Name back clears UserName instead of storing a copy of
                // it.
                if (_selectedChannel.Name != txtChannelName.Text)
                {
                    _selectedChannel.UserName = txtChannelName.Text;
                }
                else
                {
                    _selectedChannel.UserName = string.Empty;
                }
            }
            // Refreshes the list so it shows the edited name as it is typed.
            _channelSelector.RefreshLabels();
        }
    }
}
