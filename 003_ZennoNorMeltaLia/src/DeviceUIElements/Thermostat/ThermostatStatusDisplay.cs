/*
 * Displays a thermostat's temperature, mode, set points, fan and optional sensor readings, and
 * lets the user ask the device for a fresh status. SetDevice moves the DeviceStatusChanged and
 * SensorPropertyChanged subscriptions from the old device to the new one, then fills the labels.
 * Device events may arrive off the UI thread, so both handlers re-post themselves with BeginInvoke
 * before touching controls. UpdateStatusUIFromDevice always starts from Reset, which blanks every
 * value to "--", and only writes readings when the device reports DeviceStatus.Good.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements.Thermostat
{
    public class ThermostatStatusDisplay : UserControl
    {
        private IGallalixDevice _device;
        /// <summary>
        /// Backing delegate for RefreshButtonPressed; the custom accessors combine and remove
        /// subscribers on it, and null means no subscribers.
        /// </summary>
        private EventHandler RefreshButtonPressedHandler;
        private IContainer components;
        private TableLayoutPanel _tblMain;
        private Label _lblCurrentTemp;
        private Label _lblCurrentMode;
        private Label _lblHeatSetpoint;
        private Label _lblCoolSetPoint;
        private Label lblHumidity;
        private Label _lblHumidity;
        private Label _lblStatusText;
        private Button _btnRefresh;
        private Label lblAmbientTemp;
        private Label _lblAmbientTemp;
        private Label lblLastUpdate;
        private Label lblFanMode;
        private Label lblFanModeValue;

        public ThermostatStatusDisplay()
        {
            InitializeComponent();
        }

        #region Events

        public event EventHandler RefreshButtonPressed
        {
            add
            {
                RefreshButtonPressedHandler = (EventHandler)Delegate.Combine(RefreshButtonPressedHandler, value);
            }

            remove
            {
                RefreshButtonPressedHandler = (EventHandler)Delegate.Remove(RefreshButtonPressedHandler, value);
            }
        }

        #endregion

        #region Public Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Unsubscribing from the previous device before subscribing to the new one keeps handlers
        /// from stacking, even when the same device is passed twice. Passing null detaches
        /// everything and leaves the display blanked by Reset.
        /// </summary>
        public void SetDevice(IGallalixDevice device)
        {
            ThermostatController thermostatController = null;
            if (_device != null)
            {
                _device.DeviceStatusChanged -= _device_DeviceStatusChanged;
                thermostatController = _device as ThermostatController;
                if (thermostatController != null)
                {
                    thermostatController.SensorPropertyChanged -= OnSensorPropertyChanged;
                }
            }
            _device = device;
            if (_device != null)
            {
                _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
            }
            thermostatController = _device as ThermostatController;
            if (thermostatController != null)
            {
                thermostatController.SensorPropertyChanged += OnSensorPropertyChanged;
            }
            UpdateStatusUIFromDevice();

        }

        #endregion

        /// <summary>
        /// Blanks every value to "--" and the status line to empty; with a device attached, the
        /// status line shows CurrentStatusDescription and sensor rows are shown or hidden.
        /// </summary>
        public void Reset()
        {
            _lblCoolSetPoint.Text = "--";
            _lblHeatSetpoint.Text = "--";
            _lblHumidity.Text = "--";
            _lblCurrentTemp.Text = "--";
            _lblAmbientTemp.Text = "--";
            _lblCurrentMode.Text = "--";
            lblFanModeValue.Text = "--";
            _lblStatusText.Text = string.Empty;
            if (_device != null)
            {
                _lblStatusText.Text = _device.CurrentStatusDescription;
                SetSensorDisplay();
            }
        }

        #region Private Methods

        /// <summary>
        /// Subscribers to RefreshButtonPressed are notified before the device is asked, at high
        /// priority, for a new status. Reset then blanks the readings, so they read "--" until a
        /// DeviceStatusChanged notification runs UpdateStatusUIFromDevice again.
        /// </summary>
        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            EventHandler handler = RefreshButtonPressedHandler;
            if (handler != null)
            {
                handler(this, e);
            }
            if (_device != null)
            {
                _device.UpdateDeviceStatus(TaskPriority.High);
                Reset();
            }
        }

        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {
            // BeginInvoke queues the same handler on the UI thread and returns at once; the return
            // keeps the calling thread from touching controls.
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(_device_DeviceStatusChanged), new object[] { sender, e }); return;
            }
            UpdateStatusUIFromDevice();
        }

        /// <summary>
        /// Display sensor info only when necessary.
        /// </summary>
        private void OnSensorPropertyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnSensorPropertyChanged), new object[] { sender, e }); return;
            }
            SetSensorDisplay();
        }

        /// <summary>
        /// The label and value for humidity and remote temperature are shown only when the
        /// controller reports that sensor; for a non-thermostat device visibility is left
        /// unchanged.
        /// </summary>
        private void SetSensorDisplay()
        {
            ThermostatController thermostatController = _device as ThermostatController;
            if (thermostatController != null)
            {
                lblHumidity.Visible = thermostatController.HasHumiditySensor;
                _lblHumidity.Visible = thermostatController.HasHumiditySensor;
                lblAmbientTemp.Visible = thermostatController.HasRemoteTemperatureSensor;
                _lblAmbientTemp.Visible = thermostatController.HasRemoteTemperatureSensor;
            }
        }

        /// <summary>
        /// Example: status Good with no humidity sensor fills mode, temperature, set points and
        /// fan, leaves humidity at "--" and hidden, and stamps "&lt;now&gt;, succeeded."; status
        /// UnknownDevice disables Refresh and keeps the status line from Reset.
        /// </summary>
        private void UpdateStatusUIFromDevice()
        {
            Reset();
            if (_device != null)
            {
                ThermostatController thermostatController = _device as ThermostatController;
                if (thermostatController != null)
                {
                    // Refresh is only enabled or disabled for thermostat devices; for any other
                    // device it keeps its current state.
                    _btnRefresh.Enabled = _device.DeviceStatus != DeviceStatus.UnknownDevice;
                    if (_device.DeviceStatus == DeviceStatus.Good)
                    {

                        _lblCurrentMode.Text = thermostatController.CurrentMode.DisplayName;
                        _lblCurrentTemp.Text = thermostatController.Temperature.DisplayName;
                        _lblCoolSetPoint.Text = thermostatController.CoolSetPoint.DisplayName;
                        _lblHeatSetpoint.Text = thermostatController.HeatSetPoint.DisplayName;
                        // Fan shows "FanOn" when the current mode has FanOn set, otherwise "Auto".
                        lblFanModeValue.Text = thermostatController.CurrentMode.FanOn ? "FanOn" : "Auto";

                        if (thermostatController.HasHumiditySensor)
                        {
                            _lblHumidity.Text = thermostatController.Humidity.ToString();
                        }
                        if (thermostatController.HasRemoteTemperatureSensor)
                        {
                            _lblAmbientTemp.Text = thermostatController.AmbientTemperature.DisplayName;
                        }
                        _lblStatusText.Text = DateTime.Now + ", succeeded.";
                    }
                    else if (_device.DeviceStatus != DeviceStatus.UnknownDevice)
                    {
                        // Any status other than Good or UnknownDevice stamps the time with
                        // "failed.", while the readings stay "--" from Reset.
                        _lblStatusText.Text = DateTime.Now + ", failed.";
                    }
                }
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Detaching from the device's events on dispose stops the device from holding and calling
        /// into this disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _device != null)
            {
                _device.DeviceStatusChanged -= _device_DeviceStatusChanged;
                ThermostatController thermostatController = _device as ThermostatController;
                if (thermostatController != null)
                {
                    thermostatController.SensorPropertyChanged -= OnSensorPropertyChanged;
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._tblMain = new System.Windows.Forms.TableLayoutPanel();
            this._lblCurrentTemp = new System.Windows.Forms.Label();
            this._lblCurrentMode = new System.Windows.Forms.Label();
            this._lblHeatSetpoint = new System.Windows.Forms.Label();
            this._btnRefresh = new System.Windows.Forms.Button();
            this._lblStatusText = new System.Windows.Forms.Label();
            this.lblLastUpdate = new System.Windows.Forms.Label();
            this.lblFanMode = new System.Windows.Forms.Label();
            this.lblFanModeValue = new System.Windows.Forms.Label();
            this.lblAmbientTemp = new System.Windows.Forms.Label();
            this._lblAmbientTemp = new System.Windows.Forms.Label();
            this._lblCoolSetPoint = new System.Windows.Forms.Label();
            this._lblHumidity = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblCurrentTemp = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblCurrentMode = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblHeatSetPoint = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblCoolSetPoint = new System.Windows.Forms.Label();
            this.lblHumidity = new System.Windows.Forms.Label();
            this._tblMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCurrentTemp
            // 
            lblCurrentTemp.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblCurrentTemp.AutoSize = true;
            lblCurrentTemp.Location = new System.Drawing.Point(6, 1);
            lblCurrentTemp.Name = "lblCurrentTemp";
            lblCurrentTemp.Size = new System.Drawing.Size(107, 13);
            lblCurrentTemp.TabIndex = 0;
            lblCurrentTemp.Text = "Current Temperature:";
            // 
            // lblCurrentMode
            // 
            lblCurrentMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblCurrentMode.AutoSize = true;
            lblCurrentMode.Location = new System.Drawing.Point(164, 1);
            lblCurrentMode.Name = "lblCurrentMode";
            lblCurrentMode.Size = new System.Drawing.Size(37, 13);
            lblCurrentMode.TabIndex = 2;
            lblCurrentMode.Text = "Mode:";
            // 
            // lblHeatSetPoint
            // 
            lblHeatSetPoint.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblHeatSetPoint.AutoSize = true;
            lblHeatSetPoint.Location = new System.Drawing.Point(34, 53);
            lblHeatSetPoint.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            lblHeatSetPoint.Name = "lblHeatSetPoint";
            lblHeatSetPoint.Size = new System.Drawing.Size(79, 13);
            lblHeatSetPoint.TabIndex = 4;
            lblHeatSetPoint.Text = "Heat Set Point:";
            // 
            // lblCoolSetPoint
            // 
            lblCoolSetPoint.Anchor = System.Windows.Forms.AnchorStyles.Right;
            lblCoolSetPoint.AutoSize = true;
            lblCoolSetPoint.Location = new System.Drawing.Point(36, 27);
            lblCoolSetPoint.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            lblCoolSetPoint.Name = "lblCoolSetPoint";
            lblCoolSetPoint.Size = new System.Drawing.Size(77, 13);
            lblCoolSetPoint.TabIndex = 6;
            lblCoolSetPoint.Text = "Cool Set Point:";
            // 
            // _tblMain
            // 
            this._tblMain.AutoSize = true;
            this._tblMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tblMain.ColumnCount = 5;
            this._tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tblMain.Controls.Add(lblCurrentTemp, 0, 0);
            this._tblMain.Controls.Add(this._lblCurrentTemp, 1, 0);
            this._tblMain.Controls.Add(this._lblCurrentMode, 4, 0);
            this._tblMain.Controls.Add(this._btnRefresh, 4, 5);
            this._tblMain.Controls.Add(lblCurrentMode, 3, 0);
            this._tblMain.Controls.Add(this._lblStatusText, 1, 4);
            this._tblMain.Controls.Add(this.lblLastUpdate, 0, 4);
            this._tblMain.Controls.Add(this.lblAmbientTemp, 0, 3);
            this._tblMain.Controls.Add(this._lblAmbientTemp, 1, 3);
            this._tblMain.Controls.Add(lblCoolSetPoint, 0, 1);
            this._tblMain.Controls.Add(this._lblCoolSetPoint, 1, 1);
            this._tblMain.Controls.Add(this.lblHumidity, 3, 2);
            this._tblMain.Controls.Add(this._lblHumidity, 4, 2);
            this._tblMain.Controls.Add(lblHeatSetPoint, 0, 2);
            this._tblMain.Controls.Add(this._lblHeatSetpoint, 1, 2);
            this._tblMain.Controls.Add(this.lblFanMode, 3, 1);
            this._tblMain.Controls.Add(this.lblFanModeValue, 4, 1);
            this._tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tblMain.Location = new System.Drawing.Point(0, 0);
            this._tblMain.Name = "_tblMain";
            this._tblMain.RowCount = 6;
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tblMain.Size = new System.Drawing.Size(285, 153);
            this._tblMain.TabIndex = 0;
            // 
            // _lblCurrentTemp
            // 
            this._lblCurrentTemp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCurrentTemp.AutoSize = true;
            this._lblCurrentTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurrentTemp.ForeColor = System.Drawing.Color.Navy;
            this._lblCurrentTemp.Location = new System.Drawing.Point(119, 0);
            this._lblCurrentTemp.Name = "_lblCurrentTemp";
            this._lblCurrentTemp.Size = new System.Drawing.Size(18, 16);
            this._lblCurrentTemp.TabIndex = 1;
            this._lblCurrentTemp.Text = "--";
            // 
            // _lblCurrentMode
            // 
            this._lblCurrentMode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCurrentMode.AutoSize = true;
            this._lblCurrentMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurrentMode.ForeColor = System.Drawing.Color.Navy;
            this._lblCurrentMode.Location = new System.Drawing.Point(207, 0);
            this._lblCurrentMode.Name = "_lblCurrentMode";
            this._lblCurrentMode.Size = new System.Drawing.Size(18, 16);
            this._lblCurrentMode.TabIndex = 3;
            this._lblCurrentMode.Text = "--";
            // 
            // _lblHeatSetpoint
            // 
            this._lblHeatSetpoint.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHeatSetpoint.AutoSize = true;
            this._lblHeatSetpoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHeatSetpoint.Location = new System.Drawing.Point(119, 52);
            this._lblHeatSetpoint.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._lblHeatSetpoint.Name = "_lblHeatSetpoint";
            this._lblHeatSetpoint.Size = new System.Drawing.Size(18, 16);
            this._lblHeatSetpoint.TabIndex = 5;
            this._lblHeatSetpoint.Text = "--";
            // 
            // _btnRefresh
            // 
            this._btnRefresh.Location = new System.Drawing.Point(207, 127);
            this._btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(75, 23);
            this._btnRefresh.TabIndex = 11;
            this._btnRefresh.Text = "&Refresh";
            this._btnRefresh.UseVisualStyleBackColor = true;
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // _lblStatusText
            // 
            this._lblStatusText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStatusText.AutoSize = true;
            this._tblMain.SetColumnSpan(this._lblStatusText, 4);
            this._lblStatusText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStatusText.Location = new System.Drawing.Point(119, 104);
            this._lblStatusText.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._lblStatusText.Name = "_lblStatusText";
            this._lblStatusText.Size = new System.Drawing.Size(35, 13);
            this._lblStatusText.TabIndex = 10;
            this._lblStatusText.Text = "status";
            // 
            // lblLastUpdate
            // 
            this.lblLastUpdate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLastUpdate.AutoSize = true;
            this.lblLastUpdate.Location = new System.Drawing.Point(45, 104);
            this.lblLastUpdate.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblLastUpdate.Name = "lblLastUpdate";
            this.lblLastUpdate.Size = new System.Drawing.Size(68, 13);
            this.lblLastUpdate.TabIndex = 14;
            this.lblLastUpdate.Text = "Last Update:";
            // 
            // lblFanMode
            // 
            this.lblFanMode.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFanMode.AutoSize = true;
            this.lblFanMode.Location = new System.Drawing.Point(143, 27);
            this.lblFanMode.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblFanMode.Name = "lblFanMode";
            this.lblFanMode.Size = new System.Drawing.Size(58, 13);
            this.lblFanMode.TabIndex = 15;
            this.lblFanMode.Text = "Fan:";
            // 
            // lblFanModeValue
            // 
            this.lblFanModeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFanModeValue.AutoSize = true;
            this.lblFanModeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFanModeValue.Location = new System.Drawing.Point(207, 26);
            this.lblFanModeValue.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblFanModeValue.Name = "lblFanModeValue";
            this.lblFanModeValue.Size = new System.Drawing.Size(18, 16);
            this.lblFanModeValue.TabIndex = 16;
            this.lblFanModeValue.Text = "--";
            // 
            // lblAmbientTemp
            // 
            this.lblAmbientTemp.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAmbientTemp.AutoSize = true;
            this.lblAmbientTemp.Location = new System.Drawing.Point(3, 79);
            this.lblAmbientTemp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblAmbientTemp.Name = "lblAmbientTemp";
            this.lblAmbientTemp.Size = new System.Drawing.Size(110, 13);
            this.lblAmbientTemp.TabIndex = 12;
            this.lblAmbientTemp.Text = "Remote Temperature:";
            // 
            // _lblAmbientTemp
            // 
            this._lblAmbientTemp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblAmbientTemp.AutoSize = true;
            this._lblAmbientTemp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAmbientTemp.ForeColor = System.Drawing.Color.Navy;
            this._lblAmbientTemp.Location = new System.Drawing.Point(119, 78);
            this._lblAmbientTemp.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._lblAmbientTemp.Name = "_lblAmbientTemp";
            this._lblAmbientTemp.Size = new System.Drawing.Size(18, 16);
            this._lblAmbientTemp.TabIndex = 13;
            this._lblAmbientTemp.Text = "--";
            // 
            // _lblCoolSetPoint
            // 
            this._lblCoolSetPoint.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCoolSetPoint.AutoSize = true;
            this._lblCoolSetPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCoolSetPoint.ForeColor = System.Drawing.Color.Navy;
            this._lblCoolSetPoint.Location = new System.Drawing.Point(119, 26);
            this._lblCoolSetPoint.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._lblCoolSetPoint.Name = "_lblCoolSetPoint";
            this._lblCoolSetPoint.Size = new System.Drawing.Size(18, 16);
            this._lblCoolSetPoint.TabIndex = 7;
            this._lblCoolSetPoint.Text = "--";
            // 
            // lblHumidity
            // 
            this.lblHumidity.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHumidity.AutoSize = true;
            this.lblHumidity.Location = new System.Drawing.Point(151, 53);
            this.lblHumidity.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(50, 13);
            this.lblHumidity.TabIndex = 8;
            this.lblHumidity.Text = "Humidity:";
            // 
            // _lblHumidity
            // 
            this._lblHumidity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblHumidity.AutoSize = true;
            this._lblHumidity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblHumidity.ForeColor = System.Drawing.Color.Navy;
            this._lblHumidity.Location = new System.Drawing.Point(207, 52);
            this._lblHumidity.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._lblHumidity.Name = "_lblHumidity";
            this._lblHumidity.Size = new System.Drawing.Size(18, 16);
            this._lblHumidity.TabIndex = 9;
            this._lblHumidity.Text = "--";
            // 
            // ThermostatStatusDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this._tblMain);
            this.Name = "ThermostatStatusDisplay";
            this.Size = new System.Drawing.Size(285, 153);
            this._tblMain.ResumeLayout(false);
            this._tblMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
