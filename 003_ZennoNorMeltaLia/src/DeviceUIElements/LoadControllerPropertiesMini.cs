/*
 * Shows a load controller's load-off notification setting and refreshes it on the UI thread
 * whenever the bound device reports a property change.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class LoadControllerPropertiesMini : InsteonDevicePropertiesBase
    {
        public LoadControllerPropertiesMini()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void OnDeviceChanging()
        {
            if (Device != null)
            {
                // Unhooked so the outgoing device no longer refreshes this control.
                Device.DevicePropertyChanged -= OnDevicePropertiesChangedHandler;
            }

            base.OnDeviceChanging();
        }

        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();
            if (Device != null)
            {
                Device.DevicePropertyChanged += OnDevicePropertiesChangedHandler;
            }

            // Called even when Device is null; the cast below then fails and the check box keeps
            // its last values.
            UpdateUI(null, null);
        }

        #endregion Overrides

        private void chkEnableLoadSense_Click(object sender, EventArgs e)
        {
        }

        private void OnDevicePropertiesChangedHandler(object sender, EventArgs e)
        {
            UpdateUI(sender, e);
        }

        private void UpdateUI(object sender, EventArgs e)
        {
            // Events may arrive off the UI thread; BeginInvoke re-enters this method with the same
            // arguments on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(UpdateUI), new object[] { sender, e });
                return;
            }
            LoadController loadCtrl = Device as LoadController;
            if (loadCtrl != null)
            {
                // The check box is shown only for normally closed controllers.
                chkEnableLoadSense.Visible = loadCtrl.NormallyClosed;
                chkEnableLoadSense.Checked = loadCtrl.LoadSenseEnabled;
            }
        }
    }
}
