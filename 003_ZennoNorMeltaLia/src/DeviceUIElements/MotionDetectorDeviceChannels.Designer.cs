namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class MotionDetectorDeviceChannels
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
            this._rdoMotion = new System.Windows.Forms.RadioButton();
            this._rdoLight = new System.Windows.Forms.RadioButton();
            this._rdoBattery = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _rdoMotion
            // 
            this._rdoMotion.AutoSize = true;
            this._rdoMotion.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rdoMotion.Location = new System.Drawing.Point(3, 3);
            this._rdoMotion.Name = "_rdoMotion";
            this._rdoMotion.Size = new System.Drawing.Size(63, 18);
            this._rdoMotion.TabIndex = 7;
            this._rdoMotion.TabStop = true;
            this._rdoMotion.Text = "Motion";
            this._rdoMotion.UseVisualStyleBackColor = true;
            this._rdoMotion.CheckedChanged += new System.EventHandler(this._rdoMotion_CheckedChanged);
            // 
            // _rdoLight
            // 
            this._rdoLight.AutoSize = true;
            this._rdoLight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rdoLight.Location = new System.Drawing.Point(3, 27);
            this._rdoLight.Name = "_rdoLight";
            this._rdoLight.Size = new System.Drawing.Size(54, 18);
            this._rdoLight.TabIndex = 8;
            this._rdoLight.TabStop = true;
            this._rdoLight.Text = "Light";
            this._rdoLight.UseVisualStyleBackColor = true;
            this._rdoLight.CheckedChanged += new System.EventHandler(this._rdoLight_CheckedChanged);
            // 
            // _rdoBattery
            // 
            this._rdoBattery.AutoSize = true;
            this._rdoBattery.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._rdoBattery.Location = new System.Drawing.Point(3, 51);
            this._rdoBattery.Name = "_rdoBattery";
            this._rdoBattery.Size = new System.Drawing.Size(87, 18);
            this._rdoBattery.TabIndex = 9;
            this._rdoBattery.TabStop = true;
            this._rdoBattery.Text = "Low Battery";
            this._rdoBattery.UseVisualStyleBackColor = true;
            this._rdoBattery.CheckedChanged += new System.EventHandler(this._rdoBattery_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this._rdoMotion);
            this.flowLayoutPanel1.Controls.Add(this._rdoLight);
            this.flowLayoutPanel1.Controls.Add(this._rdoBattery);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(93, 72);
            this.flowLayoutPanel1.TabIndex = 10;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // MotionDetectorDeviceChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "MotionDetectorDeviceChannels";
            this.Size = new System.Drawing.Size(96, 75);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton _rdoMotion;
        private System.Windows.Forms.RadioButton _rdoLight;
        private System.Windows.Forms.RadioButton _rdoBattery;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
