/*
 * Base page for controlling one device, with a header that shows the device's name and address.
 * Subclasses react to device changes through three virtual hooks. SetDevice swaps the device,
 * keeps the header tied to the device's name changes and asks a device that does not sleep for a
 * fresh status.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using ZennoNor.Gallalix;


namespace ZennoNor.MeltaLia.DeviceUIElements {
    public partial class DeviceDirectControl : UserControl {
        public DeviceDirectControl() {
            InitializeComponent();
        }

        protected ZennoNor.Gallalix.IGallalixDevice _device;

        protected override void OnLoad(EventArgs e) {
            UpdateUI();
        }

        public void SetDevice(ZennoNor.Gallalix.IGallalixDevice device) {
            try {
                if (_device != null) {
                    _device.DisplayNameChanged -= new EventHandler(_device_DisplayNameChanged);
                }
                // The steps run in this order: the old handler is removed, OnDeviceAboutToChange
                // runs, the new device is assigned, the header is refreshed, the new handler is
                // added, OnDevicechanged runs, and then the status is requested at high priority.
                // Any exception along the way is swallowed, so callers never see a failure.
                OnDeviceAboutToChange();

                _device = device;
                UpdateUI();
                if (_device != null) {
                    _device.DisplayNameChanged += new EventHandler(_device_DisplayNameChanged);
                }
                OnDevicechanged();
                if (_device != null) {
                    if (!_device.DeviceSleeps()) {
                        _device.UpdateDeviceStatus(TaskPriority.High);
                    }
                }

            } catch {
            }
        }

        public void UnsetDevice() {
            // Only calls the OnDeviceChanging hook. The device field and the header are left
            // unchanged.
            if (_device != null) {
                OnDeviceChanging();
            }
        }

        private void _device_DisplayNameChanged(object sender, EventArgs e) {
            UpdateUI();
        }

        private void UpdateUI() {
            if (_device == null) {
                _lblDeviceNameAndID.Text = "No device selected";
                return;
            }

            _lblDeviceNameAndID.Text = string.Format("{0} - {1}", _device.DisplayName, _device.Address.StringAddress());
        }


        protected virtual void OnDeviceAboutToChange() {
        }

        protected virtual void OnDeviceChanging() {
        }

        protected virtual void OnDevicechanged() {
        }
    }
}
