/*
 * Edits the names of a PLM's scene channels. A channel selector lists the current device's
 * channels, and a text box shows and edits the name of the channel picked in it. A selection
 * change copies the channel's display name into the text box. Each text edit writes a user name
 * back to the channel and asks the selector to refresh its labels. The selected channel is cached
 * in a field shared by both handlers.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Derived device properties class specifically for PLMs.
    /// </summary>
    public class PLMProperties : DevicePropertiesControl
    {
        #region Private Member Variables
        /// <summary>
        /// Currently active PLM channel, used for updating the name.
        /// </summary>
        private IGallalixChannel _selectedChannel;
        #endregion
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PLMProperties()
        {
            InitializeComponent();
        }

        #region Base Class Overrides
        /// <summary>
        /// Called when PLM device changes.
        /// </summary>
        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();
            // Unlike the device-channels control, a null device is passed on here too.
            this._channelSelector.PLM = this._device;
        }
        #endregion

        #region Event Handlers
        private void _txtChannelName_TextChanged(object sender, System.EventArgs e)
        {
            if (this._selectedChannel != null)
            {
                // Typing the channel's own Name clears UserName instead of storing a copy. For
                // example, with Name N, typing any other text stores that text, and typing N again
                // stores an empty string.
                if (this._selectedChannel.Name != _txtChannelName.Text)
                {
                    this._selectedChannel.UserName = _txtChannelName.Text;
                }
                else
                {
                    this._selectedChannel.UserName = string.Empty;
                }
            }
            // Runs even when no channel is cached, so the selector labels follow every edit at
            // once.
            this._channelSelector.RefreshLabels();
        }

        private void _channelSelector_SelectionChanged(object sender, System.EventArgs e)
        {
            this.UpdateCurrentChannel();
        }
        #endregion

        #region Support Functions
        private void UpdateCurrentChannel()
        {
            // The field is set before the text, so the TextChanged raised by the next line writes
            // to the newly selected channel and not to the previous one.
            this._selectedChannel = this._channelSelector.GetCurrentChannel();
            this._txtChannelName.Text = this._selectedChannel.DisplayName;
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
            this._groupScenes = new System.Windows.Forms.GroupBox();
            this._txtChannelName = new System.Windows.Forms.TextBox();
            this._channelSelector = new ZennoNor.MeltaLia.DeviceUIElements.PLMChannelSelector();
            this._groupScenes.SuspendLayout();
            this.SuspendLayout();
            // 
            // _groupScenes
            // 
            this._groupScenes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupScenes.Controls.Add(this._txtChannelName);
            this._groupScenes.Controls.Add(this._channelSelector);
            this._groupScenes.Location = new System.Drawing.Point(0, 244);
            this._groupScenes.Name = "_groupScenes";
            this._groupScenes.Size = new System.Drawing.Size(564, 390);
            this._groupScenes.TabIndex = 1;
            this._groupScenes.TabStop = false;
            this._groupScenes.Text = "Scenes";
            // 
            // _txtChannelName
            // 
            this._txtChannelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtChannelName.Location = new System.Drawing.Point(314, 19);
            this._txtChannelName.Name = "_txtChannelName";
            this._txtChannelName.Size = new System.Drawing.Size(243, 20);
            this._txtChannelName.TabIndex = 2;
            this._txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
            // 
            // _channelSelector
            // 
            this._channelSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this._channelSelector.Location = new System.Drawing.Point(8, 19);
            this._channelSelector.Name = "_channelSelector";
            this._channelSelector.PLM = null;
            this._channelSelector.Size = new System.Drawing.Size(289, 365);
            this._channelSelector.TabIndex = 0;
            this._channelSelector.SelectionChanged += new System.EventHandler(this._channelSelector_SelectionChanged);
            // 
            // PLMProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this._groupScenes);
            this.MinimumSize = new System.Drawing.Size(565, 500);
            this.Name = "PLMProperties";
            this.Size = new System.Drawing.Size(568, 635);
            this.Controls.SetChildIndex(this._groupScenes, 0);
            this._groupScenes.ResumeLayout(false);
            this._groupScenes.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _groupScenes;
        private PLMChannelSelector _channelSelector;
        private System.Windows.Forms.TextBox _txtChannelName;
    }
}
