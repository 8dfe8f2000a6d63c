/*
 * Small remote panel with a single Close button. A click looks up the "CloseDoor" scripting
 * action, creates it for the first channel of the device, starts it, and then requests a device
 * status update. _device and _insteonDevice come from DeviceControlBase.SetDevice.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using System.Threading;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// Summary description for GarageHawkRemoteControlMini.
	/// </summary>
	public class GarageHawkRemoteControlMini : DeviceControlBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnClose;

		public GarageHawkRemoteControlMini()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

        private void btnClose_Click(object sender, System.EventArgs e)
		{
			if ((_device != null) && (_insteonDevice != null))
			{
				// Only channel index 0 is used. If that channel is not an IScriptingNode, node is
				// null and no action is run.
				IScriptingNode node = _insteonDevice.GetChannels()[0] as IScriptingNode;
				ScriptingItemDescriptor desc = ScriptingItemDescriptor.Get("CloseDoor");
				if ((node != null) && (desc != null))
				{
					ZennoNor.Gallalix.Scripting.Action action = desc.CreateItem(node.SourceID) as ZennoNor.Gallalix.Scripting.Action;
						
					if (action != null)
					{
						node.BeginPerformAction (action, null);
						// Blocks the UI thread for 50 ms after the action is started, before the
						// status request.
						Thread.Sleep (50);
					}
				}
				// Runs whenever a device is set, even if the node, descriptor or action was null.
				_insteonDevice.UpdateDeviceStatus(TaskPriority.Normal);
			}
		}

		#region Component Designer generated code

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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(14, 15);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// GarageHawkRemoteControlMini
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnClose);
			this.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
			this.Name = "GarageHawkRemoteControlMini";
			this.Size = new System.Drawing.Size(401, 73);
			this.ResumeLayout(false);

		}
		#endregion


	}
}
