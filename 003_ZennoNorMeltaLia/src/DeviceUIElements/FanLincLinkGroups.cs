/*
 * Lets the user pick one of a device's first two channels with two radio buttons: Light for
 * channel 1 and Fan for channel 2. GetCurrentChannel reads the buttons, GetSelectedChannels wraps
 * that pick in an array, and SetCurrentChannel sets the buttons to match a given channel before
 * passing it to the base class.
 */
using System;
using System.Windows.Forms;

using Insteon = ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class FanLincLinkGroups : DeviceChannels
    {
        private System.ComponentModel.IContainer components;
        private RadioButton rdoLight;
        private RadioButton rdoFan;


        public FanLincLinkGroups()
        {
            InitializeComponent();
        }

        public override Insteon.IGallalixChannel[] GetSelectedChannels()
        {
            Insteon.IGallalixChannel channel = GetCurrentChannel();
            if (channel != null)
            {
                return new Insteon.IGallalixChannel[] { channel };
            }
            return null;
        }

        /// <summary>
        /// Returns null unless a device is set and it has more than one channel. Any state other
        /// than Light checked, including neither button checked, gives channel 2.
        /// </summary>
        public override Insteon.IGallalixChannel GetCurrentChannel()
        {
            Insteon.IGallalixChannel channel = null;

            if (_device != null && _device.ChannelCount > 1)
            {
                if(rdoLight.Checked)
                {
                    channel = _device.GetChannel(1);
                }
                else
                {
                    channel = _device.GetChannel(2);
                }

            }

            return channel;
        }

        public override void SetCurrentChannel(Insteon.IGallalixChannel channel)
        {
            // IDs other than 1 and 2 leave the buttons unchanged, and the channel still goes to
            // the base class.
            switch(channel.ChannelID)
            {
                case 1:
                    rdoLight.Checked = true;
                    break;
                case 2:
                    rdoFan.Checked = true;
                    break;
                default:
                    break;
            }

            base.SetCurrentChannel(channel);
        }



        /// <summary>
        /// Only rdoLight is wired to this handler. The two buttons share a container, so checking
        /// either one also changes rdoLight. The event therefore fires for user picks of either
        /// button and for changes made by SetCurrentChannel.
        /// </summary>
        private void rdoLight_CheckedChanged(object sender, EventArgs e)
        {
            FireSelectionChanged();
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.rdoLight = new System.Windows.Forms.RadioButton();
            this.rdoFan = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoLight
            // 
            this.rdoLight.AutoSize = true;
            this.rdoLight.Location = new System.Drawing.Point(10, 3);
            this.rdoLight.Name = "rdoLight";
            this.rdoLight.Size = new System.Drawing.Size(48, 17);
            this.rdoLight.TabIndex = 0;
            this.rdoLight.TabStop = true;
            this.rdoLight.Text = "Light";
            this.rdoLight.UseVisualStyleBackColor = true;
            this.rdoLight.CheckedChanged += new System.EventHandler(this.rdoLight_CheckedChanged);
            // 
            // rdoFan
            // 
            this.rdoFan.AutoSize = true;
            this.rdoFan.Location = new System.Drawing.Point(10, 26);
            this.rdoFan.Name = "rdoFan";
            this.rdoFan.Size = new System.Drawing.Size(43, 17);
            this.rdoFan.TabIndex = 1;
            this.rdoFan.TabStop = true;
            this.rdoFan.Text = "Fan";
            this.rdoFan.UseVisualStyleBackColor = true;
            // 
            // FanLincLinkGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdoFan);
            this.Controls.Add(this.rdoLight);
            this.Name = "FanLincLinkGroups";
            this.Size = new System.Drawing.Size(138, 46);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
