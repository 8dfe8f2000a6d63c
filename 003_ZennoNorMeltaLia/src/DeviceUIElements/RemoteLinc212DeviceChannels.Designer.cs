namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class RemoteLinc212DeviceChannels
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
            this.rl2Buttons12 = new RemoteLinc212Buttons();
            this.SuspendLayout();
            // 
            // rl2Buttons12
            // 
            this.rl2Buttons12.AutoSize = true;
            this.rl2Buttons12.BackColor = System.Drawing.Color.White;
            this.rl2Buttons12.Location = new System.Drawing.Point(3, 3);
            this.rl2Buttons12.Name = "rl2Buttons12";
            this.rl2Buttons12.Padding = new System.Windows.Forms.Padding(2);
            this.rl2Buttons12.Size = new System.Drawing.Size(76, 151);
            this.rl2Buttons12.TabIndex = 0;
            this.rl2Buttons12.SelectionChanged += new System.EventHandler(this.ButtonSelectionChanged);
            // 
            // RemoteLinc212DeviceChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.rl2Buttons12);
            this.Name = "RemoteLinc212DeviceChannels";
            this.Size = new System.Drawing.Size(82, 157);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected RemoteLinc212Buttons rl2Buttons12;
    }
}
