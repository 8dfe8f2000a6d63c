/*
 * Properties panel that adds nothing to its base; its designer part only creates a component
 * container.
 */
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SocketLincProperties : DevicePropertiesControl
    {
        public SocketLincProperties()
        {
            InitializeComponent();
        }
    }
}
