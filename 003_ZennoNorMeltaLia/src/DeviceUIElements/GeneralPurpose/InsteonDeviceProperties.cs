/*
 * Forwards Refresh clicks as RefreshButtonClicked with null args, and shows the dimmer panel only
 * for dimmable devices.
 */
using System;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements.GeneralPurpose
{
	public partial class InsteonDeviceProperties : UserControl
	{
		public event EventHandler RefreshButtonClicked;

		public InsteonDeviceProperties()
		{
			this.InitializeComponent();
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			if (this.RefreshButtonClicked != null) this.RefreshButtonClicked(this, null);
		}

		public void UpdateUI(bool dimmable)
		{
			// Calls from a non-UI thread are dropped, not marshalled.
			if (this.InvokeRequired) return;

			this.pnlDimmer.Visible = dimmable;
		}
	}
}
