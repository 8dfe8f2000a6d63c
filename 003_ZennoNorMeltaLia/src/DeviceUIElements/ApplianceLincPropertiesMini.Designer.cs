using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements {
    public partial class ApplianceLincPropertiesMini {

        private System.ComponentModel.IContainer components;

        #region Designer generated code

        private void InitializeComponent() {
            this.gbxProperties = new System.Windows.Forms.GroupBox();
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
            this.gbxProperties.Controls.Add(this.lblTimestamp);
            this.gbxProperties.Controls.Add(this.btnRefresh);
            this.gbxProperties.Controls.Add(this.chkBlinkOnTx);
            this.gbxProperties.Controls.Add(this.chkEnableLED);
            this.gbxProperties.Controls.Add(this.chkProgrammingLock);
            this.gbxProperties.Location = new System.Drawing.Point(0, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(559, 102);
            this.gbxProperties.TabIndex = 2;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(222, 78);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(220, 16);
            this.lblTimestamp.TabIndex = 12;
            this.lblTimestamp.Text = "Last update: Unknown";
            this.lblTimestamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(446, 72);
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
            // ApplianceLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.Name = "ApplianceLincPropertiesMini";
            this.Size = new System.Drawing.Size(559, 105);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private GroupBox gbxProperties;
        private Label lblTimestamp;
        private Button btnRefresh;
        private CheckBox chkBlinkOnTx;
        private CheckBox chkEnableLED;
        private CheckBox chkProgrammingLock;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
