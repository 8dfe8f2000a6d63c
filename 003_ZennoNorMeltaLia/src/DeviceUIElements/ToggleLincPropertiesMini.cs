/*
 * A properties panel for a ToggleLinc that copies the device's settings into controls and sends
 * user edits back. UpdateUI reads OperatingFlags through a BitArray, plus LED dim percent,
 * on-level, ramp rate, last-update time and the dirty flag. It runs on the UI thread whenever the
 * device or one of its properties changes. Each edit handler sets one ToggleLinc property and
 * calls SyncProperties with false as the first argument. The "Write To Device" button passes true
 * instead. The _usersChange flag stays false while UpdateUI fills the combo boxes, so their
 * selection handlers do not push values that were set in code back to the device.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;

using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// ToggleLinc properties UI element.
	/// </summary>
	public class ToggleLincPropertiesMini : InsteonDevicePropertiesBase
	{
        /// <summary>
        /// The device cast to ToggleLinc; it is null when no device is set or the device is another
        /// type, and every handler checks it.
        /// </summary>
        private ToggleLinc _switch = null;
        /// <summary>
        /// Starts false, so combo-box selection handlers ignore changes until UpdateUI has filled
        /// the controls once.
        /// </summary>
        private bool _usersChange = false;
        /// <summary>
        /// Caches whether the LED was off, so leaving "Off" re-enables the LED only on that
        /// transition.
        /// </summary>
        private bool _ledOff = false;

		#region Windows Form Designer generated controls
        private System.ComponentModel.IContainer components;
		private GroupBox gbxProperties;
        private Label lblTimestamp;
        private Label lblOnLevel;
        private Button btnRefresh;
        private Label lblRampRate;
        private Label lblLedBrightness;
        private ComboBox cbxLedBrightness;
        private CheckBox chkBlinkOnTx;
        private CheckBox chkProgrammingLock;
        private OnLevelSelector cbxOnLevel;
        private RampRateSelector cbxRampRate;
		#endregion

		/// <summary>
		/// Creates a ToggleLincPropertiesMini.
		/// </summary>
		public ToggleLincPropertiesMini()
		{
			// Required for Windows Form Designer support.
			InitializeComponent();
		}

		protected override void OnDevicePropertyChanged(string propertyName)
		{
            if (InvokeRequired)
            {
                // Invoke waits for UpdateUI to finish on the UI thread, so the base handler runs
                // only after the controls reflect the change.
                Invoke((MethodInvoker)(() =>
                {
                    UpdateUI();
                }));
            }
            else
            {
                UpdateUI();
            }

			base.OnDevicePropertyChanged(propertyName);
		}

        protected override void OnDeviceChanged()
        {
            // The cast happens before UpdateUI reads _switch and also when Device is null, so a
            // removed device clears _switch.
            _switch = Device as ToggleLinc;

            if (Device != null)
            {
                if (InvokeRequired)
                {
                    Invoke((MethodInvoker)(() =>
                    {
                        UpdateUI();
                    }));
                }
                else
                {
                    UpdateUI();
                }
            }

			base.OnDeviceChanged();
        }

        /// <summary>
        /// Update everything to reflect the state of the device.
        /// </summary>
        private void UpdateUI()
        {
            // Only enable UI features that the device supports.
            if (InsteonDevice != null && InsteonDevice.GallalixEngineVersion > 1)
            {
                // With engine version above 1 but a non-ToggleLinc device, nothing changes,
                // including the group box's visibility.
                if (_switch != null)
                {
                    // Setting combo-box text or selection below can raise SelectedIndexChanged, so
                    // the flag is cleared first.
                    _usersChange = false;
                    gbxProperties.Visible = true;
                    // Index 0 of a BitArray built from one byte is the least significant bit. For
                    // example, flags 0x12 give bits[1] and bits[4] true, so "LED blink on traffic"
                    // is checked and the brightness shows "Off".
                    BitArray bits = new BitArray(new byte[] { _switch.OperatingFlags });
                    _ledOff = bits[4];

                    chkBlinkOnTx.Checked = bits[1];
                    chkProgrammingLock.Checked = bits[0];

                    // Blink-on-traffic can only be edited while the LED is on.
                    chkBlinkOnTx.Enabled = !_ledOff;

                    if (_ledOff)
                    {
                        cbxLedBrightness.Text =  "Off";
                    }
                    else
                    {
                        // For example, LEDDimPercent 75 becomes "75%", which matches an entry in
                        // the brightness list.
                        string ledBrightness = string.Format("{0}%", _switch.LEDDimPercent);
                        cbxLedBrightness.Text = ledBrightness;
                    }

                    // The on-level and ramp-rate rows, with their labels, are shown only when the
                    // device category equals 0x01; their values are still loaded either way.
                    bool enableOnControls = InsteonDevice.DeviceInfo.Category == (ZennoNor.Gallalix.GallalixCategory)0x01;
                    cbxOnLevel.SelectedLevel = _switch.LocalOnLevel;
                    cbxOnLevel.Visible = enableOnControls;

                    cbxRampRate.SelectedRate = _switch.RampRate;
                    cbxRampRate.Visible = enableOnControls;

                    lblOnLevel.Visible = enableOnControls;
                    lblRampRate.Visible = enableOnControls;

                    // DateTime.MinValue means the properties have never been read, and it is shown
                    // as "Unknown"; other times are shown in 12-hour form with an AM/PM marker.
                    if (_switch.LastProperiesUpdate > DateTime.MinValue)
                    {
                        lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _switch.LastProperiesUpdate);
                    }
                    else
                    {
                        lblTimestamp.Text = "Last update: Unknown";
                    }

                    // The group box title flags local changes that have not been written yet.
                    if (InsteonDevice.IsPropertyDirty)
                    {
                        gbxProperties.Text = "Local Settings (changes pending)";
                    }
                    else
                    {
                        gbxProperties.Text = "Local Settings";
                    }

                    _usersChange = true;
                }
            }
            else
            {
                // The group box is hidden when there is no Insteon device or its engine version is
                // 1 or lower.
                gbxProperties.Visible = false;
            }
        }

        /// <summary>
        /// Send the queued values of the properties to the device.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                // This is the only call that passes true as the first argument; the remaining
                // arguments match those of the per-control handlers.
                InsteonDevice.SyncProperties(true, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
            }
        }

        #region Events

        /// <summary>
        /// Toggle the local program lock
        /// </summary>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_switch != null)
            {
                // A checkbox's Click event is not raised when UpdateUI sets Checked in code, so
                // these handlers need no _usersChange guard.
                _switch.ProgrammingLock = chkProgrammingLock.Checked;

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
                }
            }
        }

        /// <summary>
        /// Toggle the blink on any traffic
        /// </summary>
        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_switch != null)
            {
                _switch.BlinkOnTx = chkBlinkOnTx.Checked;

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
                }
            }
        }

        private void cbxLedBrightness_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                // Choosing "Off" disables the LED and the blink option but leaves LEDDimPercent
                // unchanged.
                if (cbxLedBrightness.Text.StartsWith("Off"))
                {
                    chkBlinkOnTx.Enabled = false;
                    _ledOff = true;
                    _switch.LEDEnabled = false;
                }
                else
                {
                    chkBlinkOnTx.Enabled = true;

                    // LEDEnabled is written only when leaving "Off", so moving between two
                    // percentages changes just the dim level.
                    if (_ledOff)
                    {
                        _ledOff = false;
                        _switch.LEDEnabled = true;
                    }

                    byte brightness = 50;
                    // The "%" is stripped before parsing; for example, "75%" becomes "75" and then
                    // 75. The "Off" entry never reaches this line.
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", string.Empty), out brightness);
                    _switch.LEDDimPercent = brightness;
                }

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
                }
            }
        }

        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                // The new level goes to the device object first, then SyncProperties sends it.
                _switch.LocalOnLevel = cbxOnLevel.SelectedLevel;

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
                }
            }
        }

        /// <summary>
        /// Apply the selected ramp rate to the device
        /// </summary>
        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                // The same set-then-sync pattern applies to the ramp rate chosen in the list.
                _switch.RampRate = cbxRampRate.SelectedRate;

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.Normal, false, false);
                }
            }
        }

        #endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.lblLedBrightness = new System.Windows.Forms.Label();
            this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.cbxRampRate);
            this.gbxProperties.Controls.Add(this.cbxOnLevel);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.lblOnLevel);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.lblRampRate);
            this.gbxProperties.Controls.Add(this.lblLedBrightness);
            this.gbxProperties.Controls.Add(this.cbxLedBrightness);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(3, 4);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 101);
            this.gbxProperties.TabIndex = 2;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // cbxRampRate
            // 
            this.cbxRampRate.DisplayMember = "FriendlyName";
            this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRampRate.FormattingEnabled = true;
            this.cbxRampRate.Location = new System.Drawing.Point(278, 50);
            this.cbxRampRate.Name = "cbxRampRate";
            this.cbxRampRate.SelectedRate = null;
            this.cbxRampRate.Size = new System.Drawing.Size(90, 21);
            this.cbxRampRate.TabIndex = 7;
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
            this.cbxOnLevel.TabIndex = 5;
            this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(223, 78);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
            this.lblTimestamp.TabIndex = 8;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(9, 53);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(49, 13);
            this.lblOnLevel.TabIndex = 4;
            this.lblOnLevel.Text = "On level:";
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
            this.lblRampRate.Location = new System.Drawing.Point(175, 53);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(103, 13);
            this.lblRampRate.TabIndex = 6;
            this.lblRampRate.Text = "Ramp time to full on:";
            // 
            // lblLedBrightness
            // 
            this.lblLedBrightness.AutoSize = true;
            this.lblLedBrightness.Location = new System.Drawing.Point(8, 24);
            this.lblLedBrightness.Name = "lblLedBrightness";
            this.lblLedBrightness.Size = new System.Drawing.Size(82, 13);
            this.lblLedBrightness.TabIndex = 0;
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
            this.cbxLedBrightness.TabIndex = 1;
            this.cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(this.cbxLedBrightness_SelectedIndexChanged);
            // 
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(181, 23);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            this.chkBlinkOnTx.TabIndex = 2;
            this.chkBlinkOnTx.Text = "LED blink on traffic";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.Click += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(355, 23);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(110, 17);
            this.chkProgrammingLock.TabIndex = 3;
            this.chkProgrammingLock.Text = "Programming lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // ToggleLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "ToggleLincPropertiesMini";
            this.Size = new System.Drawing.Size(564, 106);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
