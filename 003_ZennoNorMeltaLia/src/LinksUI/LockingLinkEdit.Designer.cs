namespace ZennoNor.MeltaLia.LinksUI
{
    partial class LockingLinkEdit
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
			this.lblCommand = new System.Windows.Forms.Label();
			this.rdoLock = new System.Windows.Forms.RadioButton();
			this.rdoUnlock = new System.Windows.Forms.RadioButton();
			this.chkReverse = new System.Windows.Forms.CheckBox();
			this.rdoBoth = new System.Windows.Forms.RadioButton();
			this._pnlContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlContent
			// 
			this._pnlContent.Controls.Add(this.rdoBoth);
			this._pnlContent.Controls.Add(this.chkReverse);
			this._pnlContent.Controls.Add(this.rdoUnlock);
			this._pnlContent.Controls.Add(this.rdoLock);
			this._pnlContent.Controls.Add(this.lblCommand);
			this._pnlContent.Location = new System.Drawing.Point(0, 0);
			this._pnlContent.Size = new System.Drawing.Size(376, 44);
			// 
			// lblCommand
			// 
			this.lblCommand.AutoSize = true;
			this.lblCommand.Location = new System.Drawing.Point(3, 2);
			this.lblCommand.Name = "lblCommand";
			this.lblCommand.Size = new System.Drawing.Size(45, 13);
			this.lblCommand.TabIndex = 0;
			this.lblCommand.Text = "Link to: ";
			// 
			// rdoLock
			// 
			this.rdoLock.AutoSize = true;
			this.rdoLock.Location = new System.Drawing.Point(53, 0);
			this.rdoLock.Name = "rdoLock";
			this.rdoLock.Size = new System.Drawing.Size(71, 17);
			this.rdoLock.TabIndex = 1;
			this.rdoLock.TabStop = true;
			this.rdoLock.Text = "Lock only";
			this.rdoLock.UseVisualStyleBackColor = true;
			// 
			// rdoUnlock
			// 
			this.rdoUnlock.AutoSize = true;
			this.rdoUnlock.Location = new System.Drawing.Point(130, 0);
			this.rdoUnlock.Name = "rdoUnlock";
			this.rdoUnlock.Size = new System.Drawing.Size(81, 17);
			this.rdoUnlock.TabIndex = 2;
			this.rdoUnlock.TabStop = true;
			this.rdoUnlock.Text = "Unlock only";
			this.rdoUnlock.UseVisualStyleBackColor = true;
			// 
			// chkReverse
			// 
			this.chkReverse.AutoSize = true;
			this.chkReverse.Location = new System.Drawing.Point(53, 18);
			this.chkReverse.Name = "chkReverse";
			this.chkReverse.Size = new System.Drawing.Size(113, 17);
			this.chkReverse.TabIndex = 3;
			this.chkReverse.Text = "Reverse operation";
			this.chkReverse.UseVisualStyleBackColor = true;
			// 
			// rdoBoth
			// 
			this.rdoBoth.AutoSize = true;
			this.rdoBoth.Location = new System.Drawing.Point(217, 0);
			this.rdoBoth.Name = "rdoBoth";
			this.rdoBoth.Size = new System.Drawing.Size(132, 17);
			this.rdoBoth.TabIndex = 4;
			this.rdoBoth.TabStop = true;
			this.rdoBoth.Text = "Both Lock and Unlock";
			this.rdoBoth.UseVisualStyleBackColor = true;
			// 
			// LockingLinkEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(464, 44);
			this.Name = "LockingLinkEdit";
			this.Padding = new System.Windows.Forms.Padding(0);
			this.Size = new System.Drawing.Size(464, 44);
			this._pnlContent.ResumeLayout(false);
			this._pnlContent.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        #endregion

        private System.Windows.Forms.RadioButton rdoUnlock;
        private System.Windows.Forms.RadioButton rdoLock;
        private System.Windows.Forms.Label lblCommand;
        private System.Windows.Forms.CheckBox chkReverse;
        private System.Windows.Forms.RadioButton rdoBoth;
    }
}
