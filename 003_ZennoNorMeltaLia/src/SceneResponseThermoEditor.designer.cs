namespace ZennoNor.MeltaLia {
    partial class SceneResponseThermoEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.cbxHeatSetPoint = new ZennoNor.MeltaLia.UIElements.TemeratureSelector();
            this.cbxCoolSetPoint = new ZennoNor.MeltaLia.UIElements.TemeratureSelector();
            this.cbxFanMode = new System.Windows.Forms.ComboBox();
            this.cbxThermoMode = new System.Windows.Forms.ComboBox();
            this.lblHeatSetPoint = new System.Windows.Forms.Label();
            this.lblCoolSetPoint = new System.Windows.Forms.Label();
            this.lblThermoMode = new System.Windows.Forms.Label();
            this.lblFanMode = new System.Windows.Forms.Label();
            this.btnOK = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.gbxResponse = new Telerik.WinControls.UI.RadGroupBox();
            this.pnlHeat = new System.Windows.Forms.Panel();
            this.pnlCool = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).BeginInit();
            this.gbxResponse.SuspendLayout();
            this.pnlHeat.SuspendLayout();
            this.pnlCool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // cbxHeatSetPoint
            // 
            this.cbxHeatSetPoint.DisplayMember = "DisplayName";
            this.cbxHeatSetPoint.FormattingEnabled = true;
            this.cbxHeatSetPoint.Location = new System.Drawing.Point(95, 2);
            this.cbxHeatSetPoint.Name = "cbxHeatSetPoint";
            this.cbxHeatSetPoint.SelectedTemperature = null;
            this.cbxHeatSetPoint.Size = new System.Drawing.Size(74, 21);
            this.cbxHeatSetPoint.TabIndex = 8;
            this.cbxHeatSetPoint.SelectedIndexChanged += new System.EventHandler(this.cbxHeatSetPoint_SelectedIndexChanged);
            // 
            // cbxCoolSetPoint
            // 
            this.cbxCoolSetPoint.DisplayMember = "DisplayName";
            this.cbxCoolSetPoint.FormattingEnabled = true;
            this.cbxCoolSetPoint.Location = new System.Drawing.Point(95, 2);
            this.cbxCoolSetPoint.Name = "cbxCoolSetPoint";
            this.cbxCoolSetPoint.SelectedTemperature = null;
            this.cbxCoolSetPoint.Size = new System.Drawing.Size(74, 21);
            this.cbxCoolSetPoint.TabIndex = 7;
            this.cbxCoolSetPoint.SelectedIndexChanged += new System.EventHandler(this.cbxCoolSetPoint_SelectedIndexChanged);
            // 
            // cbxFanMode
            // 
            this.cbxFanMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFanMode.FormattingEnabled = true;
            this.cbxFanMode.Items.AddRange(new object[] {
            "Auto",
            "Always On"});
            this.cbxFanMode.Location = new System.Drawing.Point(77, 53);
            this.cbxFanMode.Name = "cbxFanMode";
            this.cbxFanMode.Size = new System.Drawing.Size(83, 21);
            this.cbxFanMode.TabIndex = 6;
            // 
            // cbxThermoMode
            // 
            this.cbxThermoMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxThermoMode.FormattingEnabled = true;
            this.cbxThermoMode.Items.AddRange(new object[] {
            "Auto",
            "Cool",
            "Heat",
            "Off"});
            this.cbxThermoMode.Location = new System.Drawing.Point(77, 22);
            this.cbxThermoMode.Name = "cbxThermoMode";
            this.cbxThermoMode.Size = new System.Drawing.Size(83, 21);
            this.cbxThermoMode.TabIndex = 5;
            this.cbxThermoMode.SelectedIndexChanged += new System.EventHandler(this.cbxThermoMode_SelectedIndexChanged);
            // 
            // lblHeatSetPoint
            // 
            this.lblHeatSetPoint.AutoSize = true;
            this.lblHeatSetPoint.Location = new System.Drawing.Point(8, 6);
            this.lblHeatSetPoint.Name = "lblHeatSetPoint";
            this.lblHeatSetPoint.Size = new System.Drawing.Size(79, 13);
            this.lblHeatSetPoint.TabIndex = 4;
            this.lblHeatSetPoint.Text = "Heat Set Point:";
            // 
            // lblCoolSetPoint
            // 
            this.lblCoolSetPoint.AutoSize = true;
            this.lblCoolSetPoint.Location = new System.Drawing.Point(8, 5);
            this.lblCoolSetPoint.Name = "lblCoolSetPoint";
            this.lblCoolSetPoint.Size = new System.Drawing.Size(77, 13);
            this.lblCoolSetPoint.TabIndex = 3;
            this.lblCoolSetPoint.Text = "Cool Set Point:";
            // 
            // lblThermoMode
            // 
            this.lblThermoMode.AutoSize = true;
            this.lblThermoMode.Location = new System.Drawing.Point(34, 25);
            this.lblThermoMode.Name = "lblThermoMode";
            this.lblThermoMode.Size = new System.Drawing.Size(37, 13);
            this.lblThermoMode.TabIndex = 0;
            this.lblThermoMode.Text = "Mode:";
            // 
            // lblFanMode
            // 
            this.lblFanMode.AutoSize = true;
            this.lblFanMode.Location = new System.Drawing.Point(13, 56);
            this.lblFanMode.Name = "lblFanMode";
            this.lblFanMode.Size = new System.Drawing.Size(58, 13);
            this.lblFanMode.TabIndex = 2;
            this.lblFanMode.Text = "Fan Mode:";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(223, 119);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(314, 119);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // gbxResponse
            // 
            this.gbxResponse.Controls.Add(this.pnlHeat);
            this.gbxResponse.Controls.Add(this.pnlCool);
            this.gbxResponse.Controls.Add(this.lblThermoMode);
            this.gbxResponse.Controls.Add(this.lblFanMode);
            this.gbxResponse.Controls.Add(this.cbxFanMode);
            this.gbxResponse.Controls.Add(this.cbxThermoMode);
            this.gbxResponse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbxResponse.FooterImageIndex = -1;
            this.gbxResponse.FooterImageKey = "";
            this.gbxResponse.HeaderImageIndex = -1;
            this.gbxResponse.HeaderImageKey = "";
            this.gbxResponse.HeaderMargin = new System.Windows.Forms.Padding(0);
            this.gbxResponse.HeaderText = "Response";
            this.gbxResponse.Location = new System.Drawing.Point(12, 12);
            this.gbxResponse.Name = "gbxResponse";
            this.gbxResponse.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            ((Telerik.WinControls.RadElement)(this.gbxResponse.RootElement)).Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            this.gbxResponse.Size = new System.Drawing.Size(378, 92);
            this.gbxResponse.TabIndex = 3;
            this.gbxResponse.Text = "Response";
            // 
            // pnlHeat
            // 
            this.pnlHeat.Controls.Add(this.lblHeatSetPoint);
            this.pnlHeat.Controls.Add(this.cbxHeatSetPoint);
            this.pnlHeat.Location = new System.Drawing.Point(194, 50);
            this.pnlHeat.Name = "pnlHeat";
            this.pnlHeat.Size = new System.Drawing.Size(173, 26);
            this.pnlHeat.TabIndex = 10;
            // 
            // pnlCool
            // 
            this.pnlCool.Controls.Add(this.cbxCoolSetPoint);
            this.pnlCool.Controls.Add(this.lblCoolSetPoint);
            this.pnlCool.Location = new System.Drawing.Point(194, 19);
            this.pnlCool.Name = "pnlCool";
            this.pnlCool.Size = new System.Drawing.Size(173, 25);
            this.pnlCool.TabIndex = 9;
            // 
            // SceneResponseThermoEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 151);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbxResponse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SceneResponseThermoEditor";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " Scene Response Editor";
            this.Load += new System.EventHandler(this.SceneResponseThermoEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).EndInit();
            this.gbxResponse.ResumeLayout(false);
            this.gbxResponse.PerformLayout();
            this.pnlHeat.ResumeLayout(false);
            this.pnlHeat.PerformLayout();
            this.pnlCool.ResumeLayout(false);
            this.pnlCool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ZennoNor.MeltaLia.UIElements.TemeratureSelector cbxHeatSetPoint;
        private ZennoNor.MeltaLia.UIElements.TemeratureSelector cbxCoolSetPoint;
        private System.Windows.Forms.ComboBox cbxFanMode;
        private System.Windows.Forms.ComboBox cbxThermoMode;
        private System.Windows.Forms.Label lblHeatSetPoint;
        private System.Windows.Forms.Label lblCoolSetPoint;
        private System.Windows.Forms.Label lblThermoMode;
        private System.Windows.Forms.Label lblFanMode;
        private Telerik.WinControls.UI.RadButton btnOK;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadGroupBox gbxResponse;
        private System.Windows.Forms.Panel pnlHeat;
        private System.Windows.Forms.Panel pnlCool;
    }
}
