namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
	partial class UpdateForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateForm));
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbl = new System.Windows.Forms.Label();
			this.cboDrives = new System.Windows.Forms.ComboBox();
			this.btnDeploy = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.lblPercentage = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(324, 132);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
			// 
			// lbl
			// 
			this.lbl.AutoSize = true;
			this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl.Location = new System.Drawing.Point(9, 12);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(297, 13);
			this.lbl.TabIndex = 2;
			this.lbl.Text = "Please connect TouchLinc to computer using the USB cable.";
			// 
			// cboDrives
			// 
			this.cboDrives.FormattingEnabled = true;
			this.cboDrives.Location = new System.Drawing.Point(11, 127);
			this.cboDrives.Name = "cboDrives";
			this.cboDrives.Size = new System.Drawing.Size(145, 21);
			this.cboDrives.TabIndex = 4;
			this.cboDrives.Visible = false;
			this.cboDrives.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CboDrivesKeyDown);
			// 
			// btnDeploy
			// 
			this.btnDeploy.Location = new System.Drawing.Point(81, 157);
			this.btnDeploy.Name = "btnDeploy";
			this.btnDeploy.Size = new System.Drawing.Size(75, 23);
			this.btnDeploy.TabIndex = 4;
			this.btnDeploy.Text = "Upload";
			this.btnDeploy.UseVisualStyleBackColor = true;
			this.btnDeploy.Visible = false;
			this.btnDeploy.Click += new System.EventHandler(this.BtnCopyClick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.InitialImage = global::ZennoNor.MeltaLia.Properties.Resources.Symbol_Check_32x32_32;
			this.pictureBox1.Location = new System.Drawing.Point(324, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(45, 36);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(11, 86);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(388, 23);
			this.progressBar1.TabIndex = 6;
			// 
			// lblPercentage
			// 
			this.lblPercentage.AutoSize = true;
			this.lblPercentage.Location = new System.Drawing.Point(364, 70);
			this.lblPercentage.Name = "lblPercentage";
			this.lblPercentage.Size = new System.Drawing.Size(10, 13);
			this.lblPercentage.TabIndex = 7;
			this.lblPercentage.Text = " ";
			// 
			// UpdateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(411, 191);
			this.Controls.Add(this.lblPercentage);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.cboDrives);
			this.Controls.Add(this.btnDeploy);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.btnCancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UpdateForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Update TouchLinc";
			this.Load += new System.EventHandler(this.DeployFormLoad);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.ComboBox cboDrives;
		private System.Windows.Forms.Button btnDeploy;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label lblPercentage;
	}
}
