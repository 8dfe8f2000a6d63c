/*
 * Hosts only the grid built in InitializeComponent, which lists devices with their icon and
 * address and nests their rooms through the DeviceRoom relation.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using ZennoNor.TouchLinc;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
	/// <summary>
	/// Touchlinc Object Control
	/// </summary>
	public partial class TouchLincDevicesControl : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TouchLincDevicesControl()
		{
			InitializeComponent();
		}
	}
}
