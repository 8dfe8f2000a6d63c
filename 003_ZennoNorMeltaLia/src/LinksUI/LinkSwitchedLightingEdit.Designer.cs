namespace ZennoNor.MeltaLia.LinksUI
{
    partial class LinkSwitchedLightingEdit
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
			this._rdoOff = new System.Windows.Forms.RadioButton();
			this._rdoOn = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.Label lblOnLevelEdit = new System.Windows.Forms.Label();
			this._pnlContent.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlContent
			// 
			this._pnlContent.Controls.Add(this.tableLayoutPanel1);
			this._pnlContent.Location = new System.Drawing.Point(0, 0);
			this._pnlContent.Size = new System.Drawing.Size(135, 26);
			// 
			// lblOnLevelEdit
			// 
			lblOnLevelEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			lblOnLevelEdit.AutoSize = true;
			lblOnLevelEdit.Location = new System.Drawing.Point(3, 5);
			lblOnLevelEdit.Name = "lblOnLevelEdit";
			lblOnLevelEdit.Size = new System.Drawing.Size(36, 13);
			lblOnLevelEdit.TabIndex = 0;
			lblOnLevelEdit.Text = "Level:";
			// 
			// _rdoOff
			// 
			this._rdoOff.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rdoOff.AutoSize = true;
			this._rdoOff.Location = new System.Drawing.Point(90, 3);
			this._rdoOff.Name = "_rdoOff";
			this._rdoOff.Size = new System.Drawing.Size(39, 17);
			this._rdoOff.TabIndex = 2;
			this._rdoOff.TabStop = true;
			this._rdoOff.Text = "Off";
			this._rdoOff.UseVisualStyleBackColor = true;
			// 
			// _rdoOn
			// 
			this._rdoOn.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._rdoOn.AutoSize = true;
			this._rdoOn.Location = new System.Drawing.Point(45, 3);
			this._rdoOn.Name = "_rdoOn";
			this._rdoOn.Size = new System.Drawing.Size(39, 17);
			this._rdoOn.TabIndex = 1;
			this._rdoOn.TabStop = true;
			this._rdoOn.Text = "On";
			this._rdoOn.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(lblOnLevelEdit, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._rdoOff, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this._rdoOn, 1, 0);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(132, 23);
			this.tableLayoutPanel1.TabIndex = 7;
			// 
			// LinkSwitchedLightingEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "LinkSwitchedLightingEdit";
			this.Padding = new System.Windows.Forms.Padding(0);
			this.Size = new System.Drawing.Size(223, 26);
			this._pnlContent.ResumeLayout(false);
			this._pnlContent.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        #endregion

		private System.Windows.Forms.RadioButton _rdoOff;
		private System.Windows.Forms.RadioButton _rdoOn;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    }
}
