using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using Telerik.WinControls.UI;

namespace ZennoNor.MeltaLia
{
  /// <summary>
  /// Dialog that edits one thermostat scene member: SetupUI unpacks the member's Data1 to Data3
  /// bytes into the controls on Load, and SaveResponse packs the controls back into the same bytes.
  /// </summary>
  public class SceneResponseTempLincEditor : SceneResponseEditor
  {
    /// <summary>
    /// Cleared while code sets combo box indices, so the set-point handlers skip their checks and
    /// do not re-enter when their own correction raises SelectedIndexChanged again.
    /// </summary>
    private bool usersChange = true;
    /// <summary>
    /// Top of both set-point lists, and the value at index 0 of the cool list; replaced by the
    /// device's bounds when it reports Celsius.
    /// </summary>
    private int maxTemp = 95;   // F
    private int minTemp = 35;   // F
    /// <summary>
    /// Kept only when no active device is found; otherwise replaced by the member's stored Data2
    /// and Data1.
    /// </summary>
    private int coolPoint = 78; // F
    private int heatPoint = 60; // F
    private bool isCelsius;

    private IContainer components;
    private RadButton btnCancel;
    private RadGroupBox gbxResponse;
    private Panel pnlHeat;
    private Label lblHeatSetPoint;
    private ComboBox cbxHeatSetPoint;
    private Panel pnlCool;
    private ComboBox cbxCoolSetPoint;
    private Label lblCoolSetPoint;
    private Label lblThermoMode;
    private Label lblFanMode;
    private ComboBox cbxFanMode;
    private ComboBox cbxThermoMode;
    private RadButton btnOK;
    private Label label1;
    private Panel panel1;
    private RadioButton rdoOff;
    private RadioButton rdoOn;
    private CheckBox chkEnergyMode;

    public SceneResponseTempLincEditor()
    {
      InitializeComponent();
    }

    public override void SaveResponse()
    {
      if (_member != null)
      {
        // Data3 layout: bits 0 to 2 hold the mode index, 0x08 means fan Always, 0x10 energy mode
        // and 0x40 respond to On; SetupUI decodes the same masks.
        var state = (byte)cbxThermoMode.SelectedIndex;
        if (cbxFanMode.SelectedIndex == 1) state |= (byte)0x08;
        if (chkEnergyMode.Checked) state |= (byte)0x10;
        if (rdoOn.Checked) state |= (byte)0x40;
        _member.Data3 = state;
        if (isCelsius)
        {
          // Indices turn back into degrees by counting down from maxTemp, with the heat list
          // offset by 2. With maxTemp 95, cool index 17 gives 78 and heat index 33 gives 95 - 33 -
          // 2 = 60.
          _member.Data2 = (byte)(maxTemp - cbxCoolSetPoint.SelectedIndex);
          _member.Data1 = (byte)(maxTemp - cbxHeatSetPoint.SelectedIndex - 2);
        }
        else
        {
          _member.Data2 = (byte)(maxTemp - cbxCoolSetPoint.SelectedIndex);
          _member.Data1 = (byte)(maxTemp - cbxHeatSetPoint.SelectedIndex - 2);
        }
      }
    }

    private void SceneResponseTempLincEditor_Load(object sender, EventArgs e)
    {
      if (_scene != null)
      {
        Text = "  " + _scene.Name;
      }
      // SetupUI sets combo indices, so the checks stay off until it returns; SetupUI reads _member
      // without a null check.
      usersChange = false;

      ITempLinc device = null;
      if (_member != null)
      {
        device = GallalixCore.IGallalixCore.GetActiveDevice(_member.MemberAddress) as ITempLinc;
      }
      SetupUI(device);
      usersChange = true;
    }

