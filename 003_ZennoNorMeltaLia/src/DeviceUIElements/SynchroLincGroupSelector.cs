/*
 * Lets the user choose a SynchroLinc's load sense group mode and which of its two scenes is the
 * current channel. The controls form two radio pairs in separate panels. The mode pair writes
 * GroupMode to the device after the user confirms, and the scene pair maps to channel 1 or 2 and
 * raises the selection event. On each device change and each status event, UpdateUI makes the
 * radios match GroupMode and enables Scene 2 only in mode 2. The base class's changing and changed
 * hooks move the status handler from the old device to the new one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class SynchroLincGroupSelector : DeviceChannels
    {
        /// <summary>
        /// Typed view of the base class's _device. It is null when no device is set or the device
        /// is not a SynchroLinc, and then UpdateUI leaves the radios as they are.
        /// </summary>
        private SynchroLinc _synchroLinc;

        public SynchroLincGroupSelector()
            : base()
        {
            InitializeComponent();
        }

        #region Event handlers
        protected override void OnDeviceChanging()
        {
            // Runs while _device is still the outgoing device, so the status handler is removed
            // from it before the base class swaps devices.
            if (_device != null)
                ((IDevice)_device).DeviceStatusChanged -= device_DeviceStatusChanged;
            base.OnDeviceChanging();
        }

        protected override void OnDevicechanged()
        {
            // Subscribes on the incoming device, then refreshes the radios from its GroupMode
            // before the base class finishes the change.
            if (_device != null)
                ((IDevice)_device).DeviceStatusChanged += device_DeviceStatusChanged;
            _synchroLinc = _device as SynchroLinc;
            UpdateUI();
            base.OnDevicechanged();
        }

        #endregion

        #region IDeviceChannelSelector members
        public override IGallalixChannel[] GetSelectedChannels()
        {
            // Wraps the current channel in a one-element array, or returns null when there is
            // none.
            IGallalixChannel chan = GetCurrentChannel();
            if (chan != null)
                return new IGallalixChannel[] { chan };
            else
                return null;
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel chChannel = null;
            // Returns null unless the device has more than one channel. Otherwise it returns
            // channel 2 when the Scene 2 radio is checked and channel 1 in every other case.
            if ((_device != null) && (_device.ChannelCount > 1))
            {
                if (rdoGroup2.Checked)
                    chChannel = _device.GetChannel(2);
                else
                    chChannel = _device.GetChannel(1);
            }
            
            return chChannel;
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // channel must not be null, since its ChannelID is read first. Channel 2 selects Scene
            // 2 only while the device is in group mode 2. In mode 1, or with no SynchroLinc, any
            // channel falls back to Scene 1. Checking a radio that was unchecked raises
            // FireSelectionChanged through its CheckedChanged handler.
            int chanId = channel.ChannelID;
            if (chanId == 2)
            {
                if ((_synchroLinc != null) && (_synchroLinc.GroupMode == 2))
                    rdoGroup2.Checked = true;
                else
                    rdoGroup1.Checked = true;
            }
            else
                rdoGroup1.Checked = true;                
            
            base.SetCurrentChannel(channel); 
        }

        #endregion

        #region Event handlers
        private void GroupMode_Click(object sender, EventArgs e)
        {
            // Both mode radios share this handler. Click fires after the clicked radio is already
            // checked, so the checked one names the requested mode. Clicking the mode the device
            // already has does nothing.
            if (_synchroLinc != null)
                if (rdo1GroupMode.Checked)
                {
                    if (_synchroLinc.GroupMode == 2)
                    {
                        DialogResult result = MessageBox.Show(
                            "This option requires deleting all links in Load Sense Scene 2." +
                            "\r\n\r\nDo you want to procceed?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                        // On Yes, Scene 1 is checked before Scene 2 is disabled, so the selection
                        // is not left on a disabled button. The Scene 2 links are then deleted
                        // before GroupMode becomes 1. On No, the mode radio is set back to match
                        // the device.
                        if (result == DialogResult.Yes)
                        {
                            rdoGroup1.Checked = true;
                            rdoGroup2.Enabled = false;
                            _synchroLinc.DeleteGroup2Links();
                            _synchroLinc.GroupMode = 1;
                        }
                        else
                            rdo2GroupMode.Checked = true;
                    }                  
                }
                else
                    if (rdo2GroupMode.Checked)
                    {
                        if (_synchroLinc.GroupMode == 1)
                        {
                            DialogResult result = MessageBox.Show(
                                "This option stops Load Sense Scene 1 from receiving the Off notification." +
                                "\r\n\r\nDo you want to procceed?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                            // On Yes, Scene 2 becomes selectable and FixGatewayInGroup2(true) runs
                            // before GroupMode is set to 2. On No, the mode radio is set back to
                            // mode 1.
                            if (result == DialogResult.Yes)
                            {
                                rdoGroup2.Enabled = true;
                                _synchroLinc.FixGatewayInGroup2(true);
                                _synchroLinc.GroupMode = 2;                            
                            }
                            else
                                rdo1GroupMode.Checked = true;
                        } 
                    }
        }

        private void _rdoGroup1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the radio gaining the check and the one losing it.
            // Only the one gaining it raises the event, so each switch fires it once.
            if (rdoGroup1.Checked)
                FireSelectionChanged();
        }

        private void _rdoGroup2_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoGroup2.Checked)
                FireSelectionChanged();
        }
        #endregion

        #region Private methods
        private void UpdateUI()
        {
            if (_synchroLinc != null)
            {
                // Mode 1 forces the Scene 1 radio and disables Scene 2. Any other GroupMode value
                // is shown as mode 2 and leaves the scene selection unchanged.
                if (_synchroLinc.GroupMode == 1)
                {
                    rdo1GroupMode.Checked = true;
                    rdoGroup1.Checked = true;
                    rdoGroup2.Enabled = false;
                }
                else
                {
                    rdo2GroupMode.Checked = true;
                    rdoGroup2.Enabled = true;
                }
            }
        }
        #endregion

        #region Device status evant handling
        private void device_DeviceStatusChanged(object sender, EventArgs e)
        {
            // The status event may arrive on a non-UI thread. BeginInvoke queues this same handler
            // on the control's thread without waiting; there InvokeRequired is false, so UpdateUI
            // runs.
            if (InvokeRequired)
                BeginInvoke(new EventHandler(device_DeviceStatusChanged), new object[] { sender, e });
            else
                UpdateUI();
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private RadioButton rdoGroup1;
        private RadioButton rdoGroup2;
        private RadioButton rdo2GroupMode;
        private RadioButton rdo1GroupMode;
        /// <summary>
        /// The two panels make the mode radios and the scene radios separate groups, because
        /// WinForms radio buttons are mutually exclusive only within one container.
        /// </summary>
        private Panel panel1;
        private Panel panel2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rdoGroup1 = new RadioButton();
            this.rdoGroup2 = new RadioButton();
            this.rdo2GroupMode = new RadioButton();
            this.rdo1GroupMode = new RadioButton();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoGroup1
            // 
            this.rdoGroup1.AutoSize = true;
            this.rdoGroup1.FlatStyle = FlatStyle.System;
            this.rdoGroup1.Location = new System.Drawing.Point(20, 3);
            this.rdoGroup1.Name = "rdoGroup1";
            this.rdoGroup1.Size = new System.Drawing.Size(131, 18);
            this.rdoGroup1.TabIndex = 7;
            this.rdoGroup1.TabStop = true;
            this.rdoGroup1.Text = "Load Sense Scene 1";
            this.rdoGroup1.UseVisualStyleBackColor = true;
            this.rdoGroup1.CheckedChanged += new EventHandler(this._rdoGroup1_CheckedChanged);
            // 
            // rdoGroup2
            // 
            this.rdoGroup2.AutoSize = true;
            this.rdoGroup2.Enabled = false;
            this.rdoGroup2.FlatStyle = FlatStyle.System;
            this.rdoGroup2.Location = new System.Drawing.Point(20, 27);
            this.rdoGroup2.Name = "rdoGroup2";
            this.rdoGroup2.Size = new System.Drawing.Size(131, 18);
            this.rdoGroup2.TabIndex = 8;
            this.rdoGroup2.TabStop = true;
            this.rdoGroup2.Text = "Load Sense Scene 2";
            this.rdoGroup2.UseVisualStyleBackColor = true;
            this.rdoGroup2.CheckedChanged += new EventHandler(this._rdoGroup2_CheckedChanged);
            // 
            // rdo2GroupMode
            // 
            this.rdo2GroupMode.AutoSize = true;
            this.rdo2GroupMode.Location = new System.Drawing.Point(3, 23);
            this.rdo2GroupMode.Name = "rdo2GroupMode";
            this.rdo2GroupMode.Size = new System.Drawing.Size(435, 17);
            this.rdo2GroupMode.TabIndex = 22;
            this.rdo2GroupMode.TabStop = true;
            this.rdo2GroupMode.Text = "2 Load Sense Scenes (cross trigger low to high - Scene 1 on, high to low - Scene 2 on)";
            this.rdo2GroupMode.UseVisualStyleBackColor = true;
            this.rdo2GroupMode.Click += new EventHandler(this.GroupMode_Click);
            // 
            // rdo1GroupMode
            // 
            this.rdo1GroupMode.AutoSize = true;
            this.rdo1GroupMode.Location = new System.Drawing.Point(3, 1);
            this.rdo1GroupMode.Name = "rdo1GroupMode";
            this.rdo1GroupMode.Size = new System.Drawing.Size(430, 17);
            this.rdo1GroupMode.TabIndex = 21;
            this.rdo1GroupMode.TabStop = true;
            this.rdo1GroupMode.Text = "1 Load Sense Scene (cross trigger low to high - Scene 1 on, high to low - Scene 1 off)";
            this.rdo1GroupMode.UseVisualStyleBackColor = true;
            this.rdo1GroupMode.Click += new EventHandler(this.GroupMode_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.rdo1GroupMode);
            this.panel1.Controls.Add(this.rdo2GroupMode);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(441, 43);
            this.panel1.TabIndex = 23;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.rdoGroup1);
            this.panel2.Controls.Add(this.rdoGroup2);
            this.panel2.Location = new System.Drawing.Point(0, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(441, 48);
            this.panel2.TabIndex = 24;
            // 
            // SynchroLincGroupSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SynchroLincGroupSelector";
            this.Size = new System.Drawing.Size(444, 94);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
