/*
 * Wraps a PLM channel selector inside the shared device-channels control and relays calls and
 * events between the two. When the base class reports a new device, a non-null device is handed to
 * the selector's PLM property. GetSelectedChannels, GetCurrentChannel and SetCurrentChannel
 * delegate to the selector. The selector's SelectionChanged is raised again through
 * FireSelectionChanged, so listeners only need to watch this control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Specialized device channels usercontrol for PLM devices.
    /// </summary>
    public class PLMDeviceChannels : DeviceChannels
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public PLMDeviceChannels()
        {
            InitializeComponent();
        }

        #region Base Class Overrides
        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            // A null device is not passed on, so the selector keeps showing the previous PLM's
            // channels.
            if (this._device != null)
            {
                this._plmChannels.PLM = this._device;
            }
        }

        /// <summary>
        /// Returns array of checked channels.
        /// </summary>
        /// <returns></returns>
        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel[] channels = this._plmChannels.GetSelectedChannels();
            return channels;
        }

        /// <summary>
        /// Returns first checked channel.
        /// </summary>
        /// <returns></returns>
        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel channel = this._plmChannels.GetCurrentChannel();
            return channel;
        }

        /// <summary>
        /// Sets the current PLM channel.
        /// </summary>
        /// <param name="channel"></param>
        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // The selector's checked channel is set first, then the base class records the same
            // channel.
            this._plmChannels.SetCurrentChannel(channel);
            base.SetCurrentChannel(channel);
        }        
        #endregion

        #region Event Handlers
        private void _plmChannels_SelectionChanged(object sender, System.EventArgs e)
        {
            // Passes the selector's change up to listeners of this control, so they need not
            // subscribe to the child selector.
            this.FireSelectionChanged();
        }

        #endregion


        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._plmChannels = new ZennoNor.MeltaLia.DeviceUIElements.PLMChannelSelector();
            this.SuspendLayout();
            // 
            // _plmChannels
            // 
            this._plmChannels.Location = new System.Drawing.Point(0, 0);
            this._plmChannels.MinimumSize = new System.Drawing.Size(100, 100);
            this._plmChannels.Name = "_plmChannels";
            this._plmChannels.PLM = null;
            this._plmChannels.Size = new System.Drawing.Size(253, 151);
            this._plmChannels.TabIndex = 5;
            this._plmChannels.SelectionChanged += new System.EventHandler(this._plmChannels_SelectionChanged);
            // 
            // PLMDeviceChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this._plmChannels);
            this.Name = "PLMDeviceChannels";
            this.Size = new System.Drawing.Size(256, 154);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Child selector created in InitializeComponent; every channel call of this class is
        /// delegated to it.
        /// </summary>
        private PLMChannelSelector _plmChannels;

    }
}
