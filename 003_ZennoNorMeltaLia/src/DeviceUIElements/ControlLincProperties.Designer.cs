using System;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class ControlLincProperties : DevicePropertiesControl
    {
        private IGallalixChannel _selectedChannel;
        private IGallalixChannel[] _allChannels;
        private System.ComponentModel.IContainer components;
        private ControLincButtons _buttons;
        private System.Windows.Forms.TextBox _txtChannelName;
        private System.Windows.Forms.PictureBox pictureBox1;

        public ControlLincProperties()
        {
            InitializeComponent();
        }

        protected override void OnDevicechanged()
        {
            base.OnDevicechanged();

            if (_device != null)
            {
                _allChannels = _device.GetChannels();
            }

            UpdateUI();
            UpdateCurrentChannel();
        }

        private void _buttons_SelectionChanged(object sender, EventArgs e)
        {
            UpdateCurrentChannel();
        }

        private void UpdateUI()
        {
            if (_allChannels == null)
            {
                return;
            }

            for (var i = 0; i < _allChannels.Length; i++)
            {
                _buttons.SetButtonText(i, _allChannels[i].DisplayName);
            }
        }

        private void UpdateCurrentChannel()
        {
            if (_allChannels == null)
            {
                return;
            }

            var checkedButtons = _buttons.CheckedButtons;
            for (var i = 0; i < checkedButtons.Length; i++)
            {
                if (checkedButtons[i])
                {
                    _selectedChannel = _allChannels[i];
                    break;
                }
            }

            if (_selectedChannel != null)
            {
                _txtChannelName.Text = _selectedChannel.DisplayName;
            }
        }

        private void _txtChannelName_TextChanged(object sender, EventArgs e)
        {
            if (_selectedChannel != null && _selectedChannel.DisplayName != _txtChannelName.Text)
            {
                _selectedChannel.UserName = _txtChannelName.Text;
            }

            UpdateUI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.GroupBox _txtGroupButtons;
            this._txtChannelName = new System.Windows.Forms.TextBox();
            this._buttons = new ControLincButtons();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            _txtGroupButtons = new System.Windows.Forms.GroupBox();
            _txtGroupButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _txtGroupButtons
            // 
            _txtGroupButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            _txtGroupButtons.Controls.Add(this._txtChannelName);
            _txtGroupButtons.Controls.Add(this._buttons);
            _txtGroupButtons.Location = new System.Drawing.Point(111, 252);
            _txtGroupButtons.Name = "_groupButtons";
            _txtGroupButtons.Size = new System.Drawing.Size(447, 98);
            _txtGroupButtons.TabIndex = 2;
            _txtGroupButtons.TabStop = false;
            _txtGroupButtons.Text = "Rename Buttons";
            // 
            // _txtChannelName
            // 
            this._txtChannelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtChannelName.Location = new System.Drawing.Point(8, 19);
            this._txtChannelName.Name = "_txtChannelName";
            this._txtChannelName.Size = new System.Drawing.Size(431, 20);
            this._txtChannelName.TabIndex = 2;
            this._txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
            // 
            // _buttons
            // 
            this._buttons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._buttons.ButtonMargin = 1;
            this._buttons.ControLinc = null;
            this._buttons.Location = new System.Drawing.Point(8, 45);
            this._buttons.Name = "_buttons";
            this._buttons.RadioStyleBehavior = true;
            this._buttons.Ratio = 2D;
            this._buttons.Size = new System.Drawing.Size(433, 47);
            this._buttons.TabIndex = 1;
            this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ZennoNor.MeltaLia.Properties.Resources.controlinc_64x64;
            this.pictureBox1.Location = new System.Drawing.Point(0, 253);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // ControlLincProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(_txtGroupButtons);
            this.MinimumSize = new System.Drawing.Size(565, 350);
            this.Name = "ControlLincProperties";
            this.Size = new System.Drawing.Size(565, 353);
            this.Controls.SetChildIndex(_txtGroupButtons, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            _txtGroupButtons.ResumeLayout(false);
            _txtGroupButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
