/*
 * Shows the last heartbeat time of a TriggerLinc device in a label, refreshing it when the device
 * or any of its properties changes. Both change handlers run the refresh on the UI thread, using a
 * blocking Invoke when called from another thread, before passing the event on to the base class.
 */
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using System.Windows.Forms;
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// User Control to display all the parameters related to
    /// a TriggerLinc.
    /// </summary>
    public partial class TriggerLincPropertiesMini : InsteonDevicePropertiesBase
    {
        private TriggerLinc _trigger;
        

        /// <summary>
        /// Constructor
        /// </summary>
        public TriggerLincPropertiesMini()
        {
            InitializeComponent();
        }

        protected override void OnDevicePropertyChanged(string propertyName)
        {

            if (this.InvokeRequired)
            {
                MethodInvoker del = () => UpdateUI();
                this.Invoke(del);
            }
            else
            {
                UpdateUI();
            }
            base.OnDevicePropertyChanged(propertyName);
        }


        protected override void OnDeviceChanged()
        {
            MethodInvoker del;
            // A device of another type leaves _trigger null, so UpdateUI keeps the label as it
            // was.
            _trigger = Device as TriggerLinc;
            if (Device != null)
            {
                if (this.InvokeRequired)
                {
                    del = () => UpdateUI();
                    this.Invoke(del);
                }
                else
                {
                    UpdateUI();
                }
            }
            base.OnDeviceChanged();
        }


        private void UpdateUI()
        {
            // Property changes that arrive while no TriggerLinc is attached change nothing here.
            if (_trigger != null)
            {
                lblLastHeartbeatTime.Text = _trigger.LastHeartbeat;
            }
        }

    }
}
