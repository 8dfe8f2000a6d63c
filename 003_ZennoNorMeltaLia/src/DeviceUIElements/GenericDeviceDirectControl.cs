/*
 * Shows one device in a direct-control panel made of a picture, a status display and a control
 * bound to the device's first channel. The icon constructor replaces the designer image with the
 * caller's image, but assigning a device later replaces it again with the manager's icon.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class GenericDeviceDirectControl : DeviceDirectControl
    {
        public GenericDeviceDirectControl()
        {
            InitializeComponent();
        }
        public GenericDeviceDirectControl( Image icon )
        {
            InitializeComponent();
            _pbxImage.Image = icon;
        }
        #region DeviceUIElements Overrides

        protected override void OnDevicechanged()
        {
            if ( _device != null )
            {
                // Asks for a 64-pixel icon that matches the device's subcategory.
                _pbxImage.Image = MeltaLiaManager.Instance[ _device ].GetDeviceIcon( ( byte ) 64, ( byte ) _device.DeviceInfo.SubCategory );
            }

            _statusDisplay.SetDevice( _device );

            // A null device clears the channel and returns before base.OnDevicechanged runs.
            if ( _device == null )
            {
                _directControl.Channel = null;
                return;
            }

            IGallalixChannel[] channels = _device.GetChannels();
            // With zero channels, the direct control keeps whatever channel it held before.
            if ( channels.Length > 0 )
            {
                _directControl.Channel = channels[ 0 ];
            }

            base.OnDevicechanged();
        }
        #endregion
    }
}
