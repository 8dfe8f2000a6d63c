/*
 * Wraps a ControLincButtons strip as the DeviceChannels view for a ControLinc device. When the
 * device changes, it is handed to the buttons, and channel queries and selection are forwarded to
 * them. The buttons' SelectionChanged is relayed outward, and the buttons run in radio mode, so
 * one channel is selected at a time.
 */
using System;
using ZennoNor.Gallalix;
using System.Drawing;
using System.ComponentModel;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class ControLincDeviceChannels : DeviceChannels
	{
		public ControLincDeviceChannels()
		{
			this.InitializeComponent();
		}

		#region Public Methods
		#region Device
		/// <summary>
		/// A device that is not a ControLinc becomes null through the cast, which clears the
		/// buttons' channels; a null device leaves the buttons as they were.
		/// </summary>
		protected override void OnDevicechanged()
		{
			base.OnDevicechanged();

			if (this._device != null)
			{
				ControLinc lincDevice = this._device as ControLinc;
				this._buttons.ControLinc = lincDevice;
			}
		}

		public override IGallalixChannel[] GetSelectedChannels()
		{
			return this._buttons.GetSelectedChannels();
		}

		public override IGallalixChannel GetCurrentChannel()
		{
			return this._buttons.GetCurrentChannel();
		}

		/// <summary>
		/// The buttons are updated before the base call runs.
		/// </summary>
		public override void SetCurrentChannel(IGallalixChannel channel)
		{
			this._buttons.SetSelectedChannel(channel); 
			base.SetCurrentChannel(channel);
		}
		#endregion
		#endregion

		private void _buttons_SelectionChanged(object sender, EventArgs e)
		{
			this.FireSelectionChanged();
		}

		#region Inherited Methods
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
		private ControLincButtons _buttons;


		private void InitializeComponent()
		{
			this._buttons = new ControLincButtons();
			this.SuspendLayout();
			// 
			// _buttons
			// 
			this._buttons.ButtonMargin = 1;
			this._buttons.ControLinc = null;
			this._buttons.Location = new System.Drawing.Point(0, 0);
			this._buttons.Name = "_buttons";
			this._buttons.RadioStyleBehavior = true;
			this._buttons.Ratio = 2D;
			this._buttons.Size = new System.Drawing.Size(401, 41);
			this._buttons.TabIndex = 3;
			this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
			// 
			// ControLincDeviceChannels
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.Controls.Add(this._buttons);
			this.Name = "ControLincDeviceChannels";
			this.Size = new System.Drawing.Size(404, 44);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