    private void cbxThermoMode_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Indices follow the item order Off, Auto, Heat, Cool, Time of Day; Auto and Time of Day
      // show both set points.
      switch (cbxThermoMode.SelectedIndex)
      {
        case 0: //Off
          pnlCool.Visible = false;
          pnlHeat.Visible = false;
          break;
        case 1: //Auto
        case 4: //ToD
          pnlCool.Visible = true;
          pnlHeat.Visible = true;
          break;
        case 2: //Heat
          pnlCool.Visible = false;
          pnlHeat.Visible = true;
          break;
        case 3: //Cool
          pnlCool.Visible = true;
          pnlHeat.Visible = false;
          break;
      }
    }

    private void cbxCoolSetPoint_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (usersChange)
      {
        // Cool is maxTemp minus its index and heat is maxTemp minus 2 minus its index, so the
        // 2-degree gap holds exactly while the cool index is not above the heat index; both at
        // index 5 give 90 and 88.
        if (cbxCoolSetPoint.SelectedIndex > cbxHeatSetPoint.SelectedIndex)
        {
          MessageBox.Show("Cool Set Point must be at least 2 degrees higher than Heat Set Point.", "Invalid Selection",
          MessageBoxButtons.OK, MessageBoxIcon.Warning);

          if (_member != null)
          {
            // Matching the heat index restores the smallest allowed gap of exactly 2 degrees.
            usersChange = false;
            cbxCoolSetPoint.SelectedIndex = cbxHeatSetPoint.SelectedIndex;
            usersChange = true;
          }
        }
      }
    }

    private void cbxHeatSetPoint_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (usersChange)
      {
        // The same rule as the cool handler, seen from the heat side.
        if (cbxHeatSetPoint.SelectedIndex < cbxCoolSetPoint.SelectedIndex)
        {
          MessageBox.Show("Heat Set Point must be at least 2 degrees higher than Cool Set Point.", "Invalid Selection",
            MessageBoxButtons.OK, MessageBoxIcon.Warning);

          if (_member != null)
          {
            usersChange = false;
            cbxHeatSetPoint.SelectedIndex = cbxCoolSetPoint.SelectedIndex;
            usersChange = true;
          }
        }
      }
    }

    private void SetupUI(ITempLinc device)
    {
      gbxResponse.Text = _member.MemberName.Replace(" - Thermostat's Controllers", string.Empty) + " Response";
      var mode = _member.Data3 & 0x07;
      cbxThermoMode.SelectedIndex = mode;
      cbxFanMode.SelectedIndex = (_member.Data3 & 0x08) == 0 ? 0 : 1;
      chkEnergyMode.Checked = (_member.Data3 & 0x10) != 0;
      if ((_member.Data3 & 0x40) == 0x0) rdoOff.Checked = true;
      else rdoOn.Checked = true;
      if (device != null)
      {
        if (device.IsFahrenheit == false)
        {
          isCelsius = true;
          maxTemp = device.MaxCoolPoint;
          minTemp = device.MinHeatPoint;
        }
        coolPoint = _member.Data2;
        heatPoint = _member.Data1;
      }
      var coolonIndex = 0;
      var heatonIndex = 0;
      // temperature setup
      cbxCoolSetPoint.Items.Clear();
      cbxHeatSetPoint.Items.Clear();
      // Runs from maxTemp down to minTemp + 2. With 95 and 35 it adds 59 items, cool 95 to 37 and
      // heat 93 to 35, so one index gives the same pair in both lists.
      for (var temp = maxTemp; temp > minTemp + 1; temp--)
      {
        cbxCoolSetPoint.Items.Add(temp);
        cbxHeatSetPoint.Items.Add(temp - 2);
        if (temp == coolPoint) coolonIndex = cbxCoolSetPoint.Items.Count - 1;
        if ((temp - 2) == heatPoint) heatonIndex = cbxHeatSetPoint.Items.Count - 1;
      }
      // A stored point not found in the list leaves its index at 0, which selects the top value.
      cbxCoolSetPoint.SelectedIndex = coolonIndex;
      cbxHeatSetPoint.SelectedIndex = heatonIndex;
    }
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
      // Base disposal also releases the child controls added in InitializeComponent.
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnCancel = new Telerik.WinControls.UI.RadButton();
      this.gbxResponse = new Telerik.WinControls.UI.RadGroupBox();
      this.chkEnergyMode = new System.Windows.Forms.CheckBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.rdoOff = new System.Windows.Forms.RadioButton();
      this.rdoOn = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.pnlHeat = new System.Windows.Forms.Panel();
      this.lblHeatSetPoint = new System.Windows.Forms.Label();
      this.cbxHeatSetPoint = new System.Windows.Forms.ComboBox();
      this.pnlCool = new System.Windows.Forms.Panel();
      this.cbxCoolSetPoint = new System.Windows.Forms.ComboBox();
      this.lblCoolSetPoint = new System.Windows.Forms.Label();
      this.lblThermoMode = new System.Windows.Forms.Label();
      this.lblFanMode = new System.Windows.Forms.Label();
      this.cbxFanMode = new System.Windows.Forms.ComboBox();
      this.cbxThermoMode = new System.Windows.Forms.ComboBox();
      this.btnOK = new Telerik.WinControls.UI.RadButton();
      ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).BeginInit();
      this.gbxResponse.SuspendLayout();
      this.panel1.SuspendLayout();
      this.pnlHeat.SuspendLayout();
      this.pnlCool.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCancel.Location = new System.Drawing.Point(309, 169);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 24);
      this.btnCancel.TabIndex = 8;
      this.btnCancel.Text = "Cancel";
      // 
      // gbxResponse
      // 
      this.gbxResponse.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this.gbxResponse.Controls.Add(this.chkEnergyMode);
      this.gbxResponse.Controls.Add(this.panel1);
      this.gbxResponse.Controls.Add(this.label1);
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
      // 
      // 
      // 
      this.gbxResponse.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
      this.gbxResponse.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
      this.gbxResponse.Size = new System.Drawing.Size(378, 147);
      this.gbxResponse.TabIndex = 6;
      this.gbxResponse.Text = "Response";
      // 
      // chkEnergyMode
      // 
      this.chkEnergyMode.AutoSize = true;
      this.chkEnergyMode.Location = new System.Drawing.Point(88, 120);
      this.chkEnergyMode.Name = "chkEnergyMode";
      this.chkEnergyMode.Size = new System.Drawing.Size(111, 17);
      this.chkEnergyMode.TabIndex = 13;
      this.chkEnergyMode.Text = "Use Engery Mode";
      this.chkEnergyMode.UseVisualStyleBackColor = true;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.rdoOff);
      this.panel1.Controls.Add(this.rdoOn);
      this.panel1.Location = new System.Drawing.Point(86, 84);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(274, 26);
      this.panel1.TabIndex = 12;
      // 
      // rdoOff
      // 
      this.rdoOff.AutoSize = true;
      this.rdoOff.Location = new System.Drawing.Point(66, 4);
      this.rdoOff.Name = "rdoOff";
      this.rdoOff.Size = new System.Drawing.Size(39, 17);
      this.rdoOff.TabIndex = 1;
      this.rdoOff.TabStop = true;
      this.rdoOff.Text = "Off";
      this.rdoOff.UseVisualStyleBackColor = true;
      // 
      // rdoOn
      // 
      this.rdoOn.AutoSize = true;
      this.rdoOn.Location = new System.Drawing.Point(3, 4);
      this.rdoOn.Name = "rdoOn";
      this.rdoOn.Size = new System.Drawing.Size(39, 17);
      this.rdoOn.TabIndex = 0;
      this.rdoOn.TabStop = true;
      this.rdoOn.Text = "On";
      this.rdoOn.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(8, 90);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(74, 13);
      this.label1.TabIndex = 11;
      this.label1.Text = "Response To:";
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
      // lblHeatSetPoint
      // 
      this.lblHeatSetPoint.AutoSize = true;
      this.lblHeatSetPoint.Location = new System.Drawing.Point(8, 6);
      this.lblHeatSetPoint.Name = "lblHeatSetPoint";
      this.lblHeatSetPoint.Size = new System.Drawing.Size(79, 13);
      this.lblHeatSetPoint.TabIndex = 4;
      this.lblHeatSetPoint.Text = "Heat Set Point:";
      // 
      // cbxHeatSetPoint
      // 
      this.cbxHeatSetPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxHeatSetPoint.FormattingEnabled = true;
      this.cbxHeatSetPoint.Location = new System.Drawing.Point(95, 2);
      this.cbxHeatSetPoint.Name = "cbxHeatSetPoint";
      this.cbxHeatSetPoint.Size = new System.Drawing.Size(74, 21);
      this.cbxHeatSetPoint.TabIndex = 8;
      this.cbxHeatSetPoint.SelectedIndexChanged += new System.EventHandler(this.cbxHeatSetPoint_SelectedIndexChanged);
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
      // cbxCoolSetPoint
      // 
      this.cbxCoolSetPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxCoolSetPoint.FormattingEnabled = true;
      this.cbxCoolSetPoint.Location = new System.Drawing.Point(95, 2);
      this.cbxCoolSetPoint.Name = "cbxCoolSetPoint";
      this.cbxCoolSetPoint.Size = new System.Drawing.Size(74, 21);
      this.cbxCoolSetPoint.TabIndex = 7;
      this.cbxCoolSetPoint.SelectedIndexChanged += new System.EventHandler(this.cbxCoolSetPoint_SelectedIndexChanged);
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
      this.lblThermoMode.Location = new System.Drawing.Point(45, 25);
      this.lblThermoMode.Name = "lblThermoMode";
      this.lblThermoMode.Size = new System.Drawing.Size(37, 13);
      this.lblThermoMode.TabIndex = 0;
      this.lblThermoMode.Text = "Mode:";
      // 
      // lblFanMode
      // 
      this.lblFanMode.AutoSize = true;
      this.lblFanMode.Location = new System.Drawing.Point(24, 57);
      this.lblFanMode.Name = "lblFanMode";
      this.lblFanMode.Size = new System.Drawing.Size(58, 13);
      this.lblFanMode.TabIndex = 2;
      this.lblFanMode.Text = "Fan Mode:";
      // 
      // cbxFanMode
      // 
      this.cbxFanMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxFanMode.FormattingEnabled = true;
      this.cbxFanMode.Items.AddRange(new object[] {
            "Auto",
            "Always"});
      this.cbxFanMode.Location = new System.Drawing.Point(88, 53);
      this.cbxFanMode.Name = "cbxFanMode";
      this.cbxFanMode.Size = new System.Drawing.Size(83, 21);
      this.cbxFanMode.TabIndex = 6;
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
      this.cbxThermoMode.Location = new System.Drawing.Point(88, 22);
      this.cbxThermoMode.Name = "cbxThermoMode";
      this.cbxThermoMode.Size = new System.Drawing.Size(83, 21);
      this.cbxThermoMode.TabIndex = 5;
      this.cbxThermoMode.SelectedIndexChanged += new System.EventHandler(this.cbxThermoMode_SelectedIndexChanged);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnOK.Location = new System.Drawing.Point(218, 169);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 24);
      this.btnOK.TabIndex = 7;
      this.btnOK.Text = "OK";
      // 
      // SceneResponseTempLincEditor
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(402, 200);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.gbxResponse);
      this.Controls.Add(this.btnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SceneResponseTempLincEditor";
      this.RootElement.ApplyShapeToControl = true;
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Scene Response Editor";
      this.Load += new System.EventHandler(this.SceneResponseTempLincEditor_Load);
      ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).EndInit();
      this.gbxResponse.ResumeLayout(false);
      this.gbxResponse.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.pnlHeat.ResumeLayout(false);
      this.pnlHeat.PerformLayout();
      this.pnlCool.ResumeLayout(false);
      this.pnlCool.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
