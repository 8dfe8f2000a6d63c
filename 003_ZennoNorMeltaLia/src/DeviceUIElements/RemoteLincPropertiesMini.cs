using System;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// This class is used to display/edit the properties of device RemoteLinc.
	/// </summary>
	public class RemoteLincPropertiesMini : InsteonDevicePropertiesBase 
	{
		private IGallalixChannel _selectedChannel = null; // a channel variable to reference the currently selected channel 
		private IGallalixChannel[] _allChannels = null; // stores all the device's channels

		#region Constructors

		/// <summary>
		/// Main constructor for RemoteLincUI
		/// </summary>
		public RemoteLincPropertiesMini()
		{
			// create all the components
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// The current device has been changed.
		/// </summary>
		protected override void OnDeviceChanged()
		{
			base.OnDeviceChanged();
			if( InsteonDevice != null )
				_allChannels = InsteonDevice.GetChannels();

			UpdateUI();
			UpdateCurrentChannel();
		}

		#region Event Handling

		private void _buttons_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateCurrentChannel();
		}
		#endregion

		#region UI Management

		private void UpdateUI()
		{
			// Update UI settings (if any of these member variable have been initialized)
			if( _allChannels == null )
				return;

			for( int i=0; i<_allChannels.Length; i++ )
				_buttons.SetButtonText(i, _allChannels[i].DisplayName);
		}

		/// <summary>
		/// Figure out the latest selected channel from the buttons
		/// </summary>
		private void UpdateCurrentChannel()
		{
			bool[] btnChecked = _buttons.CheckedButtons;
			for( int i=0; _allChannels != null && i<btnChecked.Length; i++ )
			{
				if( btnChecked[i] )
				{
					// The first checked button wins; this relies on channel index i matching
					// button i. If no button is checked, the previous selection stays.
					_selectedChannel = _allChannels[i];
					break;
				}
			}

			// Set the button options
			if( _selectedChannel != null )
				_txtChannelName.Text = _selectedChannel.DisplayName;
		}
		#endregion

		#region Event Handling

		/// <summary>
		/// This function is called when the user has changed the channel's button name
		/// </summary>
		private void _txtChannelName_TextChanged(object sender, System.EventArgs e)
		{
			// Make sure we have captured at least 1 button to perform the logic
			if( _selectedChannel != null )
			{
				// UserName changes whenever the text differs from the displayed name, so typing the
				// original Name back replaces the earlier UserName.
				if ((_selectedChannel.DisplayName != _txtChannelName.Text) ) // check if the current button name is different than what we have on file. If so, save the info in global button array object
					_selectedChannel.UserName = _txtChannelName.Text;
			}
			// This runs even with no selection, so the captions still track the channel names.
			UpdateUI();
		}
		#endregion

		#region Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer variables
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox _groupButtons;
		private System.Windows.Forms.TextBox _txtChannelName;
		private RemoteLincButtons _buttons;
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._groupButtons = new System.Windows.Forms.GroupBox();
			this._txtChannelName = new System.Windows.Forms.TextBox();
			this._buttons = new RemoteLincButtons();
			this._groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupButtons
			// 
			this._groupButtons.Controls.Add(this._txtChannelName);
			this._groupButtons.Controls.Add(this._buttons);
			this._groupButtons.Location = new System.Drawing.Point(3, 3);
			this._groupButtons.Name = "_groupButtons";
			this._groupButtons.Size = new System.Drawing.Size(693, 150);
			this._groupButtons.TabIndex = 3;
			this._groupButtons.TabStop = false;
			this._groupButtons.Text = "Rename Buttons";
			// 
			// _txtChannelName
			// 
			this._txtChannelName.Location = new System.Drawing.Point(373, 19);
			this._txtChannelName.Name = "_txtChannelName";
			this._txtChannelName.Size = new System.Drawing.Size(308, 20);
			this._txtChannelName.TabIndex = 2;
			this._txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
			// 
			// _buttons
			// 
			this._buttons.ButtonMargin = 1;
			this._buttons.Location = new System.Drawing.Point(9, 16);
			this._buttons.Name = "_buttons";
			this._buttons.RadioStyleBehavior = true;
			this._buttons.Ratio = 2D;
			this._buttons.RemoteLinc = null;
			this._buttons.Size = new System.Drawing.Size(360, 120);
			this._buttons.TabIndex = 1;
			this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
			// 
			// RemoteLincPropertiesMini
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._groupButtons);
			this.Name = "RemoteLincPropertiesMini";
			this.Size = new System.Drawing.Size(699, 156);
			this._groupButtons.ResumeLayout(false);
			this._groupButtons.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
