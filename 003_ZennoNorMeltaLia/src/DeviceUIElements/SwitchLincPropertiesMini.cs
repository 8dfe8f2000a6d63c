/*
 * Edits a switch device's local settings in a small Windows Forms panel: LED brightness, LED blink
 * on traffic, programming lock, key beep, blink on error, on level and ramp rate. UpdateUI copies
 * the device's operating-flags byte and properties into the controls. It runs when a device is
 * assigned, when one of its properties changes and when its op flags change. Edits flow the other
 * way: each handler writes the new value onto the device object and then calls SyncProperties on
 * InsteonDevice. The _usersChange flag is false while UpdateUI fills the controls, so change
 * events raised by those programmatic updates are not written back.
 */
#region Using directives

using ZennoNor.Gallalix.Devices;
using ZennoNor.Logging;
using ZennoNor.Utilities;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia.UIElements;
using System.Threading;

#endregion

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class SwitchLincPropertiesMini : InsteonDevicePropertiesBase
    {
        #region Private Data Members
        private SwitchLinc _switch = null;
        /// <summary>
        /// Starts false and becomes true only at the end of UpdateUI, so the combo box and key beep
        /// handlers ignore every change until a full refresh with a switch device has finished.
        /// </summary>
        private bool _usersChange = false;
        /// <summary>
        /// Mirrors bit 4 of the operating flags; the brightness handler uses it to turn LEDEnabled
        /// back on only when the user leaves the Off setting.
        /// </summary>
        private bool _ledOff = false;
        /// <summary>
        /// Makes the first InternalSyncProperties call of this control instance use different
        /// SyncProperties arguments; it is not reset when the device changes.
        /// </summary>
        private bool _firstSyncProperties = true;
        private System.ComponentModel.IContainer components;
        private GroupBox gbxProperties;
        private RampRateSelector cbxRampRate;
        private Label lblRampRate;
        private OnLevelSelector cbxOnLevel;
        private Label lblOnLevel;
        private Label lblTimestamp;
        private Button btnRefresh;
        private Label lblLedBrightness;
        private ComboBox cbxLedBrightness;
        private CheckBox chkBlinkOnTx;
        private CheckBox chkProgrammingLock;
        private CheckBox chkBlinkOnError;
        private CheckBox chkKeyBeep;
        #endregion

        public SwitchLincPropertiesMini()
        {
            InitializeComponent();
        }

        #region Protected MemberFunctions
        /// <summary>
        /// Property changes may arrive on another thread, so UpdateUI is marshalled to the UI
        /// thread with a blocking Invoke before the base class handles the change.
        /// </summary>
        protected override void OnDevicePropertyChanged(string propertyName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { UpdateUI(); }));
            }
            else
            {
                UpdateUI();
            }

            base.OnDevicePropertyChanged(propertyName);
        }

        protected override void OnDeviceChanged()
        {
            // _switch is null when the new device is not a SwitchLinc; UpdateUI then leaves the
            // controls untouched, though the op flags handler below is still attached.
            _switch = Device as SwitchLinc;
            if (Device != null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate { UpdateUI(); }));
                }
                else
                {
                    UpdateUI();
                }
                // Paired with the removal in OnDeviceChanging; without that removal, assigning the
                // same device again would add a second handler and UpdateUI would run once per
                // copy.
                Device.opFlagsChanged += Device_opFlagsChanged;
            }
            base.OnDeviceChanged();
        }

        /// <summary>
        /// The outgoing device stops refreshing this page.
        /// </summary>
        protected override void OnDeviceChanging()
        {
            if (Device != null)
                Device.opFlagsChanged -= Device_opFlagsChanged;
            base.OnDeviceChanging();
        }

        /// <summary>
        /// Raised when the device's operating flags change, possibly off the UI thread, and
        /// refreshes every control from the new flags.
        /// </summary>
        private void Device_opFlagsChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { UpdateUI(); }));//lambda allows threadsafe calls
            }
            else
            {
                UpdateUI();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Does nothing unless both _switch and InsteonDevice are set. Some lines, such as the
        /// Enabled assignment on chkBlinkOnTx, touch controls directly rather than through the
        /// cross-thread setters, so callers run this method on the UI thread.
        /// </summary>
        private void UpdateUI()
        {
            if (_switch != null && InsteonDevice != null)
            {
                // Cleared first so that events raised by the setters below are ignored by the edit
                // handlers; setting the brightness text to 50%, for example, selects that item and
                // would otherwise start a sync.
                _usersChange = false;
                // BitArray indexes the byte from its least significant bit: flags 0x12 (binary
                // 00010010) give bits[1] and bits[4] true, so blink on traffic is checked but
                // disabled and the brightness list shows Off.
                BitArray bits = new BitArray(new byte[] { _switch.OperatingFlags });
                _ledOff = bits[4];
                SetChkBlinkOnTx(bits[1]);
                SetChkProgrammingLock(bits[0]);
                // The bit 5 value is overwritten below, either by KeyBeepEnabled or by false when
                // key beep is unsupported.
                SetChkKeyBeep(bits[5]);
                chkBlinkOnTx.Enabled = !_ledOff;

                // The brightness label and list are shown only when the LED is dimmable, but the
                // list text is set either way.
                SetlblLedBrightnessVisable(InsteonDevice.IsLedDimmable);
                SetcbxLedBrightnessVisable(InsteonDevice.IsLedDimmable);
                if (_ledOff)
                {
                    SetCbxLedBrightness("Off");
                }
                else
                {
                    // LEDDimPercent 75 gives "75%", which matches an item in the list.
                    string level = string.Format("{0}%", _switch.LEDDimPercent);
                    SetCbxLedBrightness(level);
                }

                // The on level and ramp rate controls are shown only for the DIMMABLE_CONTROLLER
                // category, but their selected values are still set for every switch.
                bool isAVSwitchDevice = (InsteonDevice.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER);

                SetcbxOnLevelSelectedLevel(_switch.LocalOnLevel);
                SetcbxOnLevelVisible(isAVSwitchDevice);

                SetcbxRampRateSelectedRate(_switch.RampRate);
                SetcbxRampRateVisible(isAVSwitchDevice);

                SetlblOnLevelVisible(isAVSwitchDevice);
                SetlblRampRateVisible(isAVSwitchDevice);

                // When error blink is unsupported, the box is hidden and also unchecked, so no
                // earlier value remains in it.
                if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_switch).SupportsErrorBlink)
                {
                    SetChkBlinkOnErrorVisible(true);
                    SetChkBlinkOnError(_switch.BlinkOnError);
                }
                else
                {
                    SetChkBlinkOnErrorVisible(false);
                    SetChkBlinkOnError(false);
                }

                if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_switch).SupportsKeyBeep)
                {
                    SetChkKeyBeepVisible(true);
                    SetChkKeyBeep(_switch.KeyBeepEnabled);
                }
                else
                {
                    SetChkKeyBeepVisible(false);
                    SetChkKeyBeep(false);
                }

                // DateTime.MinValue means properties were never read; any other time is shown on a
                // 12-hour clock with an AM/PM marker.
                if (_switch.LastProperiesUpdate > DateTime.MinValue)
                {
                    SetLblTimestamp(string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _switch.LastProperiesUpdate));
                }
                else
                {
                    SetLblTimestamp("Last update: Unknown");
                }

                // The title gains "(changes pending)" while InsteonDevice reports IsPropertyDirty.
                if (InsteonDevice.IsPropertyDirty)
                {
                    SetgbxProperties("Local Settings (changes pending)");
                }
                else
                {
                    SetgbxProperties("Local Settings");
                }

                // Re-enables the edit handlers only after every control has been filled.
                _usersChange = true;
            }
        }

        #region Cross Thread Getters and Setters

        /// <summary>
        /// Each setter in this region follows the same pattern: off the UI thread it re-invokes
        /// itself through a blocking Invoke and returns, and on the UI thread it assigns the
        /// control property. This lets any thread call them.
        /// </summary>
        public void SetcbxOnLevelSelectedLevel(GallalixOnLevel onLevel)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<GallalixOnLevel>(SetcbxOnLevelSelectedLevel), new object[] { onLevel });
                return;
            }
            cbxOnLevel.SelectedLevel = onLevel;
        }

        public void SetcbxRampRateSelectedRate(GallalixRampRate rampRate)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<GallalixRampRate>(SetcbxRampRateSelectedRate), new object[] { rampRate });
                return;
            }
            cbxRampRate.SelectedRate = rampRate;
        }

        /// <summary>
        /// The argument sets Visible, not Checked; the same holds for the other Visible setters
        /// below.
        /// </summary>
        public void SetChkKeyBeepVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkKeyBeepVisible), new object[] { isChecked });
                return;
            }
            chkKeyBeep.Visible = isChecked;
        }

        public void SetChkBlinkOnErrorVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkBlinkOnErrorVisible), new object[] { isChecked });
                return;
            }
            chkBlinkOnError.Visible = isChecked;
        }

        public void SetlblRampRateVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetlblRampRateVisible), new object[] { isChecked });
                return;
            }
            lblRampRate.Visible = isChecked;
        }

        public void SetlblOnLevelVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetlblOnLevelVisible), new object[] { isChecked });
                return;
            }
            lblOnLevel.Visible = isChecked;
        }

        public void SetcbxRampRateVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetcbxRampRateVisible), new object[] { isChecked });
                return;
            }
            cbxRampRate.Visible = isChecked;
        }

        public void SetcbxOnLevelVisible(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetcbxOnLevelVisible), new object[] { isChecked });
                return;
            }
            cbxOnLevel.Visible = isChecked;
        }

        public void SetlblLedBrightnessVisable(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetlblLedBrightnessVisable), new object[] { isChecked });
                return;
            }
            lblLedBrightness.Visible = isChecked;
        }

        public void SetcbxLedBrightnessVisable(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetcbxLedBrightnessVisable), new object[] { isChecked });
                return;
            }
            cbxLedBrightness.Visible = isChecked;
        }

        public void SetChkBlinkOnTx(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkBlinkOnTx), new object[] { isChecked });
                return;
            }
            chkBlinkOnTx.Checked = isChecked;
        }

        public void SetChkProgrammingLock(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkProgrammingLock), new object[] { isChecked });
                return;
            }
            chkProgrammingLock.Checked = isChecked;
        }

        public void SetChkKeyBeep(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkKeyBeep), new object[] { isChecked });
                return;
            }
            chkKeyBeep.Checked = isChecked;
        }

        public void SetChkBlinkOnError(bool isChecked)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(SetChkBlinkOnError), new object[] { isChecked });
                return;
            }
            chkBlinkOnError.Checked = isChecked;
        }

        /// <summary>
        /// On the drop-down list, setting Text can change the selection and raise
        /// SelectedIndexChanged, which is why UpdateUI clears _usersChange before calling this.
        /// </summary>
        public void SetCbxLedBrightness(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetCbxLedBrightness), new object[] { text });
                return;
            }
            cbxLedBrightness.Text = text;
        }

        public void SetgbxProperties(string text) 
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetgbxProperties), new object[] { text });
                return;
            }
            gbxProperties.Text = text;
        }

        public void SetLblTimestamp(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetLblTimestamp), new object[] { text });
                return;
            }
            lblTimestamp.Text = text;
        }

        #endregion




        /// <summary>
        /// The Write To Device button passes true as the first SyncProperties argument, while the
        /// edit handlers pass false.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, TaskPriority.Normal, false, false);
            }
        }

        /// <summary>
        /// Click is raised by user action, not by setting Checked in code, so the three Click
        /// handlers need no _usersChange check.
        /// </summary>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_switch != null && InsteonDevice != null)
            {
                _switch.ProgrammingLock = chkProgrammingLock.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_switch != null && InsteonDevice != null)
            {
                
                _switch.BlinkOnTx = chkBlinkOnTx.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        private void chkBlinkOnError_Click(object sender, EventArgs e)
        {
            if (_switch != null && InsteonDevice != null)
            {
                _switch.BlinkOnError = chkBlinkOnError.Checked;
                // Unlike the other check boxes, this one also sets OpFlags2Dirty on the device
                // before syncing.
                _switch.OpFlags2Dirty = true;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        /// <summary>
        /// Wired to CheckedChanged, which also fires when UpdateUI sets the box, hence the
        /// _usersChange return. It is the only edit handler that syncs through
        /// InternalSyncProperties.
        /// </summary>
        private void chkKeyBeep_CheckedChanged(object sender, EventArgs e)
        {
            if (_switch != null && InsteonDevice != null)
            {
                if (!_usersChange)
                {
                    return;
                }
                _switch.KeyBeepEnabled = chkKeyBeep.Checked;
                InternalSyncProperties();
            }
        }

        /// <summary>
        /// The first call made by this control passes true, false as the first two SyncProperties
        /// arguments; every later call passes false, true like the other handlers.
        /// </summary>
        private void InternalSyncProperties()
        {
            if (_firstSyncProperties)
            {
                InsteonDevice.SyncProperties(true, false, TaskPriority.Normal, false, false);
                _firstSyncProperties = false;
            }
            else
            {
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        /// <summary>
        /// Choosing Off disables blink on traffic and clears LEDEnabled without changing
        /// LEDDimPercent. Any other item re-enables the LED only if it was off, then stores the
        /// percentage: "75%" becomes 75 once the % sign is removed. Every list item other than Off
        /// parses this way.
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

                    byte percent = 50;
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", String.Empty),
                        out percent);

                    _switch.LEDDimPercent = percent;
                    _switch.LEDDimPercentDirty = true;
                }
                // A single sync covers both the Off and the percentage branch.
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        /// <summary>
        /// Ignored during UpdateUI; a user pick stores the selected level and syncs, as does the
        /// ramp rate handler below.
        /// </summary>
        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                _switch.LocalOnLevel = cbxOnLevel.SelectedLevel;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _switch != null)
            {
                _switch.RampRate = cbxRampRate.SelectedRate;
                if (InsteonDevice != null)
                {
                    InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }
        }

        #endregion

        #region Dispose and InitializeComponent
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
        /// Builds the group box and its controls. The brightness list runs from 100% down to 2%
        /// with Off last. Three check boxes use Click and key beep uses CheckedChanged, while all
        /// three combo boxes use SelectedIndexChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.chkKeyBeep = new System.Windows.Forms.CheckBox();
            this.chkBlinkOnError = new System.Windows.Forms.CheckBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblLedBrightness = new System.Windows.Forms.Label();
            this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.chkKeyBeep);
            this.gbxProperties.Controls.Add(this.chkBlinkOnError);
            this.gbxProperties.Controls.Add(this.cbxRampRate);
            this.gbxProperties.Controls.Add(this.lblRampRate);
            this.gbxProperties.Controls.Add(this.cbxOnLevel);
            this.gbxProperties.Controls.Add(this.lblOnLevel);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.lblLedBrightness);
            this.gbxProperties.Controls.Add(this.cbxLedBrightness);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(3, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 111);
            this.gbxProperties.TabIndex = 2;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // chkKeyBeep
            // 
            this.chkKeyBeep.AutoSize = true;
            this.chkKeyBeep.Location = new System.Drawing.Point(12, 81);
            this.chkKeyBeep.Name = "chkKeyBeep";
            this.chkKeyBeep.Size = new System.Drawing.Size(127, 17);
            this.chkKeyBeep.TabIndex = 12;
            this.chkKeyBeep.Text = "Beep on button press";
            this.chkKeyBeep.UseVisualStyleBackColor = true;
            this.chkKeyBeep.CheckedChanged += new System.EventHandler(this.chkKeyBeep_CheckedChanged);
            // 
            // chkBlinkOnError
            // 
            this.chkBlinkOnError.AutoSize = true;
            this.chkBlinkOnError.Location = new System.Drawing.Point(364, 53);
            this.chkBlinkOnError.Name = "chkBlinkOnError";
            this.chkBlinkOnError.Size = new System.Drawing.Size(89, 17);
            this.chkBlinkOnError.TabIndex = 11;
            this.chkBlinkOnError.Text = "Blink on Error";
            this.chkBlinkOnError.UseVisualStyleBackColor = true;
            this.chkBlinkOnError.Click += new System.EventHandler(this.chkBlinkOnError_Click);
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
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Location = new System.Drawing.Point(178, 53);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 8;
            this.lblRampRate.Text = "Ramp Rate:";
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
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(9, 53);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
            this.lblOnLevel.TabIndex = 7;
            this.lblOnLevel.Text = "On Level:";
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(221, 87);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(222, 16);
            this.lblTimestamp.TabIndex = 10;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(445, 81);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(102, 23);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Write To Device";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblLedBrightness
            // 
            this.lblLedBrightness.AutoSize = true;
            this.lblLedBrightness.Location = new System.Drawing.Point(8, 24);
            this.lblLedBrightness.Name = "lblLedBrightness";
            this.lblLedBrightness.Size = new System.Drawing.Size(82, 13);
            this.lblLedBrightness.TabIndex = 6;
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
            this.cbxLedBrightness.TabIndex = 5;
            this.cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(this.cbxLedBrightness_SelectedIndexChanged);
            // 
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(181, 23);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            this.chkBlinkOnTx.TabIndex = 3;
            this.chkBlinkOnTx.Text = "LED blink on traffic";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.Click += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(364, 22);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 0;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // SwitchLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "SwitchLincPropertiesMini";
            this.Size = new System.Drawing.Size(564, 118);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
