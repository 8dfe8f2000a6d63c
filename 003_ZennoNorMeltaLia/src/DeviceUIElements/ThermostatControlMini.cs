/*
 * Shows a thermostat's readings and lets the user change its mode, fan and set points. When a
 * device is assigned, OnDeviceChanged takes its first channel and subscribes to the device's
 * status event; each status change is marshalled to the UI thread and redrawn by UpdateDisplay,
 * which first blanks every field through ResetDisplay. Button and list handlers send a command to
 * the thermostat, then request a high-priority status update, so the display changes once the new
 * status arrives. The _userSelection flag keeps the code's own writes to the set-point lists from
 * being sent back to the device.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements {
    using System;
    using System.Windows.Forms;
    using ZennoNor.Logging;
    using ZennoNor.Gallalix;
    using ZennoNor.Gallalix.Devices;

    public partial class ThermostatControlMini : DeviceControlBase
    {
        /// <summary>
        /// True only while a change to a set-point list comes from the user; code that writes the
        /// lists' Text clears it first, so the SelectedIndexChanged handlers ignore that change.
        /// </summary>
        private bool _userSelection = true;

        /// <summary>
        /// Range of both set-point lists. The lists run from the maximum down, so item i holds
        /// _maxTemperature - i; the handlers rely on this to turn an index back into degrees.
        /// </summary>
        private readonly int _minTemperature = 35;
        private readonly int _maxTemperature = 99;

        private IGallalixDevice _currentDevice;
        private IScriptingNode _scriptingNode;
        private IGallalixChannel _channel;

        /// <summary>
        /// Raised by the Refresh button before the device status request is queued.
        /// </summary>
        public event EventHandler RefreshButtonPressed;

        public ThermostatControlMini()
        {
            this.InitializeComponent();

            // Descending fill: index 0 is 99, index 64 is 35, so a higher temperature always has a
            // lower index.
            for (int nTemperature = _maxTemperature; nTemperature >= _minTemperature; nTemperature--)
            {
                this.cboCoolPoints.Items.Add(nTemperature);
                this.cboHeatPoints.Items.Add(nTemperature);
            }
        }

        protected override void OnDeviceChanging()
        {
            // Detaches from the outgoing device so its status events stop redrawing this control;
            // pairs with the subscription in OnDeviceChanged.
            if (_currentDevice != null)
            {
                _currentDevice.DeviceStatusChanged -= this.OnDeviceStatusChanged;
            }

            base.OnDeviceChanging();
        }

        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();

            if (_device == null)
            {
                _channel = null;
                return;
            }

            // Without the cast device there is no channel list or status event to use, so the
            // control stays as it is.
            if (_insteonDevice == null)
            {
                return;
            }

            var channels = _insteonDevice.GetChannels();
            if (channels.Length > 0)
            {
                // Only the first channel is used.
                _channel = channels[0];
                _scriptingNode = _channel as IScriptingNode;
            }

            _currentDevice = _insteonDevice;
            // Unsubscribed again in OnDeviceChanging when the next device is assigned.
            _currentDevice.DeviceStatusChanged += this.OnDeviceStatusChanged;

            UpdateDisplay();
        }

        private void OnDeviceStatusChanged(object sender, EventArgs e)
        {
            // The status event may arrive on a worker thread; BeginInvoke reposts it to the UI
            // thread without waiting and the method runs again there.
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(this.OnDeviceStatusChanged), new object[] { sender, e });
                return;
            }

            UpdateDisplay();
        }

        /// <summary>
        /// Puts placeholders in every reading so a status that isn't Good never shows stale values;
        /// UpdateDisplay calls it first, and Refresh calls it while the new status is pending.
        /// </summary>
        public void ResetDisplay()
        {
            if (_insteonDevice != null)
            {
                this.lblStatus.Text = _insteonDevice.CurrentStatusDescription;
            }
            else
            {
                this.lblStatus.Text = string.Empty;
            }

            this.lblTemperature.Text = "--";
            this.lblDegree.Visible = false;
            this.lblThermoOp.Visible = false;

            this.lblCurrentThermoMode.Text = "--";
            this.lblCurrentFanMode.Text = "--";

            this.lblCurrentCoolPoint.Text = "--";
            this.lblCurrentHeatPoint.Text = "--";

            this.lblHumidity.Text = "--";
            this.lblRemoteTemp.Text = "--";

            // Saves and restores the flag rather than forcing it back to true, so a caller that
            // had already cleared it stays suppressed.
            bool userSelection = _userSelection;
            _userSelection = false;
            cboCoolPoints.Text = this.lblCurrentCoolPoint.Text;
            cboHeatPoints.Text = this.lblCurrentHeatPoint.Text;
            _userSelection = userSelection;
        }

        /// <summary>
        /// Panel visibility follows the checkboxes, and the same choice is stored on the thermostat
        /// so UpdateDisplay restores it next time.
        /// </summary>
        private void SetSensorDisplay()
        {
            this.pnlHumidity.Visible = this.chkHumiditySensor.Checked;
            this.pnlRemoteTemperature.Visible = this.chkRemoteTempSensor.Checked;
            ThermostatController thermostat = _device as ThermostatController;
            if (thermostat != null)
            {
                thermostat.HasHumiditySensor = this.chkHumiditySensor.Checked;
                thermostat.HasRemoteTemperatureSensor = this.chkRemoteTempSensor.Checked;
            }
        }

        private void UpdateDisplay()
        {
            ResetDisplay();

            if (_insteonDevice != null)
            {
                if (_device is ThermostatController thermostat)
                {
                    // Refresh is disabled while a status request is still pending.
                    btnRefresh.Enabled = (_insteonDevice.DeviceStatus != DeviceStatus.StatusPending);
                    
                    // Setting Checked here does not raise Click, so these writes don't run the
                    // checkbox handlers back into the thermostat.
                    chkHumiditySensor.Checked = thermostat.HasHumiditySensor;
                    chkRemoteTempSensor.Checked = thermostat.HasRemoteTemperatureSensor;
                    chkEnableReporting.Checked = thermostat.StatusReportEnabled;

                    pnlHumidity.Visible = thermostat.HasHumiditySensor;
                    pnlRemoteTemperature.Visible = thermostat.HasRemoteTemperatureSensor;

                    // Only a Good status fills in readings; Unreachable gets a failure message,
                    // and any other status keeps the placeholders and the status description set
                    // by ResetDisplay.
                    if (_insteonDevice.DeviceStatus == DeviceStatus.Good)
                    {
                        lblTemperature.Text = thermostat.Temperature.DisplayName;
                        lblDegree.Visible = true;
                        lblThermoOp.Visible = true;
                        lblCurrentThermoMode.Text = thermostat.CurrentMode.DisplayName;
                        lblCurrentCoolPoint.Text = thermostat.CoolSetPoint.DisplayName;
                        lblCurrentHeatPoint.Text = thermostat.HeatSetPoint.DisplayName;
                        lblCurrentFanMode.Text = thermostat.CurrentMode.FanOn ? "FanOn" : "Auto";

                        // Syncs the lists to the device's set points without it counting as a user
                        // choice.
                        _userSelection = false;
                        cboCoolPoints.Text = lblCurrentCoolPoint.Text;
                        cboHeatPoints.Text = lblCurrentHeatPoint.Text;
                        _userSelection = true;

                        if (thermostat.HasHumiditySensor)
                        {
                            lblHumidity.Text = thermostat.Humidity.ToString();
                        }

                        if (thermostat.HasRemoteTemperatureSensor)
                        {
                            lblRemoteTemp.Text = thermostat.AmbientTemperature.DisplayName;
                        }

                        // Compares the byte values: with temperature 80 and cool point 78 it reads
                        // cooling; with 62 and heat point 65 heating; anything between the two
                        // points is Idle.
                        if ((byte)thermostat.Temperature > (byte)thermostat.CoolSetPoint)
                        {
                            lblThermoOp.Text = "Currently cooling";
                        }
                        else if ((byte)thermostat.Temperature < (byte)thermostat.HeatSetPoint)
                        {
                            lblThermoOp.Text = "Currently heating";
                        }
                        else
                        {
                            lblThermoOp.Text = "Idle";
                        }

                        // Time in 12-hour form with AM/PM.
                        lblStatus.Text = "Actual temperature as of " + DateTime.Now.ToString("hh:mm tt");
                    }
                    else if (_insteonDevice.DeviceStatus == DeviceStatus.Unreachable)
                    {
                        lblStatus.Text = "Failed to retrieve Thermostat information as of " + DateTime.Now.ToString("hh:mm tt");
                    }
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshButtonPressed?.Invoke(this, e);

            if (_insteonDevice != null)
            {
                // Asks for fresh status at high priority and shows placeholders until the status
                // event redraws the control.
                _insteonDevice.UpdateDeviceStatus(TaskPriority.High);
                ResetDisplay();
            }
        }

        /// <summary>
        /// Shared by the four mode buttons and both fan buttons; each button's Tag holds the byte
        /// passed to SetThermoMode, and a Tag that doesn't parse as a byte sends nothing.
        /// </summary>
        private void SetThermoMode_Click(object sender, EventArgs e)
        {
            if (sender is Button button)
            {
                byte bMode = (byte)0;
                if (byte.TryParse(button.Tag.ToString(), out bMode))
                {
                    if (_currentDevice is ThermostatController thermostat)
                    {
                        thermostat.SetThermoMode(bMode);
                        _currentDevice.UpdateDeviceStatus(TaskPriority.High);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the heat and cool raise buttons; sender is not examined, so both make the same
        /// RaiseSetPoint call.
        /// </summary>
        private void RaiseSetPoint_Click(object sender, EventArgs e)
        {
            if (_currentDevice != null)
            {
                if (_currentDevice is ThermostatController thermostat)
                {
                    thermostat.RaiseSetPoint();
                    _currentDevice.UpdateDeviceStatus(TaskPriority.High);
                }
            }
        }

        /// <summary>
        /// Shared by both lower buttons; like the raise handler, it does not look at which button
        /// was pressed.
        /// </summary>
        private void LowerSetPoint_Click(object sender, EventArgs e)
        {
            if (_currentDevice != null)
            {
                if (_currentDevice is ThermostatController thermostat)
                {
                    thermostat.LowerSetPoint();
                    _currentDevice.UpdateDeviceStatus(TaskPriority.High);
                }
            }
        }

        private void cboCoolPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_userSelection)
            {
                if (_currentDevice != null)
                {
                    // Because lower indexes are warmer, the cool index must be at least 2 below
                    // the heat index. With heat at 70 (index 29), cool 72 (index 27) gives 29 >
                    // 29, false, so it is accepted; cool 71 (index 28) gives 30 > 29 and is
                    // rejected. With no heat selection (index -1) this test is always true.
                    if (this.cboCoolPoints.SelectedIndex + 2 > this.cboHeatPoints.SelectedIndex)
                    {
                        MessageBox.Show("Cool Set Point must be at least 2 degrees higher than Heat Set Point.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        _userSelection = false;
                        // Puts the list back to the device's current cool point without sending
                        // it.
                        cboCoolPoints.Text = lblCurrentCoolPoint.Text;
                        _userSelection = true;
                    }
                    else
                    {
                        // Index to degrees: index 27 gives 99 - 27 = 72.
                        byte temperature = (byte)(_maxTemperature - this.cboCoolPoints.SelectedIndex);

                        if (_currentDevice is ThermostatController thermostat)
                        {
                            thermostat.SetCoolPoint(temperature);
                            _currentDevice.UpdateDeviceStatus(TaskPriority.High);
                        }
                    }
                }
            }
        }

        private void cboHeatPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_userSelection)
            {
                if (_currentDevice != null)
                {
                    // Same two-degree rule seen from the heat side: with cool at 78 (index 21),
                    // heat 76 (index 23) gives 21 < 21, false, and is accepted; heat 77 (index 22)
                    // gives 20 < 21 and is rejected.
                    if (this.cboHeatPoints.SelectedIndex - 2 < this.cboCoolPoints.SelectedIndex)
                    {
                        MessageBox.Show("Heat Set Point must be at least 2 degrees lower than Cool Set Point.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        _userSelection = false;
                        cboHeatPoints.Text = lblCurrentHeatPoint.Text;
                        _userSelection = true;
                    }
                    else
                    {
                        // Index to degrees: index 23 gives 99 - 23 = 76.
                        byte temperature = (byte)(_maxTemperature - this.cboHeatPoints.SelectedIndex);

                        if (_currentDevice is ThermostatController thermostat)
                        {
                            thermostat.SetHeatPoint(temperature);
                            _currentDevice.UpdateDeviceStatus(TaskPriority.High);
                        }
                    }
                }
            }
        }

        private void chkHumiditySensor_Click(object sender, EventArgs e)
        {
            SetSensorDisplay();
        }

        private void chkRemoteTempSensor_Click(object sender, EventArgs e)
        {
            SetSensorDisplay();
        }

        /// <summary>
        /// Checked already holds the new state when Click fires, so it is copied straight to the
        /// thermostat.
        /// </summary>
        private void chkEnableReporting_Click(object sender, EventArgs e)
        {
            if (_device is ThermostatController thermostat)
            {
                thermostat.StatusReportEnabled = this.chkEnableReporting.Checked;
            }
        }
    }
}
