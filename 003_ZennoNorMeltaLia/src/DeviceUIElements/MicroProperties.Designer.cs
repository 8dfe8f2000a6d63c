namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class MicroProperties
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkBlinkOnError;
        private System.Windows.Forms.CheckBox chk3Way;
        private System.Windows.Forms.Label lblRampRate;
        private System.Windows.Forms.Label lblSwitchType;
        private System.Windows.Forms.ComboBox cbxSwitchType;
        private System.Windows.Forms.CheckBox chkBlinkOnTx;
        private System.Windows.Forms.Label lblOnLevel;
        private System.Windows.Forms.ComboBox cbxLedBrightness;
        private UIElements.RampRateSelector cbxRampRate;
        private System.Windows.Forms.Label lblLedBrightness;
        private System.Windows.Forms.CheckBox chkProgrammingLock;
        private System.Windows.Forms.Panel pnlDimmer;
        private UIElements.OnLevelSelector cbxOnLevel;
        private System.Windows.Forms.GroupBox gbxProperties;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlOpenClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private General.NumericTextBox txtRunTime;
        private System.Windows.Forms.CheckBox chkReverse;
        private System.Windows.Forms.CheckBox chkKeyBeep;
        private System.Windows.Forms.Panel panel1;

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
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkBlinkOnError = new System.Windows.Forms.CheckBox();
            this.chk3Way = new System.Windows.Forms.CheckBox();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.lblSwitchType = new System.Windows.Forms.Label();
            this.cbxSwitchType = new System.Windows.Forms.ComboBox();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.lblLedBrightness = new System.Windows.Forms.Label();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.pnlDimmer = new System.Windows.Forms.Panel();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlOpenClose = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRunTime = new ZennoNor.MeltaLia.General.NumericTextBox();
            this.chkReverse = new System.Windows.Forms.CheckBox();
            this.chkKeyBeep = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.pnlDimmer.SuspendLayout();
            this.gbxProperties.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlOpenClose.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkBlinkOnError);
            this.panel2.Location = new System.Drawing.Point(356, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(82, 30);
            this.panel2.TabIndex = 1;
            // 
            // chkBlinkOnError
            // 
            this.chkBlinkOnError.AutoSize = true;
            this.chkBlinkOnError.Location = new System.Drawing.Point(3, 8);
            this.chkBlinkOnError.Name = "chkBlinkOnError";
            this.chkBlinkOnError.Size = new System.Drawing.Size(74, 17);
            this.chkBlinkOnError.TabIndex = 11;
            this.chkBlinkOnError.Text = "Error Blink";
            this.chkBlinkOnError.UseVisualStyleBackColor = true;
            this.chkBlinkOnError.Click += new System.EventHandler(this.chkBlinkOnError_Click);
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
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Location = new System.Drawing.Point(170, 9);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 8;
            this.lblRampRate.Text = "Ramp Rate:";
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
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(1, 9);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
            this.lblOnLevel.TabIndex = 7;
            this.lblOnLevel.Text = "On Level:";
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
            // lblLedBrightness
            // 
            this.lblLedBrightness.AutoSize = true;
            this.lblLedBrightness.Location = new System.Drawing.Point(8, 56);
            this.lblLedBrightness.Name = "lblLedBrightness";
            this.lblLedBrightness.Size = new System.Drawing.Size(82, 13);
            this.lblLedBrightness.TabIndex = 6;
            this.lblLedBrightness.Text = "LED brightness:";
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
            // gbxProperties
            // 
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
            this.gbxProperties.Size = new System.Drawing.Size(559, 178);
            this.gbxProperties.TabIndex = 4;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlDimmer);
            this.flowLayoutPanel1.Controls.Add(this.panel2);
            this.flowLayoutPanel1.Controls.Add(this.pnlOpenClose);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(5, 78);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(517, 94);
            this.flowLayoutPanel1.TabIndex = 15;
            // 
            // pnlOpenClose
            // 
            this.pnlOpenClose.Controls.Add(this.label2);
            this.pnlOpenClose.Controls.Add(this.label1);
            this.pnlOpenClose.Controls.Add(this.txtRunTime);
            this.pnlOpenClose.Controls.Add(this.chkReverse);
            this.pnlOpenClose.Location = new System.Drawing.Point(3, 40);
            this.pnlOpenClose.Name = "pnlOpenClose";
            this.pnlOpenClose.Size = new System.Drawing.Size(347, 45);
            this.pnlOpenClose.TabIndex = 2;
            this.pnlOpenClose.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(181, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "(max = 540)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(225, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Run Time (seconds)";
            // 
            // txtRunTime
            // 
            this.txtRunTime.Location = new System.Drawing.Point(184, 4);
            this.txtRunTime.Name = "txtRunTime";
            this.txtRunTime.Size = new System.Drawing.Size(35, 20);
            this.txtRunTime.TabIndex = 13;
            this.txtRunTime.TextChanged += new System.EventHandler(this.txtRunTime_TextChanged);
            // 
            // chkReverse
            // 
            this.chkReverse.AutoSize = true;
            this.chkReverse.Location = new System.Drawing.Point(4, 6);
            this.chkReverse.Name = "chkReverse";
            this.chkReverse.Size = new System.Drawing.Size(142, 17);
            this.chkReverse.TabIndex = 12;
            this.chkReverse.Text = "Reverse button direction";
            this.chkReverse.UseVisualStyleBackColor = true;
            this.chkReverse.Click += new System.EventHandler(this.chkReverse_Click);
            // 
            // chkKeyBeep
            // 
            this.chkKeyBeep.AutoSize = true;
            this.chkKeyBeep.Location = new System.Drawing.Point(3, 7);
            this.chkKeyBeep.Name = "chkKeyBeep";
            this.chkKeyBeep.Size = new System.Drawing.Size(127, 17);
            this.chkKeyBeep.TabIndex = 3;
            this.chkKeyBeep.Text = "Beep on button press";
            this.chkKeyBeep.UseVisualStyleBackColor = true;
            this.chkKeyBeep.CheckedChanged += new System.EventHandler(this.chkKeyBeep_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkKeyBeep);
            this.panel1.Location = new System.Drawing.Point(356, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(134, 40);
            this.panel1.TabIndex = 12;
            // 
            // MicroProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "MicroProperties";
            this.Size = new System.Drawing.Size(571, 192);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlDimmer.ResumeLayout(false);
            this.pnlDimmer.PerformLayout();
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlOpenClose.ResumeLayout(false);
            this.pnlOpenClose.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
