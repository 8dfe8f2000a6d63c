/*
 * A WinForms panel that shows a micro module's local settings and writes the user's edits back to
 * the module. When the device is set or reports a property change, UpdateUI reads the module's
 * operating flags and properties into the controls. It shows or hides the panels for dimmer,
 * open/close, key-beep and error-blink features. Each edit handler sets the matching module
 * property and then calls SyncProperties on the device. The _usersChange flag is false while
 * UpdateUI fills the controls, so events raised by those programmatic writes are not sent back to
 * the module. Run-time edits are debounced through a 3-second timer before they are applied.
 */
using log4net;
using log4net.Repository.Hierarchy;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class MicroProperties : InsteonDevicePropertiesBase
    {
        private MicroModuleBase _module;
        /// <summary>
        /// False while UpdateUI writes to the controls and true afterwards. Handlers that fire on
        /// programmatic changes check it, so they act only on user input.
        /// </summary>
        private bool _usersChange = false;
        /// <summary>
        /// Mirrors bit 4 of the operating flags. While it is set, the traffic-blink option is
        /// disabled.
        /// </summary>
        private bool _LEDOff = false;
        /// <summary>
        /// This is a WinForms timer, so its Tick runs on the UI thread, where it can touch the
        /// controls and the module directly.
        /// </summary>
        private Timer setDurationTimer = new Timer();
        public MicroProperties()
        {
            InitializeComponent();
            // Each run-time text change restarts this 3000 ms interval. The value is applied only
            // after 3 seconds without further edits.
            setDurationTimer.Interval = 3000;
            setDurationTimer.Tick += new EventHandler(setDurationTimer_Tick);
        }

        protected override void OnDevicePropertyChanged(string propertyName)
        {
            // Refreshing on every property change also updates the "changes pending" caption in
            // the group box.
            UpdateUI();
            base.OnDevicePropertyChanged(propertyName);
        }

        protected override void OnDeviceChanged()
        {
            // The as cast leaves _module null for devices that are not MicroModuleBase. UpdateUI
            // then does nothing, and every handler skips its work.
            _module = Device as MicroModuleBase;
            if (Device != null)
            {
                UpdateUI();
            }
            base.OnDeviceChanged();
        }

        private void UpdateUI()
        {
            if (_module != null && InsteonDevice != null)
            {
                _usersChange = false;
                // A BitArray built from one byte puts the least significant bit at index 0. For
                // example, flags 0x13 (binary 00010011) give programming lock on, traffic blink on
                // and LED off.
                var bits = new System.Collections.BitArray(new byte[] { _module.OperatingFlags });
                _LEDOff = bits[4];
                chkBlinkOnTx.Checked = bits[1];
                chkProgrammingLock.Checked = bits[0];
                chkKeyBeep.Checked = bits[5];
                chkBlinkOnTx.Enabled = !_LEDOff;
                // The indexes follow the designer's item order: 0 is Latching, 1 is Single
                // Momentary and 2 is Dual Momentary. Only latching mode allows 3-way toggling.
                if (_module.IsLatching)
                {
                    cbxSwitchType.SelectedIndex = 0;
                    chk3Way.Enabled = true;
                    chk3Way.Checked = _module.Is3Way;
                }
                else
                {
                    if (_module.IsDualLine)
                    {
                        cbxSwitchType.SelectedIndex = 2;
                    }
                    else
                    {
                        cbxSwitchType.SelectedIndex = 1;
                    }
                    // Refreshing the UI also writes to the module here: a non-latching module is
                    // forced out of 3-way mode.
                    _module.Is3Way = false;
                    chk3Way.Checked = false;
                    chk3Way.Enabled = false;
                }
                // This cast requires the module to be a GallalixDevice; otherwise it throws
                // InvalidCastException.
                if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_module).SupportsKeyBeep)
                {
                    chkKeyBeep.Visible = true;
                    chkKeyBeep.Checked = _module.KeyBeepEnabled;
                }
                else
                {
                    chkKeyBeep.Visible = false;
                    chkKeyBeep.Checked = false;
                }
                lblLedBrightness.Visible = InsteonDevice.IsLedDimmable;
                cbxLedBrightness.Visible = InsteonDevice.IsLedDimmable;
                if (_LEDOff == true)
                {
                    cbxLedBrightness.Text = "Off";
                }
                else
                {
                    // LEDDimPercent 85 becomes "85%", the same form as the list entries.
                    var dim = string.Format("{0}%", _module.LEDDimPercent);
                    cbxLedBrightness.Text = dim;
                }
                var isDimmer = (InsteonDevice.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER);
                if (isDimmer)
                {
                    cbxOnLevel.SelectedLevel = _module.LocalOnLevel;
                    cbxOnLevel.Visible = isDimmer;
                    cbxRampRate.SelectedRate = _module.RampRate;
                    cbxRampRate.Visible = isDimmer;
                    lblOnLevel.Visible = isDimmer;
                    lblRampRate.Visible = isDimmer;
                    pnlDimmer.Visible = true;
                }
                else
                {
                    pnlDimmer.Visible = false;
                }
                if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_module).SupportsErrorBlink)
                {
                    chkBlinkOnError.Visible = true;
                    chkBlinkOnError.Checked = _module.BlinkOnError;
                }
                else
                {
                    chkBlinkOnError.Visible = false;
                    chkBlinkOnError.Checked = false;
                }
                if (_module.IsOpenCloseModule)
                {
                    pnlOpenClose.Visible = true;
                    chkReverse.Checked = _module.IsReversed;
                    txtRunTime.Text = _module.Runtime.ToString();
                }
                else
                {
                    pnlOpenClose.Visible = false;
                }

                // IsPropertyDirty marks local edits not yet synced to the device.
                if (InsteonDevice.IsPropertyDirty)
                {
                    gbxProperties.Text = "Local Settings (changes pending)";
                }
                else
                {
                    gbxProperties.Text = "Local Settings";
                }
                gbxProperties.Invalidate();
                // The flag is restored only at the end, after every control write above has raised
                // its events.
                _usersChange = true;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, TaskPriority.High);
            }
        }

        /// <summary>
        /// Click is not raised when UpdateUI sets Checked in code. This handler therefore needs no
        /// _usersChange check, unlike the CheckedChanged and SelectedIndexChanged handlers.
        /// </summary>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_module != null && InsteonDevice != null)
            {
                _module.ProgrammingLock = chkProgrammingLock.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.High);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_module != null && InsteonDevice != null)
            {
                _module.BlinkOnTx = chkBlinkOnTx.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.High);
            }
        }

        private void chkBlinkOnError_Click(object sender, EventArgs e)
        {
            if (_module != null && InsteonDevice != null)
            {
                _module.BlinkOnError = chkBlinkOnError.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.High);
            }
        }

        private void cbxLedBrightness_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                // Choosing "Off" turns the LED off rather than setting its brightness, and
                // disables the traffic-blink option, which depends on the LED.
                if (cbxLedBrightness.Text.StartsWith("Off"))
                {
                    chkBlinkOnTx.Enabled = false;
                    _LEDOff = true;
                    _module.LEDEnabled = false;
                }
                else
                {
                    chkBlinkOnTx.Enabled = true;
                    // The LED is re-enabled only when leaving the Off state, so a change between
                    // two percentages sets the brightness alone.
                    if (_LEDOff)
                    {
                        _LEDOff = false;
                        _module.LEDEnabled = true;
                    }
                    byte dim = 0x32;
                    // Removing the percent sign leaves the number: "85%" becomes "85", which
                    // parses to 85.
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", string.Empty), out dim);
                    _module.LEDDimPercent = dim;
                }
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                _module.LocalOnLevel = cbxOnLevel.SelectedLevel;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                _module.RampRate = cbxRampRate.SelectedRate;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        private void cbxSwitchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                if (cbxSwitchType.SelectedIndex == 0)
                {
                    chk3Way.Enabled = true;
                    chk3Way.Checked = _module.Is3Way;
                    // Each branch sets only one mode property to true; clearing the others is left
                    // to the module.
                    _module.isSingleLatchingMode = true;
                }
                else
                {
                    chk3Way.Enabled = false;
                    chk3Way.Checked = false;
                    _module.Is3Way = false;
                    if (cbxSwitchType.SelectedIndex == 2)
                    {
                        _module.isDualMomentaryMode = true;
                    }
                    else
                    {
                        _module.isSingleMomentaryMode = true;
                    }
                }
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }
        private void chk3Way_Click(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                _module.Is3Way = chk3Way.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        private void chkReverse_Click(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                _module.IsReversed = chkReverse.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        /// <summary>
        /// Out-of-range text is replaced right away: values below 1 become "10" and values above
        /// 540 become "540", the maximum shown in the panel's label. The timer is stopped and
        /// started again, so the module is written only once the edits pause.
        /// </summary>
        private void txtRunTime_TextChanged(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                setDurationTimer.Stop();
                var duration = txtRunTime.IntValue;
                if (duration < 1)
                {
                    txtRunTime.Text = "10";
                }
                else if (duration > 540)
                {
                    txtRunTime.Text = "540";
                }
                setDurationTimer.Start();
            }
        }

        /// <summary>
        /// Runs once per debounce period, because it stops the timer before doing any work. It then
        /// applies the run time and syncs the device.
        /// </summary>
        private void setDurationTimer_Tick(object sender, EventArgs e)
        {
            if (_usersChange && _module != null)
            {
                setDurationTimer.Stop();
                var duration = txtRunTime.IntValue;
                if (duration < 1)
                {
                    txtRunTime.Text = "10";
                }
                else if (duration > 540)
                {
                    txtRunTime.Text = "540";
                }
                _module.Runtime = duration;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High);
                }
            }
        }

        private void chkKeyBeep_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike Click, CheckedChanged also fires when UpdateUI sets Checked in code, so this
            // handler checks _usersChange.
            if (_usersChange && _module != null && InsteonDevice != null)
            {
                _module.KeyBeepEnabled = chkKeyBeep.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.High);
            }
        }

    }
}
