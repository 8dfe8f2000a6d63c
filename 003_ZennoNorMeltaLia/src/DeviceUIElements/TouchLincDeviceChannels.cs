/*
 * Wraps a PLMChannelSelector in a DeviceChannels control. When the base device changes, it is
 * handed to the selector as its PLM. Channel queries and current-channel settings are forwarded to
 * the selector, and its selection changes are raised again through the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class TouchLincDeviceChannels : DeviceChannels
	{
		private System.ComponentModel.IContainer components = null;
		private PLMChannelSelector _plmChannels;

		#region Constructor
		public TouchLincDeviceChannels()
		{
			InitializeComponent();
		}
		#endregion

		#region Control Events
		private void _plmChannels_SelectionChanged(object sender, System.EventArgs e)
		{
			this.FireSelectionChanged();
		}
		#endregion

		#region Overrides
		protected override void OnDevicechanged()
		{
			base.OnDevicechanged();

			if (_device != null)
			{
				// A null device is not passed on, so clearing the device leaves the selector
				// holding its previous PLM.
				_plmChannels.PLM = _device;
			}
		}

		public override IGallalixChannel[] GetSelectedChannels()
		{
			IGallalixChannel[] ret = _plmChannels.GetSelectedChannels();
			return ret;
		}

		public override IGallalixChannel GetCurrentChannel()
		{
			IGallalixChannel ret = _plmChannels.GetCurrentChannel();
			return ret;
		}

		/// <summary>
		/// Call to programmatically set the current channel.
		/// </summary>
		/// <param name="channel"></param>
		public override void SetCurrentChannel(IGallalixChannel channel)
		{
			_plmChannels.SetCurrentChannel(channel);
			// Both the embedded selector and the base class record the channel, and the selector
			// is updated first.
			base.SetCurrentChannel(channel);
		}
		#endregion

		#region Component Designer generated code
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
			this._plmChannels = new PLMChannelSelector();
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
			// TouchLincDeviceChannels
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
	}
}
