namespace ZennoNor.MeltaLia.DeviceUIElements
{
    using System;
    using ZennoNor.Gallalix;
    using ZennoNor.Gallalix.Devices;
    using System.Windows.Forms;

    partial class OutletLincPropertiesMini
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
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.lblRampRate = new System.Windows.Forms.Label();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkEnableLED = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.cbxRampRate);
            this.gbxProperties.Controls.Add(this.lblRampRate);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkEnableLED);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(3, 6);
            this.gbxProperties.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 102);
            this.gbxProperties.TabIndex = 3;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // cbxRampRate
            // 
            this.cbxRampRate.DisplayMember = "FriendlyName";
            this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRampRate.FormattingEnabled = true;
            this.cbxRampRate.Location = new System.Drawing.Point(223, 49);
            this.cbxRampRate.Name = "cbxRampRate";
            this.cbxRampRate.SelectedRate = null;
            this.cbxRampRate.Size = new System.Drawing.Size(90, 21);
            this.cbxRampRate.TabIndex = 14;
            this.cbxRampRate.SelectedIndexChanged += new System.EventHandler(this.cbxRampRate_SelectedIndexChanged);
            // 
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Location = new System.Drawing.Point(153, 52);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 13;
            this.lblRampRate.Text = "Ramp Rate:";
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(223, 78);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
            this.lblTimestamp.TabIndex = 12;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(447, 72);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 23);
            this.btnRefresh.TabIndex = 11;
            this.btnRefresh.Text = "Write To Device";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(156, 23);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            this.chkBlinkOnTx.TabIndex = 6;
            this.chkBlinkOnTx.Text = "LED blink on traffic";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.Click += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkEnableLED
            // 
            this.chkEnableLED.AutoSize = true;
            this.chkEnableLED.Location = new System.Drawing.Point(14, 23);
            this.chkEnableLED.Name = "chkEnableLED";
            this.chkEnableLED.Size = new System.Drawing.Size(83, 17);
            this.chkEnableLED.TabIndex = 5;
            this.chkEnableLED.Text = "Enable LED";
            this.chkEnableLED.UseVisualStyleBackColor = true;
            this.chkEnableLED.Click += new System.EventHandler(this.chkEnableLED_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(335, 23);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 4;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // OutletLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "OutletLincPropertiesMini";
            this.Size = new System.Drawing.Size(564, 109);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ZennoNor.Gallalix.Devices.OutletLinc _outlet = null;
        private System.Windows.Forms.GroupBox gbxProperties;
        private System.Windows.Forms.Label lblTimestamp;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.CheckBox chkBlinkOnTx;
        private System.Windows.Forms.CheckBox chkEnableLED;
        private System.Windows.Forms.CheckBox chkProgrammingLock;
        private ZennoNor.MeltaLia.UIElements.RampRateSelector cbxRampRate;
        private System.Windows.Forms.Label lblRampRate;
    }
}
