/*
 * Base panel that shows one device and follows its changes. SetDevice swaps the device, moving the
 * PropertyChanged and DeviceStatusChanged subscriptions from the old device to the new one and
 * calling the virtual hooks around the swap. Device events may arrive on any thread, so the
 * handlers re-post themselves to the UI thread with BeginInvoke and then call
 * OnDevicePropertyChanged or OnDeviceStatusChanged, which subclasses override.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class DevicePropertiesBase : UserControl
    {
        private IDevice device;
        public IDevice Device { get { return device; } }

        public bool SetDevice(IDevice device)
        {
            // Passing the current device again, including null twice, does nothing and skips the
            // hooks.
            if (device == this.device)
            {
                // already set to this
                return true;
            }

            OnDeviceChanging();

            // Unhooking must happen while the field still holds the old device; otherwise its
            // events would keep reaching this panel.
            RemoveEventListeners();
            this.device = device;
            AddEventListeners();

            // OnDeviceChanged runs between locking window updates on this control's handle and
            // unlocking with IntPtr.Zero, so the rebuild is not redrawn piece by piece.
            NativeMethods.LockWindowUpdate(Handle);
            OnDeviceChanged();
            NativeMethods.LockWindowUpdate(IntPtr.Zero);

            // Every path returns true.
            return true;
        }

        protected virtual void OnDeviceChanging()
        {
        }

        protected virtual void OnDeviceChanged()
        {
        }

        protected virtual void OnDevicePropertyChanged(String propertyName)
        {
        }

        protected virtual void OnDeviceStatusChanged()
        {
        }

        protected virtual void AddEventListeners()
        {
            INotifyPropertyChanged deviceAsPropertyChanged = device as INotifyPropertyChanged;
            if (deviceAsPropertyChanged != null)
            {
                deviceAsPropertyChanged.PropertyChanged += new PropertyChangedEventHandler(DevicePropertyChanged);
            }

            if (device != null)
            {
                device.DeviceStatusChanged += new EventHandler(DeviceStatusChanged);
            }
        }

        protected virtual void RemoveEventListeners()
        {
            INotifyPropertyChanged deviceAsPropertyChanged = device as INotifyPropertyChanged;
            if (deviceAsPropertyChanged != null)
            {
                // A new delegate for the same instance method compares equal to the one added, so
                // this removes it.
                deviceAsPropertyChanged.PropertyChanged -= new PropertyChangedEventHandler(DevicePropertyChanged);
            }

            if (device != null)
            {
                device.DeviceStatusChanged -= new EventHandler(DeviceStatusChanged);
            }
        }

        private void DevicePropertyChanged(Object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(DevicePropertyChanged), new object[] { sender, e });
                return;
            }

            PropertyChangedEventArgs args = e as PropertyChangedEventArgs;
            string propertyName = args == null ? null : args.PropertyName;

            OnDevicePropertyChanged( propertyName );
        }

        private void DeviceStatusChanged(Object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(DeviceStatusChanged), new object[] { sender, e });
                return;
            }

            OnDeviceStatusChanged();
        }

    }
}
