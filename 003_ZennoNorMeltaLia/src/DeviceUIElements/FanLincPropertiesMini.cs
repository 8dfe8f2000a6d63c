/*
 * Shows and edits the local settings of a FanLinc device: the LED, blink on traffic, the
 * programming lock, the light on level and the ramp rate. When the device is swapped, the control
 * unhooks from the old device's property-change event, hooks the new one and fills the controls
 * through UpdateUI, which runs again on every later property change. Each user edit copies the new
 * value onto the device object and calls TriggerPropertyWrite to queue a sync. The _usersChange
 * flag stops the combo boxes' own change events, raised while UpdateUI fills them, from being
 * written back.
 */
using System;
using System.Windows.Forms;

using Insteon = ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class FanLincPropertiesMini : InsteonDevicePropertiesBase
    {
        /// <summary>
        /// Holds the device cast to FanLinc. It is null when no device is set or the device is some
        /// other type, and the handlers then skip the device update.
        /// </summary>
        private Insteon.Devices.FanLinc _fanLinc = null;

        /// <summary>
        /// False while UpdateUI copies device values into the controls, true otherwise. Only the
        /// two SelectedIndexChanged handlers check it, because setting a CheckBox's Checked in code
        /// does not raise Click.
        /// </summary>
        private bool _usersChange = false;

        private System.ComponentModel.IContainer components = null;

        private GroupBox gbxProperties;
        private CheckBox chkEnableLED;
        private UIElements.RampRateSelector cbxRampRate;
        private UIElements.OnLevelSelector cbxOnLevel;
        private Label lblTimestamp;
        private Label lblOnLevel;
        private Button btnRefresh;
        private Label lblRampRate;
        private CheckBox chkBlinkOnTx;
        private CheckBox chkProgrammingLock;


        /// <summary>
        /// Construct a new instance
        /// </summary>
        public FanLincPropertiesMini()
        {
            InitializeComponent();
        }


        protected override void OnDeviceChanging()
        {
            // Detaching here stops the old device's later property changes from refreshing this
            // control after a new device is shown.
            if (InsteonDevice != null)
            {
                InsteonDevice.DevicePropertyChanged -= new EventHandler(device_DevicePropertyChanged);
            }
            _fanLinc = null;
            base.OnDeviceChanging();
        }

           /// <summary>
        /// After the device instance has been changed
        /// </summary>
        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();
            
            if (InsteonDevice != null)
            {
                // Subscribe, cast, then refresh, so the controls show the new device at once and
                // follow its later changes.
                InsteonDevice.DevicePropertyChanged += new EventHandler(device_DevicePropertyChanged);
                _fanLinc = InsteonDevice as Insteon.Devices.FanLinc;
                UpdateUI(null, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Handle a Device property change
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void device_DevicePropertyChanged(object sender, EventArgs e)
        {
            UpdateUI(null, EventArgs.Empty);
        }


        /// <summary>
        /// Update the user interface
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void UpdateUI(object sender, EventArgs e)
        {
            // Clearing the flag first means the SelectedLevel and SelectedRate assignments below
            // can raise SelectedIndexChanged without writing the same values straight back to the
            // device.
            _usersChange = false;
            if (_fanLinc != null)
            {
                // Device events may arrive on another thread. BeginInvoke posts the call to the UI
                // thread and returns at once, so the flag is set back to true here, and the posted
                // call clears and resets it again when it runs.
                if (InvokeRequired)
                {
                    // Call this function again on the appropriate thread
                    BeginInvoke(new EventHandler(UpdateUI), new object[] { sender, e });
                }
                else
                {
                    chkProgrammingLock.Checked = _fanLinc.ProgrammingLocked;
                    chkBlinkOnTx.Checked = _fanLinc.BlinkOnTraffic;
                    chkEnableLED.Checked = _fanLinc.LEDEnabled;

                    cbxOnLevel.SelectedLevel = _fanLinc.LocalOnLevel;
                    cbxRampRate.SelectedRate = _fanLinc.RampRate;

                    // The title reports pending changes while the device's IsPropertyDirty flag is
                    // set.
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
            _usersChange = true;
        }


        /// <summary>
        /// Handle the LED related control click event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void chkEnableLED_Click(object sender, EventArgs e)
        {
            // The blink option is enabled only while the LED is enabled, and this runs even when
            // no FanLinc is attached.
            chkBlinkOnTx.Enabled = chkEnableLED.Checked;
            if (_fanLinc != null)
            {
                _fanLinc.LEDEnabled = chkEnableLED.Checked;
                // Write the updated properties to the device
                TriggerPropertyWrite();
            }
        }


        /// <summary>
        /// Handle the blink on network traffic control click event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_fanLinc != null)
            {
                _fanLinc.BlinkOnTraffic = chkBlinkOnTx.Checked;
                // Write the updated properties to the device
                TriggerPropertyWrite();
            }
        }

        /// <summary>
        /// Handle the programming lock control click event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_fanLinc != null)
            {
                _fanLinc.ProgrammingLocked = chkProgrammingLock.Checked;
                // Write the updated properties to the device
                TriggerPropertyWrite();
            }
        }


        /// <summary>
        /// Handle the On Level control's index changed event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: when UpdateUI sets SelectedLevel from the device, this event runs with
            // _usersChange false, so nothing is written. A later pick by the user finds the flag
            // true and writes.
            if (_usersChange && _fanLinc != null)
            {
                _fanLinc.LocalOnLevel = cbxOnLevel.SelectedLevel;
                // Write the updated properties to the device
                TriggerPropertyWrite();
            }
        }


        /// <summary>
        /// Handle the Ramp Rate control's index changed event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_usersChange && _fanLinc != null)
            {
                _fanLinc.RampRate = cbxRampRate.SelectedRate;
                // Write the updated properties to the device
                TriggerPropertyWrite();
            }
        }

        /// <summary>
        /// Handle the refresh button click event
        /// </summary>
        /// <param name="sender">The object that called this method</param>
        /// <param name="e">EventArgs containing event data</param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Passes true as the first argument where TriggerPropertyWrite passes false. The other
            // arguments match.
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, Insteon.TaskPriority.High, false, false);
            }
        }


        /// <summary>
        /// Trigger a write of Insteon device properties
        /// </summary>
        private void TriggerPropertyWrite()
        {
            // Each setting handler above calls this right after updating the device object, so
            // every edit queues its own high-priority sync.
            if(InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(false, true, Insteon.TaskPriority.High, false, false);
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.chkEnableLED = new System.Windows.Forms.CheckBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.chkEnableLED);
            this.gbxProperties.Controls.Add(this.cbxRampRate);
            this.gbxProperties.Controls.Add(this.cbxOnLevel);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.lblOnLevel);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.lblRampRate);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(3, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 102);
            this.gbxProperties.TabIndex = 4;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // chkEnableLED
            // 
            this.chkEnableLED.AutoSize = true;
            this.chkEnableLED.Location = new System.Drawing.Point(17, 23);
            this.chkEnableLED.Name = "chkEnableLED";
            this.chkEnableLED.Size = new System.Drawing.Size(83, 17);
            this.chkEnableLED.TabIndex = 10;
            this.chkEnableLED.Text = "Enable LED";
            this.chkEnableLED.UseVisualStyleBackColor = true;
            this.chkEnableLED.Click += new System.EventHandler(this.chkEnableLED_Click);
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
            this.cbxRampRate.TabIndex = 7;
            this.cbxRampRate.SelectedIndexChanged += new System.EventHandler(this.cbxRampRate_SelectedIndexChanged);
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DisplayMember = "DisplayName";
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(100, 50);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.SelectedLevel = null;
            this.cbxOnLevel.Size = new System.Drawing.Size(58, 21);
            this.cbxOnLevel.TabIndex = 5;
            this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(222, 78);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
            this.lblTimestamp.TabIndex = 8;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(14, 53);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(79, 13);
            this.lblOnLevel.TabIndex = 4;
            this.lblOnLevel.Text = "Light On Level:";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(446, 72);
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
            this.lblRampRate.Location = new System.Drawing.Point(178, 53);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 6;
            this.lblRampRate.Text = "Ramp Rate:";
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
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 3;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // FanLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "FanLincPropertiesMini";
            this.Size = new System.Drawing.Size(566, 106);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
