namespace ZennoNor.TouchLinc
{
	partial class UploadFormWifi
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadFormWifi));
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbl = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btnOpenCableForm = new System.Windows.Forms.Button();
			this.btnRetry = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(324, 137);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbl
			// 
			this.lbl.AutoSize = true;
			this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbl.Location = new System.Drawing.Point(9, 11);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(297, 13);
			this.lbl.TabIndex = 2;
			this.lbl.Text = "Please connect TouchLinc to computer using the USB cable.";
			// 
			// pictureBox1
			// 
			this.pictureBox1.InitialImage = global::ZennoNor.MeltaLia.Properties.Resources.Symbol_Check_32x32_32;
			this.pictureBox1.Location = new System.Drawing.Point(350, 9);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(45, 36);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(11, 98);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(388, 23);
			this.progressBar1.TabIndex = 6;
			// 
			// btnOpenCableForm
			// 
			this.btnOpenCableForm.Location = new System.Drawing.Point(200, 137);
			this.btnOpenCableForm.Name = "btnOpenCableForm";
			this.btnOpenCableForm.Size = new System.Drawing.Size(118, 23);
			this.btnOpenCableForm.TabIndex = 7;
			this.btnOpenCableForm.Text = "Save By USB Cable";
			this.btnOpenCableForm.UseVisualStyleBackColor = true;
			this.btnOpenCableForm.Click += new System.EventHandler(this.btnOpenCableForm_Click);
			// 
			// btnRetry
			// 
			this.btnRetry.Location = new System.Drawing.Point(119, 137);
			this.btnRetry.Name = "btnRetry";
			this.btnRetry.Size = new System.Drawing.Size(75, 23);
			this.btnRetry.TabIndex = 8;
			this.btnRetry.Text = "Retry";
			this.btnRetry.UseVisualStyleBackColor = true;
			this.btnRetry.Visible = false;
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// UploadFormWifi
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(411, 169);
			this.Controls.Add(this.btnRetry);
			this.Controls.Add(this.btnOpenCableForm);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.lbl);
			this.Controls.Add(this.btnCancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UploadFormWifi";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Saving To TouchLinc";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UploadFormWifi_FormClosing);
			this.Load += new System.EventHandler(this.DeployForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		public System.Windows.Forms.Button btnOpenCableForm;
		private System.Windows.Forms.Button btnRetry;
	}
}
