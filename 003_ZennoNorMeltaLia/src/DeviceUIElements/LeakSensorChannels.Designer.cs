using System;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class LeakSensorChannels
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Component Designer generated code

        private System.Windows.Forms.RadioButton rdoDry;
        private System.Windows.Forms.RadioButton rdoWet;
        private System.Windows.Forms.RadioButton rdoHeartbeat;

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


        private void InitializeComponent()
        {
            this.rdoDry = new System.Windows.Forms.RadioButton();
            this.rdoWet = new System.Windows.Forms.RadioButton();
            this.rdoHeartbeat = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoDry
            // 
            this.rdoDry.AutoSize = true;
            this.rdoDry.Location = new System.Drawing.Point(3, 1);
            this.rdoDry.Name = "rdoDry";
            this.rdoDry.Size = new System.Drawing.Size(88, 17);
            this.rdoDry.TabIndex = 0;
            this.rdoDry.TabStop = true;
            this.rdoDry.Text = "Dry Detected";
            this.rdoDry.UseVisualStyleBackColor = true;
            this.rdoDry.Click += new System.EventHandler(this.group_Click);
            // 
            // rdoWet
            // 
            this.rdoWet.AutoSize = true;
            this.rdoWet.Location = new System.Drawing.Point(3, 24);
            this.rdoWet.Name = "rdoWet";
            this.rdoWet.Size = new System.Drawing.Size(92, 17);
            this.rdoWet.TabIndex = 1;
            this.rdoWet.TabStop = true;
            this.rdoWet.Text = "Wet Detected";
            this.rdoWet.UseVisualStyleBackColor = true;
            this.rdoWet.Click += new System.EventHandler(this.group_Click);
            // 
            // rdoHeartbeat
            // 
            this.rdoHeartbeat.AutoSize = true;
            this.rdoHeartbeat.Location = new System.Drawing.Point(3, 47);
            this.rdoHeartbeat.Name = "rdoHeartbeat";
            this.rdoHeartbeat.Size = new System.Drawing.Size(72, 17);
            this.rdoHeartbeat.TabIndex = 2;
            this.rdoHeartbeat.TabStop = true;
            this.rdoHeartbeat.Text = "Heartbeat";
            this.rdoHeartbeat.UseVisualStyleBackColor = true;
            this.rdoHeartbeat.Click += new System.EventHandler(this.group_Click);
            // 
            // LeakSensorChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdoHeartbeat);
            this.Controls.Add(this.rdoWet);
            this.Controls.Add(this.rdoDry);
            this.Name = "LeakSensorChannels";
            this.Size = new System.Drawing.Size(206, 72);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
