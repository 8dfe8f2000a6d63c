namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class DoorSensorChannels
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
            this.rdoSensor = new System.Windows.Forms.RadioButton();
            this.rdoHeartbeat = new System.Windows.Forms.RadioButton();
            this.rdoTwoGroupClose = new System.Windows.Forms.RadioButton();
            this.rdoBatteryLow = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoSensor
            // 
            this.rdoSensor.AutoSize = true;
            this.rdoSensor.Location = new System.Drawing.Point(3, 3);
            this.rdoSensor.Name = "rdoSensor";
            this.rdoSensor.Size = new System.Drawing.Size(80, 17);
            this.rdoSensor.TabIndex = 0;
            this.rdoSensor.TabStop = true;
            this.rdoSensor.Text = "Open-Close";
            this.rdoSensor.UseVisualStyleBackColor = true;
            this.rdoSensor.CheckedChanged += new System.EventHandler(this.group_CheckedChanged);
            // 
            // rdoHeartbeat
            // 
            this.rdoHeartbeat.AutoSize = true;
            this.rdoHeartbeat.Location = new System.Drawing.Point(3, 72);
            this.rdoHeartbeat.Name = "rdoHeartbeat";
            this.rdoHeartbeat.Size = new System.Drawing.Size(72, 17);
            this.rdoHeartbeat.TabIndex = 1;
            this.rdoHeartbeat.TabStop = true;
            this.rdoHeartbeat.Text = "Heartbeat";
            this.rdoHeartbeat.UseVisualStyleBackColor = true;
            this.rdoHeartbeat.CheckedChanged += new System.EventHandler(this.group_CheckedChanged);
            // 
            // rdoTwoGroupClose
            // 
            this.rdoTwoGroupClose.AutoSize = true;
            this.rdoTwoGroupClose.Location = new System.Drawing.Point(3, 26);
            this.rdoTwoGroupClose.Name = "rdoTwoGroupClose";
            this.rdoTwoGroupClose.Size = new System.Drawing.Size(51, 17);
            this.rdoTwoGroupClose.TabIndex = 2;
            this.rdoTwoGroupClose.TabStop = true;
            this.rdoTwoGroupClose.Text = "Close";
            this.rdoTwoGroupClose.UseVisualStyleBackColor = true;
            this.rdoTwoGroupClose.CheckedChanged += new System.EventHandler(this.group_CheckedChanged);
            // 
            // rdoBatteryLow
            // 
            this.rdoBatteryLow.AutoSize = true;
            this.rdoBatteryLow.Location = new System.Drawing.Point(3, 49);
            this.rdoBatteryLow.Name = "rdoBatteryLow";
            this.rdoBatteryLow.Size = new System.Drawing.Size(81, 17);
            this.rdoBatteryLow.TabIndex = 3;
            this.rdoBatteryLow.TabStop = true;
            this.rdoBatteryLow.Text = "Battery Low";
            this.rdoBatteryLow.UseVisualStyleBackColor = true;
            this.rdoBatteryLow.CheckedChanged += new System.EventHandler(this.group_CheckedChanged);
            // 
            // DoorSensorChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdoBatteryLow);
            this.Controls.Add(this.rdoTwoGroupClose);
            this.Controls.Add(this.rdoHeartbeat);
            this.Controls.Add(this.rdoSensor);
            this.Name = "DoorSensorChannels";
            this.Size = new System.Drawing.Size(189, 92);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rdoSensor;
        private System.Windows.Forms.RadioButton rdoHeartbeat;
        private System.Windows.Forms.RadioButton rdoTwoGroupClose;
        private System.Windows.Forms.RadioButton rdoBatteryLow;
    }
}
