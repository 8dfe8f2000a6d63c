/*
 * Fills a Local Settings group box from an InlineLinc's operating-flags byte and properties, and
 * turns user edits into property writes on the device. UpdateUI is the single fill path, called on
 * device change and on every device property event. It clears _usersChange while it writes the
 * controls, so the SelectedIndexChanged handlers ignore those changes. Checkbox edits use Click,
 * which WinForms raises for user input and not for assigning Checked, so they need no such guard.
 * Which controls appear depends on LED dimmability, the device category and load-sense support.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Isy = ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Edits an InlineLinc's local settings. Each edit sets the property on the device object, then
    /// queues a write with SyncProperties(false, true, High). For any other device type _switch
    /// stays null and the panel is left unfilled.
    /// </summary>
    public class InlineLincPropertiesMini : InsteonDevicePropertiesBase
    {
        #region Declarations

        private Isy.Devices.InlineLinc _switch;
        /// <summary>
        /// False while UpdateUI writes to the controls and true afterwards. It starts false, so
        /// list events raised before the first fill are ignored.
        /// </summary>
        private bool _usersChange;
        /// <summary>
        /// Remembers that the LED is off, as read from the flags or last chosen in the brightness
        /// list, so a later percentage choice turns the LED back on once.
        /// </summary>
        private bool _ledOff;
        #endregion

        #region Controls

        private System.Windows.Forms.GroupBox gbxProperties;
        private System.Windows.Forms.CheckBox chkEnableLoadSense;
        private System.Windows.Forms.CheckBox chkEnableLED;
        private ZennoNor.MeltaLia.UIElements.RampRateSelector cbxRampRate;
        private ZennoNor.MeltaLia.UIElements.OnLevelSelector cbxOnLevel;
        private System.Windows.Forms.Label lblTimestamp;
        private System.Windows.Forms.Label lblOnLevel;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblRampRate;
        private System.Windows.Forms.CheckBox chkBlinkOnTx;
        private System.Windows.Forms.CheckBox chkProgrammingLock;
        private System.Windows.Forms.Label lblLedBrightness;
        private System.Windows.Forms.ComboBox cbxLedBrightness;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Boilerplate

        public InlineLincPropertiesMini()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Refreshes the controls before passing the property name on to the base.
        /// </summary>
        protected override void OnDevicePropertyChanged(string propertyName)
        {
            UpdateUI();
            base.OnDevicePropertyChanged(propertyName);
        }

        /// <summary>
        /// _switch is assigned before UpdateUI because UpdateUI reads it. With no device, the
        /// controls keep whatever they last showed.
        /// </summary>
        protected override void OnDeviceChanged()
        {

            _switch = Device as Isy.Devices.InlineLinc;
            if (Device != null)
            {
                UpdateUI();
            }
            base.OnDeviceChanged();
        }

        #endregion

        #region Logic

        private void UpdateUI()
        {

            if (_switch != null && InsteonDevice != null)
            {
                //Suppress handling of user events while the controls are being filled
                _usersChange = false;
                //Operating Flags
                System.Collections.BitArray operatingFlags = new System.Collections.BitArray(new byte[] { _switch.OperatingFlags });

                if (_switch.IsLedDimmable)
                {
                    chkEnableLED.Visible = false;
                    lblLedBrightness.Visible = true;
                    cbxLedBrightness.Visible = true;
                    // Bit 4 set means the LED is off.
                    _ledOff = operatingFlags[4];
                    // Shows Off, or the stored percentage as list text; for example, 75 becomes
                    // "75%".
                    cbxLedBrightness.SelectedItem = _ledOff ? "Off" : _switch.LEDDimPercent + "%";
                }
                else
                {
                    chkEnableLED.Visible = true;
                    chkBlinkOnTx.Visible = true;
                    lblLedBrightness.Visible = false;
                    cbxLedBrightness.Visible = false;
                }
                chkProgrammingLock.Checked = operatingFlags[0];
                // Bit 4 is inverted for the checkbox, so a cleared bit means the LED is enabled.
                // Blink on traffic can be edited only while that box is checked.
                chkEnableLED.Checked = !operatingFlags[4];
                chkBlinkOnTx.Checked = operatingFlags[1];
                chkBlinkOnTx.Enabled = chkEnableLED.Checked;

                // On level and ramp rate are shown only for the dimmable-controller category.
                if (InsteonDevice.DeviceInfo.Category == Isy.GallalixCategory.DIMMABLE_CONTROLLER)
                {
                    cbxOnLevel.SelectedLevel = _switch.LocalOnLevel;
                    cbxOnLevel.Visible = true;
                    cbxRampRate.SelectedRate = _switch.RampRate;
                    cbxRampRate.Visible = true;
                    lblOnLevel.Visible = true;
                    lblRampRate.Visible = true;
                }
                else
                {
                    cbxOnLevel.Visible = false;
                    cbxRampRate.Visible = false;
                    lblOnLevel.Visible = false;
                    lblRampRate.Visible = false;
                }
                if (_switch.SupportsLoadSense)
                {
                    chkEnableLoadSense.Visible = true;
                    chkEnableLoadSense.Checked = operatingFlags[5];
                }
                else
                {
                    chkEnableLoadSense.Visible = false;
                    // Unchecked when hidden, so the hidden box holds no value from a previous
                    // device.
                    chkEnableLoadSense.Checked = false;
                }
                // DateTime.MinValue stands for properties never read. Otherwise the time prints in
                // 12-hour form with AM or PM, such as 02:05:00 PM.
                if (_switch.LastProperiesUpdate > DateTime.MinValue)
                {
                    lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _switch.LastProperiesUpdate);
                }
                else
                {
                    lblTimestamp.Text = "Last update: Unknown";
                }
                // The title gains "(changes pending)" while IsPropertyDirty is true.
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

        #endregion

        #region Event Handlers

        /// <summary>
        /// Labelled Write To Device. Unlike the edit handlers, it passes true as the first
        /// SyncProperties argument.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, ZennoNor.Gallalix.TaskPriority.High);
            }
        }

        /// <summary>
        /// Blink on traffic follows the LED box before the device is touched, so the UI reacts to
        /// the click even when no InlineLinc is attached.
        /// </summary>
        private void chkEnableLED_Click(object sender, EventArgs e)
        {
            chkBlinkOnTx.Enabled = chkEnableLED.Checked;
            if (_switch != null)
            {
                _switch.LEDEnabled = chkEnableLED.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_switch != null)
            {
                _switch.ProgrammingLock = chkProgrammingLock.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {

            if (_switch != null)
            {
                _switch.BlinkOnTx = chkBlinkOnTx.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        private void chkEnableLoadSense_Click(object sender, EventArgs e)
        {
            if (_switch != null)
            {
                _switch.LoadSenseEnabled = chkEnableLoadSense.Checked;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        /// <summary>
        /// Off disables both the LED and blink. A percentage is parsed from the text, so "45%"
        /// gives 45, and the LED is re-enabled only if it was off; moving between two percentages
        /// leaves LEDEnabled alone.
        /// </summary>
        private void cbxLedBrightness_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                if (cbxLedBrightness.Text.StartsWith("Off"))
                {
                    chkBlinkOnTx.Enabled = false;
                    _ledOff = true;
                    _switch.LEDEnabled = false;
                }
                else
                {
                    chkBlinkOnTx.Enabled = true;
                    if (_ledOff)
                    {
                        _ledOff = false;
                        _switch.LEDEnabled = true;
                    }
                    byte b = 50;
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", string.Empty), out b);
                    _switch.LEDDimPercent = b;
                }

                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        /// <summary>
        /// UpdateUI assigns SelectedLevel while _usersChange is false, so a selection change raised
        /// at that point is not written back to the device.
        /// </summary>
        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                _switch.LocalOnLevel = cbxOnLevel.SelectedLevel;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        /// <summary>
        /// Same guard as the on-level list; only a user's choice sets RampRate and queues the
        /// write.
        /// </summary>
        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                _switch.RampRate = cbxRampRate.SelectedRate;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, ZennoNor.Gallalix.TaskPriority.High);
                }
            }
        }

        #endregion

        #region InitializeComponent & Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            gbxProperties = new System.Windows.Forms.GroupBox();
            lblLedBrightness = new System.Windows.Forms.Label();
            cbxLedBrightness = new System.Windows.Forms.ComboBox();
            chkEnableLoadSense = new System.Windows.Forms.CheckBox();
            chkEnableLED = new System.Windows.Forms.CheckBox();
            cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            lblTimestamp = new System.Windows.Forms.Label();
            lblOnLevel = new System.Windows.Forms.Label();
            btnRefresh = new System.Windows.Forms.Button();
            lblRampRate = new System.Windows.Forms.Label();
            chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            chkProgrammingLock = new System.Windows.Forms.CheckBox();
            gbxProperties.SuspendLayout();
            SuspendLayout();
            // 
            // gbxProperties
            // 
            gbxProperties.Controls.Add(lblLedBrightness);
            gbxProperties.Controls.Add(cbxLedBrightness);
            gbxProperties.Controls.Add(chkEnableLoadSense);
            gbxProperties.Controls.Add(chkEnableLED);
            gbxProperties.Controls.Add(cbxRampRate);
            gbxProperties.Controls.Add(cbxOnLevel);
            gbxProperties.Controls.Add(lblTimestamp);
            gbxProperties.Controls.Add(lblOnLevel);
            gbxProperties.Controls.Add(btnRefresh);
            gbxProperties.Controls.Add(lblRampRate);
            gbxProperties.Controls.Add(chkBlinkOnTx);
            gbxProperties.Controls.Add(chkProgrammingLock);
            gbxProperties.Location = new System.Drawing.Point(3, 3);
            gbxProperties.Name = "gbxProperties";
            gbxProperties.Size = new System.Drawing.Size(559, 102);
            gbxProperties.TabIndex = 3;
            gbxProperties.TabStop = false;
            gbxProperties.Text = "Local Settings";
            // 
            // lblLedBrightness
            // 
            lblLedBrightness.AutoSize = true;
            lblLedBrightness.Location = new System.Drawing.Point(8, 23);
            lblLedBrightness.Name = "lblLedBrightness";
            lblLedBrightness.Size = new System.Drawing.Size(82, 13);
            lblLedBrightness.TabIndex = 14;
            lblLedBrightness.Text = "LED brightness:";
            // 
            // cbxLedBrightness
            // 
            cbxLedBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxLedBrightness.FormattingEnabled = true;
            cbxLedBrightness.Items.AddRange(new object[] { "100%", "95%", "90%", "85%", "80%", "75%", "70%", "65%", "60%", "55%", "50%", "45%", "40%", "35%", "30%", "25%", "20%", "15%", "10%", "8%", "6%", "4%", "2%", "Off" });
            cbxLedBrightness.Location = new System.Drawing.Point(96, 19);
            cbxLedBrightness.Name = "cbxLedBrightness";
            cbxLedBrightness.Size = new System.Drawing.Size(58, 21);
            cbxLedBrightness.TabIndex = 13;
            cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(cbxLedBrightness_SelectedIndexChanged);
            // 
            // chkEnableLoadSense
            // 
            chkEnableLoadSense.AutoSize = true;
            chkEnableLoadSense.Location = new System.Drawing.Point(17, 52);
            chkEnableLoadSense.Name = "chkEnableLoadSense";
            chkEnableLoadSense.Size = new System.Drawing.Size(119, 17);
            chkEnableLoadSense.TabIndex = 11;
            chkEnableLoadSense.Text = "Enable Load Sense";
            chkEnableLoadSense.UseVisualStyleBackColor = true;
            chkEnableLoadSense.Click += new System.EventHandler(chkEnableLoadSense_Click);
            // 
            // chkEnableLED
            // 
            chkEnableLED.AutoSize = true;
            chkEnableLED.Location = new System.Drawing.Point(17, 23);
            chkEnableLED.Name = "chkEnableLED";
            chkEnableLED.Size = new System.Drawing.Size(83, 17);
            chkEnableLED.TabIndex = 10;
            chkEnableLED.Text = "Enable LED";
            chkEnableLED.UseVisualStyleBackColor = true;
            chkEnableLED.Click += new System.EventHandler(chkEnableLED_Click);
            // 
            // cbxRampRate
            // 
            cbxRampRate.DisplayMember = "FriendlyName";
            cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxRampRate.FormattingEnabled = true;
            cbxRampRate.Location = new System.Drawing.Point(248, 50);
            cbxRampRate.Name = "cbxRampRate";
            cbxRampRate.SelectedRate = null;
            cbxRampRate.Size = new System.Drawing.Size(90, 21);
            cbxRampRate.TabIndex = 7;
            cbxRampRate.SelectedIndexChanged += new System.EventHandler(cbxRampRate_SelectedIndexChanged);
            // 
            // cbxOnLevel
            // 
            cbxOnLevel.DisplayMember = "DisplayName";
            cbxOnLevel.FormattingEnabled = true;
            cbxOnLevel.Location = new System.Drawing.Point(96, 50);
            cbxOnLevel.Name = "cbxOnLevel";
            cbxOnLevel.SelectedLevel = null;
            cbxOnLevel.Size = new System.Drawing.Size(58, 21);
            cbxOnLevel.TabIndex = 5;
            cbxOnLevel.SelectedIndexChanged += new System.EventHandler(cbxOnLevel_SelectedIndexChanged);
            // 
            // lblTimestamp
            // 
            lblTimestamp.Location = new System.Drawing.Point(223, 78);
            lblTimestamp.Name = "lblTimestamp";
            lblTimestamp.Size = new System.Drawing.Size(220, 16);
            lblTimestamp.TabIndex = 8;
            lblTimestamp.Text = "Last update: Unknown";
            lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOnLevel
            // 
            lblOnLevel.AutoSize = true;
            lblOnLevel.Location = new System.Drawing.Point(14, 53);
            lblOnLevel.Name = "lblOnLevel";
            lblOnLevel.Size = new System.Drawing.Size(53, 13);
            lblOnLevel.TabIndex = 4;
            lblOnLevel.Text = "On Level:";
            // 
            // btnRefresh
            // 
            btnRefresh.Location = new System.Drawing.Point(447, 72);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new System.Drawing.Size(100, 23);
            btnRefresh.TabIndex = 9;
            btnRefresh.Text = "Write To Device";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += new System.EventHandler(btnRefresh_Click);
            // 
            // lblRampRate
            // 
            lblRampRate.AutoSize = true;
            lblRampRate.Location = new System.Drawing.Point(178, 53);
            lblRampRate.Name = "lblRampRate";
            lblRampRate.Size = new System.Drawing.Size(64, 13);
            lblRampRate.TabIndex = 6;
            lblRampRate.Text = "Ramp Rate:";
            // 
            // chkBlinkOnTx
            // 
            chkBlinkOnTx.AutoSize = true;
            chkBlinkOnTx.Location = new System.Drawing.Point(181, 23);
            chkBlinkOnTx.Name = "chkBlinkOnTx";
            chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            chkBlinkOnTx.TabIndex = 2;
            chkBlinkOnTx.Text = "LED blink on traffic";
            chkBlinkOnTx.UseVisualStyleBackColor = true;
            chkBlinkOnTx.Click += new System.EventHandler(chkBlinkOnTx_Click);
            // 
            // chkProgrammingLock
            // 
            chkProgrammingLock.AutoSize = true;
            chkProgrammingLock.Location = new System.Drawing.Point(355, 23);
            chkProgrammingLock.Name = "chkProgrammingLock";
            chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            chkProgrammingLock.TabIndex = 3;
            chkProgrammingLock.Text = "Programming Lock";
            chkProgrammingLock.UseVisualStyleBackColor = true;
            chkProgrammingLock.Click += new System.EventHandler(chkProgrammingLock_Click);
            // 
            // InlineLincPropertiesMini
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(gbxProperties);
            Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            Name = "InlineLincPropertiesMini";
            Size = new System.Drawing.Size(564, 106);
            gbxProperties.ResumeLayout(false);
            gbxProperties.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
    }


}
