using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Logging;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// Summary description for DeviceControlBase.
	/// </summary>
	public class DeviceControlBase : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only through SetDevice. _insteonDevice is the same object, or null when it isn't an
		/// IInsteonDevice.
		/// </summary>
		protected IDevice _device;
		protected IGallalixDevice _insteonDevice;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DeviceControlBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// OnDeviceChanging runs while the old device is still set, and OnDeviceChanged runs after
		/// both fields hold the new one. A null device is accepted.
		/// </summary>
		public void SetDevice (IDevice device)
		{
			OnDeviceChanging();
			_device = device;
			_insteonDevice = device as IGallalixDevice;
			OnDeviceChanged();
		}

		protected virtual void OnDeviceChanging()
		{
			
		}

		protected virtual void OnDeviceChanged()
		{
			
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DeviceControlBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "DeviceControlBase";
			this.Size = new System.Drawing.Size(150, 50);
			this.ResumeLayout(false);
		}
		#endregion

         #region IDisposable Members

       	protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

	}


}
