namespace ZennoNor.MeltaLia.LinksUI
{
    partial class LinkDimmableLightingEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._olSelector = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this._rrSelector = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label lblRampRateEdit;
            System.Windows.Forms.Label lblLevelEdit;
            this._pnlContent.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // _pnlContent
            //
            this._pnlContent.Controls.Add(this.tableLayoutPanel1);
            this._pnlContent.Location = new System.Drawing.Point(0, 0);
            this._pnlContent.Size = new System.Drawing.Size(276, 30);
            //
            // lblRampRateEdit
            // 
            lblRampRateEdit = new System.Windows.Forms.Label();
            lblRampRateEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblRampRateEdit.AutoSize = true;
            lblRampRateEdit.Location = new System.Drawing.Point(101, 7);
            lblRampRateEdit.Name = "lblRampRateEdit";
            lblRampRateEdit.Size = new System.Drawing.Size(64, 13);
            lblRampRateEdit.TabIndex = 2;
            lblRampRateEdit.Text = "Ramp Rate:";
            //
            // lblLevelEdit
            // 
            lblLevelEdit = new System.Windows.Forms.Label();
            lblLevelEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblLevelEdit.AutoSize = true;
            lblLevelEdit.Location = new System.Drawing.Point(3, 7);
            lblLevelEdit.Name = "lblLevelEdit";
            lblLevelEdit.Size = new System.Drawing.Size(36, 13);
            lblLevelEdit.TabIndex = 0;
            lblLevelEdit.Text = "Level:";
            // 
            // _olSelector
            // 
            this._olSelector.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._olSelector.DisplayMember = "DisplayName";
            this._olSelector.FormattingEnabled = true;
            this._olSelector.Location = new System.Drawing.Point(45, 3);
            this._olSelector.Name = "_olSelector";
            this._olSelector.SelectedLevel = null;
            this._olSelector.Size = new System.Drawing.Size(50, 21);
            this._olSelector.TabIndex = 1;
            // 
            // _rrSelector
            // 
            this._rrSelector.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rrSelector.DisplayMember = "FriendlyName";
            this._rrSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._rrSelector.FormattingEnabled = true;
            this._rrSelector.Location = new System.Drawing.Point(171, 3);
            this._rrSelector.Name = "_rrSelector";
            this._rrSelector.SelectedRate = null;
            this._rrSelector.Size = new System.Drawing.Size(99, 21);
            this._rrSelector.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(lblLevelEdit, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._rrSelector, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this._olSelector, 1, 0);
            this.tableLayoutPanel1.Controls.Add(lblRampRateEdit, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(273, 27);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // LinkDimmableLightingEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LinkDimmableLightingEdit";
            this.Padding = new System.Windows.Forms.Padding(0);
            this.Size = new System.Drawing.Size(364, 30);
            this._pnlContent.ResumeLayout(false);
            this._pnlContent.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZennoNor.MeltaLia.UIElements.OnLevelSelector _olSelector;
        private ZennoNor.MeltaLia.UIElements.RampRateSelector _rrSelector;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
