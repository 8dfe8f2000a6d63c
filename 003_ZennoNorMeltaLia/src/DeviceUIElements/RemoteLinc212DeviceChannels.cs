/*
 * Channel picker for a remote whose channels are shown by one button grid, rl2Buttons12. On a
 * device change it unsubscribes ChannelCountChanged from the old device, then passes the new one
 * to the grid, subscribes and refreshes the layout. Channel queries and SetCurrentChannel go to
 * the grid, and grid selection changes are raised again through FireSelectionChanged.
 */
using System;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// button layout for a basic remote.linc
    /// </summary>
    public partial class RemoteLinc212DeviceChannels : DeviceChannels
    {
        public RemoteLinc212DeviceChannels()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanging()
        {
            if (_device != null)
            {
                // Done before the base call so the old device stops refreshing this control's
                // layout.
                _device.ChannelCountChanged -= new EventHandler(device_ChannelCountChanged);
            }
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();

            if (_device != null)
            {
                // A device that is not an IStickaRemote is passed as null.
                rl2Buttons12.SetDevice(_device as IStickaRemote);
                _device.ChannelCountChanged += new EventHandler(device_ChannelCountChanged);
                UpdateButtonLayout();
            }
        }


        public override IGallalixChannel[] GetSelectedChannels()
        {
            // Always a one-element array, as the grid returns a single selection.
            return new IGallalixChannel[1] { rl2Buttons12.GetSelectedChannel() } ;
        }


        public override IGallalixChannel GetCurrentChannel()
        {
            return rl2Buttons12.GetSelectedChannel();
        }


        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            rl2Buttons12.SetSelectedChannel(channel);
            base.SetCurrentChannel(channel);
        }

        private void ButtonSelectionChanged(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }

        private void device_ChannelCountChanged(object sender, EventArgs e)
        {
            UpdateButtonLayout();
        }

        private void UpdateButtonLayout()
        {
            IStickaRemote remote = _device as IStickaRemote;
            if (remote != null)
            {
                rl2Buttons12.SetButtonMode(remote.CurrentButtonMode);
                // The grid is hidden in MasterMode and shown in any other mode.
                rl2Buttons12.Visible = (remote.CurrentButtonMode != ButtonMode.MasterMode);
            }
        }
    }
}
