namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class GenericDeviceDirectControl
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
            this._pbxImage = new System.Windows.Forms.PictureBox();
            this._directControl = new ZennoNor.MeltaLia.DeviceUIElements.DirectControlUI();
            this._statusDisplay = new ZennoNor.MeltaLia.DeviceUIElements.DeviceStatusDisplay();
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // _pbxImage
            // 
            this._pbxImage.Image = global::ZennoNor.MeltaLia.Properties.Resources.Insteon_64x64;
            this._pbxImage.Location = new System.Drawing.Point(3, 46);
            this._pbxImage.Name = "_pbxImage";
            this._pbxImage.Size = new System.Drawing.Size(64, 64);
            this._pbxImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._pbxImage.TabIndex = 4;
            this._pbxImage.TabStop = false;
            // 
            // _directControl
            // 
            this._directControl.AutoRespond = true;
            this._directControl.AutoSize = true;
            this._directControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._directControl.Channel = null;
            this._directControl.Location = new System.Drawing.Point(73, 121);
            this._directControl.Name = "_directControl";
            this._directControl.ScriptingNode = null;
            this._directControl.Size = new System.Drawing.Size(417, 127);
            this._directControl.TabIndex = 5;
            // 
            // _statusDisplay
            // 
            this._statusDisplay.AutoSize = true;
            this._statusDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._statusDisplay.Location = new System.Drawing.Point(73, 43);
            this._statusDisplay.Name = "_statusDisplay";
            this._statusDisplay.Size = new System.Drawing.Size(294, 72);
            this._statusDisplay.StatusDescription = "";
            this._statusDisplay.StatusText = "Unknown";
            this._statusDisplay.TabIndex = 6;
            // 
            // GenericDeviceDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._directControl);
            this.Controls.Add(this._statusDisplay);
            this.Controls.Add(this._pbxImage);
            this.MinimumSize = new System.Drawing.Size(360, 230);
            this.Name = "GenericDeviceDirectControl";
            this.Controls.SetChildIndex(this._pbxImage, 0);
            this.Controls.SetChildIndex(this._statusDisplay, 0);
            this.Controls.SetChildIndex(this._directControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this._pbxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox _pbxImage;
        private DirectControlUI _directControl;
        private DeviceStatusDisplay _statusDisplay;

    }
}
