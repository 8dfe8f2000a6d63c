/*
 * Shows an appliance device's operating flags as three checkboxes and writes each change straight
 * back to the device. The page refreshes whenever a device property or the operating flags change.
 * The flags handler is added in OnDeviceChanged and removed in OnDeviceChanging, so a device that
 * has been replaced stops updating this page.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements {
    public partial class ApplianceLincPropertiesMini : InsteonDevicePropertiesBase {
        public ApplianceLincPropertiesMini() {
            InitializeComponent();
        }

        private ApplianceLinc _applianceLinc;

        protected override void OnDevicePropertyChanged(string propertyName) {
           UpdateUI();
             base.OnDevicePropertyChanged(propertyName);
        }


        protected override void OnDeviceChanged() {
            // For a device of another kind this is null, so UpdateUI and the click handlers do
            // nothing, although the flags event is still subscribed.
            _applianceLinc = Device as ApplianceLinc;
            if (Device != null) {
                UpdateUI();
                Device.opFlagsChanged += Device_opFlagsChanged;
            }
            base.OnDeviceChanged();
        }

        /// <summary>
        /// The outgoing device stops refreshing this page.
        /// </summary>
        protected override void OnDeviceChanging() {
            if (Device != null)
                Device.opFlagsChanged -= Device_opFlagsChanged;
            base.OnDeviceChanging();
        }

        private void Device_opFlagsChanged(object sender, EventArgs e) {
            UpdateUI();
        }

        private void UpdateUI() {
            if (_applianceLinc != null) {
                // BitArray reads the byte starting from its least significant bit, so index 0 is
                // the lowest bit. For flags 0x12 (bits 1 and 4 set), the lock box is unchecked,
                // the LED box is unchecked because bit 4 is inverted, and the blink box is checked
                // but disabled because the LED is off.
                var opflags = new BitArray(new byte[] { _applianceLinc.OperatingFlags });
                chkProgrammingLock.Checked = opflags[0];
                chkEnableLED.Checked = !opflags[4];
                chkBlinkOnTx.Checked = opflags[1];

                chkBlinkOnTx.Enabled = chkEnableLED.Checked;
                // Uses a twelve-hour clock, and tt adds the AM or PM designator.
                var fmt = "yyyy/MM/dd hh:mm:ss tt";
                lblTimestamp.Text = string.Format("Last update: {0:"+fmt+"}", _applianceLinc.LastProperiesUpdate);

                // The group title marks local edits that have not yet been written to the device.
                if (InsteonDevice != null && InsteonDevice.IsPropertyDirty) {
                    gbxProperties.Text = "Local Settings (changes pending)";
                } else {
                    gbxProperties.Text = "Local Settings";
                }
            }

        }


        private void btnRefresh_Click(object sender, EventArgs e) {
            if (InsteonDevice != null) {
				InsteonDevice.SyncProperties(true, true, TaskPriority.High, false, false);
			}
        }

        /// <summary>
        /// The writes are driven by Click, not CheckedChanged, so the programmatic updates in
        /// UpdateUI never send commands. When Click fires, the box already shows its new state.
        /// </summary>
        private void chkEnableLED_Click(object sender, EventArgs e) {
            if (_applianceLinc != null) {
                if (chkEnableLED.Checked) {
                    chkBlinkOnTx.Enabled = true;
                } else {
                    chkBlinkOnTx.Enabled = false;
                }
                _applianceLinc.SetLED(chkEnableLED.Checked);
            }
        }

        private void chkProgrammingLock_Click(object sender, EventArgs e) {
            if (_applianceLinc != null) {
                _applianceLinc.SetProgrammingLock(chkProgrammingLock.Checked);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e) {
            if (_applianceLinc != null) {
                _applianceLinc.SetLEDBlink(chkBlinkOnTx.Checked);
            }
        }

    }
}
