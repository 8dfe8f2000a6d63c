/*
 * Lets the user rename a ControLinc device's button channels: a radio-style button strip picks a
 * channel and a text box edits its name. On a device change, the channel list is read and used to
 * label the buttons. Each selection change loads the chosen channel's display name into the text
 * box, and each edit writes the text back as that channel's UserName and relabels all buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ZennoNor.Gallalix;
using System.ComponentModel;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class ControLincPropertiesMini : InsteonDevicePropertiesBase
	{
        private IGallalixChannel _selectedChannel;
		private IGallalixChannel[] _allChannels;
		

		#region Constructors
		public ControLincPropertiesMini()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Public Methods
		#region Device and Channel
		protected override void OnDeviceChanged()
		{
			base.OnDeviceChanged();

			if (this.InsteonDevice != null)
			{
                this._allChannels = this.InsteonDevice.GetChannels();
			}

			this.UpdateUI();
			this.UpdateCurrentChannel();
		}

		private void _buttons_SelectionChanged(object sender, EventArgs e)
		{
			this.UpdateCurrentChannel();
		}
		#endregion
		
		#region UI
		private void UpdateUI()
		{
			if (this._allChannels == null)
				return;

			for (int i = 0; i < this._allChannels.Length; i++)
				this._buttons.SetButtonText(i, this._allChannels[i].DisplayName);
		}

		/// <summary>
		/// Takes the first checked index as the selected channel, and keeps the previous selection
		/// if none is checked. The check map and channel list are read without null checks, so both
		/// must be set before this runs.
		/// </summary>
		private void UpdateCurrentChannel()
		{
			bool[] map = this._buttons.CheckedButtons;

			for (int i = 0; i < map.Length; i++)
			{
				if (map[i])
				{
					this._selectedChannel = this._allChannels[i];
					break;
				}

			}
			
			this._txtChannelName.Text = this._selectedChannel.DisplayName;
		}
		#endregion

		#region Controls 
		/// <summary>
		/// Writes only when the text differs from the display name, so loading the name in
		/// UpdateCurrentChannel does not store it as a user name; the relabel then shows the new
		/// name on its button.
		/// </summary>
		private void _txtChannelName_TextChanged(object sender, EventArgs e)
		{
			if (this._selectedChannel != null && this._selectedChannel.DisplayName != this._txtChannelName.Text)
			{
				this._selectedChannel.UserName = this._txtChannelName.Text;
			}

			this.UpdateUI();
		}
		#endregion
		#endregion

		#region Inherited  Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region WindowsDesigner Code
		private IContainer components;

		private void InitializeComponent()
		{
			this._txtChannelName = new System.Windows.Forms.TextBox();
			this._buttons = new ControLincButtons();
			System.Windows.Forms.GroupBox _groupButtons = new System.Windows.Forms.GroupBox();
			_groupButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _groupButtons
			// 
			_groupButtons.Controls.Add(this._txtChannelName);
			_groupButtons.Controls.Add(this._buttons);
			_groupButtons.Location = new System.Drawing.Point(0, 3);
			_groupButtons.Name = "_groupButtons";
			_groupButtons.Size = new System.Drawing.Size(506, 98);
			_groupButtons.TabIndex = 3;
			_groupButtons.TabStop = false;
			_groupButtons.Text = "Rename Buttons";
			// 
			// _txtChannelName
			// 
			this._txtChannelName.Location = new System.Drawing.Point(10, 19);
			this._txtChannelName.Name = "_txtChannelName";
			this._txtChannelName.Size = new System.Drawing.Size(462, 20);
			this._txtChannelName.TabIndex = 2;
			this._txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
			// 
			// _buttons
			// 
			this._buttons.ButtonMargin = 1;
			this._buttons.ControLinc = null;
			this._buttons.Location = new System.Drawing.Point(8, 45);
			this._buttons.Name = "_buttons";
			this._buttons.RadioStyleBehavior = true;
			this._buttons.Ratio = 2D;
			this._buttons.Size = new System.Drawing.Size(494, 47);
			this._buttons.TabIndex = 1;
			this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
			// 
			// ControLincPropertiesMini
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(_groupButtons);
			this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
			this.Name = "ControLincPropertiesMini";
			this.Size = new System.Drawing.Size(507, 102);
			_groupButtons.ResumeLayout(false);
			_groupButtons.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TextBox _txtChannelName;
		private ControLincButtons _buttons;
		#endregion
	}
}
