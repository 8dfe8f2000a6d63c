/*
 * Shows the readings and settings of a device exposed through ITempLinc, and sends the user's
 * edits back to it. When the base class swaps devices, OnDeviceChanging detaches the status
 * handler from the old device and OnDeviceChanged attaches it to the new one, casts it to
 * ITempLinc and repaints through UpdateUI. UpdateUI also runs on each status-changed event
 * (marshalled to the UI thread) and on control creation. Combo box handlers write to the device
 * only while usersChanging is true, which keeps UpdateUI's own selections from being echoed back.
 * Set-point and offset lists are kept in descending order, and index arithmetic converts between
 * list positions and values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class TempLincControl : DeviceControlBase
	{
		/// <summary>
		/// The current device as ITempLinc, or null when there is no device or it does not
		/// implement the interface; every handler tests it before acting.
		/// </summary>
		ITempLinc       templinc;
		/// <summary>
		/// False while UpdateUI or a revert is writing into the controls, true otherwise; the
		/// SelectedIndexChanged handlers send to the device only when it is true.
		/// </summary>
		bool            usersChanging;
		IContainer      components;
        Panel panel6;
        RadioButton rdoLocalProgDisabled;
        RadioButton rdoLocalProgEnabled;
        Label label3;
        Panel panel2;
        Button button2;
        Button button3;
        ComboBox cboHumidSetPointLow;
        Panel panel5;
        RadioButton rdoLocalControlDisabled;
        RadioButton rdoLocalControlEnabled;
        Button button1;
        Label label13;
        Panel panel3;
        Button button4;
        Button button5;
        ComboBox cboHumidSetPointHigh;
        Label label12;
        ComboBox cboChangeDelay;
        Label lblModeChangeDelay;
        Panel pnlHeatSetPointStatus;
        Label lblCurrentHeatPoint;
        Label label9;
        Label lblCurrentThermoMode;
        Panel pnlModeStatus;
        Label lblMode;
        Label label1;
        ComboBox cboBacklightSeconds;
        Label label11;
        CheckBox chkStatusLED;
        CheckBox chkBeepOnPress;
        Panel panel4;
        RadioButton rdoCelsius;
        RadioButton rdoFahrenheit;
        Label label10;
        Label label6;
        Label lblHumidity;
        Label lblMaster;
        GroupBox gbxSettings;
        Button btnRaiseHeatPoint;
        Button btnLowerHeatPoint;
        Button btnRefresh;
        ComboBox cboHeatPoints;
        Button btnRaiseCoolPoint;
        Button btnLowerCoolPoint;
        Panel pngFanStatus;
        Label lblCurrentFanMode;
        Label label5;
        Label lblThermoOp;
        Label lblStatus;
        ComboBox cboCoolPoints;
        Panel pnlModeControl;
        Button btnSetThermoAuto;
        Button btnSetThermoOff;
        Button btnSetThermoCool;
        Button btnSetThermoHeat;
        Label label2;
        Panel pnlThermoInfo;
        TableLayoutPanel tableLayoutPanel1;
        Panel pnlRemoteTemperature;
        Label label8;
        Panel pnlHumidity;
        Label label4;
        Panel panel8;
        Panel panel7;
        Panel pnlCoolSetPointStatus;
        Label lblCurrentCoolPoint;
        Label label7;
        Panel pnlFanControl;
        Button btnSetFanAuto;
        Button btnSetFanOn;
        Label lblTemperature;
        CheckBox chkEnableReporting;
        Panel panel9;
        RadioButton rdo24Hour;
        RadioButton rdo12Hour;
        Label lblTimeFormat;
        ComboBox cboMaster;
        Label lblZone;
        ComboBox cboZone;
        Button btnSetTime;
        Label label14;
        ComboBox cboHumidOffset;
        ComboBox cboTempOffset;
        Label label15;
        CheckBox chkEnableModeReporting;

        public TempLincControl()
		{
			InitializeComponent();

            // Kept hidden, but UpdateUI stores the device set points in them, and the set-point
            // handlers read them back to revert a rejected pick.
            lblCurrentHeatPoint.Visible = false;
            lblCurrentCoolPoint.Visible = false;
            
            // fill the humidity selection ComboBoxes
            for (int i = 99; i > 19; i--)
            {
                // 80 passes with i from 99 down to 20, so index k holds 99-k in the high list and
                // 79-k in the low list; the same index in both lists is always 20 apart, which the
                // humidity handlers rely on.
                cboHumidSetPointHigh.Items.Add(i);
                cboHumidSetPointLow.Items.Add(i - 20);
            }

            // fill the backlight selection ComboBox
            cboBacklightSeconds.Items.Add("Disabled");
            // The order of these four items must match the switch in
            // cboBacklightSeconds_SelectedIndexChanged and the index mapping in UpdateUI.
            cboBacklightSeconds.Items.Add("10 seconds");
            cboBacklightSeconds.Items.Add("60 seconds");
            cboBacklightSeconds.Items.Add("Always On");

            // fill the zone selection ComboBox
            for (int i = 1; i < 101; i++)
            {
                // Index k holds zone k+1, for zones 1 to 100; the zone handler adds 1 and UpdateUI
                // subtracts 1.
                cboZone.Items.Add(i);
            }
		}


        /// <summary>
        /// Covers the case where a device was assigned before the control was created: the display
        /// is filled once the control exists.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if (templinc != null)
                UpdateUI();
        }


        protected override void OnDeviceChanging()
        {
            base.OnDeviceChanging();

            // Detaches from the outgoing device so its status events stop repainting this control;
            // removal with a new delegate works because delegates to the same target and method
            // compare equal.
            if (_insteonDevice != null)
                _insteonDevice.DeviceStatusChanged -= new EventHandler(OnDeviceStatusChanged);
        }

		
		protected override void OnDeviceChanged()
		{
			base.OnDeviceChanged();

			// Cleared first so that a null device, or one that is not an ITempLinc, leaves every
			// handler inert. On the early returns UpdateUI is not called.
			templinc = null;

            if (_device == null)
				return;

            if (_insteonDevice == null)
                return;

            // A handler is added each time a device is set here. OnDeviceChanging and Dispose remove it.
            _insteonDevice.DeviceStatusChanged += new EventHandler(OnDeviceStatusChanged);

            // The as cast gives null for a device without ITempLinc; UpdateUI then only runs
            // ResetUI.
            templinc = _insteonDevice as ITempLinc;

			UpdateUI();
		}


        void OnDeviceStatusChanged(object sender, EventArgs e)
		{
			// Status events may be raised off the UI thread; BeginInvoke reposts the same handler
			// to the UI thread without blocking the caller, and the return keeps UpdateUI on the
			// UI thread only.
			if (InvokeRequired)
			{
                BeginInvoke(new EventHandler(OnDeviceStatusChanged), sender, e);
				return;
			}

			UpdateUI();
		}


        /// <summary>
        /// Shared by the mode and fan buttons. Each button's Tag string from the designer is parsed
        /// as a byte and sent as is; a Tag that does not parse sends nothing. A high-priority
        /// status update is then requested so the display catches up with the change.
        /// </summary>
        void SetThermoMode(object sender, EventArgs e)
        {
            Button button = sender as Button;
            if (templinc != null && button != null)
            {
                byte tempByte = 0;
                if (byte.TryParse(button.Tag.ToString(), out tempByte))
                {
                    templinc.SetMode(tempByte);
                    _insteonDevice.UpdateDeviceStatus(TaskPriority.High);
                }
            }
        }


		void chkEnableReporting_Click(object sender, EventArgs e)
		{
			if (usersChanging && templinc != null)
				templinc.SetNotifyChanges(chkEnableReporting.Checked, true);
        }


        void chkEnableModeReporting_Click(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
                templinc.SetNotifyModeChanges(chkEnableModeReporting.Checked, true);
        }


        /// <summary>
        /// The index is sent as the master value: 0 for "Self", 1 and 2 for the other items.
        /// </summary>
        void cboMaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
                templinc.SetMaster((byte)cboMaster.SelectedIndex, true);
        }


        void cboZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
                templinc.ZoneNumber = (byte)(cboZone.SelectedIndex + 1);
        }


		/// <summary>
		/// These Click handlers, like those below them, check no usersChanging flag because Click,
		/// unlike CheckedChanged, is not raised when UpdateUI sets Checked.
		/// </summary>
		void chkBeepOnPress_Click(object sender, EventArgs e)
		{
			if (templinc != null)
                templinc.SetButtonBeep(chkBeepOnPress.Checked, true);
		}


		void chkStatusLED_Click(object sender, EventArgs e)
		{
			if (templinc != null)
                templinc.SetStatusLED(chkStatusLED.Checked, true);
		}


        /// <summary>
        /// Both radio buttons call this; it reads only rdoFahrenheit, so a click on Celsius sends
        /// false.
        /// </summary>
        void SetTemperatureFormat(object sender, EventArgs e)
        {
            if (templinc != null)
                templinc.SetTemperatureFormat(rdoFahrenheit.Checked, true);
        }


        /// <summary>
        /// Both time-format radio buttons call this; it reads only rdo12Hour, so a click on 24-Hour
        /// sends false.
        /// </summary>
        void SetTimeFormat(object sender, EventArgs e)
        {
            if (templinc != null)
                templinc.SetTimeFormat(rdo12Hour.Checked, true);
        }


        /// <summary>
        /// A check on the Disabled button sends true, which means locked; a check on Enabled sends
        /// false.
        /// </summary>
        void SetProgrammingLock(object sender, EventArgs e)
        {
            if (templinc != null)
                templinc.SetProgrammingLock(rdoLocalProgDisabled.Checked, true);
        }


        void SetButtonLock(object sender, EventArgs e)
        {
            if (templinc != null)
                templinc.SetButtonLock(rdoLocalControlDisabled.Checked, true);
        }


        /// <summary>
        /// The list is in descending order, so raising the value moves the index toward 0; it stops
        /// at the top item. Changing SelectedIndex runs cboCoolPoints_SelectedIndexChanged, which
        /// validates and sends.
        /// </summary>
        void RaiseCoolSetPoint(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboCoolPoints.SelectedIndex > 0)
                    cboCoolPoints.SelectedIndex -= 1;
            }
        }


        /// <summary>
        /// Moves toward lower values by raising the index, and stops at the last item.
        /// </summary>
        void LowerCoolSetPoint(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboCoolPoints.SelectedIndex < cboCoolPoints.Items.Count - 1)
                    cboCoolPoints.SelectedIndex += 1;
            }
        }


        void cboCoolPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // Both lists share an index scale. Cool value = MaxCoolPoint - index, and heat
                // value = MaxCoolPoint - index - 2. This test accepts only a heat index of at
                // least the cool index. For example, with MaxCoolPoint 90 and cool index 5 (85),
                // the heat index must be at least 5, which is 83.
                if (cboCoolPoints.SelectedIndex > cboHeatPoints.SelectedIndex)
                {
                    MessageBox.Show("Cool Set Point must be at least 2 degrees higher than Heat Set Point.",
                                    "Invalid Selection",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);

                    // usersChanging is dropped while the old value is put back, so the restore is
                    // neither validated nor sent again.
                    usersChanging = false;
                    cboCoolPoints.Text = lblCurrentCoolPoint.Text;
                    usersChanging = true;
                }
                else
                {
                    // Inverse of the list fill in UpdateUI: with MaxCoolPoint 90, index 5 gives
                    // 85.
                    byte newCoolPoint = (byte)(templinc.MaxCoolPoint - cboCoolPoints.SelectedIndex);
                    templinc.SetCoolSetPoint(newCoolPoint, true);
                }
            }
        }


        /// <summary>
        /// Same scheme as the cool buttons: index 0 is the highest heat value, and the index change
        /// runs cboHeatPoints_SelectedIndexChanged.
        /// </summary>
        void RaiseHeatSetPoint(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHeatPoints.SelectedIndex > 0)
                    cboHeatPoints.SelectedIndex -= 1;
            }
        }


        void LowerHeatSetPoint(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHeatPoints.SelectedIndex < cboHeatPoints.Items.Count - 1)
                    cboHeatPoints.SelectedIndex += 1;
            }
        }


        void cboHeatPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // This is the mirror of the cool check. The heat index must be at least the cool
                // index, or the pick is rejected and reverted without sending.
                if (cboHeatPoints.SelectedIndex < cboCoolPoints.SelectedIndex)
                {
                    MessageBox.Show("Heat Set Point must be at least 2 degrees lower than Cool Set Point.", 
                                    "Invalid Selection", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Warning);

                    usersChanging = false;
                    cboHeatPoints.Text = lblCurrentHeatPoint.Text;
                    usersChanging = true;
                }
                else
                {
                    // With MaxCoolPoint 90, index 5 gives 90 - 5 - 2 = 83, the value stored at
                    // that index in the heat list.
                    byte newHeatPoint = (byte)(templinc.MaxCoolPoint - cboHeatPoints.SelectedIndex - 2);
                    templinc.SetHeatSetPoint(newHeatPoint, true);
                }
            }
        }


        /// <summary>
        /// Lowering the value raises the index toward the last item, which is 0; the change runs
        /// cboHumidSetPointLow_SelectedIndexChanged.
        /// </summary>
        void LowerHumidSetPointLow(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHumidSetPointLow.SelectedIndex < cboHumidSetPointLow.Items.Count - 1)
                    cboHumidSetPointLow.SelectedIndex += 1;
            }
        }


        void RaiseHumidSetPointLow(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHumidSetPointLow.SelectedIndex > 0)
                    cboHumidSetPointLow.SelectedIndex -= 1;
            }
        }


        void cboHumidSetPointLow_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // Since index k means 99-k in the high list and 79-k in the low list, this accepts
                // a low value at least 20 below the high one. With high index 10 (89), low index
                // 10 (69) passes and low index 9 (70) is rejected.
                if (cboHumidSetPointLow.SelectedIndex >= cboHumidSetPointHigh.SelectedIndex)
                {
                    // Index 10 gives 79 - 10 = 69, the value stored at that index.
                    byte newHumidSetPoint = (byte)(79 - cboHumidSetPointLow.SelectedIndex);
                    templinc.SetHumidityLow(newHumidSetPoint, true);
                }
                else
                {
                    MessageBox.Show("Low Humidity Set Point must be at least 20 below High Humidity Set Point.", 
                                    "Invalid Selection", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Warning);

                    usersChanging = false;
                    // Puts back the device's stored low value, using the same 79-minus mapping as
                    // UpdateUI.
                    cboHumidSetPointLow.SelectedIndex = 79 - templinc.HumidityLow;
                    usersChanging = true;
                }
            }
        }


        /// <summary>
        /// Lowering the value raises the index toward the last item, which is 20; the change runs
        /// cboHumidSetPointHigh_SelectedIndexChanged.
        /// </summary>
        void LowerHumidSetPointHigh(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHumidSetPointHigh.SelectedIndex < cboHumidSetPointHigh.Items.Count - 1)
                    cboHumidSetPointHigh.SelectedIndex += 1;
            }
        }


        void RaiseHumidSetPointHigh(object sender, EventArgs e)
        {
            if (templinc != null)
            {
                if (cboHumidSetPointHigh.SelectedIndex > 0)
                    cboHumidSetPointHigh.SelectedIndex -= 1;
            }
        }


        void cboHumidSetPointHigh_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // The mirror test: with low index 30 (49), any high index up to 30 (69 or more) is
                // accepted.
                if (cboHumidSetPointHigh.SelectedIndex <= cboHumidSetPointLow.SelectedIndex)
                {
                    // Index 30 gives 99 - 30 = 69.
                    byte newHumidSetPoint = (byte)(99 - cboHumidSetPointHigh.SelectedIndex);
                    templinc.SetHumidityHigh(newHumidSetPoint, true);
                }
                else
                {
                    MessageBox.Show("High Humidity Set Point must be at least 20 above Low Humidity Set Point.", 
                                    "Invalid Selection", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Warning);

                    usersChanging = false;
                    cboHumidSetPointHigh.SelectedIndex = 99 - templinc.HumidityHigh;
                    usersChanging = true;
                }
            }
        }


        void cboBacklightSeconds_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // The starting value of 10 is only sent if the index is outside 0 to 3, for
                // example -1 with nothing selected.
                byte newBacklightSeconds = 10;
                switch (cboBacklightSeconds.SelectedIndex)
                {
                    case 0: // Disabled
                        newBacklightSeconds = 0;
                        break;

                    case 1: // 10 seconds
                        newBacklightSeconds = 10;
                        break;

                    case 2: // 60 seconds
                        newBacklightSeconds = 60;
                        break;

                    case 3: // Always On
                        // "Always On" is sent as 100; UpdateUI maps any value above 60 back to
                        // index 3, so this choice reads back as shown.
                        newBacklightSeconds = 100;
                        break;
                }

                templinc.SetBacklightSeconds(newBacklightSeconds, true);
            }
        }


        void cboChangeDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
                templinc.SetModeChangeDelayMinutes((byte)(cboChangeDelay.SelectedIndex + 2), true);
        }


        void btnSetTime_Click(object sender, EventArgs e)
        {
            // This button click always sends, with no usersChanging check.
            if (templinc != null)
                templinc.SetCurrentTime();
        }


        void cboTempOffset_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
            {
                // The list runs from 5 down to -5, so index k gives 5-k. In Fahrenheit the pick is
                // divided by 1.8 and rounded to nearest, with halves going up: index 2 gives 3,
                // and 3 / 1.8 + 0.5 = 2.17 floors to 2; index 8 gives -3, and -1.67 + 0.5 = -1.17
                // floors to -2.
                sbyte newSetting = (sbyte)(5 - cboTempOffset.SelectedIndex);
                if (templinc.IsFahrenheit)
                    newSetting = (sbyte)Math.Floor((newSetting / 1.8) + 0.5);
                templinc.SetTemperatureOffset(newSetting, true);
            }
        }


        void cboHumidOffset_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (usersChanging && templinc != null)
                templinc.SetHumidityOffset((sbyte)(10 - cboHumidOffset.SelectedIndex), true);
        }


        /// <summary>
        /// Puts placeholders in the live-reading labels and hides lblThermoOp. The status line
        /// shows the device's own description, or is empty when there is no device.
        /// </summary>
        public void ResetUI()
        {
            lblStatus.Text = _insteonDevice != null ? _insteonDevice.CurrentStatusDescription : string.Empty;
            lblTemperature.Text = "--";
            lblHumidity.Text = "--";
            lblThermoOp.Visible = false;
            lblCurrentThermoMode.Text = "--";
            lblCurrentFanMode.Text = "--";
        }


		void UpdateUI()
		{
            // Every selection made below raises SelectedIndexChanged; with the flag false, those
            // handlers send nothing. It is set back to true at the end.
            usersChanging = false;

            ResetUI();

			if (templinc != null)
			{
                // Live readings are filled only when the device status is Good; otherwise the
                // placeholders from ResetUI stay.
                if (_insteonDevice.DeviceStatus == DeviceStatus.Good)
                {
                    // The time shown is the local time of this refresh.
                    string current = "Actual temperature as of " + DateTime.Now.ToString("hh:mm tt");
                    lblStatus.Text = current;
                
                    // In Fahrenheit mode the reading is passed through Converter.ToFahrenheit;
                    // otherwise the raw value is shown.
                    lblTemperature.Text = templinc.IsFahrenheit ? Converter.ToFahrenheit(templinc.Temperature) + "°" : templinc.Temperature + "°";
                    lblHumidity.Text = templinc.Humidity + "%";
                    lblCurrentThermoMode.Text = _insteonDevice.CurrentStatusDescription;
                    lblCurrentFanMode.Text = templinc.FanMode == TempLincFan.Auto ? "Auto" : "Always";
                }
                
                // fill the COOL and HEAT Set Point CboBoxes
                cboCoolPoints.Items.Clear();
                cboHeatPoints.Items.Clear();
                int i;
                // The lists are rebuilt on each refresh from the device's limits. With
                // MaxCoolPoint 90 and MinHeatPoint 50, i runs from 90 down to 52, which gives 39
                // items: cool 90..52 and heat 88..50. The heat list therefore ends at
                // MinHeatPoint, and both lists share one index scale.
                for (i = templinc.MaxCoolPoint; i > templinc.MinHeatPoint + 1; i--)
                {
                    cboCoolPoints.Items.Add(i);
                    cboHeatPoints.Items.Add(i - 2);
                }

                // These hidden labels hold the revert values used by the set-point handlers.
                lblCurrentCoolPoint.Text = templinc.CoolSetPoint.ToString();
                lblCurrentHeatPoint.Text = templinc.HeatSetPoint.ToString();

                // Inverse of the cool handler: 90 - 78 = index 12. A set point outside the rebuilt
                // list leaves the box with nothing selected.
                int index = templinc.MaxCoolPoint - templinc.CoolSetPoint;
                if (index >= 0 && index < cboCoolPoints.Items.Count)
                {
                    try
                    {
                        cboCoolPoints.SelectedIndex = index;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        cboCoolPoints.SelectedIndex = 0;
                    }
                }

                // With MaxCoolPoint 90 and heat 68, the index is 90 - 68 - 2 = 20, which holds 68
                // in the heat list.
                index = templinc.MaxCoolPoint - templinc.HeatSetPoint - 2;
                if (index >= 0 && index < cboHeatPoints.Items.Count)
                {
                    try
                    {
                        cboHeatPoints.SelectedIndex = index;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        cboHeatPoints.SelectedIndex = 0;
                    }
                }

                // fill the HUMIDITY Set Point CboBoxes
                try
                {
                    // A stored low value of 0 to 79 maps to index 79-value; anything else selects
                    // index 0, which shows 79.
                    if (templinc.HumidityLow <= 79 && templinc.HumidityLow >= 0)
                        cboHumidSetPointLow.SelectedIndex = 79 - templinc.HumidityLow;
                    else
                        cboHumidSetPointLow.SelectedIndex = 0;
                }
                catch (ArgumentOutOfRangeException)
                {
                    cboHumidSetPointLow.SelectedIndex = 0;
                }

                try
                {
                    // A stored high value of 20 to 99 maps to index 99-value; anything else
                    // selects index 0, which shows 99.
                    if (templinc.HumidityHigh <= 99 && templinc.HumidityHigh >= 20)
                        cboHumidSetPointHigh.SelectedIndex = 99 - templinc.HumidityHigh;
                    else
                        cboHumidSetPointHigh.SelectedIndex = 0; 
                }
                catch (ArgumentOutOfRangeException)
                {
                    cboHumidSetPointHigh.SelectedIndex = 0;
                }

                // Setting Checked does not raise Click, so these assignments send nothing even
                // without the usersChanging guard.
                chkEnableReporting.Checked = templinc.NotifyChangesEnabled;
                chkEnableModeReporting.Checked = templinc.NotifyModeChangesEnabled;

                // set Master and ThermoLinc ready state
                if (templinc.HvacConnected)
                {
                    // The master choice is shown only when an HVAC is connected. When it is
                    // hidden, its selection is left as it was.
                    lblMaster.Visible = true;
                    cboMaster.Visible = true;
                    try
                    {
                        // A master value past the last index (2) throws and falls back to "Self".
                        cboMaster.SelectedIndex = templinc.Master;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        cboMaster.SelectedIndex = 0;
                    }
                }
                else
                {
                    lblMaster.Visible = false;
                    cboMaster.Visible = false;
                }

                // set Zone index
                try
                {
                    // Zone 1 to 100 selects its item; zone 0 gives -1, which clears the selection;
                    // a zone above 100 throws and falls back to zone 1.
                    cboZone.SelectedIndex = templinc.ZoneNumber - 1;
                }
                catch (ArgumentOutOfRangeException)
                {
                    cboZone.SelectedIndex = 0;
                }

                chkBeepOnPress.Checked = templinc.IsButtonBeepEnabled;
                chkStatusLED.Checked = templinc.IsLEDEnabled;
                
                // set backlight CboBox
                byte b = templinc.BacklightSeconds;
                try
                {
                    if (b == 0)
                        cboBacklightSeconds.SelectedIndex = 0;
                    else if (b > 60)
                        cboBacklightSeconds.SelectedIndex = 3;
                    else if (b == 60)
                        cboBacklightSeconds.SelectedIndex = 2;
                    else
                        cboBacklightSeconds.SelectedIndex = 1;
                }
                catch (ArgumentOutOfRangeException)
                {
                    cboBacklightSeconds.SelectedIndex = 0;
                }

                // set mode change delay CboBox
                b = templinc.ModeChangeDelayMinutes;
                // Only 2 to 20 minutes have items (index b-2); for any other value the box keeps
                // its previous selection.
                if (b > 1 && b < 21)
                {
                    try
                    {
                        cboChangeDelay.SelectedIndex = b - 2;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        cboChangeDelay.SelectedIndex = 0;
                    }
                }

                // Both buttons of each pair are set explicitly so the pair always matches the
                // device, whichever was checked before.
                rdoFahrenheit.Checked = templinc.IsFahrenheit;
                rdoCelsius.Checked = !templinc.IsFahrenheit;
                
                rdoLocalControlEnabled.Checked = !templinc.IsButtonLocked;
                rdoLocalControlDisabled.Checked = templinc.IsButtonLocked;

                rdoLocalProgEnabled.Checked = !templinc.IsProgrammingLocked;
                rdoLocalProgDisabled.Checked = templinc.IsProgrammingLocked;

                rdo12Hour.Checked = templinc.Is12Hour;
                rdo24Hour.Checked = !templinc.Is12Hour;

                // set temperatue calibration offset CboBox
                sbyte s = templinc.TemperatureOffset;
                if (templinc.IsFahrenheit)
                    s = (sbyte)Math.Floor((s * 1.8f) + 0.5f);
                string offset = string.Format("{0}", s);
                for (i = 0; i < cboTempOffset.Items.Count; i++)
                {
                    if (cboTempOffset.Items[i].ToString().Equals(offset))
                    {
                        try
                        {
                            cboTempOffset.SelectedIndex = i;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            cboTempOffset.SelectedIndex = 0;
                        }
                        break;
                    }
                }

                // set humidity calibration offset CboBox
                s = templinc.HumidityOffset;
                // Items carry a percent sign, so the text is built the same way: -3 becomes "-3%".
                offset = string.Format("{0}%", s);
                for (i = 0; i < cboHumidOffset.Items.Count; i++)
                {
                    if (cboHumidOffset.Items[i].ToString().Equals(offset))
                    {
                        try
                        {
                            cboHumidOffset.SelectedIndex = i;
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            cboHumidOffset.SelectedIndex = 0;
                        }
                        break;
                    }
                }
			}

			usersChanging = true;
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Detaches from the device on disposal so that later status events no longer reach
			// this control.
			if (disposing && _insteonDevice != null)
				_insteonDevice.DeviceStatusChanged -= new EventHandler(OnDeviceStatusChanged);
			base.Dispose(disposing);
		}

		
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel6 = new System.Windows.Forms.Panel();
            this.rdoLocalProgDisabled = new System.Windows.Forms.RadioButton();
            this.rdoLocalProgEnabled = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.cboHumidSetPointLow = new System.Windows.Forms.ComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rdoLocalControlDisabled = new System.Windows.Forms.RadioButton();
            this.rdoLocalControlEnabled = new System.Windows.Forms.RadioButton();
            this.button1 = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.cboHumidSetPointHigh = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cboChangeDelay = new System.Windows.Forms.ComboBox();
            this.lblModeChangeDelay = new System.Windows.Forms.Label();
            this.pnlHeatSetPointStatus = new System.Windows.Forms.Panel();
            this.lblCurrentHeatPoint = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.lblCurrentThermoMode = new System.Windows.Forms.Label();
            this.pnlModeStatus = new System.Windows.Forms.Panel();
            this.lblMode = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboBacklightSeconds = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.chkStatusLED = new System.Windows.Forms.CheckBox();
            this.chkBeepOnPress = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdoCelsius = new System.Windows.Forms.RadioButton();
            this.rdoFahrenheit = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.lblMaster = new System.Windows.Forms.Label();
            this.gbxSettings = new System.Windows.Forms.GroupBox();
            this.chkEnableModeReporting = new System.Windows.Forms.CheckBox();
            this.cboTempOffset = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cboHumidOffset = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSetTime = new System.Windows.Forms.Button();
            this.cboZone = new System.Windows.Forms.ComboBox();
            this.lblZone = new System.Windows.Forms.Label();
            this.cboMaster = new System.Windows.Forms.ComboBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.rdo24Hour = new System.Windows.Forms.RadioButton();
            this.rdo12Hour = new System.Windows.Forms.RadioButton();
            this.lblTimeFormat = new System.Windows.Forms.Label();
            this.chkEnableReporting = new System.Windows.Forms.CheckBox();
            this.btnRaiseHeatPoint = new System.Windows.Forms.Button();
            this.btnLowerHeatPoint = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.cboHeatPoints = new System.Windows.Forms.ComboBox();
            this.btnRaiseCoolPoint = new System.Windows.Forms.Button();
            this.btnLowerCoolPoint = new System.Windows.Forms.Button();
            this.pngFanStatus = new System.Windows.Forms.Panel();
            this.lblCurrentFanMode = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblThermoOp = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cboCoolPoints = new System.Windows.Forms.ComboBox();
            this.pnlModeControl = new System.Windows.Forms.Panel();
            this.btnSetThermoAuto = new System.Windows.Forms.Button();
            this.btnSetThermoOff = new System.Windows.Forms.Button();
            this.btnSetThermoCool = new System.Windows.Forms.Button();
            this.btnSetThermoHeat = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlThermoInfo = new System.Windows.Forms.Panel();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.pnlRemoteTemperature = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlCoolSetPointStatus = new System.Windows.Forms.Panel();
            this.lblCurrentCoolPoint = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlHumidity = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pnlFanControl = new System.Windows.Forms.Panel();
            this.btnSetFanAuto = new System.Windows.Forms.Button();
            this.btnSetFanOn = new System.Windows.Forms.Button();
            this.panel6.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlHeatSetPointStatus.SuspendLayout();
            this.pnlModeStatus.SuspendLayout();
            this.panel4.SuspendLayout();
            this.gbxSettings.SuspendLayout();
            this.panel9.SuspendLayout();
            this.pngFanStatus.SuspendLayout();
            this.pnlModeControl.SuspendLayout();
            this.pnlThermoInfo.SuspendLayout();
            this.pnlRemoteTemperature.SuspendLayout();
            this.pnlCoolSetPointStatus.SuspendLayout();
            this.pnlHumidity.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlFanControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.rdoLocalProgDisabled);
            this.panel6.Controls.Add(this.rdoLocalProgEnabled);
            this.panel6.Location = new System.Drawing.Point(164, 215);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(200, 26);
            this.panel6.TabIndex = 14;
            // 
            // rdoLocalProgDisabled
            // 
            this.rdoLocalProgDisabled.AutoSize = true;
            this.rdoLocalProgDisabled.Location = new System.Drawing.Point(95, 5);
            this.rdoLocalProgDisabled.Name = "rdoLocalProgDisabled";
            this.rdoLocalProgDisabled.Size = new System.Drawing.Size(66, 17);
            this.rdoLocalProgDisabled.TabIndex = 1;
            this.rdoLocalProgDisabled.TabStop = true;
            this.rdoLocalProgDisabled.Text = "Disabled";
            this.rdoLocalProgDisabled.UseVisualStyleBackColor = true;
            this.rdoLocalProgDisabled.Click += new System.EventHandler(this.SetProgrammingLock);
            // 
            // rdoLocalProgEnabled
            // 
            this.rdoLocalProgEnabled.AutoSize = true;
            this.rdoLocalProgEnabled.Location = new System.Drawing.Point(6, 5);
            this.rdoLocalProgEnabled.Name = "rdoLocalProgEnabled";
            this.rdoLocalProgEnabled.Size = new System.Drawing.Size(64, 17);
            this.rdoLocalProgEnabled.TabIndex = 0;
            this.rdoLocalProgEnabled.TabStop = true;
            this.rdoLocalProgEnabled.Text = "Enabled";
            this.rdoLocalProgEnabled.UseVisualStyleBackColor = true;
            this.rdoLocalProgEnabled.Click += new System.EventHandler(this.SetProgrammingLock);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(27, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(132, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "Temperature";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.cboHumidSetPointLow);
            this.panel2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(139, 286);
            this.panel2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(438, 40);
            this.panel2.TabIndex = 28;
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.button2.Location = new System.Drawing.Point(55, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(28, 23);
            this.button2.TabIndex = 1;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.RaiseHumidSetPointLow);
            // 
            // button3
            // 
            this.button3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.button3.Location = new System.Drawing.Point(90, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(28, 23);
            this.button3.TabIndex = 2;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.LowerHumidSetPointLow);
            // 
            // cboHumidSetPointLow
            // 
            this.cboHumidSetPointLow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHumidSetPointLow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHumidSetPointLow.FormattingEnabled = true;
            this.cboHumidSetPointLow.Location = new System.Drawing.Point(8, 8);
            this.cboHumidSetPointLow.Name = "cboHumidSetPointLow";
            this.cboHumidSetPointLow.Size = new System.Drawing.Size(39, 24);
            this.cboHumidSetPointLow.TabIndex = 0;
            this.cboHumidSetPointLow.SelectedIndexChanged += new System.EventHandler(this.cboHumidSetPointLow_SelectedIndexChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rdoLocalControlDisabled);
            this.panel5.Controls.Add(this.rdoLocalControlEnabled);
            this.panel5.Location = new System.Drawing.Point(164, 185);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 26);
            this.panel5.TabIndex = 12;
            // 
            // rdoLocalControlDisabled
            // 
            this.rdoLocalControlDisabled.AutoSize = true;
            this.rdoLocalControlDisabled.Location = new System.Drawing.Point(95, 5);
            this.rdoLocalControlDisabled.Name = "rdoLocalControlDisabled";
            this.rdoLocalControlDisabled.Size = new System.Drawing.Size(66, 17);
            this.rdoLocalControlDisabled.TabIndex = 1;
            this.rdoLocalControlDisabled.TabStop = true;
            this.rdoLocalControlDisabled.Text = "Disabled";
            this.rdoLocalControlDisabled.UseVisualStyleBackColor = true;
            this.rdoLocalControlDisabled.Click += new System.EventHandler(this.SetButtonLock);
            // 
            // rdoLocalControlEnabled
            // 
            this.rdoLocalControlEnabled.AutoSize = true;
            this.rdoLocalControlEnabled.Location = new System.Drawing.Point(6, 5);
            this.rdoLocalControlEnabled.Name = "rdoLocalControlEnabled";
            this.rdoLocalControlEnabled.Size = new System.Drawing.Size(64, 17);
            this.rdoLocalControlEnabled.TabIndex = 0;
            this.rdoLocalControlEnabled.TabStop = true;
            this.rdoLocalControlEnabled.Text = "Enabled";
            this.rdoLocalControlEnabled.UseVisualStyleBackColor = true;
            this.rdoLocalControlEnabled.Click += new System.EventHandler(this.SetButtonLock);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(337, 30);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(91, 23);
            this.button1.TabIndex = 4;
            this.button1.Tag = "10";
            this.button1.Text = "Time of Day";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(11, 220);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(151, 13);
            this.label13.TabIndex = 13;
            this.label13.Text = "Local GALLALIX Programming:";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.button4);
            this.panel3.Controls.Add(this.button5);
            this.panel3.Controls.Add(this.cboHumidSetPointHigh);
            this.panel3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel3.Location = new System.Drawing.Point(139, 328);
            this.panel3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(438, 40);
            this.panel3.TabIndex = 28;
            // 
            // button4
            // 
            this.button4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button4.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.button4.Location = new System.Drawing.Point(55, 8);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(28, 23);
            this.button4.TabIndex = 1;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.RaiseHumidSetPointHigh);
            // 
            // button5
            // 
            this.button5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button5.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.button5.Location = new System.Drawing.Point(90, 8);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(28, 23);
            this.button5.TabIndex = 2;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.LowerHumidSetPointHigh);
            // 
            // cboHumidSetPointHigh
            // 
            this.cboHumidSetPointHigh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHumidSetPointHigh.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHumidSetPointHigh.FormattingEnabled = true;
            this.cboHumidSetPointHigh.Location = new System.Drawing.Point(8, 8);
            this.cboHumidSetPointHigh.Name = "cboHumidSetPointHigh";
            this.cboHumidSetPointHigh.Size = new System.Drawing.Size(39, 24);
            this.cboHumidSetPointHigh.TabIndex = 0;
            this.cboHumidSetPointHigh.SelectedIndexChanged += new System.EventHandler(this.cboHumidSetPointHigh_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(90, 191);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 13);
            this.label12.TabIndex = 11;
            this.label12.Text = "Local Control:";
            // 
            // cboChangeDelay
            // 
            this.cboChangeDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChangeDelay.FormattingEnabled = true;
            this.cboChangeDelay.Items.AddRange(new object[] {
            "2 minutes",
            "3 minutes",
            "4 minutes",
            "5 minutes",
            "6 minutes",
            "7 minutes",
            "8 minutes",
            "9 minutes",
            "10 minutes",
            "11 minutes",
            "12 minutes",
            "13 minutes",
            "14 minutes",
            "15 minutes",
            "16 minutes",
            "17 minutes",
            "18 minutes",
            "19 minutes",
            "20 minutes"});
            this.cboChangeDelay.Location = new System.Drawing.Point(170, 128);
            this.cboChangeDelay.Name = "cboChangeDelay";
            this.cboChangeDelay.Size = new System.Drawing.Size(95, 21);
            this.cboChangeDelay.TabIndex = 8;
            this.cboChangeDelay.SelectedIndexChanged += new System.EventHandler(this.cboChangeDelay_SelectedIndexChanged);
            // 
            // lblModeChangeDelay
            // 
            this.lblModeChangeDelay.AutoSize = true;
            this.lblModeChangeDelay.Location = new System.Drawing.Point(5, 132);
            this.lblModeChangeDelay.Name = "lblModeChangeDelay";
            this.lblModeChangeDelay.Size = new System.Drawing.Size(157, 13);
            this.lblModeChangeDelay.TabIndex = 7;
            this.lblModeChangeDelay.Text = "Mode Change Activation Delay:";
            // 
            // pnlHeatSetPointStatus
            // 
            this.pnlHeatSetPointStatus.BackColor = System.Drawing.Color.White;
            this.pnlHeatSetPointStatus.Controls.Add(this.lblCurrentHeatPoint);
            this.pnlHeatSetPointStatus.Controls.Add(this.label9);
            this.pnlHeatSetPointStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeatSetPointStatus.Location = new System.Drawing.Point(0, 244);
            this.pnlHeatSetPointStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlHeatSetPointStatus.Name = "pnlHeatSetPointStatus";
            this.pnlHeatSetPointStatus.Size = new System.Drawing.Size(137, 40);
            this.pnlHeatSetPointStatus.TabIndex = 26;
            // 
            // lblCurrentHeatPoint
            // 
            this.lblCurrentHeatPoint.AutoSize = true;
            this.lblCurrentHeatPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentHeatPoint.Location = new System.Drawing.Point(95, 13);
            this.lblCurrentHeatPoint.Name = "lblCurrentHeatPoint";
            this.lblCurrentHeatPoint.Size = new System.Drawing.Size(19, 13);
            this.lblCurrentHeatPoint.TabIndex = 4;
            this.lblCurrentHeatPoint.Text = "65";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(79, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "Heat Set Point:";
            // 
            // lblCurrentThermoMode
            // 
            this.lblCurrentThermoMode.AutoSize = true;
            this.lblCurrentThermoMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentThermoMode.Location = new System.Drawing.Point(53, 35);
            this.lblCurrentThermoMode.Name = "lblCurrentThermoMode";
            this.lblCurrentThermoMode.Size = new System.Drawing.Size(29, 13);
            this.lblCurrentThermoMode.TabIndex = 2;
            this.lblCurrentThermoMode.Text = "Auto";
            // 
            // pnlModeStatus
            // 
            this.pnlModeStatus.BackColor = System.Drawing.Color.White;
            this.pnlModeStatus.Controls.Add(this.lblCurrentThermoMode);
            this.pnlModeStatus.Controls.Add(this.lblMode);
            this.pnlModeStatus.Controls.Add(this.label1);
            this.pnlModeStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlModeStatus.Location = new System.Drawing.Point(0, 96);
            this.pnlModeStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlModeStatus.Name = "pnlModeStatus";
            this.pnlModeStatus.Size = new System.Drawing.Size(137, 62);
            this.pnlModeStatus.TabIndex = 20;
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMode.Location = new System.Drawing.Point(9, 35);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(37, 13);
            this.lblMode.TabIndex = 1;
            this.lblMode.Text = "Mode:";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current status";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboBacklightSeconds
            // 
            this.cboBacklightSeconds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBacklightSeconds.FormattingEnabled = true;
            this.cboBacklightSeconds.Location = new System.Drawing.Point(170, 101);
            this.cboBacklightSeconds.Name = "cboBacklightSeconds";
            this.cboBacklightSeconds.Size = new System.Drawing.Size(95, 21);
            this.cboBacklightSeconds.TabIndex = 6;
            this.cboBacklightSeconds.SelectedIndexChanged += new System.EventHandler(this.cboBacklightSeconds_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(84, 105);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(78, 13);
            this.label11.TabIndex = 5;
            this.label11.Text = "LED Backlight:";
            // 
            // chkStatusLED
            // 
            this.chkStatusLED.AutoSize = true;
            this.chkStatusLED.Location = new System.Drawing.Point(170, 77);
            this.chkStatusLED.Name = "chkStatusLED";
            this.chkStatusLED.Size = new System.Drawing.Size(80, 17);
            this.chkStatusLED.TabIndex = 4;
            this.chkStatusLED.Text = "Status LED";
            this.chkStatusLED.UseVisualStyleBackColor = true;
            this.chkStatusLED.Click += new System.EventHandler(this.chkStatusLED_Click);
            // 
            // chkBeepOnPress
            // 
            this.chkBeepOnPress.AutoSize = true;
            this.chkBeepOnPress.Location = new System.Drawing.Point(10, 77);
            this.chkBeepOnPress.Name = "chkBeepOnPress";
            this.chkBeepOnPress.Size = new System.Drawing.Size(127, 17);
            this.chkBeepOnPress.TabIndex = 3;
            this.chkBeepOnPress.Text = "Beep on button press";
            this.chkBeepOnPress.UseVisualStyleBackColor = true;
            this.chkBeepOnPress.Click += new System.EventHandler(this.chkBeepOnPress_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdoCelsius);
            this.panel4.Controls.Add(this.rdoFahrenheit);
            this.panel4.Location = new System.Drawing.Point(164, 155);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 26);
            this.panel4.TabIndex = 10;
            // 
            // rdoCelsius
            // 
            this.rdoCelsius.AutoSize = true;
            this.rdoCelsius.Location = new System.Drawing.Point(96, 5);
            this.rdoCelsius.Name = "rdoCelsius";
            this.rdoCelsius.Size = new System.Drawing.Size(58, 17);
            this.rdoCelsius.TabIndex = 1;
            this.rdoCelsius.TabStop = true;
            this.rdoCelsius.Text = "Celsius";
            this.rdoCelsius.UseVisualStyleBackColor = true;
            this.rdoCelsius.Click += new System.EventHandler(this.SetTemperatureFormat);
            // 
            // rdoFahrenheit
            // 
            this.rdoFahrenheit.AutoSize = true;
            this.rdoFahrenheit.Location = new System.Drawing.Point(6, 5);
            this.rdoFahrenheit.Name = "rdoFahrenheit";
            this.rdoFahrenheit.Size = new System.Drawing.Size(75, 17);
            this.rdoFahrenheit.TabIndex = 0;
            this.rdoFahrenheit.TabStop = true;
            this.rdoFahrenheit.Text = "Fahrenheit";
            this.rdoFahrenheit.UseVisualStyleBackColor = true;
            this.rdoFahrenheit.Click += new System.EventHandler(this.SetTemperatureFormat);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(57, 162);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(105, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Temperature Format:";
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(243, 39);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(107, 18);
            this.label6.TabIndex = 3;
            this.label6.Text = "Humidity";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHumidity
            // 
            this.lblHumidity.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHumidity.Location = new System.Drawing.Point(355, 22);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(105, 45);
            this.lblHumidity.TabIndex = 4;
            this.lblHumidity.Text = "45%";
            this.lblHumidity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMaster
            // 
            this.lblMaster.AutoSize = true;
            this.lblMaster.Location = new System.Drawing.Point(168, 48);
            this.lblMaster.Name = "lblMaster";
            this.lblMaster.Size = new System.Drawing.Size(61, 13);
            this.lblMaster.TabIndex = 1;
            this.lblMaster.Text = "Set Master:";
            // 
            // gbxSettings
            // 
            this.gbxSettings.Controls.Add(this.chkEnableModeReporting);
            this.gbxSettings.Controls.Add(this.cboTempOffset);
            this.gbxSettings.Controls.Add(this.label15);
            this.gbxSettings.Controls.Add(this.cboHumidOffset);
            this.gbxSettings.Controls.Add(this.label14);
            this.gbxSettings.Controls.Add(this.btnSetTime);
            this.gbxSettings.Controls.Add(this.cboZone);
            this.gbxSettings.Controls.Add(this.lblZone);
            this.gbxSettings.Controls.Add(this.cboMaster);
            this.gbxSettings.Controls.Add(this.panel9);
            this.gbxSettings.Controls.Add(this.lblMaster);
            this.gbxSettings.Controls.Add(this.lblTimeFormat);
            this.gbxSettings.Controls.Add(this.chkEnableReporting);
            this.gbxSettings.Controls.Add(this.panel6);
            this.gbxSettings.Controls.Add(this.panel5);
            this.gbxSettings.Controls.Add(this.label13);
            this.gbxSettings.Controls.Add(this.label12);
            this.gbxSettings.Controls.Add(this.cboChangeDelay);
            this.gbxSettings.Controls.Add(this.lblModeChangeDelay);
            this.gbxSettings.Controls.Add(this.cboBacklightSeconds);
            this.gbxSettings.Controls.Add(this.label11);
            this.gbxSettings.Controls.Add(this.chkStatusLED);
            this.gbxSettings.Controls.Add(this.chkBeepOnPress);
            this.gbxSettings.Controls.Add(this.panel4);
            this.gbxSettings.Controls.Add(this.label10);
            this.gbxSettings.Location = new System.Drawing.Point(3, 377);
            this.gbxSettings.Name = "gbxSettings";
            this.gbxSettings.Size = new System.Drawing.Size(574, 276);
            this.gbxSettings.TabIndex = 1;
            this.gbxSettings.TabStop = false;
            this.gbxSettings.Text = "Local Settings";
            // 
            // chkEnableModeReporting
            // 
            this.chkEnableModeReporting.AutoSize = true;
            this.chkEnableModeReporting.Location = new System.Drawing.Point(201, 21);
            this.chkEnableModeReporting.Name = "chkEnableModeReporting";
            this.chkEnableModeReporting.Size = new System.Drawing.Size(192, 17);
            this.chkEnableModeReporting.TabIndex = 24;
            this.chkEnableModeReporting.Text = "Notify HouseLinc of mode changes";
            this.chkEnableModeReporting.UseVisualStyleBackColor = true;
            this.chkEnableModeReporting.Visible = false;
            this.chkEnableModeReporting.Click += new System.EventHandler(this.chkEnableModeReporting_Click);
            // 
            // cboTempOffset
            // 
            this.cboTempOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTempOffset.FormattingEnabled = true;
            this.cboTempOffset.Items.AddRange(new object[] {
            "5",
            "4",
            "3",
            "2",
            "1",
            "0",
            "-1",
            "-2",
            "-3",
            "-4",
            "-5"});
            this.cboTempOffset.Location = new System.Drawing.Point(427, 101);
            this.cboTempOffset.Name = "cboTempOffset";
            this.cboTempOffset.Size = new System.Drawing.Size(46, 21);
            this.cboTempOffset.TabIndex = 23;
            this.cboTempOffset.SelectedIndexChanged += new System.EventHandler(this.cboTempOffset_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(322, 105);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(101, 13);
            this.label15.TabIndex = 22;
            this.label15.Text = "Temperature Offset:";
            // 
            // cboHumidOffset
            // 
            this.cboHumidOffset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHumidOffset.FormattingEnabled = true;
            this.cboHumidOffset.Items.AddRange(new object[] {
            "10%",
            "9%",
            "8%",
            "7%",
            "6%",
            "5%",
            "4%",
            "3%",
            "2%",
            "1%",
            "0%",
            "-1%",
            "-2%",
            "-3%",
            "-4%",
            "-5%",
            "-6%",
            "-7%",
            "-8%",
            "-9%",
            "-10%"});
            this.cboHumidOffset.Location = new System.Drawing.Point(427, 128);
            this.cboHumidOffset.Name = "cboHumidOffset";
            this.cboHumidOffset.Size = new System.Drawing.Size(46, 21);
            this.cboHumidOffset.TabIndex = 21;
            this.cboHumidOffset.SelectedIndexChanged += new System.EventHandler(this.cboHumidOffset_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(322, 132);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(81, 13);
            this.label14.TabIndex = 20;
            this.label14.Text = "Humidity Offset:";
            // 
            // btnSetTime
            // 
            this.btnSetTime.Location = new System.Drawing.Point(427, 43);
            this.btnSetTime.Name = "btnSetTime";
            this.btnSetTime.Size = new System.Drawing.Size(108, 23);
            this.btnSetTime.TabIndex = 19;
            this.btnSetTime.Text = "Set Current Time";
            this.btnSetTime.UseVisualStyleBackColor = true;
            this.btnSetTime.Click += new System.EventHandler(this.btnSetTime_Click);
            // 
            // cboZone
            // 
            this.cboZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZone.FormattingEnabled = true;
            this.cboZone.Location = new System.Drawing.Point(94, 45);
            this.cboZone.Name = "cboZone";
            this.cboZone.Size = new System.Drawing.Size(54, 21);
            this.cboZone.TabIndex = 18;
            this.cboZone.SelectedIndexChanged += new System.EventHandler(this.cboZone_SelectedIndexChanged);
            // 
            // lblZone
            // 
            this.lblZone.AutoSize = true;
            this.lblZone.Location = new System.Drawing.Point(8, 48);
            this.lblZone.Name = "lblZone";
            this.lblZone.Size = new System.Drawing.Size(75, 13);
            this.lblZone.TabIndex = 17;
            this.lblZone.Text = "Zone Number:";
            // 
            // cboMaster
            // 
            this.cboMaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMaster.FormattingEnabled = true;
            this.cboMaster.Items.AddRange(new object[] {
            "Self",
            "1",
            "2"});
            this.cboMaster.Location = new System.Drawing.Point(235, 45);
            this.cboMaster.Name = "cboMaster";
            this.cboMaster.Size = new System.Drawing.Size(66, 21);
            this.cboMaster.TabIndex = 2;
            this.cboMaster.SelectedIndexChanged += new System.EventHandler(this.cboMaster_SelectedIndexChanged);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.rdo24Hour);
            this.panel9.Controls.Add(this.rdo12Hour);
            this.panel9.Location = new System.Drawing.Point(164, 245);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(200, 26);
            this.panel9.TabIndex = 16;
            // 
            // rdo24Hour
            // 
            this.rdo24Hour.AutoSize = true;
            this.rdo24Hour.Location = new System.Drawing.Point(95, 5);
            this.rdo24Hour.Name = "rdo24Hour";
            this.rdo24Hour.Size = new System.Drawing.Size(63, 17);
            this.rdo24Hour.TabIndex = 1;
            this.rdo24Hour.TabStop = true;
            this.rdo24Hour.Text = "24-Hour";
            this.rdo24Hour.UseVisualStyleBackColor = true;
            this.rdo24Hour.Click += new System.EventHandler(this.SetTimeFormat);
            // 
            // rdo12Hour
            // 
            this.rdo12Hour.AutoSize = true;
            this.rdo12Hour.Location = new System.Drawing.Point(6, 5);
            this.rdo12Hour.Name = "rdo12Hour";
            this.rdo12Hour.Size = new System.Drawing.Size(63, 17);
            this.rdo12Hour.TabIndex = 0;
            this.rdo12Hour.TabStop = true;
            this.rdo12Hour.Text = "12-Hour";
            this.rdo12Hour.UseVisualStyleBackColor = true;
            this.rdo12Hour.Click += new System.EventHandler(this.SetTimeFormat);
            // 
            // lblTimeFormat
            // 
            this.lblTimeFormat.AutoSize = true;
            this.lblTimeFormat.Location = new System.Drawing.Point(92, 250);
            this.lblTimeFormat.Name = "lblTimeFormat";
            this.lblTimeFormat.Size = new System.Drawing.Size(68, 13);
            this.lblTimeFormat.TabIndex = 15;
            this.lblTimeFormat.Text = "Time Format:";
            // 
            // chkEnableReporting
            // 
            this.chkEnableReporting.AutoSize = true;
            this.chkEnableReporting.Location = new System.Drawing.Point(10, 21);
            this.chkEnableReporting.Name = "chkEnableReporting";
            this.chkEnableReporting.Size = new System.Drawing.Size(176, 17);
            this.chkEnableReporting.TabIndex = 0;
            this.chkEnableReporting.Text = "Notify HouseLinc of all changes";
            this.chkEnableReporting.UseVisualStyleBackColor = true;
            this.chkEnableReporting.Click += new System.EventHandler(this.chkEnableReporting_Click);
            // 
            // btnRaiseHeatPoint
            // 
            this.btnRaiseHeatPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRaiseHeatPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.btnRaiseHeatPoint.Location = new System.Drawing.Point(55, 8);
            this.btnRaiseHeatPoint.Name = "btnRaiseHeatPoint";
            this.btnRaiseHeatPoint.Size = new System.Drawing.Size(28, 23);
            this.btnRaiseHeatPoint.TabIndex = 1;
            this.btnRaiseHeatPoint.UseVisualStyleBackColor = true;
            this.btnRaiseHeatPoint.Click += new System.EventHandler(this.RaiseHeatSetPoint);
            // 
            // btnLowerHeatPoint
            // 
            this.btnLowerHeatPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLowerHeatPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.btnLowerHeatPoint.Location = new System.Drawing.Point(90, 8);
            this.btnLowerHeatPoint.Name = "btnLowerHeatPoint";
            this.btnLowerHeatPoint.Size = new System.Drawing.Size(28, 23);
            this.btnLowerHeatPoint.TabIndex = 2;
            this.btnLowerHeatPoint.UseVisualStyleBackColor = true;
            this.btnLowerHeatPoint.Click += new System.EventHandler(this.LowerHeatSetPoint);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(473, 62);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(91, 23);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            // 
            // cboHeatPoints
            // 
            this.cboHeatPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHeatPoints.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHeatPoints.FormattingEnabled = true;
            this.cboHeatPoints.Location = new System.Drawing.Point(8, 8);
            this.cboHeatPoints.Name = "cboHeatPoints";
            this.cboHeatPoints.Size = new System.Drawing.Size(39, 24);
            this.cboHeatPoints.TabIndex = 0;
            this.cboHeatPoints.SelectedIndexChanged += new System.EventHandler(this.cboHeatPoints_SelectedIndexChanged);
            // 
            // btnRaiseCoolPoint
            // 
            this.btnRaiseCoolPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRaiseCoolPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.btnRaiseCoolPoint.Location = new System.Drawing.Point(55, 8);
            this.btnRaiseCoolPoint.Name = "btnRaiseCoolPoint";
            this.btnRaiseCoolPoint.Size = new System.Drawing.Size(28, 23);
            this.btnRaiseCoolPoint.TabIndex = 1;
            this.btnRaiseCoolPoint.UseVisualStyleBackColor = true;
            this.btnRaiseCoolPoint.Click += new System.EventHandler(this.RaiseCoolSetPoint);
            // 
            // btnLowerCoolPoint
            // 
            this.btnLowerCoolPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLowerCoolPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.btnLowerCoolPoint.Location = new System.Drawing.Point(90, 8);
            this.btnLowerCoolPoint.Name = "btnLowerCoolPoint";
            this.btnLowerCoolPoint.Size = new System.Drawing.Size(28, 23);
            this.btnLowerCoolPoint.TabIndex = 2;
            this.btnLowerCoolPoint.UseVisualStyleBackColor = true;
            this.btnLowerCoolPoint.Click += new System.EventHandler(this.LowerCoolSetPoint);
            // 
            // pngFanStatus
            // 
            this.pngFanStatus.BackColor = System.Drawing.Color.White;
            this.pngFanStatus.Controls.Add(this.lblCurrentFanMode);
            this.pngFanStatus.Controls.Add(this.label5);
            this.pngFanStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pngFanStatus.Location = new System.Drawing.Point(0, 160);
            this.pngFanStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pngFanStatus.Name = "pngFanStatus";
            this.pngFanStatus.Size = new System.Drawing.Size(137, 40);
            this.pngFanStatus.TabIndex = 22;
            // 
            // lblCurrentFanMode
            // 
            this.lblCurrentFanMode.AutoSize = true;
            this.lblCurrentFanMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentFanMode.Location = new System.Drawing.Point(53, 15);
            this.lblCurrentFanMode.Name = "lblCurrentFanMode";
            this.lblCurrentFanMode.Size = new System.Drawing.Size(21, 13);
            this.lblCurrentFanMode.TabIndex = 4;
            this.lblCurrentFanMode.Text = "On";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Fan:";
            // 
            // lblThermoOp
            // 
            this.lblThermoOp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThermoOp.Location = new System.Drawing.Point(76, 67);
            this.lblThermoOp.Name = "lblThermoOp";
            this.lblThermoOp.Size = new System.Drawing.Size(368, 18);
            this.lblThermoOp.TabIndex = 6;
            this.lblThermoOp.Text = "Currently heating";
            this.lblThermoOp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(29, 3);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(515, 16);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Actual temperature as of";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboCoolPoints
            // 
            this.cboCoolPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCoolPoints.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCoolPoints.FormattingEnabled = true;
            this.cboCoolPoints.Location = new System.Drawing.Point(8, 8);
            this.cboCoolPoints.Name = "cboCoolPoints";
            this.cboCoolPoints.Size = new System.Drawing.Size(39, 24);
            this.cboCoolPoints.TabIndex = 0;
            this.cboCoolPoints.SelectedIndexChanged += new System.EventHandler(this.cboCoolPoints_SelectedIndexChanged);
            // 
            // pnlModeControl
            // 
            this.pnlModeControl.BackColor = System.Drawing.Color.White;
            this.pnlModeControl.Controls.Add(this.button1);
            this.pnlModeControl.Controls.Add(this.btnSetThermoAuto);
            this.pnlModeControl.Controls.Add(this.btnSetThermoOff);
            this.pnlModeControl.Controls.Add(this.btnSetThermoCool);
            this.pnlModeControl.Controls.Add(this.btnSetThermoHeat);
            this.pnlModeControl.Controls.Add(this.label2);
            this.pnlModeControl.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlModeControl.Location = new System.Drawing.Point(139, 96);
            this.pnlModeControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.pnlModeControl.Name = "pnlModeControl";
            this.pnlModeControl.Size = new System.Drawing.Size(438, 62);
            this.pnlModeControl.TabIndex = 21;
            // 
            // btnSetThermoAuto
            // 
            this.btnSetThermoAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoAuto.Location = new System.Drawing.Point(8, 30);
            this.btnSetThermoAuto.Name = "btnSetThermoAuto";
            this.btnSetThermoAuto.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoAuto.TabIndex = 0;
            this.btnSetThermoAuto.Tag = "6";
            this.btnSetThermoAuto.Text = "Auto";
            this.btnSetThermoAuto.UseVisualStyleBackColor = true;
            this.btnSetThermoAuto.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // btnSetThermoOff
            // 
            this.btnSetThermoOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoOff.Location = new System.Drawing.Point(90, 30);
            this.btnSetThermoOff.Name = "btnSetThermoOff";
            this.btnSetThermoOff.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoOff.TabIndex = 1;
            this.btnSetThermoOff.Tag = "9";
            this.btnSetThermoOff.Text = "Off";
            this.btnSetThermoOff.UseVisualStyleBackColor = true;
            this.btnSetThermoOff.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // btnSetThermoCool
            // 
            this.btnSetThermoCool.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoCool.Location = new System.Drawing.Point(172, 30);
            this.btnSetThermoCool.Name = "btnSetThermoCool";
            this.btnSetThermoCool.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoCool.TabIndex = 2;
            this.btnSetThermoCool.Tag = "5";
            this.btnSetThermoCool.Text = "Cooling";
            this.btnSetThermoCool.UseVisualStyleBackColor = true;
            this.btnSetThermoCool.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // btnSetThermoHeat
            // 
            this.btnSetThermoHeat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoHeat.Location = new System.Drawing.Point(254, 30);
            this.btnSetThermoHeat.Name = "btnSetThermoHeat";
            this.btnSetThermoHeat.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoHeat.TabIndex = 3;
            this.btnSetThermoHeat.Tag = "4";
            this.btnSetThermoHeat.Text = "Heating";
            this.btnSetThermoHeat.UseVisualStyleBackColor = true;
            this.btnSetThermoHeat.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(438, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Click to change";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlThermoInfo
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.pnlThermoInfo, 2);
            this.pnlThermoInfo.Controls.Add(this.label6);
            this.pnlThermoInfo.Controls.Add(this.label3);
            this.pnlThermoInfo.Controls.Add(this.lblHumidity);
            this.pnlThermoInfo.Controls.Add(this.btnRefresh);
            this.pnlThermoInfo.Controls.Add(this.lblThermoOp);
            this.pnlThermoInfo.Controls.Add(this.lblStatus);
            this.pnlThermoInfo.Controls.Add(this.lblTemperature);
            this.pnlThermoInfo.Location = new System.Drawing.Point(3, 3);
            this.pnlThermoInfo.Name = "pnlThermoInfo";
            this.pnlThermoInfo.Size = new System.Drawing.Size(578, 90);
            this.pnlThermoInfo.TabIndex = 0;
            // 
            // lblTemperature
            // 
            this.lblTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperature.Location = new System.Drawing.Point(141, 22);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(76, 45);
            this.lblTemperature.TabIndex = 2;
            this.lblTemperature.Text = "77";
            this.lblTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlRemoteTemperature
            // 
            this.pnlRemoteTemperature.BackColor = System.Drawing.Color.White;
            this.pnlRemoteTemperature.Controls.Add(this.label8);
            this.pnlRemoteTemperature.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRemoteTemperature.Location = new System.Drawing.Point(0, 328);
            this.pnlRemoteTemperature.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlRemoteTemperature.Name = "pnlRemoteTemperature";
            this.pnlRemoteTemperature.Size = new System.Drawing.Size(137, 40);
            this.pnlRemoteTemperature.TabIndex = 27;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(10, 13);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(121, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "High Humidity Set Point:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(119, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Low Humidity Set Point:";
            // 
            // pnlCoolSetPointStatus
            // 
            this.pnlCoolSetPointStatus.BackColor = System.Drawing.Color.White;
            this.pnlCoolSetPointStatus.Controls.Add(this.lblCurrentCoolPoint);
            this.pnlCoolSetPointStatus.Controls.Add(this.label7);
            this.pnlCoolSetPointStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlCoolSetPointStatus.Location = new System.Drawing.Point(0, 202);
            this.pnlCoolSetPointStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlCoolSetPointStatus.Name = "pnlCoolSetPointStatus";
            this.pnlCoolSetPointStatus.Size = new System.Drawing.Size(137, 40);
            this.pnlCoolSetPointStatus.TabIndex = 23;
            // 
            // lblCurrentCoolPoint
            // 
            this.lblCurrentCoolPoint.AutoSize = true;
            this.lblCurrentCoolPoint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentCoolPoint.Location = new System.Drawing.Point(94, 13);
            this.lblCurrentCoolPoint.Name = "lblCurrentCoolPoint";
            this.lblCurrentCoolPoint.Size = new System.Drawing.Size(19, 13);
            this.lblCurrentCoolPoint.TabIndex = 4;
            this.lblCurrentCoolPoint.Text = "78";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Cool Set Point:";
            // 
            // pnlHumidity
            // 
            this.pnlHumidity.BackColor = System.Drawing.Color.White;
            this.pnlHumidity.Controls.Add(this.label4);
            this.pnlHumidity.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHumidity.Location = new System.Drawing.Point(0, 286);
            this.pnlHumidity.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlHumidity.Name = "pnlHumidity";
            this.pnlHumidity.Size = new System.Drawing.Size(137, 40);
            this.pnlHumidity.TabIndex = 27;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.pnlRemoteTemperature, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.pnlHumidity, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.pnlThermoInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.pnlModeStatus, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlHeatSetPointStatus, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlModeControl, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pngFanStatus, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlCoolSetPointStatus, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlFanControl, 1, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(582, 374);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.White;
            this.panel8.Controls.Add(this.btnRaiseHeatPoint);
            this.panel8.Controls.Add(this.btnLowerHeatPoint);
            this.panel8.Controls.Add(this.cboHeatPoints);
            this.panel8.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel8.Location = new System.Drawing.Point(139, 244);
            this.panel8.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(438, 40);
            this.panel8.TabIndex = 27;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.White;
            this.panel7.Controls.Add(this.btnRaiseCoolPoint);
            this.panel7.Controls.Add(this.btnLowerCoolPoint);
            this.panel7.Controls.Add(this.cboCoolPoints);
            this.panel7.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel7.Location = new System.Drawing.Point(139, 202);
            this.panel7.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(438, 40);
            this.panel7.TabIndex = 25;
            // 
            // pnlFanControl
            // 
            this.pnlFanControl.BackColor = System.Drawing.Color.White;
            this.pnlFanControl.Controls.Add(this.btnSetFanAuto);
            this.pnlFanControl.Controls.Add(this.btnSetFanOn);
            this.pnlFanControl.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlFanControl.Location = new System.Drawing.Point(139, 160);
            this.pnlFanControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.pnlFanControl.Name = "pnlFanControl";
            this.pnlFanControl.Size = new System.Drawing.Size(438, 40);
            this.pnlFanControl.TabIndex = 24;
            // 
            // btnSetFanAuto
            // 
            this.btnSetFanAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFanAuto.Location = new System.Drawing.Point(8, 10);
            this.btnSetFanAuto.Name = "btnSetFanAuto";
            this.btnSetFanAuto.Size = new System.Drawing.Size(75, 23);
            this.btnSetFanAuto.TabIndex = 0;
            this.btnSetFanAuto.Tag = "8";
            this.btnSetFanAuto.Text = "Auto";
            this.btnSetFanAuto.UseVisualStyleBackColor = true;
            this.btnSetFanAuto.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // btnSetFanOn
            // 
            this.btnSetFanOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFanOn.Location = new System.Drawing.Point(90, 10);
            this.btnSetFanOn.Name = "btnSetFanOn";
            this.btnSetFanOn.Size = new System.Drawing.Size(75, 23);
            this.btnSetFanOn.TabIndex = 1;
            this.btnSetFanOn.Tag = "7";
            this.btnSetFanOn.Text = "Always";
            this.btnSetFanOn.UseVisualStyleBackColor = true;
            this.btnSetFanOn.Click += new System.EventHandler(this.SetThermoMode);
            // 
            // TempLincControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxSettings);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TempLincControl";
            this.Size = new System.Drawing.Size(584, 659);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.pnlHeatSetPointStatus.ResumeLayout(false);
            this.pnlHeatSetPointStatus.PerformLayout();
            this.pnlModeStatus.ResumeLayout(false);
            this.pnlModeStatus.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.gbxSettings.ResumeLayout(false);
            this.gbxSettings.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.pngFanStatus.ResumeLayout(false);
            this.pngFanStatus.PerformLayout();
            this.pnlModeControl.ResumeLayout(false);
            this.pnlThermoInfo.ResumeLayout(false);
            this.pnlRemoteTemperature.ResumeLayout(false);
            this.pnlRemoteTemperature.PerformLayout();
            this.pnlCoolSetPointStatus.ResumeLayout(false);
            this.pnlCoolSetPointStatus.PerformLayout();
            this.pnlHumidity.ResumeLayout(false);
            this.pnlHumidity.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.pnlFanControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
