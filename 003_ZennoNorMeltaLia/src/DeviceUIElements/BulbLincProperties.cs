/*
 * A WinForms user control that shows and edits the local settings of a BulbLinc device: ramp rate,
 * local on level and the programming-lock flag. When a device is assigned, it is cached as a
 * BulbLinc, the controls are filled through UpdateUI, and the control subscribes to the device's
 * property-change event. Before the device is swapped, that subscription is removed. User edits
 * are written to the device and followed by a property sync. Device-side changes repaint the
 * controls on the UI thread.
 */
using System;
using System.Collections;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class BulbLincProperties : InsteonDevicePropertiesBase
	{
		private BulbLinc theDevice = null;
		/// <summary>
		/// Stays false while UpdateUI sets controls programmatically, so the change handlers don't
		/// write those values back to the device. It also starts false, so events raised during
		/// InitializeComponent are ignored.
		/// </summary>
		private bool usersChange = false;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Create a new BulbLincProperties
		/// </summary>
		public BulbLincProperties()
		{
			InitializeComponent();
			cbxRampRate.SetItemData(GallalixRampRate.Ramprates);
		}

		protected override void OnDeviceChanging()
		{
			// Detach from the outgoing device before the base replaces it; otherwise the old
			// device would keep refreshing this control.
			if (this.Device != null)
				this.Device.DevicePropertyChanged -= new EventHandler(device_DevicePropertyChanged);
			base.OnDeviceChanging ();
		}

		protected override void OnDeviceChanged()
		{
			// The as-cast yields null for any other device type, leaving the controls unchanged
			// and no handler attached.
			theDevice = this.Device as BulbLinc;
			if (theDevice != null)
			{
				UpdateUI();
				this.Device.DevicePropertyChanged += new EventHandler(device_DevicePropertyChanged);
			}
			base.OnDeviceChanged ();
		}

		private void cbxOnLevel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (usersChange && theDevice != null)
			{
				this.theDevice.LocalOnLevel = cbxOnLevel.SelectedLevel;
				if (this.InsteonDevice != null)
					this.InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
			}
		}

		private void cbxRampRate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (usersChange && theDevice != null)
			{
				this.theDevice.RampRate = cbxRampRate.SelectedRate;
				if (this.InsteonDevice != null)
					this.InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
			}
		}

		/// <summary>
		/// Writes both current selections and then requests a single sync.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			if (usersChange && theDevice != null)
			{
				theDevice.LocalOnLevel = cbxOnLevel.SelectedLevel;
				theDevice.RampRate = cbxRampRate.SelectedRate;
				if (this.InsteonDevice != null)
					this.InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
			}
		}

		private void device_DevicePropertyChanged(object sender, EventArgs e)
		{
			// The event may arrive on a non-UI thread, so the same handler is re-posted
			// asynchronously to the control's thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(device_DevicePropertyChanged), new object[]{sender, e});
				return;
			}
			UpdateUI();
		}

		private void UpdateUI()
		{
			usersChange = false;
			if (this.theDevice != null)
			{
				// Only the low 8 bits of OperatingFlags are kept. The lock box is checked when bit
				// 0 is clear, e.g. flags 0x01 unchecks it.
				BitArray flags = new BitArray(new byte[]{(byte)theDevice.OperatingFlags});
				cbxOnLevel.SelectedLevel = theDevice.LocalOnLevel;
				cbxRampRate.SelectedRate = theDevice.RampRate;
				chkProgrammingLock.Checked = !flags[0];

				lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", theDevice.LastProperiesUpdate);
			}					
			usersChange = true;
		}

		private void chkProgrammingLock_CheckedChanged(object sender, System.EventArgs e)
		{
			// The setter takes the inverse of the box, and no SyncProperties call follows here.
			if (usersChange && theDevice != null)
				theDevice.SetProgrammingLock(!chkProgrammingLock.Checked);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.gbxProperties = new System.Windows.Forms.GroupBox();
			this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
			this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
			this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
			this.lblTimestamp = new System.Windows.Forms.Label();
			this.lblOnLevel = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lblRampRate = new System.Windows.Forms.Label();
			this.gbxProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxProperties
			// 
			this.gbxProperties.Controls.Add(this.chkProgrammingLock);
			this.gbxProperties.Controls.Add(this.cbxRampRate);
			this.gbxProperties.Controls.Add(this.cbxOnLevel);
			this.gbxProperties.Controls.Add(this.lblTimestamp);
			this.gbxProperties.Controls.Add(this.lblOnLevel);
			this.gbxProperties.Controls.Add(this.btnRefresh);
			this.gbxProperties.Controls.Add(this.lblRampRate);
			this.gbxProperties.Location = new System.Drawing.Point(3, 3);
			this.gbxProperties.Name = "gbxProperties";
			this.gbxProperties.Size = new System.Drawing.Size(559, 88);
			this.gbxProperties.TabIndex = 4;
			this.gbxProperties.TabStop = false;
			this.gbxProperties.Text = "Local Settings";
			// 
			// chkProgrammingLock
			// 
			this.chkProgrammingLock.AutoSize = true;
			this.chkProgrammingLock.Checked = true;
			this.chkProgrammingLock.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkProgrammingLock.Location = new System.Drawing.Point(354, 28);
			this.chkProgrammingLock.Name = "chkProgrammingLock";
			this.chkProgrammingLock.Size = new System.Drawing.Size(191, 17);
			this.chkProgrammingLock.TabIndex = 11;
			this.chkProgrammingLock.Text = "Enable Linking Mode on Power Up";
			this.chkProgrammingLock.UseVisualStyleBackColor = true;
			this.chkProgrammingLock.CheckedChanged += new System.EventHandler(this.chkProgrammingLock_CheckedChanged);
			// 
			// cbxRampRate
			// 
			this.cbxRampRate.DisplayMember = "FriendlyName";
			this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRampRate.FormattingEnabled = true;
			this.cbxRampRate.Location = new System.Drawing.Point(249, 26);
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
			this.cbxOnLevel.Location = new System.Drawing.Point(74, 25);
			this.cbxOnLevel.Name = "cbxOnLevel";
			this.cbxOnLevel.SelectedLevel = null;
			this.cbxOnLevel.Size = new System.Drawing.Size(58, 21);
			this.cbxOnLevel.TabIndex = 9;
			this.cbxOnLevel.Visible = false;
			this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
			// 
			// lblTimestamp
			// 
			this.lblTimestamp.Location = new System.Drawing.Point(223, 61);
			this.lblTimestamp.Name = "lblTimestamp";
			this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
			this.lblTimestamp.TabIndex = 10;
			this.lblTimestamp.Text = "Last update: Unknown";
			this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblOnLevel
			// 
			this.lblOnLevel.AutoSize = true;
			this.lblOnLevel.Location = new System.Drawing.Point(6, 29);
			this.lblOnLevel.Name = "lblOnLevel";
			this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
			this.lblOnLevel.TabIndex = 7;
			this.lblOnLevel.Text = "On Level:";
			this.lblOnLevel.Visible = false;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(447, 55);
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
			this.lblRampRate.Location = new System.Drawing.Point(179, 29);
			this.lblRampRate.Name = "lblRampRate";
			this.lblRampRate.Size = new System.Drawing.Size(64, 13);
			this.lblRampRate.TabIndex = 8;
			this.lblRampRate.Text = "Ramp Rate:";
			// 
			// BulbLincProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gbxProperties);
			this.Name = "BulbLincProperties";
			this.Size = new System.Drawing.Size(567, 96);
			this.gbxProperties.ResumeLayout(false);
			this.gbxProperties.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.GroupBox gbxProperties;
		private ZennoNor.MeltaLia.UIElements.RampRateSelector cbxRampRate;
		private ZennoNor.MeltaLia.UIElements.OnLevelSelector cbxOnLevel;
		private System.Windows.Forms.Label lblTimestamp;
		private System.Windows.Forms.Label lblOnLevel;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Label lblRampRate;
		private System.Windows.Forms.CheckBox chkProgrammingLock;
	}
}
