namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class SmokeBridgeControlMini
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
            this.lblSeconds = new System.Windows.Forms.Label();
            this.numSeconds = new ZennoNor.MeltaLia.General.NumericTextBox();
            this._btnBeep = new System.Windows.Forms.Button();
            this.lblBeep = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(164, 20);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(47, 13);
            this.lblSeconds.TabIndex = 29;
            this.lblSeconds.Text = "seconds";
            // 
            // numSeconds
            // 
            this.numSeconds.Location = new System.Drawing.Point(128, 17);
            this.numSeconds.Name = "numSeconds";
            this.numSeconds.Size = new System.Drawing.Size(35, 20);
            this.numSeconds.TabIndex = 30;
            // 
            // _btnBeep
            // 
            this._btnBeep.Location = new System.Drawing.Point(239, 14);
            this._btnBeep.Name = "_btnBeep";
            this._btnBeep.Size = new System.Drawing.Size(75, 23);
            this._btnBeep.TabIndex = 27;
            this._btnBeep.Text = "Start";
            this._btnBeep.UseVisualStyleBackColor = true;
            this._btnBeep.Click += new System.EventHandler(this._btnBeep_Click);
            // 
            // lblBeep
            // 
            this.lblBeep.Location = new System.Drawing.Point(78, 17);
            this.lblBeep.Name = "lblBeep";
            this.lblBeep.Size = new System.Drawing.Size(44, 20);
            this.lblBeep.TabIndex = 28;
            this.lblBeep.Text = "Beep:";
            this.lblBeep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SmokeBridgeControlMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.numSeconds);
            this.Controls.Add(this._btnBeep);
            this.Controls.Add(this.lblBeep);
            this.Name = "SmokeBridgeControlMini";
            this.Size = new System.Drawing.Size(411, 51);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSeconds;
        private ZennoNor.MeltaLia.General.NumericTextBox numSeconds;
        private System.Windows.Forms.Button _btnBeep;
        private System.Windows.Forms.Label lblBeep;
    }
}
