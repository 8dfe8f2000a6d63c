using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class TriggerLincPropertiesMini
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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
            this.label2 = new System.Windows.Forms.Label();
            this.lblLastHeartbeatTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Last Heartbeat Received:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblLastHeartbeatTime
            // 
            this.lblLastHeartbeatTime.AutoSize = true;
            this.lblLastHeartbeatTime.Location = new System.Drawing.Point(198, 9);
            this.lblLastHeartbeatTime.Name = "lblLastHeartbeatTime";
            this.lblLastHeartbeatTime.Size = new System.Drawing.Size(53, 13);
            this.lblLastHeartbeatTime.TabIndex = 24;
            this.lblLastHeartbeatTime.Text = "Unknown";
            this.lblLastHeartbeatTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TriggerLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblLastHeartbeatTime);
            this.Name = "TriggerLincPropertiesMini";
            this.Size = new System.Drawing.Size(701, 503);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Label label2;
        private Label lblLastHeartbeatTime;


    }
}
