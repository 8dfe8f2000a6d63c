/*
 * Shows a DINRailBase module's local settings in WinForms controls and writes the user's edits
 * back to it. OnDeviceChanged and OnDevicePropertyChanged both call UpdateUI, which loads the
 * operating flags, switch mode, LED, dimmer and optional features into the controls. UpdateUI
 * clears _usersChange while it sets the controls, so the handlers that test that flag ignore those
 * programmatic changes. Each handler copies one control's value onto _module and then calls
 * InsteonDevice.SyncProperties at High priority.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// Summary description for DINRailProperties.
	/// </summary>
	public class DINRailProperties : InsteonDevicePropertiesBase
	{

		/// <summary>
		/// Holds Device cast to DINRailBase. It is null for any other device type, and then
		/// UpdateUI and every handler do nothing.
		/// </summary>
		private DINRailBase _module = null;	
		/// <summary>
		/// Starts false, so handlers ignore events raised before the first UpdateUI. UpdateUI sets
		/// it back to true only after all controls are filled.
		/// </summary>
		private bool _usersChange = false;	
		/// <summary>
		/// Copy of bit 4 of OperatingFlags. The brightness handler sets LEDEnabled back to true
		/// only when the LED goes from Off to a percentage.
		/// </summary>
		private bool _ledOff = false;	

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblOnLevel;
		private System.Windows.Forms.Label lblLedBrightness;
		private System.Windows.Forms.ComboBox cbxLedBrightness;
		private System.Windows.Forms.GroupBox gbxProperties;
		private ZennoNor.MeltaLia.UIElements.RampRateSelector cbxRampRate;
		private System.Windows.Forms.Label lblRampRate;
		private ZennoNor.MeltaLia.UIElements.OnLevelSelector cbxOnLevel;
		private System.Windows.Forms.CheckBox chkBlinkOnTx;
		private System.Windows.Forms.CheckBox chkProgrammingLock;
		private System.Windows.Forms.Label lblSwitchType;
		private System.Windows.Forms.ComboBox cbxSwitchType;
		private System.Windows.Forms.CheckBox chk3Way;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Panel pnlDimmer;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkBlinkOnError;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.CheckBox chkKeyBeep;
		private System.Windows.Forms.Label lbDebug;

		public DINRailProperties()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// The UI is refreshed before the base handler runs.
		/// </summary>
		protected override void OnDevicePropertyChanged(string propertyName)
		{
			this.UpdateUI();
			base.OnDevicePropertyChanged (propertyName);
		}

		protected override void OnDeviceChanged()
		{
			// The cast happens before the null check, so switching to a non-DINRailBase device
			// still clears _module.
			_module = Device as DINRailBase;
			if (this.Device != null)
			{
				this.UpdateUI();
			}
			base.OnDeviceChanged ();
		}

		private void UpdateUI()
		{
			if ((_module != null) && (InsteonDevice != null))
			{
				_usersChange = false;

				// BitArray puts the least significant bit at index 0. For OperatingFlags 0x13
				// (00010011), bits 0, 1 and 4 are set: lock checked, blink on traffic checked, LED
				// treated as off.
				BitArray flags = new BitArray( new byte[] { _module.OperatingFlags } );
				_ledOff = flags[4];

				chkBlinkOnTx.Checked = flags[1];
				chkProgrammingLock.Checked = flags[0];
				// Blink on traffic cannot be changed while the LED is off.
				chkBlinkOnTx.Enabled = !_ledOff;

				if ( _module.IsLatching == true )
				{

					//first set correct latching display
					cbxSwitchType.SelectedIndex = 0;
					chk3Way.Enabled = true;
					// then set the 3 way selection
					chk3Way.Checked = _module.Is3Way;

				}
				else
				{
					//dual or single momentary
					if ( _module.IsDualLine == true )
					{
						// These indexes follow the cbxSwitchType item order: 0 Latching, 1 Single
						// Momentary, 2 Dual Momentary.
						cbxSwitchType.SelectedIndex = 2;
					}
					else
					{
						cbxSwitchType.SelectedIndex = 1;
					}


					//disable the 3 way switch
					// set flags to false and reflect in GUI
					_module.Is3Way = false;
					chk3Way.Checked = false;
					chk3Way.Enabled = false;

				}

				//if device supports keybeep show it in this menu
				if ( _module.SupportsKeyBeep == true )
				{
					// The key beep checkbox is wired to CheckedChanged, so it relies on
					// _usersChange being false here.
					chkKeyBeep.Visible = true;
					chkKeyBeep.Checked = _module.KeyBeepEnabled;

				}
				else
				{
					chkKeyBeep.Visible = false;
					chkKeyBeep.Checked = false;
				}

				this.lblLedBrightness.Visible = InsteonDevice.IsLedDimmable;
				this.cbxLedBrightness.Visible = InsteonDevice.IsLedDimmable;
				if (_ledOff == true)
				{
					// While the LED is off, the list shows "Off" and ignores LEDDimPercent.
					cbxLedBrightness.Text = "Off";
				}
				else
				{
					// For example, LEDDimPercent 75 gives "75%", which matches one of the list
					// entries.
					string text = string.Format("{0}%", _module.LEDDimPercent);
					cbxLedBrightness.Text = text;
				}

				// Only dimmable controllers show the on level and ramp rate panel. Other
				// categories hide pnlDimmer as a whole.
				bool isDimmer = (InsteonDevice.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER);
				
				if (isDimmer == true)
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


				//gui to set the errorblink enable/disable
				if ( _module.SupportsErrorBlink == true )
				{
					chkBlinkOnError.Visible = true;
					chkBlinkOnError.Checked = _module.BlinkOnError;
				}
				else
				{
					chkBlinkOnError.Visible = false;
					chkBlinkOnError.Checked = _module.BlinkOnError;
				}


				// IsPropertyDirty decides whether the group title says changes are pending.
				if (InsteonDevice.IsPropertyDirty == true)
				{
					this.gbxProperties.Text = "Local Settings (changes pending)";
				}
				else
				{
					this.gbxProperties.Text = "Local Settings";
				}
				gbxProperties.Invalidate();

				_usersChange = true;
			}

		}


		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			if (InsteonDevice != null)
			{
				InsteonDevice.SyncProperties (true, true, TaskPriority.High, false, false);
			}
		}

		/// <summary>
		/// This handler and the two blink handlers use Click, which a programmatic change to
		/// Checked does not raise, so they skip the _usersChange test.
		/// </summary>
		private void chkProgrammingLock_Click(object sender, System.EventArgs e)
		{
			if ((_module != null) && (InsteonDevice != null))
			{
				_module.ProgrammingLock = chkProgrammingLock.Checked;
				InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
			}
		}

		private void chkBlinkOnTx_Click(object sender, System.EventArgs e)
		{
			if ((_module != null) && (InsteonDevice != null))
			{
				_module.BlinkOnTx = chkBlinkOnTx.Checked;
				InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
			}
		}

		private void chkBlinkOnError_Click(object sender, System.EventArgs e)
		{
			if ((_module != null) && (InsteonDevice != null))
			{
				_module.BlinkOnError = chkBlinkOnError.Checked;
				InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
			}
		}


		private void cbxLedBrightness_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((_usersChange == true) && (_module != null))
			{
				// Only the "Off" entry lacks a percent sign, so any other entry takes the else
				// branch.
				if (cbxLedBrightness.Text.StartsWith("Off"))
				{
					//Switch to Off (but remember dim setting)
					chkBlinkOnTx.Enabled = false;
					_ledOff = true;
					_module.LEDEnabled = false;
				}
				else
				{
					//Switch to On (as per previous dim setting)
					chkBlinkOnTx.Enabled = true;
					// LEDEnabled is written only when the LED was off, not on every change of
					// percentage.
					if (_ledOff == true)
					{
						_ledOff = false;
						_module.LEDEnabled = true;
					}
					byte percent = 50;
					// For example, "75%" becomes "75" and parses to 75.
					byte.TryParse (cbxLedBrightness.Text.Replace ("%", string.Empty), out percent);
					_module.LEDDimPercent = percent;
				}
				

				if (InsteonDevice != null)
				{
					InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
				}
			}
		}


		private void cbxOnLevel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((_usersChange == true) && (_module != null))
			{
				_module.LocalOnLevel = cbxOnLevel.SelectedLevel;
				if (InsteonDevice != null)
				{
					InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
				}
			}
		}

		private void cbxRampRate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((_usersChange == true) && (_module != null))
			{
				_module.RampRate = cbxRampRate.SelectedRate;
				if (InsteonDevice != null)
				{
					InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
				}
			}
		}

		// switch type selection changed
		private void cbxSwitchType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((_usersChange == true) && (_module != null))
			{
				// Each mode flag is set to true on _module. The mode flags are not cleared here.
				switch ( cbxSwitchType.SelectedIndex )
				{
					case 0:
						chk3Way.Enabled = true;
						chk3Way.Checked = _module.Is3Way;
						_module.isSingleLatchingMode = true;
						break;
					// The default branch handles index 1 and any other index, including -1 when
					// nothing is selected.
					default:
						chk3Way.Enabled = false;
						chk3Way.Checked = false;
						_module.Is3Way = false;
						_module.isSingleMomentaryMode = true;
						break;
					case 2:
						chk3Way.Enabled = false;
						chk3Way.Checked = false;
						_module.Is3Way = false;
						_module.isDualMomentaryMode = true;
						break;
				}

				if (InsteonDevice != null)
				{
					InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
				}
				
			}
		}

		// 3 way button selection changed
		private void chk3Way_Click(object sender, System.EventArgs e)
		{
			if ((_usersChange == true) && (_module != null))
			{

				if (InsteonDevice != null)
				{
					_module.Is3Way = chk3Way.Checked;
				}
					InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
				
			}


		}

		// keybeep selection changed
		private void chkKeyBeep_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler uses CheckedChanged, so the _usersChange test keeps UpdateUI's own
			// writes from being sent back to the device.
			if ((_usersChange == true) && (_module != null) && (InsteonDevice != null))
			{
				_module.KeyBeepEnabled = chkKeyBeep.Checked;
				InsteonDevice.SyncProperties (false, true, TaskPriority.High, false, false);
			}
		
		}

		/// <summary>
		/// Frees the designer container, then lets the base class dispose the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblOnLevel = new System.Windows.Forms.Label();
			this.lblLedBrightness = new System.Windows.Forms.Label();
			this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
			this.gbxProperties = new System.Windows.Forms.GroupBox();
			this.lbDebug = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.pnlDimmer = new System.Windows.Forms.Panel();
			this.lblRampRate = new System.Windows.Forms.Label();
			this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
			this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkBlinkOnError = new System.Windows.Forms.CheckBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.chkKeyBeep = new System.Windows.Forms.CheckBox();
			this.chk3Way = new System.Windows.Forms.CheckBox();
			this.lblSwitchType = new System.Windows.Forms.Label();
			this.cbxSwitchType = new System.Windows.Forms.ComboBox();
			this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
			this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
			this.gbxProperties.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.pnlDimmer.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblOnLevel
			// 
			this.lblOnLevel.AutoSize = true;
			this.lblOnLevel.Location = new System.Drawing.Point(1, 9);
			this.lblOnLevel.Name = "lblOnLevel";
			this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
			this.lblOnLevel.TabIndex = 7;
			this.lblOnLevel.Text = "On Level:";
			// 
			// lblLedBrightness
			// 
			this.lblLedBrightness.AutoSize = true;
			this.lblLedBrightness.Location = new System.Drawing.Point(8, 56);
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
			this.cbxLedBrightness.Location = new System.Drawing.Point(96, 52);
			this.cbxLedBrightness.Name = "cbxLedBrightness";
			this.cbxLedBrightness.Size = new System.Drawing.Size(58, 21);
			this.cbxLedBrightness.TabIndex = 5;
			this.cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(this.cbxLedBrightness_SelectedIndexChanged);
			// 
			// gbxProperties
			// 
			this.gbxProperties.Controls.Add(this.lbDebug);
			this.gbxProperties.Controls.Add(this.flowLayoutPanel1);
			this.gbxProperties.Controls.Add(this.chk3Way);
			this.gbxProperties.Controls.Add(this.lblSwitchType);
			this.gbxProperties.Controls.Add(this.cbxSwitchType);
			this.gbxProperties.Controls.Add(this.lblLedBrightness);
			this.gbxProperties.Controls.Add(this.cbxLedBrightness);
			this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
			this.gbxProperties.Controls.Add(this.chkProgrammingLock);
			this.gbxProperties.Location = new System.Drawing.Point(3, 3);
			this.gbxProperties.Name = "gbxProperties";
			this.gbxProperties.Size = new System.Drawing.Size(559, 173);
			this.gbxProperties.TabIndex = 3;
			this.gbxProperties.TabStop = false;
			this.gbxProperties.Text = "Local Settings";
			// 
			// lbDebug
			// 
			this.lbDebug.AutoSize = true;
			this.lbDebug.Location = new System.Drawing.Point(422, 21);
			this.lbDebug.Name = "lbDebug";
			this.lbDebug.Size = new System.Drawing.Size(0, 13);
			this.lbDebug.TabIndex = 16;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.pnlDimmer);
			this.flowLayoutPanel1.Controls.Add(this.panel1);
			this.flowLayoutPanel1.Controls.Add(this.panel2);
			this.flowLayoutPanel1.Controls.Add(this.panel3);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(5, 78);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(517, 89);
			this.flowLayoutPanel1.TabIndex = 15;
			// 
			// pnlDimmer
			// 
			this.pnlDimmer.Controls.Add(this.lblRampRate);
			this.pnlDimmer.Controls.Add(this.lblOnLevel);
			this.pnlDimmer.Controls.Add(this.cbxOnLevel);
			this.pnlDimmer.Controls.Add(this.cbxRampRate);
			this.pnlDimmer.Location = new System.Drawing.Point(3, 3);
			this.pnlDimmer.Name = "pnlDimmer";
			this.pnlDimmer.Size = new System.Drawing.Size(347, 31);
			this.pnlDimmer.TabIndex = 0;
			// 
			// lblRampRate
			// 
			this.lblRampRate.AutoSize = true;
			this.lblRampRate.Location = new System.Drawing.Point(170, 9);
			this.lblRampRate.Name = "lblRampRate";
			this.lblRampRate.Size = new System.Drawing.Size(64, 13);
			this.lblRampRate.TabIndex = 8;
			this.lblRampRate.Text = "Ramp Rate:";
			// 
			// cbxOnLevel
			// 
			this.cbxOnLevel.DisplayMember = "DisplayName";
			this.cbxOnLevel.FormattingEnabled = true;
			this.cbxOnLevel.Location = new System.Drawing.Point(88, 6);
			this.cbxOnLevel.Name = "cbxOnLevel";
			this.cbxOnLevel.SelectedLevel = null;
			this.cbxOnLevel.Size = new System.Drawing.Size(58, 21);
			this.cbxOnLevel.TabIndex = 9;
			this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
			// 
			// cbxRampRate
			// 
			this.cbxRampRate.DisplayMember = "FriendlyName";
			this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRampRate.FormattingEnabled = true;
			this.cbxRampRate.Location = new System.Drawing.Point(240, 6);
			this.cbxRampRate.Name = "cbxRampRate";
			this.cbxRampRate.SelectedRate = null;
			this.cbxRampRate.Size = new System.Drawing.Size(90, 21);
			this.cbxRampRate.TabIndex = 10;
			this.cbxRampRate.SelectedIndexChanged += new System.EventHandler(this.cbxRampRate_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.chkBlinkOnError);
			this.panel1.Location = new System.Drawing.Point(356, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(82, 30);
			this.panel1.TabIndex = 12;
			// 
			// chkBlinkOnError
			// 
			this.chkBlinkOnError.AutoSize = true;
			this.chkBlinkOnError.Checked = true;
			this.chkBlinkOnError.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBlinkOnError.Location = new System.Drawing.Point(3, 8);
			this.chkBlinkOnError.Name = "chkBlinkOnError";
			this.chkBlinkOnError.Size = new System.Drawing.Size(74, 17);
			this.chkBlinkOnError.TabIndex = 11;
			this.chkBlinkOnError.Text = "Error Blink";
			this.chkBlinkOnError.UseVisualStyleBackColor = true;
			this.chkBlinkOnError.Click += new System.EventHandler(this.chkBlinkOnError_Click);
			// 
			// panel2
			// 
			this.panel2.Location = new System.Drawing.Point(3, 40);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(347, 30);
			this.panel2.TabIndex = 1;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.chkKeyBeep);
			this.panel3.Location = new System.Drawing.Point(356, 40);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(141, 30);
			this.panel3.TabIndex = 12;
			// 
			// chkKeyBeep
			// 
			this.chkKeyBeep.AutoSize = true;
			this.chkKeyBeep.Location = new System.Drawing.Point(3, 8);
			this.chkKeyBeep.Name = "chkKeyBeep";
			this.chkKeyBeep.Size = new System.Drawing.Size(127, 17);
			this.chkKeyBeep.TabIndex = 11;
			this.chkKeyBeep.Text = "Beep on button press";
			this.chkKeyBeep.UseVisualStyleBackColor = true;
			this.chkKeyBeep.CheckedChanged += new System.EventHandler(this.chkKeyBeep_CheckedChanged);
			// 
			// chk3Way
			// 
			this.chk3Way.AutoSize = true;
			this.chk3Way.Location = new System.Drawing.Point(248, 25);
			this.chk3Way.Name = "chk3Way";
			this.chk3Way.Size = new System.Drawing.Size(168, 17);
			this.chk3Way.TabIndex = 14;
			this.chk3Way.Text = "3 way toggle (Latching ONLY)";
			this.chk3Way.UseVisualStyleBackColor = true;
			this.chk3Way.Click += new System.EventHandler(this.chk3Way_Click);
			// 
			// lblSwitchType
			// 
			this.lblSwitchType.AutoSize = true;
			this.lblSwitchType.Location = new System.Drawing.Point(8, 25);
			this.lblSwitchType.Name = "lblSwitchType";
			this.lblSwitchType.Size = new System.Drawing.Size(69, 13);
			this.lblSwitchType.TabIndex = 13;
			this.lblSwitchType.Text = "Switch Type:";
			// 
			// cbxSwitchType
			// 
			this.cbxSwitchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSwitchType.FormattingEnabled = true;
			this.cbxSwitchType.Items.AddRange(new object[] {
			                                               	"Latching",
			                                               	"Single Momentary",
			                                               	"Dual Momentary"});
			this.cbxSwitchType.Location = new System.Drawing.Point(96, 21);
			this.cbxSwitchType.Name = "cbxSwitchType";
			this.cbxSwitchType.Size = new System.Drawing.Size(131, 21);
			this.cbxSwitchType.TabIndex = 12;
			this.cbxSwitchType.SelectedIndexChanged += new System.EventHandler(this.cbxSwitchType_SelectedIndexChanged);
			// 
			// chkBlinkOnTx
			// 
			this.chkBlinkOnTx.AutoSize = true;
			this.chkBlinkOnTx.Location = new System.Drawing.Point(181, 55);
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
			this.chkProgrammingLock.Location = new System.Drawing.Point(364, 54);
			this.chkProgrammingLock.Name = "chkProgrammingLock";
			this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
			this.chkProgrammingLock.TabIndex = 0;
			this.chkProgrammingLock.Text = "Programming Lock";
			this.chkProgrammingLock.UseVisualStyleBackColor = true;
			this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
			// 
			// DINRailProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbxProperties);
			this.Name = "DINRailProperties";
			this.Size = new System.Drawing.Size(570, 179);
			this.gbxProperties.ResumeLayout(false);
			this.gbxProperties.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.pnlDimmer.ResumeLayout(false);
			this.pnlDimmer.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);
		}


		#endregion
	}
}
