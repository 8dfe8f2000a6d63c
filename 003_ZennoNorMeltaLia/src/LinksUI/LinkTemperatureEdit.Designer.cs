namespace ZennoNor.MeltaLia.LinksUI
{
    partial class LinkTemperatureEdit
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
			this.temeratureSelector1 = new ZennoNor.MeltaLia.UIElements.TemeratureSelector();
			this._coolSelector = new ZennoNor.MeltaLia.UIElements.TemeratureSelector();
			this._heatSelector = new ZennoNor.MeltaLia.UIElements.TemeratureSelector();
			this._modeSelector = new ZennoNor.MeltaLia.UIElements.ThermostatModeSelector();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.chkLinkToOff = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Label lblHeatTempEdit = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblCoolTempEdit = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblModeEdit = new System.Windows.Forms.Label();
			this._pnlContent.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnlContent
			// 
			this._pnlContent.Controls.Add(this.tableLayoutPanel1);
			this._pnlContent.Location = new System.Drawing.Point(0, 0);
			this._pnlContent.Size = new System.Drawing.Size(404, 55);
			// 
			// lblHeatTempEdit
			// 
			lblHeatTempEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			lblHeatTempEdit.AutoSize = true;
			lblHeatTempEdit.Location = new System.Drawing.Point(273, 7);
			lblHeatTempEdit.Name = "lblHeatTempEdit";
			lblHeatTempEdit.Size = new System.Drawing.Size(69, 13);
			lblHeatTempEdit.TabIndex = 4;
			lblHeatTempEdit.Text = "Heat Setting:";
			// 
			// lblCoolTempEdit
			// 
			lblCoolTempEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			lblCoolTempEdit.AutoSize = true;
			lblCoolTempEdit.Location = new System.Drawing.Point(144, 7);
			lblCoolTempEdit.Name = "lblCoolTempEdit";
			lblCoolTempEdit.Size = new System.Drawing.Size(67, 13);
			lblCoolTempEdit.TabIndex = 2;
			lblCoolTempEdit.Text = "Cool Setting:";
			// 
			// lblModeEdit
			// 
			lblModeEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
			lblModeEdit.AutoSize = true;
			lblModeEdit.Location = new System.Drawing.Point(3, 7);
			lblModeEdit.Name = "lblModeEdit";
			lblModeEdit.Size = new System.Drawing.Size(37, 13);
			lblModeEdit.TabIndex = 0;
			lblModeEdit.Text = "Mode:";
			// 
			// temeratureSelector1
			// 
			this.temeratureSelector1.DisplayMember = "DisplayName";
			this.temeratureSelector1.FormattingEnabled = true;
			this.temeratureSelector1.Location = new System.Drawing.Point(38, 4);
			this.temeratureSelector1.Margin = new System.Windows.Forms.Padding(0);
			this.temeratureSelector1.Name = "temeratureSelector1";
			this.temeratureSelector1.SelectedTemperature = null;
			this.temeratureSelector1.Size = new System.Drawing.Size(121, 21);
			this.temeratureSelector1.TabIndex = 0;
			// 
			// _coolSelector
			// 
			this._coolSelector.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._coolSelector.DisplayMember = "DisplayName";
			this._coolSelector.FormattingEnabled = true;
			this._coolSelector.Location = new System.Drawing.Point(217, 3);
			this._coolSelector.Name = "_coolSelector";
			this._coolSelector.SelectedTemperature = null;
			this._coolSelector.Size = new System.Drawing.Size(50, 21);
			this._coolSelector.TabIndex = 3;
			this._coolSelector.SelectionChangeCommitted += new System.EventHandler(this._coolSelector_SelectionChangeCommitted);
			// 
			// _heatSelector
			// 
			this._heatSelector.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._heatSelector.DisplayMember = "DisplayName";
			this._heatSelector.FormattingEnabled = true;
			this._heatSelector.Location = new System.Drawing.Point(348, 3);
			this._heatSelector.Name = "_heatSelector";
			this._heatSelector.SelectedTemperature = null;
			this._heatSelector.Size = new System.Drawing.Size(50, 21);
			this._heatSelector.TabIndex = 5;
			this._heatSelector.SelectionChangeCommitted += new System.EventHandler(this._heatSelector_SelectionChangeCommitted);
			// 
			// _modeSelector
			// 
			this._modeSelector.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._modeSelector.DisplayMember = "DisplayName";
			this._modeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._modeSelector.FormattingEnabled = true;
			this._modeSelector.Location = new System.Drawing.Point(46, 3);
			this._modeSelector.Name = "_modeSelector";
			this._modeSelector.Size = new System.Drawing.Size(92, 21);
			this._modeSelector.TabIndex = 1;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 6;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(lblModeEdit, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this._heatSelector, 5, 0);
			this.tableLayoutPanel1.Controls.Add(this._coolSelector, 3, 0);
			this.tableLayoutPanel1.Controls.Add(lblHeatTempEdit, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this._modeSelector, 1, 0);
			this.tableLayoutPanel1.Controls.Add(lblCoolTempEdit, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.chkLinkToOff, 1, 1);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(401, 52);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// chkLinkToOff
			// 
			this.chkLinkToOff.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.chkLinkToOff, 4);
			this.chkLinkToOff.Location = new System.Drawing.Point(46, 30);
			this.chkLinkToOff.Name = "chkLinkToOff";
			this.chkLinkToOff.Size = new System.Drawing.Size(98, 17);
			this.chkLinkToOff.TabIndex = 6;
			this.chkLinkToOff.Text = "Respond to Off";
			this.chkLinkToOff.UseVisualStyleBackColor = true;
			// 
			// LinkTemperatureEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.temeratureSelector1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "LinkTemperatureEdit";
			this.Padding = new System.Windows.Forms.Padding(0);
			this.Size = new System.Drawing.Size(492, 55);
			this.Controls.SetChildIndex(this.temeratureSelector1, 0);
			this.Controls.SetChildIndex(this._pnlContent, 0);
			this._pnlContent.ResumeLayout(false);
			this._pnlContent.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
        }

        #endregion

		private ZennoNor.MeltaLia.UIElements.TemeratureSelector temeratureSelector1;
		private ZennoNor.MeltaLia.UIElements.TemeratureSelector _coolSelector;
		private ZennoNor.MeltaLia.UIElements.TemeratureSelector _heatSelector;
		private ZennoNor.MeltaLia.UIElements.ThermostatModeSelector _modeSelector;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.CheckBox chkLinkToOff;
    }
}
