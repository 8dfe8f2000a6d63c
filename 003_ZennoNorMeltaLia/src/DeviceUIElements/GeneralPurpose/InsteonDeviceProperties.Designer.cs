namespace ZennoNor.MeltaLia.DeviceUIElements.GeneralPurpose
{
	partial class InsteonDeviceProperties
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tblProperties = new System.Windows.Forms.TableLayoutPanel();
			this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
			this.chkLedOnTx = new System.Windows.Forms.CheckBox();
			this.chkResumeDim = new System.Windows.Forms.CheckBox();
			this.chkLedBacklight = new System.Windows.Forms.CheckBox();
			this.chkKeyBeep = new System.Windows.Forms.CheckBox();
			this.chkLoadSense = new System.Windows.Forms.CheckBox();
			this.chkRfOff = new System.Windows.Forms.CheckBox();
			this.chkDisableInsteon = new System.Windows.Forms.CheckBox();
			this.pnlDimmer = new System.Windows.Forms.Panel();
			this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
			this.lblOnLevel = new System.Windows.Forms.Label();
			this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
			this.lblRampRate = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lblTimestamp = new System.Windows.Forms.Label();
			this.tblProperties.SuspendLayout();
			this.pnlDimmer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tblProperties
			// 
			this.tblProperties.ColumnCount = 4;
			this.tblProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tblProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tblProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
			this.tblProperties.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tblProperties.Controls.Add(this.chkProgrammingLock, 0, 0);
			this.tblProperties.Controls.Add(this.chkLedOnTx, 1, 0);
			this.tblProperties.Controls.Add(this.chkResumeDim, 2, 0);
			this.tblProperties.Controls.Add(this.chkLedBacklight, 3, 0);
			this.tblProperties.Controls.Add(this.chkKeyBeep, 0, 1);
			this.tblProperties.Controls.Add(this.chkLoadSense, 1, 1);
			this.tblProperties.Controls.Add(this.chkRfOff, 2, 1);
			this.tblProperties.Controls.Add(this.chkDisableInsteon, 3, 1);
			this.tblProperties.Controls.Add(this.pnlDimmer, 0, 2);
			this.tblProperties.Controls.Add(this.btnRefresh, 3, 2);
			this.tblProperties.Controls.Add(this.lblTimestamp, 0, 3);
			this.tblProperties.Location = new System.Drawing.Point(3, 3);
			this.tblProperties.Name = "tblProperties";
			this.tblProperties.RowCount = 4;
			this.tblProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tblProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tblProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			this.tblProperties.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tblProperties.Size = new System.Drawing.Size(530, 120);
			this.tblProperties.TabIndex = 1;
			// 
			// chkProgrammingLock
			// 
			this.chkProgrammingLock.AutoSize = true;
			this.chkProgrammingLock.Location = new System.Drawing.Point(3, 3);
			this.chkProgrammingLock.Name = "chkProgrammingLock";
			this.chkProgrammingLock.Size = new System.Drawing.Size(110, 17);
			this.chkProgrammingLock.TabIndex = 0;
			this.chkProgrammingLock.Text = "Programming lock";
			this.chkProgrammingLock.UseVisualStyleBackColor = true;
			// 
			// chkLedOnTx
			// 
			this.chkLedOnTx.AutoSize = true;
			this.chkLedOnTx.Location = new System.Drawing.Point(143, 3);
			this.chkLedOnTx.Name = "chkLedOnTx";
			this.chkLedOnTx.Size = new System.Drawing.Size(103, 17);
			this.chkLedOnTx.TabIndex = 1;
			this.chkLedOnTx.Text = "Blink on transmit";
			this.chkLedOnTx.UseVisualStyleBackColor = true;
			// 
			// chkResumeDim
			// 
			this.chkResumeDim.AutoSize = true;
			this.chkResumeDim.Location = new System.Drawing.Point(283, 3);
			this.chkResumeDim.Name = "chkResumeDim";
			this.chkResumeDim.Size = new System.Drawing.Size(86, 17);
			this.chkResumeDim.TabIndex = 2;
			this.chkResumeDim.Text = "Resume Dim";
			this.chkResumeDim.UseVisualStyleBackColor = true;
			// 
			// chkLedBacklight
			// 
			this.chkLedBacklight.AutoSize = true;
			this.chkLedBacklight.Location = new System.Drawing.Point(423, 3);
			this.chkLedBacklight.Name = "chkLedBacklight";
			this.chkLedBacklight.Size = new System.Drawing.Size(94, 17);
			this.chkLedBacklight.TabIndex = 3;
			this.chkLedBacklight.Text = "LED Backlight";
			this.chkLedBacklight.UseVisualStyleBackColor = true;
			// 
			// chkKeyBeep
			// 
			this.chkKeyBeep.AutoSize = true;
			this.chkKeyBeep.Location = new System.Drawing.Point(3, 33);
			this.chkKeyBeep.Name = "chkKeyBeep";
			this.chkKeyBeep.Size = new System.Drawing.Size(111, 17);
			this.chkKeyBeep.TabIndex = 4;
			this.chkKeyBeep.Text = "Beep on keypress";
			this.chkKeyBeep.UseVisualStyleBackColor = true;
			// 
			// chkLoadSense
			// 
			this.chkLoadSense.AutoSize = true;
			this.chkLoadSense.Location = new System.Drawing.Point(143, 33);
			this.chkLoadSense.Name = "chkLoadSense";
			this.chkLoadSense.Size = new System.Drawing.Size(81, 17);
			this.chkLoadSense.TabIndex = 5;
			this.chkLoadSense.Text = "Load sense";
			this.chkLoadSense.UseVisualStyleBackColor = true;
			// 
			// chkRfOff
			// 
			this.chkRfOff.AutoSize = true;
			this.chkRfOff.Location = new System.Drawing.Point(283, 33);
			this.chkRfOff.Name = "chkRfOff";
			this.chkRfOff.Size = new System.Drawing.Size(78, 17);
			this.chkRfOff.TabIndex = 6;
			this.chkRfOff.Text = "Disable RF";
			this.chkRfOff.UseVisualStyleBackColor = true;
			// 
			// chkDisableInsteon
			// 
			this.chkDisableInsteon.AutoSize = true;
			this.chkDisableInsteon.Location = new System.Drawing.Point(423, 33);
			this.chkDisableInsteon.Name = "chkDisableInsteon";
			this.chkDisableInsteon.Size = new System.Drawing.Size(99, 17);
			this.chkDisableInsteon.TabIndex = 7;
			this.chkDisableInsteon.Text = "Disable Insteon";
			this.chkDisableInsteon.UseVisualStyleBackColor = true;
			// 
			// pnlDimmer
			// 
			this.tblProperties.SetColumnSpan(this.pnlDimmer, 3);
			this.pnlDimmer.Controls.Add(this.cbxRampRate);
			this.pnlDimmer.Controls.Add(this.lblRampRate);
			this.pnlDimmer.Controls.Add(this.cbxOnLevel);
			this.pnlDimmer.Controls.Add(this.lblOnLevel);
			this.pnlDimmer.Location = new System.Drawing.Point(0, 60);
			this.pnlDimmer.Margin = new System.Windows.Forms.Padding(0);
			this.pnlDimmer.Name = "pnlDimmer";
			this.pnlDimmer.Size = new System.Drawing.Size(420, 34);
			this.pnlDimmer.TabIndex = 8;
			// 
			// cbxRampRate
			// 
			this.cbxRampRate.DisplayMember = "FriendlyName";
			this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRampRate.FormattingEnabled = true;
			this.cbxRampRate.Location = new System.Drawing.Point(216, 10);
			this.cbxRampRate.Name = "cbxRampRate";
			this.cbxRampRate.SelectedRate = null;
			this.cbxRampRate.Size = new System.Drawing.Size(81, 21);
			this.cbxRampRate.TabIndex = 1;
			// 
			// lblOnLevel
			// 
			this.lblOnLevel.AutoSize = true;
			this.lblOnLevel.Location = new System.Drawing.Point(2, 15);
			this.lblOnLevel.Name = "lblOnLevel";
			this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
			this.lblOnLevel.TabIndex = 10;
			this.lblOnLevel.Text = "On Level:";
			this.lblOnLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxOnLevel
			// 
			this.cbxOnLevel.DisplayMember = "DisplayName";
			this.cbxOnLevel.FormattingEnabled = true;
			this.cbxOnLevel.Location = new System.Drawing.Point(60, 10);
			this.cbxOnLevel.Name = "cbxOnLevel";
			this.cbxOnLevel.SelectedLevel = null;
			this.cbxOnLevel.Size = new System.Drawing.Size(71, 21);
			this.cbxOnLevel.TabIndex = 0;
			// 
			// lblRampRate
			// 
			this.lblRampRate.AutoSize = true;
			this.lblRampRate.Location = new System.Drawing.Point(148, 15);
			this.lblRampRate.Name = "lblRampRate";
			this.lblRampRate.Size = new System.Drawing.Size(64, 13);
			this.lblRampRate.TabIndex = 0;
			this.lblRampRate.Text = "Ramp Rate:";
			this.lblRampRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(438, 70);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(18, 10, 3, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(75, 23);
			this.btnRefresh.TabIndex = 9;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lblTimestamp
			// 
			this.lblTimestamp.AutoSize = true;
			this.tblProperties.SetColumnSpan(this.lblTimestamp, 4);
			this.lblTimestamp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTimestamp.Location = new System.Drawing.Point(3, 94);
			this.lblTimestamp.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
			this.lblTimestamp.Name = "lblTimestamp";
			this.lblTimestamp.Size = new System.Drawing.Size(517, 26);
			this.lblTimestamp.TabIndex = 10;
			this.lblTimestamp.Text = "Last update: Unknown";
			this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// InsteonDeviceProperties
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tblProperties);
			this.MinimumSize = new System.Drawing.Size(536, 126);
			this.Name = "InsteonDeviceProperties";
			this.Size = new System.Drawing.Size(536, 126);
			this.tblProperties.ResumeLayout(false);
			this.tblProperties.PerformLayout();
			this.pnlDimmer.ResumeLayout(false);
			this.pnlDimmer.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tblProperties;
		private System.Windows.Forms.CheckBox chkProgrammingLock;
		private System.Windows.Forms.CheckBox chkLedOnTx;
		private System.Windows.Forms.CheckBox chkResumeDim;
		private System.Windows.Forms.CheckBox chkLedBacklight;
		private System.Windows.Forms.CheckBox chkKeyBeep;
		private System.Windows.Forms.CheckBox chkLoadSense;
		private System.Windows.Forms.CheckBox chkRfOff;
		private System.Windows.Forms.CheckBox chkDisableInsteon;
		private System.Windows.Forms.Panel pnlDimmer;
		private System.Windows.Forms.Label lblOnLevel;
		private System.Windows.Forms.Label lblRampRate;
		private UIElements.OnLevelSelector cbxOnLevel;
		private UIElements.RampRateSelector cbxRampRate;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Label lblTimestamp;
	}
}
