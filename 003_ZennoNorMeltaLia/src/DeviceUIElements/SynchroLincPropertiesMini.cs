/*
 * Shows a SynchroLinc's trigger, delay and tolerance and lets the user send new values to the
 * device. UpdateUI copies the current values into read-only boxes and clears the entry boxes. It
 * also marks the group box caption while InsteonDevice reports dirty properties, and it runs both
 * from the base class hook and from the device's own property event. Each Set link parses and
 * range-checks its box, then either stores the value on the SynchroLinc and calls SyncProperties,
 * or shows an error and refocuses the box. KeyPress filters limit which keys can be typed into the
 * entry boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class SynchroLincPropertiesMini : InsteonDevicePropertiesBase
    {
        /// <summary>
        /// Null when the assigned device is not a SynchroLinc, which makes UpdateUI a no-op.
        /// </summary>
        private SynchroLinc _synchroLinc;
        public SynchroLincPropertiesMini()
        {
            InitializeComponent();
        }

        #region Event handling
        protected override void OnDevicePropertyChanged(string propertyName)
        {
            UpdateUI();
            base.OnDevicePropertyChanged(propertyName);
        }
        protected override void OnDeviceChanging()
        {
            // Runs before the device is replaced. Removing with a new delegate works because
            // delegates for the same method on the same instance compare equal.
            if (Device != null)
                Device.DevicePropertyChanged -= new EventHandler(device_PropertyChanged);
            base.OnDeviceChanging();
        }
        protected override void OnDeviceChanged()
        {
            // Cast first so UpdateUI sees the new device. The handler is attached and the UI
            // refreshed only when a device is set.
            _synchroLinc = Device as SynchroLinc;
            if (Device != null)
            {
                Device.DevicePropertyChanged += new EventHandler(device_PropertyChanged);
                UpdateUI();
            }	        
	        base.OnDeviceChanged();
        }
        #endregion

        #region Device status evant handling
        private void device_PropertyChanged(object sender, EventArgs e)
        {
            // Property changes may be raised off the UI thread. BeginInvoke reposts this handler
            // to the control's thread without blocking, and UpdateUI then runs there.
            if (InvokeRequired)
                BeginInvoke(new EventHandler(device_PropertyChanged), new object[] { sender, e });
            else
                UpdateUI();
        }
        #endregion

        #region Private methods
        private void UpdateUI()
        {
            if (_synchroLinc != null)
            {
                txtCurrentTrigger.Text = String.Format("{0}", _synchroLinc.Trigger);
                // The '0.#' format keeps at most one decimal place, so 17 shows as 17 and 1.5 as
                // 1.5.
                txtCurrentDelay.Text = String.Format("{0:0.#}", _synchroLinc.HoldoffSeconds);
                txtCurrentTolerance.Text = String.Format("{0}", _synchroLinc.Hysterysis);

                // Every refresh empties the entry boxes, including text the user typed but has not
                // yet applied.
                txtNewTrigger.Text = String.Empty;
                txtNewDelay.Text = String.Empty;
                txtNewTolerance.Text = String.Empty;

                if (InsteonDevice.IsPropertyDirty)
                    gbxProperties.Text = "Local Settings (changes pending)";
                else
                    gbxProperties.Text = "Local Settings";
            }
        }
        #endregion

        #region Event handlers
        private void llblSetTrigger_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The flag starts true and is cleared only when the value is accepted; while it is
            // still true, the error box is shown. Empty or non-numeric text fails TryParse and so
            // reaches the error.
            bool isValidValue = true;
            float value = 0;
            if (Single.TryParse(txtNewTrigger.Text, out value))
                if ((value >= 0) && (value <= 1800))
                {
                    isValidValue = false;
                    // The range 0 to 1800 is checked on the float, which is then truncated to int,
                    // so 12.9 becomes 12.
                    _synchroLinc.Trigger = (int) value;
                    if (InsteonDevice != null)
                        InsteonDevice.SyncProperties(false, true, TaskPriority.Normal);
                }

            if (isValidValue)
            {
                MessageBox.Show("The specified trigger value is invalid. Please check it again.", 
                    "Invalid Trigger", MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                txtNewTrigger.Focus();
            }
        }

        private void llblSetDelay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool isValidValue = true;
            float value = 0;
            if (Single.TryParse(txtNewDelay.Text, out value))
                if ((value >= 0) && (value <= 17))
                {
                    isValidValue = false;
                    // Delay is stored as the parsed float, from 0 to 17 inclusive.
                    _synchroLinc.HoldoffSeconds = value;                    
                    if (InsteonDevice != null)
                        InsteonDevice.SyncProperties(false, true, TaskPriority.Normal);
                }                

            if (isValidValue)
            {
                MessageBox.Show("The specified delay value is invalid. Please check it again.",
                    "Invalid Delay", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtNewDelay.Focus();
            }
        }

        private void llblSetTolerance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            bool isValidValue = true;
            byte value = 0;
            // Byte.TryParse fails for negatives, fractions and anything above 255, such as 300, so
            // those inputs lead to the error message.
            if (Byte.TryParse(txtNewTolerance.Text, out value))
                if ((value >= 0) && (value <= 255))
                {
                    isValidValue = false;
                    _synchroLinc.Hysterysis = value;
                    if (InsteonDevice != null)
                        InsteonDevice.SyncProperties(false, true, TaskPriority.Normal);
                }
                
            
            if (isValidValue)
            {
                MessageBox.Show("The specified tolerance value is invalid. Please check it again.",
                    "Invalid Tolerance", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtNewTolerance.Focus();
            }
        }

        private void llblRefresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Calls SyncProperties with true as its first argument, where the Set links pass
            // false. The other arguments are the same.
            if (InsteonDevice != null)                
                InsteonDevice.SyncProperties(true, true, TaskPriority.Normal);
        }

        private void ValidateInputFloat(object sender, KeyPressEventArgs e)
        {
            // Lets digits, backspace (char 8) and '.' through. Any other key is swallowed by
            // setting Handled, so it never reaches the text box. This filter is wired to the delay
            // box.
            char ch = e.KeyChar;
            if ((!Char.IsDigit(ch)) && (ch != 8))
            {
                if (ch == '.')
                    return;
                e.Handled = true;
            }
        }

        private void ValidateInputInt(object sender, KeyPressEventArgs e)
        {
            // Allows only digits and backspace, so no decimal point or sign can be typed. This
            // filter is wired to the trigger and tolerance boxes.
            char ch = e.KeyChar;
            if (!Char.IsDigit(ch))

                if (ch != 8)
                    e.Handled = true;
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private GroupBox gbxProperties;
        private LinkLabel llblRefresh;
        private Label label3;
        private Label label2;
        private Label label1;
        private LinkLabel llblSetTolerance;
        private LinkLabel llblSetDelay;
        private LinkLabel llblSetTrigger;
        private TextBox txtNewTolerance;
        private TextBox txtNewDelay;
        private TextBox txtNewTrigger;
        /// <summary>
        /// The Current boxes are read-only and filled only by UpdateUI; the New boxes hold user
        /// input.
        /// </summary>
        private TextBox txtCurrentTolerance;
        private TextBox txtCurrentDelay;
        private TextBox txtCurrentTrigger;
        private Label lblCurrent;
        private Label lblTolerance;
        private Label lblDelay;
        private Label lblTrigger;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbxProperties = new GroupBox();
            this.llblRefresh = new LinkLabel();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.llblSetTolerance = new LinkLabel();
            this.llblSetDelay = new LinkLabel();
            this.llblSetTrigger = new LinkLabel();
            this.txtNewTolerance = new TextBox();
            this.txtNewDelay = new TextBox();
            this.txtNewTrigger = new TextBox();
            this.txtCurrentTolerance = new TextBox();
            this.txtCurrentDelay = new TextBox();
            this.txtCurrentTrigger = new TextBox();
            this.lblCurrent = new Label();
            this.lblTolerance = new Label();
            this.lblDelay = new Label();
            this.lblTrigger = new Label();
            this.gbxProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.llblRefresh);
            this.gbxProperties.Controls.Add(this.label3);
            this.gbxProperties.Controls.Add(this.label2);
            this.gbxProperties.Controls.Add(this.label1);
            this.gbxProperties.Controls.Add(this.llblSetTolerance);
            this.gbxProperties.Controls.Add(this.llblSetDelay);
            this.gbxProperties.Controls.Add(this.llblSetTrigger);
            this.gbxProperties.Controls.Add(this.txtNewTolerance);
            this.gbxProperties.Controls.Add(this.txtNewDelay);
            this.gbxProperties.Controls.Add(this.txtNewTrigger);
            this.gbxProperties.Controls.Add(this.txtCurrentTolerance);
            this.gbxProperties.Controls.Add(this.txtCurrentDelay);
            this.gbxProperties.Controls.Add(this.txtCurrentTrigger);
            this.gbxProperties.Controls.Add(this.lblCurrent);
            this.gbxProperties.Controls.Add(this.lblTolerance);
            this.gbxProperties.Controls.Add(this.lblDelay);
            this.gbxProperties.Controls.Add(this.lblTrigger);
            this.gbxProperties.Location = new System.Drawing.Point(3, 3);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(467, 145);
            this.gbxProperties.TabIndex = 0;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // llblRefresh
            // 
            this.llblRefresh.AutoSize = true;
            this.llblRefresh.Location = new System.Drawing.Point(305, 123);
            this.llblRefresh.Name = "llblRefresh";
            this.llblRefresh.Size = new System.Drawing.Size(44, 13);
            this.llblRefresh.TabIndex = 35;
            this.llblRefresh.TabStop = true;
            this.llblRefresh.Text = "Write To Device";
            this.llblRefresh.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblRefresh_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(332, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(103, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "(from 2 to 255 watts)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(332, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "(from 1.5 to 17 seconds)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(332, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "(from 0 to 1800 watts)";
            // 
            // llblSetTolerance
            // 
            this.llblSetTolerance.AutoSize = true;
            this.llblSetTolerance.Location = new System.Drawing.Point(305, 63);
            this.llblSetTolerance.Name = "llblSetTolerance";
            this.llblSetTolerance.Size = new System.Drawing.Size(23, 13);
            this.llblSetTolerance.TabIndex = 31;
            this.llblSetTolerance.TabStop = true;
            this.llblSetTolerance.Text = "Set";
            this.llblSetTolerance.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblSetTolerance_LinkClicked);
            // 
            // llblSetDelay
            // 
            this.llblSetDelay.AutoSize = true;
            this.llblSetDelay.Location = new System.Drawing.Point(305, 89);
            this.llblSetDelay.Name = "llblSetDelay";
            this.llblSetDelay.Size = new System.Drawing.Size(23, 13);
            this.llblSetDelay.TabIndex = 30;
            this.llblSetDelay.TabStop = true;
            this.llblSetDelay.Text = "Set";
            this.llblSetDelay.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblSetDelay_LinkClicked);
            // 
            // llblSetTrigger
            // 
            this.llblSetTrigger.AutoSize = true;
            this.llblSetTrigger.Location = new System.Drawing.Point(305, 35);
            this.llblSetTrigger.Name = "llblSetTrigger";
            this.llblSetTrigger.Size = new System.Drawing.Size(23, 13);
            this.llblSetTrigger.TabIndex = 29;
            this.llblSetTrigger.TabStop = true;
            this.llblSetTrigger.Text = "Set";
            this.llblSetTrigger.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llblSetTrigger_LinkClicked);
            // 
            // txtNewTolerance
            // 
            this.txtNewTolerance.Location = new System.Drawing.Point(240, 60);
            this.txtNewTolerance.Name = "txtNewTolerance";
            this.txtNewTolerance.Size = new System.Drawing.Size(59, 20);
            this.txtNewTolerance.TabIndex = 28;
            this.txtNewTolerance.KeyPress += new KeyPressEventHandler(this.ValidateInputInt);
            // 
            // txtNewDelay
            // 
            this.txtNewDelay.Location = new System.Drawing.Point(240, 86);
            this.txtNewDelay.Name = "txtNewDelay";
            this.txtNewDelay.Size = new System.Drawing.Size(59, 20);
            this.txtNewDelay.TabIndex = 27;
            this.txtNewDelay.KeyPress += new KeyPressEventHandler(this.ValidateInputFloat);
            // 
            // txtNewTrigger
            // 
            this.txtNewTrigger.Location = new System.Drawing.Point(240, 32);
            this.txtNewTrigger.Name = "txtNewTrigger";
            this.txtNewTrigger.Size = new System.Drawing.Size(59, 20);
            this.txtNewTrigger.TabIndex = 26;
            this.txtNewTrigger.KeyPress += new KeyPressEventHandler(this.ValidateInputInt);
            // 
            // txtCurrentTolerance
            // 
            this.txtCurrentTolerance.Location = new System.Drawing.Point(165, 60);
            this.txtCurrentTolerance.Name = "txtCurrentTolerance";
            this.txtCurrentTolerance.ReadOnly = true;
            this.txtCurrentTolerance.Size = new System.Drawing.Size(59, 20);
            this.txtCurrentTolerance.TabIndex = 25;
            // 
            // txtCurrentDelay
            // 
            this.txtCurrentDelay.Location = new System.Drawing.Point(165, 86);
            this.txtCurrentDelay.Name = "txtCurrentDelay";
            this.txtCurrentDelay.ReadOnly = true;
            this.txtCurrentDelay.Size = new System.Drawing.Size(59, 20);
            this.txtCurrentDelay.TabIndex = 24;
            // 
            // txtCurrentTrigger
            // 
            this.txtCurrentTrigger.Location = new System.Drawing.Point(165, 32);
            this.txtCurrentTrigger.Name = "txtCurrentTrigger";
            this.txtCurrentTrigger.ReadOnly = true;
            this.txtCurrentTrigger.Size = new System.Drawing.Size(59, 20);
            this.txtCurrentTrigger.TabIndex = 23;
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new System.Drawing.Point(172, 16);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(41, 13);
            this.lblCurrent.TabIndex = 22;
            this.lblCurrent.Text = "Current";
            // 
            // lblTolerance
            // 
            this.lblTolerance.AutoSize = true;
            this.lblTolerance.Location = new System.Drawing.Point(12, 63);
            this.lblTolerance.Name = "lblTolerance";
            this.lblTolerance.Size = new System.Drawing.Size(78, 13);
            this.lblTolerance.TabIndex = 21;
            this.lblTolerance.Text = "Tolerance (W):";
            // 
            // lblDelay
            // 
            this.lblDelay.AutoSize = true;
            this.lblDelay.Location = new System.Drawing.Point(13, 89);
            this.lblDelay.Name = "lblDelay";
            this.lblDelay.Size = new System.Drawing.Size(147, 13);
            this.lblDelay.TabIndex = 20;
            this.lblDelay.Text = "Delay Between Messages (s):";
            // 
            // lblTrigger
            // 
            this.lblTrigger.AutoSize = true;
            this.lblTrigger.Location = new System.Drawing.Point(12, 35);
            this.lblTrigger.Name = "lblTrigger";
            this.lblTrigger.Size = new System.Drawing.Size(93, 13);
            this.lblTrigger.TabIndex = 19;
            this.lblTrigger.Text = "Trigger Value (W):";
            // 
            // SynchroLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Name = "SynchroLincPropertiesMini";
            this.Size = new System.Drawing.Size(472, 150);
            this.gbxProperties.ResumeLayout(false);
            this.gbxProperties.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
