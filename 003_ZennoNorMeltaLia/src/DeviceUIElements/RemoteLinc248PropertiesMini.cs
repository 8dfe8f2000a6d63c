using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{

	/// <summary>
	/// This class is used to display/edit the properties of device RemoteLinc2.
	/// </summary>
	public class RemoteLinc248PropertiesMini : InsteonDevicePropertiesBase 
	{
		private IGallalixChannel _selectedChannel = null; // a channel variable to reference the currently selected channel 
		private IGallalixChannel[] _allChannels = null; // stores all the device's channels
		private IStickaRemote _rl2Device;

		#region Constructors

		/// <summary>
		/// Main constructor for RemoteLinc2DevicePropertiesUI
		/// </summary>
		public RemoteLinc248PropertiesMini()
		{
			// create all the components
			InitializeComponent();

			// For now, we won't enable trigger mode HLO 5.8.23.7
			chkTriggerMode.Enabled = false;
		}

		#endregion

		/// <summary>
		/// The current device is about to be changed. Allow a chance to unhook from device events.
		/// </summary>
		protected override void OnDeviceChanging()
		{
			// Unhook the current device from our "DevicePropertyChanged" event
			if (Device != null)
				Device.DevicePropertyChanged -= new EventHandler(device_DevicePropertyChanged);
			
			// Cleared so that clicks arriving while the device is switched find no remote and
			// write nothing; OnDeviceChanged sets it again.
			_rl2Device = null;
			base.OnDeviceChanging();
		}

		/// <summary>
		/// The current device has been changed.
		/// </summary>
		protected override void OnDeviceChanged()
		{
			// The base call comes first because the checks below read InsteonDevice and Device.
			base.OnDeviceChanged();
			if( InsteonDevice != null )
			{
				// Hook onto the device's "DevicePropertyChanged" event
				Device.DevicePropertyChanged += device_DevicePropertyChanged;
				_allChannels = InsteonDevice.GetChannels();
				// This is null when the device is not an IStickaRemote; the panel then shows only
				// button names and writes no settings.
				_rl2Device = Device as IStickaRemote;
				rl2Buttons48.SetDevice(_rl2Device);
			}

			// UpdateUI runs first so the mode radios and captions are in place.
			// UpdateCurrentChannel then puts the selected channel's name into the text box.
			UpdateUI(true);
			UpdateCurrentChannel();
		}

		#region UI Management

		private void UpdateUI(bool setButtonMode)
		{
			// Update UI settings (if any of these member variable have been initialized)
			if( _allChannels != null )
			{
				// Channel i labels button i, so the channel order must match the button order.
				for( int i=0; i<_allChannels.Length; i++ )
				{
					rl2Buttons48.SetButtonText(i, _allChannels[i].DisplayName);
				}
			}

			// Ui for the RemoteLinc2
			if (_rl2Device != null)
			{
				// Renaming passes false, so a keystroke does not reset the mode and behaviour
				// radios. Checked is set directly here; the handlers listen to Click, so this
				// writes nothing back to the device.
				if (setButtonMode)
				{
					// Behaviour applies only in 8-scene mode, so in 4-scene mode both behaviour
					// radios are cleared and their panel is disabled.
					if (_rl2Device.CurrentButtonMode == ButtonMode.Four)
					{
						rdo4Button.Checked = true;
						panel2.Enabled = false;
						rdoToggleMode.Checked = false;
						rdoOnOnly.Checked = false;
					}
					else
					{
						rdo8Button.Checked = true;
						panel2.Enabled = true;
						// Any behaviour other than ToggleMode is shown as Always-On.
						if (_rl2Device.ButtonBehavior == ButtonBehavior.ToggleMode)
						{
							rdoToggleMode.Checked = true;
						}
						else
						{
							rdoOnOnly.Checked = true;
						}
					}

					// Update the UI of the RL2 buttons
					rl2Buttons48.SetButtonMode(_rl2Device.CurrentButtonMode);
				}
				chkEnableLED.Checked = _rl2Device.LEDEnabled;
				chkBeepOnPress.Checked = _rl2Device.BeepOnPress;
				chkProgrammingLock.Checked = _rl2Device.ProgrammingLocked;
				// DateTime.MinValue means the remote has not been read yet.
				if (_rl2Device.LastPropertiesUpdate != DateTime.MinValue)
				{
					// "hh" with "tt" gives a 12-hour clock, so 15:05:09 shows as "03:05:09 PM".
					lblLastUpate.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _rl2Device.LastPropertiesUpdate);
				}
				else
				{
					lblLastUpate.Text = "Last update: Unknown";
				}

				// Make sure that we list the latest name for the selected channel
				if (_selectedChannel != null)
				{
					txtButtonName.Text = _selectedChannel.DisplayName;
				}
				
				// Do not enable any settings change button when the device is not in sync
				OnSettingsChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Figure out the latest selected channel from the G4 buttons
		/// </summary>
		private void UpdateCurrentChannel()
		{
			// A null result keeps the previous selection and text.
			IGallalixChannel selectedChn = rl2Buttons48.GetSelectedChannel();

			if (selectedChn != null)
			{
				// Assign the channel before setting the text. Setting Text raises TextChanged,
				// which saves the name into _selectedChannel; otherwise the new name would land on
				// the previously selected channel.
				_selectedChannel = selectedChn;

				// Set the button options
				txtButtonName.Text = _selectedChannel.DisplayName;
			}
		}

		#endregion

		#region Event Handling

		/// <summary>
		/// This function is called when the user selects the ButtonModes
		/// </summary>
		private void ButtonMode_Click(object sender, EventArgs e)
		{
			// Both mode radios share this handler, which reads rdo4Button rather than the sender.
			if (rdo4Button.Checked) // 4 button mode
			{
				rdoToggleMode.Checked = false;
				rdoOnOnly.Checked = false;
				panel2.Enabled = false;

				if (_rl2Device != null)
				{
					_rl2Device.ChangeButtonMode(ButtonMode.Four, false);
					// The channels are read again so later name updates index the channels of the
					// new mode.
					_allChannels = ((IGallalixDevice)_rl2Device).GetChannels();
				}
				// Update the UI of the RL2 buttons
				rl2Buttons48.SetButtonMode(ButtonMode.Four);
			}
			else // 8 button mode
			{
				panel2.Enabled = true;

				if (_rl2Device != null)
				{
					_rl2Device.ChangeButtonMode(ButtonMode.Eight, false);
					_allChannels = ((IGallalixDevice)_rl2Device).GetChannels();
					// Restores the behaviour radio that was cleared when 4-scene mode was chosen.
					if (_rl2Device.ButtonBehavior == ButtonBehavior.ToggleMode)
					{
						rdoToggleMode.Checked = true;
					}
					else
					{
						rdoOnOnly.Checked = true;
					}

					// Update the UI of the RL2 buttons
					rl2Buttons48.SetButtonMode(ButtonMode.Eight);
				}
			}
			
			// Do not enable any settings change button when the device is not in sync
			OnSettingsChanged(this, EventArgs.Empty);

			// Update the properties form
			if (InsteonDevice != null)
				InsteonDevice.RaiseEvent(DeviceEvent.PropertiesChanged);
		}

		/// <summary>
		/// This function is called when the user selects the ButtonModes
		/// </summary>
		private void ButtonBehavior_Click(object sender, EventArgs e)
		{
			// Any choice other than toggle is stored as ScaleMode, which the form labels
			// "Always-On Mode".
			if (rdoToggleMode.Checked)
			{
				if (_rl2Device != null)
					_rl2Device.ChangeButtonBehavior(ButtonBehavior.ToggleMode, false);
			}
			else
			{
				if (_rl2Device != null)
					_rl2Device.ChangeButtonBehavior(ButtonBehavior.ScaleMode, false);
			}

			// Do not enable any settings change button when the device is not in sync
			OnSettingsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// This function is called when the user enables/disables the LED from being lit
		/// </summary>
		private void chkEnableLED_Click(object sender, EventArgs e)
		{
			// CheckBox toggles Checked before it raises Click, so the new state is sent.
			if (_rl2Device != null)
				_rl2Device.SetLEDState(chkEnableLED.Checked, false);

			// Do not enable any settings change button when the device is not in sync
			OnSettingsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// This function is called when the user enables/disables the Keypad Beep when a button is pressed
		/// </summary>
		private void chkBeepOnPress_Click(object sender, EventArgs e)
		{
			if (_rl2Device != null )
				_rl2Device.SetBeepOnPress(chkBeepOnPress.Checked, false);

			// Do not enable any settings change button when the device is not in sync
			OnSettingsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// This function is called when the user enables/disables the keypad programming lock
		/// </summary>
		private void chkProgrammingLock_Click(object sender, EventArgs e)
		{
			if (_rl2Device != null)
				_rl2Device.SetProgrammingLock(chkProgrammingLock.Checked, false);

			// Do not enable any settings change button when the device is not in sync
			OnSettingsChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// This function is called when the user clicked the 'Write To Device' button for battery-operated device
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// Devices that are not battery powered are left unchanged.
			IGallalixBatteryPoweredDevice batteryDevice = InsteonDevice as IGallalixBatteryPoweredDevice;
			if( batteryDevice != null )
			{
				string msg = "HouseLinc will synchronize this battery-operated device the next time it is activated.";
				// Cancel also clears the flag, so it unmarks a device that was already marked.
				if (System.Windows.Forms.MessageBox.Show(this, msg, "Battery-Operated Device",
								 MessageBoxButtons.OKCancel, MessageBoxIcon.Information,
								 MessageBoxDefaultButton.Button1) == DialogResult.OK )
					batteryDevice.SyncOnNextActivation = true;
				else
					batteryDevice.SyncOnNextActivation = false;
			}
		}

		/// <summary>
		/// This function is called when the user has changed the channel's button name
		/// </summary>
		private void txtButtonName_TextChanged(object sender, EventArgs e)
		{
			// Make sure we have captured at least 1 button to perform the logic
			if (_selectedChannel != null)
			{
				// Check if the current button name is different from what we have on file. If so, save the
				// info in global button array object
				if (_selectedChannel.Name != txtButtonName.Text) 
				{ 
					_selectedChannel.UserName = txtButtonName.Text;
				}
				else
				{
					// Typing the original Name back clears UserName rather than storing a copy of
					// Name.
					_selectedChannel.UserName = "";
				}

				// Update the UI
				UpdateUI(false);
			}
		}

		/// <summary>
		/// This function is called when the selection in G4_Buttons changed
		/// </summary>
		private void ButtonSelectionChanged(object sender, EventArgs e)
		{
			UpdateCurrentChannel();
		}

		/// <summary>
		/// This function is called when Write to Device gets enabled/disabled 
		/// </summary>
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			if (InsteonDevice != null)
			{
				if (InsteonDevice.IsPropertyDirty)
				{
					gbxProperties.Text = "Local Settings (changes pending)";
				}
				else
				{
					gbxProperties.Text = "Local Settings";
				}
			}
		}

		/// <summary>
		/// This function is called when the properties in the associated HLO Device object has changed
		/// </summary>
		private void device_DevicePropertyChanged(object sender, System.EventArgs e)
		{
			// If this event that is fired on the properties change is from another thread, then the current thread cannot update the ui elements on this thread.
			// We need to invoke the form on the same thread in this case.
			if (this.InvokeRequired)
			{
				// BeginInvoke posts this handler to the UI thread and returns at once; the UI is
				// refreshed there.
				this.BeginInvoke(new EventHandler(device_DevicePropertyChanged), new object[] { sender, e });
				return;
			}

			// true, so the mode radios follow a change made on the device side.
			UpdateUI(true);
		}

		#endregion

		#region Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbxProperties;
		private System.Windows.Forms.RadioButton rdo8Button;
		private System.Windows.Forms.RadioButton rdo4Button;
		private RemoteLinc248Buttons rl2Buttons48;
		private TextBox txtButtonName;
		private Button btnRefresh;
		private Label lblDivider;
		private Label label1;
		private CheckBox chkProgrammingLock;
		private CheckBox chkBeepOnPress;
		private CheckBox chkEnableLED;
		private Panel panel2;
		private RadioButton rdoOnOnly;
		private RadioButton rdoToggleMode;
		private Panel panel1;
		private CheckBox chkTriggerMode;
		private Label lblLastUpate;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbxProperties = new System.Windows.Forms.GroupBox();
			this.lblLastUpate = new System.Windows.Forms.Label();
			this.chkTriggerMode = new System.Windows.Forms.CheckBox();
			this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
			this.chkBeepOnPress = new System.Windows.Forms.CheckBox();
			this.chkEnableLED = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.rdoOnOnly = new System.Windows.Forms.RadioButton();
			this.rdoToggleMode = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdo4Button = new System.Windows.Forms.RadioButton();
			this.rdo8Button = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.lblDivider = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.rl2Buttons48 = new ZennoNor.MeltaLia.DeviceUIElements.RemoteLinc248Buttons();
			this.txtButtonName = new System.Windows.Forms.TextBox();
			this.gbxProperties.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxProperties
			// 
			this.gbxProperties.Controls.Add(this.lblLastUpate);
			this.gbxProperties.Controls.Add(this.chkTriggerMode);
			this.gbxProperties.Controls.Add(this.chkProgrammingLock);
			this.gbxProperties.Controls.Add(this.chkBeepOnPress);
			this.gbxProperties.Controls.Add(this.chkEnableLED);
			this.gbxProperties.Controls.Add(this.panel2);
			this.gbxProperties.Controls.Add(this.panel1);
			this.gbxProperties.Controls.Add(this.label1);
			this.gbxProperties.Controls.Add(this.lblDivider);
			this.gbxProperties.Controls.Add(this.btnRefresh);
			this.gbxProperties.Controls.Add(this.rl2Buttons48);
			this.gbxProperties.Controls.Add(this.txtButtonName);
			this.gbxProperties.Location = new System.Drawing.Point(3, 3);
			this.gbxProperties.Name = "gbxProperties";
			this.gbxProperties.Size = new System.Drawing.Size(450, 324);
			this.gbxProperties.TabIndex = 0;
			this.gbxProperties.TabStop = false;
			this.gbxProperties.Text = "Local Settings";
			// 
			// lblLastUpate
			// 
			this.lblLastUpate.Location = new System.Drawing.Point(246, 45);
			this.lblLastUpate.Name = "lblLastUpate";
			this.lblLastUpate.Size = new System.Drawing.Size(195, 18);
			this.lblLastUpate.TabIndex = 17;
			this.lblLastUpate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkTriggerMode
			// 
			this.chkTriggerMode.AutoSize = true;
			this.chkTriggerMode.Location = new System.Drawing.Point(206, 133);
			this.chkTriggerMode.Name = "chkTriggerMode";
			this.chkTriggerMode.Size = new System.Drawing.Size(89, 17);
			this.chkTriggerMode.TabIndex = 16;
			this.chkTriggerMode.Text = "Trigger Mode";
			this.chkTriggerMode.UseVisualStyleBackColor = true;
			this.chkTriggerMode.Visible = false;
			// 
			// chkProgrammingLock
			// 
			this.chkProgrammingLock.AutoSize = true;
			this.chkProgrammingLock.Location = new System.Drawing.Point(246, 93);
			this.chkProgrammingLock.Name = "chkProgrammingLock";
			this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
			this.chkProgrammingLock.TabIndex = 15;
			this.chkProgrammingLock.Text = "Programming Lock";
			this.chkProgrammingLock.UseVisualStyleBackColor = true;
			this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
			// 
			// chkBeepOnPress
			// 
			this.chkBeepOnPress.AutoSize = true;
			this.chkBeepOnPress.Location = new System.Drawing.Point(115, 93);
			this.chkBeepOnPress.Name = "chkBeepOnPress";
			this.chkBeepOnPress.Size = new System.Drawing.Size(114, 17);
			this.chkBeepOnPress.TabIndex = 14;
			this.chkBeepOnPress.Text = "Beep On Keypress";
			this.chkBeepOnPress.UseVisualStyleBackColor = true;
			this.chkBeepOnPress.Click += new System.EventHandler(this.chkBeepOnPress_Click);
			// 
			// chkEnableLED
			// 
			this.chkEnableLED.AutoSize = true;
			this.chkEnableLED.Location = new System.Drawing.Point(17, 93);
			this.chkEnableLED.Name = "chkEnableLED";
			this.chkEnableLED.Size = new System.Drawing.Size(83, 17);
			this.chkEnableLED.TabIndex = 13;
			this.chkEnableLED.Text = "Enable LED";
			this.chkEnableLED.UseVisualStyleBackColor = true;
			this.chkEnableLED.Click += new System.EventHandler(this.chkEnableLED_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.rdoOnOnly);
			this.panel2.Controls.Add(this.rdoToggleMode);
			this.panel2.Location = new System.Drawing.Point(15, 53);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(221, 26);
			this.panel2.TabIndex = 12;
			// 
			// rdoOnOnly
			// 
			this.rdoOnOnly.AutoSize = true;
			this.rdoOnOnly.Location = new System.Drawing.Point(100, 3);
			this.rdoOnOnly.Name = "rdoOnOnly";
			this.rdoOnOnly.Size = new System.Drawing.Size(105, 17);
			this.rdoOnOnly.TabIndex = 10;
			this.rdoOnOnly.TabStop = true;
			this.rdoOnOnly.Text = "Always-On Mode";
			this.rdoOnOnly.UseVisualStyleBackColor = true;
			this.rdoOnOnly.Click += new System.EventHandler(this.ButtonBehavior_Click);
			// 
			// rdoToggleMode
			// 
			this.rdoToggleMode.AutoSize = true;
			this.rdoToggleMode.Location = new System.Drawing.Point(3, 3);
			this.rdoToggleMode.Name = "rdoToggleMode";
			this.rdoToggleMode.Size = new System.Drawing.Size(88, 17);
			this.rdoToggleMode.TabIndex = 9;
			this.rdoToggleMode.TabStop = true;
			this.rdoToggleMode.Text = "Toggle Mode";
			this.rdoToggleMode.UseVisualStyleBackColor = true;
			this.rdoToggleMode.Click += new System.EventHandler(this.ButtonBehavior_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rdo4Button);
			this.panel1.Controls.Add(this.rdo8Button);
			this.panel1.Location = new System.Drawing.Point(15, 18);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(221, 24);
			this.panel1.TabIndex = 11;
			// 
			// rdo4Button
			// 
			this.rdo4Button.AutoSize = true;
			this.rdo4Button.Location = new System.Drawing.Point(3, 3);
			this.rdo4Button.Name = "rdo4Button";
			this.rdo4Button.Size = new System.Drawing.Size(65, 17);
			this.rdo4Button.TabIndex = 0;
			this.rdo4Button.TabStop = true;
			this.rdo4Button.Text = "4 Scene";
			this.rdo4Button.UseVisualStyleBackColor = true;
			this.rdo4Button.Click += new System.EventHandler(this.ButtonMode_Click);
			// 
			// rdo8Button
			// 
			this.rdo8Button.AutoSize = true;
			this.rdo8Button.Location = new System.Drawing.Point(100, 3);
			this.rdo8Button.Name = "rdo8Button";
			this.rdo8Button.Size = new System.Drawing.Size(65, 17);
			this.rdo8Button.TabIndex = 1;
			this.rdo8Button.TabStop = true;
			this.rdo8Button.Text = "8 Scene";
			this.rdo8Button.UseVisualStyleBackColor = true;
			this.rdo8Button.Click += new System.EventHandler(this.ButtonMode_Click);
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(17, 118);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(338, 2);
			this.label1.TabIndex = 8;
			// 
			// lblDivider
			// 
			this.lblDivider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblDivider.Location = new System.Drawing.Point(17, 48);
			this.lblDivider.Name = "lblDivider";
			this.lblDivider.Size = new System.Drawing.Size(199, 2);
			this.lblDivider.TabIndex = 7;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(341, 19);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(100, 23);
			this.btnRefresh.TabIndex = 6;
			this.btnRefresh.Text = "Write To Device";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// rl2Buttons48
			// 
			this.rl2Buttons48.BackColor = System.Drawing.Color.White;
			this.rl2Buttons48.Location = new System.Drawing.Point(17, 157);
			this.rl2Buttons48.Name = "rl2Buttons48";
			this.rl2Buttons48.Size = new System.Drawing.Size(167, 155);
			this.rl2Buttons48.TabIndex = 5;
			this.rl2Buttons48.SelectionChanged += new System.EventHandler(this.ButtonSelectionChanged);
			this.rl2Buttons48.SettingsChanged += new System.EventHandler(this.OnSettingsChanged);
			// 
			// txtButtonName
			// 
			this.txtButtonName.Location = new System.Drawing.Point(17, 131);
			this.txtButtonName.Name = "txtButtonName";
			this.txtButtonName.Size = new System.Drawing.Size(167, 20);
			this.txtButtonName.TabIndex = 4;
			this.txtButtonName.TextChanged += new System.EventHandler(this.txtButtonName_TextChanged);
			// 
			// RemoteLinc248PropertiesMini
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbxProperties);
			this.Name = "RemoteLinc248PropertiesMini";
			this.Size = new System.Drawing.Size(457, 331);
			this.gbxProperties.ResumeLayout(false);
			this.gbxProperties.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
