namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    partial class DeviceInfoSettings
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
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbxRampRate = new System.Windows.Forms.ComboBox();
            this.cbxOnLevel = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoToggle = new System.Windows.Forms.RadioButton();
            this.rdoOnOnly = new System.Windows.Forms.RadioButton();
            this.rdoOffOnly = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radLabel2
            // 
            this.radLabel2.Location = new System.Drawing.Point(180, 25);
            this.radLabel2.Name = "radLabel2";
            this.radLabel2.Size = new System.Drawing.Size(66, 16);
            this.radLabel2.TabIndex = 2;
            this.radLabel2.Text = "Ramp Rate:";
            // 
            // radLabel1
            // 
            this.radLabel1.Location = new System.Drawing.Point(14, 25);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(55, 16);
            this.radLabel1.TabIndex = 0;
            this.radLabel1.Text = "On Level:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbxRampRate);
            this.groupBox2.Controls.Add(this.cbxOnLevel);
            this.groupBox2.Controls.Add(this.radLabel2);
            this.groupBox2.Controls.Add(this.radLabel1);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(376, 59);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Link Properties";
            // 
            // cbxRampRate
            // 
            this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRampRate.FormattingEnabled = true;
            this.cbxRampRate.Location = new System.Drawing.Point(251, 21);
            this.cbxRampRate.Name = "cbxRampRate";
            this.cbxRampRate.Size = new System.Drawing.Size(105, 21);
            this.cbxRampRate.TabIndex = 5;
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(75, 22);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.Size = new System.Drawing.Size(86, 21);
            this.cbxOnLevel.TabIndex = 4;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoOffOnly);
            this.groupBox1.Controls.Add(this.rdoOnOnly);
            this.groupBox1.Controls.Add(this.rdoToggle);
            this.groupBox1.Location = new System.Drawing.Point(12, 86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(376, 55);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Button Type";
            // 
            // rdoToggle
            // 
            this.rdoToggle.AutoSize = true;
            this.rdoToggle.Location = new System.Drawing.Point(23, 23);
            this.rdoToggle.Name = "rdoToggle";
            this.rdoToggle.Size = new System.Drawing.Size(58, 17);
            this.rdoToggle.TabIndex = 3;
            this.rdoToggle.TabStop = true;
            this.rdoToggle.Text = "Toggle";
            this.rdoToggle.UseVisualStyleBackColor = true;
            // 
            // rdoOnOnly
            // 
            this.rdoOnOnly.AutoSize = true;
            this.rdoOnOnly.Location = new System.Drawing.Point(124, 23);
            this.rdoOnOnly.Name = "rdoOnOnly";
            this.rdoOnOnly.Size = new System.Drawing.Size(63, 17);
            this.rdoOnOnly.TabIndex = 4;
            this.rdoOnOnly.TabStop = true;
            this.rdoOnOnly.Text = "On Only";
            this.rdoOnOnly.UseVisualStyleBackColor = true;
            // 
            // rdoOffOnly
            // 
            this.rdoOffOnly.AutoSize = true;
            this.rdoOffOnly.Location = new System.Drawing.Point(237, 23);
            this.rdoOffOnly.Name = "rdoOffOnly";
            this.rdoOffOnly.Size = new System.Drawing.Size(63, 17);
            this.rdoOffOnly.TabIndex = 5;
            this.rdoOffOnly.TabStop = true;
            this.rdoOffOnly.Text = "Off Only";
            this.rdoOffOnly.UseVisualStyleBackColor = true;
            // 
            // DeviceInfoSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 156);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DeviceInfoSettings";
            this.Opacity = 0.98D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.EditOnlevelRamprateForm_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.ComboBox cbxOnLevel;
        public System.Windows.Forms.ComboBox cbxRampRate;
        private System.Windows.Forms.RadioButton rdoOffOnly;
        private System.Windows.Forms.RadioButton rdoOnOnly;
        private System.Windows.Forms.RadioButton rdoToggle;
    }
}
