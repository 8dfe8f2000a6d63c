/*
 * Shows and edits the local settings of an outlet device. Each time the base class reports a new
 * device or a changed property, UpdateUI copies bits of the outlet's operating-flags byte into
 * three check boxes, its ramp rate into the selector and its last update time and pending state
 * into the labels. Check box clicks pass the new value straight to the outlet's setter methods,
 * while a ramp rate change is assigned and then followed by a property sync. The _updatingRampRate
 * flag keeps UpdateUI's own writes to the selector from being treated as user edits.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System;
    using ZennoNor.Gallalix;
    using ZennoNor.Gallalix.Devices;
    using System.Windows.Forms;
    using System.Collections;
    public partial class OutletLincPropertiesMini : ZennoNor.MeltaLia.DeviceUIElements.InsteonDevicePropertiesBase
    {
        /// <summary>
        /// True only while UpdateUI sets SelectedRate, so the SelectedIndexChanged raised by that
        /// write does not assign the rate back and start another sync.
        /// </summary>
        private bool _updatingRampRate;

        public OutletLincPropertiesMini()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when a device property changes
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed.  This may be a blank string if multiple properties have changed</param>
        protected override void OnDevicePropertyChanged(string propertyName)
        {
            UpdateUI();
            base.OnDevicePropertyChanged(propertyName);
        }

        /// <summary>
        /// Called when the associated device has changed
        /// </summary>
        protected override void OnDeviceChanged()
        {
            // The as cast gives null for any device that is not an OutletLinc; UpdateUI then
            // leaves the controls unchanged even though Device is not null.
            _outlet = Device as OutletLinc;
            if (Device != null)
            {
                UpdateUI();
            }
            base.OnDeviceChanged();
        }

        private void UpdateUI()
        {
            if (_outlet != null)
            {
                // The single byte becomes eight bits with index 0 as the least significant bit;
                // for flags 0x11 the lock box is checked and both LED boxes are cleared.
                BitArray tempBitArray = new BitArray(new byte[] { _outlet.OperatingFlags });
                this.chkProgrammingLock.Checked = tempBitArray[0];
                // A set bit 4 means the LED is off, so the value is inverted.
                this.chkEnableLED.Checked = !tempBitArray[4];
                this.chkBlinkOnTx.Checked = tempBitArray[1];
                // Same rule as chkEnableLED_Click: blinking can only be changed while the LED is
                // enabled.
                this.chkBlinkOnTx.Enabled = chkEnableLED.Checked;
                _updatingRampRate = true;
                try
                {
                    this.cbxRampRate.SelectedRate = _outlet.RampRate;
                }
                finally
                {
                    // Reset in finally so a failing setter cannot leave later user selections
                    // ignored.
                    _updatingRampRate = false;
                }
                this.lblTimestamp.Text = String.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _outlet.LastProperiesUpdate);
                if (InsteonDevice != null && InsteonDevice.IsPropertyDirty)
                {
                    gbxProperties.Text = "Local Settings (changes pending)";
                }
                else
                {
                    gbxProperties.Text = "Local Settings";
                }

            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, TaskPriority.High, false, false);
            }
        }

        private void chkEnableLED_Click(object sender, EventArgs e)
        {
            if (_outlet != null)
            {
                if (chkEnableLED.Checked)
                {
                    chkBlinkOnTx.Enabled = true;
                }
                else
                {
                    chkBlinkOnTx.Enabled = false;
                }
                _outlet.SetLED(chkEnableLED.Checked);
            }
        }

        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_outlet != null)
            {
                _outlet.SetProgrammingLock(chkProgrammingLock.Checked);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_outlet != null)
            {
                _outlet.SetLEDBlink(chkBlinkOnTx.Checked);
            }
        }

         private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_outlet != null && !_updatingRampRate)
            {
                // Unlike the refresh button, this sync passes false as its first argument.
                _outlet.RampRate = cbxRampRate.SelectedRate;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                }
            }
        }

    }
}
