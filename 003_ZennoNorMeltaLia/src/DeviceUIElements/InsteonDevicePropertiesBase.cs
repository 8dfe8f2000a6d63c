/*
 * Extends the device panel to follow an IGallalixDevice's DatabaseChanged event, collapsing bursts
 * of off-thread notifications into one OnDeviceDatabaseChanged call on the UI thread.
 */
using System;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class InsteonDevicePropertiesBase : DevicePropertiesBase
    {

        private IGallalixDevice insteonDevice;
        public IGallalixDevice InsteonDevice { get { return insteonDevice; } }

        /// <summary>
        /// Lets callers trigger the same path as the event; the device argument is ignored and the
        /// sender is null.
        /// </summary>
        public void ADeviceDatabaseChanged(IDevice device)
        {
            DeviceDatabaseChanged(null, EventArgs.Empty);
        }

        protected virtual void OnDeviceDatabaseChanged()
        {
        }

        protected override void AddEventListeners()
        {
            base.AddEventListeners();

            // Keeping the cast result lets RemoveEventListeners unhook from this same device; for
            // a non-Gallalix device it is null and nothing is hooked.
            insteonDevice = Device as IGallalixDevice;
            if (insteonDevice != null)
            {
                insteonDevice.DatabaseChanged += new EventHandler(DeviceDatabaseChanged);
            }
        }

        protected override void RemoveEventListeners()
        {
            base.RemoveEventListeners();

            if (insteonDevice != null)
            {
                insteonDevice.DatabaseChanged -= new EventHandler(DeviceDatabaseChanged);
            }
        }

        private bool _pendingDBChangeNotification = false;

        private void DeviceDatabaseChanged(Object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // While one marshalled call is pending, further off-thread events are dropped; the
                // flag is cleared on the UI thread just before the hook runs.
                if (!_pendingDBChangeNotification)
                {
                    _pendingDBChangeNotification = true;
                    BeginInvoke(new EventHandler(DeviceDatabaseChanged), new object[] { sender, e });
                }
                return;
            }
            _pendingDBChangeNotification = false;
            OnDeviceDatabaseChanged();
        }
    }
}
