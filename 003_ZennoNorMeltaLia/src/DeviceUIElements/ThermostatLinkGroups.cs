/*
 * Shows a thermostat's link groups as five radio buttons and translates between the checked button
 * and a device channel. GetCurrentChannel maps the checked button to channel 1 through 5 of the
 * inherited _device, and SetCurrentChannel maps a channel's ID back to a button through the
 * ThermostatLinkGroup values. Each button's handler raises the selection event only when its own
 * button becomes checked. Until a device is set, channel lookups return null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class ThermostatLinkGroups : DeviceChannels
    {
        public ThermostatLinkGroups()
        {
            InitializeComponent();
            // The handlers are already attached by InitializeComponent, so checking this button
            // here raises a selection change during construction and makes sure one button is
            // checked from the start.
            rdoResponderGroup.Checked = true;
        }
        
        private void rdoResponderGroup_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button being cleared and for the one being
            // checked, so testing Checked raises just one selection event per switch; the other
            // handlers follow the same rule.
            if (rdoResponderGroup.Checked)
                FireSelectionChanged();
        }

        private void rdoCoolingGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoCoolingGroup.Checked)
                FireSelectionChanged();
        }

        private void rdoHeatingGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoHeatingGroup.Checked)
                FireSelectionChanged();
        }

        private void rdoFanStateGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoFanStateGroup.Checked)
                FireSelectionChanged();
        }

        private void rdoReportingGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoReportingGroup.Checked)
                FireSelectionChanged();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
        }        
        
        public override IGallalixChannel[] GetSelectedChannels()
        {
            // A single selection is wrapped in a one-element array; when there is no channel the
            // result is null, not an empty array.
            IGallalixChannel group = GetCurrentChannel();
            if (group != null)
                return new IGallalixChannel[]{group};

            return null;
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel group = null;
            // With no device, or a device reporting two or fewer channels, no button is checked
            // against and null is returned.
            if (_device != null && _device.ChannelCount > 2)
            {
                if (rdoResponderGroup.Checked == true)
                    group = _device.GetChannel( 1 );
                else if (rdoCoolingGroup.Checked == true)
                    group = _device.GetChannel( 2 );
                else if (rdoHeatingGroup.Checked == true)
                    group = _device.GetChannel( 3 );
                else if (rdoFanStateGroup.Checked == true)
                    group = _device.GetChannel( 4 );
                else if (rdoReportingGroup.Checked == true)
                    group = _device.GetChannel( 5 );
            }

            return group;
        }

        public override void SetCurrentChannel(IGallalixChannel group)
        {
            // group must not be null because its ChannelID is read here; an ID that matches no
            // case leaves the buttons as they are but is still passed to the base class.
            switch (group.ChannelID)
            {
                case (byte)ZennoNor.Gallalix.Devices.Thermostat.ThermostatLinkGroup.ResponderGroup:
                    rdoResponderGroup.Checked = true;
                    break;
                case (byte)ZennoNor.Gallalix.Devices.Thermostat.ThermostatLinkGroup.CoolingGroup:
                    rdoCoolingGroup.Checked = true;
                    break;
                case (byte)ZennoNor.Gallalix.Devices.Thermostat.ThermostatLinkGroup.HeatingGroup:
                    rdoHeatingGroup.Checked = true;
                    break;
                // The fan state button is hidden, so in the code shown this case is the only way
                // it becomes checked.
                case (byte)ZennoNor.Gallalix.Devices.Thermostat.ThermostatLinkGroup.FanStateGroup:
                    rdoFanStateGroup.Checked = true;
                    break;
                case (byte)ZennoNor.Gallalix.Devices.Thermostat.ThermostatLinkGroup.ReportingGroup:
                    rdoReportingGroup.Checked = true;
                    break;
            }

            base.SetCurrentChannel( group );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rdoResponderGroup = new System.Windows.Forms.RadioButton();
            this.rdoCoolingGroup = new System.Windows.Forms.RadioButton();
            this.rdoHeatingGroup = new System.Windows.Forms.RadioButton();
            this.rdoFanStateGroup = new System.Windows.Forms.RadioButton();
            this.rdoReportingGroup = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoResponderGroup
            // 
            this.rdoResponderGroup.AutoSize = true;
            this.rdoResponderGroup.Location = new System.Drawing.Point(3, 2);
            this.rdoResponderGroup.Name = "rdoResponderGroup";
            this.rdoResponderGroup.Size = new System.Drawing.Size(137, 17);
            this.rdoResponderGroup.TabIndex = 0;
            this.rdoResponderGroup.TabStop = true;
            this.rdoResponderGroup.Text = "Thermostat\'s Controllers";
            this.rdoResponderGroup.UseVisualStyleBackColor = true;
            this.rdoResponderGroup.CheckedChanged += new System.EventHandler(this.rdoResponderGroup_CheckedChanged);
            // 
            // rdoCoolingGroup
            // 
            this.rdoCoolingGroup.AutoSize = true;
            this.rdoCoolingGroup.Location = new System.Drawing.Point(3, 24);
            this.rdoCoolingGroup.Name = "rdoCoolingGroup";
            this.rdoCoolingGroup.Size = new System.Drawing.Size(157, 17);
            this.rdoCoolingGroup.TabIndex = 1;
            this.rdoCoolingGroup.TabStop = true;
            this.rdoCoolingGroup.Text = "Cooling Mode\'s Responders";
            this.rdoCoolingGroup.UseVisualStyleBackColor = true;
            this.rdoCoolingGroup.CheckedChanged += new System.EventHandler(this.rdoCoolingGroup_CheckedChanged);
            // 
            // rdoHeatingGroup
            // 
            this.rdoHeatingGroup.AutoSize = true;
            this.rdoHeatingGroup.Location = new System.Drawing.Point(3, 46);
            this.rdoHeatingGroup.Name = "rdoHeatingGroup";
            this.rdoHeatingGroup.Size = new System.Drawing.Size(159, 17);
            this.rdoHeatingGroup.TabIndex = 2;
            this.rdoHeatingGroup.TabStop = true;
            this.rdoHeatingGroup.Text = "Heating Mode\'s Responders";
            this.rdoHeatingGroup.UseVisualStyleBackColor = true;
            this.rdoHeatingGroup.CheckedChanged += new System.EventHandler(this.rdoHeatingGroup_CheckedChanged);
            // 
            // rdoFanStateGroup
            // 
            this.rdoFanStateGroup.AutoSize = true;
            this.rdoFanStateGroup.Location = new System.Drawing.Point(196, 24);
            this.rdoFanStateGroup.Name = "rdoFanStateGroup";
            this.rdoFanStateGroup.Size = new System.Drawing.Size(103, 17);
            this.rdoFanStateGroup.TabIndex = 3;
            this.rdoFanStateGroup.TabStop = true;
            this.rdoFanStateGroup.Text = "Fan State Group";
            this.rdoFanStateGroup.UseVisualStyleBackColor = true;
            this.rdoFanStateGroup.Visible = false;
            this.rdoFanStateGroup.CheckedChanged += new System.EventHandler(this.rdoFanStateGroup_CheckedChanged);
            // 
            // rdoReportingGroup
            // 
            this.rdoReportingGroup.AutoSize = true;
            this.rdoReportingGroup.Location = new System.Drawing.Point(3, 67);
            this.rdoReportingGroup.Name = "rdoReportingGroup";
            this.rdoReportingGroup.Size = new System.Drawing.Size(160, 17);
            this.rdoReportingGroup.TabIndex = 4;
            this.rdoReportingGroup.TabStop = true;
            this.rdoReportingGroup.Text = "Status Changes Responders";
            this.rdoReportingGroup.UseVisualStyleBackColor = true;
            this.rdoReportingGroup.CheckedChanged += new System.EventHandler(this.rdoReportingGroup_CheckedChanged);
            // 
            // ThermostatLinkGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.rdoReportingGroup);
            this.Controls.Add(this.rdoFanStateGroup);
            this.Controls.Add(this.rdoHeatingGroup);
            this.Controls.Add(this.rdoCoolingGroup);
            this.Controls.Add(this.rdoResponderGroup);
            this.Name = "ThermostatLinkGroups";
            this.Size = new System.Drawing.Size(302, 87);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private RadioButton rdoResponderGroup;
        private RadioButton rdoCoolingGroup;
        private RadioButton rdoHeatingGroup;
        private RadioButton rdoFanStateGroup;
        private RadioButton rdoReportingGroup;
    }
}
