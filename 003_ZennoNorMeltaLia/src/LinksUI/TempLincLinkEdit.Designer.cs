using System.Windows.Forms;

namespace ZennoNor.MeltaLia.LinksUI {
    public partial class TempLincLinkEdit {

        private System.ComponentModel.IContainer components;

        #region Designer generated code

        private void InitializeComponent() {
            this.chkLinkToOff = new System.Windows.Forms.CheckBox();
            this.lblHeatSetPoint = new System.Windows.Forms.Label();
            this.lblThermoMode = new System.Windows.Forms.Label();
            this.cbxCoolSetPoint = new System.Windows.Forms.ComboBox();
            this.cbxHeatSetPoint = new System.Windows.Forms.ComboBox();
            this.lblCoolSetPoint = new System.Windows.Forms.Label();
            this.chkEnergyMode = new System.Windows.Forms.CheckBox();
            this.lblFanMode = new System.Windows.Forms.Label();
            this.cbxFanMode = new System.Windows.Forms.ComboBox();
            this.cbxThermoMode = new System.Windows.Forms.ComboBox();
            this._pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlContent
            // 
            this._pnlContent.Controls.Add(this.lblHeatSetPoint);
            this._pnlContent.Controls.Add(this.lblThermoMode);
            this._pnlContent.Controls.Add(this.cbxCoolSetPoint);
            this._pnlContent.Controls.Add(this.cbxHeatSetPoint);
            this._pnlContent.Controls.Add(this.lblCoolSetPoint);
            this._pnlContent.Controls.Add(this.chkEnergyMode);
            this._pnlContent.Controls.Add(this.lblFanMode);
            this._pnlContent.Controls.Add(this.cbxFanMode);
            this._pnlContent.Controls.Add(this.cbxThermoMode);
            this._pnlContent.Controls.Add(this.chkLinkToOff);
            this._pnlContent.Size = new System.Drawing.Size(400, 53);
            // 
            // chkLinkToOff
            // 
            this.chkLinkToOff.AutoSize = true;
            this.chkLinkToOff.Location = new System.Drawing.Point(149, 33);
            this.chkLinkToOff.Name = "chkLinkToOff";
            this.chkLinkToOff.Size = new System.Drawing.Size(98, 17);
            this.chkLinkToOff.TabIndex = 6;
            this.chkLinkToOff.Text = "Respond to Off";
            this.chkLinkToOff.UseVisualStyleBackColor = true;
            // 
            // lblHeatSetPoint
            // 
            this.lblHeatSetPoint.AutoSize = true;
            this.lblHeatSetPoint.Location = new System.Drawing.Point(273, 6);
            this.lblHeatSetPoint.Name = "lblHeatSetPoint";
            this.lblHeatSetPoint.Size = new System.Drawing.Size(79, 13);
            this.lblHeatSetPoint.TabIndex = 17;
            this.lblHeatSetPoint.Text = "Heat Set Point:";
            // 
            // lblThermoMode
            // 
            this.lblThermoMode.AutoSize = true;
            this.lblThermoMode.Location = new System.Drawing.Point(4, 6);
            this.lblThermoMode.Name = "lblThermoMode";
            this.lblThermoMode.Size = new System.Drawing.Size(37, 13);
            this.lblThermoMode.TabIndex = 14;
            this.lblThermoMode.Text = "Mode:";
            // 
            // cbxCoolSetPoint
            // 
            this.cbxCoolSetPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCoolSetPoint.FormattingEnabled = true;
            this.cbxCoolSetPoint.Location = new System.Drawing.Point(229, 3);
            this.cbxCoolSetPoint.Name = "cbxCoolSetPoint";
            this.cbxCoolSetPoint.Size = new System.Drawing.Size(39, 21);
            this.cbxCoolSetPoint.TabIndex = 20;
            // 
            // cbxHeatSetPoint
            // 
            this.cbxHeatSetPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxHeatSetPoint.FormattingEnabled = true;
            this.cbxHeatSetPoint.Location = new System.Drawing.Point(358, 3);
            this.cbxHeatSetPoint.Name = "cbxHeatSetPoint";
            this.cbxHeatSetPoint.Size = new System.Drawing.Size(36, 21);
            this.cbxHeatSetPoint.TabIndex = 21;
            // 
            // lblCoolSetPoint
            // 
            this.lblCoolSetPoint.AutoSize = true;
            this.lblCoolSetPoint.Location = new System.Drawing.Point(146, 6);
            this.lblCoolSetPoint.Name = "lblCoolSetPoint";
            this.lblCoolSetPoint.Size = new System.Drawing.Size(77, 13);
            this.lblCoolSetPoint.TabIndex = 16;
            this.lblCoolSetPoint.Text = "Cool Set Point:";
            // 
            // chkEnergyMode
            // 
            this.chkEnergyMode.AutoSize = true;
            this.chkEnergyMode.Location = new System.Drawing.Point(276, 33);
            this.chkEnergyMode.Name = "chkEnergyMode";
            this.chkEnergyMode.Size = new System.Drawing.Size(111, 17);
            this.chkEnergyMode.TabIndex = 22;
            this.chkEnergyMode.Text = "Use Engery Mode";
            this.chkEnergyMode.UseVisualStyleBackColor = true;
            // 
            // lblFanMode
            // 
            this.lblFanMode.AutoSize = true;
            this.lblFanMode.Location = new System.Drawing.Point(3, 34);
            this.lblFanMode.Name = "lblFanMode";
            this.lblFanMode.Size = new System.Drawing.Size(28, 13);
            this.lblFanMode.TabIndex = 15;
            this.lblFanMode.Text = "Fan:";
            // 
            // cbxFanMode
            // 
            this.cbxFanMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFanMode.FormattingEnabled = true;
            this.cbxFanMode.Items.AddRange(new object[] {
            "Auto",
            "Always"});
            this.cbxFanMode.Location = new System.Drawing.Point(47, 30);
            this.cbxFanMode.Name = "cbxFanMode";
            this.cbxFanMode.Size = new System.Drawing.Size(83, 21);
            this.cbxFanMode.TabIndex = 19;
            // 
            // cbxThermoMode
            // 
            this.cbxThermoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxThermoMode.FormattingEnabled = true;
            this.cbxThermoMode.Items.AddRange(new object[] {
            "Off",
            "Auto",
            "Heat",
            "Cool",
            "Time of Day"});
            this.cbxThermoMode.Location = new System.Drawing.Point(47, 3);
            this.cbxThermoMode.Name = "cbxThermoMode";
            this.cbxThermoMode.Size = new System.Drawing.Size(83, 21);
            this.cbxThermoMode.TabIndex = 18;
            // 
            // TempLincLinkEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TempLincLinkEdit";
            this.Size = new System.Drawing.Size(494, 59);
            this._pnlContent.ResumeLayout(false);
            this._pnlContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private ComboBox cbxCoolSetPoint;
        private ComboBox cbxHeatSetPoint;
        private ComboBox cbxFanMode;
        private ComboBox cbxThermoMode;
        private Label lblHeatSetPoint;
        private Label lblThermoMode;
        private Label lblCoolSetPoint;
        private Label lblFanMode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private CheckBox chkLinkToOff;
        private CheckBox chkEnergyMode;
    }

}
