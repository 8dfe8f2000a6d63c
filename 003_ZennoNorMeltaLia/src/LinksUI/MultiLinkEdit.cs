/*
 * Dialog that applies one set of values to many responder links at once. SetLinks stores the list
 * and shows only the group boxes for the link types it holds. OK copies each non-null value from
 * the edit controls onto every link of the matching type, changing the links in place, then closes
 * with DialogResult.OK. Cancel closes without touching the links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.LinksUI
{
    public class MultiLinkEdit : Form
    {
        private IContainer components;
        private LinkDimmableLightingEdit _dimmableLightingEdit;
        private LinkSwitchedLightingEdit _switchedLightingEdit;
        private LinkTemperatureEdit _temperatureEdit;
        private GroupBox _groupDimmable;
        private GroupBox _groupSwitchedLighting;
        private GroupBox _groupTemperature;
        private Panel panel1;
        private Button _btnCancel;
        private Button _btnOK;
        private FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Starts empty, so OK changes nothing until SetLinks is called.
        /// </summary>
        private List<ResponderLink> _links = new List<ResponderLink>();

        public MultiLinkEdit()
        {
            InitializeComponent();
        }

        public void SetLinks(List<ResponderLink> links)
        {
            // The caller's list is kept by reference, not copied.
            _links = links;

            UpdateUI();
        }

        private void UpdateUI()
        {
            // Hide every group first so that a repeated call with fewer link types clears boxes
            // shown earlier.
            _groupDimmable.Visible = false;
            _groupSwitchedLighting.Visible = false;
            _groupTemperature.Visible = false;
            
            foreach (ResponderLink link in _links)
            {
                // Exact type comparison, so an instance of a subclass does not reveal a group
                // here.
                if (link.GetType() == typeof (DimmableLightingLink))
                {
                    _groupDimmable.Visible = true;
                }
                if (link.GetType() == typeof (SwitchedLightingLink))
                {
                    _groupSwitchedLighting.Visible = true;
                }
                if (link.GetType() == typeof (TemperatureControlLink))
                {
                    _groupTemperature.Visible = true;
                }
                // Once all three groups are visible, later links cannot change anything, so the
                // loop stops early.
                if (_groupTemperature.Visible && _groupSwitchedLighting.Visible && _groupDimmable.Visible)
                {
                    break;
                }
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // Each link is matched by the first cast that succeeds, and continue skips the rest. A
            // null value from an edit control means "leave unchanged": if only OnLevel is set,
            // every dimmable link gets the new OnLevel and keeps its RampRate.
            foreach (ResponderLink link in _links)
            {
                DimmableLightingLink dimLink = link as DimmableLightingLink;
                if (dimLink != null)
                {
                    if (_dimmableLightingEdit.OnLevel != null)
                    {
                        dimLink.OnLevel = _dimmableLightingEdit.OnLevel;
                    }
                    if (_dimmableLightingEdit.RampRate != null)
                    {
                        dimLink.RampRate = _dimmableLightingEdit.RampRate;
                    }
                    continue;
                }

                SwitchedLightingLink switchedLink = link as SwitchedLightingLink;
                if (switchedLink != null)
                {
                    if (_switchedLightingEdit.On != null)
                    {
                        switchedLink.On = _switchedLightingEdit.On.Value;
                    }
                    continue;
                }

                TemperatureControlLink tempLink = link as TemperatureControlLink;
                if (tempLink != null)
                {
                    if (_temperatureEdit.CoolTemp != null)
                    {
                        tempLink.CoolTemp = _temperatureEdit.CoolTemp;
                    }
                    if (_temperatureEdit.HeatTemp != null)
                    {
                        tempLink.HeatTemp = _temperatureEdit.HeatTemp;
                    }
                    if (_temperatureEdit.Mode != null)
                    {
                        tempLink.ThermostatMode = _temperatureEdit.Mode;
                    }
                    continue;
                }
            }

            // Setting DialogResult makes ShowDialog return OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three groups and the button panel stack top-down in a non-wrapping flow panel. The
        /// form auto-sizes, so hidden groups shrink it. Enter triggers OK and Esc triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (MultiLinkEdit));
            _groupDimmable = new GroupBox();
            _dimmableLightingEdit = new LinkDimmableLightingEdit();
            _groupSwitchedLighting = new GroupBox();
            _switchedLightingEdit = new LinkSwitchedLightingEdit();
            _groupTemperature = new GroupBox();
            _temperatureEdit = new LinkTemperatureEdit();
            panel1 = new Panel();
            _btnCancel = new Button();
            _btnOK = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _groupDimmable.SuspendLayout();
            _groupSwitchedLighting.SuspendLayout();
            _groupTemperature.SuspendLayout();
            panel1.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _groupDimmable
            // 
            _groupDimmable.AutoSize = true;
            _groupDimmable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _groupDimmable.Controls.Add(_dimmableLightingEdit);
            _groupDimmable.Dock = DockStyle.Top;
            _groupDimmable.Location = new Point(3, 3);
            _groupDimmable.Name = "_groupDimmable";
            _groupDimmable.Padding = new Padding(10, 10, 10, 3);
            _groupDimmable.Size = new Size(593, 67);
            _groupDimmable.TabIndex = 3;
            _groupDimmable.TabStop = false;
            _groupDimmable.Text = "Set all Dimmable Lights to:";
            // 
            // _dimmableLightingEdit
            // 
            _dimmableLightingEdit.AutoSize = true;
            _dimmableLightingEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _dimmableLightingEdit.BackColor = SystemColors.Control;
            _dimmableLightingEdit.DisplayLinks = false;
            _dimmableLightingEdit.Dock = DockStyle.Fill;
            _dimmableLightingEdit.EditingControlDataGridView = null;
            _dimmableLightingEdit.EditingControlFormattedValue = "";
            _dimmableLightingEdit.EditingControlRowIndex = 0;
            _dimmableLightingEdit.EditingControlValueChanged = false;
            _dimmableLightingEdit.Location = new Point(10, 23);
            _dimmableLightingEdit.Margin = new Padding(0);
            _dimmableLightingEdit.MaximumSize = new Size(289, 27);
            _dimmableLightingEdit.MinimumSize = new Size(366, 41);
            _dimmableLightingEdit.Name = "_dimmableLightingEdit";
            _dimmableLightingEdit.Size = new Size(366, 41);
            _dimmableLightingEdit.TabIndex = 0;
            // 
            // _groupSwitchedLighting
            // 
            _groupSwitchedLighting.AutoSize = true;
            _groupSwitchedLighting.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _groupSwitchedLighting.Controls.Add(_switchedLightingEdit);
            _groupSwitchedLighting.Dock = DockStyle.Top;
            _groupSwitchedLighting.Location = new Point(3, 76);
            _groupSwitchedLighting.Name = "_groupSwitchedLighting";
            _groupSwitchedLighting.Padding = new Padding(10, 10, 10, 3);
            _groupSwitchedLighting.Size = new Size(593, 67);
            _groupSwitchedLighting.TabIndex = 4;
            _groupSwitchedLighting.TabStop = false;
            _groupSwitchedLighting.Text = "Set All Switched Lights to:";
            // 
            // _switchedLightingEdit
            // 
            _switchedLightingEdit.AutoSize = true;
            _switchedLightingEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _switchedLightingEdit.BackColor = SystemColors.Control;
            _switchedLightingEdit.DisplayLinks = false;
            _switchedLightingEdit.Dock = DockStyle.Fill;
            _switchedLightingEdit.EditingControlDataGridView = null;
            _switchedLightingEdit.EditingControlFormattedValue = "";
            _switchedLightingEdit.EditingControlRowIndex = 0;
            _switchedLightingEdit.EditingControlValueChanged = false;
            _switchedLightingEdit.Location = new Point(10, 23);
            _switchedLightingEdit.Margin = new Padding(0);
            _switchedLightingEdit.MinimumSize = new Size(195, 41);
            _switchedLightingEdit.Name = "_switchedLightingEdit";
            _switchedLightingEdit.Size = new Size(573, 41);
            _switchedLightingEdit.TabIndex = 1;
            // 
            // _groupTemperature
            // 
            _groupTemperature.AutoSize = true;
            _groupTemperature.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _groupTemperature.Controls.Add(_temperatureEdit);
            _groupTemperature.Location = new Point(3, 149);
            _groupTemperature.Name = "_groupTemperature";
            _groupTemperature.Padding = new Padding(10, 10, 10, 3);
            _groupTemperature.Size = new Size(593, 67);
            _groupTemperature.TabIndex = 5;
            _groupTemperature.TabStop = false;
            _groupTemperature.Text = "Set All Thermostats to:";
            // 
            // _temperatureEdit
            // 
            _temperatureEdit.AutoSize = true;
            _temperatureEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _temperatureEdit.BackColor = SystemColors.Control;
            _temperatureEdit.DisplayLinks = false;
            _temperatureEdit.Dock = DockStyle.Fill;
            _temperatureEdit.EditingControlDataGridView = null;
            _temperatureEdit.EditingControlFormattedValue = "";
            _temperatureEdit.EditingControlRowIndex = 0;
            _temperatureEdit.EditingControlValueChanged = true;
            _temperatureEdit.Location = new Point(10, 23);
            _temperatureEdit.Margin = new Padding(0);
            _temperatureEdit.MinimumSize = new Size(573, 41);
            _temperatureEdit.Name = "_temperatureEdit";
            _temperatureEdit.Padding = new Padding(3);
            _temperatureEdit.Size = new Size(573, 41);
            _temperatureEdit.TabIndex = 2;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Right;
            panel1.AutoSize = true;
            panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panel1.Controls.Add(_btnCancel);
            panel1.Controls.Add(_btnOK);
            panel1.Location = new Point(434, 222);
            panel1.Name = "panel1";
            panel1.Size = new Size(162, 32);
            panel1.TabIndex = 6;
            // 
            // _btnCancel
            // 
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(1, 6);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(75, 23);
            _btnCancel.TabIndex = 1;
            _btnCancel.Text = "&Cancel";
            _btnCancel.UseVisualStyleBackColor = true;
            _btnCancel.Click += new EventHandler(_btnCancel_Click);
            // 
            // _btnOK
            // 
            _btnOK.Location = new Point(84, 6);
            _btnOK.Name = "_btnOK";
            _btnOK.Size = new Size(75, 23);
            _btnOK.TabIndex = 0;
            _btnOK.Text = "&OK";
            _btnOK.UseVisualStyleBackColor = true;
            _btnOK.Click += new EventHandler(_btnOK_Click);
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(_groupDimmable);
            flowLayoutPanel1.Controls.Add(_groupSwitchedLighting);
            flowLayoutPanel1.Controls.Add(_groupTemperature);
            flowLayoutPanel1.Controls.Add(panel1);
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(3, 2);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(599, 257);
            flowLayoutPanel1.TabIndex = 7;
            flowLayoutPanel1.WrapContents = false;
            // 
            // MultiLinkEdit
            // 
            AcceptButton = _btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = _btnCancel;
            ClientSize = new Size(605, 280);
            Controls.Add(flowLayoutPanel1);
            Icon = (Icon) resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MultiLinkEdit";
            Padding = new Padding(10);
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Multiple Links";
            _groupDimmable.ResumeLayout(false);
            _groupDimmable.PerformLayout();
            _groupSwitchedLighting.ResumeLayout(false);
            _groupSwitchedLighting.PerformLayout();
            _groupTemperature.ResumeLayout(false);
            _groupTemperature.PerformLayout();
            panel1.ResumeLayout(false);
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
