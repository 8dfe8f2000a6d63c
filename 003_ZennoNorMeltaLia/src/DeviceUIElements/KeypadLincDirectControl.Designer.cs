using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class KeypadLincDirectControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
            {
            if( disposing )
                {
                if (components != null)
                    {
                    components.Dispose();
                    }
                }
            base.Dispose( disposing );
	        }


		private System.ComponentModel.IContainer components;
		private KeypadLincButtons _buttons;
        private DirectControlUI _directControl;
        private System.Windows.Forms.TableLayoutPanel _tableMain;
        private DeviceStatusDisplay _statusDisplay;

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		    {
            this._buttons = new KeypadLincButtons();
            this._directControl = new DirectControlUI();
            this._tableMain = new System.Windows.Forms.TableLayoutPanel();
            this._statusDisplay = new DeviceStatusDisplay();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._tableMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonMargin = 1;
            this._buttons.KeypadLinc = null;
            this._buttons.Location = new System.Drawing.Point(3, 81);
            this._buttons.Name = "_buttons";
            this._buttons.RadioStyleBehavior = true;
            this._buttons.Ratio = 2D;
            this._buttons.SixButton = false;
            this._buttons.Size = new System.Drawing.Size(270, 286);
            this._buttons.TabIndex = 1;
            this._buttons.ThreeState = false;
            this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
            // 
            // _directControl
            // 
            this._directControl.AutoRespond = true;
            this._directControl.AutoSize = true;
            this._directControl.AutoSizeMode=AutoSizeMode.GrowAndShrink;
            this._directControl.Channel = null;
            this._directControl.Location = new System.Drawing.Point(279, 81);
            this._directControl.Name = "_directControl";
            this._directControl.ScriptingNode = null;
            this._directControl.Size = new System.Drawing.Size(417, 127);
            this._directControl.TabIndex = 2;
            // 
            // _tableMain
            // 
            this._tableMain.ColumnCount = 2;
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.Controls.Add(this._buttons, 0, 1);
            this._tableMain.Controls.Add(this._directControl, 1, 1);
            this._tableMain.Controls.Add(this._statusDisplay, 1, 0);
            this._tableMain.Controls.Add(this.pictureBox1, 0, 0);
            this._tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableMain.Location = new System.Drawing.Point(0, 40);
            this._tableMain.Name = "_tableMain";
            this._tableMain.RowCount = 2;
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._tableMain.Size = new System.Drawing.Size(763, 486);
            this._tableMain.TabIndex = 3;
            // 
            // _statusDisplay
            // 
            this._statusDisplay.AutoSize = true;
            this._statusDisplay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._statusDisplay.Location = new System.Drawing.Point(279, 3);
            this._statusDisplay.Name = "_statusDisplay";
            this._statusDisplay.Size = new System.Drawing.Size(294, 72);
            this._statusDisplay.StatusDescription = "asdfasfasfasdfasdf";
            this._statusDisplay.StatusText = "Unknown";
            this._statusDisplay.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoNor.MeltaLia.Properties.Resources.keypadlinc8_64x64;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // KeypadLincDirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._tableMain);
            this.MinimumSize = new System.Drawing.Size(530, 350);
            this.Name = "KeypadLincDirectControl";
            this.Size = new System.Drawing.Size(763, 526);
            this.Controls.SetChildIndex(this._tableMain, 0);
            this._tableMain.ResumeLayout(false);
            this._tableMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
