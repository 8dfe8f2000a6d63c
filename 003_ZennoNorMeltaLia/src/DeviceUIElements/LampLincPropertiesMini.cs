/*
 * Shows and edits a LampLinc's local settings. It decodes the device's operating-flag byte and
 * properties into check boxes and selectors. Each user edit is written back to the device object,
 * followed by a property sync request. When a device is assigned, the outgoing device's
 * property-change event is unhooked and the new one's is hooked, so later changes re-render the
 * controls on the UI thread. UpdateUI clears _usersChange while it fills the controls, so the
 * selection-changed handlers ignore those programmatic changes; the check box handlers use Click,
 * which fires only on user action.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.MeltaLia.UIElements;
using ZennoNor.Logging;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class LampLincPropertiesMini : InsteonDevicePropertiesBase
    {
        /// <summary>
        /// Null when the assigned device is not a LampLinc; UpdateUI and every edit handler then do
        /// nothing.
        /// </summary>
        private ZennoNor.Gallalix.Devices.LampLinc _lampLinc;
        /// <summary>
        /// False before the first UpdateUI and while UpdateUI sets controls, so the
        /// SelectedIndexChanged handlers do not write displayed values back and start a sync.
        /// </summary>
        private bool _usersChange = false;
        /// <summary>
        /// Whether the LED is off, read from flag bit 4 and updated by the brightness list, so
        /// picking a level after "Off" also turns the LED back on.
        /// </summary>
        private bool _ledOff;
        private System.ComponentModel.IContainer components;
        private GroupBox gbxProperties;
        private RampRateSelector cbxRampRate;
        private OnLevelSelector cbxOnLevel;
        private Label lblTimestamp;
        private Label lblOnLevel;
        private Button btnRefresh;
        private Label lblRampRate;
        private CheckBox chkBlinkOnTx;
        private CheckBox chkEnableLED;
        private CheckBox chkProgrammingLock;
        private Label lblLedBrightness;
        private ComboBox cbxLedBrightness;
        private CheckBox chkKeyBeep;

        public LampLincPropertiesMini()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void OnDeviceChanging()
        {
            if (Device != null)
            {
                // Unhooked here so the outgoing device no longer drives this control's refresh.
                Device.DevicePropertyChanged -= device_DevicePropertyChanged;
            }
            base.OnDeviceChanging();
        }

        protected override void OnDeviceChanged()
        {
            // Cast before UpdateUI, because UpdateUI and the handlers read only _lampLinc.
            _lampLinc = Device as LampLinc;
            if (Device != null)
            {
                UpdateUI();

                Device.DevicePropertyChanged += device_DevicePropertyChanged;
            }
            base.OnDeviceChanged();
        }

        #endregion Overrides

        #region Private Methods
        private void device_DevicePropertyChanged(object sender, EventArgs e)
        {
            // Property events may be raised off the UI thread; BeginInvoke re-posts this same
            // handler to the UI thread without waiting, so controls are touched only there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(device_DevicePropertyChanged), new object[] { sender, e });
                return;
            }

            UpdateUI();
        }

        private void UpdateUI()
        {
            if (_lampLinc != null && InsteonDevice != null)
            {
                _usersChange = false;
                // BitArray puts the byte's least significant bit at index 0; for example flags
                // 0x13 set bits 0, 1 and 4: programming lock on, blink on traffic on, LED off.
                BitArray operatingFlags = new BitArray(new byte[] { _lampLinc.OperatingFlags });
                // Dimmable LEDs get the brightness list, whose "Off" entry takes the place of the
                // Enable LED box; other LEDs get the plain check box.
                if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_lampLinc).IsLedDimmable)
                {
                    chkEnableLED.Visible = false;
                    lblLedBrightness.Visible = true;
                    cbxLedBrightness.Visible = true;
                }
                else
                {
                    chkEnableLED.Visible = true;
                    lblLedBrightness.Visible = false;
                    cbxLedBrightness.Visible = false;
                }

                _ledOff = operatingFlags[4];
                chkProgrammingLock.Checked = operatingFlags[0];
                chkEnableLED.Checked = !_ledOff;
                chkBlinkOnTx.Checked = operatingFlags[1];
                // Blink on traffic can only be edited while the LED is on.
                chkBlinkOnTx.Enabled = !_ledOff;
                chkKeyBeep.Checked = operatingFlags[5];

                cbxOnLevel.SelectedLevel = _lampLinc.LocalOnLevel;
                cbxRampRate.SelectedRate = _lampLinc.RampRate;

                // The list is a DropDownList, so assigning Text selects the matching item; for
                // example LEDDimPercent 35 selects "35%".
                if (_ledOff)
                {
                    cbxLedBrightness.Text = "Off";
                }
                else
                {
                    string level = String.Format("{0}%", _lampLinc.LEDDimPercent);
                    cbxLedBrightness.Text = level;
                }

                lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _lampLinc.LastProperiesUpdate);

                // The title shows whether property edits are still waiting to be written.
                if (InsteonDevice.IsPropertyDirty)
                {
                    gbxProperties.Text = "Local Settings (changes pending)";
                }
                else
                {
                    gbxProperties.Text = "Local Settings";
                }

                // Re-armed last, so only later user selections reach the handlers.
                _usersChange = true;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                // Unlike the per-setting handlers, this passes readFromDevice as true.
                InsteonDevice.SyncProperties(true, true, TaskPriority.Normal, false, false);
            }
        }

        private void chkEnableLED_Click(object sender, EventArgs e)
        {
            if (_lampLinc != null)
            {
                // Blink on traffic follows the LED state at once, keeping the same rule as
                // UpdateUI.
                chkBlinkOnTx.Enabled = chkEnableLED.Checked;
                _lampLinc.LEDEnabled = chkEnableLED.Checked;
                if (InsteonDevice != null)
                {
                    // The device object is changed first, then this same sync call is queued at
                    // Normal priority; the other edit handlers follow this order.
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_lampLinc != null)
            {
                _lampLinc.ProgrammingLock = chkProgrammingLock.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_lampLinc != null)
            {
                _lampLinc.BlinkOnTx = chkBlinkOnTx.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }
        
        private void cbxLedBrightness_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _lampLinc != null)
            {
                // The list holds only "N%" entries and "Off", so this split covers every item.
                if (cbxLedBrightness.Text.StartsWith("Off"))
                {
                    chkBlinkOnTx.Enabled = false;
                    _ledOff = true;
                    _lampLinc.LEDEnabled = false;
                }
                else
                {
                    chkBlinkOnTx.Enabled = true;
                    // Turns the LED back on only if it was off, then applies the chosen level.
                    if (_ledOff)
                    {
                        _ledOff = false;
                        _lampLinc.LEDEnabled = true;
                    }
                    byte level = 50;
                    // For example "35%" becomes "35" and parses to 35.
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", string.Empty), out level);
                    _lampLinc.LEDDimPercent = level;
                }

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _lampLinc != null)
            {
                // On level and ramp rate are taken from the selectors' typed values, not from the
                // list text.
                _lampLinc.LocalOnLevel = cbxOnLevel.SelectedLevel;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _lampLinc != null)
            {
                _lampLinc.RampRate = cbxRampRate.SelectedRate;

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        #endregion Private Methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.chkKeyBeep = new System.Windows.Forms.CheckBox();
            this.lblLedBrightness = new System.Windows.Forms.Label();
            this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkEnableLED = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.chkKeyBeep);
            this.gbxProperties.Controls.Add(this.lblLedBrightness);
            this.gbxProperties.Controls.Add(this.cbxLedBrightness);
            this.gbxProperties.Controls.Add(this.cbxRampRate);
            this.gbxProperties.Controls.Add(this.cbxOnLevel);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.lblOnLevel);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.lblRampRate);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkEnableLED);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(2, 0);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 102);
            this.gbxProperties.TabIndex = 3;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // chkKeyBeep
            // 
            this.chkKeyBeep.AutoSize = true;
            this.chkKeyBeep.Location = new System.Drawing.Point(9, 77);
            this.chkKeyBeep.Name = "chkKeyBeep";
            this.chkKeyBeep.Size = new System.Drawing.Size(127, 17);
            this.chkKeyBeep.TabIndex = 13;
            this.chkKeyBeep.Text = "Beep on button press";
            this.chkKeyBeep.UseVisualStyleBackColor = true;
            this.chkKeyBeep.Visible = false;
            // 
            // lblLedBrightness
            // 
            this.lblLedBrightness.AutoSize = true;
            this.lblLedBrightness.Location = new System.Drawing.Point(8, 24);
            this.lblLedBrightness.Name = "lblLedBrightness";
            this.lblLedBrightness.Size = new System.Drawing.Size(82, 13);
            this.lblLedBrightness.TabIndex = 12;
            this.lblLedBrightness.Text = "LED brightness:";
            // 
            // cbxLedBrightness
            // 
            this.cbxLedBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLedBrightness.FormattingEnabled = true;
            this.cbxLedBrightness.Items.AddRange(new object[] {
            "100%",
            "95%",
            "90%",
            "85%",
            "80%",
            "75%",
            "70%",
            "65%",
            "60%",
            "55%",
            "50%",
            "45%",
            "40%",
            "35%",
            "30%",
            "25%",
            "20%",
            "15%",
            "10%",
            "8%",
            "6%",
            "4%",
            "2%",
            "Off"});
            this.cbxLedBrightness.Location = new System.Drawing.Point(96, 20);
            this.cbxLedBrightness.Name = "cbxLedBrightness";
            this.cbxLedBrightness.Size = new System.Drawing.Size(58, 21);
            this.cbxLedBrightness.TabIndex = 11;
            this.cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(this.cbxLedBrightness_SelectedIndexChanged);
            // 
            // cbxRampRate
            // 
            this.cbxRampRate.DisplayMember = "FriendlyName";
            this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRampRate.FormattingEnabled = true;
            this.cbxRampRate.Location = new System.Drawing.Point(248, 50);
            this.cbxRampRate.Name = "cbxRampRate";
            this.cbxRampRate.SelectedRate = null;
            this.cbxRampRate.Size = new System.Drawing.Size(90, 21);
            this.cbxRampRate.TabIndex = 10;
            this.cbxRampRate.SelectedIndexChanged += new System.EventHandler(this.cbxRampRate_SelectedIndexChanged);
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DisplayMember = "DisplayName";
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(96, 50);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.SelectedLevel = null;
            this.cbxOnLevel.Size = new System.Drawing.Size(58, 21);
            this.cbxOnLevel.TabIndex = 9;
            this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(223, 78);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
            this.lblTimestamp.TabIndex = 10;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(6, 53);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
            this.lblOnLevel.TabIndex = 7;
            this.lblOnLevel.Text = "On Level:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(447, 72);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 23);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Write To Device";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Location = new System.Drawing.Point(177, 54);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 8;
            this.lblRampRate.Text = "Ramp Rate:";
            // 
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(180, 23);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            this.chkBlinkOnTx.TabIndex = 3;
            this.chkBlinkOnTx.Text = "LED blink on traffic";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.Click += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkEnableLED
            // 
            this.chkEnableLED.AutoSize = true;
            this.chkEnableLED.Location = new System.Drawing.Point(14, 23);
            this.chkEnableLED.Name = "chkEnableLED";
            this.chkEnableLED.Size = new System.Drawing.Size(83, 17);
            this.chkEnableLED.TabIndex = 1;
            this.chkEnableLED.Text = "Enable LED";
            this.chkEnableLED.UseVisualStyleBackColor = true;
            this.chkEnableLED.Click += new System.EventHandler(this.chkEnableLED_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(359, 23);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 0;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // LampLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.Name = "LampLincPropertiesMini";
            this.Size = new System.Drawing.Size(563, 103);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
