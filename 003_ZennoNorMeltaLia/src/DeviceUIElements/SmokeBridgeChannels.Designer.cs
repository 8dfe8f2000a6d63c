namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class SmokeBridgeChannels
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
            this.rdoSmoke = new System.Windows.Forms.RadioButton();
            this.rdoCO = new System.Windows.Forms.RadioButton();
            this.rdoTest = new System.Windows.Forms.RadioButton();
            this.rdoUnknown = new System.Windows.Forms.RadioButton();
            this.rdoAllClear = new System.Windows.Forms.RadioButton();
            this.rdoLowBattery = new System.Windows.Forms.RadioButton();
            this.rdoMalfunction = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoSmoke
            // 
            this.rdoSmoke.AutoSize = true;
            this.rdoSmoke.Location = new System.Drawing.Point(3, 3);
            this.rdoSmoke.Name = "rdoSmoke";
            this.rdoSmoke.Size = new System.Drawing.Size(105, 17);
            this.rdoSmoke.TabIndex = 1;
            this.rdoSmoke.TabStop = true;
            this.rdoSmoke.Text = "Smoke Detected";
            this.rdoSmoke.UseVisualStyleBackColor = true;
            this.rdoSmoke.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoCO
            // 
            this.rdoCO.AutoSize = true;
            this.rdoCO.Location = new System.Drawing.Point(3, 26);
            this.rdoCO.Name = "rdoCO";
            this.rdoCO.Size = new System.Drawing.Size(87, 17);
            this.rdoCO.TabIndex = 2;
            this.rdoCO.TabStop = true;
            this.rdoCO.Text = "CO Detected";
            this.rdoCO.UseVisualStyleBackColor = true;
            this.rdoCO.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoTest
            // 
            this.rdoTest.AutoSize = true;
            this.rdoTest.Location = new System.Drawing.Point(3, 49);
            this.rdoTest.Name = "rdoTest";
            this.rdoTest.Size = new System.Drawing.Size(92, 17);
            this.rdoTest.TabIndex = 3;
            this.rdoTest.TabStop = true;
            this.rdoTest.Text = "Test Message";
            this.rdoTest.UseVisualStyleBackColor = true;
            this.rdoTest.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoUnknown
            // 
            this.rdoUnknown.AutoSize = true;
            this.rdoUnknown.Location = new System.Drawing.Point(3, 72);
            this.rdoUnknown.Name = "rdoUnknown";
            this.rdoUnknown.Size = new System.Drawing.Size(117, 17);
            this.rdoUnknown.TabIndex = 4;
            this.rdoUnknown.TabStop = true;
            this.rdoUnknown.Text = "Unknown Message";
            this.rdoUnknown.UseVisualStyleBackColor = true;
            this.rdoUnknown.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoAllClear
            // 
            this.rdoAllClear.AutoSize = true;
            this.rdoAllClear.Location = new System.Drawing.Point(3, 95);
            this.rdoAllClear.Name = "rdoAllClear";
            this.rdoAllClear.Size = new System.Drawing.Size(63, 17);
            this.rdoAllClear.TabIndex = 5;
            this.rdoAllClear.TabStop = true;
            this.rdoAllClear.Text = "All Clear";
            this.rdoAllClear.UseVisualStyleBackColor = true;
            this.rdoAllClear.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoLowBattery
            // 
            this.rdoLowBattery.AutoSize = true;
            this.rdoLowBattery.Location = new System.Drawing.Point(3, 118);
            this.rdoLowBattery.Name = "rdoLowBattery";
            this.rdoLowBattery.Size = new System.Drawing.Size(128, 17);
            this.rdoLowBattery.TabIndex = 6;
            this.rdoLowBattery.TabStop = true;
            this.rdoLowBattery.Text = "Low Battery Detected";
            this.rdoLowBattery.UseVisualStyleBackColor = true;
            this.rdoLowBattery.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // rdoMalfunction
            // 
            this.rdoMalfunction.AutoSize = true;
            this.rdoMalfunction.Location = new System.Drawing.Point(3, 141);
            this.rdoMalfunction.Name = "rdoMalfunction";
            this.rdoMalfunction.Size = new System.Drawing.Size(116, 17);
            this.rdoMalfunction.TabIndex = 7;
            this.rdoMalfunction.TabStop = true;
            this.rdoMalfunction.Text = "Sensor Malfunction";
            this.rdoMalfunction.UseVisualStyleBackColor = true;
            this.rdoMalfunction.Click += new System.EventHandler(this.OnGroupClick);
            // 
            // SmokeBridgeChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.rdoMalfunction);
            this.Controls.Add(this.rdoLowBattery);
            this.Controls.Add(this.rdoAllClear);
            this.Controls.Add(this.rdoUnknown);
            this.Controls.Add(this.rdoTest);
            this.Controls.Add(this.rdoCO);
            this.Controls.Add(this.rdoSmoke);
            this.Name = "SmokeBridgeChannels";
            this.Size = new System.Drawing.Size(134, 161);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdoSmoke;
        private System.Windows.Forms.RadioButton rdoCO;
        private System.Windows.Forms.RadioButton rdoTest;
        private System.Windows.Forms.RadioButton rdoUnknown;
        private System.Windows.Forms.RadioButton rdoAllClear;
        private System.Windows.Forms.RadioButton rdoLowBattery;
        private System.Windows.Forms.RadioButton rdoMalfunction;
    }
}
