using System;
using System.Drawing;
using System.Windows.Forms;


namespace ZennoNor.MeltaLia.DeviceUIElements
{
	partial class KeypadLincButtons : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
		
		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
            this._button8 = new System.Windows.Forms.CheckBox();
            this._button7 = new System.Windows.Forms.CheckBox();
            this._button6 = new System.Windows.Forms.CheckBox();
            this._button3 = new System.Windows.Forms.CheckBox();
            this._button4 = new System.Windows.Forms.CheckBox();
            this._button2 = new System.Windows.Forms.CheckBox();
            this._button5 = new System.Windows.Forms.CheckBox();
            this._button1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _button8
            // 
            this._button8.Appearance = System.Windows.Forms.Appearance.Button;
            this._button8.AutoEllipsis = true;
            this._button8.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button8.FlatAppearance.BorderSize = 2;
            this._button8.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button8.Location = new System.Drawing.Point(84, 162);
            this._button8.Name = "_button8";
            this._button8.Size = new System.Drawing.Size(72, 46);
            this._button8.TabIndex = 13;
            this._button8.Text = "Scene H";
            this._button8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button8.UseVisualStyleBackColor = true;
            this._button8.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button8.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button7
            // 
            this._button7.Appearance = System.Windows.Forms.Appearance.Button;
            this._button7.AutoEllipsis = true;
            this._button7.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button7.FlatAppearance.BorderSize = 2;
            this._button7.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button7.Location = new System.Drawing.Point(6, 162);
            this._button7.Name = "_button7";
            this._button7.Size = new System.Drawing.Size(72, 46);
            this._button7.TabIndex = 12;
            this._button7.Text = "Scene G";
            this._button7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button7.UseVisualStyleBackColor = true;
            this._button7.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button7.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button6
            // 
            this._button6.Appearance = System.Windows.Forms.Appearance.Button;
            this._button6.AutoEllipsis = true;
            this._button6.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button6.FlatAppearance.BorderSize = 2;
            this._button6.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button6.Location = new System.Drawing.Point(84, 110);
            this._button6.Name = "_button6";
            this._button6.Size = new System.Drawing.Size(72, 46);
            this._button6.TabIndex = 11;
            this._button6.Text = "Scene F";
            this._button6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button6.UseVisualStyleBackColor = true;
            this._button6.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button6.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button3
            // 
            this._button3.Appearance = System.Windows.Forms.Appearance.Button;
            this._button3.AutoEllipsis = true;
            this._button3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button3.FlatAppearance.BorderSize = 2;
            this._button3.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button3.Location = new System.Drawing.Point(6, 58);
            this._button3.Name = "_button3";
            this._button3.Size = new System.Drawing.Size(72, 46);
            this._button3.TabIndex = 10;
            this._button3.Text = "Scene C";
            this._button3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button3.UseVisualStyleBackColor = true;
            this._button3.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button3.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button4
            // 
            this._button4.Appearance = System.Windows.Forms.Appearance.Button;
            this._button4.AutoEllipsis = true;
            this._button4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button4.FlatAppearance.BorderSize = 2;
            this._button4.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button4.Location = new System.Drawing.Point(84, 58);
            this._button4.Name = "_button4";
            this._button4.Size = new System.Drawing.Size(72, 46);
            this._button4.TabIndex = 9;
            this._button4.Text = "Scene D";
            this._button4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button4.UseVisualStyleBackColor = true;
            this._button4.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button4.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button2
            // 
            this._button2.Appearance = System.Windows.Forms.Appearance.Button;
            this._button2.AutoEllipsis = true;
            this._button2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button2.FlatAppearance.BorderSize = 2;
            this._button2.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button2.Location = new System.Drawing.Point(84, 6);
            this._button2.Name = "_button2";
            this._button2.Size = new System.Drawing.Size(72, 46);
            this._button2.TabIndex = 7;
            this._button2.Text = "Scene B";
            this._button2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button2.UseVisualStyleBackColor = true;
            this._button2.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button2.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button5
            // 
            this._button5.Appearance = System.Windows.Forms.Appearance.Button;
            this._button5.AutoEllipsis = true;
            this._button5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button5.FlatAppearance.BorderSize = 2;
            this._button5.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button5.Location = new System.Drawing.Point(6, 110);
            this._button5.Name = "_button5";
            this._button5.Size = new System.Drawing.Size(72, 46);
            this._button5.TabIndex = 8;
            this._button5.Text = "Scene E";
            this._button5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button5.UseVisualStyleBackColor = true;
            this._button5.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button5.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button1
            // 
            this._button1.Appearance = System.Windows.Forms.Appearance.Button;
            this._button1.AutoEllipsis = true;
            this._button1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button1.FlatAppearance.BorderSize = 2;
            this._button1.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button1.Location = new System.Drawing.Point(6, 6);
            this._button1.Name = "_button1";
            this._button1.Size = new System.Drawing.Size(72, 46);
            this._button1.TabIndex = 6;
            this._button1.Text = "Scene A";
            this._button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button1.UseVisualStyleBackColor = true;
            this._button1.CheckStateChanged += new System.EventHandler(this._button_CheckStateChanged);
            this._button1.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // KeypadLincButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._button8);
            this.Controls.Add(this._button7);
            this.Controls.Add(this._button6);
            this.Controls.Add(this._button3);
            this.Controls.Add(this._button4);
            this.Controls.Add(this._button2);
            this.Controls.Add(this._button5);
            this.Controls.Add(this._button1);
            this.Name = "KeypadLincButtons";
            this.Size = new System.Drawing.Size(163, 215);
            this.ResumeLayout(false);

        }
		
		#endregion
        private System.Windows.Forms.CheckBox _button8;
        private System.Windows.Forms.CheckBox _button7;
        private System.Windows.Forms.CheckBox _button6;
        private System.Windows.Forms.CheckBox _button3;
        private System.Windows.Forms.CheckBox _button4;
        private System.Windows.Forms.CheckBox _button2;
        private System.Windows.Forms.CheckBox _button5;
        private System.Windows.Forms.CheckBox _button1;
    }
}
