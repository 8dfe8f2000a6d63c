namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class PlmControlMini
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
            this.label1 = new System.Windows.Forms.Label();
            this.txtChannelName = new System.Windows.Forms.TextBox();
            this._directControl = new DirectControlUI();
            this._channelSelector = new PLMChannelSelector();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(271, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Scene Name:";
            // 
            // txtChannelName
            // 
            this.txtChannelName.Location = new System.Drawing.Point(349, 9);
            this.txtChannelName.Name = "txtChannelName";
            this.txtChannelName.Size = new System.Drawing.Size(165, 20);
            this.txtChannelName.TabIndex = 7;
            this.txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
            // 
            // _directControl
            // 
            this._directControl.AutoRespond = true;
            this._directControl.AutoSize = true;
            this._directControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._directControl.Channel = null;
            this._directControl.Location = new System.Drawing.Point(274, 47);
            this._directControl.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
            this._directControl.Name = "_directControl";
            this._directControl.ScriptingNode = null;
            this._directControl.Size = new System.Drawing.Size(417, 127);
            this._directControl.TabIndex = 5;
            // 
            // _channelSelector
            // 
            this._channelSelector.Location = new System.Drawing.Point(3, 9);
            this._channelSelector.Name = "_channelSelector";
            this._channelSelector.PLM = null;
            this._channelSelector.Size = new System.Drawing.Size(260, 304);
            this._channelSelector.TabIndex = 6;
            this._channelSelector.SelectionChanged += new System.EventHandler(this._channelSelector_SelectionChanged);
            // 
            // PlmControlMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtChannelName);
            this.Controls.Add(this._directControl);
            this.Controls.Add(this._channelSelector);
            this.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.Name = "PlmControlMini";
            this.Size = new System.Drawing.Size(609, 315);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DirectControlUI _directControl;
        private PLMChannelSelector _channelSelector;
        private System.Windows.Forms.TextBox txtChannelName;
        private System.Windows.Forms.Label label1;

    }
}
