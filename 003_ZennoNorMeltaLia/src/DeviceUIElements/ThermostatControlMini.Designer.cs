namespace ZennoNor.MeltaLia.DeviceUIElements {

    partial class ThermostatControlMini
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlRemoteTemperature;
        private System.Windows.Forms.Label lblRemoteTemp;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel pnlHumidity;
        private System.Windows.Forms.Label lblHumidity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlThermoInfo;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblDegree;
        private System.Windows.Forms.Label lblThermoOp;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button btnRaiseHeatPoint;
        private System.Windows.Forms.Button btnLowerHeatPoint;
        private System.Windows.Forms.ComboBox cboHeatPoints;
        private System.Windows.Forms.Panel pnlModeStatus;
        private System.Windows.Forms.Label lblCurrentThermoMode;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel pnlHeatSetPointStatus;
        private System.Windows.Forms.Label lblCurrentHeatPoint;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnRaiseCoolPoint;
        private System.Windows.Forms.Button btnLowerCoolPoint;
        private System.Windows.Forms.ComboBox cboCoolPoints;
        private System.Windows.Forms.Panel pnlModeControl;
        private System.Windows.Forms.Button btnSetThermoAuto;
        private System.Windows.Forms.Button btnSetThermoOff;
        private System.Windows.Forms.Button btnSetThermoCool;
        private System.Windows.Forms.Button btnSetThermoHeat;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pngFanStatus;
        private System.Windows.Forms.Label lblCurrentFanMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel pnlCoolSetPointStatus;
        private System.Windows.Forms.Label lblCurrentCoolPoint;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel pnlFanControl;
        private System.Windows.Forms.Button btnSetFanAuto;
        private System.Windows.Forms.Button btnSetFanOn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkRemoteTempSensor;
        private System.Windows.Forms.CheckBox chkHumiditySensor;
        private System.Windows.Forms.CheckBox chkEnableReporting;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlRemoteTemperature = new System.Windows.Forms.Panel();
            this.lblRemoteTemp = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlHumidity = new System.Windows.Forms.Panel();
            this.lblHumidity = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlThermoInfo = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblDegree = new System.Windows.Forms.Label();
            this.lblThermoOp = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            this.panel8 = new System.Windows.Forms.Panel();
            this.btnRaiseHeatPoint = new System.Windows.Forms.Button();
            this.btnLowerHeatPoint = new System.Windows.Forms.Button();
            this.cboHeatPoints = new System.Windows.Forms.ComboBox();
            this.pnlModeStatus = new System.Windows.Forms.Panel();
            this.lblCurrentThermoMode = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlHeatSetPointStatus = new System.Windows.Forms.Panel();
            this.lblCurrentHeatPoint = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.btnRaiseCoolPoint = new System.Windows.Forms.Button();
            this.btnLowerCoolPoint = new System.Windows.Forms.Button();
            this.cboCoolPoints = new System.Windows.Forms.ComboBox();
            this.pnlModeControl = new System.Windows.Forms.Panel();
            this.btnSetThermoAuto = new System.Windows.Forms.Button();
            this.btnSetThermoOff = new System.Windows.Forms.Button();
            this.btnSetThermoCool = new System.Windows.Forms.Button();
            this.btnSetThermoHeat = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pngFanStatus = new System.Windows.Forms.Panel();
            this.lblCurrentFanMode = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.pnlCoolSetPointStatus = new System.Windows.Forms.Panel();
            this.lblCurrentCoolPoint = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlFanControl = new System.Windows.Forms.Panel();
            this.btnSetFanAuto = new System.Windows.Forms.Button();
            this.btnSetFanOn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkEnableReporting = new System.Windows.Forms.CheckBox();
            this.chkRemoteTempSensor = new System.Windows.Forms.CheckBox();
            this.chkHumiditySensor = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlRemoteTemperature.SuspendLayout();
            this.pnlHumidity.SuspendLayout();
            this.pnlThermoInfo.SuspendLayout();
            this.panel8.SuspendLayout();
            this.pnlModeStatus.SuspendLayout();
            this.pnlHeatSetPointStatus.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlModeControl.SuspendLayout();
            this.pngFanStatus.SuspendLayout();
            this.pnlCoolSetPointStatus.SuspendLayout();
            this.pnlFanControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.pnlRemoteTemperature, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.pnlHumidity, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.pnlThermoInfo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel8, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.pnlModeStatus, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlHeatSetPointStatus, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panel7, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlModeControl, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.pngFanStatus, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlCoolSetPointStatus, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.pnlFanControl, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 7);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(528, 449);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // pnlRemoteTemperature
            // 
            this.pnlRemoteTemperature.BackColor = System.Drawing.Color.White;
            this.pnlRemoteTemperature.Controls.Add(this.lblRemoteTemp);
            this.pnlRemoteTemperature.Controls.Add(this.label8);
            this.pnlRemoteTemperature.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlRemoteTemperature.Location = new System.Drawing.Point(0, 328);
            this.pnlRemoteTemperature.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlRemoteTemperature.Name = "pnlRemoteTemperature";
            this.pnlRemoteTemperature.Size = new System.Drawing.Size(183, 40);
            this.pnlRemoteTemperature.TabIndex = 27;
            // 
            // lblRemoteTemp
            // 
            this.lblRemoteTemp.AutoSize = true;
            this.lblRemoteTemp.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemoteTemp.Location = new System.Drawing.Point(159, 11);
            this.lblRemoteTemp.Name = "lblRemoteTemp";
            this.lblRemoteTemp.Size = new System.Drawing.Size(24, 18);
            this.lblRemoteTemp.TabIndex = 4;
            this.lblRemoteTemp.Text = "65";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(10, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(155, 18);
            this.label8.TabIndex = 3;
            this.label8.Text = "Remote Temperature:";
            // 
            // pnlHumidity
            // 
            this.pnlHumidity.BackColor = System.Drawing.Color.White;
            this.pnlHumidity.Controls.Add(this.lblHumidity);
            this.pnlHumidity.Controls.Add(this.label4);
            this.pnlHumidity.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHumidity.Location = new System.Drawing.Point(0, 286);
            this.pnlHumidity.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlHumidity.Name = "pnlHumidity";
            this.pnlHumidity.Size = new System.Drawing.Size(183, 40);
            this.pnlHumidity.TabIndex = 27;
            // 
            // lblHumidity
            // 
            this.lblHumidity.AutoSize = true;
            this.lblHumidity.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHumidity.Location = new System.Drawing.Point(117, 11);
            this.lblHumidity.Name = "lblHumidity";
            this.lblHumidity.Size = new System.Drawing.Size(24, 18);
            this.lblHumidity.TabIndex = 4;
            this.lblHumidity.Text = "65";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(10, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 18);
            this.label4.TabIndex = 3;
            this.label4.Text = "Humidity:";
            // 
            // pnlThermoInfo
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.pnlThermoInfo, 2);
            this.pnlThermoInfo.Controls.Add(this.btnRefresh);
            this.pnlThermoInfo.Controls.Add(this.lblDegree);
            this.pnlThermoInfo.Controls.Add(this.lblThermoOp);
            this.pnlThermoInfo.Controls.Add(this.lblStatus);
            this.pnlThermoInfo.Controls.Add(this.lblTemperature);
            this.pnlThermoInfo.Location = new System.Drawing.Point(3, 3);
            this.pnlThermoInfo.Name = "pnlThermoInfo";
            this.pnlThermoInfo.Size = new System.Drawing.Size(522, 90);
            this.pnlThermoInfo.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(436, 62);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 31;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblDegree
            // 
            this.lblDegree.AutoSize = true;
            this.lblDegree.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDegree.Location = new System.Drawing.Point(269, 20);
            this.lblDegree.Name = "lblDegree";
            this.lblDegree.Size = new System.Drawing.Size(30, 33);
            this.lblDegree.TabIndex = 30;
            this.lblDegree.Text = "o";
            // 
            // lblThermoOp
            // 
            this.lblThermoOp.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThermoOp.Location = new System.Drawing.Point(76, 67);
            this.lblThermoOp.Name = "lblThermoOp";
            this.lblThermoOp.Size = new System.Drawing.Size(368, 18);
            this.lblThermoOp.TabIndex = 19;
            this.lblThermoOp.Text = "Currently heating";
            this.lblThermoOp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(13, 3);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(492, 16);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Actual temperature as of";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTemperature
            // 
            this.lblTemperature.Font = new System.Drawing.Font("Tahoma", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperature.Location = new System.Drawing.Point(193, 22);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(87, 45);
            this.lblTemperature.TabIndex = 29;
            this.lblTemperature.Text = "77";
            this.lblTemperature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.White;
            this.panel8.Controls.Add(this.btnRaiseHeatPoint);
            this.panel8.Controls.Add(this.btnLowerHeatPoint);
            this.panel8.Controls.Add(this.cboHeatPoints);
            this.panel8.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel8.Location = new System.Drawing.Point(185, 244);
            this.panel8.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(338, 40);
            this.panel8.TabIndex = 27;
            // 
            // btnRaiseHeatPoint
            // 
            this.btnRaiseHeatPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRaiseHeatPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.btnRaiseHeatPoint.Location = new System.Drawing.Point(55, 8);
            this.btnRaiseHeatPoint.Name = "btnRaiseHeatPoint";
            this.btnRaiseHeatPoint.Size = new System.Drawing.Size(28, 23);
            this.btnRaiseHeatPoint.TabIndex = 6;
            this.btnRaiseHeatPoint.UseVisualStyleBackColor = true;
            this.btnRaiseHeatPoint.Click += new System.EventHandler(this.RaiseSetPoint_Click);
            // 
            // btnLowerHeatPoint
            // 
            this.btnLowerHeatPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLowerHeatPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.btnLowerHeatPoint.Location = new System.Drawing.Point(90, 8);
            this.btnLowerHeatPoint.Name = "btnLowerHeatPoint";
            this.btnLowerHeatPoint.Size = new System.Drawing.Size(28, 23);
            this.btnLowerHeatPoint.TabIndex = 7;
            this.btnLowerHeatPoint.UseVisualStyleBackColor = true;
            this.btnLowerHeatPoint.Click += new System.EventHandler(this.LowerSetPoint_Click);
            // 
            // cboHeatPoints
            // 
            this.cboHeatPoints.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboHeatPoints.FormattingEnabled = true;
            this.cboHeatPoints.Location = new System.Drawing.Point(8, 8);
            this.cboHeatPoints.Name = "cboHeatPoints";
            this.cboHeatPoints.Size = new System.Drawing.Size(39, 24);
            this.cboHeatPoints.TabIndex = 8;
            this.cboHeatPoints.SelectedIndexChanged += new System.EventHandler(this.cboHeatPoints_SelectedIndexChanged);
            // 
            // pnlModeStatus
            // 
            this.pnlModeStatus.BackColor = System.Drawing.Color.White;
            this.pnlModeStatus.Controls.Add(this.lblCurrentThermoMode);
            this.pnlModeStatus.Controls.Add(this.lblMode);
            this.pnlModeStatus.Controls.Add(this.label1);
            this.pnlModeStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlModeStatus.Location = new System.Drawing.Point(0, 96);
            this.pnlModeStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlModeStatus.Name = "pnlModeStatus";
            this.pnlModeStatus.Size = new System.Drawing.Size(183, 62);
            this.pnlModeStatus.TabIndex = 20;
            // 
            // lblCurrentThermoMode
            // 
            this.lblCurrentThermoMode.AutoSize = true;
            this.lblCurrentThermoMode.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentThermoMode.Location = new System.Drawing.Point(62, 32);
            this.lblCurrentThermoMode.Name = "lblCurrentThermoMode";
            this.lblCurrentThermoMode.Size = new System.Drawing.Size(38, 18);
            this.lblCurrentThermoMode.TabIndex = 2;
            this.lblCurrentThermoMode.Text = "Auto";
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMode.Location = new System.Drawing.Point(9, 32);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(49, 18);
            this.lblMode.TabIndex = 1;
            this.lblMode.Text = "Mode:";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current status";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlHeatSetPointStatus
            // 
            this.pnlHeatSetPointStatus.BackColor = System.Drawing.Color.White;
            this.pnlHeatSetPointStatus.Controls.Add(this.lblCurrentHeatPoint);
            this.pnlHeatSetPointStatus.Controls.Add(this.label9);
            this.pnlHeatSetPointStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHeatSetPointStatus.Location = new System.Drawing.Point(0, 244);
            this.pnlHeatSetPointStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlHeatSetPointStatus.Name = "pnlHeatSetPointStatus";
            this.pnlHeatSetPointStatus.Size = new System.Drawing.Size(183, 40);
            this.pnlHeatSetPointStatus.TabIndex = 26;
            // 
            // lblCurrentHeatPoint
            // 
            this.lblCurrentHeatPoint.AutoSize = true;
            this.lblCurrentHeatPoint.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentHeatPoint.Location = new System.Drawing.Point(117, 11);
            this.lblCurrentHeatPoint.Name = "lblCurrentHeatPoint";
            this.lblCurrentHeatPoint.Size = new System.Drawing.Size(24, 18);
            this.lblCurrentHeatPoint.TabIndex = 4;
            this.lblCurrentHeatPoint.Text = "65";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(10, 11);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 18);
            this.label9.TabIndex = 3;
            this.label9.Text = "Heat Set Point:";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.White;
            this.panel7.Controls.Add(this.btnRaiseCoolPoint);
            this.panel7.Controls.Add(this.btnLowerCoolPoint);
            this.panel7.Controls.Add(this.cboCoolPoints);
            this.panel7.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel7.Location = new System.Drawing.Point(185, 202);
            this.panel7.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(338, 40);
            this.panel7.TabIndex = 25;
            // 
            // btnRaiseCoolPoint
            // 
            this.btnRaiseCoolPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRaiseCoolPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.up_9;
            this.btnRaiseCoolPoint.Location = new System.Drawing.Point(55, 8);
            this.btnRaiseCoolPoint.Name = "btnRaiseCoolPoint";
            this.btnRaiseCoolPoint.Size = new System.Drawing.Size(28, 23);
            this.btnRaiseCoolPoint.TabIndex = 6;
            this.btnRaiseCoolPoint.UseVisualStyleBackColor = true;
            this.btnRaiseCoolPoint.Click += new System.EventHandler(this.RaiseSetPoint_Click);
            // 
            // btnLowerCoolPoint
            // 
            this.btnLowerCoolPoint.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLowerCoolPoint.Image = global::ZennoNor.MeltaLia.Properties.Resources.down_9;
            this.btnLowerCoolPoint.Location = new System.Drawing.Point(90, 8);
            this.btnLowerCoolPoint.Name = "btnLowerCoolPoint";
            this.btnLowerCoolPoint.Size = new System.Drawing.Size(28, 23);
            this.btnLowerCoolPoint.TabIndex = 7;
            this.btnLowerCoolPoint.UseVisualStyleBackColor = true;
            this.btnLowerCoolPoint.Click += new System.EventHandler(this.LowerSetPoint_Click);
            // 
            // cboCoolPoints
            // 
            this.cboCoolPoints.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCoolPoints.FormattingEnabled = true;
            this.cboCoolPoints.Location = new System.Drawing.Point(8, 8);
            this.cboCoolPoints.Name = "cboCoolPoints";
            this.cboCoolPoints.Size = new System.Drawing.Size(39, 24);
            this.cboCoolPoints.TabIndex = 8;
            this.cboCoolPoints.SelectedIndexChanged += new System.EventHandler(this.cboCoolPoints_SelectedIndexChanged);
            // 
            // pnlModeControl
            // 
            this.pnlModeControl.BackColor = System.Drawing.Color.White;
            this.pnlModeControl.Controls.Add(this.btnSetThermoAuto);
            this.pnlModeControl.Controls.Add(this.btnSetThermoOff);
            this.pnlModeControl.Controls.Add(this.btnSetThermoCool);
            this.pnlModeControl.Controls.Add(this.btnSetThermoHeat);
            this.pnlModeControl.Controls.Add(this.label2);
            this.pnlModeControl.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlModeControl.Location = new System.Drawing.Point(185, 96);
            this.pnlModeControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.pnlModeControl.Name = "pnlModeControl";
            this.pnlModeControl.Size = new System.Drawing.Size(338, 62);
            this.pnlModeControl.TabIndex = 21;
            // 
            // btnSetThermoAuto
            // 
            this.btnSetThermoAuto.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoAuto.Location = new System.Drawing.Point(8, 30);
            this.btnSetThermoAuto.Name = "btnSetThermoAuto";
            this.btnSetThermoAuto.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoAuto.TabIndex = 2;
            this.btnSetThermoAuto.Tag = "6";
            this.btnSetThermoAuto.Text = "Auto";
            this.btnSetThermoAuto.UseVisualStyleBackColor = true;
            this.btnSetThermoAuto.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // btnSetThermoOff
            // 
            this.btnSetThermoOff.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoOff.Location = new System.Drawing.Point(90, 30);
            this.btnSetThermoOff.Name = "btnSetThermoOff";
            this.btnSetThermoOff.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoOff.TabIndex = 3;
            this.btnSetThermoOff.Tag = "9";
            this.btnSetThermoOff.Text = "Off";
            this.btnSetThermoOff.UseVisualStyleBackColor = true;
            this.btnSetThermoOff.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // btnSetThermoCool
            // 
            this.btnSetThermoCool.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoCool.Location = new System.Drawing.Point(172, 30);
            this.btnSetThermoCool.Name = "btnSetThermoCool";
            this.btnSetThermoCool.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoCool.TabIndex = 4;
            this.btnSetThermoCool.Tag = "5";
            this.btnSetThermoCool.Text = "Cooling";
            this.btnSetThermoCool.UseVisualStyleBackColor = true;
            this.btnSetThermoCool.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // btnSetThermoHeat
            // 
            this.btnSetThermoHeat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetThermoHeat.Location = new System.Drawing.Point(254, 30);
            this.btnSetThermoHeat.Name = "btnSetThermoHeat";
            this.btnSetThermoHeat.Size = new System.Drawing.Size(75, 23);
            this.btnSetThermoHeat.TabIndex = 5;
            this.btnSetThermoHeat.Tag = "4";
            this.btnSetThermoHeat.Text = "Heating";
            this.btnSetThermoHeat.UseVisualStyleBackColor = true;
            this.btnSetThermoHeat.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.CornflowerBlue;
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(338, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "Click to change";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pngFanStatus
            // 
            this.pngFanStatus.BackColor = System.Drawing.Color.White;
            this.pngFanStatus.Controls.Add(this.lblCurrentFanMode);
            this.pngFanStatus.Controls.Add(this.label5);
            this.pngFanStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pngFanStatus.Location = new System.Drawing.Point(0, 160);
            this.pngFanStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pngFanStatus.Name = "pngFanStatus";
            this.pngFanStatus.Size = new System.Drawing.Size(183, 40);
            this.pngFanStatus.TabIndex = 22;
            // 
            // lblCurrentFanMode
            // 
            this.lblCurrentFanMode.AutoSize = true;
            this.lblCurrentFanMode.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentFanMode.Location = new System.Drawing.Point(62, 11);
            this.lblCurrentFanMode.Name = "lblCurrentFanMode";
            this.lblCurrentFanMode.Size = new System.Drawing.Size(27, 18);
            this.lblCurrentFanMode.TabIndex = 4;
            this.lblCurrentFanMode.Text = "On";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 18);
            this.label5.TabIndex = 3;
            this.label5.Text = "Fan:";
            // 
            // pnlCoolSetPointStatus
            // 
            this.pnlCoolSetPointStatus.BackColor = System.Drawing.Color.White;
            this.pnlCoolSetPointStatus.Controls.Add(this.lblCurrentCoolPoint);
            this.pnlCoolSetPointStatus.Controls.Add(this.label7);
            this.pnlCoolSetPointStatus.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlCoolSetPointStatus.Location = new System.Drawing.Point(0, 202);
            this.pnlCoolSetPointStatus.Margin = new System.Windows.Forms.Padding(0, 0, 2, 2);
            this.pnlCoolSetPointStatus.Name = "pnlCoolSetPointStatus";
            this.pnlCoolSetPointStatus.Size = new System.Drawing.Size(183, 40);
            this.pnlCoolSetPointStatus.TabIndex = 23;
            // 
            // lblCurrentCoolPoint
            // 
            this.lblCurrentCoolPoint.AutoSize = true;
            this.lblCurrentCoolPoint.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentCoolPoint.Location = new System.Drawing.Point(117, 11);
            this.lblCurrentCoolPoint.Name = "lblCurrentCoolPoint";
            this.lblCurrentCoolPoint.Size = new System.Drawing.Size(24, 18);
            this.lblCurrentCoolPoint.TabIndex = 4;
            this.lblCurrentCoolPoint.Text = "78";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(9, 11);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(102, 18);
            this.label7.TabIndex = 3;
            this.label7.Text = "Cool Set Point:";
            // 
            // pnlFanControl
            // 
            this.pnlFanControl.BackColor = System.Drawing.Color.White;
            this.pnlFanControl.Controls.Add(this.btnSetFanAuto);
            this.pnlFanControl.Controls.Add(this.btnSetFanOn);
            this.pnlFanControl.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlFanControl.Location = new System.Drawing.Point(185, 160);
            this.pnlFanControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.pnlFanControl.Name = "pnlFanControl";
            this.pnlFanControl.Size = new System.Drawing.Size(338, 40);
            this.pnlFanControl.TabIndex = 24;
            // 
            // btnSetFanAuto
            // 
            this.btnSetFanAuto.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFanAuto.Location = new System.Drawing.Point(8, 10);
            this.btnSetFanAuto.Name = "btnSetFanAuto";
            this.btnSetFanAuto.Size = new System.Drawing.Size(75, 23);
            this.btnSetFanAuto.TabIndex = 6;
            this.btnSetFanAuto.Tag = "8";
            this.btnSetFanAuto.Text = "Auto";
            this.btnSetFanAuto.UseVisualStyleBackColor = true;
            this.btnSetFanAuto.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // btnSetFanOn
            // 
            this.btnSetFanOn.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetFanOn.Location = new System.Drawing.Point(90, 10);
            this.btnSetFanOn.Name = "btnSetFanOn";
            this.btnSetFanOn.Size = new System.Drawing.Size(75, 23);
            this.btnSetFanOn.TabIndex = 7;
            this.btnSetFanOn.Tag = "7";
            this.btnSetFanOn.Text = "On";
            this.btnSetFanOn.UseVisualStyleBackColor = true;
            this.btnSetFanOn.Click += new System.EventHandler(this.SetThermoMode_Click);
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.chkEnableReporting);
            this.panel1.Controls.Add(this.chkRemoteTempSensor);
            this.panel1.Controls.Add(this.chkHumiditySensor);
            this.panel1.Location = new System.Drawing.Point(3, 373);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(466, 73);
            this.panel1.TabIndex = 28;
            // 
            // chkEnableReporting
            // 
            this.chkEnableReporting.AutoSize = true;
            this.chkEnableReporting.Location = new System.Drawing.Point(6, 53);
            this.chkEnableReporting.Name = "chkEnableReporting";
            this.chkEnableReporting.Size = new System.Drawing.Size(141, 17);
            this.chkEnableReporting.TabIndex = 5;
            this.chkEnableReporting.Text = "Enable Status Reporting";
            this.chkEnableReporting.UseVisualStyleBackColor = true;
            this.chkEnableReporting.Click += new System.EventHandler(this.chkEnableReporting_Click);
            // 
            // chkRemoteTempSensor
            // 
            this.chkRemoteTempSensor.AutoSize = true;
            this.chkRemoteTempSensor.Location = new System.Drawing.Point(6, 29);
            this.chkRemoteTempSensor.Name = "chkRemoteTempSensor";
            this.chkRemoteTempSensor.Size = new System.Drawing.Size(259, 17);
            this.chkRemoteTempSensor.TabIndex = 4;
            this.chkRemoteTempSensor.Text = "This Thermostat has a remote temperature sensor";
            this.chkRemoteTempSensor.UseVisualStyleBackColor = true;
            this.chkRemoteTempSensor.Click += new System.EventHandler(this.chkRemoteTempSensor_Click);
            // 
            // chkHumiditySensor
            // 
            this.chkHumiditySensor.AutoSize = true;
            this.chkHumiditySensor.Location = new System.Drawing.Point(6, 6);
            this.chkHumiditySensor.Name = "chkHumiditySensor";
            this.chkHumiditySensor.Size = new System.Drawing.Size(206, 17);
            this.chkHumiditySensor.TabIndex = 3;
            this.chkHumiditySensor.Text = "This Thermostat has a humidity sensor";
            this.chkHumiditySensor.UseVisualStyleBackColor = true;
            this.chkHumiditySensor.Click += new System.EventHandler(this.chkHumiditySensor_Click);
            // 
            // ThermostatControlMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ThermostatControlMini";
            this.Size = new System.Drawing.Size(535, 454);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlRemoteTemperature.ResumeLayout(false);
            this.pnlRemoteTemperature.PerformLayout();
            this.pnlHumidity.ResumeLayout(false);
            this.pnlHumidity.PerformLayout();
            this.pnlThermoInfo.ResumeLayout(false);
            this.pnlThermoInfo.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.pnlModeStatus.ResumeLayout(false);
            this.pnlModeStatus.PerformLayout();
            this.pnlHeatSetPointStatus.ResumeLayout(false);
            this.pnlHeatSetPointStatus.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.pnlModeControl.ResumeLayout(false);
            this.pngFanStatus.ResumeLayout(false);
            this.pngFanStatus.PerformLayout();
            this.pnlCoolSetPointStatus.ResumeLayout(false);
            this.pnlCoolSetPointStatus.PerformLayout();
            this.pnlFanControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
