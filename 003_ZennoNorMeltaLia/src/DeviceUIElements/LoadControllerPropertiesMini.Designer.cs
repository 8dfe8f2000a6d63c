using System.ComponentModel;
using System.Windows.Forms;
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class LoadControllerPropertiesMini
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
            this.gbxSettings = new System.Windows.Forms.GroupBox();
            this.chkEnableLoadSense = new System.Windows.Forms.CheckBox();
            this.gbxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxSettings
            // 
            this.gbxSettings.Controls.Add(this.chkEnableLoadSense);
            this.gbxSettings.Location = new System.Drawing.Point(3, 3);
            this.gbxSettings.Name = "gbxSettings";
            this.gbxSettings.Size = new System.Drawing.Size(468, 57);
            this.gbxSettings.TabIndex = 0;
            this.gbxSettings.TabStop = false;
            this.gbxSettings.Text = "Local Settings";
            // 
            // chkEnableLoadSense
            // 
            this.chkEnableLoadSense.AutoSize = true;
            this.chkEnableLoadSense.Location = new System.Drawing.Point(15, 27);
            this.chkEnableLoadSense.Name = "chkEnableLoadSense";
            this.chkEnableLoadSense.Size = new System.Drawing.Size(447, 17);
            this.chkEnableLoadSense.TabIndex = 2;
            this.chkEnableLoadSense.Text = "Enable Load Off Notification   (Select to utilize Load Off Notification; deselect to disable it)";
            this.chkEnableLoadSense.UseVisualStyleBackColor = true;
            this.chkEnableLoadSense.Click += new System.EventHandler(this.chkEnableLoadSense_Click);
            // 
            // LoadControllerPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxSettings);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.Name = "LoadControllerPropertiesMini";
            this.Size = new System.Drawing.Size(472, 61);
            this.gbxSettings.ResumeLayout(false);
            this.gbxSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox gbxSettings;
        private CheckBox chkEnableLoadSense;
    }
}
