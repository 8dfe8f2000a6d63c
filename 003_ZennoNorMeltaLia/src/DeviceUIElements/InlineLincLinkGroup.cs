/*
 * Adds a red two-line warning to the base channel view when an InlineLinc that supports load sense
 * has it turned off. OnDevicechanged and every DevicePropertyChanged event call UpdateUI, which
 * sets the warning visibility and keeps one handler attached to the current device.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Isy = ZennoNor.Gallalix;
using SLabs = ZennoNor;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class InlineLincLinkGroup : GenericDeviceChannels
    {
        #region Controls

        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblWarning2;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Boilerplate

        public InlineLincLinkGroup()
        {
            InitializeComponent();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            UpdateUI();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Moves the property-change event onto the UI thread before re-reading the load-sense
        /// state.
        /// </summary>
        private void _device_DevicePropertyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_device_DevicePropertyChanged), new object[] { sender, e });
                return;
            }
            UpdateUI();
        }

        #endregion

        #region Logic

        /// <summary>
        /// Example: SupportsLoadSense true with LoadSenseEnabled false shows both labels, while any
        /// other device type or state hides them.
        /// </summary>
        private void UpdateUI()
        {
            Isy.Devices.InlineLinc il = _device as Isy.Devices.InlineLinc;
            if (il != null && il.SupportsLoadSense && !il.LoadSenseEnabled)
            {
                lblWarning.Visible = true;
                lblWarning2.Visible = true;
            }
            else
            {
                lblWarning.Visible = false;
                lblWarning2.Visible = false;
            }

            if (_device != null)
            {
                // Removing before adding keeps exactly one subscription, because UpdateUI runs on
                // every device change and every property event. Removing a handler that is not
                // attached does nothing.
                _device.DevicePropertyChanged -= new EventHandler(_device_DevicePropertyChanged);
                _device.DevicePropertyChanged += new EventHandler(_device_DevicePropertyChanged);
            }
        }

        #endregion

        #region InitializeComponent & Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblWarning = new System.Windows.Forms.Label();
            lblWarning2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // lblWarning
            // 
            lblWarning.AutoSize = true;
            lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblWarning.ForeColor = System.Drawing.Color.Red;
            lblWarning.Location = new System.Drawing.Point(3, 10);
            lblWarning.Name = "lblWarning";
            lblWarning.Size = new System.Drawing.Size(360, 16);
            lblWarning.TabIndex = 0;
            lblWarning.Text = "Load Sense is disabled, cannot control responders";
            // 
            // lblWarning2
            // 
            lblWarning2.AutoSize = true;
            lblWarning2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblWarning2.ForeColor = System.Drawing.Color.Red;
            lblWarning2.Location = new System.Drawing.Point(3, 33);
            lblWarning2.Name = "lblWarning2";
            lblWarning2.Size = new System.Drawing.Size(180, 16);
            lblWarning2.TabIndex = 2;
            lblWarning2.Text = "Enable on Properties tab";
            // 
            // InlineLincLinkGroup
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lblWarning2);
            Controls.Add(lblWarning);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Name = "InlineLincLinkGroup";
            Size = new System.Drawing.Size(366, 55);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
