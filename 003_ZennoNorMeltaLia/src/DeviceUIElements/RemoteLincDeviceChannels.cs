/*
 * Hosts a RemoteLincButtons grid inside the shared device-channels control and relays channel
 * queries, channel changes and selection events to and from it. A new non-null device is cast to
 * RemoteLinc before it is handed to the grid. The grid is set up with radio-style behavior.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Channel support for RemoteLinc.
    /// </summary>
    public class RemoteLincDeviceChannels : DeviceChannels
    {
        public RemoteLincDeviceChannels()
        {
            InitializeComponent();
        }

        #region Base Class Overrides
        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            if (this._device != null)
            {
                // A device of another type becomes null here, which clears the grid's channels.
                RemoteLinc rl = this._device as RemoteLinc;
                this._buttons.RemoteLinc = rl;
            }
        }

        public override IGallalixChannel[] GetSelectedChannels()
        {
            IGallalixChannel[] channels = this._buttons.GetSelectedChannels();
            return channels;
        }

        public override IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel channel = this._buttons.GetCurrentChannel();
            return channel;
        }

        public override void SetCurrentChannel(IGallalixChannel channel)
        {
            // The grid's check state is set first, then the base class records the same channel.
            this._buttons.SetSelectedChannel(channel);
            base.SetCurrentChannel(channel);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Subscribed in InitializeComponent only after RadioStyleBehavior is set, so the first
        /// button being checked during construction does not reach this handler. Later changes are
        /// raised again through FireSelectionChanged.
        /// </summary>
        private void _buttons_SelectionChanged(object sender, System.EventArgs e)
        {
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
            this._buttons = new ZennoNor.MeltaLia.DeviceUIElements.RemoteLincButtons();
            this.SuspendLayout();
            // 
            // _buttons
            // 
            this._buttons.ButtonMargin = 1;
            this._buttons.Location = new System.Drawing.Point(0, 0);
            this._buttons.Name = "_buttons";
            this._buttons.RadioStyleBehavior = true;
            this._buttons.Ratio = 1.2D;
            this._buttons.RemoteLinc = null;
            this._buttons.Size = new System.Drawing.Size(235, 122);
            this._buttons.TabIndex = 3;
            this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
            // 
            // RemoteLincDeviceChannels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Controls.Add(this._buttons);
            this.Name = "RemoteLincDeviceChannels";
            this.Size = new System.Drawing.Size(238, 125);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private RemoteLincButtons _buttons;

    }
}
