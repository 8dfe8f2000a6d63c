/*
 * Properties panel for an ITach device: shows its IP address in a text box and gives the same
 * device to three port controls on tabbed pages. The device comes from the base class's Device
 * when it changes, or from an explicit UpdateItach(ITach) call. Editing the text box writes
 * straight back to the device's IpAddress. Find iTach opens an ITachFinder, whose chosen address
 * arrives through SetITach, fills the text box and so, through TextChanged, updates the device.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;
using System.Drawing;
using Telerik.WinControls.UI;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class ITachProperties : DevicePropertiesBase
    {
        /// <summary>
        /// Current device; while null, text edits are not written anywhere.
        /// </summary>
        ITach _iTach;

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private TextBox tbIPAddress;
        private Label label1;
        private Button btnFindiTach;
        private Button btnSaveXml;
        private RadPageView tabPortControl;
        private RadPageViewPage radPageViewPage1;
        private RadPageViewPage radPageViewPage2;
        private RadPageViewPage radPageViewPage3;
        private ITachPortControl iTachPortControl1;
        private ITachPortControl iTachPortControl2;
        private ITachPortControl iTachPortControl3;

        public ITachProperties()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanged()
        {
            UpdateItach();
        }

        /// <summary>
        /// Update this control's UI.
        /// </summary>
        public void UpdateItach()
        {
            // The as-cast gives null when Device is not an ITach; then the controls keep their old
            // contents but edits stop reaching any device.
            _iTach = Device as ITach;
            if (_iTach != null)
            {
                //Populate the data
                iTachPortControl1.setITach(_iTach);
                iTachPortControl2.setITach(_iTach);
                iTachPortControl3.setITach(_iTach);
                // Setting Text raises TextChanged, which writes the same address back to the
                // device.
                tbIPAddress.Text = _iTach.IpAddress;
            }
        }
        public void UpdateItach(ITach it)
        {
            _iTach = it;
            if (_iTach != null)
            {
                //Populate the data
                iTachPortControl1.setITach(_iTach);
                iTachPortControl2.setITach(_iTach);
                iTachPortControl3.setITach(_iTach);
                tbIPAddress.Text = _iTach.IpAddress;
            }
        }

        private void btnFindiTach_Click(object sender, EventArgs e)
        {
            ITachFinder f = new ITachFinder(_iTach, this);
            // Shown modelessly; the finder reports back later through SetITach.
            f.Show();
        }

        /// <summary>
        /// Save the data to the xml file
        /// </summary>
        private void btnSaveXml_Click(object sender, EventArgs e)
        {
            ITachList xml = new ITachList();
            xml.SaveData();
        }

        /// <summary>
        /// Set the ipaddress of the iTach
        /// </summary>
        public void SetITach(string ip)
        {
            // Goes through TextChanged, so the current device's IpAddress changes too.
            tbIPAddress.Text = ip;
        }

        /// <summary>
        /// Change the ipaddress of the itach
        /// </summary>
        private void tbIPAddress_TextChanged(object sender, EventArgs e)
        {
            if (_iTach != null)
                _iTach.IpAddress = tbIPAddress.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three port controls are built with no argument, 1 and 2, one per tab page.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.tabPortControl = new RadPageView();
            this.radPageViewPage1 = new RadPageViewPage();
            this.iTachPortControl1 = new ITachPortControl();
            this.radPageViewPage2 = new RadPageViewPage();
            this.iTachPortControl2 = new ITachPortControl(1);
            this.radPageViewPage3 = new RadPageViewPage();
            this.iTachPortControl3 = new ITachPortControl(2);
            this.btnSaveXml = new Button();
            this.btnFindiTach = new Button();
            this.tbIPAddress = new TextBox();
            this.label1 = new Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPortControl)).BeginInit();
            this.tabPortControl.SuspendLayout();
            this.radPageViewPage1.SuspendLayout();
            this.radPageViewPage2.SuspendLayout();
            this.radPageViewPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.FromArgb(233, 240, 249);
            this.groupBox1.Controls.Add(this.tabPortControl);
            this.groupBox1.Controls.Add(this.btnSaveXml);
            this.groupBox1.Controls.Add(this.btnFindiTach);
            this.groupBox1.Controls.Add(this.tbIPAddress);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(584, 659);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // tabPortControl
            // 
            this.tabPortControl.Controls.Add(this.radPageViewPage1);
            this.tabPortControl.Controls.Add(this.radPageViewPage2);
            this.tabPortControl.Controls.Add(this.radPageViewPage3);
            this.tabPortControl.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.tabPortControl.Location = new Point(3, 60);
            this.tabPortControl.Name = "tabPortControl";
            this.tabPortControl.SelectedPage = this.radPageViewPage1;
            this.tabPortControl.Size = new Size(575, 593);
            this.tabPortControl.TabIndex = 5;
            this.tabPortControl.Text = "Port 1";
            ((RadPageViewStripElement)(this.tabPortControl.GetChildAt(0))).StripButtons = (StripViewButtons)(-1);
            ((RadPageViewStripElement)(this.tabPortControl.GetChildAt(0))).BackColor = Color.FromArgb(233, 240, 249);
            // 
            // radPageViewPage1
            // 
            this.radPageViewPage1.Controls.Add(this.iTachPortControl1);
            this.radPageViewPage1.Location = new Point(10, 35);
            this.radPageViewPage1.Name = "radPageViewPage1";
            this.radPageViewPage1.Size = new Size(554, 547);
            this.radPageViewPage1.Text = "Port 1";
            // 
            // iTachPortControl1
            // 
            this.iTachPortControl1.BackColor = Color.FromArgb(233, 240, 249);
            this.iTachPortControl1.Location = new Point(3, 3);
            this.iTachPortControl1.Name = "iTachPortControl1";
            this.iTachPortControl1.Size = new Size(549, 535);
            this.iTachPortControl1.TabIndex = 0;
            // 
            // radPageViewPage2
            // 
            this.radPageViewPage2.Controls.Add(this.iTachPortControl2);
            this.radPageViewPage2.Location = new Point(10, 35);
            this.radPageViewPage2.Name = "radPageViewPage2";
            this.radPageViewPage2.Size = new Size(554, 547);
            this.radPageViewPage2.Text = "Port 2";
            // 
            // iTachPortControl2
            // 
            this.iTachPortControl2.BackColor = Color.FromArgb(233, 240, 249);
            this.iTachPortControl2.Location = new Point(3, 3);
            this.iTachPortControl2.Name = "iTachPortControl2";
            this.iTachPortControl2.Size = new Size(549, 535);
            this.iTachPortControl2.TabIndex = 0;
            // 
            // radPageViewPage3
            // 
            this.radPageViewPage3.Controls.Add(this.iTachPortControl3);
            this.radPageViewPage3.Location = new Point(10, 37);
            this.radPageViewPage3.Name = "radPageViewPage3";
            this.radPageViewPage3.Size = new Size(554, 545);
            this.radPageViewPage3.Text = "Port 3";
            // 
            // iTachPortControl3
            // 
            this.iTachPortControl3.BackColor = Color.FromArgb(233, 240, 249);
            this.iTachPortControl3.Location = new Point(3, 3);
            this.iTachPortControl3.Name = "iTachPortControl3";
            this.iTachPortControl3.Size = new Size(549, 535);
            this.iTachPortControl3.TabIndex = 0;
            // 
            // btnSaveXml
            // 
            this.btnSaveXml.Location = new Point(468, 31);
            this.btnSaveXml.Name = "btnSaveXml";
            this.btnSaveXml.Size = new Size(94, 23);
            this.btnSaveXml.TabIndex = 4;
            this.btnSaveXml.Text = "Save iTach xml";
            this.btnSaveXml.UseVisualStyleBackColor = true;
            this.btnSaveXml.Visible = false;
            this.btnSaveXml.Click += new EventHandler(this.btnSaveXml_Click);
            // 
            // btnFindiTach
            // 
            this.btnFindiTach.Location = new Point(366, 31);
            this.btnFindiTach.Name = "btnFindiTach";
            this.btnFindiTach.Size = new Size(75, 23);
            this.btnFindiTach.TabIndex = 3;
            this.btnFindiTach.Text = "Find iTach";
            this.btnFindiTach.UseVisualStyleBackColor = true;
            this.btnFindiTach.Click += new EventHandler(this.btnFindiTach_Click);
            // 
            // tbIPAddress
            // 
            this.tbIPAddress.Location = new Point(197, 34);
            this.tbIPAddress.Name = "tbIPAddress";
            this.tbIPAddress.Size = new Size(163, 20);
            this.tbIPAddress.TabIndex = 2;
            this.tbIPAddress.TextChanged += new EventHandler(this.tbIPAddress_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(130, 37);
            this.label1.Name = "label1";
            this.label1.Size = new Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "IP Address:";
            // 
            // ITachProperties
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ITachProperties";
            this.Size = new Size(584, 659);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPortControl)).EndInit();
            this.tabPortControl.ResumeLayout(false);
            this.radPageViewPage1.ResumeLayout(false);
            this.radPageViewPage2.ResumeLayout(false);
            this.radPageViewPage3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
