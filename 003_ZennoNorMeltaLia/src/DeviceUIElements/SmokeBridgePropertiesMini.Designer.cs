namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class SmokeBridgePropertiesMini
    {
        private System.ComponentModel.IContainer components = null;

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
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.chkLedOn = new System.Windows.Forms.CheckBox();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.chkLedOn);
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(3, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 111);
            this.gbxProperties.TabIndex = 3;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // chkLedOn
            // 
            this.chkLedOn.AutoSize = true;
            this.chkLedOn.Location = new System.Drawing.Point(6, 19);
            this.chkLedOn.Name = "chkLedOn";
            this.chkLedOn.Size = new System.Drawing.Size(83, 17);
            this.chkLedOn.TabIndex = 11;
            this.chkLedOn.Text = "Enable LED";
            this.chkLedOn.UseVisualStyleBackColor = true;
            this.chkLedOn.CheckedChanged += new System.EventHandler(this.chkLedOn_Click);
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
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(224, 19);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(116, 17);
            this.chkBlinkOnTx.TabIndex = 3;
            this.chkBlinkOnTx.Text = "LED blink on traffic";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.CheckedChanged += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(433, 19);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 0;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.CheckedChanged += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // SmokeBridgePropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "SmokeBridgePropertiesMini";
            this.Size = new System.Drawing.Size(565, 117);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox chkProgrammingLock;
        private System.Windows.Forms.CheckBox chkBlinkOnTx;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblTimestamp;
        private System.Windows.Forms.CheckBox chkLedOn;
        private System.Windows.Forms.GroupBox gbxProperties;
    }
}
