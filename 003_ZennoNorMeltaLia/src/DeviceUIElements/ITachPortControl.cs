using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// One port of an ITach on the ITach properties page. Ports count from 0, so the default
    /// constructor makes the first port, shown as "Port 1".
    /// </summary>
    public class ITachPortControl : UserControl
    {
        private readonly int _port;
        private ITach _iTach;
        private Label lblPort;

        public ITachPortControl()
            : this(0)
        {
        }

        public ITachPortControl(int port)
        {
            _port = port;
            lblPort = new Label();
            lblPort.AutoSize = true;
            lblPort.Location = new System.Drawing.Point(3, 3);
            lblPort.Text = "Port " + (_port + 1);
            this.Controls.Add(lblPort);
        }

        /// <summary>
        /// Shows which ITach this port belongs to.
        /// </summary>
        public void setITach(ITach iTach)
        {
            _iTach = iTach;
            lblPort.Text = string.Format("Port {0} of the iTach at {1}", _port + 1, _iTach.IpAddress);
        }
    }
}
